// Stand-in for the Unity engine: PlayerPrefs in a file of the data folder, and Resources read from the folder beside the build.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath => Path.Combine(Engine.DataPath, "PlayerPrefs.json");

        static Store Data => store ?? (store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store());

        internal static void Reset() => store = null;

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Data.ints[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Data.strings[key] = value;
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }

    /// <summary>
    /// Reads Resources/ beside the build output: a .prefab view as a GameObject, .json/.txt as a TextAsset,
    /// an image as a Sprite or Texture named after the file. Missing gives null.
    /// </summary>
    public static class Resources
    {
        static string Folder => Path.Combine(System.AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path) => Load(path, typeof(Object));

        static Object Load(string path, System.Type type)
        {
            string name = Path.GetFileName(path);
            string file = Path.Combine(Folder, path);
            if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".prefab"))
                return Views.Build(File.ReadAllLines(file + ".prefab"), path, false)[0];
            foreach (string ext in new[] { ".json", ".txt" })
                if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ext))
                    return new TextAsset { name = name, text = File.ReadAllText(file + ext) };
            if (!File.Exists(file + ".png")) return null;
            if (type.IsAssignableFrom(typeof(Sprite))) return new Sprite { name = name };
            if (type.IsAssignableFrom(typeof(Texture2D))) return new Texture2D { name = name };
            return null;
        }
    }
}
