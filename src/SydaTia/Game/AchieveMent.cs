/*
 * Tracks achievement progress in tiers and builds each achievement's progress text and current
 * coin reward. LoginAchieve creates the saved lists, one entry per achievement table row.
 * InitAchieveMentData rebuilds the table-derived lists and has to run before any text or coin is
 * computed. UpdateAchieveData adds progress and then refreshes the text and the coin.
 * SetUpdateData raises a per-achievement flag so that the next refresh moves to the following
 * tier, or marks the achievement complete at the last tier. Each change calls SetDataDirty so the
 * shared recorder picks it up.
 */
using System.Collections.Generic;
using Qarth;
using System;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// A counter plus a flag. AchieveMentData uses this type in three roles: the progress count,
    /// the current tier index with an advance flag, and a completion flag.
    /// </summary>
    public class AchieveMent : DataDirtyHandler
    {
        public int m_count;
        public bool m_target;

        public AchieveMent()
        {
            // Passes the shared PlayerInfoMgr recorder so that SetDataDirty on this entry reaches
            // the same dirty tracking as the rest of the player data.
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }
    }

    public class AchieveMentData : DataDirtyHandler
    {
        /// <summary>
        /// Progress per achievement, indexed like the table rows; only m_count is used.
        /// </summary>
        public List<AchieveMent> m_achievementDatas;

        /// <summary>
        /// Display text per achievement, in the form prefix + progress/requirement + suffix, with
        /// rich-text colour tags added on refresh.
        /// </summary>
        public List<string> m_achievementContents;

        /// <summary>
        /// Coin reward for each achievement's current tier, taken from m_achieveReardCount.
        /// </summary>
        public List<int> m_achieveCoinsDatas;

        /// <summary>
        /// Per achievement, the tier thresholds parsed from the table's ';'-separated requirement
        /// string.
        /// </summary>
        public List<List<int>> m_achieveRequestMentCount;

        /// <summary>
        /// Per achievement, the reward for each tier, parsed from the ';'-separated reward string
        /// and indexed like the thresholds.
        /// </summary>
        public List<List<int>> m_achieveReardCount;

        /// <summary>
        /// Per achievement, the description split on "{0}". Element 0 is the text before the
        /// placeholder and element 1 the text after it, so each description needs that placeholder.
        /// </summary>
        public List<string[]> m_achieveConBases;

        /// <summary>
        /// m_count is the current tier index into the threshold and reward lists; m_target is the
        /// advance flag set by SetUpdateData.
        /// </summary>
        public List<AchieveMent> m_achieveTargetIndex;

        /// <summary>
        /// Only m_target is used: it becomes true once the last tier has been passed.
        /// </summary>
        public List<AchieveMent> m_achieveTargetActive;

        public AchieveMentData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public void UpdateAchieveData(int index, int count)
        {
            if (m_achievementDatas.Count > index)
            {
                // The count is added, not assigned, so calling this with 0 refreshes text and coin
                // without changing progress.
                m_achievementDatas[index].m_count = m_achievementDatas[index].m_count + count;
                // Content runs before coin because it may advance the tier index, and the coin
                // lookup must read the new tier.
                UpdateAchieveContent(index);
                UpdateAchieveCoin(index);
            }
            // The event and the dirty mark are sent even when the index is out of range.
            TSingleton<EventSystem>.S.Send(EventID.OnAchievementRefresh);
            SetDataDirty();
        }

        /// <summary>
        /// While the advance flag is clear, rebuilds the text only if progress is still at or below
        /// the current threshold. Past it, the last text is kept until the flag is set. Example:
        /// thresholds [10,50,100], tier 0, progress 12: the text is left alone. After
        /// SetUpdateData, the tier becomes 1 and the text reads 12/50.
        /// </summary>
        public void UpdateAchieveContent(int index)
        {
            if (m_achievementContents.Count > index)
            {
                if (!m_achieveTargetIndex[index].m_target)
                {
                    if (m_achievementDatas[index].m_count <= m_achieveRequestMentCount[index][m_achieveTargetIndex[index].m_count])
                        m_achievementContents[index] =
                            m_achieveConBases[index][0] + "<color=#FF7D63>" + m_achievementDatas[index].m_count + "</color>/" +
                            m_achieveRequestMentCount[index][m_achieveTargetIndex[index].m_count] +
                            m_achieveConBases[index][1];
                }
                else
                {
                    // A next tier exists. Move to it and clear the flag so that the next advance
                    // needs another SetUpdateData.
                    if (m_achieveTargetIndex[index].m_count + 1 < m_achieveRequestMentCount[index].Count)
                    {
                        m_achieveTargetIndex[index].m_count = m_achieveTargetIndex[index].m_count + 1;
                        m_achieveTargetIndex[index].m_target = false;
                        m_achievementContents[index] =
                            m_achieveConBases[index][0] + "<color=#70DA5E>" + m_achievementDatas[index].m_count + "</color>/" +
                            m_achieveRequestMentCount[index][m_achieveTargetIndex[index].m_count] +
                            m_achieveConBases[index][1];
                    }
                    else//完成最后一个
                    {
                        // At the last tier the index is pinned to the final threshold and the
                        // completion flag is set. The text keeps showing progress against that
                        // final threshold.
                        m_achieveTargetActive[index].m_target = true;//成就已完成
                        m_achieveTargetIndex[index].m_count = m_achieveRequestMentCount[index].Count-1;
                        m_achieveTargetIndex[index].m_target = false;
                        m_achievementContents[index] =
                            m_achieveConBases[index][0] + "<color=#70DA5E>" + m_achievementDatas[index].m_count + "</color>/" +
                            m_achieveRequestMentCount[index][m_achieveTargetIndex[index].m_count] +
                            m_achieveConBases[index][1];
                    }
                }
            }
            SetDataDirty();
        }
        public void UpdateAchieveCoin(int index)
        {
            if (m_achievementDatas.Count > index)
            {
                // Looks up the reward at the current tier index. With rewards [5,20,80] and tier
                // 1, the coin becomes 20.
                m_achieveCoinsDatas[index] = m_achieveReardCount[index][m_achieveTargetIndex[index].m_count];
            }
            SetDataDirty();
        }

        /// <summary>
        /// Raises the advance flag and then runs a zero-count update. In one call this moves to the
        /// next tier (or completes the achievement), rebuilds the text and coin, and sends the
        /// refresh event.
        /// </summary>
        public void SetUpdateData(int index)
        {

            m_achieveTargetIndex[index].m_target = true;
            UpdateAchieveData(index, 0);
        }
        
        //酒店数据载入时重新载入已载入没有的数据
        public void DataReLoad()
        {
            // Adds the completion list to saved data that has none, sized to the current table.
            if (m_achieveTargetActive == null)
            {
                m_achieveTargetActive = new List<AchieveMent>();
                for (int i = 0; i < TDAchievementTable.dataList.Count; i++)
                {
                    AchieveMent data = new AchieveMent();
                    data.m_count = 0;
                    data.m_target = false;
                    m_achieveTargetActive.Add(data);
                }
            }
            // The table-derived lists are rebuilt on every load so that they follow the current
            // table contents.
            InitAchieveMentData();
            //检测数据是否大于新数据库的数据，进行同步
            for (int i = 0; i < TDAchievementTable.dataList.Count; i++)
            {
                // A zero-count update for every row rebuilds text and coin against the freshly
                // parsed thresholds and rewards.
                UpdateAchieveData(i, 0);
            }
        }

        /// <summary>
        /// Creates each saved list that is still null, with one entry per table row, and leaves
        /// existing lists as they are.
        /// </summary>
        public void LoginAchieve()
        {
            if (m_achievementDatas == null)
            {
                m_achievementDatas = new List<AchieveMent>();
                for (int i = 0; i < TDAchievementTable.dataList.Count; i++)
                {
                    AchieveMent data = new AchieveMent();
                    data.m_count = 0;
                    m_achievementDatas.Add(data);
                }
            }
            // Must run before the text and coin lists are built, because both read the parsed
            // descriptions, thresholds and rewards.
            InitAchieveMentData();
            if (m_achievementContents == null)
            {
                m_achievementContents = new List<string>();
                for (int i = 0; i < TDAchievementTable.dataList.Count; i++)
                {
                    // The initial text uses the first threshold and has no colour tags.
                    string data =
                        m_achieveConBases[i][0] + m_achievementDatas[i].m_count + "/" +
                        m_achieveRequestMentCount[i][0] + "" +
                        m_achieveConBases[i][1];
                    m_achievementContents.Add(data);
                }
            }
            if (m_achieveCoinsDatas == null)
            {
                m_achieveCoinsDatas = new List<int>();
                for (int i = 0; i < TDAchievementTable.dataList.Count; i++)
                {
                    int data = m_achieveReardCount[i][0];
                    m_achieveCoinsDatas.Add(data);
                }
            }
            if (m_achieveTargetIndex == null)
            {
                m_achieveTargetIndex = new List<AchieveMent>();
                for (int i = 0; i < TDAchievementTable.dataList.Count; i++)
                {
                    AchieveMent achieveMent = new AchieveMent();
                    achieveMent.m_count = 0;
                    achieveMent.m_target = false;
                    m_achieveTargetIndex.Add(achieveMent);
                }
            }
            if (m_achieveTargetActive == null)
            {
                m_achieveTargetActive = new List<AchieveMent>();
                for (int i = 0; i < TDAchievementTable.dataList.Count; i++)
                {
                    AchieveMent data = new AchieveMent();
                    data.m_count = 0;
                    data.m_target = false;
                    m_achieveTargetActive.Add(data);
                }
            }
            SetDataDirty();
        }

        /// <summary>
        /// Replaces the three table-derived lists with fresh data for each achievement table row.
        /// </summary>
        public void InitAchieveMentData()
        {
            m_achieveConBases = new List<string[]>();
            m_achieveRequestMentCount = new List<List<int>>();
            m_achieveReardCount = new List<List<int>>();
            for (int i = 0; i < TDAchievementTable.dataList.Count; i++)
            {
                // Table rows are fetched by id i + 1, so list index 0 corresponds to row id 1.
                string tempCon = TDLanguageTable.Get(TDAchievementTable.GetData(i + 1).dsc);
                string[] tempSplit = tempCon.Split(new string[] { "{0}" }, StringSplitOptions.None);

                m_achieveConBases.Add(tempSplit);
                // For example, "10;50;100" becomes [10, 50, 100]. int.Parse throws on any segment
                // that is not a number, including an empty one.
                string[] rankSplit = TDAchievementTable.GetData(i + 1).requirement.Split(';');
                List<int> ranks = new List<int>();
                for (int j = 0; j < rankSplit.Length; j++)
                {
                    ranks.Add(int.Parse(rankSplit[j]));
                }
                m_achieveRequestMentCount.Add(ranks);

                string[] rewardSplit = TDAchievementTable.GetData(i + 1).reward.Split(';');
                List<int> rewards = new List<int>();
                for (int j = 0; j < rewardSplit.Length; j++)
                {
                    rewards.Add(int.Parse(rewardSplit[j]));
                }
                m_achieveReardCount.Add(rewards);
            }
        }
    }
}
