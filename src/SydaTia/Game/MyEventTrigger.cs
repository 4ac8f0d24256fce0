/*
 * Guide trigger started by an explicit guide event carrying an ID. SetParam sets the ID to wait
 * for, or -1 if none is given. When a GuideEventTrigger event arrives whose first argument equals
 * that ID, the trigger latches ready and notifies its listener. Stop clears the latch, so a
 * restarted trigger waits for a new event.
 */
using Qarth;
using System;

namespace SydaTia.Game
{
    public class MyEventTrigger : ITrigger
    {
        private Action<bool, ITrigger> m_Listener;
        private bool CanGuide;
        private int m_GuideID = -1;
        public bool isReady { get { return CanGuide; } }

        public void Start(Action<bool, ITrigger> l)
        {
            m_Listener = l;
            TSingleton<EventSystem>.S.Register(EventID.GuideEventTrigger, OnEventListener);
        }
        public void Stop()
        {
            m_Listener = null;
            CanGuide = false;
            TSingleton<EventSystem>.S.UnRegister(EventID.GuideEventTrigger, OnEventListener);
        }

        public void SetParam(object[] param)
        {
            if (param.Length == 0)
            {
                return;
            }
            m_GuideID = Helper.String2Int((string)param[0]);
        }

        private void OnEventListener(int key, params object[] args)
        {
            if (args.Length == 0)
            {
                return;
            }
            // The first argument must be a boxed int, or the cast throws. Events with other IDs
            // are ignored.
            if (m_GuideID == (int)args[0])
            {
                CanGuide = true;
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

        public static string GetLastKeyStepKey(int guideID)
        {
            // For example, guide 7 gives "guidekey_7".
            return string.Format("guidekey_{0}", guideID);
        }
    }
}
