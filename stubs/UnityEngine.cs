// Stand-in for the Unity engine (UnityEngine), which can't be had here: not the engine, only what the
// popups call, doing Unity's part for real (Awake, OnEnable/OnDisable, Update, OnDestroy, coroutines, frames).
// Members marked "stand-in's own" do what the editor and the player would: run frames, press a key, tap.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Instantiate hands back the original itself, reparented and made active, where Unity
        /// returns a new copy and leaves the original as it was.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject go = original as GameObject ?? (original as Component).gameObject;
            go.transform.parent = parent;
            go.SetActive(true);
            return original;
        }

        /// <summary>
        /// Destroy takes effect at once, calling OnDestroy and removing the object before it
        /// returns, while Unity puts off destruction until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            Component component = obj as Component;
            if (component != null && !(component is Transform))
            {
                MonoBehaviour.Remove(component);
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject go = component != null ? component.gameObject : (GameObject)obj;
            if (go.activeInHierarchy)
                MonoBehaviour.ActiveChanged(go, false);
            MonoBehaviour.DestroyTree(go);
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
        }

        /// <summary>
        /// Inactive objects count here too, since every live behaviour is searched, while Unity's
        /// FindObjectOfType skips inactive ones by default.
        /// </summary>
        public static T FindObjectOfType<T>() where T : MonoBehaviour
        {
            return MonoBehaviour.live.Find(b => b is T) as T;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class GameObject : Object
    {
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();
        internal bool prefabPart;   // stand-in's own: a built prefab's widget, holding whatever is asked of it
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            transform.name = name;
            components.Add(transform);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy)
                MonoBehaviour.ActiveChanged(this, value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                MonoBehaviour.live.Add(behaviour);
                if (activeInHierarchy)
                    behaviour.Activate(true);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            T found = components.Find(c => c is T) as T;
            // On a prefab widget a missing component is added and returned, where Unity gives
            // null.
            return found != null || !prefabPart ? found : AddComponent<T>();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        public readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                bool before = gameObject.activeInHierarchy;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                if (before != gameObject.activeInHierarchy)
                    MonoBehaviour.ActiveChanged(gameObject, !before);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        bool awake;
        readonly List<IEnumerator> routines = new List<IEnumerator>();
        readonly Dictionary<IEnumerator, float> resumeAt = new Dictionary<IEnumerator, float>();

        public void StartCoroutine(IEnumerator routine)
        {
            routines.Add(routine);
            Resume(routine);
        }

        void Resume(IEnumerator routine)
        {
            if (!routine.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt[routine] = wait != null ? Time.time + wait.seconds : Time.time;
        }

        internal void Activate(bool on)
        {
            if (on && !awake)
            {
                awake = true;
                Call("Awake");
            }
            if (!on)
                routines.Clear();
            if (enabled && awake && !destroyed)
                Call(on ? "OnEnable" : "OnDisable");
        }

        // Unity finds its messages by name, public or not
        internal void Call(string message)
        {
            for (Type type = GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool on)
        {
            foreach (Component component in go.components.ToArray())
                if (component is MonoBehaviour)
                    ((MonoBehaviour)component).Activate(on);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    ActiveChanged(child.gameObject, on);
        }

        internal static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component component in go.components.ToArray())
                Remove(component);
            go.destroyed = true;
        }

        internal static void Remove(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && !behaviour.destroyed)
            {
                if (behaviour.awake)
                    behaviour.Call("OnDestroy");
                live.Remove(behaviour);
            }
            component.destroyed = true;
        }

        internal static void Frame()
        {
            foreach (MonoBehaviour behaviour in live.ToArray())
                if (!behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    behaviour.Call("Update");
            foreach (MonoBehaviour behaviour in live.ToArray())
                foreach (IEnumerator routine in behaviour.routines.ToArray())
                    if (behaviour.routines.Contains(routine) && Time.time >= behaviour.resumeAt[routine] - 0.0001f)
                        behaviour.Resume(routine);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Time
    {
        public static float time { get; private set; }
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds, unlike Unity, where deltaTime varies from frame
        /// to frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }

        // stand-in's own: runs frames for the given seconds, one frame at the least
        public static void Run(float seconds)
        {
            float end = time + seconds;
            do
            {
                time += deltaTime;
                MonoBehaviour.Frame();
                Input.EndFrame();
            } while (time < end - 0.0001f);
        }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool tapped;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && tapped; }

        // stand-in's own: a key press or a tap, seen in the next frame
        public static void PressKey(KeyCode key) { keys.Add(key); }
        public static void Tap(Vector3 position)
        {
            mousePosition = position;
            tapped = true;
        }

        internal static void EndFrame()
        {
            keys.Clear();
            tapped = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed here, while Unity reports the real window or device.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
    }

    public struct Ray { }

    public struct RaycastHit { }

    public class Camera : Behaviour
    {
        public static Camera main { get; private set; }
        public Camera() { main = this; }
        /// <summary>
        /// Always an empty ray that ignores the position, while Unity casts one from the camera
        /// through that point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(); }
    }

    // The stand-in has no layout: a tap reaches every collider that is showing.
    public class Collider : Component
    {
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return gameObject.activeInHierarchy;
        }
    }

    public class Animator : Behaviour
    {
        public readonly SortedDictionary<int, string> states = new SortedDictionary<int, string>();
        /// <summary>
        /// Only records the state name for the layer, at once, ignoring the transition time, where
        /// Unity blends into the state over that time.
        /// </summary>
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer) { states[layer] = stateName; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public AudioClip lastPlayed;   // stand-in's own: what it played last
        /// <summary>
        /// isPlaying stays true until Stop and nothing sounds, while in Unity a clip that does not
        /// loop ends by itself.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
            Debug.Log("sound: " + clip.name);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // reads the size from a PNG's header
        public bool LoadImage(byte[] data)
        {
            // Only PNG is taken and only its size is read, while Unity also loads JPG and decodes
            // the pixels.
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
                return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load<Object>(path); }

        // Prefabs are built from the script of that name; tables are read from Resources/ beside the build;
        // anything else is a blank placeholder.
        public static T Load<T>(string path) where T : Object
        {
            string name = Path.GetFileName(path);
            if (path.StartsWith("Prefabs/"))
                return BuildPrefab(name) as T;
            if (typeof(T) == typeof(TextAsset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                return File.Exists(file) ? new TextAsset { name = name, text = File.ReadAllText(file) } as T : null;
            }
            T asset = Activator.CreateInstance<T>();
            asset.name = name;
            return asset;
        }

        static GameObject BuildPrefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab.SetActive(false);
            Type script = typeof(Resources).Assembly.GetType(name);
            if (script == null || !script.IsSubclassOf(typeof(MonoBehaviour)))
                return prefab;
            Component main = prefab.AddComponent(script);
            foreach (FieldInfo field in script.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    IList list = (IList)Activator.CreateInstance(type);
                    for (int i = 0; i < 4; ++i)
                        list.Add(Widget(prefab, field.Name + i, type.GetGenericArguments()[0]));
                    field.SetValue(main, list);
                }
                else if (type == typeof(GameObject) || type.IsSubclassOf(typeof(Component)))
                    field.SetValue(main, Widget(prefab, field.Name, type));
            }
            return prefab;
        }

        static object Widget(GameObject prefab, string name, Type type)
        {
            GameObject child = new GameObject(name);
            child.prefabPart = true;
            child.transform.parent = prefab.transform;
            if (type == typeof(GameObject))
                return child;
            return type == typeof(Transform) ? child.transform : child.AddComponent(type);
        }
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "Game");
        public static string openedURL;   // stand-in's own: the last URL opened

        public static void OpenURL(string url)
        {
            openedURL = url;
            Debug.Log("open URL: " + url);
        }

        // quitting the player destroys every object
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in MonoBehaviour.live.ToArray())
                if (!behaviour.destroyed)
                    Object.Destroy(behaviour.gameObject);
        }
    }

    // Kept as one JSON file under persistentDataPath.
    public static class PlayerPrefs
    {
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }
        public static string GetString(string key) { string value; return Read().TryGetValue(key, out value) ? value : ""; }
        public static int GetInt(string key, int defaultValue)
        {
            int value;
            // A number stored with SetString is read back here, while Unity keeps int and string
            // entries apart and would give the default.
            return int.TryParse(GetString(key), out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Enums go out as their names and public properties are written too, while Unity's
        /// JsonUtility writes enums as numbers and only serializable fields.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
