// Stand-in for the Unity player: it builds the scenes that the host registers, runs frames (Start,
// Update, coroutines, OnGUI) and loads the next scene at the end of a frame.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// The Unity player's part: the current scene's objects, its frames and its scene loads.
    /// </summary>
    public static class Player {
        public const float step = .1f;
        public static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        public static string scene;
        public static List<GameObject> objects = new List<GameObject>();
        internal static string next;
        private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static List<Coroutine> routines = new List<Coroutine>();

        internal static void say(string line) {
            System.Console.WriteLine(line);
        }

        public static void load(string name) {
            System.Action build;
            if (!scenes.TryGetValue(name, out build)) {
                Debug.LogError("No scene named " + name);
                return;
            }
            objects.Clear();
            started.Clear();
            routines.Clear();
            scene = name;
            build();
            say("Scene loaded: " + name);
        }

        public static void run(float seconds) {
            for (float t = step / 2; t < seconds; t += step) { frame(); }
        }

        /// <summary>
        /// Each frame calls only Start, Update, coroutines and OnGUI, unlike Unity, which also
        /// calls Awake, OnEnable, LateUpdate and more.
        /// </summary>
        public static void frame() {
            Time.frameCount++;
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject g in objects) {
                foreach (Component c in g.comps) {
                    if (c is MonoBehaviour b) { all.Add(b); }
                }
            }
            foreach (MonoBehaviour b in all) {
                if (live(b) && started.Add(b)) { call(b, "Start"); }
            }
            call(all, "Update");
            foreach (Coroutine c in routines.ToArray()) {
                if (Time.time + .001f >= c.at && !resume(c)) { routines.Remove(c); }
            }
            call(all, "OnGUI");

            if (next != null) {
                string name = next;
                next = null;
                load(name);
            }
        }

        private static bool live(MonoBehaviour b) {
            return b && b.enabled && b.gameObject && b.gameObject.activeInHierarchy;
        }

        private static void call(List<MonoBehaviour> all, string method) {
            foreach (MonoBehaviour b in all) {
                if (live(b) && started.Contains(b)) { call(b, method); }
            }
        }

        // An exception in one behaviour is printed, and the frame goes on.
        private static void call(MonoBehaviour b, string method) {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try {
                if (m != null) { m.Invoke(b, null); }
            }
            catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>
        /// Unlike Unity, a routine keeps running after its GameObject is deactivated or destroyed,
        /// until the next load, and a yielded Coroutine or AsyncOperation resumes after one frame
        /// rather than when it finishes.
        /// </summary>
        internal static Coroutine start(IEnumerator routine) {
            Coroutine c = new Coroutine();
            c.routine = routine;
            if (resume(c)) { routines.Add(c); }
            return c;
        }

        // WaitForSeconds waits its time; anything else, one frame.
        private static bool resume(Coroutine c) {
            if (!c.routine.MoveNext()) { return false; }
            WaitForSeconds w = c.routine.Current as WaitForSeconds;
            c.at = Time.time + (w != null ? w.seconds : step / 2);
            return true;
        }
    }
}
