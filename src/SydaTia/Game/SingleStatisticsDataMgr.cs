/*
 * Counts player actions during a session and reports each new count to analytics. Each Add method
 * increments its counter and immediately sends the running total as a custom event, so the first
 * click sends "1" and the second sends "2". Init resets the three pig counters and creates empty
 * dictionaries, while the two random-task counters keep their values. SendNewDataAnlysis inserts
 * or updates one key in a given dictionary.
 */
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class SingleStatisticsDataMgr : TMonoSingleton<SingleStatisticsDataMgr>
    {
        /// <summary>
        /// NonSerialized keeps Unity from serializing these counters, whereas the random-task
        /// counters below are ordinary serialized fields.
        /// </summary>
        [NonSerialized]
        public int FlyPig_ClickCount = 0;
        [NonSerialized]
        public int FlyPig_WatchAdCount = 0;
        [NonSerialized]
        public int FlyPig_CostCoinsCount = 0;

        public int RandomChange_FinishCount = 0;
        public int RandomChange_DoubleRewardCount = 0;


        /// <summary>
        /// These stay null until Init runs.
        /// </summary>
        public Dictionary<string, string> Stage_unlockDic = null;
        public Dictionary<string, string> Stage_updateDic = null;
        public Dictionary<string, string> Reward_abtainedDiic = null;
        public Dictionary<string, string> Small_gameDic = null;
        public Dictionary<string, string> Page_viewDic = null;
        public Dictionary<string, string> Juiceman_appearDic = null;
        public Dictionary<string, string> Juiceman_closeDic = null;
        public Dictionary<string, string> Pig_handleDic = null;

        public void Init()
        {
            FlyPig_ClickCount = 0;
            FlyPig_WatchAdCount = 0;
            FlyPig_CostCoinsCount = 0;


            Stage_unlockDic = new Dictionary<string, string>();
            Stage_updateDic = new Dictionary<string, string>();
            Reward_abtainedDiic = new Dictionary<string, string>();
            Small_gameDic = new Dictionary<string, string>();
            Page_viewDic = new Dictionary<string, string>();
            Juiceman_appearDic = new Dictionary<string, string>();
            Juiceman_closeDic = new Dictionary<string, string>();
            Pig_handleDic = new Dictionary<string, string>();


        }

        public void AddFlyPig_ClickCount()
        {
            FlyPig_ClickCount++;
            // The event value is the total so far, not the increment.
            DataAnalysisMgr.S.CustomEvent("PigClickCount_SingleGame", FlyPig_ClickCount.ToString());
        }
        public void AddFlyPig_WatchAdCount()
        {
            FlyPig_WatchAdCount++;
            DataAnalysisMgr.S.CustomEvent("PigOpenCountFree_SingleGame", FlyPig_WatchAdCount.ToString());
        }
        public void AddFlyPig_CostCoinsCount()
        {
            FlyPig_CostCoinsCount++;
            DataAnalysisMgr.S.CustomEvent("PigOpenCountPay_SingleGame", FlyPig_CostCoinsCount.ToString());
        }

        public void AddRandomChange_FinishCount()
        {
            RandomChange_FinishCount ++;
            DataAnalysisMgr.S.CustomEvent("RandomTaskCompleteCount_SingleGame", RandomChange_FinishCount.ToString());
        }
        public void AddRandomChange_DoubleRewardCount()
        {
            RandomChange_DoubleRewardCount ++;
            DataAnalysisMgr.S.CustomEvent("RandomTaskDoubleCount_SingleGame", RandomChange_DoubleRewardCount.ToString());
        }

        public void SendNewDataAnlysis(string eventid ,Dictionary<string, string> dic,string key,string value)
        {
            if(dic==null)
            {
                dic = new Dictionary<string, string>();
            }

            // Overwrites an existing key, so each key holds only its latest value.
            if(dic.ContainsKey(key))
            {
                dic[key] = value;
            }
            else
            {
                dic.Add(key,value);
            }
        }
    }
}
