/*
 * Guide trigger that fires when coins in the main currency cover a price given as a guide
 * parameter. It rechecks on each money-refresh event between Start and Stop. It reports only when
 * ready and never reports false.
 */
using Qarth;
using System;
using UnityEngine;

namespace SydaTia.Game
{
    public class MoneyEnoughTrigger : ITrigger
    {
        private Action<bool, ITrigger> m_Listener;
        private BigInteger m_UpPrice;
        public bool isReady
        {
            get
            {
                // Without a price parameter the value stays null, so the trigger is never ready.
                if (m_UpPrice == null)
                {
                    return false;
                }
                // Readiness is held back while UIShowControl reports a guide in progress.
                if (TSingleton<UIShowControl>.S.IsGuide)
                {
                    return false;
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
            if (param.Length == 0)
            {
                return;
            }
            // The price arrives as a decimal string, e.g. "2500".
            m_UpPrice = new BigInteger((string)param[0]);
        }

        private void OnEventListener(int key, params object[] args)
        {
            if (isReady)
            {
                m_Listener?.Invoke(true, this);
            }
        }
    }
}
