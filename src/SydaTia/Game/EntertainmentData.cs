/*
 * Keeps one entertainment venue's level, prices, earnings totals and its open, close and
 * decoration cycle. Prices come from TDBusinessTable rows keyed by hotel, venue and level. An
 * unlocked venue runs a loop of one-second real-time timers: open counts down into close, close
 * counts down into open, and decoration counts down and then opens. Every start first calls
 * StopAll, so only one timer runs at a time. On load, CheckEntertainmentState subtracts offline
 * time from the saved countdowns to resume a phase; while GameData's hire flag is set, the venue
 * stays open with no timers.
 */
using Qarth;

namespace SydaTia.Game
{
    public class EntertainmentData : DataDirtyHandler
    {
        #region 变量
        /// <summary>
        /// Venue index; CheckNewData skips venues whose id is 0 or below.
        /// </summary>
        public int m_ID;
        public int m_HotelId;
        public int m_Level;
        /// <summary>
        /// Number of table rows for this venue; it stays 4 until CheckNewData reads the table.
        /// </summary>
        public int m_MaxLevel;
        public int m_TotalReceptionTimes;
        public string m_UpPrice;
        public string m_EarnPrice;
        /// <summary>
        /// Earnings at the next level; at the top level it equals the current earnings.
        /// </summary>
        public string m_EarnNextPrice;
        /// <summary>
        /// Running earnings total kept as a decimal string and added to with BigInteger arithmetic.
        /// </summary>
        public string m_TotalEarnPrice;

        public bool m_IsUnlock;
        public BusinessState m_BusinessState;

        /// <summary>
        /// Remaining seconds of each phase; they are saved so that CheckEntertainmentState can
        /// resume them after a restart.
        /// </summary>
        public int m_CloseTime;
        public int m_OpenTime;
        public int m_DecorateTime;

        /// <summary>
        /// Timer ids from Timer.S; -1 until a timer has been posted.
        /// </summary>
        private int m_CloseTimer = -1;
        private int m_OpenTimer = -1;
        private int m_DecorateTimer = -1;

        private TDBusiness m_Business;
        /// <summary>
        /// Row for level + 1; null at the top level.
        /// </summary>
        private TDBusiness m_BusinessNext;
        private BigInteger m_UpPriceBig;
        private BigInteger m_EarnPriceBig;
        #endregion
        public EntertainmentData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        #region 初始数据
        public void InitMyData(int index,int hotelId)
        {
            m_ID = index;
            m_HotelId = hotelId + 1;
            m_Level = 1;
            m_MaxLevel = 4;
            m_UpPrice = "0";
            m_EarnPrice = "0";
            m_EarnNextPrice = "0";
            m_TotalEarnPrice = "0";
            m_CloseTime = 0;
            m_OpenTime = 0;
            m_TotalReceptionTimes = 0;
            m_IsUnlock = false;
            m_BusinessState = BusinessState.Lock;
        }
        #endregion

        #region  检测是否有新的数据生成
        public void CheckNewData()
        {
            if (m_ID <= 0)
            {
                return;
            }
            // Without a row, the method returns before the hire listener is registered and before
            // any state is set.
            m_Business = TDBusinessTable.GetBusinessByID(m_HotelId, m_ID, m_Level);
            if (m_Business == null)
            {
                return;
            }

            // The level count is the number of rows this venue has in the table.
            m_MaxLevel = TDBusinessTable.m_TotalBusinessDic[m_HotelId][m_ID].Count;
            CheckPrice();
            // Listens for hire changes so that a hired venue drops its timers and stays open.
            TSingleton<EventSystem>.S.Register(EventID.OnHireRefresh, OnHireRefresh);
            // Runs after CheckPrice because starting a phase reads durations from m_Business.
            CheckEntertainmentState();
            
        }
        #endregion
        #region 等级 代价 收益信息
        public BigInteger GetMyUpPrice()
        {
            m_UpPriceBig = new BigInteger(m_UpPrice);
            return m_UpPriceBig;
        }
        public BigInteger GetMyEarnPrice()
        {
            m_EarnPriceBig= new BigInteger(m_EarnPrice);
            return m_EarnPriceBig;
        }

        public BigInteger GetMyEarnNextPrice()
        {
            return new BigInteger(m_EarnNextPrice);
        }
        #endregion
        #region 外部升级等级和接待客人次数
        public void AddLevel(int level=1)
        {
            m_Level+=level;
            // Clamps to the table's top level.
            if(m_Level>m_MaxLevel)
            {
                m_Level = m_MaxLevel;
            }
            CheckPrice(); DataAnalysisMgr.S.CustomEvent("BusinessUpgrade", string.Format("{0};{1};{2}", m_HotelId, m_ID, m_Level));
            SetDataDirty();
        }



        public void AddReceptionTimes(int count=1)
        {
            m_TotalReceptionTimes += count;
            SetDataDirty();
        }

        public void AddTotalEarnPrice(BigInteger amount)
        {
            // Parses the saved total, adds the amount and writes the sum back as a string.
            BigInteger total = new BigInteger(m_TotalEarnPrice);
            total += amount;
            m_TotalEarnPrice = total.ToString();
            SetDataDirty();
        }
        #endregion
        #region 升级等级到上限后计算上限代价和上限收益
        public void UnlockMyself()
        {
            // Set before CheckPrice so that m_UpPrice switches from the unlock cost to the next
            // level's cost.
            m_IsUnlock = true;
            CheckPrice();
            TMonoSingleton<FireHotel>.S.m_hotelView.OnHotelClick(HotelTypeInfo.Befo, m_ID);
            // An unlocked venue begins its first open phase at once.
            StartOpenEntertainment();
            DataAnalysisMgr.S.CustomEvent("BusinessUnlock", string.Format("{0};{1}", m_HotelId, m_ID));
            SetDataDirty();
        }
        private void CheckPrice()
        {
            m_Business = TDBusinessTable.GetBusinessByID(m_HotelId, m_ID, m_Level);
            m_BusinessNext = TDBusinessTable.GetBusinessByID(m_HotelId, m_ID, m_Level + 1);

            if (m_Business == null)
            {
                return;
            }
            m_EarnPrice = m_Business.earnPrice;
            
            // Level + 1 is clamped to m_MaxLevel, so next earnings equal current earnings at the
            // top. Example: m_MaxLevel 4 and level 4 read row 4.
            m_EarnNextPrice = TDBusinessTable.GetBusinessByID(m_HotelId, m_ID, (m_Level + 1) > m_MaxLevel ? m_Level : (m_Level + 1)).earnPrice;

            // While locked, the current row's upPrice is the unlock cost. Once unlocked, the next
            // row's upPrice is the upgrade cost, and at the top level m_UpPrice keeps its previous
            // value.
            if (!m_IsUnlock)
            {
                m_UpPrice = m_Business.upPrice;
            }
            else
            {
                TDBusiness nextBusiness = TDBusinessTable.GetBusinessByID(m_HotelId, m_ID, m_Level + 1);
                if (nextBusiness != null)
                {
                    m_UpPrice = nextBusiness.upPrice;
                }
            }

            // Sent on every recompute, including the one made on load.
            TSingleton<EventSystem>.S.Send(EventID.OnBusinessUpgrade);

            SetDataDirty();

        }

        public TDBusiness GetMyData()
        {

            return m_Business;
        }

        public TDBusiness GetMyNextData()
        {
            // At the top level no next row exists, so the level-1 row is returned instead.
            if(m_BusinessNext==null)
            {
                return TDBusinessTable.GetBusinessByID(m_HotelId, m_ID, 1);
            }
            return m_BusinessNext;
        }

        public int GetMyNeedStarNow()
        {

            // Unlocked venues need the next row's star level and locked ones the current row's;
            // the result is 0 when no row is loaded.
            if (m_IsUnlock)
            {
                if(m_BusinessNext!=null)
                    return m_BusinessNext.starLevelRequirement;
                else
                    return m_Business.starLevelRequirement;
            }
            else if (m_Business!=null)
                return m_Business.starLevelRequirement;
            return 0;
        }
        public BusinessState GetMyBusinessState()
        {
            return m_BusinessState;
        }

        
        #endregion



        #region 开启服务
        public void CheckEntertainmentState()
        {
            if (!m_IsUnlock)
            {
                return;
            }
            // Hire mode keeps the venue open without any countdown.
            if (DataClassHandler<GameData>.data.m_ISHire)
            {
                m_BusinessState = BusinessState.Open;
                return;
            }

            // An absence of 3600 or more starts a fresh open phase. Its StopAll zeroes the saved
            // decoration and close times, so the checks below find nothing, and CheckIsOpening
            // starts the open phase again at full length.
            if (DataClassHandler<GameData>.data.m_Offlinetime >= 3600)
            {
                StartOpenEntertainment();
            }

            // Resume order is decoration first, then close, then open.
            if(CheckIsDecorating())
            {
                return;
            }

            if(CheckIsClosing())
            {
                return;
            }
            if (CheckIsOpening())
            {
                return;
            }
        }

        public void StartCloseEntertainment(int time = 600)
        {
            StopAll();
            m_CloseTime = time;
            m_BusinessState = BusinessState.Close;

            // Listeners refresh money because the venue is no longer earning.
            TSingleton<EventSystem>.S.Send(EventID.OnMoneyRefresh);

            // Ticks once per real-time second. At zero the timer cancels itself and opens the
            // venue, and each tick notifies listeners and marks the data dirty so the remaining
            // time is saved.
            m_CloseTimer = Timer.S.Post2Really(x =>
            {
                m_CloseTime--;

                if (m_CloseTime <= 0)
                {
                    m_CloseTime = 0;
                    Timer.S.Cancel(m_CloseTimer);
                    StartOpenEntertainment();
                }
                TSingleton<EventSystem>.S.Send(EventID.OnBusinessTimeRefresh, m_ID);
                SetDataDirty();
            }, 1.0f, -1);

        }
        public void StartOpenEntertainment(int time = -1)
        {
            StopAll();
            // A negative time means a full open phase taken from the current level's openduration.
            if (time < 0)
            {
                time = m_Business.openduration;
            }

            // In hire mode no timer is posted, and OnHireRefresh sets the state instead.
            if(DataClassHandler<GameData>.data.m_ISHire)
            {
                OnHireRefresh(0, null);
                return;
            }
            m_OpenTime = time;
            m_BusinessState = BusinessState.Open;

            TSingleton<EventSystem>.S.Send(EventID.OnMoneyRefresh);

            m_OpenTimer = Timer.S.Post2Really(x =>
            {
                m_OpenTime--;
                if (m_OpenTime <= 0)
                {                    
                    m_OpenTime = 0;
                    // At zero, StartCloseEntertainment's StopAll cancels this timer before it
                    // posts the close timer for the level's closeDuration.
                    StartCloseEntertainment(m_Business.closeDuration);
                }
                TSingleton<EventSystem>.S.Send(EventID.OnBusinessTimeRefresh, m_ID);
                SetDataDirty();
            }, 1.0f, -1);
        }

        public void StartDecorate(int time = 0)
        {
            StopAll();
            // m_BusinessState is not changed here, so it keeps whatever it was before.
            m_DecorateTime = time;

            m_DecorateTimer = Timer.S.Post2Really(x =>
            {
                m_DecorateTime--;
                if (m_DecorateTime <= 0)
                {
                    m_DecorateTime = 0;
                    StopDecorate();
                }
                TSingleton<EventSystem>.S.Send(EventID.OnBusinessTimeRefresh, m_ID);
                SetDataDirty();
            }, 1.0f, -1);
        }

        public bool CheckIsDecorating()
        {
            // Subtracts offline time from the saved decoration time, clamped at 0. Example: 100
            // left and 30 offline resumes with 70; 30 left and 100 offline gives 0 and returns
            // false.
            int result = m_DecorateTime - DataClassHandler<GameData>.data.m_Offlinetime;
            m_DecorateTime = result > 0 ? result : 0;
            if (m_DecorateTime > 0)
            {
                StartDecorate(m_DecorateTime);
                return true;
            }
            return false;
        }

        public bool CheckIsOpening()
        {
            // Open time is not reduced by offline time. The saved remainder resumes as it is, a
            // full phase starts if none remains, and the method returns true either way.
            if (m_OpenTime > 0)
            {
                StartOpenEntertainment(m_OpenTime);
                return true;
            }
            else
            {
                StartOpenEntertainment();
                return true;
               
            }
        }

        public bool CheckIsClosing()
        {

            int result = m_CloseTime - DataClassHandler<GameData>.data.m_Offlinetime;
            m_CloseTime = result > 0 ? result : 0;
            if (m_CloseTime > 0)
            {
                // The remaining time is passed as an argument because StopAll inside
                // StartCloseEntertainment zeroes m_CloseTime before setting it again.
                StartCloseEntertainment(m_CloseTime);
                return true;
            }
            return false;
        }

        public void StopDecorate()
        {
            Timer.S.Cancel(m_DecorateTimer);
            // StartOpenEntertainment's StopAll also cancels the timers and zeroes the decoration
            // time.
            StartOpenEntertainment();
            m_DecorateTime = 0;

            SetDataDirty();
        }

        private void StopAll()
        {
            // Cancels all three timers and zeroes their countdowns, so a new phase never overlaps
            // one that is still ticking.
            Timer.S.Cancel(m_CloseTimer);
            Timer.S.Cancel(m_OpenTimer);
            Timer.S.Cancel(m_DecorateTimer);
            m_CloseTime = 0;
            m_OpenTime = 0;
            m_DecorateTime = 0;
        }

        private void OnHireRefresh(int key, params object[] param)
        {
            // Acts only when hire is on; turning hire off leaves the state as it is until a phase
            // is started elsewhere.
            if (DataClassHandler<GameData>.data.m_ISHire)
            {
                StopAll();
                if (m_IsUnlock)
                {
                    m_BusinessState = BusinessState.Open;
                }
                else
                {
                    m_BusinessState = BusinessState.Lock;
                }
                TSingleton<EventSystem>.S.Send(EventID.OnBusinessTimeRefresh);
            }
        }
        #endregion
    }
    

}
