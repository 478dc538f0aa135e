/*
 * Runs the example scene frame by frame at 1/60 s, holding keys, moving the mouse and setting
 * fields the way the host does, then checks component fields, Graphics.LastFrame and material
 * floats. A new Scene for each test resets the static engine, so the tests do not see each other's
 * objects or held keys. Most tests run one frame before changing settings, because the first
 * frame's Start calls can overwrite values set earlier.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

// Each test runs the example's scene frame by frame, as the engine would; one class, so one at a time.
public class ScriptTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this Scene and its Engine.Reset run once per
    /// test.
    /// </summary>
    readonly Scene scene = new Scene();

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.RunFrame(1 / 60f);
    }

    static void Press(KeyCode key)
    {
        Input.HeldKeys.Add(key);
        Frames(1);
        // The key is held for exactly one frame, so GetKeyDown is true only in that frame.
        Input.HeldKeys.Remove(key);
    }

    [Fact]
    public void PatternStepsIntoARingOfSnapshotsThatReachTheRendererAndStandsWhilePaused()
    {
        var circle = scene.LineCircle;
        var p = circle.Pattern;
        circle.Capacity = 2;
        p.TimeOffset = 1;
        // Capacity 2 limits the ring, while Taken still counts all three snapshots (checked
        // below).
        Frames(3);
        Assert.Equal(0.03f, circle.Newest.EmitTime, 5);
        // Snapshots are evaluated at the pattern time plus TimeOffset, here 1.
        Assert.Equal(p.Evaluate(ID.LineRotX, p.Time + 1), circle.Newest.LineRotation.x);
        Assert.Equal(new[] { (circle.LineMaterial, MeshTopology.Lines, 4), (circle.FillMaterial, MeshTopology.Triangles, 12) }, Graphics.LastFrame);
        Assert.Equal(0.1f, circle.FillMaterial.GetFloat("_Opacity"));

        scene.TimeStepper.Pause = true;
        Frames(5);
        // Pausing stops both the time and the snapshots, so Taken stays 3 and Time stays 0.03.
        Assert.Equal(3, circle.Taken);
        Assert.Equal(0.03f, p.Time, 5);
    }

    [Fact]
    public void OscillatorIsCenterPlusAmplitudeTimesItsWave()
    {
        float At(int wave, float t, float phase = 0) => new Oscillator { Wave = wave, Center = 1, Amplitude = 2, Period = 4, Phase = phase }.Evaluate(t);
        // With center 1, amplitude 2 and period 4: a sine a quarter period in gives 3, phase 0.75
        // at t = 0 gives -1, a triangle at 0.5 gives 2, a sawtooth at 1 gives 2 and a square at 3
        // gives -1.
        var values = new[] { At(ID.Constant, 1), At(ID.Sine, 1), At(ID.Sine, 0, 0.75f), At(ID.Triangle, 0.5f), At(ID.Sawtooth, 1), At(ID.Square, 3) };
        Assert.Equal(new[] { 1f, 3, -1, 2, 2, -1 }, values.Select(v => MathF.Round(v, 4)));
    }

    [Fact]
    public void ShufflerReshapesEveryIntervalByItsChancesAndNotWhileOff()
    {
        var o = scene.LineCircle.Pattern.Oscillators;
        var shuffler = scene.Shuffler;
        for (int i = 0; i < o.Length; i++)
            o[i] = new Oscillator { Wave = ID.Sine, Center = i };
        // The settings are changed only after this first frame, whose menu Start sets Interval and
        // Variability to the defaults.
        Frames(1);
        shuffler.Interval = 0.5f;
        shuffler.Variability = new ShuffleVariabilitySetting { SawtoothChance = 1 };
        shuffler.DoAutoShuffle = false;
        // These 60 frames add nothing to the timer while auto shuffling is off.
        Frames(60);
        shuffler.DoAutoShuffle = true;
        // 20 frames make about 0.33 s, under the 0.5 s interval; 20 more make about 0.67 s, so one
        // shuffle reshapes a single oscillator into a sawtooth.
        Frames(20);
        Assert.DoesNotContain(o, x => x.Wave != ID.Sine);
        Frames(20);
        Assert.Single(o, x => x.Wave == ID.Sawtooth);

        shuffler.Variability = new ShuffleVariabilitySetting { GlobalShuffleChance = 1, FreezeChance = 1, SphericalSwapChance = 1 };
        shuffler.Shuffle();
        Assert.All(o, x => Assert.Equal(ID.Constant, x.Wave));
        // The centres identify the oscillators: indices 3 to 5 swap with 7 to 9, and all 13
        // oscillators freeze.
        Assert.Equal(new float[] { 0, 1, 2, 7, 8, 9, 6, 3, 4, 5, 10, 11, 12 }, o.Select(x => x.Center));

        shuffler.Variability = new ShuffleVariabilitySetting { GlobalShuffleChance = 1 };
        shuffler.Shuffle();
        // With only the global chance set, every wave comes from sine, triangle and square.
        Assert.All(o, x => Assert.Contains(x.Wave, new[] { ID.Sine, ID.Triangle, ID.Square }));
    }

    [Fact]
    public void MenuStartAppliesTheDefaultsAndLevelZeroSwitchesAnEffectOff()
    {
        var profile = scene.Profile;
        // The mode is set before the first frame so that the menu's Start can be seen returning it
        // to Free.
        scene.CameraControl.mode = CameraMode.Follow;
        Frames(1);
        Assert.Equal(new[] { 1f, 0.35f, 0.2f }, new[] { profile.bloom.settings.bloom.intensity, profile.vignette.settings.intensity, profile.grain.settings.intensity });
        Assert.True(profile.bloom.enabled && profile.vignette.enabled && profile.grain.enabled);
        Assert.Equal(CameraMode.Free, scene.CameraControl.mode);
        Assert.Equal(10f, scene.Shuffler.Interval);
        Assert.Equal(0.2f, scene.Shuffler.Variability.GlobalShuffleChance);

        scene.Handler.SetBloom(0);
        scene.Handler.SetRenderLines(false);
        Frames(1);
        Assert.False(profile.bloom.enabled);
        // With lines off, only the fill is drawn, as triangles.
        Assert.Equal(MeshTopology.Triangles, Graphics.LastFrame.Single().topology);
    }

    [Fact]
    public void ValueChangerDrivesItsOscillatorOrTimeStepAlone()
    {
        var changer = scene.ValueChanger;
        var o = scene.LineCircle.Pattern.Oscillators;
        var before = (Oscillator[])o.Clone();
        changer.SineWave = false;
        changer.ChangeRate = 1;
        changer.Parameter = ValueParameter.Center;
        Frames(31);
        Assert.Equal(0.5f, o[ID.CircleRad].Center, 4);
        before[ID.CircleRad] = o[ID.CircleRad];
        // Only the CircleRad oscillator changes; every other oscillator equals its copy.
        Assert.Equal(before, o);

        changer.Type = ValueType.TimeStep;
        Frames(1);
        Assert.Equal(31 / 60f, scene.LineCircle.Pattern.TimeStep, 4);
        // After Type switches to TimeStep, the time step moves instead, and oscillator 0 stays as
        // it was.
        Assert.Equal(before[0], o[0]);
    }

    [Fact]
    public void ColorCycleMovesTheHueOnFromTheTextsColour()
    {
        var label = new GameObject("Label");
        var text = label.AddComponent<Text>();
        text.color = new Color(0, 1, 0);
        label.AddComponent<UI_ColorCycle>().RandomiseHueOnStart = false;
        Frames(100);
        // The hue moves from green's 1/3 (HSBColor.FromColor gives 2/6) to cyan's 1/2, at full
        // brightness and saturation.
        Assert.Equal("RGBA(0.000, 1.000, 1.000, 1.000)", text.color.ToString());
    }

    [Fact]
    public void MenuKeyFadesInPausingTheMotionIgnoresPressesWhileFadingAndResumesWhenPressedAgain()
    {
        var group = scene.Menu.GetComponent<CanvasGroup>();
        Frames(1);
        Press(KeyCode.Escape);
        Assert.True(scene.TimeStepper.Pause);
        Assert.False(scene.Shuffler.DoAutoShuffle);
        Frames(10);
        // This second press falls within the fade and is ignored; alpha keeps rising, to 0.4 one
        // frame later.
        Press(KeyCode.Escape);
        Frames(1);
        Assert.Equal(0.4f, group.alpha, 3);
        Frames(20);
        Assert.Equal(1f, group.alpha);
        Assert.True(scene.Menu.MenuShowing);

        Press(KeyCode.Escape);
        Assert.False(scene.TimeStepper.Pause);
        Assert.True(scene.Shuffler.DoAutoShuffle);
        // 31 frames after the closing press, the fade has reached 0.
        Frames(31);
        Assert.Equal(0f, group.alpha);
        Assert.False(scene.Menu.MenuShowing);
    }

    [Fact]
    public void FreeCameraPansZoomsWithinItsLimitsAndFreezesWhileTheMenuShows()
    {
        var camera = scene.CameraControl.transform;
        Input.mousePosition = new Vector3(100, 100, 0);
        // The press records the drag start at (100, 100); the held drag to (1060, 640) moves the
        // camera the opposite way, to (-7.5, -7.5).
        Press(KeyCode.Mouse0);
        Input.HeldKeys.Add(KeyCode.Mouse0);
        Input.mousePosition = new Vector3(1060, 640, 0);
        Frames(1);
        Assert.Equal("(-7.50, -7.50, -10.00)", camera.position.ToString());
        Input.HeldKeys.Remove(KeyCode.Mouse0);

        Input.mouseScrollDelta = new Vector2(0, 1);
        Frames(1);
        // One notch of scroll up shrinks the size from 5 to 4.8.
        Assert.Equal(4.8f, Camera.main.orthographicSize, 4);
        for (int i = 0; i < 100; i++)
        {
            Input.mouseScrollDelta = new Vector2(0, i < 12 ? -1 : 0);
            Frames(1);
        }
        // Twelve notches down would pass 50, so the size stops at that upper limit.
        Assert.Equal(50f, Camera.main.orthographicSize, 3);

        Press(KeyCode.Escape);
        // 40 frames let the menu fade in fully; while it shows, scrolling and dragging change
        // neither the size nor the position.
        Frames(40);
        Input.mouseScrollDelta = new Vector2(0, 1);
        Input.HeldKeys.Add(KeyCode.Mouse0);
        Frames(1);
        Input.mousePosition = new Vector3(100, 100, 0);
        Frames(1);
        Assert.Equal(50f, Camera.main.orthographicSize, 3);
        Assert.Equal(-7.5f, camera.position.x);
    }

    [Fact]
    public void ArrowKeysSpinTheWheelAndSetItsMotionAmount()
    {
        float Motion() => scene.WheelRenderer.material.GetFloat("_MotionAmount");
        Input.HeldKeys.Add(KeyCode.UpArrow);
        Frames(60);
        Assert.Equal(-10f, scene.Wheel.angularVelocity.x, 3);
        // The motion amount is 0.1 at this spin, and after 120 more frames it is held at 0.25;
        // holding DownArrow for 800 frames takes it to -0.25.
        Assert.Equal(0.1f, Motion(), 3);
        Frames(120);
        Assert.Equal(0.25f, Motion());

        Input.HeldKeys.Clear();
        Input.HeldKeys.Add(KeyCode.DownArrow);
        Frames(800);
        Assert.Equal(-0.25f, Motion());
    }

    [Fact]
    public void MaterialFactoryKeepsOneMaterialPerShaderUntilDisposed()
    {
        const string Bloom = "Hidden/Post FX/Bloom";
        new Shader(Bloom);
        var factory = new MaterialFactory();
        var bloom = factory.Get(Bloom);
        // Get gives the same material each time for a shader name, names it, marks it DontSave,
        // and throws for a shader that was never created.
        Assert.Same(bloom, factory.Get(Bloom));
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Grain"));

        factory.Dispose();
        // Dispose destroys the kept material, so it tests false, and the next Get makes a live
        // one.
        Assert.False(bloom);
        Assert.True(factory.Get(Bloom));
    }
}
