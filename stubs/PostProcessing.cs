// Stand-in for Unity's post-processing stack: the profile keeps each effect's switch and settings,
// and nothing is rendered.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour { public PostProcessingProfile profile; }

    public class PostProcessingProfile
    {
        public BloomModel bloom = new BloomModel();
        public VignetteModel vignette = new VignetteModel();
        public GrainModel grain = new GrainModel();
    }

    public class PostProcessingModel { public bool enabled; }

    public class BloomModel : PostProcessingModel
    {
        public struct BloomSettings { public float intensity; }
        public struct Settings { public BloomSettings bloom; }
        public Settings settings;
    }

    public class VignetteModel : PostProcessingModel
    {
        public struct Settings { public float intensity; }
        public Settings settings;
    }

    public class GrainModel : PostProcessingModel
    {
        public struct Settings { public float intensity; }
        public Settings settings;
    }

    public static class GraphicsUtils { public static void Destroy(Object obj) => Object.Destroy(obj); }
}
