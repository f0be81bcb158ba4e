// Plain stand-in for the Unity engine: time, input, screen, application, saved preferences,
// resources, logging, yield instructions, WWW, and the Android activity (every call is printed).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { Escape, Menu, LeftArrow, RightArrow }

    // Set by the start or a test; the edges (Down/Up) are worked out once a frame by the engine.
    public static class Input
    {
        internal static bool mouseNow, mouseBefore;
        internal static readonly HashSet<KeyCode> keysNow = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Has no setter, so it always reads Vector3.zero, while Unity reports the device's
        /// accelerometer.
        /// </summary>
        public static Vector3 acceleration { get; }
        public static bool mouseButton { get { return mouseNow; } set { mouseNow = value; } }
        public static void SetKey(KeyCode key, bool down) { if (down) keysNow.Add(key); else keysNow.Remove(key); }

        /// <summary>
        /// Only button 0 is tracked, so buttons 1 and 2, which Unity reports, always read as not
        /// pressed.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseNow; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseNow && !mouseBefore; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseNow && mouseBefore; }
        public static bool GetKey(KeyCode key) { return keysNow.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !keysNow.Contains(key) && keysBefore.Contains(key); }

        internal static void EndFrame()
        {
            mouseBefore = mouseNow;
            keysBefore.Clear();
            keysBefore.UnionWith(keysNow);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 480 by 320, where Unity reports the real screen or window size.
        /// </summary>
        public static int width { get; } = 480;
        public static int height { get; } = 320;
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Writable here so that the start or a test can pick the platform; in Unity it is
        /// read-only.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        public static int loadedLevel { get; internal set; } = -1;
        public static void LoadLevel(int index) { Engine.RequestLoad(index, null); }
        public static AsyncOperation LoadLevelAsync(int index)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestLoad(index, op);
            return op;
        }
        public static void Quit() { Engine.quitRequested = true; }
    }

    // Kept in the file PlayerPrefs.json in the working folder, so that a profile survives a restart.
    public static class PlayerPrefs
    {
        public static string FilePath = "PlayerPrefs.json";
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping })); }

        public static string GetString(string key) { return Values.TryGetValue(key, out string v) ? v : ""; }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void Reload() { values = null; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // Prefabs that the start registers; any other path gives a blank placeholder of the type its
        // folder implies: Sounds/ a clip, Materials/ a material, anything else a Texture2D.
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object found)) return found;
            Object result;
            if (Engine.prefabs.TryGetValue(path, out Func<GameObject> build))
            {
                Engine.buildingAsset = true;
                try { result = build(); }
                finally { Engine.buildingAsset = false; }
            }
            else if (path.StartsWith("Prefabs/")) return null;
            else if (path.StartsWith("Sounds/")) result = new AudioClip();
            else if (path.StartsWith("Materials/")) result = new Material();
            else result = new Texture2D();
            result.name = path.Substring(path.LastIndexOf('/') + 1);
            loaded[path] = result;
            return result;
        }

        /// <summary>
        /// Always empty here, while Unity returns every asset found under the path.
        /// </summary>
        public static Object[] LoadAll(string path) { return new Object[0]; }
        /// <summary>
        /// Reports done at once and unloads nothing, whereas in Unity the operation completes over
        /// later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
        internal static void Clear() { loaded.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class SystemInfo
    {
        // Stable for a machine across runs (string.GetHashCode is not).
        public static string deviceUniqueIdentifier
        {
            get
            {
                uint hash = 2166136261;
                foreach (char c in Environment.MachineName) hash = (hash ^ c) * 16777619;
                return "standin-" + hash.ToString("x8");
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal Engine.Routine routine;
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    // Posts the form for real over HTTP; a coroutine that yields it goes on when the answer is in.
    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        public string error { get; private set; }
        public string text { get; private set; } = "";
        public bool isDone { get { return task.IsCompleted; } }

        public WWW(string url, WWWForm form)
        {
            task = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
            });
        }
    }

    // The Android activity: ads, analytics, offer wall and notifications only print.
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("[Android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
        /// <summary>
        /// Always returns default(R) after printing, whereas Unity returns the Java method's
        /// result.
        /// </summary>
        public R Call<R>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default(R);
        }
        public F GetStatic<F>(string fieldName)
        {
            if (typeof(F) == typeof(AndroidJavaObject)) return (F)(object)new AndroidJavaObject(fieldName);
            return default(F);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
