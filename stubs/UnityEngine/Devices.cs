// Stand-in for Unity's components and devices: camera and raycast geometry (nothing is drawn),
// colliders, renderers, textures, fonts, audio, particles, 2D physics, and plain stand-ins for the
// movie player, the microphone and the Android bridge (the pay SDKs answer unpaid).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object { public Texture texture; }
    public class Material : Object { public Texture mainTexture; }
    public class Renderer : Component
    {
        public int sortingOrder;
        public Material material = new Material();
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class ParticleSystemRenderer : Renderer { }
    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        internal bool playing;
        public void Play() { playing = true; }
    }
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// AddForce below adds the whole force to the velocity at once. Unity's default
        /// ForceMode2D.Force instead spreads it over the next physics step, scaled by the time step
        /// and divided by mass.
        /// </summary>
        public Vector2 velocity;
        // Mass 1: a force changes the velocity by the same amount.
        public void AddForce(Vector2 force) { velocity = new Vector2(velocity.x + force.x, velocity.y + force.y); }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public struct CharacterInfo { public int advance; }
    public class Font : Object
    {
        /// <summary>
        /// Nothing is rendered into a texture in this stub, and GetCharacterInfo reports true for
        /// every character. Unity returns false for a character not yet requested at that size and
        /// style.
        /// </summary>
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
        // Full-width glyphs advance a whole em, others half of one.
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            info = new CharacterInfo { advance = ch < 0x2E80 ? (size + 1) / 2 : size };
            return true;
        }
    }

    public class AudioClip : Object
    {
        float[] data = new float[0];
        public int channels = 1;
        public int samples { get { return data.Length / channels; } }
        internal static AudioClip Create(int samples) { return new AudioClip { data = new float[samples] }; }
        public bool GetData(float[] buffer, int offsetSamples)
        {
            // A read that runs past the clip's end leaves the rest of the buffer as it was. Unity
            // wraps that read around to the clip's start.
            for (int i = 0; i < buffer.Length && offsetSamples + i < data.Length; i++) buffer[i] = data[offsetSamples + i];
            return true;
        }
        public bool SetData(float[] buffer, int offsetSamples)
        {
            // A write past the end makes the clip longer here, while a Unity clip keeps the length
            // it was created with.
            if (offsetSamples + buffer.Length > data.Length) Array.Resize(ref data, offsetSamples + buffer.Length);
            Array.Copy(buffer, 0, data, offsetSamples, buffer.Length);
            return true;
        }
    }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing plays here, so isPlaying stays true until Stop. In Unity it turns false by
        /// itself when a clip that does not loop ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        // The nearest enabled, active box collider the ray meets (boxes taken axis-aligned); the one the
        // host's finger is on (Input.pointedAt) when the ray meets it.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            var boxes = PlayerLoop.roots.ToArray().SelectMany(r => r.GetComponentsInChildren<BoxCollider>());
            foreach (BoxCollider b in boxes.Where(b => b.enabled))
            {
                Vector3 s = b.transform.lossyScale, c = b.transform.TransformPoint(b.center);
                Vector3 half = new Vector3(Math.Abs(b.size.x * s.x), Math.Abs(b.size.y * s.y), Math.Abs(b.size.z * s.z)) * 0.5f;
                float near = float.MinValue, far = float.MaxValue;
                if (!Slab(ray.origin.x, ray.direction.x, c.x, half.x, ref near, ref far)
                    || !Slab(ray.origin.y, ray.direction.y, c.y, half.y, ref near, ref far)
                    || !Slab(ray.origin.z, ray.direction.z, c.z, half.z, ref near, ref far)) continue;
                // A ray that starts inside a box hits it here at distance 0, whereas Unity's
                // Raycast does not detect a collider that contains its origin.
                float d = Math.Max(near, 0);
                bool pointed = Input.pointedAt != null && b.gameObject == Input.pointedAt;
                bool held = Input.pointedAt != null && hitInfo.collider != null && hitInfo.collider.gameObject == Input.pointedAt;
                if (far >= d && (pointed || !held && d < hitInfo.distance)) hitInfo = new RaycastHit { collider = b, distance = d };
            }
            return hitInfo.collider != null;
        }
        static bool Slab(float o, float d, float c, float h, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-6f) return o >= c - h && o <= c + h;
            float t1 = (c - h - o) / d, t2 = (c + h - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    // An orthographic camera looking along +z: a screen's height spans twice its size in world units.
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 1;
        // The scene's "Main Camera" (Unity's MainCamera tag), else the first enabled camera.
        public static Camera main
        {
            get
            {
                var cams = PlayerLoop.roots.ToArray().SelectMany(r => r.GetComponentsInChildren<Camera>()).Where(c => c.enabled).ToList();
                Camera cam = cams.FirstOrDefault(c => c.name == "Main Camera");
                GameObject g = cam != null ? null : GameObject.Find("Main Camera");
                return cam ?? (g == null ? cams.FirstOrDefault() : g.GetComponent<Camera>());
            }
        }
        float Unit { get { return Screen.height / 2f / orthographicSize; } }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + new Vector3((p.x - Screen.width / 2f) / Unit, (p.y - Screen.height / 2f) / Unit, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x * Unit + Screen.width / 2f, d.y * Unit + Screen.height / 2f, d.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z); }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 o = ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
            return new Ray(o, transform.rotation * new Vector3(0, 0, 1));
        }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public static class Handheld
    {
        // No screen here: the movie is reported and counts as played at once.
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("movie " + path);
            return true;
        }
    }

    // A microphone that records silence.
    public static class Microphone
    {
        static AudioClip clip;
        // The device records in real time, apart from the frame clock, as a phone's microphone does.
        static readonly System.Diagnostics.Stopwatch started = new System.Diagnostics.Stopwatch();
        static int frequency;
        public static string[] devices { get { return new[] { "stand-in microphone" }; } }
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int freq)
        {
            frequency = freq;
            started.Restart();
            return clip = AudioClip.Create(lengthSec * freq);
        }
        public static bool IsRecording(string deviceName) { return clip != null; }
        public static int GetPosition(string deviceName)
        {
            // The loop flag is ignored: the position stops at the clip's end and IsRecording stays
            // true until End. Unity wraps the position of a looping recording and stops one that
            // does not loop.
            return clip == null ? 0 : Math.Min(clip.samples, (int)(started.Elapsed.TotalSeconds * frequency));
        }
        public static void End(string deviceName) { clip = null; }
    }

    // The Android bridge: no SDK answers here, so a pay call never reports a payment. Calls are logged.
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string methodName, params object[] args) { Log(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Log(methodName, args); }
        void Log(string methodName, object[] args) { Debug.Log("android " + className + "." + methodName + "(" + string.Join(", ", args) + ")"); }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
