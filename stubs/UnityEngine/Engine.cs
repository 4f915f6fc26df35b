// Stand-in for the Unity engine (not Unity's code): the host-facing part that plays Unity's part for the
// example and the tests (data folder, scenes in build order with their set-ups, layers, resources, frames,
// keys, clicks, typing), and the engine's own loop: Awake/Start, the fixed step with its physics messages,
// Update, LateUpdate and the pending destroys, in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Keeps GameObjects in one list and drives their scripts by reflection. Call finds a message
    /// method by name and argument count, caches it per type, and adds whatever the method threw to
    /// Errors. Build and Clone raise a nesting counter, so Awake calls wait in a queue until the
    /// outermost creation ends. Frame first loads any pending scene, which destroys every root
    /// object that is not kept or an asset. It then runs the script messages, advances the clock,
    /// and only then destroys objects whose due time has passed.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static string[] layers = new string[32];
        internal static string dataPath = Path.Combine(Path.GetTempPath(), "WarriorTear");
        internal static Scene activeScene;
        internal static string pendingScene;

        static string[] buildScenes = new string[0];
        static readonly Dictionary<string, Action> setUps = new Dictionary<string, Action>();
        static readonly List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
        static int building;
        static readonly Dictionary<Object, double> destroyAt = new Dictionary<Object, double>();
        static HashSet<Contact> contacts = new HashSet<Contact>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static double clock;

        /// <summary>Every exception a message threw (Unity logs it and goes on).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Where log lines are written (the console by default).</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Raised with the scene's name when a scene has been loaded.</summary>
        public static event Action<string> SceneLoaded;

        // ---- host-facing set-up ----

        public static string DataPath { get { return dataPath; } set { dataPath = value; Directory.CreateDirectory(value); PlayerPrefs.Forget(); } }

        /// <summary>The scenes in build order (their build index is their place in the list).</summary>
        public static void SetScenes(params string[] names) { buildScenes = names; }

        /// <summary>What loading a scene creates: Unity's scene asset, played by the host.</summary>
        public static void SetUp(string scene, Action setUp) { setUps[scene] = setUp; }

        public static void SetLayer(int layer, string name) { layers[layer] = name; }

        /// <summary>Makes an asset loadable by Resources.Load(path).</summary>
        public static void Register(string path, Object asset) { resources[path] = asset; }

        /// <summary>Turns a GameObject into a prefab asset: out of the scene, its scripts do not run until it is instantiated.</summary>
        public static GameObject Asset(GameObject go) { MarkAsset(go); return go; }

        /// <summary>Creates objects as a scene load does: every Awake runs once the whole action is done.</summary>
        public static void Build(Action create)
        {
            building++;
            try { create(); }
            finally { building--; }
            if (building > 0) return;
            List<MonoBehaviour> queue = new List<MonoBehaviour>(awakeQueue);
            awakeQueue.Clear();
            foreach (MonoBehaviour mb in queue) Awaken(mb);
        }

        /// <summary>Loads a scene now, as at the start of a frame.</summary>
        public static void LoadScene(string name) { pendingScene = name; LoadPending(); }

        public static void Press(KeyCode key) { Input.Press(key); }
        public static void Release(KeyCode key) { Input.Release(key); }
        public static void PressButton(string button) { Input.Press(button); }
        public static void ReleaseButton(string button) { Input.Release(button); }
        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

        /// <summary>A mouse click on an object: its scripts get OnMouseDown.</summary>
        public static void Click(GameObject go) { Send(go, "OnMouseDown", null); }

        /// <summary>Types text into the input field that has the focus; false when none has it.</summary>
        public static bool Type(string text)
        {
            TMPro.TMP_InputField field = TMPro.TMP_InputField.focused;
            if (!field || !field.gameObject.activeInHierarchy) return false;
            field.text = text;
            return true;
        }

        /// <summary>Forgets every object, scene, resource, key and time: a fresh start for the next test.</summary>
        public static void Reset()
        {
            objects.Clear(); resources.Clear(); setUps.Clear(); awakeQueue.Clear(); destroyAt.Clear(); contacts.Clear();
            Errors.Clear(); Input.Clear(); PlayerPrefs.Forget();
            layers = new string[32]; buildScenes = new string[0];
            activeScene = new Scene(); pendingScene = null; building = 0; clock = 0;
            Time.timeScale = 1f; Random.InitState(0);
            TMPro.TMP_InputField.focused = null;
            Analytics.AnalyticsEvent.Sent.Clear();
            GoogleMobileAds.Api.MobileAds.Reset();
            SceneLoaded = null;
        }

        // ---- frames ----

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        public static void Frame()
        {
            LoadPending();
            Input.BeginFrame();
            StartAll();
            Each("FixedUpdate");
            PhysicsStep();
            StartAll();
            Each("Update");
            Each("LateUpdate");
            clock += Time.deltaTime;
            DestroyDue();
        }

        static void LoadPending()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            int index = Array.IndexOf(buildScenes, name);
            if (index < 0) { Log("Error: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            foreach (GameObject go in objects.ToArray())
                if (!go.kept && !go.asset && !go.destroyed && go.transform.parent == null) DestroyNow(go);
            contacts.Clear();
            activeScene = new Scene(name, index);
            Action setUp;
            if (setUps.TryGetValue(name, out setUp)) Build(setUp);
            if (SceneLoaded != null) SceneLoaded(name);
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || go.asset || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb && mb.awoken && mb.enabled && go.activeInHierarchy) yield return mb;
                }
            }
        }

        static void StartAll()
        {
            foreach (MonoBehaviour mb in Running())
                if (!mb.started) { mb.started = true; Call(mb, "Start", null); }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in Running())
                if (mb.started) Call(mb, message, null);
        }

        // ---- Awake, Instantiate, Destroy ----

        internal static IEnumerable<GameObject> Live()
        {
            for (int i = 0; i < objects.Count; i++)
                if (!objects[i].destroyed && !objects[i].asset) yield return objects[i];
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (building > 0) { awakeQueue.Add(mb); return; }
            if (!mb || mb.awoken || mb.gameObject.asset || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Call(mb, "Awake", null);
        }

        internal static void AwakeAll(GameObject go)
        {
            if (building > 0 || go.asset || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Awaken((MonoBehaviour)c);
            foreach (Transform child in go.transform.children.ToArray()) AwakeAll(child.gameObject);
        }

        internal static void MarkAsset(GameObject go)
        {
            go.asset = true;
            foreach (Transform child in go.transform.children) MarkAsset(child.gameObject);
        }

        internal static RectTransform ToRect(GameObject go)
        {
            Transform old = go.transform;
            if (old is RectTransform) return (RectTransform)old;
            RectTransform r = new RectTransform { localPos = old.localPos, localRot = old.localRot, scale = old.scale, parentTransform = old.parentTransform };
            r.children.AddRange(old.children);
            foreach (Transform child in r.children) child.parentTransform = r;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = r;
            go.components[go.components.IndexOf(old)] = r;
            r.gameObject = go;
            go.transform = r;
            old.destroyed = true;
            return r;
        }

        internal static Object Clone(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null) return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(original, null);
            GameObject source = go ?? comp.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            GameObject clone = CloneObject(source, null, map, scripts);
            clone.name = source.name + "(Clone)";
            foreach (MonoBehaviour mb in scripts) Remap(mb, map);
            building++;
            foreach (MonoBehaviour mb in scripts) Awaken(mb);
            building--;
            if (building == 0)
            {
                List<MonoBehaviour> queue = new List<MonoBehaviour>(awakeQueue);
                awakeQueue.Clear();
                foreach (MonoBehaviour mb in queue) Awaken(mb);
            }
            return go != null ? clone : map[comp];
        }

        static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map, List<MonoBehaviour> scripts)
        {
            GameObject clone = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            clone.active = source.active;
            if (source.transform is RectTransform) ToRect(clone);
            Transform t = clone.transform;
            t.localPos = source.transform.localPos; t.localRot = source.transform.localRot; t.scale = source.transform.scale;
            if (parent != null) { t.parentTransform = parent; parent.children.Add(t); }
            map[source] = clone;
            map[source.transform] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy;
                if (c is MonoBehaviour)
                {
                    copy = (Component)Activator.CreateInstance(c.GetType());
                    // Only public, writable fields without NonSerialized are copied. Unity's
                    // Instantiate also copies private fields marked SerializeField, which the
                    // clone here leaves at their defaults.
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                        if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly) f.SetValue(copy, f.GetValue(c));
                    ((Behaviour)copy).enabled = ((Behaviour)c).enabled;
                    scripts.Add((MonoBehaviour)copy);
                }
                else
                {
                    copy = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, null);
                    copy.AfterClone();
                }
                clone.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                if (!child.destroyed) CloneObject(child.gameObject, t, map, scripts);
            return clone;
        }

        static void Remap(MonoBehaviour mb, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.IsInitOnly) continue;
                object v = f.GetValue(mb);
                Object o = v as Object;
                Object mapped;
                if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped)) f.SetValue(mb, mapped);
                else if (v is Array)
                {
                    Array a = (Array)((Array)v).Clone();
                    for (int i = 0; i < a.Length; i++)
                    {
                        Object e = a.GetValue(i) as Object;
                        if (!ReferenceEquals(e, null) && map.TryGetValue(e, out mapped)) a.SetValue(mapped, i);
                    }
                    f.SetValue(mb, a);
                }
                else if (v is IList && v.GetType().IsGenericType)
                {
                    IList list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in (IList)v)
                        list.Add(e is Object && map.TryGetValue((Object)e, out mapped) ? mapped : e);
                    f.SetValue(mb, list);
                }
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            double due = clock + t, known;
            if (!destroyAt.TryGetValue(obj, out known) || due < known) destroyAt[obj] = due;
        }

        static void DestroyDue()
        {
            List<Object> due = new List<Object>();
            foreach (KeyValuePair<Object, double> kv in destroyAt) if (kv.Value <= clock + 1e-6) due.Add(kv.Key);
            foreach (Object o in due) { destroyAt.Remove(o); DestroyNow(o); }
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                go.destroyed = true;
                objects.Remove(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb && mb.awoken) Call(mb, "OnDestroy", null);
                comp.destroyed = true;
                if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        // ---- physics ----

        struct Contact : IEquatable<Contact>
        {
            public Collider2D A, B;
            public bool Equals(Contact o) { return ReferenceEquals(A, o.A) && ReferenceEquals(B, o.B) || ReferenceEquals(A, o.B) && ReferenceEquals(B, o.A); }
            public override int GetHashCode() { return A.GetHashCode() ^ B.GetHashCode(); }
        }

        internal static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Live())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D && ((Collider2D)c).enabled && !c.destroyed) list.Add((Collider2D)c);
            return list;
        }

        /// <summary>
        /// Bodies move only by their velocity and any stored force. There is no gravity and nothing
        /// pushes overlapping colliders apart, unlike Unity's physics, which applies gravityScale
        /// and resolves contacts. A contact here is an overlap of bounds with strict inequalities,
        /// so colliders whose edges only touch do not count.
        /// </summary>
        static void PhysicsStep()
        {
            foreach (GameObject go in Live())
            {
                Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                if (!rb || !go.activeInHierarchy) continue;
                if (rb.force.x != 0 || rb.force.y != 0)
                {
                    rb.velocity = new Vector2(rb.velocity.x + rb.force.x * Time.deltaTime, rb.velocity.y + rb.force.y * Time.deltaTime);
                    rb.force = new Vector2(0, 0);
                }
                Vector2 v = rb.velocity;
                float dx = (rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0 ? 0 : v.x * Time.deltaTime;
                float dy = (rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0 ? 0 : v.y * Time.deltaTime;
                if (dx != 0 || dy != 0) go.transform.position = go.transform.position + new Vector3(dx, dy, 0);
            }
            List<Collider2D> all = Colliders();
            int n = all.Count;
            Vector2[] min = new Vector2[n], max = new Vector2[n];
            Rigidbody2D[] body = new Rigidbody2D[n];
            for (int i = 0; i < n; i++) { all[i].Bounds(out min[i], out max[i]); body[i] = all[i].Body; }
            HashSet<Contact> now = new HashSet<Contact>();
            List<Contact> order = new List<Contact>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    if (body[i] == null && body[j] == null || body[i] != null && ReferenceEquals(body[i], body[j])) continue;
                    if (min[i].x < max[j].x && min[j].x < max[i].x && min[i].y < max[j].y && min[j].y < max[i].y)
                    {
                        Contact c = new Contact { A = all[i], B = all[j] };
                        if (now.Add(c)) order.Add(c);
                    }
                }
            HashSet<Contact> before = contacts;
            contacts = now;
            foreach (Contact c in order) Touch(c, before.Contains(c) ? "Stay" : "Enter");
            foreach (Contact c in before) if (!now.Contains(c)) Touch(c, "Exit");
        }

        static void Touch(Contact c, string phase)
        {
            bool trigger = c.A.isTrigger || c.B.isTrigger;
            Deliver(c.A, c.B, phase, trigger);
            Deliver(c.B, c.A, phase, trigger);
        }

        static void Deliver(Collider2D self, Collider2D other, string phase, bool trigger)
        {
            if (!self || !self.gameObject.activeInHierarchy) return;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            object arg = trigger ? (object)other : new Collision2D(other);
            Send(self.gameObject, message, arg);
            Rigidbody2D rb = self.Body;
            if (rb && rb.gameObject != self.gameObject) Send(rb.gameObject, message, arg);
        }

        static void Send(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb && mb.enabled && mb.awoken && go.activeInHierarchy) Call(mb, message, arg);
            }
        }

        static void Call(MonoBehaviour mb, string message, object arg)
        {
            Type type = mb.GetType();
            string key = type.FullName + "." + message;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == message && candidate.GetParameters().Length == (arg == null ? 0 : 1)) { m = candidate; break; }
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(mb, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + type.Name + "." + message + ")\n" + e.InnerException.StackTrace);
            }
        }

        internal static void Log(string line)
        {
            if (Output != null) Output(line);
        }
    }
}
