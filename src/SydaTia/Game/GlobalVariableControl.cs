/*
 * Session-wide shared state: the selected hotel, a second hotel record fetched with id 0, the coin
 * type ids, the bonus timer value and the CanOpenPanel flag that the camera toggles. Init must run
 * before anything reads m_CurrentHotel. ChangeHotel stores the old hotel's offline time, swaps
 * hotels, reloads the background and sends refresh events. The check methods compare saved
 * progress with table data and coin balances to report whether an upgrade is possible right now.
 */
using DG.Tweening;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class GlobalVariableControl : TSingleton<GlobalVariableControl>
    {
        public HotelData m_CurrentHotel;
        public HotelData m_DoubleHotel;
        /// <summary>
        /// Kept within 30 to 60 by AddBonusAppearTime.
        /// </summary>
        public int m_BonusAppearTime = 60;
        public int MoneyId;
        public int DiamondID;
        public string m_HotelName;
        public int SingleAdTimes;
        public int m_BGID;
        /// <summary>
        /// Cleared by CameraController during drags, zooms and scripted moves, and set again by its
        /// timers.
        /// </summary>
        public bool CanOpenPanel = true;
        public void Init(int HotelId)
        {
            m_CurrentHotel = DataClassHandler<GameData>.data.GetHotelDataByID(HotelId);
            m_DoubleHotel = DataClassHandler<GameData>.data.GetHotelDataByID(0);
            m_HotelName = TDHotelTable.GetData(m_CurrentHotel.m_ID).hotelName;
            // The money coin type of a hotel uses the hotel's id, while diamonds always use coin
            // type 10.
            MoneyId = m_CurrentHotel.m_ID;
            DiamondID = 10;
        }
        public void ChangeHotel(int HotelId)
        {
            // Stamps the leaving time on the old hotel before it is replaced.
            m_CurrentHotel.SetHotelOfflineTime();
            m_CurrentHotel = DataClassHandler<GameData>.data.GetHotelDataByID(HotelId);
            m_HotelName = TDHotelTable.GetData(m_CurrentHotel.m_ID).hotelName;
            MoneyId = m_CurrentHotel.m_ID;
            TSingleton<BackGroundController>.S.LoadBackgroundByHotelId(HotelId);
            TSingleton<EventSystem>.S.Send(EventID.OnHotelRefresh);
            TSingleton<EventSystem>.S.Send(EventID.OnMoneyRefresh);
            m_CurrentHotel.CheckHotelOfflineTime();
            // The new hotel's offline time is computed after the refresh events; above 300 the
            // offline panel opens after a 0.5 s delay.
            if(m_CurrentHotel.m_HotelOfflinetime > 300)
            {
                TMonoSingleton<Timer>.S.Post2Scale((x) =>
                {
                    TSingleton<UIShowControl>.S.OpenOfflinePanel(m_CurrentHotel.m_HotelOfflinetime);
                },0.5f);
            }
        }
        public bool CheckStarCanRate()
        {
            // Looks up the next rating: the table is keyed by hotel id + 1 and star + 1. A null
            // row means no further rating, so the method returns false.
            TDRate data = TDRateTable.GetRateById(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + 1
                ,m_CurrentHotel.m_HotelStar + 1);
            if(data ==null)
            {
                return false;
            }
            // rateRequirement holds two ';'-separated integers. With a count of 5, rooms 0 to 4
            // must all be unlocked.
            string[] requirement = data.rateRequirement.Split(';');
            int needRoomClass = int.Parse(requirement[0]);
            int needRoomCount = int.Parse(requirement[1]);
            BigInteger needCoins = new BigInteger(data.rateCost);
            for (int i=0;i<needRoomCount;i++)
            {
                if(!m_CurrentHotel.GetRoomBaseDataById(i).m_IsUnlock)
                {
                    return false;
                }
            }
            // The current hotel's money balance must cover rateCost.
            if (needCoins > DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId))
            {
                return false;
            }
            return true;
        }
        public bool CanManagerUpgrade()
        {
            // Manager types are taken from list positions. The method returns true as soon as one
            // type has a price within the diamond balance and a level below 20.
            for(int i =0;i < m_CurrentHotel.m_ManagerLevelList.Count;i++)
            {
                if (m_CurrentHotel.GetManagerUpPrice((ManagerType)i)<= DataClassHandler<GameData>.data.GetCoins(DiamondID)
                    && m_CurrentHotel.GetManagerLevel((ManagerType)i) < 20)
                {
                    return true;
                }
            }
            return false;
        }
        public bool CanAchievementUpgrade()
        {
            AchieveMentData achieveData = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetAchieveMentData();
            for (int i=0;i < TDAchievementTable.dataList.Count;i++)
            {
                // m_achieveTargetIndex[i].m_count picks the current tier of achievement i. The
                // achievement is ready when its count reaches that tier's requirement and its
                // target is not already active.
                if(achieveData.m_achievementDatas[i].m_count >= achieveData.m_achieveRequestMentCount[i][achieveData.m_achieveTargetIndex[i].m_count]
                    && !achieveData.m_achieveTargetActive[i].m_target)
                {
                    return true;
                }
            }
            return false;
        }
        public void AddBonusAppearTime(int addtime)
        {
            // Clamps to 30..60: 50 + 20 gives 60, and 40 - 15 gives 30.
            m_BonusAppearTime += addtime;
            m_BonusAppearTime = m_BonusAppearTime >= 60 ? 60 : m_BonusAppearTime;
            m_BonusAppearTime = m_BonusAppearTime <= 30 ? 30 : m_BonusAppearTime;
        }
    }
}
