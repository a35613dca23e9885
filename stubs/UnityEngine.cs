// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts and the
// console host use. Nothing is rendered or simulated; the host drives frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null and converts to false, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }
        internal object MemberwiseCopy() { return MemberwiseClone(); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Copy(original as GameObject, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy as T;
        }

        public static void Destroy(Object obj) { Engine.pendingDestroy.Add(obj); }

        /// <summary>
        /// Marks the root of whatever object it is given to survive a load, while Unity honours
        /// DontDestroyOnLoad only for root objects and warns for the others.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component).gameObject;
            go.transform.root.gameObject.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab, keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
            {
                if (value) Engine.Wake(this); else Engine.Sleep(this);
            }
        }

        public bool CompareTag(string t) { return tag == t; }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(this);
            return c;
        }

        /// <summary>
        /// A tag that no active object carries gives null here even if the tag was never defined,
        /// unlike Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.All())
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.All())
                if (go.tag == tag && go.activeInHierarchy) found.Add(go);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent;
        /// <summary>
        /// Position is one plain world value, so moving a parent leaves its children where they
        /// are, unlike Unity, where children follow their parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform root { get { return parent == null ? this : parent.root; } }

        public void SetParent(Transform p)
        {
            if (parent != null) parent.children.Remove(this); else Engine.roots.Remove(gameObject);
            parent = p;
            if (p != null) p.children.Add(this); else Engine.roots.Add(gameObject);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object wait;
        internal double until;
        internal int readyFrame;
        internal bool done;

        bool Ready()
        {
            if (Engine.frameCount < readyFrame) return false;
            if (wait is WaitForSeconds) return Time.exactTime >= until;
            if (wait is WaitUntil w) return w.predicate();
            if (wait is Coroutine c) return c.done;
            return true;
        }

        internal void Step()
        {
            if (done || !Ready()) return;
            bool more = false;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Engine.Error(e); }
            if (!more) { Stop(); return; }
            wait = routine.Current;
            readyFrame = Engine.frameCount + 1;
            if (wait is WaitForSeconds s) until = Time.exactTime + s.seconds;
        }

        internal void Stop() { done = true; Engine.coroutines.Remove(this); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public static class Time
    {
        internal static double exactTime;
        public static float timeScale = 1f;
        /// <summary>
        /// Every frame advances a fixed 0.02 seconds times timeScale, while Unity measures
        /// deltaTime from the real frame length and lets fixedDeltaTime be set.
        /// </summary>
        public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return (float)exactTime; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color black { get { return new Color { a = 1 }; } }
    }

    public enum KeyCode { Escape }

    public enum FullScreenMovieControlMode { CancelOnInput }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the run, while Unity's PlayerPrefs persist between runs.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteKey(string key) { values.Remove(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("Vibrate"); }
        /// <summary>
        /// Logs the path and returns at once without playing anything.
        /// </summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("Movie: " + path);
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount, antiAliasing;
        /// <summary>
        /// Only logs the index and does not switch any quality level as Unity does.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { Debug.Log("Quality level: " + index); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        /// <summary>
        /// Play only logs the clip name and Stop does nothing, so no sound is ever played, unlike
        /// Unity.
        /// </summary>
        public void Play() { Debug.Log("Sound: " + (clip == null ? "none" : clip.name)); }
        public void Stop() { }
    }

    public class Animation : Behaviour
    {
        public void Play(string animation) { Debug.Log(gameObject.name + " animation: " + animation); }
    }
}
