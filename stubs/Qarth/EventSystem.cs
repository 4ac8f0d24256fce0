// Stand-in for the Qarth framework's EventSystem: handlers registered per enum key, sent with arguments.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
    public delegate void OnEvent(int key, params object[] param);

    public enum EngineEventID
    {
        OnApplicationPauseChange = 1,
        OnApplicationFocusChange,
        OnApplicationQuit,
    }

    public class EventSystem : TSingleton<EventSystem>
    {
        readonly Dictionary<Tuple<Type, int>, List<OnEvent>> m_Handlers = new Dictionary<Tuple<Type, int>, List<OnEvent>>();

        static Tuple<Type, int> KeyOf<T>(T key) where T : IConvertible { return Tuple.Create(key.GetType(), key.ToInt32(null)); }

        public bool Register<T>(T key, OnEvent fun) where T : IConvertible
        {
            if (fun == null) return false;
            var k = KeyOf(key);
            if (!m_Handlers.TryGetValue(k, out var list)) m_Handlers[k] = list = new List<OnEvent>();
            if (list.Contains(fun)) return false;
            list.Add(fun);
            return true;
        }

        public void UnRegister<T>(T key, OnEvent fun) where T : IConvertible
        {
            if (m_Handlers.TryGetValue(KeyOf(key), out var list)) list.Remove(fun);
        }

        public void UnRegister<T>(T key) where T : IConvertible { m_Handlers.Remove(KeyOf(key)); }

        public bool Send<T>(T key, params object[] param) where T : IConvertible
        {
            if (!m_Handlers.TryGetValue(KeyOf(key), out var list) || list.Count == 0) return false;
            int k = key.ToInt32(null);
            foreach (var fun in list.ToArray())
            {
                try { fun(k, param); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return true;
        }
    }
}
