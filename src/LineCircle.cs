using UnityEngine;

public enum CameraMode
{
    Free,
    Pan,
    Follow
}

public enum ShuffleVariability
{
    Low,
    Medium,
    High
}

public enum ShuffleInterval
{
    Short,
    Medium,
    Long,
    VeryLong
}

/// <summary>
/// Serializable so these chances can be edited in the Inspector.
/// </summary>
[System.Serializable]
public struct ShuffleVariabilitySetting
{
    public float GlobalShuffleChance;
    public float SphericalSwapChance;
    public float FreezeChance;
    public float SawtoothChance;
}

public enum GrainMode {
    Off,
    Low,
    Medium,
    High
}

public enum VignetteMode {
    Off,
    Low,
    Medium,
    High
}

public enum BloomMode {
    Off,
    Low,
    Medium,
    High
}

/// <summary>
/// Captures one frame of pattern state; the order here differs from the oscillator index order used
/// in ValueChanger.
/// </summary>
public struct LineCircleSnapshot {
    public Vector3 CirclePos;
    public Vector3 CircleRotation;
    public float CircleRadius;
    public Vector3 LineRotation;
    public float LineLength;
    public float ColorRange;
    public float ColorOffset;
    public float EmitTime;

    /// <summary>
    /// Padding is not read or written by any code shown here.
    /// </summary>
    public Vector2 Padding;
}
