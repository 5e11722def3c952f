// Stand-in for the Unity engine's services and built-in components (UnityEngine): time, input,
// screen, camera, application, logging, PlayerPrefs, sprites, animator, 2D physics and text.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// The mouse only: this host has no touch screen.
    /// </summary>
    public static class Input
    {
        internal static bool held, pressedThisFrame;

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount { get { return 0; } }

        /// <summary>
        /// Only the left button (0) ever reads as held in this stub, unlike Unity, which also
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && pressedThisFrame; }
        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index"); }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>
    /// An orthographic camera looking along +z.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// Any Camera found is returned here, with no check of the MainCamera tag that Unity's
        /// Camera.main requires.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        float unit { get { return 2 * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Always false in this stub, unlike Unity, where it is true when running inside the
        /// Editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// Acts at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name) { Engine.pendingLoad = Engine.SceneIndex(name); }

        public static void LoadLevel(int index) { Engine.pendingLoad = index; }
    }

    public static class Debug
    {
        /// <summary>
        /// A null message throws here through ToString, whereas Unity logs it as Null.
        /// </summary>
        public static void Log(object message) { Engine.Log(message.ToString()); }
        public static void LogError(object message) { Engine.Log("error: " + message); }
    }

    /// <summary>
    /// Kept in a file in the working folder, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FileName))
                    {
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// Each set rewrites the whole file at once, unlike Unity, which writes PlayerPrefs to disk
        /// on PlayerPrefs.Save or when the application quits.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FileName, lines);
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values.ContainsKey(key) && int.TryParse(Values[key], out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.ContainsKey(key) ? Values[key] : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.Delete(FileName);
        }
    }

    /// <summary>
    /// Blank placeholder art: a name and a size in world units.
    /// </summary>
    public class Sprite : Object
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    /// <summary>
    /// Records the parameters it is given; the host shows the triggers.
    /// </summary>
    public class Animator : Behaviour
    {
        internal readonly List<string> triggers = new List<string>();
        internal readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetInteger(string name, int value) { integers[name] = value; }
    }

    /// <summary>
    /// A body under gravity; a sleeping body keeps still with no velocity until woken.
    /// </summary>
    public class Rigidbody2D : Component
    {
        Vector2 _velocity;
        internal bool sleeping;
        public float gravityScale = 1;

        public Vector2 velocity
        {
            get { return _velocity; }
            set { _velocity = value; sleeping = false; }
        }

        public void Sleep() { _velocity = Vector2.zero; sleeping = true; }
        public void WakeUp() { sleeping = false; }
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<int> ignored = new HashSet<int>();

        static int Key(int layer1, int layer2) { return Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2); }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (ignore) ignored.Add(Key(layer1, layer2)); else ignored.Remove(Key(layer1, layer2));
        }

        internal static bool Collides(int layer1, int layer2) { return !ignored.Contains(Key(layer1, layer2)); }
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class WaitForEndOfFrame { }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
    }
}
