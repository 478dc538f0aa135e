using UnityEngine;

/// <summary>
/// Moves the pattern time on each frame and has the LineCircle take a snapshot, unless paused.
/// </summary>
public class TimeStepper : MonoBehaviour
{
    public LineCircle lineCircle;
    [HideInInspector] public bool Pause = false;

    void Update()
    {
        if (Pause)
            return;

        lineCircle.Pattern.Time += lineCircle.Pattern.TimeStep;
        lineCircle.TakeSnapshot();
    }
}
