/*
 * Cycles a UI Image's or Text's color through all hues at a fixed brightness and saturation. Start
 * seeds the hue either randomly or from the existing color, using the Image and falling back to
 * the Text. Update then advances the hue and applies it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ColorCycle : MonoBehaviour
{
    #region Variables
    private float Hue;
    private Image MyImage;
    private Text MyText;

    [Header("Settigs")]
    [Range(0, 60)] public float HueCyclePeriod = 10;
    [Space(10)]
    [Range(0, 1)] public float Brightness = 1;
    [Range(0, 1)] public float Saturation = 1;
    [Space(10)]
    public bool RandomiseHueOnStart = true;

    [Header("Current Status")]
    public Color CurrentColor = Color.white;
    #endregion

    #region Unity Methods
    private void Start()
    {
        MyImage = GetComponent<Image>();
        MyText = GetComponent<Text>();

        if (RandomiseHueOnStart)
            Hue = Random.Range(0.0f, 1.0f);
        else
            Hue = HSBColor.FromColor(MyImage == null ? MyText.color : MyImage.color).h;

        CurrentColor = HSBColor.ToColor(Hue, Brightness, Saturation);
    }

    private void Update()
    {
        // Hue grows by deltaTime / HueCyclePeriod, so with a period of 10 a full turn takes 10
        // seconds. The modulo keeps it in [0, 1).
        Hue += Time.deltaTime / HueCyclePeriod;
        Hue %= 1.0f;
        CurrentColor = HSBColor.ToColor(Hue, Brightness, Saturation);

        if (MyText != null)
            MyText.color = CurrentColor;

        if (MyImage != null)
            MyImage.color = CurrentColor;
    }
    #endregion
}
