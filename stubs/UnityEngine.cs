// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts call, and
// the few that the host needs to build scenes, run frames and pass keys and taps on. It keeps the
// scene's objects, calls the scripts' life-cycle methods and loads scenes; no rendering, physics or
// sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        internal virtual bool alive => !destroyed;
        public static implicit operator bool(Object o) => o != null && o.alive;

        /// <summary>
        /// Only the object's own components are copied, each memberwise, so reference fields are
        /// shared with the original. Child objects are not copied, unlike Unity, which clones the
        /// whole hierarchy.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.components.Clear();
            foreach (var c in original.components) copy.components.Add(c.Clone(copy));
            copy.transform = (Transform)copy.components[0];
            Engine.Wake(copy);
            return copy;
        }

        /// <summary>
        /// Only a GameObject is accepted, so a component throws on the cast. Only that object is
        /// kept, not its children; Unity takes a component's GameObject and keeps a root's whole
        /// hierarchy.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public readonly List<Component> components = new List<Component>();
        internal bool keep;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            var waking = value && !activeSelf;
            activeSelf = value;
            if (waking) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component =>
            !activeInHierarchy ? null : GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        static IEnumerable<GameObject> Active => Engine.objects.Where(o => o.activeInHierarchy);
        public static GameObject Find(string name) => Active.FirstOrDefault(o => o.name == name);
        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Active.FirstOrDefault(o => o.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Active.Where(o => o.tag == tag).ToArray();

        /// <summary>
        /// A method with no receiver is skipped silently here, while Unity logs an error by
        /// default.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                Engine.Invoke(b, methodName, value == null ? new object[0] : new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool alive => gameObject.alive;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component Clone(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) => Debug.Log(message);
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation;
        internal List<Transform> children = new List<Transform>();
        Transform _parent;

        public Transform parent
        {
            get => _parent;
            // Setting a parent leaves position untouched, and position is not relative to the
            // parent, so moving a parent never moves its children, unlike Unity.
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Euler angles are added here, not composed as rotations as in Unity, so results differ
        /// once more than one axis turns.
        /// </summary>
        public void Rotate(Vector3 eulers) => rotation.eulerAngles += eulers;
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal override Component Clone(GameObject owner)
        {
            var t = (Transform)base.Clone(owner);
            t.children = new List<Transform>();
            t._parent = null;
            return t;
        }
    }

    /// <summary>The host's side of the engine: the scene's objects, the frame loop and the coroutines.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>True while a scene is built: Awake waits until the whole scene stands.</summary>
        internal static bool building;
        internal static bool inFrame;
        internal static int? pendingLevel;
        internal static float time;
        class Routine { public MonoBehaviour owner; public IEnumerator steps; public float until; }
        static readonly List<Routine> routines = new List<Routine>();

        static List<MonoBehaviour> Live() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Calls Awake once on each behaviour of the active objects under root (all when null).</summary>
        internal static void Wake(GameObject root = null)
        {
            if (building) return;
            foreach (var b in Live())
                if (!b.awoken && b.alive && (root == null || Under(b.transform, root)))
                {
                    b.awoken = true;
                    Invoke(b, "Awake");
                }
        }

        static bool Under(Transform t, GameObject root)
        {
            for (; t != null; t = t.parent)
                if (t.gameObject == root) return true;
            return false;
        }

        /// <summary>Calls a method found by name, private ones too, as the engine and SendMessage do.</summary>
        internal static void Invoke(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try
            {
                m.Invoke(b, args.Select((a, i) => Convert.ChangeType(a, m.GetParameters()[i].ParameterType, CultureInfo.InvariantCulture)).ToArray());
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(b.GetType().Name + "." + method + ": " + e.InnerException);
            }
        }

        internal static void LevelLoaded(int index)
        {
            foreach (var b in Live()) Invoke(b, "OnLevelWasLoaded", index);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            if (Step(r)) routines.Add(r);
        }

        static bool Step(Routine r)
        {
            if (!r.steps.MoveNext()) return false;
            r.until = r.steps.Current is WaitForSeconds w ? time + w.seconds : time;
            return true;
        }

        static void Each(string method, bool start = false)
        {
            foreach (var b in Live())
                if (b.enabled && b.awoken && b.alive && b.gameObject.activeInHierarchy && (!start || !b.started))
                {
                    if (start) b.started = true;
                    Invoke(b, method);
                }
        }

        /// <summary>Runs one frame of the given length in seconds; a level load asked for in it happens at its end.</summary>
        public static void Frame(float seconds)
        {
            Input.NextFrame();
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            inFrame = true;
            Each("Start", true);
            Each("Update");
            // A coroutine stops here only when its owner is destroyed, unlike Unity, which also
            // stops it when the GameObject is deactivated.
            routines.RemoveAll(r => !r.owner);
            foreach (var r in routines.ToList())
                if (time >= r.until && !Step(r)) routines.Remove(r);
            Each("LateUpdate");
            Each("OnGUI");
            inFrame = false;
            if (pendingLevel is int level)
            {
                pendingLevel = null;
                SceneManager.LoadScene(level);
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        /// <summary>Set by Quit; the host ends on it.</summary>
        public static bool quitting;

        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        /// <summary>
        /// Quit only sets a flag. The frame goes on, and the host stops before its next command.
        /// </summary>
        public static void Quit() => quitting = true;

        public static SystemLanguage systemLanguage =>
            Enum.TryParse(new CultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName, out SystemLanguage l) ? l : SystemLanguage.Unknown;
    }

    public enum SystemLanguage
    {
        Arabic, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Finnish, French, German,
        Greek, Hebrew, Hungarian, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish,
        Portuguese, Romanian, Russian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
        ChineseSimplified, Vietnamese, Unknown
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Vector2? nextTap;
        internal static Vector2? tap;

        /// <summary>The key goes down in the next frame and up in the one after.</summary>
        public static void Press(KeyCode key) => queued.Add(key);
        /// <summary>A touch at GUI coordinates (origin top left) in the next frame.</summary>
        public static void Tap(float x, float y) => nextTap = new Vector2(x, y);

        internal static void NextFrame()
        {
            up = down;
            down = queued;
            queued = new HashSet<KeyCode>();
            tap = nextTap;
            nextTap = null;
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public static class GUI
    {
        public static Color color, backgroundColor;
        /// <summary>
        /// Nothing is drawn. The result is true on each call in the frame of a tap inside the
        /// rectangle, whereas Unity reacts to a click released over the button.
        /// </summary>
        public static bool Button(Rect position, Texture image) => Input.tap is Vector2 p && position.Contains(p);
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in memory only, so they are gone when the process ends; Unity saves them
        /// to disk.
        /// </summary>
        public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        /// <summary>A TextAsset of Resources/PATH.* in the program's folder, else null.</summary>
        public static Object Load(string path)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // A file is read from disk and a TextAsset is always returned, whereas Unity loads
            // assets built into the player.
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class TextAsset : Object { public string text; }
    public class Light : Behaviour { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class TerrainData : Object
    {
        public Vector3 size;
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
        public Terrain left, top, right, bottom;

        public static GameObject CreateTerrainGameObject(TerrainData assignTerrain)
        {
            var go = new GameObject("Terrain");
            go.AddComponent<Terrain>().terrainData = assignTerrain;
            return go;
        }

        public void SetNeighbors(Terrain left, Terrain top, Terrain right, Terrain bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    /// <summary>Kept as euler angles.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color clear => new Color(0, 0, 0, 0);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The build list, by index, and what builds a scene by name: the host sets both.</summary>
        public static string[] sceneNames = new string[0];
        public static Action<string> buildScene;

        public static void LoadScene(string name)
        {
            var index = Array.IndexOf(sceneNames, name);
            if (index < 0) Debug.Log("Scene '" + name + "' is not in the build list");
            else LoadScene(index);
        }

        /// <summary>Swaps the scene at the end of the frame, or at once between frames; kept objects stay.</summary>
        public static void LoadScene(int index)
        {
            // Between frames the swap happens at once here, whereas Unity finishes a LoadScene in
            // a later frame.
            if (Engine.inFrame)
            {
                Engine.pendingLevel = index;
                return;
            }
            foreach (var o in Engine.objects.Where(o => !o.keep).ToList())
            {
                o.destroyed = true;
                Engine.objects.Remove(o);
            }
            Application.loadedLevel = index;
            Application.loadedLevelName = sceneNames[index];
            Engine.building = true;
            try { buildScene(sceneNames[index]); }
            finally { Engine.building = false; }
            Engine.Wake();
            Engine.LevelLoaded(index);
        }
    }
}
