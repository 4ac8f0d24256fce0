/*
 * Guide trigger that fires when the player can afford three successive upgrades of room 0 in the
 * current hotel. It recomputes the total on each money-refresh event between Start and Stop and
 * only ever reports true. The first ready check made outside a running guide also closes all
 * panels.
 */
using Qarth;
using System;

namespace SydaTia.Game
{
    public class RoomUpgradeTrigger : ITrigger
    {
        private Action<bool, ITrigger> m_Listener;
        private BigInteger m_UpPrice;
        private bool IsOpen;
        public bool isReady
        {
            get
            {
                // Sums the prices for the current level and the next two. At level 4 with prices
                // 100, 150 and 200 for levels 4, 5 and 6, the target is 450 coins. The sum is
                // rebuilt on each read and stored in m_UpPrice.
                RoomBaseData room = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomBaseDataById(0);
                m_UpPrice = 0;
                for (int i = 0; i < 3; i++)
                {
                    m_UpPrice += room.GetMyUpPriceByLevel(room.m_Level + i);
                }
                return DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId) >= m_UpPrice;
            }
        }

        public void Start(Action<bool, ITrigger> l)
        {
            m_Listener = l;
            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, OnEventListener);
        }
        public void Stop()
        {
            m_Listener = null;
            TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, OnEventListener);
        }

        public void SetParam(object[] param)
        {

        }

        private void OnEventListener(int key, params object[] args)
        {
            if (isReady)
            {

                if (!IsOpen && !TSingleton<UIShowControl>.S.IsGuide)
                {
                    IsOpen = true;
                    TSingleton<UIShowControl>.S.CloseAllPanel();
                }
                m_Listener?.Invoke(true, this);
            }
        }

        public static string GetLastKeyStepKey(int guideID)
        {
            return string.Format("guidekey_{0}", guideID);
        }
    }
}
