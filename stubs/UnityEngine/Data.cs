// Stand-in for UnityEngine's Debug, Application, PlayerPrefs, Resources, TextAsset and JsonUtility.
// PlayerPrefs live in <persistentDataPath>/PlayerPrefs.txt, one key=value a line; persistentDataPath is
// $GAME_DATA_DIR, else data/ in the working directory; Resources are read from the Resources folder
// copied beside the build.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Both print to standard output with no stack trace, unlike Unity's console entries.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// Fixed here, whereas Unity returns the version set in the player settings.
        /// </summary>
        public static string version => "1.0.3";
        public static string persistentDataPath
        {
            get
            {
                string dir = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static void LoadLevel(string name) => Engine.LoadScene(name);
        public static void Quit()
        {
            if (Engine.quit) return;
            Engine.quit = true;
            Console.WriteLine("[quit]");
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (System.IO.File.Exists(File))
                    foreach (string line in System.IO.File.ReadAllLines(File))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
                    }
                return values;
            }
        }

        static void Write() => System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "=" + p.Value));

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Here every Set rewrites the whole file at once, whereas Unity writes PlayerPrefs to
            // disk only on Save or at application quit.
            Write();
        }

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Write();
        }
        public static void DeleteAll()
        {
            Values.Clear();
            Write();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string[] TextFiles = { ".json", ".txt", ".xml", ".csv", ".bytes" };

        // The host: a prefab that Load(path) returns.
        public static void Register(string path, Object obj) => loaded[path] = obj;

        public static Object Load(string path) => Load(path, null);
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type?.Name;
            if (loaded.TryGetValue(path, out var registered) && (type == null || type.IsInstanceOfType(registered))) return registered;
            if (loaded.TryGetValue(key, out var cached)) return cached;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                : null;
            if (file == null) return null;
            string name = Path.GetFileName(path);
            bool text = TextFiles.Contains(Path.GetExtension(file).ToLowerInvariant());
            Object asset;
            // Here any type other than TextAsset, Material, Sprite or Object gives null, whereas
            // Unity would load a matching asset of that type.
            if (type == typeof(TextAsset) || (type == null && text)) asset = new TextAsset { name = name, text = System.IO.File.ReadAllText(file) };
            else if (type == typeof(Material) || (type == null && Path.GetExtension(file) == ".mat")) asset = new Material(name);
            else if (type == null || type == typeof(Sprite) || type == typeof(Object)) asset = new Sprite(name);
            else return null;
            return loaded[key] = asset;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
    }
}
