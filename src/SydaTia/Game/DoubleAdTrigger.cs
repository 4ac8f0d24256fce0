/*
 * Guide trigger that becomes ready once the current hotel has at least three unlocked rooms.
 * Between Start and Stop it listens for room-unlock events. On each one it closes all open panels
 * and reports true, or it reports false while fewer than three rooms are unlocked.
 */
using Qarth;
using System;

namespace SydaTia.Game
{
    public class DoubleAdTrigger : ITrigger
    {
        private Action<bool, ITrigger> m_Listener;

        public bool isReady { get { return TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_TotalUnlockRoom >= 3; } }

        public void Start(Action<bool, ITrigger> l)
        {
            m_Listener = l;
            TSingleton<EventSystem>.S.Register(EventID.OnRoomUnlock, OnEventListener);
        }
        public void Stop()
        {
            m_Listener = null;
            TSingleton<EventSystem>.S.UnRegister(EventID.OnRoomUnlock, OnEventListener);
        }

        public void SetParam(object[] param)
        {

        }

        private void OnEventListener(int key, params object[] args)
        {
            if (isReady)
            {
                TSingleton<UIShowControl>.S.CloseAllPanel();
                m_Listener?.Invoke(true, this);
            }
            else
            {
                m_Listener?.Invoke(false, this);
            }

        }
    }
}
