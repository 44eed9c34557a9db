// Stand-in, not Unity's code: the UnityEngine members that the scripts in src/ call, each doing what
// its callers rely on. Objects have no parents here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Deactivating calls no OnDisable here, unlike Unity, which calls it on each enabled
            // behaviour. It only clears live, so OnEnable runs again on the next activation.
            foreach (Component c in components)
                if (c is MonoBehaviour b && !value) b.live = false;
            if (value && !Engine.loading) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Engine.Add(b);
                if (activeSelf && !Engine.loading) Engine.Activate(this);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain flag in this stub. Unlike Unity, setting it calls no OnEnable or
        /// OnDisable, and a later Start waits for it.
        /// </summary>
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeSelf;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started, live;

        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
        public void StopAllCoroutines() => Engine.Stop(this);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        // With no parents, the local values are the world ones.
        public Vector3 localPosition { get => position; set => position = value; }
        public Quaternion localRotation { get => rotation; set => rotation = value; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        /// <summary>
        /// Components print without fixed rounding here, unlike Unity's Vector3.ToString, which
        /// rounds to a set number of decimals.
        /// </summary>
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public class Canvas : Behaviour { }

    public class AudioClip
    {
        public string name;
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>A source that is off or on an inactive object plays nothing.</summary>
    public class AudioSource : Behaviour
    {
        public void Play() { if (isActiveAndEnabled) Engine.Report("sound " + gameObject.name); }
        public void PlayOneShot(AudioClip clip) { if (isActiveAndEnabled) Engine.Report("sound " + clip?.name); }
    }

    /// <summary>Kept in memory for the run; each value that changes is reported.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            if (values.TryGetValue(key, out int old) && old == value) return;
            values[key] = value;
            Engine.Report("PlayerPrefs " + key + " = " + value);
        }

        public static void DeleteAll()
        {
            values.Clear();
            Engine.Report("PlayerPrefs wiped");
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        // the frame's time times timeScale
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Round(float f) => (float)Math.Round(f);
    }

    public enum KeyCode { Delete }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>For the host: the key counts as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);
    }

    public static class Application
    {
        // the bundle id that the player settings would hold; a placeholder here
        public static string identifier => "com.example.level";
        public static void OpenURL(string url) => Engine.Report("url " + url);
    }

    public class AsyncOperation
    {
        public bool isDone;
        public float progress;
        public bool allowSceneActivation;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
}
