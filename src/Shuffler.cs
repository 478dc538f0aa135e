/*
 * Reshapes the LineCircle's oscillators once per Interval seconds of frame time. Each shuffle
 * gives either one random oscillator or, with GlobalShuffleChance, every oscillator a new wave,
 * period and phase, and it may swap the circle's and the lines' rotation oscillators. Shuffle can
 * also be called directly.
 */
using UnityEngine;

/// <summary>
/// Reshapes the LineCircle's oscillators every Interval seconds, by the chances of Variability.
/// </summary>
public class Shuffler : MonoBehaviour
{
    public LineCircle lineCircle;
    [HideInInspector] public bool DoAutoShuffle = true;

    [Header("Settings")]
    [Tooltip("Seconds between shuffles")]
    public float Interval = 10;
    public ShuffleVariabilitySetting Variability;
    [Tooltip("A new period is drawn between these")]
    public float MinPeriod = 1;
    public float MaxPeriod = 10;

    private static readonly int[] OtherWaves = { ID.Sine, ID.Triangle, ID.Square };
    private float Timer;

    void Update()
    {
        if (!DoAutoShuffle)
            return;

        // The timer does not advance while auto shuffling is off, so turning it back on resumes
        // from the kept time.
        Timer += Time.deltaTime;
        if (Timer < Interval)
            return;

        // Subtracting rather than zeroing carries the overshoot into the next interval; even when
        // a frame spans several intervals, only one shuffle happens per frame.
        Timer -= Interval;
        Shuffle();
    }

    public void Shuffle()
    {
        Oscillator[] oscillators = lineCircle.Pattern.Oscillators;

        if (Random.value < Variability.GlobalShuffleChance)
        {
            for (int i = 0; i < oscillators.Length; i++)
                Reshape(ref oscillators[i]);
        }
        else
        {
            Reshape(ref oscillators[Random.Range(0, oscillators.Length)]);
        }

        // Swaps the circle's rotation with the lines' rotation.
        if (Random.value < Variability.SphericalSwapChance)
        {
            // The three rotation oscillators of each group must sit at consecutive indices
            // starting at CircleRotX and LineRotX.
            for (int i = 0; i < 3; i++)
            {
                Oscillator circle = oscillators[ID.CircleRotX + i];
                oscillators[ID.CircleRotX + i] = oscillators[ID.LineRotX + i];
                oscillators[ID.LineRotX + i] = circle;
            }
        }
    }

    private void Reshape(ref Oscillator oscillator)
    {
        // The freeze and sawtooth checks use separate draws, so the sawtooth chance is in effect
        // (1 - FreezeChance) × SawtoothChance; for example, 0.6 × 0.2 = 0.12.
        if (Random.value < Variability.FreezeChance)
            oscillator.Wave = ID.Constant;
        else if (Random.value < Variability.SawtoothChance)
            oscillator.Wave = ID.Sawtooth;
        else
            oscillator.Wave = OtherWaves[Random.Range(0, OtherWaves.Length)];

        // Center and Amplitude are kept; only the wave, the period and the phase (0 to 1) change.
        oscillator.Period = Random.Range(MinPeriod, MaxPeriod);
        oscillator.Phase = Random.value;
    }
}
