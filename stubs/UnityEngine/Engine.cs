// Stand-in for the Unity engine's player loop (UnityEngine): the host side that the example and the
// tests drive. It registers scenes, steps frames, sends the script messages by name, clones objects,
// runs triggers and a simple gravity, takes the mouse, and draws the screen as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1 / 60f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static int? pendingLoad;

        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> endOfFrame = new List<Coroutine>();
        static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        static HashSet<long> touching = new HashSet<long>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool building, wasHeld;
        static float fixedTime;

        public static readonly List<string> Logs = new List<string>();
        public static event Action<string> Logged;

        internal static void Log(string message)
        {
            Logs.Add(message);
            if (Logged != null) Logged(message);
        }

        /// <summary>
        /// A clean engine: no objects, no scenes, time and input at rest.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects = new List<GameObject>();
            scenes.Clear(); pendingDestroy.Clear(); endOfFrame.Clear(); started.Clear();
            touching.Clear(); Physics2D.ignored.Clear(); Logs.Clear();
            pendingLoad = null;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; fixedTime = 0;
            Input.held = false; Input.pressedThisFrame = false; wasHeld = false; Input.mousePosition = Vector3.zero;
            Screen.SetResolution(1280, 720, false);
        }

        /// <summary>
        /// Scenes are numbered in the order they are registered, as in the build settings.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static int SceneIndex(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0) throw new ArgumentException("Scene '" + name + "' is not registered");
            return index;
        }

        /// <summary>
        /// Loads the first scene, as the player does on launch.
        /// </summary>
        public static void LoadScene(string name) { Load(SceneIndex(name), false); }

        /// <summary>
        /// Every object not kept is destroyed, the scene is built, and then it wakes as a whole and
        /// starts, so it is ready before its first frame is drawn; what it destroys on waking never
        /// starts.
        /// </summary>
        static void Load(int index, bool announce)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept) DestroyNow(go);
            }
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].Key;
            int first = objects.Count;
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            foreach (GameObject go in objects.Skip(first).ToArray())
            {
                if (go.transform.parent == null) Refresh(go);
            }
            if (announce)
            {
                foreach (Component c in AllComponents()) Send(c, "OnLevelWasLoaded", index);
            }
            DestroyPending();
            RunStarts();
        }

        /// <summary>
        /// Marks an object built for a scene as a prefab: a template that only Instantiate uses.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            return go;
        }

        static IEnumerable<Component> AllComponents()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.live || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed) yield return c;
                }
            }
        }

        static IEnumerable<Behaviour> Running()
        {
            foreach (Component c in AllComponents())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.enabled && b.awoken) yield return b;
            }
        }

        /// <summary>
        /// Sends Awake, OnEnable and OnDisable as an object's activity or a behaviour's enabled flag
        /// changes; children follow.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Refresh(c);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Refresh(Component c)
        {
            GameObject go = c.gameObject;
            bool active = !building && !c.destroyed && go.live && go.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            Behaviour b = c as Behaviour;
            if (b == null || !c.awoken) return;
            bool on = active && b.enabled;
            if (on != b.notifiedEnabled)
            {
                b.notifiedEnabled = on;
                Send(c, on ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>
        /// Calls the named message on a component, whatever its access, if it has one.
        /// </summary>
        internal static void Send(Component c, string message, object argument = null)
        {
            Type type = c.GetType();
            string key = type.FullName + "." + message;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                }
                methods[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Log("error: " + e.InnerException.GetType().Name + " in " + type.Name + "." + message + ": " + e.InnerException.Message);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject)
            {
                GameObject go = (GameObject)obj;
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.destroyed = true;
                go.transform.SetParent(null);
                objects.Remove(go);
                return;
            }
            Component component = (Component)obj;
            if (component.destroyed) return;
            component.destroyed = true;
            if (component is Behaviour && ((Behaviour)component).notifiedEnabled)
            {
                ((Behaviour)component).notifiedEnabled = false;
                Send(component, "OnDisable");
            }
            if (component.awoken) Send(component, "OnDestroy");
            if (component is Behaviour) started.Remove((Behaviour)component);
            // A Transform destroyed on its own is marked destroyed but stays on its object; Unity
            // refuses to destroy a Transform component.
            if (!(component is Transform)) component.gameObject.components.Remove(component);
        }

        /// <summary>
        /// Clones an object with its children and components. Public and [SerializeField] fields are
        /// copied; references to parts of the original point at the clone's own parts.
        /// </summary>
        internal static Object Instantiate(Object original)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            bool wasBuilding = building;
            building = true;
            GameObject clone = CloneObject(source, null, map, pairs);
            foreach (KeyValuePair<Component, Component> pair in pairs) CopyFields(pair.Key, pair.Value, map);
            building = wasBuilding;
            Refresh(clone);
            return map[original];
        }

        static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            // The clone keeps the source name unchanged; Unity's Instantiate appends "(Clone)" to
            // it.
            GameObject clone = new GameObject(source.name);
            clone.layer = source.layer;
            clone.SetActive(source.activeSelf);
            clone.transform.SetParent(parent);
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.rotation = source.transform.rotation;
            clone.transform.localScale = source.transform.localScale;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source.transform.children) CloneObject(child.gameObject, clone.transform, map, pairs);
            return clone;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (!serialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            if (!(obj is null)) return map.ContainsKey(obj) ? map[obj] : obj;
            Array array = value as Array;
            if (array == null) return value;
            Array copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
            return copy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            Resume(co);
            return co;
        }

        /// <summary>
        /// The yielded value is never read, so every yield waits only until the end-of-frame pass
        /// in Step. A routine started during this frame's Update therefore moves on again in the
        /// same frame. Unity instead resumes yield return null on the next frame and honours waits
        /// such as WaitForSeconds. The check on owner stops a routine only when its behaviour is
        /// destroyed; Unity also stops it when the owner's GameObject is deactivated.
        /// </summary>
        static void Resume(Coroutine co)
        {
            if (co.owner && co.routine.MoveNext()) endOfFrame.Add(co);
        }

        public static void MouseDown(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.held = true;
        }

        public static void MouseUp() { Input.held = false; }

        /// <summary>
        /// Clicks the UI button of the active object of that name. False when there is none on the
        /// screen; a click runs the listeners only when the button is interactable and enabled.
        /// </summary>
        public static bool Click(string name)
        {
            Button button = AllComponents().OfType<Button>().FirstOrDefault(b => b.name == name);
            if (button == null) return false;
            if (button.interactable && button.enabled) button.onClick.Invoke();
            Step();
            return true;
        }

        /// <summary>
        /// Runs frames for that many seconds of unscaled time.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--) Step();
        }

        /// <summary>
        /// One frame: Start, fixed steps with physics and triggers, mouse-down, Update, then at the
        /// end of the frame the coroutines, the destroys and the pending level load.
        /// </summary>
        public static void Step()
        {
            Input.pressedThisFrame = Input.held && !wasHeld;
            wasHeld = Input.held;
            // Every frame lasts exactly FrameTime times timeScale, so runs repeat exactly; in
            // Unity deltaTime follows the real time each frame took.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            float frameDelta = Time.deltaTime;

            RunStarts();
            while (fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                SendToRunning("FixedUpdate");
                Physics();
            }
            Time.deltaTime = frameDelta;
            if (Input.pressedThisFrame) MousePress();
            RunStarts();
            SendToRunning("Update");
            Coroutine[] waiting = endOfFrame.ToArray();
            endOfFrame.Clear();
            foreach (Coroutine co in waiting) Resume(co);

            DestroyPending();
            if (pendingLoad.HasValue)
            {
                int index = pendingLoad.Value;
                pendingLoad = null;
                Load(index, true);
            }
        }

        static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        /// <summary>
        /// A behaviour that an earlier one disables or deactivates in the same pass is skipped.
        /// </summary>
        static void SendToRunning(string message)
        {
            foreach (Behaviour b in Running().ToArray())
            {
                if (b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
            }
        }

        static void RunStarts()
        {
            foreach (Behaviour b in Running().ToArray())
            {
                if (started.Add(b)) Send(b, "Start");
            }
        }

        static List<CircleCollider2D> Colliders()
        {
            return AllComponents().OfType<CircleCollider2D>().Where(c => c.enabled).ToList();
        }

        static bool Touches(CircleCollider2D a, CircleCollider2D b)
        {
            return a.enabled && b.enabled && a.gameObject.live && b.gameObject.live
                && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy
                && Vector2.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius;
        }

        /// <summary>
        /// Gravity on awake bodies, then OnTriggerEnter2D to both objects' scripts for each pair of
        /// colliders that begins to overlap. Parts of one object tree do not meet.
        /// </summary>
        static void Physics()
        {
            foreach (Rigidbody2D body in AllComponents().OfType<Rigidbody2D>().ToArray())
            {
                if (body.sleeping) continue;
                body.velocity = body.velocity + new Vector2(0, -9.81f * body.gravityScale * Time.fixedDeltaTime);
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            }
            List<CircleCollider2D> colliders = Colliders();
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject.root == b.gameObject.root || !Physics2D.Collides(a.gameObject.layer, b.gameObject.layer)) continue;
                    if (!Touches(a, b)) continue;
                    long key = ((long)a.id << 32) | (uint)b.id;
                    now.Add(key);
                    if (touching.Contains(key)) continue;
                    // Only OnTriggerEnter2D is ever sent. Unity also sends OnTriggerStay2D and
                    // OnTriggerExit2D, and needs a Rigidbody2D on one of the pair, which is not
                    // checked here.
                    foreach (Component c in a.gameObject.components.ToArray()) Send(c, "OnTriggerEnter2D", b);
                    if (Touches(a, b))
                    {
                        foreach (Component c in b.gameObject.components.ToArray()) Send(c, "OnTriggerEnter2D", a);
                    }
                }
            }
            touching = now;
        }

        /// <summary>
        /// OnMouseDown goes to the scripts of the topmost collider under the pointer.
        /// </summary>
        static void MousePress()
        {
            Camera camera = Camera.main;
            if (camera == null) return;
            Vector2 point = camera.ScreenToWorldPoint(Input.mousePosition);
            // The pick takes the last matching collider in object and component order and ignores
            // z, whereas Unity picks by a ray cast from the camera.
            CircleCollider2D hit = Colliders().LastOrDefault(c => Vector2.Distance(c.transform.position, point) <= c.radius);
            if (hit == null) return;
            foreach (Component c in hit.gameObject.components.ToArray()) Send(c, "OnMouseDown");
        }

        /// <summary>
        /// An object's rectangle on the screen in pixels, from its sprite's size and its scale.
        /// </summary>
        public static Rect ScreenRect(GameObject go)
        {
            SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
            Camera camera = Camera.main;
            if (sr == null || sr.sprite == null || camera == null) return new Rect();
            Vector3 scale = go.transform.localScale;
            Vector3 half = new Vector3(Math.Abs(sr.sprite.size.x * scale.x) / 2, Math.Abs(sr.sprite.size.y * scale.y) / 2, 0);
            Vector3 min = camera.WorldToScreenPoint(go.transform.position - half), max = camera.WorldToScreenPoint(go.transform.position + half);
            return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
        }

        /// <summary>
        /// The screen as text: the scene, texts and labels, sliders, buttons, open panels, image
        /// rows, sprites with their screen positions and the animators' triggers since last drawn.
        /// </summary>
        public static string Render()
        {
            StringBuilder sb = new StringBuilder();
            Func<float, string> n = v => v.ToString("0.##", CultureInfo.InvariantCulture);
            sb.AppendLine("scene " + Application.loadedLevelName + "  time " + n(Time.time) + "s  timeScale " + n(Time.timeScale));
            List<Component> shown = AllComponents().Where(c => !(c is Behaviour) || ((Behaviour)c).enabled).ToList();
            Camera camera = Camera.main;
            foreach (Text t in shown.OfType<Text>()) sb.AppendLine("text " + t.name + ": \"" + t.text + "\"");
            foreach (TextMesh t in shown.OfType<TextMesh>())
            {
                Vector3 p = camera != null ? camera.WorldToScreenPoint(t.transform.position) : Vector3.zero;
                sb.AppendLine("label " + t.name + ": \"" + t.text + "\" at (" + n(p.x) + ", " + n(p.y) + ")");
            }
            foreach (Slider s in shown.OfType<Slider>()) sb.AppendLine("slider " + s.name + ": " + n(s.value) + "/" + n(s.maxValue));
            foreach (Button b in shown.OfType<Button>()) sb.AppendLine("button " + b.name + (b.interactable ? "" : " (locked)"));
            foreach (Image i in shown.OfType<Image>().Where(i => i.name.EndsWith("Panel"))) sb.AppendLine("panel " + i.name);
            foreach (IGrouping<Transform, Image> row in shown.OfType<Image>().Where(i => !i.name.EndsWith("Panel") && i.transform.parent != null).GroupBy(i => i.transform.parent))
            {
                sb.AppendLine("images " + row.Key.name + ": " + string.Concat(row.Select(i => i.color.r >= 1 ? "#" : ".")));
            }
            foreach (SpriteRenderer sr in shown.OfType<SpriteRenderer>())
            {
                Rect r = ScreenRect(sr.gameObject);
                float angle = sr.transform.rotation.zAngle;
                sb.AppendLine("sprite " + sr.name + " at (" + n(r.x + r.width / 2) + ", " + n(r.y + r.height / 2) + ") size " + n(r.width) + "x" + n(r.height)
                    + (Math.Abs(angle) > 0.01f && Math.Abs(angle - 360) > 0.01f ? " turned " + n(angle) : "")
                    + (sr.color.a < 1 ? " alpha " + n(sr.color.a) : ""));
            }
            foreach (Animator a in shown.OfType<Animator>())
            {
                if (a.triggers.Count == 0) continue;
                IEnumerable<string> runs = a.triggers.Select((t, i) => i > 0 && a.triggers[i - 1] == t ? null
                    : t + (a.triggers.Skip(i).TakeWhile(u => u == t).Count() is int k && k > 1 ? " x" + k : ""));
                sb.AppendLine("animator " + a.name + ": " + string.Join(" ", runs.Where(r => r != null))
                    + string.Concat(a.integers.Select(p => ", " + p.Key + " " + p.Value)));
                a.triggers.Clear();
            }
            return sb.ToString();
        }
    }
}
