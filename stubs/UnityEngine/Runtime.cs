// Stand-in for Unity's runtime services: Time, Random, PlayerPrefs (kept in a file under the user's
// data folder), Resources, Application, Debug, Input, Physics and Screen. Input and Physics.Raycast
// report the tap that the start program makes; nothing here reads a real device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        /// <summary>
        /// Each frame adds a fixed Engine.FrameTime scaled by timeScale, so time follows frames,
        /// not the real clock as in Unity.
        /// </summary>
        internal static void Advance()
        {
            frameCount++;
            deltaTime = Engine.FrameTime * timeScale;
            time += deltaTime;
        }

        internal static void Reset() { time = deltaTime = 0; frameCount = 0; timeScale = 1f; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// Sequences come from System.Random, so a seed gives other numbers than in Unity.
        /// </summary>
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) { return max > min ? random.Next(min, max) : min; }
    }

    public static class PlayerPrefs
    {
        static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "dafuweng", "PlayerPrefs.json");
        static Dictionary<string, int> ints;
        static Dictionary<string, string> strings;

        // Where the preferences are kept; a test points it at a file of its own.
        public static string FilePath
        {
            get { return file; }
            set { file = value; ints = null; }
        }

        static void Load()
        {
            if (ints != null) return;
            ints = new Dictionary<string, int>();
            strings = new Dictionary<string, string>();
            if (!File.Exists(file)) return;
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
            foreach (JsonProperty p in doc.RootElement.GetProperty("ints").EnumerateObject()) ints[p.Name] = p.Value.GetInt32();
            foreach (JsonProperty p in doc.RootElement.GetProperty("strings").EnumerateObject()) strings[p.Name] = p.Value.GetString();
        }

        /// <summary>
        /// The file is written on every change, where Unity writes on quit or PlayerPrefs.Save.
        /// </summary>
        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, JsonSerializer.Serialize(new { ints, strings }));
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { Load(); return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Load(); ints[key] = value; Save(); }
        public static string GetString(string key) { Load(); return strings.TryGetValue(key, out string v) ? v : ""; }
        public static void SetString(string key, string value) { Load(); strings[key] = value ?? ""; Save(); }
        public static void DeleteKey(string key) { Load(); ints.Remove(key); strings.Remove(key); Save(); }
        public static void DeleteAll() { Load(); ints.Clear(); strings.Clear(); Save(); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // The start program registers the prefabs of the game by path, as the Resources folder held them.
        public static void Register(string path, GameObject prefab)
        {
            Engine.MakePrefab(prefab);
            assets[path] = prefab;
        }

        internal static void Clear() { assets.Clear(); }

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            string text = Path.Combine(Application.dataPath, "Resources", path + ".txt");
            return File.Exists(text) ? new TextAsset { name = path, text = File.ReadAllText(text) } : null;
        }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        public static string dataPath = FindAssets();
        public static bool quitRequested;

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// Quit only sets quitRequested here; a Unity player closes.
        /// </summary>
        public static void Quit() { quitRequested = true; }

        static string FindAssets()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "src", "Assets"))) return Path.Combine(d.FullName, "src", "Assets");
            return Path.Combine(Directory.GetCurrentDirectory(), "src", "Assets");
        }
    }

    public static class Debug
    {
        public static TextWriter writer = Console.Error;
        public static void Log(object message) { writer.WriteLine(message); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static Transform tapped;
        static bool back;

        public static Vector3 mousePosition { get; private set; }

        // A tap of the start program on what lies at target, for one frame.
        public static void Tap(Transform target) { tapped = target; mousePosition = target.position; }
        // The phone's back key, for one frame.
        public static void PressBack() { back = true; }
        internal static Transform Tapped { get { return tapped; } }
        internal static void EndFrame() { tapped = null; back = false; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && tapped != null; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && back; }
    }

    public struct RaycastHit { public Transform transform; }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public static class Physics
    {
        /// <summary>
        /// The ray and distance are ignored: this reports a hit only on the transform tapped this
        /// frame, where Unity casts against colliders.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit { transform = Input.Tapped };
            return Input.Tapped != null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 480 here, whatever the display.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }
}
