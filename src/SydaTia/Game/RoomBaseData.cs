/*
 * Holds one hotel room's saved progress and derives its upgrade cost and earnings from the room
 * tables. A room's level falls inside a stage (m_ClassID). Each stage row gives a starting level,
 * a level count, a base cost and price, and a per-level growth, and the room steps to the next
 * stage row when its level runs past the current one. InitMyData sets defaults, CheckNewData loads
 * the table rows and recomputes prices, and AddLevel and UnlockRoom change state and recompute.
 * Stored price strings are unscaled; the GetMy... accessors apply the upgrade row's costRate
 * percentage, and every change marks the data dirty.
 */
using DG.Tweening;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class RoomBaseData : DataDirtyHandler
    {
        /// <summary>
        /// Zero-based index; it is the key into the upgrade and unlock tables and the payload of
        /// the upgrade event.
        /// </summary>
        public int m_ID;
        public int m_HotelId;
        /// <summary>
        /// One-based room number (m_ID + 1), sent in the analytics events.
        /// </summary>
        public int m_RoomID;
        /// <summary>
        /// Current stage number in TDRoomTable for this hotel; CheckUpPrice advances it as the
        /// level passes each stage's range.
        /// </summary>
        public int m_ClassID;
        public int m_Level;
        /// <summary>
        /// Unscaled cost kept as a decimal string; it holds the unlock cost while the room is
        /// locked and the stage upgrade cost once it is unlocked.
        /// </summary>
        public string m_UpPrice;
        public string m_EarnPrice;
        public bool m_IsUnlock;
        public int RoomType;
        public bool m_IsHaveCustomer;
        public bool m_isMoneyCusting;
        public bool m_isCustomerMax;
        public int m_MaxLevel;
        /// <summary>
        /// Count of 50-level steps already reported to analytics; AddLevel only sends events for
        /// steps above it.
        /// </summary>
        public int m_DataRecordLevel;
        /// <summary>
        /// Size of the last batch passed to AddPerson, not a running maximum.
        /// </summary>
        public int m_customerMax;

        private BigInteger m_UpPriceBig;
        private BigInteger m_EarnPriceBig;

        private TDRoomUpgrade m_RoomUpgrade;
        private TDRoom m_Room;


        public int m_curPersonLivingCount;

        public RoomBaseData()
        {
            // Hooks into the shared player-data recorder so that SetDataDirty calls in this class
            // are recorded.
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        #region 初始数据
        public void InitMyData(int index,int hotelId)
        {
            m_ID = index;
            // Stored one-based because the room tables are keyed by this value.
            m_HotelId = hotelId+1;
            m_RoomUpgrade = TDRoomUpgradeTable.GetData(m_ID);
            m_RoomID = m_ID + 1;
            m_Level = 1;
            RoomType = (int)RoomBackGround.Normal;
            m_UpPrice = "0";
            m_EarnPrice = "0";
            m_ClassID = 1;
            m_IsHaveCustomer = false;
            m_IsUnlock = false;
            m_curPersonLivingCount = 0;
            m_customerMax = 0;
        }
        #endregion
        #region 设置客人入住或退出

        public void AddPerson(int num)
        {
            m_curPersonLivingCount += num;
            // Overwritten on every call, so it reflects only the latest batch.
            m_customerMax = num;
            m_IsHaveCustomer = true;
        }

        public void MinusPerson(int num)
        {
            m_curPersonLivingCount -= num;
            // When the last guest leaves, the room counts as empty and stops collecting money.
            if (m_curPersonLivingCount == 0)
            {
                m_IsHaveCustomer = false;
                m_isMoneyCusting = false;
            }
            else if(m_curPersonLivingCount<0)
            {
                // Removing more guests than are present clamps the count to zero and is treated
                // the same as an empty room.
                m_isMoneyCusting = false;
                m_curPersonLivingCount = 0;
                m_IsHaveCustomer = false;
            }
        }
        #endregion
        #region 检测是否有新的数据生成
        public void CheckNewData()
        {
            m_RoomUpgrade = TDRoomUpgradeTable.GetData(m_ID);

            m_Room = TDRoomTable.GetRoomDataByID(m_HotelId, m_ClassID);
            // Without a stage row, the method returns early and leaves the prices and m_MaxLevel
            // unchanged.
            if (m_Room == null)
            {
                return;
            }

            CheckUpPrice();
            // Scans stage ids upward from 7 until one is missing, and the last present id (maxNum
            // - 1) is taken as the final stage. Example: with stages 1..9 defined the loop stops
            // at 10 and reads stage 9; if 7 is absent it reads stage 6.
            int maxNum = 7;
            while (TDRoomTable.m_TotalRoomDic[m_HotelId].ContainsKey(maxNum))
            {
                maxNum++;
            }
            TDRoom roomData = TDRoomTable.GetRoomDataByID(m_HotelId, maxNum - 1);
            // Last level of the final stage. Example: start level 61 with count 20 gives 80.
            m_MaxLevel = roomData.roomPeriodLevelStart + roomData.periodLevelCount - 1;
        }
        #endregion
        #region 等级 代价 收益信息
        public BigInteger GetMyUpPrice()
        {
            m_UpPriceBig=new BigInteger(m_UpPrice);
            // A locked room returns its unscaled unlock cost.
            if (!m_IsUnlock)
            {
                return new BigInteger(m_UpPrice);
            }
            // Percentage scaling with integer division. Example: "1000" with costRate 120 gives
            // 1200, and costRate 0 gives 0.
            m_UpPriceBig = m_UpPriceBig * m_RoomUpgrade.costRate / 100;
            return m_UpPriceBig;
        }

        public BigInteger GetMyUpPriceByLevel(int Level)
        {
            int classId = m_ClassID;
            TDRoom roomData = TDRoomTable.GetRoomDataByID(m_HotelId, classId);
            // Walks forward at most seven stages from the current one until Level falls inside a
            // stage's range. If no later stage exists it stops on the last one, so a level beyond
            // the table is priced by extending that stage's growth.
            for (int i = 0; i < 7; i++)
            {
                if (Level - roomData.roomPeriodLevelStart < roomData.periodLevelCount)
                {
                    break;
                }
                //还有下一个阶段
                if (TDRoomTable.m_TotalRoomDic[m_HotelId].ContainsKey(classId + 1))
                {
                    classId++;
                    roomData = TDRoomTable.GetRoomDataByID(m_HotelId, classId);
                }
                else
                {
                    roomData = TDRoomTable.GetRoomDataByID(m_HotelId, classId);
                    break;
                }
            }
            BigInteger ZhanShiPrice = new BigInteger(roomData.roomPeriodCostStart);
            var ZhanShiGroww = new BigInteger(roomData.roomPeriodCostGrow);

            // Example: stage starts at level 11, cost start 500, grow 20, Level 12, costRate 150
            // gives (500 + 1 × 20) × 150 / 100 = 780.
            return (ZhanShiPrice + (Level - roomData.roomPeriodLevelStart) * ZhanShiGroww) * m_RoomUpgrade.costRate / 100;

        }

        public BigInteger GetMyEarnPriceByLevel(int Level)
        {
            int classId = m_ClassID;
            TDRoom roomData = TDRoomTable.GetRoomDataByID(m_HotelId, classId);
            // Same stage walk as GetMyUpPriceByLevel. With no later stage, the loop keeps
            // rereading the same row until its seven steps run out, which gives the same result.
            for (int i = 0; i < 7; i++)
            {
                if (Level - roomData.roomPeriodLevelStart < roomData.periodLevelCount)
                {
                    break;
                }
                //还有下一个阶段
                if (TDRoomTable.m_TotalRoomDic[m_HotelId].ContainsKey(classId + 1))
                {
                    classId++;
                }
                roomData = TDRoomTable.GetRoomDataByID(m_HotelId, classId);
            }
            BigInteger ZhanShiPrice = new BigInteger(roomData.roomPeriodPriceStart);
            var ZhanShiGroww = new BigInteger(roomData.roomPeriodPriceGrow);

            // Earnings are scaled by the same costRate percentage as costs.
            return (ZhanShiPrice + (Level - roomData.roomPeriodLevelStart) * ZhanShiGroww) * m_RoomUpgrade.costRate / 100;
        }

        public BigInteger GetMyEarnPrice()
        {
            m_EarnPriceBig = new BigInteger(m_EarnPrice);
            // The costRate scaling applies whether the room is locked or not.
            m_EarnPriceBig = m_EarnPriceBig * m_RoomUpgrade.costRate / 100;
            return m_EarnPriceBig;
        }
        #endregion
        #region 外部升级等级和解锁房间
        public void AddLevel(int level=1)
        {
            m_Level += level;
            // Caps the level at the highest level that the hotel's current star rating allows.
            int canupmax = CanUpMaxLevelNow();
            if(m_Level>=canupmax)
            {
                m_Level = canupmax;
            }
            // Recomputes the prices, and this may advance m_ClassID into the next stage.
            CheckUpPrice();
            // Sends one event per 50 levels crossed since the last report. Example:
            // m_DataRecordLevel 1 and the level jumps to 170 gives rate 3, so two events are sent
            // with 100 and 150, and m_DataRecordLevel ends at 3.
            int rate = m_Level / 50 ;
            if(rate- m_DataRecordLevel>0)
            {
                for(int i=0, count=rate- m_DataRecordLevel;i<count;i++)
                {
                    DataAnalysisMgr.S.CustomEvent("RoomUpgrade", string.Format("{0};{1};{2}", m_HotelId, m_RoomID, (++m_DataRecordLevel) * 50));
                }
            }
            SetDataDirty();
        }
        public int GetNeedStarNow()
        {
            // While the level is below the last level of its stage, the current stage's
            // requirement applies. On the last level, the next stage's requirement is needed to go
            // on, falling back to the current one when there is no next stage.
            if (m_Level- m_Room.roomPeriodLevelStart < m_Room.periodLevelCount - 1)
            {
                return m_Room.starRequirement;
            }
            else
            {
                if(TDRoomTable.m_TotalRoomDic[m_HotelId].ContainsKey(m_ClassID+1))
                {
                    return TDRoomTable.GetRoomDataByID(m_HotelId,m_ClassID+1).starRequirement;
                }
                else
                {
                    return m_Room.starRequirement;
                }
            }
        }
        public int CanUpMaxLevelNow()
        {
            // Advances through stages while each stage's star requirement is within the hotel's
            // star rating, and stops at the first one that exceeds it. The result is the last
            // level of the stage before the stop. Example: stages 2 and 3 need 1 and 3 stars and
            // the hotel has 2, so from class 2 the loop stops at 3 and returns stage 2's last
            // level.
            int tempClass = m_ClassID;
            for(int i = tempClass;i<8;i++)
            {
                if(TDRoomTable.GetRoomDataByID(m_HotelId,tempClass).starRequirement> TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar)
                {
                    break;
                }
                else
                {
                    tempClass++;
                }
            }
            return TDRoomTable.GetRoomDataByID(m_HotelId, tempClass - 1).roomPeriodLevelStart + TDRoomTable.GetRoomDataByID(m_HotelId, tempClass - 1).periodLevelCount-1;
        }
        public void CheckInOrOut(bool IsCheckIn)
        {
            // Only flips the flag and leaves the guest count as it is.
            m_IsHaveCustomer = IsCheckIn;
            SetDataDirty();
        }
        #endregion
        #region 升级等级到上限后计算上限代价和上限收益
        private void CheckUpPrice()
        {
            m_Room = TDRoomTable.GetRoomDataByID(m_HotelId, m_ClassID);

            if (m_Room == null)
            {
                return;
            }

            

            // Moves m_ClassID forward, at most seven times, while m_Level is past the current
            // stage's range. When no later stage exists, the level is clamped to m_MaxLevel
            // instead.
            for (var i = 0; i < 7; i++)
            {
                if(m_Level- m_Room.roomPeriodLevelStart < m_Room.periodLevelCount)
                {
                    break;
                }
                //还有下一个阶段
                if (TDRoomTable.m_TotalRoomDic[m_HotelId].ContainsKey(m_ClassID + 1))
                {
                    m_ClassID++;
                }
                else
                {
                    m_Level = m_MaxLevel;
                }
                m_Room = TDRoomTable.GetRoomDataByID(m_HotelId,m_ClassID);
            }

            BigInteger ZhanShiPrice = new BigInteger(m_Room.roomPeriodCostStart);
            var ZhanShiGroww = new BigInteger(m_Room.roomPeriodCostGrow);
            // Cost at the current level before costRate scaling. Example: start 500, grow 20,
            // level 14 in a stage starting at 11 gives 500 + 3 × 20 = 560.
            var ZhanShiCur = ZhanShiPrice + (m_Level - m_Room.roomPeriodLevelStart) * ZhanShiGroww;

            m_UpPrice = ZhanShiCur.ToString();
            // A locked room that has an unlock-table row shows its unlock cost instead of the
            // stage cost.
            if (!m_IsUnlock&&(TDRoomUnlockTable.GetRoomDataByID(m_HotelId, m_ID))!=null)
            {
                m_UpPrice = TDRoomUnlockTable.GetRoomDataByID(m_HotelId,m_ID).roomUnlockCost;
            }
            CheckEarnPrice();
            // Sent after every recompute, including the one CheckNewData runs on load.
            TSingleton<EventSystem>.S.Send(EventID.OnRoomUpgrade,m_ID);
        }
        public TDRoomUpgrade GetMydata()
        {
            return m_RoomUpgrade;
        }
        public TDRoom GetMyRoomdata()
        {
            return m_Room;
        }

        private void CheckEarnPrice()
        {
            m_Room = TDRoomTable.GetRoomDataByID(m_HotelId, m_ClassID);

            // Same linear formula on the price columns, stored unscaled; GetMyEarnPrice applies
            // costRate.
            var ZhanShiPrice = new BigInteger(m_Room.roomPeriodPriceStart);
            var ZhanShiGroww = new BigInteger(m_Room.roomPeriodPriceGrow);
            var ZhanShiCur = ZhanShiPrice + (m_Level - m_Room.roomPeriodLevelStart) * ZhanShiGroww;
            m_EarnPrice = ZhanShiCur.ToString();
        }
        #endregion

        #region  解锁房间

        public void UnlockRoom()
        {
            // Set before CheckUpPrice so that the recompute replaces the unlock cost with the
            // stage's upgrade cost.
            m_IsUnlock = true;
            TMonoSingleton<FireHotel>.S.m_hotelView.OnHotelClick(HotelTypeInfo.Behi, m_ID);
            DataAnalysisMgr.S.CustomEvent("RoomUnlock", string.Format("{0};{1}", m_HotelId, m_RoomID));
            // Lets the current hotel recount its unlocked rooms.
            TSingleton<GlobalVariableControl>.S.m_CurrentHotel.CheckUnlockRoomNumber();
            CheckUpPrice();
            TSingleton<EventSystem>.S.Send(EventID.OnRoomUnlock);
            SetDataDirty();
        }
        #endregion

        #region 设置房间是否在收钱
        public bool IsMoneyCusting()
        {
            return m_isMoneyCusting;
        }

        public void SetMoneyCust(bool custing)
        {
            m_isMoneyCusting = custing;
            SetDataDirty();
        }
        #endregion
    }
}
