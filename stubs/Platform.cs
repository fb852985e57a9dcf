// Stand-in for the Unity player's platform services: Application, Debug (Player.log), PlayerPrefs
// (kept in a file) and WWW (an HTTP GET through HttpClient).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        // The data folder: the setting HEARTS_DATA, or "data" in the working folder.
        public static string persistentDataPath
        {
            get
            {
                string path = Path.GetFullPath(Environment.GetEnvironmentVariable("HEARTS_DATA") ?? "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // The game is an Android app.
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        // The phone's browser opening: the address is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("[browser] " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            File.AppendAllText(Path.Combine(Application.persistentDataPath, "Player.log"), message + Environment.NewLine);
        }
    }

    public static class PlayerPrefs
    {
        class Store
        {
            /// <summary>
            /// Each value type has its own dictionary, so one key can hold an int, a float and a
            /// string at once, and HasKey finds any of them. In Unity a key holds one value, and
            /// setting it with another type replaces the old one.
            /// </summary>
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string storePath;

        // Read from PlayerPrefs.json in the data folder, written again on every change.
        static Store Prefs
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (path != storePath)
                {
                    storePath = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                }
                return store;
            }
        }

        static void Save()
        {
            File.WriteAllText(storePath, JsonSerializer.Serialize(store));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.Ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return Prefs.Floats.TryGetValue(key, out float value) ? value : 0f;
        }

        public static string GetString(string key)
        {
            return Prefs.Strings.TryGetValue(key, out string value) ? value : string.Empty;
        }

        public static bool HasKey(string key)
        {
            return Prefs.Ints.ContainsKey(key) || Prefs.Floats.ContainsKey(key) || Prefs.Strings.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Prefs.Ints[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Prefs.Floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Prefs.Strings[key] = value;
            Save();
        }
    }

    // A GET through HttpClient, so the standard http_proxy setting applies.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        volatile bool done;

        public string text { get; private set; } = string.Empty;
        public string error { get; private set; }

        public bool isDone
        {
            get { return done; }
        }

        public WWW(string url)
        {
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = await client.GetAsync(url);
                    text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                done = true;
            });
        }
    }
}
