using UnityEngine;

/// <summary>
/// Gives the Shuffler the interval and variability chosen in the menu.
/// </summary>
public class ShufflerSettings : MonoBehaviour
{
    public Shuffler shuffler;

    [Header("Settings")]
    [Tooltip("Seconds between shuffles, one per ShuffleInterval")]
    public float[] IntervalSettings;
    [Tooltip("One per ShuffleVariability")]
    public ShuffleVariabilitySetting[] VariabilitySettings;

    public void SetShuffleInterval(ShuffleInterval value)
    {
        shuffler.Interval = IntervalSettings[(int)value];
    }

    public void SetShuffleVariability(ShuffleVariability value)
    {
        shuffler.Variability = VariabilitySettings[(int)value];
    }
}
