// Stand-in for the Qarth framework's UIDataTable, PanelData and PageData: which prefab (and panel class) each panel id opens.
using System;
using System.Collections.Generic;

namespace Qarth
{
    /// <summary>A panel id: the enum type it belongs to (UIID, EngineUI, SDKUI, ...) and its value.</summary>
    public struct PanelKey : IEquatable<PanelKey>
    {
        public readonly Type enumType;
        public readonly int value;

        public PanelKey(Type enumType, int value) { this.enumType = enumType; this.value = value; }

        public static PanelKey Of<T>(T uiID) where T : IConvertible
        {
            return new PanelKey(uiID.GetType(), uiID.ToInt32(null));
        }

        public bool Equals(PanelKey other) { return enumType == other.enumType && value == other.value; }
        public override bool Equals(object obj) { return obj is PanelKey k && Equals(k); }
        public override int GetHashCode() { return (enumType == null ? 0 : enumType.GetHashCode()) * 397 ^ value; }

        public override string ToString()
        {
            if (enumType != null && enumType.IsEnum) return enumType.Name + "." + Enum.GetName(enumType, value);
            return (enumType == null ? "?" : enumType.Name) + "." + value;
        }
    }

    public class PanelData
    {
        /// <summary>Format of a panel's prefab path, {0} taking the registered path (UIDataModule sets it).</summary>
        public static string PREFIX_PATH = "Resources/UI/Panels/{0}";

        public PanelKey key;
        public Type panelClassType;
        public string prefabPath;
        public bool isABMode;
        public bool keepOneInstance;
        public int cacheCount;

        /// <summary>The prefab's last path part: the name of the panel object and of its class when none was registered.</summary>
        public string panelName
        {
            get { return prefabPath.Substring(prefabPath.LastIndexOf('/') + 1); }
        }

        public string fullPath { get { return string.Format(PREFIX_PATH, prefabPath); } }

        /// <summary>The path Resources.Load takes: the full path after its "Resources/" folder.</summary>
        public string resourcesPath
        {
            get
            {
                string path = fullPath.Replace('\\', '/');
                int i = path.LastIndexOf("Resources/", StringComparison.Ordinal);
                if (i >= 0) path = path.Substring(i + "Resources/".Length);
                return path.TrimStart('/');
            }
        }
    }

    public class PageData
    {
        public static string PREFIX_PATH = "Resources/UI/Pages/{0}";
    }

    public static class UIDataTable
    {
        static bool s_ABMode;
        static readonly Dictionary<PanelKey, PanelData> s_Data = new Dictionary<PanelKey, PanelData>();

        /// <summary>Loading mode of the registrations that follow (kept on each PanelData; everything loads from Resources here).</summary>
        public static void SetABMode(bool abMode) { s_ABMode = abMode; }

        /// <summary>Registers a panel id: its class (null: the class named like the prefab) and prefab path. A second
        /// registration of one id replaces the first.</summary>
        public static void AddPanelData<T>(T uiID, Type panelType, string prefabPath, bool keepOneInstance = true, int cacheCount = 0)
            where T : IConvertible
        {
            var key = PanelKey.Of(uiID);
            if (s_Data.ContainsKey(key)) Log.w("UIDataTable: {0} registered again as {1}", key, prefabPath);
            s_Data[key] = new PanelData
            {
                key = key,
                panelClassType = panelType,
                prefabPath = prefabPath,
                isABMode = s_ABMode,
                keepOneInstance = keepOneInstance,
                cacheCount = cacheCount,
            };
        }

        public static PanelData Get<T>(T uiID) where T : IConvertible { return Get(PanelKey.Of(uiID)); }

        public static PanelData Get(PanelKey key)
        {
            PanelData data;
            return s_Data.TryGetValue(key, out data) ? data : null;
        }
    }
}
