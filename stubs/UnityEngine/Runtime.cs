// Stand-in for Unity's static services: Time, Screen, Input, Application, PlayerPrefs, Resources, Debug,
// Caching, Handheld and WWW. Device and browser requests are recorded for the host to print.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
        public static float unscaledDeltaTime => Engine.FrameTime;
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>A pressed key is down for the one frame after it is pressed; a touch stays where it was put.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector2 touchPosition;
        public static void PressKey(KeyCode key) => pending.Add(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static Touch GetTouch(int index) => new Touch { position = touchPosition };
        internal static void BeginFrame() { down.UnionWith(pending); pending.Clear(); }
        internal static void EndFrame() => down.Clear();
        internal static void Clear() { pending.Clear(); down.Clear(); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string dataPath;
        /// <summary>Where saves go: the GAME_DATA_PATH setting, by default a folder under the user's local data.</summary>
        public static string persistentDataPath
        {
            get => dataPath ??= Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "StoryGame");
            set { dataPath = value; PlayerPrefs.Unload(); }
        }
        /// <summary>Reachable unless the GAME_OFFLINE setting is 1; a test may change it.</summary>
        public static NetworkReachability internetReachability = Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1"
            ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested;
        public static void OpenURL(string url) => openedURLs.Add(url);
        public static void Quit() => quitRequested = true;
    }

    public static class Handheld
    {
        public static int vibrations;
        public static void Vibrate() => vibrations++;
    }

    public static class Caching
    {
        public static bool ClearCache() => true;
    }

    public static class Debug
    {
        public static readonly List<string> errors = new List<string>();
        public static bool verbose = Environment.GetEnvironmentVariable("GAME_LOG") == "1";
        public static void Log(object message) { if (verbose) Console.Error.WriteLine(message); }
        public static void LogError(object message)
        {
            errors.Add(message?.ToString());
            Console.Error.WriteLine("error: " + message);
        }
        public static void LogException(Exception e) => LogError(e.ToString());
    }

    /// <summary>Kept in a JSON file under Application.persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, JsonElement> Values => values ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
            : new Dictionary<string, JsonElement>();

        internal static void Unload() => values = null;

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
    }

    /// <summary>
    /// Loads from the Resources folder beside the program: text files as TextAsset, .prefab files as
    /// GameObject assets. Art and sound are not shipped: a Sprite, Texture2D or AudioClip gives a blank
    /// placeholder named after its path.
    /// </summary>
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".csv", ".txt", ".xml", ".json", ".bytes" };

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (loaded.TryGetValue(key, out var cached)) return cached;
            string basePath = Path.Combine(root, path);
            Object result = null;
            if ((type == typeof(GameObject) || type == typeof(Object)) && File.Exists(basePath + ".prefab"))
                result = Serializer.LoadPrefab(basePath + ".prefab", Path.GetFileName(path));
            else if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = textExtensions.Select(e => basePath + e).FirstOrDefault(File.Exists);
                if (file != null) result = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            else if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(AudioClip))
            {
                result = type == typeof(AudioClip) ? new AudioClip() : type == typeof(Sprite) ? new Sprite() : (Object)new Texture2D(4, 4);
                result.name = path;
            }
            return loaded[key] = result;
        }
    }

    /// <summary>
    /// A web request, run to its end when made and done from the next frame on, as a fetch takes at least
    /// one. An http(s) address goes through the host map (the GAME_HOST_MAP setting,
    /// "host=127.0.0.1:port,...", or WWW.hostMap), so the fixed addresses in the code reach stand-in
    /// servers on this machine; an unmapped host is not reached.
    /// </summary>
    public class WWW : IDisposable
    {
        public static readonly Dictionary<string, string> hostMap = (Environment.GetEnvironmentVariable("GAME_HOST_MAP") ?? "")
            .Split(',', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        readonly int madeAt = Engine.frameCount;
        public bool isDone => Engine.frameCount > madeAt;
        public string error { get; }
        public byte[] bytes { get; } = new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(bytes);

        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
                else if (Application.internetReachability == NetworkReachability.NotReachable) error = "Cannot connect to destination host";
                else if (!hostMap.TryGetValue(uri.Host, out var target)) error = "Cannot resolve destination host";
                else
                {
                    var to = new UriBuilder(uri) { Host = target.Split(':')[0], Port = int.Parse(target.Split(':')[1]) }.Uri;
                    using var response = client.Send(new HttpRequestMessage(HttpMethod.Get, to));
                    var body = new MemoryStream();
                    response.EnsureSuccessStatusCode().Content.ReadAsStream().CopyTo(body);
                    bytes = body.ToArray();
                }
            }
            catch (Exception e) { error = (e.InnerException ?? e).Message; }
        }

        /// <summary>The response is read whole and released in the constructor; nothing is left to free.</summary>
        public void Dispose() { }
    }
}
