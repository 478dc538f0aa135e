/*
 * Switches bloom, vignette and grain on the profile of the PostProcessingBehaviour on the same
 * object. Each preset is picked from an inspector array by mode number. Awake must run before any
 * setter, because the setters use the profile it caches.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class CameraEffects : MonoBehaviour
{
    private PostProcessingBehaviour MyPost;
    private PostProcessingProfile TargetProfile;

    [Header("Settings")]
    public BloomModel.BloomSettings[] BloomSettings;
    public VignetteModel.Settings[] VignetteSettings;
    public GrainModel.Settings[] GrainSettings;

    void Awake()
    {
        MyPost = GetComponent<PostProcessingBehaviour>();
        TargetProfile = MyPost.profile;
    }

    #region SettingsChange

    public void SetBloom(BloomMode value)
    {
        if (value == BloomMode.Off)
        {
            TargetProfile.bloom.enabled = false;
        }
        else
        {
            TargetProfile.bloom.enabled = true;
            // Only the bloom part of the settings is replaced, and the whole value is then written
            // back, so its other fields keep their values.
            BloomModel.Settings bloomSettings = TargetProfile.bloom.settings;
            // The mode's numeric value minus one picks the preset, so value 1 uses element 0. Each
            // array needs an element for every non-Off mode value.
            bloomSettings.bloom = BloomSettings[(int)value - 1];
            TargetProfile.bloom.settings = bloomSettings;
        }
    }
    public void SetVignette(VignetteMode value)
    {
        if (value == VignetteMode.Off)
        {
            TargetProfile.vignette.enabled = false;
        }
        else
        {
            TargetProfile.vignette.enabled = true;
            TargetProfile.vignette.settings = VignetteSettings[(int)value - 1];
        }
    }

    public void SetGrain(GrainMode value)
    {
        if (value == GrainMode.Off)
        {
            TargetProfile.grain.enabled = false;
        }
        else
        {
            TargetProfile.grain.enabled = true;
            TargetProfile.grain.settings = GrainSettings[(int)value - 1];
        }
    }
    #endregion
}
