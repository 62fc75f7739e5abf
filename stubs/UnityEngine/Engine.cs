// Stand-in for Unity's engine services: the frame clock, Application and its settings, Screen,
// Debug, Input (set by the host's typed lines), Resources with placeholder assets, scenes, and
// WWW/WWWForm over real HTTP sent to the stand-in server.
// Settings (environment): UNITY_HTTP_SERVER (where every http:// and https:// address goes, default
// http://127.0.0.1:8080), UNITY_PERSISTENT_DATA (persistentDataPath, default ./run/data),
// UNITY_RESOURCES (the Resources folder, default the nearest ./Resources up from here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    static class EngineStart
    {
        // Unity's runtime carries code page 936 (GBK), which the game's packets use. As Unity's player, an
        // exception that script code throws on a worker thread is logged and the player goes on.
        [ModuleInitializer]
        internal static void Init()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            System.Runtime.ExceptionServices.ExceptionHandling.SetUnhandledExceptionHandler(e => { Debug.LogException(e); return true; });
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        // Real time since the start, as Unity's: the wall clock, which the stand-in server's clock follows too, so
        // the game's clock (the server's time at sign-in plus this since then) keeps with the server's however
        // fast the host steps frames or long it waits for a typed line.
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        internal static int frameCount;
        internal static void Advance(float dt) { deltaTime = dt; time += dt; frameCount++; }
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; }
        public static bool isQuitting { get; private set; }
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Setting("UNITY_PERSISTENT_DATA", Path.Combine("run", "data"))).FullName.TrimEnd('/'); }
        }
        public static string dataPath { get { return Path.Combine(persistentDataPath, "Assets"); } }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void Quit()
        {
            isQuitting = true;
            foreach (var mb in PlayerLoop.roots.ToArray().SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(true)))
                PlayerLoop.Send(mb, "OnApplicationQuit");
        }
        /// <summary>The player leaves the app (true) or comes back: the focus and pause messages Unity sends.</summary>
        public static void Pause(bool paused)
        {
            foreach (var mb in PlayerLoop.roots.ToArray().SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>()))
            {
                PlayerLoop.Send(mb, "OnApplicationFocus", !paused);
                PlayerLoop.Send(mb, "OnApplicationPause", paused);
            }
        }
        internal static string Setting(string name, string fallback)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? fallback : v;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; }
    }
    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName.GetHashCode().ToString("x8"); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }

    public enum KeyCode { None = 0, Space = 32 }

    // The host program sets the pointer and keys from its typed lines; a press lasts one frame.
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; }
        // The object the host's finger is on: views are placeholders without layout, so boxes overlap and a
        // ray through the finger's point meets this one (Physics.Raycast).
        public static GameObject pointedAt;
        static readonly int[] down = { -1, -1, -1 }, up = { -1, -1, -1 };
        static readonly bool[] held = new bool[3];
        static readonly Dictionary<KeyCode, int> keys = new Dictionary<KeyCode, int>();
        public static void SetMouseButton(int button, bool pressed)
        {
            if (held[button] == pressed) return;
            held[button] = pressed;
            (pressed ? down : up)[button] = Time.frameCount + 1;
        }
        public static void SetKeyDown(KeyCode key) { keys[key] = Time.frameCount + 1; }
        public static bool GetMouseButtonDown(int button) { return down[button] == Time.frameCount; }
        public static bool GetMouseButtonUp(int button) { return up[button] == Time.frameCount; }
        public static bool GetMouseButton(int button) { return held[button] || up[button] == Time.frameCount; }
        public static bool GetKeyDown(KeyCode key) { return keys.TryGetValue(key, out int f) && f == Time.frameCount; }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static string root;
        // The Resources folder (setting UNITY_RESOURCES), for the host program.
        public static string Root
        {
            get
            {
                if (root != null) return root;
                root = Application.Setting("UNITY_RESOURCES", null);
                for (var d = new DirectoryInfo(Directory.GetCurrentDirectory()); root == null && d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) root = Path.Combine(d.FullName, "Resources");
                return root = root ?? "Resources";
            }
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // A file under Resources/ if there is one; else a blank placeholder of the asked type. A missing text is null.
        static Object Load(string path, Type type)
        {
            Object asset = Asset(path, type);
            if (asset is GameObject g && typeof(Component).IsAssignableFrom(type)) return (Object)g.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }
        static Object Asset(string path, Type type)
        {
            string key = path + "|" + (type == typeof(Object) || type == typeof(TextAsset) || typeof(Component).IsAssignableFrom(type) ? "" : type.Name);
            if (loaded.TryGetValue(key, out Object o) && o) return o;
            string file = Path.Combine(Root, path);
            string text = new[] { ".json", ".txt", ".bytes" }.Select(e => file + e).Where(File.Exists).Select(File.ReadAllText).FirstOrDefault();
            if (text != null) o = new TextAsset { name = Path.GetFileName(path), text = text };
            else if (type == typeof(TextAsset)) return null;
            else if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                o = Prefab(Path.GetFileName(path), File.Exists(file + ".prefab") ? File.ReadAllLines(file + ".prefab") : new string[0]);
            else if (!type.IsAbstract && typeof(Object).IsAssignableFrom(type))
            {
                o = (Object)Activator.CreateInstance(type, true);
                o.name = Path.GetFileName(path);
                if (o is Sprite sp) sp.texture = new Texture { name = o.name };   // a sprite's image, named as its file
            }
            return loaded[key] = o;
        }
        // A prefab file names its root's scripts, one per line; "child/path: Script" puts one on a child;
        // "!name" names a child its root has not (the code adds it); "child/path: inactive" leaves that
        // child switched off, as the view keeps it until the code shows it; "child/path: Type.field=text"
        // gives a component on it what the view holds, in a public or hidden field (an input's mValue): a text
        // (a sprite's name), a number, or the child at a path from the root, or its component of the field's type
        // (a list field gets one more entry a line).
        static GameObject Prefab(string name, string[] scripts)
        {
            var g = new GameObject(name, null, true) { placeholder = true };
            foreach (string l in scripts.Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                if (l.StartsWith("!")) { (g.absent ??= new HashSet<string>()).Add(l.Substring(1)); continue; }
                int colon = l.LastIndexOf(':');
                string s = l.Substring(colon + 1).Trim();
                if (s == "inactive") { g.transform.Find(l.Substring(0, colon).Trim()).gameObject.SetActive(false); continue; }
                int eq = s.IndexOf('='), dot = eq < 0 ? -1 : s.LastIndexOf('.', eq);
                Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(dot < 0 ? s : s.Substring(0, dot))).FirstOrDefault(x => x != null);
                if (dot > 0 && t != null)
                {
                    object c = g.transform.Find(l.Substring(0, colon).Trim()).gameObject.GetComponent(t);
                    var f = t.GetField(s.Substring(dot + 1, eq - dot - 1), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                    string v = s.Substring(eq + 1).Trim();
                    object val = f.FieldType == typeof(int) ? int.Parse(v) : f.FieldType == typeof(string) ? v
                        : typeof(Component).IsAssignableFrom(f.FieldType) ? g.transform.Find(v).gameObject.GetComponent(f.FieldType) : (object)g.transform.Find(v).gameObject;
                    object was = f.GetValue(c);
                    if (was is System.Collections.IList list) list.Add(val); else f.SetValue(c, val);
                    // The placeholder child made for the field (GameObject.Wire) goes: the view has the child it names.
                    if ((was as GameObject ?? (was as Component)?.gameObject) is GameObject w && w.name == f.Name && w.transform.parent == ((Component)c).transform
                        && w != (val as GameObject ?? ((Component)val).gameObject)) Object.DestroyImmediate(w);
                    continue;
                }
                if (t == null) throw new TypeLoadException("prefab " + name + ": no script " + s);
                (colon < 0 ? g : g.transform.Find(l.Substring(0, colon).Trim()).gameObject).AddComponent(t);
            }
            return g;
        }
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public class AssetBundle : Object
    {
        public string[] GetAllAssetNames() { return new string[0]; }
        public T LoadAsset<T>(string name) where T : Object { return null; }
        public Object LoadAsset(string name) { return null; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    // Real HTTP: every http(s):// address goes to the stand-in server (path and query kept); file:// reads the file.
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        public bool isDone { get { return task.IsCompleted; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public AssetBundle assetBundle { get { return null; } }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            if (url.StartsWith("file://"))
            {
                string path = url.Substring(7);
                if (File.Exists(path)) bytes = File.ReadAllBytes(path); else error = "Couldn't open file " + path;
                task = Task.CompletedTask;
                return;
            }
            task = Fetch(ServerAddress(url), form);
        }
        internal static string ServerAddress(string url)
        {
            var u = new Uri(url);
            return Application.Setting("UNITY_HTTP_SERVER", "http://127.0.0.1:8080").TrimEnd('/') + u.PathAndQuery;
        }
        async Task Fetch(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage r = form == null ? await client.GetAsync(url)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                bytes = await r.Content.ReadAsByteArrayAsync();
                if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }
        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal class SceneData
    {
        internal string name;
        internal bool placeholder;
    }

    public struct Scene
    {
        internal SceneData data;
        public string name { get { return data == null ? "" : data.name; } }
    }

    public static class SceneManager
    {
        // The boot scene, made by the host program, makes nothing on lookup; a scene loaded by name is a blank placeholder.
        internal static SceneData active = new SceneData { name = "boot" };

        public static Scene GetActiveScene() { return new Scene { data = active }; }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            PlayerLoop.AtFrameStart(() =>
            {
                if (mode == LoadSceneMode.Single)
                    foreach (var g in PlayerLoop.roots.ToArray()) if (g.scene != null) g.DestroyNow();
                active = new SceneData { name = sceneName, placeholder = true };
                Place(sceneName);
                op.isDone = true;
            });
            return op;
        }

        // Where a scene puts its objects, when Resources/Scenes/<scene>.txt says: lines "path: x y z",
        // then "size s" for a camera (its orthographic size) or "box" for an object taps hit (a
        // BoxCollider); "name[/child]: Script" places a script there, as on a prefab. The rest of a
        // scene is made on lookup.
        static void Place(string sceneName)
        {
            string file = Path.Combine(Resources.Root, "Scenes", sceneName + ".txt");
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file).Where(l => l.Contains(':') && !l.StartsWith("#")))
            {
                string[] v = line.Substring(line.IndexOf(':') + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                string[] path = line.Substring(0, line.IndexOf(':')).Trim().Split('/', 2);
                GameObject g = GameObject.Find(path[0]);
                if (path.Length > 1) g = g.transform.Find(path[1]).gameObject;
                if (!float.TryParse(v[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _))
                {
                    g.Wire(g.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(v[0])).First(t => t != null)));
                    continue;
                }
                g.transform.position = new Vector3(float.Parse(v[0], System.Globalization.CultureInfo.InvariantCulture),
                    float.Parse(v[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[2], System.Globalization.CultureInfo.InvariantCulture));
                if (v.Length > 4 && v[3] == "size") g.GetComponent<Camera>().orthographicSize = float.Parse(v[4], System.Globalization.CultureInfo.InvariantCulture);
                if (v.Last() == "box") g.GetComponent<BoxCollider>();
            }
        }
    }
}

namespace UnityEngine.UI
{
    // Unity's UI namespace: the game imports it but uses none of its types.
    internal static class Namespace { }
}
