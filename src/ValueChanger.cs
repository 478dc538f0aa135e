/*
 * Drives one pattern value of the scene's LineCircle each frame from a private clock t. Update
 * finds and caches the LineCircle, writes the value, then advances t by deltaTime × ChangeRate, so
 * the first write uses t = 0. In sine mode the value is sin(2πt) × ChangeAmount; otherwise it is t
 * itself and ChangeAmount is unused. The field is replaced every frame, so any other edit to it is
 * overwritten.
 */
using UnityEngine;

public enum ValueType
{
    TimeStep,
    TimeOffset,
    CirclePosX,
    CirclePosY,
    CirclePosZ,
    CircleRotX,
    CircleRotY,
    CircleRotZ,
    CircleRadius,
    LineRotX,
    LineRotY,
    LineRotZ,
    LineLength,
    ColorRange,
    ColorOffset
}

public enum ValueParameter
{
    Center,
    Amplitude,
    Period,
    Phase
}

public class ValueChanger : MonoBehaviour
{
    [Tooltip("Whether to use a SineWave or linear increase function")]
    public bool SineWave;
    [Tooltip("The oscillator to change")]
    public ValueType Type;
    [Tooltip("The oscillator parameter to change")]
    public ValueParameter Parameter;
    [Tooltip("The rate of change (frequency if in Sine Wave mode)")]
    public float ChangeRate = 0.01f;
    [Tooltip("The change amplitude (if in Sine Wave mode)")]
    public float ChangeAmount = 0.1f;
    float t;
    LineCircle LC;


    private void Update()
    {
        // The search repeats each frame until a LineCircle exists, after which the cached
        // reference is reused.
        if (LC == null)
            LC = FindObjectOfType<LineCircle>();

        if (LC == null)
            return;

        UpdateValue();
        // In sine mode ChangeRate is cycles per second. With 0.01, sin(2πt) completes one cycle
        // every 100 seconds, and linear mode reaches 1 after 100 seconds.
        t += Time.deltaTime * ChangeRate;
    }

    void UpdateValue()
    {
        // Each ValueType is mapped to its oscillator index by name, not by its integer value.
        // Index stays 0 for TimeStep and TimeOffset, which return before it is used.
        int index = 0;

        // Determine oscillator index (ugly, I know)
        if (Type == ValueType.TimeStep)
            LC.Pattern.TimeStep = SineWave ? Mathf.Sin(t * Mathf.PI * 2) * ChangeAmount : t;
        else if (Type == ValueType.TimeOffset)
            LC.Pattern.TimeOffset = SineWave ? Mathf.Sin(t * Mathf.PI * 2) * ChangeAmount : t;
        else if (Type == ValueType.CirclePosX)
            index = ID.CirclePosX;
        else if (Type == ValueType.CirclePosY)
            index = ID.CirclePosY;
        else if (Type == ValueType.CirclePosZ)
            index = ID.CirclePosZ;
        else if (Type == ValueType.CircleRotX)
            index = ID.CircleRotX;
        else if (Type == ValueType.CircleRotY)
            index = ID.CircleRotY;
        else if (Type == ValueType.CircleRotZ)
            index = ID.CircleRotZ;
        else if (Type == ValueType.LineRotX)
            index = ID.LineRotX;
        else if (Type == ValueType.LineRotY)
            index = ID.LineRotY;
        else if (Type == ValueType.LineRotZ)
            index = ID.LineRotZ;
        else if (Type == ValueType.CircleRadius)
            index = ID.CircleRad;
        else if (Type == ValueType.LineLength)
            index = ID.LineLength;
        else if (Type == ValueType.ColorRange)
            index = ID.ColorRange;
        else if (Type == ValueType.ColorOffset)
            index = ID.ColorOffset;

        // TimeStep and TimeOffset have no oscillator.
        if (Type == ValueType.TimeStep || Type == ValueType.TimeOffset)
            return;

        // Determine oscillator parameter (still ugly, but fine for my purposes)
        if (Parameter == ValueParameter.Center)
            LC.Pattern.Oscillators[index].Center = SineWave ? Mathf.Sin(t * Mathf.PI * 2) * ChangeAmount : t;
        else if (Parameter == ValueParameter.Amplitude)
            LC.Pattern.Oscillators[index].Amplitude = SineWave ? Mathf.Sin(t * Mathf.PI * 2) * ChangeAmount : t;
        else if (Parameter == ValueParameter.Period)
            LC.Pattern.Oscillators[index].Period = SineWave ? Mathf.Sin(t * Mathf.PI * 2) * ChangeAmount : t;
        else if (Parameter == ValueParameter.Phase)
            LC.Pattern.Oscillators[index].Phase = SineWave ? Mathf.Sin(t * Mathf.PI * 2) * ChangeAmount : t;
    }
}
