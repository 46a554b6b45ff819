// Stand-in for the Unity engine (UnityEngine): the objects, components, values and assets that the
// scripts use, with Unity's own names. It renders nothing; Player.cs plays the player's frames.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) {
            return o is not null && !o.destroyed;
        }

        internal Object clone() {
            return (Object)MemberwiseClone();
        }

        /// <summary>
        /// Unity delays the actual destruction until after the current frame's updates; here the
        /// object, or a whole GameObject tree, is removed and marked destroyed at once.
        /// </summary>
        public static void Destroy(Object obj) {
            GameObject g = obj as GameObject;
            if (g != null) {
                g.transform.parent = null;
                g.remove();
            }
            else if (obj is Component c) {
                c.gameObject.comps.Remove(c);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Only a GameObject original works here, and a component throws. Unity also clones a
        /// component's GameObject and returns the copied component, names the clone with "(Clone)",
        /// and points references inside the copy at the copied objects, while MemberwiseClone here
        /// keeps references to the originals.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object {
            return (T)(Object)(original as GameObject).copy(null);
        }
    }

    public class GameObject : Object {
        internal List<Component> comps = new List<Component>();
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            activeSelf = value;
        }

        /// <summary>
        /// Unity runs a new MonoBehaviour's Awake and OnEnable at once; here nothing runs until
        /// Player's frame calls Start.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            T c = new T();
            c.gameObject = this;
            comps.Add(c);
            return c;
        }

        public T GetComponent<T>() {
            foreach (Component c in comps) {
                if (c is T t) { return t; }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>() {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            List<T> found = new List<T>();
            collect(found, includeInactive);
            return found.ToArray();
        }

        private void collect<T>(List<T> found, bool all) {
            if (!all && !activeInHierarchy) { return; }
            foreach (Component c in comps) {
                if (c is T t) { found.Add(t); }
            }
            foreach (Transform child in transform.children) {
                child.gameObject.collect(found, all);
            }
        }

        /// <summary>
        /// Finds an active object by its path of names from a root object, such as "NewFairies/Targets".
        /// </summary>
        public static GameObject Find(string name) {
            // A name without '/' matches only root objects here, while Unity's Find searches every
            // active object at any depth.
            string[] path = name.Split('/');
            foreach (GameObject g in Player.objects) {
                if (g.transform.parent != null || g.name != path[0]) { continue; }
                Transform t = g.transform;
                for (int i = 1; i < path.Length && t != null; i++) {
                    t = t.children.Find(c => c.gameObject.name == path[i]);
                }
                if (t != null && t.gameObject.activeInHierarchy) { return t.gameObject; }
            }
            return null;
        }

        internal void remove() {
            destroyed = true;
            Player.objects.Remove(this);
            foreach (Transform child in transform.children) {
                child.gameObject.remove();
            }
        }

        internal GameObject copy(Transform parent) {
            GameObject g = new GameObject(name);
            g.activeSelf = activeSelf;
            g.comps.Clear();
            foreach (Component c in comps) {
                Component k = (Component)c.clone();
                k.gameObject = g;
                g.comps.Add(k);
            }
            g.transform = g.GetComponent<Transform>();
            g.transform.children = new List<Transform>();
            g.transform.parent = parent;
            foreach (Transform child in transform.children) {
                child.gameObject.copy(g.transform);
            }
            return g;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        // A component's name is its GameObject's.
        public override string name {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Transform : Component {
        internal List<Transform> children = new List<Transform>();
        private Transform p;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Vector3 forward;

        public Transform parent {
            get { return p; }
            set {
                if (p != null) { p.children.Remove(this); }
                p = value;
                if (p != null) { p.children.Add(this); }
            }
        }

        public int childCount {
            get { return children.Count; }
        }

        public Transform GetChild(int index) {
            return children[index];
        }

        /// <summary>
        /// Ignores rotation and the parents' transforms, unlike Unity, which applies the whole
        /// world transform.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point) {
            return position + new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
        }

        public void LookAt(Transform target) {
            LookAt(target.position);
        }

        /// <summary>
        /// Only records the direction; unlike Unity, it sets no rotation.
        /// </summary>
        public void LookAt(Vector3 worldPosition) {
            forward = worldPosition - position;
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(IEnumerator routine) {
            return Player.start(routine);
        }
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction {
        internal IEnumerator routine;
        internal float at;
    }

    public class WaitForFixedUpdate : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction {
        internal float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction { }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString() {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public struct Vector4 {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w) {
            this.x = x; this.y = y; this.z = z; this.w = w;
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }

        public override string ToString() {
            return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Rect {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        public override string ToString() {
            return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")";
        }
    }

    public struct Bounds {
        public Vector3 min, max;

        public Bounds(Vector3 center, Vector3 size) {
            Vector3 half = new Vector3(size.x / 2, size.y / 2, size.z / 2);
            min = center - half;
            max = center + half;
        }
    }

    public class Collider : Behaviour {
        public virtual Bounds bounds {
            get { return new Bounds(transform.position, new Vector3()); }
        }
    }

    public class BoxCollider : Collider {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Scale and rotation are ignored here, unlike Unity's world-space bounds.
        /// </summary>
        public override Bounds bounds {
            get { return new Bounds(transform.position + center, size); }
        }
    }

    public class Renderer : Behaviour { }

    public class Cloth : Behaviour { }

    public class Canvas : Behaviour { }

    public class Animator : Behaviour {
        public float speed = 1f;
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) {
            bools[name] = value;
            Player.say("Animator " + gameObject.name + " " + name + " = " + value);
        }

        public bool GetBool(string name) {
            bool value;
            bools.TryGetValue(name, out value);
            return value;
        }

        public void StopPlayback() { }
    }

    public class AudioClip : Object {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.length = lengthSamples / (float)frequency;
            return clip;
        }
    }

    public class AudioSource : Behaviour {
        public float spatialBlend;
        /// <summary>
        /// Unity plays the clip on awake when this is true; here it is never read.
        /// </summary>
        public bool playOnAwake = true;
        public AudioClip clip;
        private bool on;
        private float from;

        public bool isPlaying {
            get { return on && clip && gameObject.activeInHierarchy && Time.time < from + clip.length - .001f; }
        }

        public void Play() {
            on = true;
            from = Time.time;
            Player.say("AudioSource Play " + gameObject.name + ": " + (clip ? clip.name : "no clip"));
        }

        public void Stop() {
            on = false;
            Player.say("AudioSource Stop " + gameObject.name);
        }
    }

    public class ParticleSystem : Component {
        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
            Player.say("ParticleSystem Play " + gameObject.name + " at " + transform.position);
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture {
        public Texture2D(int width, int height) { }
    }

    public class Material : Object {
        public Color color = new Color(1, 1, 1);
        public Texture mainTexture;
    }

    public class Mesh : Object {
        public Vector3[] vertices = new Vector3[0];
        private List<Vector4>[] uv = new List<Vector4>[8];

        public void GetUVs(int channel, List<Vector4> uvs) {
            uvs.Clear();
            if (uv[channel] != null) { uvs.AddRange(uv[channel]); }
        }

        public void SetUVs(int channel, List<Vector4> uvs) {
            uv[channel] = new List<Vector4>(uvs);
        }
    }

    public class MeshFilter : Component {
        public Mesh mesh;
    }

    public class GUISkin : Object { }

    public static class GUI {
        public static GUISkin skin;

        public static void Label(Rect position, string text) {
            Player.say("GUI.Label " + text + " " + position);
        }

        public static void DrawTexture(Rect position, Texture image) {
            Player.say("GUI.DrawTexture " + image.name + " " + position);
        }
    }

    public static class Screen {
        /// <summary>
        /// Fixed values; Unity reports the actual screen or window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Input {
        public static int touchCount;
    }

    public static class Time {
        public static int frameCount { get; internal set; }

        public static float time {
            // Advances exactly Player.step per frame, unlike Unity, where it follows measured
            // frame times.
            get { return frameCount * Player.step; }
        }
    }

    public static class Resources {
        public static T Load<T>(string path) where T : Object {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// Finds path.wav (an AudioClip) or path.png (a Texture2D) in the Resources folder beside the program.
        /// </summary>
        public static Object Load(string path, System.Type systemTypeInstance) {
            string file = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
            Object found = null;
            if (System.IO.File.Exists(file + ".wav")) {
                byte[] b = System.IO.File.ReadAllBytes(file + ".wav");
                int i = 12;
                while (System.Text.Encoding.ASCII.GetString(b, i, 4) != "data") {
                    i += 8 + System.BitConverter.ToInt32(b, i + 4);
                }
                int channels = System.BitConverter.ToInt16(b, 22);
                int sampleBytes = channels * System.BitConverter.ToInt16(b, 34) / 8;
                found = AudioClip.Create(path, System.BitConverter.ToInt32(b, i + 4) / sampleBytes, channels, System.BitConverter.ToInt32(b, 24), false);
            }
            else if (System.IO.File.Exists(file + ".png")) {
                found = new Texture2D(1, 1);
                found.name = path;
            }
            return systemTypeInstance.IsInstanceOfType(found) ? found : null;
        }

        public static AsyncOperation UnloadUnusedAssets() {
            // Unloads nothing and finishes at once; Unity frees unreferenced assets
            // asynchronously.
            return new AsyncOperation();
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Player.say("" + message);
        }

        public static void LogError(object message) {
            Player.say("ERROR: " + message);
        }
    }

    public static class Application {
        public static string streamingAssetsPath = System.IO.Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets");

        public static void LoadLevel(string name) {
            SceneManagement.SceneManager.LoadScene(name);
        }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        public static void LoadScene(string sceneName) {
            Player.next = sceneName;
        }
    }
}
