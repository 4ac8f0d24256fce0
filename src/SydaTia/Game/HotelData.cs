/*
 * Holds one hotel's saved state: star rating, managers, the double-income boost, running
 * statistics kept as strings and summed through BigInteger, rooms, entertainment facilities,
 * guests and achievements. InitMyData prepares a new hotel. OnDataLoadFinish prepares a loaded
 * one: it creates missing lists, builds the id dictionaries, recomputes manager rates and reloads
 * achievements. The earning methods combine a base earn value with manager rates (percentages
 * where 100 means no change), divided by 100², and with the double multiplier. Manager level
 * changes reach CalculateManagerRate through the OnManagerRateRefresh event. Each mutator calls
 * SetDataDirty.
 */
using Qarth;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace SydaTia.Game
{
    public class HotelData : DataDirtyHandler
    {
        //社会等级
        public int m_HotelStar;
        public int m_ID;
        public HotelState m_HotelState;

        //统计数据：各种收入渠道,客人数量
        public int Days;//总经营天数
        /// <summary>
        /// The statistics totals are stored as strings. Each Add method rebuilds a BigInteger from
        /// the string, adds to it and writes the result back, so each must hold a value the
        /// BigInteger string constructor accepts ("0" after InitMyData).
        /// </summary>
        public string m_TotalGuest;//总客人数量
        public string m_TotalEarnPrice;//总收入
        public string m_TotalRoomEarn;//空间收入
        public string m_TotalTipEarn;//小费收入
        public string m_TotalADEarn;//广告收入
        public string m_TotalOfflineEarn;//离线收入

        /// <summary>
        /// Number of unlocked rooms, recounted by CheckUnlockRoomNumber.
        /// </summary>
        public int m_TotalUnlockRoom;

        //经理人
        public List<bool> m_IsHaveManagerList;//有哪些经理人
        public List<int> m_ManagerLevelList;//经理人等级
        /// <summary>
        /// Rate per manager as a percentage, where 100 means no change. CalculateManagerRate sets
        /// it, and GetManagerRate ignores it while the manager is locked.
        /// </summary>
        public List<int> m_ManagerRateList;//经纪人收益比

        /// <summary>
        /// Taken from manager table row (1, 1) in OnDataLoadFinish and used as the level cap for
        /// every manager type.
        /// </summary>
        public int ManagerMaxLevel;
        //双倍时间
        public int m_Double;
        /// <summary>
        /// Remaining boost ticks, capped at 21600 by AddDoubleTime. m_Double is the income
        /// multiplier, 2 while the boost runs and 1 otherwise.
        /// </summary>
        public int m_DoubleTime;
        /// <summary>
        /// Handle of the boost countdown timer, -1 until one is posted.
        /// </summary>
        int m_DoubleTimer = -1;

        public int m_WatchAdTimes;//每天看广告次数



        public bool m_IsEarnToday;//今天是否领取免费彩蛋

        /// <summary>
        /// UTC file-time string of the day start, set on a new hotel and when a new day is
        /// detected.
        /// </summary>
        public string m_DayTime;//经营天数

        //客人信息
        public List<PersonInfo> m_PersonInfos;
        /// <summary>
        /// Handle of the repeating day counter, kept so StopDayCount can cancel it.
        /// </summary>
        int m_DayTimer = -1;

        //成就
        public AchieveMentData m_achieveMentData;


        //使用BigIn算钱
        BigInteger m_GuestBig;

        //离线信息
        public string m_HotelLastOfflineTime;
        /// <summary>
        /// Seconds between the stored offline time stamp and the latest CheckHotelOfflineTime call.
        /// </summary>
        public int m_HotelOfflinetime;

        public HotelData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        /// <summary>
        /// The list is the saved form of the rooms. The dictionary is an id index built lazily from
        /// it, and new rooms are added to both.
        /// </summary>
        public List<RoomBaseData> AllRoomDataList;
        Dictionary<int, RoomBaseData> Dict_AllRoomData;

        /// <summary>
        /// Builds the index once. Each loaded room gets this hotel's recorder and a CheckNewData
        /// pass, then is keyed by its m_ID. Dictionary.Add throws if two rooms share an id.
        /// </summary>
        public Dictionary<int, RoomBaseData> GetDic_AllRoomData()
        {
            if (Dict_AllRoomData == null)
            {
                Dict_AllRoomData = new Dictionary<int, RoomBaseData>();
                if (AllRoomDataList == null)
                {
                    AllRoomDataList = new List<RoomBaseData>();
                }
                else
                {
                    for (int i = 0; i < AllRoomDataList.Count; i++)
                    {
                        AllRoomDataList[i].SetDirtyRecorder(m_Recorder);
                        AllRoomDataList[i].CheckNewData();
                        Dict_AllRoomData.Add(AllRoomDataList[i].m_ID, AllRoomDataList[i]);
                    }
                }
            }
            return Dict_AllRoomData;
        }

        /// <summary>
        /// Creates the guest list on first use. UnLockPersonInfo and RemovePersonInfo rely on it
        /// being non-null.
        /// </summary>
        public List<PersonInfo> GetList_AllPersonData()
        {
            if (m_PersonInfos == null)
            {
                m_PersonInfos = new List<PersonInfo>();
            }
            return m_PersonInfos;
        }

        public PersonInfo GetPersonInfos(int id)
        {
            // The argument is a list position, not a guest id.
            return m_PersonInfos[id];
        }
        /// <summary>
        /// Creates num guests, each set up from the room id array and its position i. A guest joins
        /// the hotel list only if the list has no equal entry. All created guests are returned
        /// either way.
        /// </summary>
        public List<PersonInfo> UnLockPersonInfo(int[] roomId, int num)
        {
            List<PersonInfo> ret = new List<PersonInfo>();
            for (int i = 0; i < num; i++)
            {
                PersonInfo personInfo = new PersonInfo();
                personInfo.SetPersonInfo(roomId, i);
                ret.Add(personInfo);
                if (!m_PersonInfos.Contains(personInfo))
                {
                    m_PersonInfos.Add(personInfo);
                }
            }
            return ret;
        }

        //计算可用房间
        public void CheckUnlockRoomNumber()
        {
            m_TotalUnlockRoom = 0;
            for (int i = 0; i < AllRoomDataList.Count; i++)
            {
                if (AllRoomDataList[i].m_IsUnlock)
                {
                    m_TotalUnlockRoom++;
                }
            }
            // Assigns, rather than adds, the unlocked-room count to achievement index 2's
            // progress. The progress text is not rebuilt here.
            GetAchieveMentData().m_achievementDatas[2].m_count = m_TotalUnlockRoom;
            TSingleton<EventSystem>.S.Send(EventID.OnAchievementRefresh);
            SetDataDirty();
        }


        //移除客人
        public void RemovePersonInfo(PersonInfo personInfo)
        {
            if (m_PersonInfos.Contains(personInfo))
            {
                m_PersonInfos.Remove(personInfo);
            }
        }


        //![] unlock 新的id,返回本地存储的数据 

        public RoomBaseData GetRoomBaseDataById(int id)
        {
            RoomBaseData ret = null;
            // Calling GetDic_AllRoomData first ensures the dictionary exists before
            // UnlockNewRoomData adds to it.
            GetDic_AllRoomData().TryGetValue(id, out ret);
            if (ret == null)
            {
                Log.e("UnlockNewCoinType: " + id);
                // An unknown id creates and stores a new room, so this never returns null.
                ret = UnlockNewRoomData(id);
            }
            return ret;
        }


        public AchieveMentData GetAchieveMentData()
        {
            return m_achieveMentData;
        }
        public void UpdateAchieveMentData(int index, int count)
        {
            m_achieveMentData.UpdateAchieveData(index, count);
        }
        public void SetAchieveData(int index)
        {
            m_achieveMentData.SetUpdateData(index);
        }


        /// <summary>
        /// Adds the new room to both the list and the dictionary so they stay in step; the list is
        /// what gets saved.
        /// </summary>
        RoomBaseData UnlockNewRoomData(int id)
        {
            RoomBaseData data = new RoomBaseData();
            data.InitMyData(id,m_ID);
            AllRoomDataList.Add(data);
            Dict_AllRoomData.Add(data.m_ID, data);

            SetDataDirty();
            return data;
        }

        //娱乐设施
        public List<EntertainmentData> AllEntertainmenDataList;
        Dictionary<int, EntertainmentData> Dict_AllEntertainmentData;
        public Dictionary<int, EntertainmentData> GetDic_AllEntertainmentData()
        {
            if (Dict_AllEntertainmentData == null)
            {
                Dict_AllEntertainmentData = new Dictionary<int, EntertainmentData>();
                if (AllEntertainmenDataList == null)
                {
                    AllEntertainmenDataList = new List<EntertainmentData>();
                }
                else
                {
                    for (int i = 0; i < AllEntertainmenDataList.Count; i++)
                    {
                        AllEntertainmenDataList[i].SetDirtyRecorder(m_Recorder);
                        AllEntertainmenDataList[i].CheckNewData();
                        Dict_AllEntertainmentData.Add(AllEntertainmenDataList[i].m_ID, AllEntertainmenDataList[i]);
                    }
                }
            }
            return Dict_AllEntertainmentData;
        }

        public EntertainmentData GetEntertainmentDataById(int id)
        {
            // Ids 7 and above return null; CheckAllData creates facilities 0 to 6. Lower unknown
            // ids create a facility, as with rooms.
            if (id >= 7)
            {
                return null;
            }
            EntertainmentData ret = null;
            GetDic_AllEntertainmentData().TryGetValue(id, out ret);
            if (ret == null)
            {
                ret = UnlockNewEntertainmentData(id);
            }
            return ret;
        }
        EntertainmentData UnlockNewEntertainmentData(int id)
        {
            EntertainmentData data = new EntertainmentData();
            data.InitMyData(id,m_ID);
            AllEntertainmenDataList.Add(data);
            Dict_AllEntertainmentData.Add(data.m_ID, data);

            SetDataDirty();
            return data;
        }

        //统计数据

        public void AddGuest(int count = 1)
        {
            // The guest total goes through BigInteger, so it is not limited to int range.
            m_GuestBig = new BigInteger(m_TotalGuest);
            m_GuestBig += count;
            m_TotalGuest = m_GuestBig.ToString();
            TSingleton<EventSystem>.S.Send(EventID.OnGuestAdd);
            SetDataDirty();
        }

        public BigInteger GetGuestCount()
        {
            m_GuestBig = new BigInteger(m_TotalGuest);
            return m_GuestBig;
        }


        public void AddTotalEarn(BigInteger amount)
        {
            BigInteger total = new BigInteger(m_TotalEarnPrice);
            total += amount;
            m_TotalEarnPrice = total.ToString();
            SetDataDirty();
        }
        public void AddTotalRoomEarn(BigInteger amount)
        {
            BigInteger total = new BigInteger(m_TotalRoomEarn);
            total += amount;
            m_TotalRoomEarn = total.ToString();
            SetDataDirty();
        }
        public void AddTotalTipEarn(BigInteger amount)
        {
            BigInteger total = new BigInteger(m_TotalTipEarn);
            total += amount;
            m_TotalTipEarn = total.ToString();
            SetDataDirty();
        }
        public void AddTotalADEarn(BigInteger amount)
        {
            BigInteger total = new BigInteger(m_TotalADEarn);
            total += amount;
            m_TotalADEarn = total.ToString();
            SetDataDirty();
        }
        public void AddTotalOfflineEarn(BigInteger amount)
        {
            BigInteger total = new BigInteger(m_TotalOfflineEarn);
            total += amount;
            m_TotalOfflineEarn = total.ToString();
            SetDataDirty();
        }

        public void StartHotelDayCount()
        {
            // Repeats with interval 10 and repeat argument -1, adding one to Days on each tick.
            m_DayTimer = TMonoSingleton<Timer>.S.Post2Really((x) =>
            {
                Days++;
                SetDataDirty();
            }, 10, -1);
        }
        public void StopDayCount()
        {
            TMonoSingleton<Timer>.S.Cancel(m_DayTimer);
        }

        /// <summary>
        /// Sums rooms 0 to 27 of the current hotel, stopping at the first locked room, so rooms
        /// after a locked one are not counted. That sum is divided by 10, then facility earnings
        /// are added with the boost removed. Example: rooms earning 50 and 30, room 2 locked, gives
        /// 8. Open facilities earning 100 with the boost at 2 give 100*2*4/10 = 80, divided by 2 =
        /// 40. The total is 48.
        /// </summary>
        public BigInteger GetPerSecPrice()
        {
            BigInteger totalEarn = new BigInteger(0);
            for (int i = 0; i < 28 && GlobalVariableControl.S.m_CurrentHotel.GetRoomBaseDataById(i).m_IsUnlock; i++)
            {
                totalEarn += GlobalVariableControl.S.m_CurrentHotel.GetRoomBaseDataById(i).GetMyEarnPrice();
            }
            // GetTotalBusinessShowEarn already multiplies by the double multiplier, and dividing
            // by it here cancels that.
            totalEarn = totalEarn / 10 + GetTotalBusinessShowEarn() / GlobalVariableControl.S.m_DoubleHotel.m_Double;
            return totalEarn;
        }
        public BigInteger GetOfflinePerSecPrice()
        {
            BigInteger totalEarn = GetPerSecPrice();
            // Two percentages multiplied together, so the result is divided by 100². With room 120
            // and offline 150 the rate is 18000, and a per-second value of 100 becomes
            // 100*18000/10000 = 180.
            int rate = GetManagerRate(ManagerType.RoomManager) * GetManagerRate(ManagerType.OfflineManager);
            return totalEarn * rate / (int)Mathf.Pow(100, 2);
        }


        public BigInteger GetTotalBusinessShowEarn()
        {
            BigInteger totalEarn = new BigInteger(0);
            for (int i = 0; i < AllEntertainmenDataList.Count; i++)
            {
                if (AllEntertainmenDataList[i].GetMyBusinessState() == BusinessState.Open)
                {
                    totalEarn += AllEntertainmenDataList[i].GetMyEarnPrice();
                }
            }
            // Applies the boost multiplier and keeps four tenths. For example, 250 with the boost
            // at 1 becomes 100.
            return totalEarn * GlobalVariableControl.S.m_DoubleHotel.m_Double * 4 / 10;
        }

        //新需求：room/ins&&department/all_area*all_ratio ，

        public BigInteger GetRoomEarnPrice(int RoomId, bool IsUse = false, int count = 1)
        {
            // Room, hotel and double factors combined. With both managers at 100 and the boost on,
            // 20000/10000 doubles the room's earn.
            int rate = GetManagerRate(ManagerType.RoomManager) * GetManagerRate(ManagerType.HotelManager) * GlobalVariableControl.S.m_DoubleHotel.m_Double;
            if (IsUse)
            {
                // When IsUse is set, records count times the per-use value in the room total. The
                // returned value is still for a single use.
                AddTotalRoomEarn(GetRoomBaseDataById(RoomId).GetMyEarnPrice() * rate / (int)Mathf.Pow(100, 2) * count);
            }
            return GetRoomBaseDataById(RoomId).GetMyEarnPrice() * rate / (int)Mathf.Pow(100, 2);
        }
        public BigInteger GetRoomNextEarnPrice(BigInteger moneynormal, int RoomId)
        {
            int rate = GetManagerRate(ManagerType.RoomManager) * GetManagerRate(ManagerType.HotelManager) * GlobalVariableControl.S.m_DoubleHotel.m_Double;
            return moneynormal * rate / (int)Mathf.Pow(100, 2);
        }

        //新需求：static area/ins+all_moneyless*all_ratio

        public BigInteger GetEntertainmentEarnPrice(int Entertainmentid, int time, bool IsUse = false, int count = 1)
        {
            // The time/10 factor is part of the int rate. With both managers at 100, boost 1 and
            // time 30, the rate is 30000, so earnings are three times the facility's base earn.
            int rate = GetManagerRate(ManagerType.BusinessManager) * GetManagerRate(ManagerType.HotelManager) * GlobalVariableControl.S.m_DoubleHotel.m_Double * time / 10;
            if (IsUse)
            {
                // Recorded in the facility's own total, not in this hotel's earning totals.
                GetEntertainmentDataById(Entertainmentid).AddTotalEarnPrice(GetEntertainmentDataById(Entertainmentid).GetMyEarnPrice() * rate / (int)Mathf.Pow(100, 2) * count);
            }
            return GetEntertainmentDataById(Entertainmentid).GetMyEarnPrice() * rate / (int)Mathf.Pow(100, 2);
        }
        public BigInteger GetEntertainmentNextEarnPrice(int Entertainmentid, int time)
        {
            int rate = GetManagerRate(ManagerType.BusinessManager) * GetManagerRate(ManagerType.HotelManager) * GlobalVariableControl.S.m_DoubleHotel.m_Double * time / 10;
            return GetEntertainmentDataById(Entertainmentid).GetMyEarnNextPrice() * rate / (int)Mathf.Pow(100, 2);
        }

        //新需求：最终小费=（房间挂载*据点营收比）*（随机5~9%)
        public BigInteger GetTipEarnPrice(int RoomId, bool IsUse = false, int count = 1)
        {
            // One random factor is drawn per call, so the recorded amount and the returned value
            // use the same factor.
            int rate = RandomHelper.Range(5, 9);
            // Example: managers at 100, boost 1, factor 7 gives 70000. A room earning 10 then
            // yields 10*70000/10000 = 70.
            int rateAll = GetManagerRate(ManagerType.ServeManager) * GetManagerRate(ManagerType.HotelManager) * GlobalVariableControl.S.m_DoubleHotel.m_Double * rate;
            if (IsUse)
            {
                AddTotalTipEarn(GetRoomBaseDataById(RoomId).GetMyEarnPrice() * rateAll / (int)Mathf.Pow(100, 2) * count);
            }
            return GetRoomBaseDataById(RoomId).GetMyEarnPrice() * rateAll / (int)Mathf.Pow(100, 2);
        }


        //经理人数据
        public void AddManagerLevel(ManagerType managerType)
        {
            int managerIndex = (int)managerType;
            // Relies on ManagerType values 0 to 4 matching the five list entries created by
            // CheckManagerData.
            m_ManagerLevelList[managerIndex]++;
            if (m_ManagerLevelList[managerIndex] >= ManagerMaxLevel)
            {
                m_ManagerLevelList[managerIndex] = ManagerMaxLevel;
            }
            // Passing the type lets CalculateManagerRate recompute that manager's rate.
            TSingleton<EventSystem>.S.Send(EventID.OnManagerRateRefresh, managerType);
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("EmployeeUpgrade", string.Format("{0};{1};{2}", m_ID, managerType.ToString(), m_ManagerLevelList[managerIndex]));
            SetDataDirty();
        }
        public void UnlockManager(ManagerType managerType)
        {
            int managerIndex = (int)managerType;
            m_IsHaveManagerList[managerIndex] = true;
            // Sent without a type, so CalculateManagerRate does nothing. The stored rate, 100 on a
            // new hotel, stays as it is until a level change or a reload recomputes it.
            TSingleton<EventSystem>.S.Send(EventID.OnManagerRateRefresh);
            SetDataDirty();
        }
        public bool IsManagerUnlock(ManagerType managerType)
        {
            int managerIndex = (int)managerType;
            return m_IsHaveManagerList[managerIndex];
        }
        public int GetManagerLevel(ManagerType managerType)
        {
            int managerIndex = (int)managerType;
            // Clamps the stored level as a side effect, so a level above a lowered cap is
            // corrected on read.
            if (m_ManagerLevelList[managerIndex] >= ManagerMaxLevel)
            {
                m_ManagerLevelList[managerIndex] = ManagerMaxLevel;
            }
            return m_ManagerLevelList[managerIndex];
        }
        public BigInteger GetManagerUpPrice(ManagerType managerType)
        {
            // Manager table rows are keyed by hotel id + 1. The cost is a ';'-separated list of
            // prices.
            string cost = TDManagerTable.GetManagerByID(m_ID+1, (int)managerType).cost;
            if (!IsManagerUnlock(managerType))
            {
                // A locked manager costs the first entry.
                return new BigInteger(cost.Split(';')[0]);
            }
            else
            {
                // The price is read at the current level's index. At max level the index is
                // reduced by one so it stays within the list. Example: costs "100;200;400" and
                // level 1 give 200.
                int lvl = GetManagerLevel(managerType);
                if (GetManagerLevel(managerType) >= ManagerMaxLevel)
                    lvl--;
                return new BigInteger(cost.Split(';')[lvl]);
            }
        }
        public int GetManagerRate(ManagerType managerType)
        {
            int managerIndex = (int)managerType;
            if (!m_IsHaveManagerList[managerIndex])
            {
                // Locked managers count as 100%, which leaves earnings unchanged.
                return 100;
            }
            return m_ManagerRateList[managerIndex];
        }


        //计算评级

        public void AddHotelStar()
        {
            m_HotelStar++;
            // Stars are capped at 5.
            if (m_HotelStar >= 5)
            {
                m_HotelStar = 5;
            }
            TSingleton<EventSystem>.S.Send(EventID.OnHotelStarAdd);
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("HotelRate", string.Format("{0};{1}", m_ID, m_HotelStar));//获评 { 酒店ID，星级}
            SetDataDirty();
        }

        /// <summary>
        /// Handles OnManagerRateRefresh and is also called directly in OnDataLoadFinish. The rate
        /// becomes 100 + level × revenueFactorGrow; for example, level 3 with growth 10 gives 130.
        /// Calls without a type, with level 0 or below, or with no table row leave the rate as it
        /// is.
        /// </summary>
        void CalculateManagerRate(int key, params object[] param)
        {
            if (param.Length != 0)
            {
                ManagerType managerType = (ManagerType)param[0];
                if (m_ManagerLevelList[(int)managerType] <= 0)
                {
                    return;
                }
                TDManager tDManager = TDManagerTable.GetManagerByID(m_ID + 1, (int)managerType);
                if (tDManager == null)
                {
                    return;
                }
                m_ManagerRateList[(int)managerType] = 100 + m_ManagerLevelList[(int)managerType] * tDManager.revenueFactorGrow;

                SetDataDirty();
            }
        }

        //双倍时间

        public void AddDoubleTime(int time = 2 * 60 * 60)
        {
            m_DoubleTime += time;
            if (m_DoubleTime >= 21600)
            {
                m_DoubleTime = 21600;
            }
            m_Double = 2;
            // The previous countdown is cancelled so that only one timer decrements m_DoubleTime.
            TMonoSingleton<Timer>.S.Cancel(m_DoubleTimer);

            // Ticks with interval 1. Each tick removes one unit and sends a refresh. At zero it
            // restores the multiplier to 1 and cancels itself.
            m_DoubleTimer = TMonoSingleton<Timer>.S.Post2Really((x) =>
            {
                m_DoubleTime--;
                if (m_DoubleTime <= 0)
                {
                    m_DoubleTime = 0;
                    m_Double = 1;
                    TMonoSingleton<Timer>.S.Cancel(m_DoubleTimer);
                }
                TSingleton<EventSystem>.S.Send(EventID.OnBoostTimeRefresh);
                SetDataDirty();
            }, 1, -1);
        }
        void CheckDoubleTime()
        {
            // Subtracts the game-wide offline seconds from the saved boost time.
            m_DoubleTime -= DataClassHandler<GameData>.data.m_Offlinetime;
            if (m_DoubleTime > 0)
            {
                // Adding 0 keeps the remaining time and restarts the countdown timer.
                AddDoubleTime(0);
            }
            else
            {
                m_DoubleTime = 0;
                m_Double = 1;
            }
        }

        //计算每天看广告次数

        public void AddWatchADTimes()
        {
            m_WatchAdTimes++;
            //开启双倍时间
            AddDoubleTime();
            SetDataDirty();
        }

        //离线

        public void CheckHotelOfflineTime()
        {
            // A stored "0" skips the elapsed-time calculation, so m_HotelOfflinetime keeps its
            // previous value.
            if (m_HotelLastOfflineTime != "0")
            {
                // Parses the string written by SetHotelOfflineTime with DateTime.ToString. Both
                // conversions use the current culture.
                DateTime lastOfflineTime = Convert.ToDateTime(m_HotelLastOfflineTime);

                m_HotelOfflinetime = (int)(DateTime.Now - lastOfflineTime).TotalSeconds;
            }

            SetHotelOfflineTime();
        }
        public void SetHotelOfflineTime()
        {
            m_HotelLastOfflineTime = DateTime.Now.ToString();
            SetDataDirty();
        }

        //快捷数据
        void CheckAllData()
        {
            if (AllRoomDataList == null)
            {
                AllRoomDataList = new List<RoomBaseData>();
                for (int i = 0; i < TDRoomBaseTable.count; i++)
                {
                    RoomBaseData data = new RoomBaseData();
                    data.InitMyData(i,m_ID);
                    AllRoomDataList.Add(data);
                }
            }

            //娱乐设施
            if (AllEntertainmenDataList == null)
            {
                AllEntertainmenDataList = new List<EntertainmentData>();
                for (int i = 0; i < 7; i++)
                {
                    EntertainmentData data = new EntertainmentData();
                    data.InitMyData(i,m_ID);
                    AllEntertainmenDataList.Add(data);
                }
            }
        }
        public void CheckManagerData()
        {
            if (m_IsHaveManagerList == null)
            {
                m_IsHaveManagerList = new List<bool>();
                m_ManagerLevelList = new List<int>();
                m_ManagerRateList = new List<int>();
                // Five managers start locked, at level 1 and at rate 100.
                for (int i = 0; i < 5; i++)
                {
                    m_IsHaveManagerList.Add(false);
                }
                for (int i = 0; i < m_IsHaveManagerList.Count; i++)
                {
                    m_ManagerLevelList.Add(1);
                    m_ManagerRateList.Add(100);
                }
            }
        }

        //判断酒店状态，是否解锁
        public void UpDateHotelState(HotelState hotelState)
        {
            // Hotel 0 is always unlocked whatever state is passed in.
            if (m_ID.Equals(0))
            {
                m_HotelState = HotelState.UnLock;
                return;
            }
            else
                m_HotelState = hotelState;
        }
        //初始化单个酒店数据
        public void InitMyData(int id)
        {
            // Statistics are reset to "0" so the BigInteger string conversions in the Add methods
            // have a value to parse.
            m_ID = id;
            m_HotelStar = 0;
            m_DoubleTime = 0;
            m_Double = 1;
            m_TotalGuest = "0";
            m_TotalEarnPrice = "0";
            m_TotalRoomEarn = "0";
            m_TotalTipEarn = "0";
            m_TotalADEarn = "0";
            m_TotalOfflineEarn = "0";
            // Achievements are created only if missing, so a hotel with achievements keeps them.
            if (m_achieveMentData == null)
            {
                m_achieveMentData = new AchieveMentData();
                m_achieveMentData.LoginAchieve();
            }
            UpDateHotelState(HotelState.Lock);

            // An existing day stamp is kept.
            if (string.IsNullOrEmpty(m_DayTime))
            {
                m_DayTime = DateTime.UtcNow.ToFileTimeUtc().ToString();
            }
            CheckManagerData();
            CheckAllData();
            SetDataDirty();
        }



        public void OnDataLoadFinish()
        {
            // Lists must exist before the dictionaries are built from them.
            CheckAllData();
            CheckManagerData();
            // Uses the game-wide offline time to shorten or end the saved boost.
            CheckDoubleTime();

            GetDic_AllRoomData();
            GetDic_AllEntertainmentData();
            GetList_AllPersonData();

            // One table row supplies the level cap for all managers.
            ManagerMaxLevel = TDManagerTable.GetManagerByID(1, 1).maxLevel;
            // Connects AddManagerLevel's event to CalculateManagerRate.
            TSingleton<EventSystem>.S.Register(EventID.OnManagerRateRefresh, CalculateManagerRate);

            if (m_achieveMentData == null)
            {
                m_achieveMentData = new AchieveMentData();
                m_achieveMentData.LoginAchieve();
            }
            else
            {
                // Existing achievements rebuild their table-derived data and text against the
                // current table.
                m_achieveMentData.DataReLoad();
            }

            //酒店信息
            CheckUnlockRoomNumber();

            if (GameExtensions.CheckIsNewDay())
            {
                // On a new day, the day stamp, the ad count and the free-egg flag are reset.
                m_DayTime = DateTime.UtcNow.ToFileTimeUtc().ToString();
                m_WatchAdTimes = 0;
                m_IsEarnToday = false;
            }

            // Recomputes every manager's rate from the saved levels; the key argument is not read
            // by the handler.
            for (int i = 0; i < m_IsHaveManagerList.Count; i++)
            {
                CalculateManagerRate(0, (ManagerType)i);
            }


            //离线
            if (string.IsNullOrEmpty(m_HotelLastOfflineTime))
                m_HotelLastOfflineTime = DateTime.Now.ToString();


            if (m_ID.Equals(0)) { m_HotelState = HotelState.UnLock; }
            SetDataDirty();
        }
    }
}
