// Stand-in engine (not Unity): PlayerPrefs (ints and strings in a JSON file PlayerPrefs.json in
// persistentDataPath) and Resources.Load (tables read from Resources/<path>.json beside the build
// output; sprites, audio clips and prefabs are blank placeholders made on request).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store;
        private static string loadedFrom;

        /// <summary>The values of the current persistentDataPath (reloaded when the path changes).</summary>
        private static Store Data
        {
            get
            {
                string folder = Application.RawDataPath;
                if (store == null || loadedFrom != folder)
                {
                    string file = Path.Combine(folder, "PlayerPrefs.json");
                    store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
                    loadedFrom = folder;
                }
                return store;
            }
        }

        internal static void ClearCache()
        {
            store = null;
            loadedFrom = null;
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.Ints.TryGetValue(key, out int v) ? v : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Data.Strings.TryGetValue(key, out string v) ? v : defaultValue;

        /// <summary>
        /// Every set writes the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save or the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Remove(key);
            Data.Ints[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Data.Strings[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            Remove(key);
            Save();
        }

        public static void Save()
        {
            Store data = Data;
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"), JsonSerializer.Serialize(data));
        }

        private static void Remove(string key)
        {
            Store data = Data;
            data.Ints.Remove(key);
            data.Strings.Remove(key);
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<(Type, string), Object> cache = new Dictionary<(Type, string), Object>();
        private static readonly Dictionary<string, Type> projectTypes = new Dictionary<string, Type>();

        /// <summary>TextAsset from Resources/&lt;path&gt;.json (null when missing); Sprite and AudioClip
        /// placeholders; GameObject: a prefab named after the path's last part holding component X
        /// when the game has a MonoBehaviour class named X. Same path, same object.</summary>
        public static T Load<T>(string path) where T : Object
        {
            Type type = typeof(T);
            if (cache.TryGetValue((type, path), out Object cached) && cached) return (T)cached;
            string last = path.Substring(path.LastIndexOf('/') + 1);
            Object made = null;
            if (type == typeof(TextAsset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (File.Exists(file)) made = new TextAsset(File.ReadAllText(file)) { name = last };
            }
            else if (type == typeof(Sprite)) made = Sprite.Placeholder(last);
            else if (type == typeof(AudioClip)) made = new AudioClip(last);
            else if (type == typeof(GameObject))
            {
                // Any GameObject path gives a prefab, even when no class matches the name, unlike
                // Unity, which returns null when nothing exists at the path.
                var prefab = new GameObject(last, true, false);
                Type component = ProjectType(last);
                if (component != null) prefab.AddComponent(component);
                made = prefab;
            }
            if (made != null) cache[(type, path)] = made;
            return (T)made;
        }

        /// <summary>The game's (not this assembly's) MonoBehaviour class of that name, or null.</summary>
        internal static Type ProjectType(string className)
        {
            if (projectTypes.TryGetValue(className, out Type found)) return found;
            Assembly stubs = typeof(Object).Assembly;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly == stubs || assembly.IsDynamic) continue;
                foreach (Type t in assembly.GetTypes())
                {
                    if (t.Name == className && !t.IsAbstract && !t.ContainsGenericParameters
                        && typeof(MonoBehaviour).IsAssignableFrom(t))
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null) break;
            }
            projectTypes[className] = found;
            return found;
        }

        internal static void ClearCache()
        {
            foreach (Object o in cache.Values) o.destroyed = true;
            cache.Clear();
            projectTypes.Clear();
        }
    }
}
