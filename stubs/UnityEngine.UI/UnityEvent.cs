// Stand-in for Unity's UnityEngine.Events UnityAction and UnityEvent: runtime listener lists, no inspector-set calls.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { if (call != null) m_Listeners.Add(call); }

        public void RemoveListener(UnityAction call) { m_Listeners.Remove(call); }

        public void RemoveAllListeners() { m_Listeners.Clear(); }

        // Calls every listener in the order added; a listener added or removed meanwhile counts from the next Invoke.
        public void Invoke()
        {
            foreach (UnityAction call in m_Listeners.ToArray())
                call();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { if (call != null) m_Listeners.Add(call); }

        public void RemoveAllListeners() { m_Listeners.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_Listeners.ToArray())
                call(arg0);
        }
    }
}
