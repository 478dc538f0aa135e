/*
 * Samples a set of per-parameter oscillators into fixed-size snapshots, keeps the newest in a
 * ring, and draws them procedurally each frame. TakeSnapshot evaluates the pattern at its time
 * plus offset, writes the results into the next ring slot and counts up Taken. Update uploads the
 * whole ring to a GPU buffer and issues a line draw and a fill draw sized by the number of filled
 * slots. The enums and ShuffleVariabilitySetting here are plain declarations with no logic.
 */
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
/// Captures one frame of pattern state, in the oscillator index order of ID.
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
    /// Three Vector3s and five floats take 56 bytes, and the two Padding floats bring the struct to
    /// 64, the stride the ComputeBuffer in LineCircle is created with.
    /// </summary>
    public Vector2 Padding;
}

/// <summary>
/// One pattern parameter over time: Center + Amplitude × Wave at (t / Period + Phase) cycles.
/// </summary>
[System.Serializable]
public struct Oscillator
{
    [Tooltip("One of ID's waveform kinds")]
    public int Wave;
    public float Center;
    public float Amplitude;
    public float Period;
    public float Phase;

    public float Evaluate(float t)
    {
        if (Wave == ID.Constant)
            return Center;

        // Every wave starts at 0 and rises, as the sine does.
        float cycle = Mathf.Repeat(t / Period + Phase, 1);
        // At cycle 0.25 the triangle gives 1 - 4*|0.5 - 0.5| = 1 and the sawtooth gives 2*0.75 - 1
        // = 0.5. The sawtooth jumps from near 1 to -1 at cycle 0.5, where Repeat(1, 1) wraps to 0.
        // Any Wave value other than Constant, Sine, Triangle or Sawtooth takes the square branch.
        return Center + Amplitude * (Wave == ID.Sine ? Mathf.Sin(cycle * Mathf.PI * 2)
            : Wave == ID.Triangle ? 1 - 4 * Mathf.Abs(Mathf.Repeat(cycle + 0.25f, 1) - 0.5f)
            : Wave == ID.Sawtooth ? 2 * Mathf.Repeat(cycle + 0.5f, 1) - 1
            : cycle < 0.5f ? 1 : -1);
    }
}

[System.Serializable]
public class LineCirclePattern
{
    public float Time;
    public float TimeStep = 0.01f;
    public float TimeOffset;
    // One per parameter, indexed by ID.
    public Oscillator[] Oscillators = new Oscillator[ID.Count];

    public float Evaluate(int id, float t)
    {
        return Oscillators[id].Evaluate(t);
    }

    /// <summary>
    /// Reads three consecutive ids, so a vector parameter's X, Y and Z entries must sit at firstId,
    /// firstId + 1 and firstId + 2.
    /// </summary>
    public Vector3 Evaluate3(int firstId, float t)
    {
        return new Vector3(Evaluate(firstId, t), Evaluate(firstId + 1, t), Evaluate(firstId + 2, t));
    }
}

/// <summary>
/// Keeps the newest snapshots of its pattern in a ring and draws them each frame.
/// </summary>
public class LineCircle : MonoBehaviour
{
    public LineCirclePattern Pattern = new LineCirclePattern();

    [Header("Rendering")]
    public int Capacity = 512;
    public Material LineMaterial;
    public Material FillMaterial;
    [Range(0, 1)] public float Opacity = 1;
    public bool RenderLines = true;
    public bool RenderFill = true;

    private LineCircleSnapshot[] Snapshots;
    private ComputeBuffer Buffer;

    // Snapshots taken so far; the ring holds the newest Capacity of them.
    public int Taken { get; private set; }
    public LineCircleSnapshot Newest { get { return Snapshots[(Taken - 1) % Capacity]; } }

    void Awake()
    {
        Snapshots = new LineCircleSnapshot[Capacity];
        Buffer = new ComputeBuffer(Capacity, 64);
    }

    public void TakeSnapshot()
    {
        // The oscillators see the offset time, while EmitTime below stores Pattern.Time without
        // it.
        float t = Pattern.Time + Pattern.TimeOffset;

        // Taken % Capacity picks the slot. With Capacity 512, the 513th snapshot (Taken 512)
        // overwrites slot 0, so once the ring is full the oldest entry sits just after the newest.
        Snapshots[Taken % Capacity] = new LineCircleSnapshot
        {
            CirclePos = Pattern.Evaluate3(ID.CirclePosX, t),
            CircleRotation = Pattern.Evaluate3(ID.CircleRotX, t),
            CircleRadius = Pattern.Evaluate(ID.CircleRad, t),
            LineRotation = Pattern.Evaluate3(ID.LineRotX, t),
            LineLength = Pattern.Evaluate(ID.LineLength, t),
            ColorRange = Pattern.Evaluate(ID.ColorRange, t),
            ColorOffset = Pattern.Evaluate(ID.ColorOffset, t),
            EmitTime = Pattern.Time
        };
        Taken++;
    }

    void Update()
    {
        int count = Taken < Capacity ? Taken : Capacity;
        if (count == 0)
            return;

        // The whole array is uploaded, unwritten slots included. Count limits how many the draws
        // cover, and slots are sent in ring order, not age order.
        Buffer.SetData(Snapshots);
        // Each snapshot gets two vertices in the line draw and six in the fill draw.
        if (RenderLines)
            Draw(LineMaterial, MeshTopology.Lines, 2 * count);
        if (RenderFill)
            Draw(FillMaterial, MeshTopology.Triangles, 6 * count);
    }

    private void Draw(Material material, MeshTopology topology, int vertexCount)
    {
        material.SetBuffer("_Snapshots", Buffer);
        material.SetFloat("_Opacity", Opacity);
        // Procedural draws carry no mesh bounds, so this fixed 100-unit box around the object is
        // what Unity uses for culling.
        Graphics.DrawProcedural(material, new Bounds(transform.position, Vector3.one * 100), topology, vertexCount);
    }
}
