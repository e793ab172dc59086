// Stand-in for the Unity engine (not Unity's code): time, input, logging, application, screen,
// player prefs, resources and scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        private static float _delta;
        public static float time { get; private set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => Engine.inFixed ? fixedDeltaTime : _delta;
        /// <summary>
        /// No smoothing is done: this equals the last frame's scaled delta, unlike Unity.
        /// </summary>
        public static float smoothDeltaTime => _delta;
        internal static void Advance(float seconds)
        {
            _delta = seconds * timeScale;
            time += _delta;
        }
        internal static void Reset() { time = 0; fixedTime = 0; _delta = 0; timeScale = 1; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Mouse0 = 323 }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        private static bool mouseHeld, mouseDown, mouseUp;
        public static Vector3 mousePosition { get; private set; }
        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        /// <summary>
        /// Only button 0 exists here, unlike Unity, where 1 and 2 also read the other buttons.
        /// </summary>
        public static bool GetMouseButton(int b) => b == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int b) => b == 0 && mouseDown;
        public static bool GetMouseButtonUp(int b) => b == 0 && mouseUp;

        // The host's side: the state of the next frame.
        public static void SetPointer(float x, float y) { mousePosition = new Vector3(x, y, 0); }
        public static void Press() { if (!mouseHeld) mouseDown = true; mouseHeld = true; }
        public static void Release() { if (mouseHeld) mouseUp = true; mouseHeld = false; }
        public static void PressKey(KeyCode k) { if (held.Add(k)) down.Add(k); }
        public static void ReleaseKey(KeyCode k) { held.Remove(k); }
        internal static void EndFrame() { mouseDown = mouseUp = false; down.Clear(); }
        internal static void Reset() { held.Clear(); EndFrame(); mouseHeld = false; mousePosition = Vector3.zero; }
    }

    public static class Debug
    {
        /// <summary>Where the log goes: standard error, as the device log.</summary>
        public static TextWriter output = Console.Error;
        public static void Log(object message) => output.WriteLine(message);
        public static void LogError(object message) => output.WriteLine("Error: " + message);
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Application
    {
        public static bool isEditor => false;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string streamingAssetsPath => Path.Combine(Engine.dataPath, "StreamingAssets");
        [Obsolete] public static int loadedLevel => Engine.sceneIndex;
        [Obsolete] public static void LoadLevel(int index) => Engine.RequestLoad(index);
        [Obsolete] public static void LoadLevel(string name) => Engine.RequestLoad(name);
        [Obsolete] public static AsyncOperation LoadLevelAsync(int index) => Engine.RequestLoad(index);
        public static void Quit() => Engine.quitRequested = true;
    }

    public static class Screen
    {
        /// <summary>
        /// The size stays 1080 by 1920 whatever the orientation, unlike Unity, which reports the
        /// current screen size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public static class SystemInfo { public static bool supportsImageEffects => true; }
    public static class RenderSettings { public static float ambientIntensity = 1f; }

    public static class PlayerPrefs
    {
        private static Dictionary<string, int> ints = new Dictionary<string, int>();
        private static Dictionary<string, float> floats = new Dictionary<string, float>();
        private static Dictionary<string, string> strings = new Dictionary<string, string>();
        /// <summary>File that Save writes and Load reads; null keeps the prefs in memory only.</summary>
        public static string file;

        private class Store { public Dictionary<string, int> i { get; set; } public Dictionary<string, float> f { get; set; } public Dictionary<string, string> s { get; set; } }

        public static void Load(string path)
        {
            file = path;
            DeleteAll();
            if (path == null || !File.Exists(path)) return;
            var st = JsonSerializer.Deserialize<Store>(File.ReadAllText(path));
            ints = st.i ?? ints; floats = st.f ?? floats; strings = st.s ?? strings;
        }
        public static void Save()
        {
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(new Store { i = ints, f = floats, s = strings }));
        }
        public static void DeleteAll() { ints.Clear(); floats.Clear(); strings.Clear(); }
        public static void DeleteKey(string key) { ints.Remove(key); floats.Remove(key); strings.Remove(key); }
        public static bool HasKey(string key) => ints.ContainsKey(key) || floats.ContainsKey(key) || strings.ContainsKey(key);
        public static void SetInt(string key, int v) { DeleteKey(key); ints[key] = v; }
        public static void SetFloat(string key, float v) { DeleteKey(key); floats[key] = v; }
        public static void SetString(string key, string v) { DeleteKey(key); strings[key] = v; }
        public static int GetInt(string key, int d = 0) => ints.TryGetValue(key, out var v) ? v : d;
        public static float GetFloat(string key, float d = 0f) => floats.TryGetValue(key, out var v) ? v : d;
        public static string GetString(string key, string d = "") => strings.TryGetValue(key, out var v) ? v : d;
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static Dictionary<string, string> index;
        internal static void Reset() { cache.Clear(); index = null; }

        private static string FindFile(string path)
        {
            if (index == null)
            {
                string root = Path.Combine(Engine.dataPath, "Resources");
                index = new Dictionary<string, string>();
                if (Directory.Exists(root))
                    foreach (var f in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                    {
                        string rel = Path.GetRelativePath(root, f).Replace('\\', '/');
                        string key = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length).ToLowerInvariant();
                        if (!index.ContainsKey(key)) index[key] = f;
                    }
            }
            return index.TryGetValue(path.Replace('\\', '/').ToLowerInvariant(), out var file) ? file : null;
        }

        /// <summary>The file under Resources, without extension, that the object was loaded from; null for others.</summary>
        public static string PathOf(Object o)
        {
            foreach (var c in cache)
                if (ReferenceEquals(c.Value, o))
                {
                    string rel = Path.GetRelativePath(Path.Combine(Engine.dataPath, "Resources"), c.Key.Split('|')[0]).Replace('\\', '/');
                    return rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                }
            return null;
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        /// <summary>The same object for the same file, named after the file.</summary>
        public static Object Load(string path, Type type)
        {
            string file = FindFile(path);
            if (file == null) return null;
            string key = file + "|" + (type == typeof(Sprite) ? "sprite" : "");
            if (cache.TryGetValue(key, out var o) && o) return o;
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".txt": case ".json": case ".bytes": o = new TextAsset(File.ReadAllText(file)); break;
                case ".png": case ".jpg":
                    var tex = new Texture2D { name = name };
                    o = type == typeof(Sprite) ? new Sprite() : (Object)tex;
                    break;
                case ".mat": o = new Material((Shader)null); break;
                // A prefab loads as an empty object named after the file, unlike Unity, which
                // loads its saved components and children.
                case ".prefab": o = new GameObject(name, true); break;
                default: return null;
            }
            o.name = name;
            if (!type.IsInstanceOfType(o)) return null;
            cache[key] = o;
            return o;
        }
    }

    /// <summary>Reads a file path or a file:// URL at once.</summary>
    public class WWW : IDisposable
    {
        public string text { get; }
        public bool isDone => true;
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            text = File.Exists(path) ? File.ReadAllText(path) : "";
        }
        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name => Engine.SceneNameOf(buildIndex);
        /// <summary>
        /// Every root object not kept across loads is returned, whatever this scene's index, unlike
        /// Unity, which returns only this scene's roots.
        /// </summary>
        public GameObject[] GetRootGameObjects() =>
            Engine.objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray();
    }

    public static class SceneManager
    {
        public static void LoadScene(int index) => Engine.RequestLoad(index);
        public static void LoadScene(string name) => Engine.RequestLoad(name);
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.sceneIndex };
    }
}
