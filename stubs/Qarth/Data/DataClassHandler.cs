// Stand-in for the Qarth framework's DataClassHandler<T>: keeps one save object in the static `data`, loads it from
// "<TypeName>.json" in Application.persistentDataPath (JSON through SaveJson/LitJson) and, once auto save is on,
// writes it back within a few seconds of a change, on pause and on quit.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Qarth
{
    public class DataClassHandler<T> where T : IDataClass, new()
    {
        static T s_Data;
        static bool s_AutoSave;

        public static T data { get { return s_Data; } }

        public static string fileName { get { return typeof(T).Name + ".json"; } }
        public static string filePath { get { return Path.Combine(Application.persistentDataPath, fileName); } }

        /// <summary>
        /// First run (no file, or a file that cannot be read): a new T and its InitWithEmptyData. Later runs: T read from
        /// the file. In both cases OnDataLoadFinish runs after (the game's GameData builds its table indexes there).
        /// </summary>
        public static void Load()
        {
            T loaded = null;
            string path = filePath;
            if (File.Exists(path))
            {
                try
                {
                    loaded = SaveJson.FromJson<T>(File.ReadAllText(path));
                    if (loaded == null) Log.w("DataClassHandler: {0} is empty", path);
                }
                catch (Exception e)
                {
                    Log.e("DataClassHandler: cannot read {0}: {1}", path, e.Message);
                    try { File.Copy(path, path + ".bad", true); } catch (Exception) { }
                    loaded = null;
                }
            }

            if (loaded == null)
            {
                s_Data = new T();
                s_Data.InitWithEmptyData();
                s_Data.SetDataDirty();
                Log.i("DataClassHandler: new {0}", typeof(T).Name);
            }
            else
            {
                s_Data = loaded;
                Log.i("DataClassHandler: loaded {0}", path);
            }
            s_Data.OnDataLoadFinish();
        }

        /// <summary>Writes the data now (to a temporary file first, then moved over the old one).</summary>
        public static void Save()
        {
            if (s_Data == null) return;
            string path = filePath;
            string json = SaveJson.ToJson(s_Data, false);
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, json);
            File.Move(tmp, path, true);
            s_Data.ClearDataDirty();
        }

        /// <summary>Writes the data if it changed since the last save (or always, with force). Returns whether it wrote.</summary>
        public static bool SaveIfDirty(bool force = false)
        {
            if (s_Data == null || (!force && !s_Data.IsDataDirty())) return false;
            try { Save(); }
            catch (Exception e) { Log.e("DataClassHandler: cannot save {0}: {1}", filePath, e.Message); return false; }
            return true;
        }

        /// <summary>From now on dirty data is written within DataAutoSaver.interval seconds, on pause and on quit.</summary>
        public static void EnableAutoSave()
        {
            if (s_AutoSave) return;
            s_AutoSave = true;
            DataAutoSaver.Add(typeof(T), force => SaveIfDirty(force));
        }
    }

    /// <summary>The runner behind EnableAutoSave: every few seconds it saves each dirty data class; on pause and on quit
    /// it saves them all (again at the end of the pause frame, so what other pause handlers set is kept too).</summary>
    public class DataAutoSaver : MonoBehaviour
    {
        public static float interval = 3f;

        static readonly Dictionary<Type, Func<bool, bool>> s_Savers = new Dictionary<Type, Func<bool, bool>>();
        static DataAutoSaver s_Runner;
        float m_Elapsed;
        bool m_SaveAfterPause;

        internal static void Add(Type type, Func<bool, bool> saver)
        {
            s_Savers[type] = saver;
            if (s_Runner == null)
            {
                var go = new GameObject("[DataAutoSaver]");
                DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<DataAutoSaver>();
            }
        }

        /// <summary>Saves every dirty data class now (every one, with force); returns how many were written.</summary>
        public static int SaveAll(bool force = false)
        {
            int n = 0;
            foreach (var saver in new List<Func<bool, bool>>(s_Savers.Values))
                if (saver(force)) n++;
            return n;
        }

        void Update()
        {
            m_Elapsed += Time.unscaledDeltaTime;
            if (m_Elapsed < interval) return;
            m_Elapsed = 0;
            SaveAll();
        }

        void LateUpdate()
        {
            if (!m_SaveAfterPause) return;
            m_SaveAfterPause = false;
            SaveAll(true);
        }

        void OnApplicationPause(bool paused)
        {
            if (!paused) return;
            SaveAll(true);
            m_SaveAfterPause = true;
        }

        void OnApplicationQuit()
        {
            SaveAll(true);
        }

        void OnDestroy()
        {
            SaveAll();
            if (s_Runner == this) s_Runner = null;
        }
    }
}
