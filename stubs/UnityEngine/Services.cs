// Stand-in for the engine's services: Input, PlayerPrefs (kept in a file), Resources, scene
// loading, Application, Debug, WWW (a real HTTP GET through HttpClient) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<string> pending = new HashSet<string>(), down = new HashSet<string>();
        public static Vector3 mousePosition;

        /// <summary>The button reads as down during the next frame.</summary>
        internal static void Press(string button) { pending.Add(button); }
        internal static void BeginFrame() { down.UnionWith(pending); pending.Clear(); }
        internal static void EndFrame() { down.Clear(); }

        public static bool GetButtonDown(string name) { return down.Contains(name); }
        public static bool GetMouseButtonDown(int button) { return down.Contains("mouse" + button); }
    }

    /// <summary>Kept in the file named by PLAYERPREFS_FILE (default PlayerPrefs.txt in the working
    /// directory), one "key=value" line each, so values last from one run to the next.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

        static Dictionary<string, string> Values()
        {
            if (loadedFrom != Path)
            {
                loadedFrom = Path;
                values = File.Exists(Path)
                    ? File.ReadAllLines(Path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
            return values;
        }

        static void Set(string key, string value)
        {
            Values()[key] = value;
            File.WriteAllLines(Path, values.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static string GetString(string key) { return Values().TryGetValue(key, out string v) ? v : ""; }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Sprite[]> sheets = new Dictionary<string, Sprite[]>();

        /// <summary>A registered asset; a Sprite or AudioClip that is not registered is a blank one
        /// named after the path's last part; anything else is null.</summary>
        public static Object Load(string path, Type type)
        {
            if (assets.TryGetValue(path, out Object o) && type.IsInstanceOfType(o)) return o;
            string last = path.Split('/').Last();
            if (type == typeof(Sprite)) return new Sprite { name = last };
            if (type == typeof(AudioClip)) return new AudioClip { name = last };
            return null;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return sheets.TryGetValue(path, out Sprite[] s) ? s.OfType<T>().ToArray() : new T[0];
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.print("quit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.print("log " + message); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal object waitOn;
        internal double resumeAt;
        internal long yieldFrame;
    }

    /// <summary>A real HTTP GET. HttpClient follows the http_proxy setting.</summary>
    public class WWW
    {
        readonly Task<(string text, string error)> request;

        public WWW(string url) { request = Get(url); }

        static async Task<(string, string)> Get(string url)
        {
            try
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                HttpResponseMessage r = await client.GetAsync(url);
                string body = await r.Content.ReadAsStringAsync();
                return r.IsSuccessStatusCode ? (body, null) : (body, (int)r.StatusCode + " " + r.ReasonPhrase);
            }
            catch (Exception e) { return ("", e.Message); }
        }

        internal void Wait() { request.Wait(); }
        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return request.Result.text; } }
        public string error { get { return request.Result.error; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string name) { Engine.pendingScene = name; }
    }
}
