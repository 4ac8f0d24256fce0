// Stand-in for the Qarth framework's ResLoader and ResHolder: named loaders that load assets by name from the game's
// Resources (a prefab description file of that name wherever it lies, else a made-up prefab) and sprites by sheet and
// name as blank placeholders carrying the name.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Qarth
{
    public class ResLoader
    {
        static Dictionary<string, List<string>> s_PrefabIndex;

        readonly string m_Name;
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        ResLoader(string name) { m_Name = name ?? ""; }

        public static ResLoader Allocate(string name = null) { return new ResLoader(name); }

        /// <summary>Loads an asset by name ("Folder/Name" or a bare name) at once.</summary>
        public Object LoadSync(string assetName)
        {
            Object asset;
            if (m_Loaded.TryGetValue(assetName, out asset) && asset != null) return asset;
            asset = Resources.Load<Object>(ResolvePath(assetName));
            if (asset == null) Log.e("ResLoader[{0}]: nothing loads as {1}", m_Name, assetName);
            else m_Loaded[assetName] = asset;
            return asset;
        }

        /// <summary>Loads every queued asset: nothing here queues one, each asset loads when it is asked for.</summary>
        public void LoadSync()
        {
            Log.i("ResLoader[{0}]: no queued assets", m_Name);
        }

        /// <summary>The blank placeholder sprite of that sheet and name (one object per pair), named after the sprite.</summary>
        public static Sprite LoadSpriteByName(string sheetName, string spriteName)
        {
            if (string.IsNullOrEmpty(spriteName)) return null;
            string path = string.IsNullOrEmpty(sheetName) ? spriteName : sheetName + "/" + spriteName;
            return Resources.Load<Sprite>(path);
        }

        /// <summary>A bare name is looked for among the shipped prefab descriptions (preferring one in a folder named
        /// like this loader); else it is loaded as it is.</summary>
        string ResolvePath(string assetName)
        {
            if (assetName.Contains("/")) return assetName;
            if (s_PrefabIndex == null) BuildIndex();
            List<string> paths;
            if (!s_PrefabIndex.TryGetValue(assetName, out paths)) return assetName;
            foreach (var p in paths)
                if (p.Contains("/" + m_Name + "/") || p.StartsWith(m_Name + "/")) return p;
            return paths[0];
        }

        static void BuildIndex()
        {
            s_PrefabIndex = new Dictionary<string, List<string>>();
            string root = Resources.RootPath;
            if (!Directory.Exists(root)) return;
            foreach (var file in Directory.GetFiles(root, "*.prefab", SearchOption.AllDirectories))
            {
                string rel = Path.GetRelativePath(root, file).Replace('\\', '/');
                rel = rel.Substring(0, rel.Length - ".prefab".Length);
                string key = Path.GetFileName(rel);
                List<string> list;
                if (!s_PrefabIndex.TryGetValue(key, out list)) s_PrefabIndex[key] = list = new List<string>();
                list.Add(rel);
            }
        }
    }

    /// <summary>The loader of the resources held for the whole game.</summary>
    public class ResHolder : TSingleton<ResHolder>
    {
        ResLoader m_Loader;

        public ResLoader loader
        {
            get
            {
                if (m_Loader == null) m_Loader = ResLoader.Allocate("ResHolder");
                return m_Loader;
            }
        }
    }
}
