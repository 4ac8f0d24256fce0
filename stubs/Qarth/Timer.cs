// Stand-in for the Qarth framework's Timer: callbacks after a delay on the scaled or the real clock, repeated
// `repeat` times (1 by default, -1 or 0 for ever); the callback gets the count of times it has fired.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
    public class Timer : TMonoSingleton<Timer>
    {
        class Item
        {
            public int id; public Action<int> callback; public float interval; public int repeat;
            public int count; public float next; public bool scaled;
        }

        readonly List<Item> m_Items = new List<Item>();
        int m_NextID = 1;

        public int Post2Scale(Action<int> callback, float delay, int repeat = 1) { return Post(callback, delay, repeat, true); }
        public int Post2Really(Action<int> callback, float delay, int repeat = 1) { return Post(callback, delay, repeat, false); }

        int Post(Action<int> callback, float delay, int repeat, bool scaled)
        {
            var item = new Item { id = m_NextID++, callback = callback, interval = delay, repeat = repeat, scaled = scaled };
            item.next = Now(scaled) + delay;
            m_Items.Add(item);
            return item.id;
        }

        static float Now(bool scaled) { return scaled ? Time.time : Time.realtimeSinceStartup; }

        public bool Cancel(int id) { return m_Items.RemoveAll(i => i.id == id) > 0; }

        void Update()
        {
            foreach (var item in m_Items.ToArray())
            {
                if (!m_Items.Contains(item) || Now(item.scaled) < item.next) continue;
                item.count++;
                item.next += item.interval;
                if (item.repeat > 0 && item.count >= item.repeat) m_Items.Remove(item);
                try { item.callback?.Invoke(item.count); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
