/*
 * A stand-in for the Unity engine, which can't run here. It holds only the members that the scripts
 * in src/ call and that example/ needs to do the host's part, and runs the scripts for real: a scene
 * of game objects with components, the Awake/Start/Update/OnDestroy lifecycle, Instantiate, Find,
 * PlayerPrefs and scene loads. Nothing is drawn: a sprite is a blank placeholder, a sound a line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// A destroyed object counts as null, as in the engine.
        /// </summary>
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return a ? (bool)b && ReferenceEquals(a, b) : !b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Clones a game object with its children and components; fields of the clone that referred to
        /// objects inside the original refer to their copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = (original as GameObject).copy(copies);
            foreach (Object o in copies.Values)
            {
                o.relink(copies);
            }
            copy.name = original.name + "(Clone)";
            GameObject.roots.Add(copy);
            // Awake runs here on every component of the clone, inactive ones included, while Unity
            // delays Awake until the object becomes active.
            foreach (Component c in copy.tree().SelectMany(g => g.components))
            {
                Host.call(c, "Awake");
            }
            return copy as T;
        }

        /// <summary>
        /// Destroys at once and accepts only a game object; Unity waits until the end of the
        /// current frame and also destroys single components.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            go.transform.detach();
            go.destroy();
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            (obj as GameObject).kept = true;
        }

        internal Object clone() { return (Object)MemberwiseClone(); }

        void relink(Dictionary<Object, Object> copies)
        {
            for (Type t = GetType(); t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Host.flags | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(this);
                    if (value is Object[] array)
                    {
                        array = (Object[])array.Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            array[i] = copyOf(array[i], copies);
                        }
                        f.SetValue(this, array);
                    }
                    else if (value is Object o)
                    {
                        f.SetValue(this, copyOf(o, copies));
                    }
                }
            }
        }

        static Object copyOf(Object o, Dictionary<Object, Object> copies)
        {
            return !(o is null) && copies.TryGetValue(o, out Object copy) ? copy : o;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The scene: objects without a parent. A registered prefab is not in it.
        /// </summary>
        internal static List<GameObject> roots = new List<GameObject>();
        public string tag;
        public Transform transform;
        internal Component[] components = new Component[0];
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            roots.Add(this);
        }

        public bool activeSelf { get { return active; } }

        internal bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the scripts.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components = components.Append(component).ToArray();
            // Awake runs at once even on an inactive object; Unity calls it only when the object
            // becomes active.
            Host.call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Matches the exact name only; Unity's Find also accepts a path such as
        /// "Canvas/SelectCamp".
        /// </summary>
        public static GameObject Find(string name) { return scene().FirstOrDefault(g => g.name == name); }

        /// <summary>
        /// A tag that no object carries gives null here; Unity throws when the tag is not defined
        /// in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return scene().FirstOrDefault(g => g.tag == tag); }

        public void SendMessage(string method, object value = null)
        {
            bool received = false;
            foreach (Component c in components)
            {
                received |= Host.call(c, method, value);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + method + " has no receiver on " + name);
            }
        }

        internal IEnumerable<GameObject> tree() { return transform.children.SelectMany(t => t.gameObject.tree()).Prepend(this); }

        /// <summary>
        /// The active objects of the scene, parents before their children.
        /// </summary>
        internal static List<GameObject> scene() { return roots.SelectMany(g => g.tree()).Where(g => g.activeInHierarchy).ToList(); }

        internal GameObject copy(Dictionary<Object, Object> copies)
        {
            foreach (Component c in components)
            {
                copies[c] = c.clone();
            }
            foreach (Transform t in transform.children)
            {
                t.gameObject.copy(copies);
            }
            return (GameObject)(copies[this] = clone());
        }

        internal void destroy()
        {
            foreach (Transform t in transform.children)
            {
                t.gameObject.destroy();
            }
            foreach (Component c in components)
            {
                Host.call(c, "OnDestroy");
                c.destroyed = true;
            }
            destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    /// <summary>
    /// Rotation is kept per object as euler angles: a parent's rotation is not composed in.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal Transform[] children = new Transform[0];
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            detach();
            parentTransform = parent;
            if (parent is null)
            {
                GameObject.roots.Add(gameObject);
            }
            else
            {
                parent.children = parent.children.Append(this).ToArray();
            }
        }

        internal void detach()
        {
            if (parentTransform is null)
            {
                GameObject.roots.Remove(gameObject);
            }
            else
            {
                parentTransform.children = parentTransform.children.Where(t => !ReferenceEquals(t, this)).ToArray();
            }
            parentTransform = null;
        }

        public Transform FindChild(string name) { return children.FirstOrDefault(t => t.gameObject.name == name); }

        public void Rotate(float x, float y, float z)
        {
            localEulerAngles = new Vector3(localEulerAngles.x + x, localEulerAngles.y + y, localEulerAngles.z + z);
        }

        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition, sizeDelta;
    }

    /// <summary>
    /// The host's part, which the engine itself plays in Unity: prefabs and scenes that the program
    /// registers, and the frames.
    /// </summary>
    public static class Host
    {
        internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void RegisterPrefab(string path, GameObject prefab)
        {
            prefab.transform.detach();
            Resources.prefabs[path] = prefab;
        }

        public static void RegisterScene(string name, Action build) { SceneManager.scenes[name] = build; }

        /// <summary>
        /// Runs one frame of the given length: a pending scene load, then Start on the active
        /// components that have not started, then Update on the active components.
        /// </summary>
        public static void Frame(float seconds)
        {
            SceneManager.loadPending();
            Time.deltaTime = seconds;
            Time.time += seconds;
            run(null);
            run("Update");
        }

        static void run(string method)
        {
            foreach (MonoBehaviour b in GameObject.scene().SelectMany(g => g.components).OfType<MonoBehaviour>())
            {
                if (!b || !b.enabled || !b.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (!b.started)
                {
                    b.started = true;
                    call(b, "Start");
                }
                if (method != null)
                {
                    call(b, method);
                }
            }
        }

        /// <summary>
        /// Calls a script's method by name, as the engine does with its private message methods.
        /// </summary>
        internal static bool call(Component target, string method, object value = null)
        {
            MethodInfo m = target.GetType().GetMethod(method, flags);
            if (m == null)
            {
                return false;
            }
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            return true;
        }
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

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public static class Mathf
    {
        public static float Sin(float f) { return (float)Math.Sin(f); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioSource : Behaviour
    {
        public void Play() { sound("plays"); }
        public void Pause() { sound("pauses"); }
        public void Stop() { sound("stops"); }

        void sound(string what) { Debug.Log("Sound of " + gameObject.name + " " + what); }
    }

    public static class Application
    {
        /// <summary>
        /// The current directory, whereas Unity returns a per-platform user data folder.
        /// </summary>
        public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }
    }

    /// <summary>
    /// Kept as key=value lines in the file PlayerPrefs under persistentDataPath, read at first use.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;

        static string path { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs"); } }

        static Dictionary<string, string> all
        {
            get
            {
                if (prefs == null)
                {
                    prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) { return all.ContainsKey(key); }
        public static void SetInt(string key, int value) { all[key] = value.ToString(); }
        public static void Save() { File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value)); }
    }

    /// <summary>
    /// The sign-in service behind these is not rebuilt: each call prints a line.
    /// </summary>
    public static class Social
    {
        public static void ShowLeaderboardUI() { Debug.Log("Social: the leaderboard"); }
        public static void ShowAchievementsUI() { Debug.Log("Social: the achievements"); }
    }

    public static class Resources
    {
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// A game object is the prefab registered under the path, a sprite a blank placeholder named
        /// after it, a text asset the file Resources/path.txt beside the program; anything else null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (typeof(T) == typeof(GameObject))
            {
                return prefabs.GetValueOrDefault(path) as T;
            }
            if (typeof(T) == typeof(Sprite))
            {
                return new Sprite { name = path } as T;
            }
            if (typeof(T) == typeof(TextAsset) && File.Exists(file))
            {
                return new TextAsset { text = File.ReadAllText(file) } as T;
            }
            return null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;

        /// <summary>
        /// The load happens at the start of the next frame, as in the engine. A name with no
        /// registered scene leaves the scene empty.
        /// </summary>
        public static void LoadScene(string name)
        {
            Debug.Log("Loading scene " + name);
            pending = name;
        }

        internal static void loadPending()
        {
            if (pending == null)
            {
                return;
            }
            foreach (GameObject go in GameObject.roots.Where(g => !g.kept).ToList())
            {
                Object.Destroy(go);
            }
            scenes.TryGetValue(pending, out Action build);
            pending = null;
            build?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class MaskableGraphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : MaskableGraphic
    {
        public string text;
    }

    /// <summary>
    /// Has no onClick event, unlike Unity's Button, so clicks arrive only as named messages.
    /// </summary>
    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 delta;
    }
}
