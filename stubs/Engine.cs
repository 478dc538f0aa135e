// Stand-in for the Unity engine and its UI, from the calls of src/ and example/. It renders
// nothing: Graphics keeps the last frame's draws. The host runs frames (Engine) and sets Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { DontSave }
    public enum KeyCode { Escape, UpArrow, DownArrow, Mouse0 }
    public enum ForceMode { Acceleration }
    public enum MeshTopology { Triangles, Lines }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class HideInInspector : Attribute { }

    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new();
        static readonly List<Stack<IEnumerator>> Coroutines = new();

        public static void Reset()
        {
            Objects.Clear();
            Coroutines.Clear();
            Input.HeldKeys.Clear();
            Input.EndFrame();
        }

        // Awake for all before any Start, so values set after AddComponent are in place.
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Graphics.LastFrame.Clear();
            var running = Coroutines.ToList();
            foreach (var b in Live().Where(b => b.Stage == 0))
                b.Call("Awake", 1);
            foreach (var b in Live().Where(b => b.Stage == 1))
                b.Call("Start", 2);
            foreach (var b in Live().Where(b => b.Stage == 2))
                b.Call("Update", 2);
            foreach (var c in running)
                if (!Run(c)) Coroutines.Remove(c);
            Input.EndFrame();
        }

        internal static void Start(IEnumerator routine)
        {
            var stack = new Stack<IEnumerator>(new[] { routine });
            if (Run(stack)) Coroutines.Add(stack);
        }

        // Runs until `yield return null`; a yielded IEnumerator runs to its end first.
        static bool Run(Stack<IEnumerator> stack)
        {
            while (stack.Count > 0)
            {
                if (!stack.Peek().MoveNext()) stack.Pop();
                else if (stack.Peek().Current is IEnumerator inner) stack.Push(inner);
                else return true;
            }
            return false;
        }

        // Lazy, so what an earlier Awake deactivated is left out.
        static IEnumerable<MonoBehaviour> Live() =>
            Objects.ToList().SelectMany(o => o.Components.OfType<MonoBehaviour>().ToList()).Where(b => b.gameObject.activeInHierarchy);
    }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        bool destroyed;

        /// <summary>
        /// Destroy only marks the object so that it tests false; unlike Unity, it stays in the
        /// scene, and its behaviours keep getting Awake, Start and Update calls.
        /// </summary>
        public static implicit operator bool(Object o) => o != null && !o.destroyed;
        public static void Destroy(Object o) => o.destroyed = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new();
        bool active = true;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            Components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field: moving the parent does not move the child, unlike Unity, where position
        /// is in world space and follows the parent.
        /// </summary>
        public Vector3 position;
        public Transform parent { get; private set; }

        public void SetParent(Transform p) => parent = p;
        public Transform GetChild(int index) => Engine.Objects.Select(o => o.transform).Where(t => t.parent == this).ElementAt(index);
    }

    public class MonoBehaviour : Component
    {
        // 0 until Awake, 1 until Start, then 2.
        internal int Stage;

        internal void Call(string method, int stage)
        {
            Stage = stage;
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>
        /// The coroutine does not belong to this behaviour, so it keeps running after the object is
        /// deactivated or destroyed, unlike Unity, which stops it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Start(routine);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Input
    {
        // Set by the host: the keys and mouse buttons held, the mouse, and the next frame's scroll.
        public static readonly HashSet<KeyCode> HeldKeys = new();
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }
        static HashSet<KeyCode> before = new();

        internal static void EndFrame()
        {
            before = new(HeldKeys);
            mouseScrollDelta = new Vector2(0, 0);
        }

        public static bool GetKey(KeyCode key) => HeldKeys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !before.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => !GetMouseButton(button) && before.Contains(KeyCode.Mouse0 + button);
        public static float GetAxis(string axis) => axis == "Mouse ScrollWheel" ? mouseScrollDelta.y : 0;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        /// <summary>
        /// This gives the first active camera, whatever its tag, unlike Unity, which looks for a
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
    }

    public class CanvasGroup : Component { public float alpha = 1; }

    public class Renderer : Component { public Material material; }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7;
        public Vector3 angularVelocity;

        /// <summary>
        /// The torque is applied in world axes with no mass and no angular drag, unlike Unity,
        /// which turns it by the body's rotation and damps the spin.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity = angularVelocity + torque * Time.deltaTime;
            float speed = angularVelocity.magnitude;
            if (speed > maxAngularVelocity)
                angularVelocity = angularVelocity * (maxAngularVelocity / speed);
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> Shaders = new();
        static readonly Dictionary<string, int> Ids = new();

        public Shader(string name) => Shaders[this.name = name] = this;

        public static Shader Find(string name) => Shaders.GetValueOrDefault(name);

        public static int PropertyToID(string name) => Ids.TryGetValue(name, out int id) ? id : Ids[name] = Ids.Count;
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> properties = new();

        /// <summary>
        /// The shader is ignored, unlike Unity, where the material takes it.
        /// </summary>
        public Material(Shader shader) { }

        public void SetFloat(int id, float value) => properties[id] = value;
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public float GetFloat(string name) => properties.TryGetValue(Shader.PropertyToID(name), out var v) ? (float)v : 0;
        public void SetBuffer(string name, ComputeBuffer value) => properties[Shader.PropertyToID(name)] = value;
    }

    public class ComputeBuffer
    {
        public ComputeBuffer(int count, int stride) { }
        /// <summary>
        /// The data is dropped, unlike Unity, which copies it into the buffer.
        /// </summary>
        public void SetData(Array data) { }
    }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size) { }
    }

    public static class Graphics
    {
        public static readonly List<(Material material, MeshTopology topology, int vertexCount)> LastFrame = new();

        public static void DrawProcedural(Material material, Bounds bounds, MeshTopology topology, int vertexCount) =>
            LastFrame.Add((material, topology, vertexCount));
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { public Color color = Color.white; }
    public class Text : Component { public Color color = Color.white; }
}
