/*
 * Guide trigger opened by a guide event whose first argument is 1. The flag latches, so after that
 * event every later guide event reports true. Until then each event reports false. Stop clears the
 * flag and detaches the listener.
 */
using System;
using Qarth;

namespace SydaTia.Game
{
    public class StartGameTrigger : ITrigger
    {
        private Action<bool, ITrigger> m_Listener;
        public bool m_CanStart;
        public bool isReady => m_CanStart;

        public void Start(Action<bool, ITrigger> l)
        {
            m_Listener = l;
            TSingleton<EventSystem>.S.Register(EventID.GuideEventTrigger, OnEventListener);
        }
        public void Stop()
        {
            m_CanStart = false;
            m_Listener = null;
            TSingleton<EventSystem>.S.UnRegister(EventID.GuideEventTrigger, OnEventListener);
        }

        public void SetParam(object[] param)
        {
            if (param.Length == 0)
            {
                return;
            }
        }

        private void OnEventListener(int key, params object[] args)
        {
            // Checking Length first stops an argument-less event from indexing an empty array. A
            // first argument that is not an int makes the cast throw.
            if (args.Length > 0 && (int)args[0] == 1)
            {
                m_CanStart = true;
            }
            if (isReady)
            {
                m_Listener?.Invoke(true, this);
            }
            else
            {
                m_Listener?.Invoke(false, this);
            }
        }
    }
}
