// Stand-in for Unity's Resources: reads the game's Resources folder (copied beside the program).
// A prefab is built from its plain description file "<path>.prefab" when one ships, else made up: a GameObject named
// after the path's last part holding the MonoBehaviour of that class name if one exists. Missing art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly string[] s_ArtFolders = { "Textures", "Texture", "Sprites", "Sprite", "Images", "Atlas" };
        static readonly string[] s_TextExtensions = { "", ".txt", ".json", ".bytes", ".csv", ".xml" };

        public static string RootPath { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>
        /// Unity gives null when no asset lies at the path. Here a missing prefab asked for as
        /// Object or GameObject, or missing art, still yields an object, so a caller's null check
        /// does not reveal a missing resource.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            if (s_Cache.TryGetValue(key, out var cached) && cached != null) return cached;
            var asset = LoadNew(path, type);
            s_Cache[key] = asset;
            return asset;
        }

        static Object LoadNew(string path, Type type)
        {
            string last = path.Substring(path.LastIndexOf('/') + 1);
            string file = Path.Combine(RootPath, path);
            if (typeof(TextAsset).IsAssignableFrom(type))
            {
                foreach (var ext in s_TextExtensions)
                    if (File.Exists(file + ext)) return new TextAsset { name = last, m_Bytes = File.ReadAllBytes(file + ext) };
                return null;
            }
            bool isArt = type == typeof(Object) && !File.Exists(file + ".prefab") && s_ArtFolders.Contains(path.Split('/')[0]);
            if (isArt) type = typeof(Texture2D);
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                // The cache key includes the type, so a prefab file is built anew for each type it
                // is loaded as. Load<GameObject> and a component Load of one path therefore give
                // separate trees, while in Unity the component sits on the same prefab object.
                var go = File.Exists(file + ".prefab") ? BuildPrefab(file + ".prefab") : MakeUpPrefab(last);
                return typeof(Component).IsAssignableFrom(type) ? (Object)go.GetComponent(type) : go;
            }
            if (type.IsAbstract) type = type == typeof(Texture) ? typeof(Texture2D) : type;
            var blank = (Object)Activator.CreateInstance(type, true);
            blank.name = last;
            return blank;
        }

        static GameObject NewAsset(string name, Transform parent)
        {
            var go = new GameObject(name, false) { m_MadeUp = true, m_IsAsset = true };
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        static GameObject MakeUpPrefab(string name)
        {
            var go = NewAsset(name, null);
            var type = FindComponentType(name);
            if (type != null && typeof(MonoBehaviour).IsAssignableFrom(type) && !type.IsAbstract) go.AddComponent(type);
            return go;
        }

        /// <summary>One object a line, indented two spaces a level: its name, then its component classes (a class may be
        /// followed by field=value words that set plain fields of that component); a name starting with '!' is an inactive
        /// object; lines starting with '#' are comments.</summary>
        static GameObject BuildPrefab(string file)
        {
            GameObject root = null;
            var stack = new List<GameObject>();
            var comps = new List<KeyValuePair<GameObject, string>>();
            var sets = new List<KeyValuePair<int, string>>();
            var made = new List<Component>();
            foreach (var raw in File.ReadAllLines(file))
            {
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
                int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
                var parts = raw.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                string name = parts[0];
                bool active = !name.StartsWith("!");
                if (!active) name = name.Substring(1);
                var parent = depth == 0 || stack.Count == 0 ? null : stack[Math.Min(depth, stack.Count) - 1].transform;
                var go = NewAsset(name, parent);
                go.m_ActiveSelf = active;
                if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                if (root == null) root = go;
                foreach (var comp in parts.Skip(1))
                    if (comp.Contains("=") && comps.Count > 0 && comps[comps.Count - 1].Key == go) sets.Add(new KeyValuePair<int, string>(comps.Count - 1, comp));
                    else comps.Add(new KeyValuePair<GameObject, string>(go, comp));
            }
            // components once the whole tree stands, so a serialized field finds the described child of its name
            foreach (var pair in comps)
            {
                var type = FindComponentType(pair.Value);
                if (type == null) Debug.LogError("Prefab " + file + ": no component class " + pair.Value);
                made.Add(type == null ? null : pair.Key.GetComponent(type));
            }
            foreach (var set in sets)
            {
                var c = made.Count > set.Key ? made[set.Key] : null;
                int eq = set.Value.IndexOf('=');
                var f = c == null ? null : c.GetType().GetField(set.Value.Substring(0, eq), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null) { Debug.LogError("Prefab " + file + ": no field " + set.Value); continue; }
                string v = set.Value.Substring(eq + 1);
                f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, v) : Convert.ChangeType(v, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
            }
            return root;
        }

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        internal static Type FindComponentType(string name)
        {
            if (s_Types.TryGetValue(name, out var t)) return t;
            var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                .Where(x => typeof(Component).IsAssignableFrom(x)).ToList();
            t = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name);
            s_Types[name] = t;
            return t;
        }
    }
}
