// Stand-in for the part of the Unity engine that runs a scene: Awake/OnEnable/OnDisable on
// activation, Start and Update each frame, Invoke, coroutines, tweens, key presses, tilt and
// trigger contacts. The example and the tests play the host through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameStep = 1f / 60f;
        const double Epsilon = 1e-6;

        class Pending { public MonoBehaviour owner; public string method; public double due; public float repeat; }
        class Routine { public MonoBehaviour owner; public IEnumerator iterator; public double resumeAt; public int resumeFrame; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int frame;
        static double clock;

        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool quitRequested;

        /// <summary>Every GameObject in the scene, active or not, in creation order.</summary>
        public static GameObject[] Objects { get { return objects.ToArray(); } }

        /// <summary>Activates a scene built under an inactive root: Awake and OnEnable for all.</summary>
        public static void Load(GameObject root) { root.SetActive(true); }

        /// <summary>One frame: Start where due (also for scripts that a Start activates), Update, then due Invokes, coroutines and tweens.</summary>
        public static void Step()
        {
            frame++;
            Time.deltaTime = FrameStep * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            Input.NextFrame();
            MonoBehaviour[] unstarted;
            while ((unstarted = Live().Where(mb => !mb.started && mb.enabled).ToArray()).Length > 0)
                foreach (var mb in unstarted)
                    if (!mb.started && Alive(mb)) { mb.started = true; Send(mb, "Start"); }
            foreach (var mb in Live())
                if (mb.started && mb.enabled && Alive(mb)) Send(mb, "Update");
            foreach (var p in invokes.OrderBy(p => p.due).ToArray())
            {
                if (!invokes.Contains(p) || p.due > clock + Epsilon) continue;
                if (p.repeat < 0) invokes.Remove(p); else p.due += p.repeat;
                Send(p.owner, p.method);
            }
            foreach (var r in routines.ToArray())
                if (routines.Contains(r) && frame >= r.resumeFrame && clock + Epsilon >= r.resumeAt) Advance(r);
            DG.Tweening.ShortcutExtensions.Step(Time.deltaTime);
        }

        public static void Step(float seconds)
        {
            for (int i = 0; i < (int)Math.Round(seconds / FrameStep); i++) Step();
        }

        public static void PressKey(KeyCode key) { Input.pressed.Add(key); }
        public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0, 0); }

        /// <summary>Two objects touch: OnTriggerEnter on each side's scripts with the other's Collider.</summary>
        public static bool Touch(GameObject a, GameObject b)
        {
            var ca = a.GetComponent<Collider>();
            var cb = b.GetComponent<Collider>();
            if (ca == null || cb == null || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy) return false;
            foreach (var c in a.components.ToArray()) Send(c, "OnTriggerEnter", cb);
            foreach (var c in b.components.ToArray()) Send(c, "OnTriggerEnter", ca);
            return true;
        }

        /// <summary>What the editor does for the scene view: OnDrawGizmos on every active script.</summary>
        public static void DrawGizmos()
        {
            foreach (var mb in Live()) Send(mb, "OnDrawGizmos");
        }

        /// <summary>Empties the scene and resets time, input and the quit flag.</summary>
        public static void Clear()
        {
            foreach (var go in objects.Where(g => g.transform.parent == null).ToArray()) Object.Destroy(go);
            invokes.Clear();
            routines.Clear();
            DG.Tweening.ShortcutExtensions.Clear();
            Time.timeScale = 1;
            Time.time = Time.deltaTime = 0;
            clock = 0;
            Input.pressed.Clear();
            Input.NextFrame();
            Input.acceleration = Vector3.zero;
            quitRequested = false;
        }

        static MonoBehaviour[] Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(mb => mb.awoken).ToArray();
        }

        static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeInHierarchy; }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Forget(GameObject go)
        {
            for (int i = go.transform.childCount - 1; i >= 0; i--) Forget(go.transform.GetChild(i).gameObject);
            foreach (var c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) StopAll(mb);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static void StopAll(MonoBehaviour mb)
        {
            StopRoutines(mb);
            invokes.RemoveAll(p => ReferenceEquals(p.owner, mb));
        }

        internal static void StopRoutines(MonoBehaviour mb) { routines.RemoveAll(r => ReferenceEquals(r.owner, mb)); }

        /// <summary>Awake once, then OnEnable when enabled; or OnDisable, and its coroutines stop.</summary>
        internal static void Activate(GameObject go, bool on)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                if (on && go.activeInHierarchy) Wake(mb);
                else if (!on)
                {
                    if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
                    StopRoutines(mb);
                }
            }
            foreach (var child in Enumerable.Range(0, go.transform.childCount).Select(go.transform.GetChild).ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject, on);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && Alive(mb)) Send(mb, "OnEnable");
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Pending { owner = owner, method = method, due = clock + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(p => ReferenceEquals(p.owner, owner) && p.method == method);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator iterator)
        {
            var r = new Routine { owner = owner, iterator = iterator };
            routines.Add(r);
            Advance(r);
        }

        internal static void StopCoroutine(IEnumerator iterator)
        {
            routines.RemoveAll(r => ReferenceEquals(r.iterator, iterator));
        }

        static void Advance(Routine r)
        {
            bool more = false;
            try { more = r.iterator.MoveNext(); }
            catch (Exception e) { Report(r.owner, e); }
            if (!routines.Contains(r)) return;
            if (!more) { routines.Remove(r); return; }
            r.resumeFrame = frame + 1;
            r.resumeAt = r.iterator.Current is WaitForSeconds w ? clock + w.seconds : 0;
        }

        /// <summary>Calls a Unity message by name, private or inherited; a script that lacks it is skipped.</summary>
        static void Send(Component c, string name, params object[] args)
        {
            if (!(c is MonoBehaviour)) return;
            var key = (c.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = c.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            try { m?.Invoke(c, args); }
            catch (TargetInvocationException e) { Report(c, e.InnerException); }
        }

        /// <summary>As the Unity console does, an exception in a script is logged and the frame goes on.</summary>
        static void Report(Component c, Exception e)
        {
            Console.Error.WriteLine(e.GetType().Name + " in " + c.GetType().Name + " (" + c.name + "): " + e.Message);
        }
    }
}
