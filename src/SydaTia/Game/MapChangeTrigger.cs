/*
 * Guide trigger that waits for hotel 0 to reach five stars. Between Start and Stop it checks on
 * each star-increase event. Once ready, it closes all panels and reports true. Below five stars it
 * reports nothing.
 */
using Qarth;
using System;

namespace SydaTia.Game
{
    public class MapChangeTrigger : ITrigger
    {
        private Action<bool, ITrigger> m_Listener;

        /// <summary>
        /// Reads saved data for hotel 0, not the current hotel.
        /// </summary>
        public bool isReady { get { return DataClassHandler<GameData>.data.GetHotelDataByID(0).m_HotelStar >= 5; } }

        public void Start(Action<bool, ITrigger> l)
        {
            m_Listener = l;
            TSingleton<EventSystem>.S.Register(EventID.OnHotelStarAdd, OnEventListener);
        }
        public void Stop()
        {
            m_Listener = null;
            TSingleton<EventSystem>.S.UnRegister(EventID.OnHotelStarAdd, OnEventListener);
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
        }
    }
}
