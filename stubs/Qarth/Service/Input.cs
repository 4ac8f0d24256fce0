// Stand-in for the Qarth framework's key input helpers: Run (a no-argument callback), IInputter and KeyboardInputter
// (callbacks per key: down, held, up, polled from UnityEngine.Input in LateUpdate) and KeyCodeTracker (the back key:
// Escape runs the default listener).
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
    public delegate void Run();

    public interface IInputter
    {
        void LateUpdate();
        void RegisterKeyCodeMonitor(KeyCode code, Run begin, Run end, Run press = null);
    }

    /// <summary>
    /// Per key three callbacks, read from the engine's key states: begin (Input.GetKeyDown), press (Input.GetKey, every
    /// poll while the key is down), end (Input.GetKeyUp). The game puts its debug actions in `end`, so they run on the
    /// frame after a `key` press of the host.
    /// </summary>
    public class KeyboardInputter : IInputter
    {
        class Monitor
        {
            public KeyCode code;
            public Run begin, end, press;
        }

        readonly List<Monitor> m_Monitors = new List<Monitor>();

        public void RegisterKeyCodeMonitor(KeyCode code, Run begin, Run end, Run press = null)
        {
            m_Monitors.Add(new Monitor { code = code, begin = begin, end = end, press = press });
        }

        public void LateUpdate()
        {
            foreach (var m in m_Monitors.ToArray())
            {
                if (Input.GetKeyDown(m.code)) m.begin?.Invoke();
                if (Input.GetKey(m.code)) m.press?.Invoke();
                if (Input.GetKeyUp(m.code)) m.end?.Invoke();
            }
        }
    }

    /// <summary>Watches the back key (Escape): when it goes down the default listener runs.</summary>
    public class KeyCodeTracker
    {
        Run m_DefaultProcessListener;

        public void SetDefaultProcessListener(Run listener) { m_DefaultProcessListener = listener; }

        public void LateUpdate()
        {
            if (Input.GetKeyDown(KeyCode.Escape)) m_DefaultProcessListener?.Invoke();
        }
    }
}
