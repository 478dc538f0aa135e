/*
 * Shows and hides the child menu panel with the menu key by fading a CanvasGroup over half a
 * second. While the menu is open, timeStepper is paused and auto shuffling is off. Fading blocks
 * new toggles until the current fade ends. MenuShowing changes only when a fade completes, so
 * CameraControl is blocked from the end of fade-in until the end of fade-out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LineCircle_2DUI_Toggle : MonoBehaviour
{
    [Header("Things to pause")]
    public TimeStepper timeStepper;
    public Shuffler shuffler;

    private CanvasGroup MyGroup;
    private bool Fading = false;
    [HideInInspector] public bool MenuShowing = false;

    public KeyCode MenuKey = KeyCode.Escape;
    private GameObject Child;

    void Awake()
    {
        Child = transform.GetChild(0).gameObject;
        MyGroup = GetComponent<CanvasGroup>();
        MyGroup.alpha = 0;
        Child.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(MenuKey) && !Fading)
        {
            ToggleMenu();
        }
    }

    private void ToggleMenu()
    {
        if (MenuShowing)
        {
            StartCoroutine(HideMenu());
        }
        else
        {
            StartCoroutine(ShowMenu());
        }
    }

    private IEnumerator ShowMenu()
    {
        // Activated before the fade so the panel is visible while its alpha rises.
        Child.SetActive(true);

        //Stop movement
        timeStepper.Pause = true;
        shuffler.DoAutoShuffle = false;

        Fading = true;
        yield return FadeCanvasGroup(1, 0.5f);
        Fading = false;

        MenuShowing = true;
    }

    private IEnumerator HideMenu()
    {
        Fading = true;

        //Resume movement
        timeStepper.Pause = false;
        shuffler.DoAutoShuffle = true;

        yield return FadeCanvasGroup(0, 0.5f);
        Fading = false;

        MenuShowing = false;
        // Deactivated only after the fade-out has finished.
        Child.SetActive(false);
    }

    private IEnumerator FadeCanvasGroup(float TargetAlpha, float FadeTime)
    {
        float StartValue = MyGroup.alpha;

        // i advances by the frame's share of FadeTime. At 60 fps with 0.5 s, each step is about
        // 0.033, so the fade takes roughly 30 frames.
        for (float i = 0; i < 1; i += Time.deltaTime / FadeTime)
        {
            MyGroup.alpha = Mathf.Lerp(StartValue, TargetAlpha, i);
            yield return null;
        }
        // The loop ends with the alpha short of the target, so the exact target is set here.
        MyGroup.alpha = TargetAlpha;
    }
}
