// Stand-in for the Unity engine's player loop, for the host program: it registers the scene
// builders, runs one frame at a fixed step and lists the scene's objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float Step = 0.02f;
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();

        internal class Invocation { public MonoBehaviour owner; public string method; public double due; }

        internal static double time;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(GameObject go, double due)> doomed = new List<(GameObject, double)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static int? sceneToLoad;
        internal static AsyncOperation loading;

        public static IEnumerable<GameObject> Objects => objects.ToList();
        internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy);

        internal static void Add(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        // Keeps an object and its children out of the scene, as a prefab is.
        public static void Prefab(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (var c in go.transform.children) Prefab(c.gameObject);
        }

        internal static void Wake(GameObject go)
        {
            if (!go.inScene || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
            foreach (var c in go.transform.children.ToList()) Wake(c.gameObject);
        }

        internal static void Destroy(GameObject go, float delay) => doomed.Add((go, time + delay));

        /// <summary>
        /// No OnDisable or OnDestroy message is sent here, while Unity sends both to the scripts it
        /// destroys.
        /// </summary>
        static void Kill(GameObject go)
        {
            foreach (var c in go.transform.children.ToList()) Kill(c.gameObject);
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        // Copies the prefab with its children, components and their field values; fields that point
        // inside the copied hierarchy point at the copies.
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, null, map);
            // Only fields that hold an Object directly are remapped. An array field stays the very
            // array of the original, with its entries unmapped, whereas Unity gives the copy its
            // own array with references inside the copy remapped.
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.rotation = original.transform.rotation;
            go.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var k = c.Copy();
                k.gameObject = go;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                go.components.Add(k);
                map[c] = k;
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        internal static void LogException(Exception e) =>
            Debug.Log(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

        static bool Live(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        // Builds a scene at once, destroying every object that DontDestroyOnLoad does not keep.
        public static void LoadScene(int index)
        {
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.persistent).ToList()) Kill(go);
            Scenes[index]();
        }

        public static void Frame()
        {
            var list = objects.ToList();
            var scripts = list.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in scripts)
                if (Live(b) && !b.started) { b.started = true; b.Call("Start"); }
            foreach (var b in scripts)
                if (Live(b) && b.started) b.Call("Update");

            time += Time.deltaTime;

            Invocation due;
            while ((due = invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).FirstOrDefault()) != null)
            {
                invokes.Remove(due);
                if (!due.owner.destroyed) due.owner.Call(due.method);
            }

            foreach (var c in routines.ToList())
            {
                if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.Ready()) c.Step();
            }
            routines.RemoveAll(c => c.done);

            foreach (var a in Active().SelectMany(g => g.components.OfType<Animator>()).Where(a => a.enabled).ToList())
                a.Tick(Time.deltaTime);

            Physics();

            if (loading != null && (loading.progress += 0.25f) >= 1f)
            {
                sceneToLoad = loading.scene;
                loading = null;
            }
            if (sceneToLoad is int scene)
            {
                sceneToLoad = null;
                LoadScene(scene);
            }
            foreach (var d in doomed.Where(d => d.due <= time + 1e-6).ToList())
            {
                doomed.Remove(d);
                Kill(d.go);
            }
        }

        // Rigidbodies move by their velocity; enabled colliders under different root objects that
        // start or stop overlapping send OnCollisionEnter or OnCollisionExit to both objects.
        static void Physics()
        {
            var active = Active().ToList();
            // There is no gravity here: velocity alone moves a body, while a Unity Rigidbody falls
            // by default.
            foreach (var rb in active.SelectMany(g => g.components.OfType<Rigidbody>()))
                rb.transform.position += rb.velocity * Time.deltaTime;

            var colliders = active.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].transform.root != colliders[j].transform.root && Overlap(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            var was = touching;
            touching = now;
            foreach (var p in now.Where(p => !was.Contains(p)).ToList()) Touch("OnCollisionEnter", p);
            foreach (var p in was.Where(p => !now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed).ToList()) Touch("OnCollisionExit", p);
        }

        /// <summary>
        /// Every collider is compared as an axis-aligned box of its size, ignoring rotation and
        /// scale, unlike Unity.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            var d = a.transform.position - b.transform.position;
            var s = (a.size + b.size) / 2f;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }

        static void Touch(string message, (Collider a, Collider b) p)
        {
            p.a.gameObject.Send(message, new Collision { gameObject = p.b.gameObject });
            p.b.gameObject.Send(message, new Collision { gameObject = p.a.gameObject });
        }

        // For the host: sends a button's message to the active object of that name, false when there
        // is no such object or method.
        public static bool Send(string objectName, string method, object value)
        {
            var go = GameObject.Find(objectName);
            return go != null && go.Send(method, value);
        }

        // For the tests: an empty engine with its clock at zero.
        public static void Reset()
        {
            foreach (var go in objects.ToList()) Kill(go);
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            sceneToLoad = null;
            loading = null;
            time = 0;
            Time.timeScale = 1f;
            Random.rng = new System.Random(1);
        }
    }
}
