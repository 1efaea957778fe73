// Stand-in for the Unity engine (namespace UnityEngine), which can't be had outside the Unity editor:
// only the types and members that the game's scripts use, done plainly, and in Engine the host's part
// that the editor's play mode does (the frame loop and scene loading).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(GameObject obj, float time)> destroys = new List<(GameObject, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wake;
        }

        /// <summary>
        /// Plays one frame of Time.deltaTime: Start, Update, triggers, coroutines, invokes, OnGUI, then
        /// the destroys that are due.
        /// </summary>
        public static void Frame()
        {
            Time.frameCount++;
            foreach (Component c in Live().Where(c => !c.started))
            {
                c.started = true;
                Call(c, "Start");
            }
            // Update reaches every component of an active object, even a Behaviour whose enabled
            // is false, unlike Unity, which skips Start and Update on disabled behaviours.
            foreach (Component c in Live()) Call(c, "Update");
            // Any two enabled colliders whose spheres overlap get OnTriggerEnter, here after
            // Update. Unity needs a trigger and a Rigidbody, and sends triggers from the physics
            // step before Update. There is no OnTriggerExit here.
            Collider[] colliders = Live().OfType<Collider>().Where(c => c.enabled).ToArray();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                    {
                        foreach (Component c in a.gameObject.components.ToArray()) Call(c, "OnTriggerEnter", b);
                        foreach (Component c in b.gameObject.components.ToArray()) Call(c, "OnTriggerEnter", a);
                    }
                }
            foreach (Routine r in routines.ToArray())
            {
                // A coroutine on an inactive object waits and resumes once the object is active
                // again, unlike Unity, which stops the coroutines of a deactivated object.
                if (r.owner.gameObject.destroyed) routines.Remove(r);
                else if (r.owner.gameObject.activeInHierarchy && Time.time >= r.wake) Step(r);
            }
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToArray())
            {
                invokes.Remove(due);
                if (!due.owner.gameObject.destroyed) Call(due.owner, due.method);
            }
            GUI.drawn.Clear();
            foreach (Component c in Live()) Call(c, "OnGUI");
            foreach (var due in destroys.Where(d => d.time <= Time.time).ToArray())
            {
                destroys.Remove(due);
                Kill(due.obj);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Frame();
        }

        /// <summary>
        /// Unloads the scene: every object that DontDestroyOnLoad did not keep is destroyed.
        /// </summary>
        public static void LoadScene()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.kept) Kill(g);
        }

        internal static Component[] Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToArray();
        }

        internal static void Call(Component c, string method, params object[] args)
        {
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its seconds.
        static void Step(Routine r)
        {
            if (r.body.MoveNext()) r.wake = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
            else routines.Remove(r);
        }

        /// <summary>
        /// Destroyed objects get no OnDestroy call here, unlike Unity.
        /// </summary>
        static void Kill(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Transform child in g.transform.children) Kill(child.gameObject);
        }
    }

    public class Object
    {
        public string name;

        public static void Destroy(GameObject obj, float t = 0)
        {
            Engine.destroys.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live().OfType<T>().ToArray();
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Only the object's own components are copied, shallowly, so references still point at
            // the original's objects, except materials; Unity also clones the children.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.started = false;
                if (clone is Renderer r) r.materials = Array.ConvertAll(r.materials, m => new Material { name = m.name, colors = new Dictionary<string, Color>(m.colors) });
                copy.Add(clone);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool kept, destroyed;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "")
        {
            this.name = name;
            transform = Add(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes, unlike Unity, which also calls OnEnable or OnDisable.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// As the scene would hold it: public strings start as "", init sets the inspector's values,
        /// then Awake runs.
        /// </summary>
        public T AddComponent<T>(Action<T> init = null) where T : Component, new()
        {
            var c = new T { gameObject = this };
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
            init?.Invoke(c);
            return Add(c);
        }

        internal T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            Engine.Call(c, "Awake");
            return c;
        }
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }
    }

    public record WaitForSeconds(float seconds);

    /// <summary>
    /// Position and rotation relative to the parent, so children follow it; there is no scale.
    /// </summary>
    public class Transform : Component
    {
        Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        /// <summary>
        /// The local position and rotation are kept, so the world ones change, unlike Unity's
        /// SetParent, which keeps the world position by default. A null parent throws here, where
        /// Unity detaches the object.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        const float degree = MathF.PI / 180;
        N.Quaternion q;

        Quaternion(N.Quaternion q)
        {
            this.q = q;
        }

        internal static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        // Unity's order: z about Z, then x about X, then y about Y.
        public static Quaternion Euler(Vector3 euler) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(euler.y * degree, euler.x * degree, euler.z * degree));
        public static Quaternion LookRotation(Vector3 forward) => Euler(new Vector3(MathF.Atan2(-forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z)) / degree, MathF.Atan2(forward.x, forward.z) / degree, 0));
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));
        internal static Quaternion Inverse(Quaternion rotation) => new Quaternion(N.Quaternion.Inverse(rotation.q));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            N.Vector3 p = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.q);
            return new Vector3(p.X, p.Y, p.Z);
        }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
    }

    /// <summary>
    /// Every frame of the stand-in lasts the same 1/50 s.
    /// </summary>
    public static class Time
    {
        public const float deltaTime = 0.02f;
        public static int frameCount { get; internal set; }
        public static float time => frameCount * deltaTime;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    /// <summary>
    /// The only ground is the plane y = 0.
    /// </summary>
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            direction /= direction.magnitude;
            float distance = -origin.y / direction.y;
            hitInfo = new RaycastHit { point = origin + direction * distance };
            return distance >= 0 && distance <= maxDistance;
        }
    }

    /// <summary>
    /// A sphere of radius around its object's position; two overlapping enabled colliders send
    /// OnTriggerEnter.
    /// </summary>
    public class Collider : Behaviour
    {
        public float radius = 0.5f;
    }

    // What the stand-ins below are asked to show, a screen, a sound or a browser can't: they keep it
    // where a run or a test can read it.

    public class Material : Object
    {
        public Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field, unlike Unity's materials getter, which hands out instance copies.
        /// </summary>
        public Material[] materials;
    }

    /// <summary>
    /// Keeps each parameter's last value; a trigger reads true once set.
    /// </summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }

    public class Sprite : Object { }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour { }

    public static class Debug
    {
        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }

    public enum SystemLanguage { English, Russian, Portuguese, German, Italian, Japanese, Unknown }

    public static class Application
    {
        public static string openedURL;

        /// <summary>
        /// The language of the machine's UI culture (LANG); Unknown where none is set.
        /// </summary>
        public static SystemLanguage systemLanguage => Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(" (")[0], out SystemLanguage language) ? language : SystemLanguage.Unknown;

        public static void OpenURL(string url)
        {
            openedURL = url;
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor;
        public static float fogEndDistance;
    }

    public record struct Rect(float x, float y, float width, float height);

    public static class Screen
    {
        /// <summary>
        /// Fixed fields, unlike Unity, which reports the real window's size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    /// <summary>
    /// Keeps what the last GUI pass drew, in screen coordinates.
    /// </summary>
    public static class GUI
    {
        public static readonly List<(string kind, Rect position, string text)> drawn = new List<(string, Rect, string)>();
        static Rect group;

        public static void BeginGroup(Rect position)
        {
            // Only one group is kept and EndGroup resets it to zero, unlike Unity, where groups
            // nest and their offsets add up.
            group = position;
        }

        public static void EndGroup()
        {
            group = default;
        }

        public static void Box(Rect position, string text)
        {
            Draw("Box", position, text);
        }

        public static void Label(Rect position, string text)
        {
            Draw("Label", position, text);
        }

        static void Draw(string kind, Rect position, string text)
        {
            drawn.Add((kind, position with { x = position.x + group.x, y = position.y + group.y }, text));
        }
    }
}
