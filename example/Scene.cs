/*
 * Builds the camera, line circle, menu, value changer and wheel objects, adds their components and
 * wires their references the way the scripts read them. It first clears the engine, so only this
 * scene's objects run. Nothing runs during construction: Awake, Start and Update come with the
 * first Engine.RunFrame, so every field set here after AddComponent is already in place by then.
 * The menu's handler reaches the time stepper, line circle, shuffler settings, camera control and
 * camera effects, while the toggle reaches only the time stepper and shuffler. State puts the
 * newest snapshot, the last frame's draws, the menu fade, the camera, the effect levels, the
 * oscillator waves, the panel text colour and the wheel on one line.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

// The scene the scripts expect, with the values its inspector would hold; shaders and materials
// are blank placeholders.
public class Scene
{
    public readonly PostProcessingProfile Profile = new PostProcessingProfile();
    public readonly CameraControl CameraControl;
    public readonly LineCircle LineCircle;
    public readonly TimeStepper TimeStepper;
    public readonly Shuffler Shuffler;
    public readonly LineCircle_2DUI_Toggle Menu;
    public readonly LineCircle_2DUI_Handler Handler;
    public readonly Text Text;
    public readonly ValueChanger ValueChanger;
    public readonly Rigidbody Wheel;
    public readonly Renderer WheelRenderer;

    public Scene()
    {
        // Without this reset, a second Scene (each test builds one) would also run the earlier
        // scene's behaviours, and Camera.main could find the earlier camera.
        Engine.Reset();

        var camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        CameraControl = camera.AddComponent<CameraControl>();
        // The behaviour holds the very profile kept in Profile, so State and the tests read the
        // effect switches and intensities from that field.
        camera.AddComponent<PostProcessingBehaviour>().profile = Profile;
        var effects = camera.AddComponent<CameraEffects>();
        // Each effect gets three intensities; after the menu's Start, the tests expect bloom 1,
        // vignette 0.35 and grain 0.2 to be taken from these arrays.
        effects.BloomSettings = new[] { 0.5f, 1f, 2f }.Select(i => new BloomModel.BloomSettings { intensity = i }).ToArray();
        effects.VignetteSettings = new[] { 0.2f, 0.35f, 0.5f }.Select(i => new VignetteModel.Settings { intensity = i }).ToArray();
        effects.GrainSettings = new[] { 0.2f, 0.4f, 0.6f }.Select(i => new GrainModel.Settings { intensity = i }).ToArray();

        var circle = new GameObject("Line Circle");
        LineCircle = circle.AddComponent<LineCircle>();
        LineCircle.LineMaterial = new Material(new Shader("LineCircle/Lines"));
        LineCircle.FillMaterial = new Material(new Shader("LineCircle/Fill"));
        var o = LineCircle.Pattern.Oscillators;
        // Every oscillator first gets a sine of amplitude 0.5 whose period is 3 plus its index
        // (oscillator 0 gets 3 s, oscillator 4 gets 7 s); two of them are overwritten just below.
        for (int i = 0; i < o.Length; i++)
            o[i] = new Oscillator { Wave = ID.Sine, Amplitude = 0.5f, Period = 3 + i };
        o[ID.CircleRad] = new Oscillator { Wave = ID.Triangle, Center = 2, Amplitude = 0.5f, Period = 5 };
        // Amplitude is left at 0, so this oscillator stays at its center of 1 whatever its wave.
        o[ID.LineLength] = new Oscillator { Center = 1 };
        TimeStepper = circle.AddComponent<TimeStepper>();
        TimeStepper.lineCircle = LineCircle;
        // The time stepper and the shuffler both act on the one LineCircle on this object, one
        // moving its time and the other reshaping its oscillators.
        Shuffler = circle.AddComponent<Shuffler>();
        Shuffler.lineCircle = LineCircle;
        var shufflerSettings = circle.AddComponent<ShufflerSettings>();
        shufflerSettings.shuffler = Shuffler;
        // There is one interval per ShuffleInterval value, indexed by its number; after the menu's
        // Start the tests expect 10.
        shufflerSettings.IntervalSettings = new[] { 5f, 10f, 20f, 40f };
        // A level c sets the swap chance to c/2, the freeze chance to 0.5 - c/2 and the sawtooth
        // chance to c; for example, c = 0.2 gives 0.1, 0.4 and 0.2.
        shufflerSettings.VariabilitySettings = new[] { 0.1f, 0.2f, 0.5f }.Select(c => new ShuffleVariabilitySetting
            { GlobalShuffleChance = c, SphericalSwapChance = c / 2, FreezeChance = 0.5f - c / 2, SawtoothChance = c }).ToArray();

        var menu = new GameObject("Menu");
        menu.AddComponent<CanvasGroup>();
        Menu = menu.AddComponent<LineCircle_2DUI_Toggle>();
        Menu.timeStepper = TimeStepper;
        Menu.shuffler = Shuffler;
        Handler = menu.AddComponent<LineCircle_2DUI_Handler>();
        Handler.timeStepper = TimeStepper;
        Handler.lineCircle = LineCircle;
        // The handler gets the ShufflerSettings, not the Shuffler itself, so it changes the
        // interval and variability through the settings arrays.
        Handler.shuffler = shufflerSettings;
        Handler.cameraControl = CameraControl;
        Handler.cameraEffects = effects;
        var panel = new GameObject("Panel");
        // As a child of Menu, the panel counts as active only while Menu's object is active,
        // because activeInHierarchy checks the parents.
        panel.transform.SetParent(menu.transform);
        Text = panel.AddComponent<Text>();
        panel.AddComponent<UI_ColorCycle>();

        ValueChanger = new GameObject("Value Changer").AddComponent<ValueChanger>();
        ValueChanger.SineWave = true;
        ValueChanger.Type = ValueType.CircleRadius;
        ValueChanger.Parameter = ValueParameter.Amplitude;

        var wheel = new GameObject("Wheel");
        Wheel = wheel.AddComponent<Rigidbody>();
        WheelRenderer = wheel.AddComponent<Renderer>();
        WheelRenderer.material = new Material(new Shader("Wheel/Motion"));
        var controller = wheel.AddComponent<ExampleWheelController>();
        // In the tests, holding UpArrow for 60 frames leaves the spin at -10.
        controller.acceleration = 10;
        controller.motionVectorRenderer = WheelRenderer;
    }

    public string State()
    {
        // Before any snapshot is taken, a default snapshot is shown instead of reading Newest.
        var newest = LineCircle.Taken > 0 ? LineCircle.Newest : default;
        // LastFrame is cleared at the start of each frame, so this lists only the most recent
        // frame's draws.
        var drawn = Graphics.LastFrame.Select(d => $"{d.topology} {d.vertexCount} opacity {d.material.GetFloat("_Opacity"):F2}");
        return $"time {LineCircle.Pattern.Time:F2} snapshots {LineCircle.Taken} circle {newest.CirclePos} radius {newest.CircleRadius:F2}"
            + $" | drawn {string.Join(", ", drawn)} | menu alpha {Menu.GetComponent<CanvasGroup>().alpha:F2} showing {Menu.MenuShowing}"
            + $" | camera {CameraControl.transform.position} size {Camera.main.orthographicSize:F2}"
            + $" | bloom {Effect(Profile.bloom, Profile.bloom.settings.bloom.intensity)} vignette {Effect(Profile.vignette, Profile.vignette.settings.intensity)}"
            + $" grain {Effect(Profile.grain, Profile.grain.settings.intensity)} | waves {string.Join(",", LineCircle.Pattern.Oscillators.Select(x => x.Wave))}"
            + $" | text {Text.color} | wheel spin {Wheel.angularVelocity.x:F2} motion {WheelRenderer.material.GetFloat("_MotionAmount"):F3}";
    }

    /// <summary>
    /// A disabled effect prints only "off", whatever intensity it holds.
    /// </summary>
    static string Effect(PostProcessingModel model, float intensity) => model.enabled ? $"on {intensity:F2}" : "off";
}
