/*
 * Guide trigger that fires when the player could raise the current hotel to its next star. On
 * every money-refresh event it evaluates CheckCanRate against the rate table and reports the
 * result to the listener. Panels are closed only the first time it is ready.
 */
using System;
using Qarth;

namespace SydaTia.Game
{
    public class HotelStarRateTrigger : ITrigger
    {
        private Action<bool, ITrigger> m_Listener;
        /// <summary>
        /// Set on the first ready check, so CloseAllPanel runs once per trigger instance while the
        /// listener still gets true on every later ready event.
        /// </summary>
        private bool IsOpen;
        public bool isReady => CheckCanRate();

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
                if (!IsOpen)
                {
                    IsOpen = true;
                    TSingleton<UIShowControl>.S.CloseAllPanel();
                }
                m_Listener?.Invoke(true, this);
            }
            else
            {
                m_Listener?.Invoke(false, this);
            }
        }

        private bool CheckCanRate()
        {
            int curStar = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar;
            // Looks up the row for hotel ID plus one and current star plus one. The requirement
            // string is "level;roomCount". For example, "3;4" with a cost of 1000 needs rooms 0 to
            // 3 unlocked at class 3 or more, plus at least 1000 coins.
            TDRate tDRate = TDRateTable.GetRateById(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + 1, curStar + 1);
            string[] requirement = tDRate.rateRequirement.Split(new[] { ';' });
            int level = int.Parse(requirement[0]);
            int roomCount = int.Parse(requirement[1]);
            BigInteger needMoney = new BigInteger(tDRate.rateCost);
            for (int i = 0; i < roomCount; i++)
            {
                if (!TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomBaseDataById(i).m_IsUnlock)
                {
                    return false;
                }
                if (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomBaseDataById(i).m_ClassID < level)
                {
                    return false;
                }
            }
            if (needMoney > DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId))
            {
                return false;
            }
            return true;
        }
    }
}
