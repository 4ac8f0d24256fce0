/*
 * Serializable player save data. GameData is the root and holds all hotels and all coin balances.
 * Every DataDirtyHandler here is created with PlayerInfoMgr.dataDirtyRecorder, so its changes can
 * flag the save. The lists are the persisted form; id-keyed dictionaries are built from them on
 * first access and updated whenever a new entry is created. Lookups by an unknown hotel or coin id
 * create, register and mark dirty a fresh record instead of returning null. Coin amounts are
 * stored as decimal strings and parsed to BigInteger on every read or add.
 */
using Qarth;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    [Serializable]
    public class AllHotelData : DataDirtyHandler
    {
        /// <summary>
        /// Persisted list; Dict_AllHotelData is an index over it.
        /// </summary>
        public List<HotelData> AllHotelDataList;

        private Dictionary<int, HotelData> Dict_AllHotelData;
        public Dictionary<int, HotelData> GetDic_AllHotelData()
        {
            // On first call each hotel loaded from the list is given this object's recorder, runs
            // its load hook, and is indexed by m_ID. A duplicate m_ID would make Dictionary.Add
            // throw.
            if (Dict_AllHotelData == null)
            {
                Dict_AllHotelData = new Dictionary<int, HotelData>();
                if (AllHotelDataList == null)
                { AllHotelDataList = new List<HotelData>(); }
                else
                {
                    for (int i = 0; i < AllHotelDataList.Count; i++)
                    {
                        AllHotelDataList[i].SetDirtyRecorder(m_Recorder);
                        AllHotelDataList[i].OnDataLoadFinish();
                        Dict_AllHotelData.Add(AllHotelDataList[i].m_ID, AllHotelDataList[i]);
                    }
                }
            }
            return Dict_AllHotelData;
        }

        public AllHotelData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public HotelData GetHotelDataById(int id)
        {
            HotelData Data = null;

            // Builds the dictionary first, so that UnlockNewHotelData can add to it.
            GetDic_AllHotelData().TryGetValue(id, out Data);
            if (Data == null)
            {
                // An unknown id creates a new hotel instead of returning null.
                Data = UnlockNewHotelData(id);
            }
            return Data;
        }

        private HotelData UnlockNewHotelData(int id)
        {
            // Only reached after GetDic_AllHotelData, so the dictionary exists. The record goes
            // into both the list, for saving, and the index.
            HotelData Data = new HotelData();
            Data.InitMyData(id);
            AllHotelDataList.Add(Data);
            Dict_AllHotelData.Add(Data.m_ID, Data);
            SetDataDirty();
            return Data;
        }
        /// <summary>
        /// Seeds ten hotels by calling InitMyData with 0..9. The index is not built here; the first
        /// lookup builds it from this list.
        /// </summary>
        public void InitWithEmpty()
        {
            AllHotelDataList = new List<HotelData>();
            for (int i = 0; i < 10; i++)
            {
                HotelData Data = new HotelData();
                Data.InitMyData(i);
                AllHotelDataList.Add(Data);
            }
        }

        /// <summary>
        /// Building the index also runs each hotel's OnDataLoadFinish, so this must run once after
        /// deserialization.
        /// </summary>
        public void OnDataLoadFinish()
        {
            GetDic_AllHotelData();
        }

    }

    [Serializable]
    public class CoinData : DataDirtyHandler
    {
        public List<CoinBaseData> AllTypeCoinDataList;

        private Dictionary<int, CoinBaseData> Dict_AllTypeCoinData;
        public Dictionary<int, CoinBaseData> GetAllTypeCoinData()
        {
            if (Dict_AllTypeCoinData == null)
            {
                Dict_AllTypeCoinData = new Dictionary<int, CoinBaseData>();
                if (AllTypeCoinDataList == null) { AllTypeCoinDataList = new List<CoinBaseData>(); }
                else
                {
                    // Walks the list backwards; a duplicate m_Id would make Dictionary.Add throw.
                    for (int i = AllTypeCoinDataList.Count-1; i >=0; i--)
                    {
                        AllTypeCoinDataList[i].SetDirtyRecorder(m_Recorder);
                        Dict_AllTypeCoinData.Add(AllTypeCoinDataList[i].m_Id, AllTypeCoinDataList[i]);
                    }
                }
            }
            return Dict_AllTypeCoinData;
        }

        public CoinData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public CoinBaseData GetCoinDataById(int id)
        {
            CoinBaseData Data = null;

            GetAllTypeCoinData().TryGetValue(id, out Data);
            if (Data == null)
            {
                Data = UnlockNewTypeCoin(id);
            }
            return Data;
        }

        /// <summary>
        /// Starts from an empty list. If no index exists yet, one is built and coin type 1 is added
        /// with a count of "0".
        /// </summary>
        public void InitCoinData()
        {
            AllTypeCoinDataList = new List<CoinBaseData>();
            if (!GetAllTypeCoinData().ContainsKey(1))
            {
                UnlockNewTypeCoin(1);
            }
            SetDataDirty();
        }

        /// <summary>
        /// Reads Dict_AllTypeCoinData directly, so the index must already exist; GetCoinDataById
        /// and InitCoinData build it before calling here.
        /// </summary>
        public CoinBaseData UnlockNewTypeCoin(int id)
        {
            if (Dict_AllTypeCoinData.ContainsKey(id))
            {
                return Dict_AllTypeCoinData[id];
            }
            CoinBaseData Data = new CoinBaseData();
            Data.InitMyData(id);
            GetAllTypeCoinData().Add(id, Data);
            AllTypeCoinDataList.Add(Data);
            SetDataDirty();
            return Data;
        }
    }

    [Serializable]
    public class CoinBaseData : DataDirtyHandler
    {
        public int m_Id;
        /// <summary>
        /// Decimal string that is persisted; m_BigCount only holds the last parsed value.
        /// </summary>
        public string m_Count;
        private BigInteger m_BigCount;

        public CoinBaseData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }
        public void InitMyData(int id)
        {
            m_Id = id;
            m_Count = "0";
        }

        /// <summary>
        /// Negative amounts subtract and the result is floored at zero: "100" plus -150 gives -50,
        /// which is stored as "0".
        /// </summary>
        public void Add(BigInteger amount)
        {

            BigInteger count = new BigInteger(m_Count);
            count += amount;
            if (count <= 0)
            {
                count = 0;
            }

            m_Count = count.ToString();

            SetDataDirty();
        }

        public void Rest()
        {
            m_Count = new BigInteger(0L).ToString();
        }

        public BigInteger GetMyCoinCount()
        {
            // Parses the string again on every call, so a direct edit of m_Count is seen at once.
            m_BigCount = new BigInteger(m_Count);
            return m_BigCount;
        }
    }

    [Serializable]
    public class GameData : IDataClass
    {
        public int m_OfflineLimitedTime = 7200;
        public AllHotelData m_AllHotelData;
        public CoinData m_CoinData;
        public bool m_ISHire;

        //广告次数
        public int m_ADTimeLeft=20;
        /// <summary>
        /// "0" means no time has been recorded; otherwise DateTime.Now text that Convert.ToDateTime
        /// parses back.
        /// </summary>
        public string m_LastOfflineTime;
        private int m_AdTimer = -1;
        /// <summary>
        /// Seconds between the stored time and the latest CheckOfflineTime; it keeps its saved
        /// value when the stored time is "0".
        /// </summary>
        public int m_Offlinetime;
        /// <summary>
        /// Pending money-refresh timer, cancelled and posted again by AddCoins so that a burst of
        /// changes sends a single event.
        /// </summary>
        private int TimerMoneyRefresh;

        public int m_TotalADTime;
        //总共观看广告数

        public GameData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        /// <summary>
        /// Creates only the sub-objects that are missing, then resets the offline fields and the ad
        /// total.
        /// </summary>
        public override void InitWithEmptyData()
        {
            
            if (m_AllHotelData == null)
            {
                m_AllHotelData = new AllHotelData();
                m_AllHotelData.InitWithEmpty();
            }
            if (m_CoinData == null)
            {
                m_CoinData = new CoinData();
                m_CoinData.InitCoinData();
            }
            m_LastOfflineTime = "0";
            m_Offlinetime = 0;
            m_TotalADTime = 0;
            SetDataDirty();
        }

        public override void OnDataLoadFinish()
        {
           m_ISHire = true;

           // The tables load before the offline check and the hotel index are used.
           TDRoomUpgradeTable.InitData();
           TDRoomTable.InitData();
           TDManagerTable.InitData();
           TDBusinessTable.InitData();
           TDRoomUnlockTable.InitData();
           TDRateTable.InitData();
            // A missing or empty value becomes "0", so CheckOfflineTime skips parsing it.
            if (string.IsNullOrEmpty(m_LastOfflineTime))
            {
                m_LastOfflineTime = "0";
            }
            CheckOfflineTime();
            m_AllHotelData.OnDataLoadFinish();
            // Posts a timer callback with a 600 interval that adds one ad use, capped at 20.
            m_AdTimer = TMonoSingleton<Timer>.S.Post2Scale((x)=>
            {
                m_ADTimeLeft = m_ADTimeLeft + 1 >= 20 ? 20 : m_ADTimeLeft + 1;
            },600,-1);
            SetDataDirty();
           

        }

        public void UseADTimes()
        {
            // Floors at zero: 1 becomes 0, and 0 stays 0.
            m_ADTimeLeft = m_ADTimeLeft - 1 <= 0 ? 0: m_ADTimeLeft - 1;
            SetDataDirty();
        }

        public void AddADTimes(int times)
        {
          
            // Caps at 20: 18 + 5 gives 20.
            m_ADTimeLeft = m_ADTimeLeft + times >= 20 ? 20 : m_ADTimeLeft + times;
            SetDataDirty();
        }

        public void AddTotalADTime()
        {
            m_TotalADTime++;
            SetDataDirty();
        }

        public string GetLastOfflineTime()
        {
            return m_LastOfflineTime;
        }

        public void SetLastOfflineTime()
        {
            m_LastOfflineTime = DateTime.Now.ToString();
        }
        public void CheckOfflineTime()
        {
            string lastOfflineTime = GetLastOfflineTime();
            // Example: a stored time 1500 s ago gives 1500 / 600 = 2 extra ad uses. The time is
            // then stamped again, so the next check counts from now.
            if (lastOfflineTime != "0")
            {
                DateTime oldTime = Convert.ToDateTime(lastOfflineTime);
                int interval = (int)(DateTime.Now - oldTime).TotalSeconds;
                m_Offlinetime = interval;
            }
            if (m_Offlinetime >= 600)
            {
                int addtime = m_Offlinetime / 600;
                AddADTimes(addtime);
            }
            SetLastOfflineTime();
            // The check skips the hotel stamp when GlobalVariableControl has no current hotel.
            if(TSingleton<GlobalVariableControl>.S.m_CurrentHotel != null)
            {
                TSingleton<GlobalVariableControl>.S.m_CurrentHotel.SetHotelOfflineTime();
            }
            SetDataDirty();
        }
        public void AddCoins(BigInteger count, int CoinType)
        {

            // Creates the coin type if it is missing; Add floors the balance at zero.
            m_CoinData.GetCoinDataById(CoinType).Add(count);

            // Only gains count toward the current hotel's total earnings, which requires
            // m_CurrentHotel to be set.
            if (count > 0)
            {
                TSingleton<GlobalVariableControl>.S.m_CurrentHotel.AddTotalEarn(count);
            }


            TMonoSingleton<Timer>.S.Cancel(TimerMoneyRefresh);

            // Debounced: three AddCoins calls within 0.1 s send one OnMoneyRefresh carrying the
            // last CoinType.
            TimerMoneyRefresh = TMonoSingleton<Timer>.S.Post2Scale((x) =>
            {
                TSingleton<EventSystem>.S.Send(EventID.OnMoneyRefresh, CoinType);

            }, 0.1f);
            SetDataDirty();
        }

        /// <summary>
        /// Same balance change, but with no earnings update and no refresh event.
        /// </summary>
        public void AddCoinsNoRefresh(BigInteger count, int CoinType)
        {
            
            m_CoinData.GetCoinDataById(CoinType).Add(count);
      
            SetDataDirty();
        }

        public BigInteger GetCoins(int CoinType)
        {
            return m_CoinData.GetCoinDataById(CoinType).GetMyCoinCount();
        }
        public void AddRoomLevel(int HotelIndex, int RoomIndex, int Level = 1)
        {

            m_AllHotelData.GetHotelDataById(HotelIndex).GetRoomBaseDataById(RoomIndex).AddLevel(Level);

        }

        public RoomBaseData GetRoomBaseDataById(int HotelIndex, int RoomIndex)
        {

            return m_AllHotelData.GetHotelDataById(HotelIndex).GetRoomBaseDataById(RoomIndex);

        }

        public HotelData GetHotelDataByID(int HotelIndex)
        {

            return m_AllHotelData.GetHotelDataById(HotelIndex);

        }
        public EntertainmentData GetEntertainmentDataById(int HotelIndex, int Entertainmentindex)
        {
            return m_AllHotelData.GetHotelDataById(HotelIndex).GetEntertainmentDataById(Entertainmentindex);
        }

        /// <summary>
        /// The flag is also written to PlayerPrefs under "IsHire", and OnHireRefresh is sent.
        /// </summary>
        public void HireSuperManager()
        {
            m_ISHire = true;
            PlayerPrefs.SetInt("IsHire", 1);
            TSingleton<EventSystem>.S.Send(EventID.OnHireRefresh);
            SetDataDirty();
        }
    }
}
