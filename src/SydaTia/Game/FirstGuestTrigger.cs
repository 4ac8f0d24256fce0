/*
 * Guide trigger tied to guest arrivals. Between Start and Stop it listens for guest-add events. It
 * closes all panels and reports true once the current hotel's guest total is above zero, and
 * reports false otherwise.
 */
using Qarth;
using System;

namespace SydaTia.Game
{
    public class FirstGuestTrigger : ITrigger
    {
        private Action<bool, ITrigger> m_Listener;

        /// <summary>
        /// The guest total is stored as a string, and int.Parse throws on text that is not a plain
        /// integer.
        /// </summary>
        public bool isReady { get { return int.Parse(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_TotalGuest) > 0; } }

        public void Start(Action<bool, ITrigger> l)
        {
            m_Listener = l;
            TSingleton<EventSystem>.S.Register(EventID.OnGuestAdd, OnEventListener);
        }
        public void Stop()
        {
            m_Listener = null;
            TSingleton<EventSystem>.S.UnRegister(EventID.OnGuestAdd, OnEventListener);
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
