/*
 * Forwards UI values to the camera, the effects, the line circle and the shuffler. Integers are
 * cast to each target's enum, so a value must match that enum's numbering. Start applies the
 * defaults through the same setters.
 */
using UnityEngine;

public class LineCircle_2DUI_Handler : MonoBehaviour
{
    [Header("References")]
    public TimeStepper timeStepper;
    public LineCircle lineCircle;
    public ShufflerSettings shuffler;
    public CameraControl cameraControl;
    public CameraEffects cameraEffects;

    void Start()
    {
        // Runs after CameraEffects.Awake has cached its profile. If 2 is not BloomMode.Off, this
        // picks BloomSettings[1].
        SetBloom(2);
        SetVignette(2);
        SetGrain(1);
        SetOpacity(0.1f);
        SetRenderLines(true);
        SetRenderFill(true);
        // The camera pans and zooms only if 0 equals CameraMode.Free; any other mode leaves it
        // idle.
        SetCameraMode(0);
        SetShuffleInterval(1);
        SetShuffleVariability(1);
    }

    void Update()
    {

    }

    #region Settings:

    public void SetBloom(int value)
    {
        cameraEffects.SetBloom((BloomMode)value);
    }
    public void SetVignette(int value)
    {
        cameraEffects.SetVignette((VignetteMode)value);
    }
    public void SetGrain(int value)
    {
        cameraEffects.SetGrain((GrainMode)value);
    }
    public void SetOpacity(float value)
    {
        lineCircle.Opacity = value;
    }
    public void SetRenderLines(bool value)
    {
        lineCircle.RenderLines = value;
    }
    public void SetRenderFill(bool value)
    {
        lineCircle.RenderFill = value;
    }
    public void SetCameraMode(int value)
    {
        cameraControl.mode = (CameraMode)value;
    }
    public void SetShuffleInterval(int value)
    {
        shuffler.SetShuffleInterval((ShuffleInterval)value);
    }
    public void SetShuffleVariability(int value)
    {
        shuffler.SetShuffleVariability((ShuffleVariability)value);
    }
    #endregion
}
