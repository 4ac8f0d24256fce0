/*
 * Guide trigger whose readiness reflects whether room 0 of the current hotel is still locked: it
 * is ready exactly while that room has not been unlocked. Start and Stop only store and clear the
 * listener, and parameters are ignored.
 */
using Qarth;
using System;

namespace SydaTia.Game
{
    public class UnlockFirstRoomTrigger : ITrigger
    {
        private Action<bool, ITrigger> m_Listener;
        private bool CanGuide;

        public bool isReady { get { return !TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomBaseDataById(0).m_IsUnlock; } }

        public void Start(Action<bool, ITrigger> l)
        {
            m_Listener = l;
        }
        public void Stop()
        {
            m_Listener = null;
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
