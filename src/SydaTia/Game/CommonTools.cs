/*
 * Shows ads and blends colours. ADShowControl, a singleton, shows interstitials through AdsMgr and
 * AdDisplayer. For rewarded ads it pauses background music and keeps the caller's callbacks in two
 * events; on the result it runs one set, updates ad counters and analytics, clears both events and
 * resumes music. ColorGradientHelper picks a colour along an evenly spaced colour array by linear
 * interpolation.
 */
using Qarth;
using UnityEngine;
using System;
using SydaTia.Game;
using Object = UnityEngine.Object;
using DG.Tweening;

namespace SydaTia.Game
{
    #region 公用方法

    public class ADShowControl : TSingleton<ADShowControl>
    {
        public delegate void m_CallBack();
        public event m_CallBack m_SucessCall;
        public event m_CallBack m_DefaultCall;

        /// <summary>
        /// Does nothing when the interface named InterName is not ready; otherwise it shows the
        /// MainInter placement with no result callback.
        /// </summary>
        public void ShowInterAD(string Label = "InterFace", string InterName = "Inter0")
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface(InterName).isAdReady)
            {
                AdDisplayer.Builder().SetPlacementID("MainInter").SetOnAdShowResultCallback(null).Show(Label);
            }
        }
        /// <summary>
        /// If the reward ad is not ready, neither callback runs and the music keeps playing. A null
        /// default callback adds nothing to the event.
        /// </summary>
        public void ShowIncentiveAD(m_CallBack successCallBack, string label = "Reward", m_CallBack defaultCallBack = null, string RewardName = "Reward0")
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface(RewardName).isAdReady)
            {
                TMonoSingleton<AudioMgr>.S.Pause(TSingleton<GlobalVariableControl>.S.m_BGID);
                m_SucessCall += successCallBack;
                m_DefaultCall += defaultCallBack;
                AdDisplayer.Builder().SetPlacementID("MainBonus")
                    .SetOnAdShowResultCallback(OnShowBonusCallBack).Show(label);
            }
        }

        /// <summary>
        /// Success needs both a shown ad and a granted reward. Callbacks added by several calls
        /// before one result all fire together. Both events are then emptied, and music resumes on
        /// every outcome.
        /// </summary>
        private void OnShowBonusCallBack(bool isShowSuccess, bool isRewardSuccess, bool IsClick, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                if(m_SucessCall != null)
                {
                    m_SucessCall();
                }

                DataClassHandler<GameData>.data.AddTotalADTime();
                TSingleton<GlobalVariableControl>.S.SingleAdTimes++;
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("LifeTimeAdCount", DataClassHandler<GameData>.data.m_TotalADTime.ToString());
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("SingleTimeAdCount", TSingleton<GlobalVariableControl>.S.SingleAdTimes.ToString());
                DataClassHandler<GameData>.data.UseADTimes();
                m_SucessCall = null;
                m_DefaultCall = null;
            }
            else
            {
                if (m_DefaultCall != null)
                {
                    m_DefaultCall();
                }
                m_DefaultCall = null;
                m_SucessCall = null;
            }
            TMonoSingleton<AudioMgr>.S.Resume(TSingleton<GlobalVariableControl>.S.m_BGID);
        }

        /// <summary>
        /// Returns false once the GameData ad allowance is used up; otherwise returns whether the
        /// Reward0 interface is ready.
        /// </summary>
        public bool IsADRewardReady()
        {
            if (DataClassHandler<GameData>.data.m_ADTimeLeft <= 0)
            {
                return false;
            }
            return TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady;
        }

        public bool IsADInterReady()
        {
            return TSingleton<AdsMgr>.S.GetAdInterface("Inter0").isAdReady;
        }
    }

    public class ColorGradientHelper
    {
        /// <summary>
        /// Colours sit at even steps of 1/(n-1). With 3 colours and precent 0.75, perRange is 0.5,
        /// the lower index is 1 and the part is 0.5, so the result is halfway between colors[1] and
        /// colors[2]. Values of 1 or more return the last colour, one colour yields itself for any
        /// precent from 0 up, and values below 0 are not clamped.
        /// </summary>
        public static Color CalcualteColor(Color[] colors, float precent)
        {
            if (precent >= 1f)
            {
                return colors[colors.Length - 1];
            }

            float perRange = 1.0f / (colors.Length - 1);
            int lowerIndex = (int)(precent / perRange);
            if (lowerIndex >= colors.Length - 1)
            {
                return colors[colors.Length - 1];
            }

            float lowerPrecent = perRange * lowerIndex;
            float max = 1f / (colors.Length - 1);
            float precentOfpart = (precent - lowerPrecent) / max;
            Color lowerColor = colors[lowerIndex];
            Color HigherColor = colors[lowerIndex + 1];
            float minpercent = 1.0f - precentOfpart;
            var R = lowerColor.r * minpercent + HigherColor.r * precentOfpart;
            var G = lowerColor.g * minpercent + HigherColor.g * precentOfpart;
            var B = lowerColor.b * minpercent + HigherColor.b * precentOfpart;
            var A = lowerColor.a * minpercent + HigherColor.a * precentOfpart;
            return new Color(R, G, B, A);
        }
    }
    #endregion

    public class CustomShaderFinder : MonoBehaviour
    {
    }
}
