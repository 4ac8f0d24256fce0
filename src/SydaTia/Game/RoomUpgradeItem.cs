/*
 * One row of the room upgrade list. It shows a room's name, type, level, earnings and progress,
 * plus one button that unlocks or upgrades the room. The price and level count depend on the
 * panel's switch mode: 1, 10 or as many levels as the coins buy. OnCellRenderRefresh binds the
 * cell to a room id and its panel, and the money, room-upgrade and switch events re-enter through
 * UpdateMyUI, OnSwitchChange and OnMoneyRefresh. For an unlocked room, CheckRate works out the
 * price on the work thread and Update hands the result to ThreadEnd; a locked room uses its unlock
 * price right away. CheckDetails then draws the row and CheckBtnState the button, and the
 * current/last state pairs let both skip redrawing when nothing changed.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Keeps one room's display state, and rereads the panel's m_SwitchType whenever it refreshes.
    /// </summary>
    public class RoomUpgradeItem : IUListItemView
    {
        [SerializeField]
        private Text m_RoomName;
        [SerializeField]
        private Text m_RoomTypeName;
        [SerializeField]
        private Text m_LevelText;
        [SerializeField]
        private Text m_NextStageText;
        /// <summary>
        /// Shows the earnings gained by buying the next m_AddLevelCount levels, prefixed with "+".
        /// </summary>
        [SerializeField]
        private Text m_ADDEarnText;
        [SerializeField]
        private Text m_BtnMoneyText;
        [SerializeField]
        private Text m_ButtonNameText;
        /// <summary>
        /// Shows the room's current earnings, from the same hotel call as m_EarnPrice.
        /// </summary>
        [SerializeField]
        private Text m_TotalPriceEarn;
        /// <summary>
        /// Shows m_UpPrice, the cost of the next click.
        /// </summary>
        [SerializeField]
        private Text m_BtnCost;
        [SerializeField]
        private Text m_RoomEarnText;
        /// <summary>
        /// Shown instead of the button root once a class 7 room reaches its max level.
        /// </summary>
        [SerializeField]
        private Text m_MaxText;

        /// <summary>
        /// Holds the "MoreUnlock" text while a locked room costs more than the coins held.
        /// </summary>
        [SerializeField]
        private Text m_LockText;
        /// <summary>
        /// Filled with the star count still needed while the hotel's stars are too few.
        /// </summary>
        [SerializeField]
        private Text m_StarsWarnText;

        [SerializeField]
        private Image m_Img;
        /// <summary>
        /// Fill for the current level within the room's level period; the next fill previews the
        /// level after buying m_AddLevelCount levels.
        /// </summary>
        [SerializeField]
        private Image m_ProgressFillImg;
        [SerializeField]
        private Image m_ProgressFillNextImg;
        [SerializeField]
        private UIButton m_UpgradeBtn;

        /// <summary>
        /// Button area, hidden at the max level.
        /// </summary>
        [SerializeField]
        private GameObject m_BtnNormalRoot;
        /// <summary>
        /// Lock and unlock roots are toggled as a pair by both check methods.
        /// </summary>
        [SerializeField]
        private GameObject m_LockRoot;
        [SerializeField] 
        private GameObject m_UnLockRoot;
        /// <summary>
        /// Mask shown in place of the normal view while the star requirement is unmet.
        /// </summary>
        [SerializeField]
        private GameObject m_NeedStarLockMask;
        [SerializeField]
        private GameObject m_StarLockRoot;

        /// <summary>
        /// -1 means no room is bound yet; CheckDetails returns early while it is negative.
        /// </summary>
        private int m_roomId = -1;
        private RoomBaseData m_RoomData;
        /// <summary>
        /// Cost of the next click: the unlock price for a locked room, otherwise the sum of
        /// per-level prices over m_AddLevelCount levels.
        /// </summary>
        private BigInteger m_UpPrice;
        /// <summary>
        /// Levels added by the next click: 1, up to 10, or as many as the coins afford in MAX mode.
        /// </summary>
        private int m_AddLevelCount = 1;
       
        /// <summary>
        /// The MAX loops store the running total here before checking coins, so it can include the
        /// level that went over budget.
        /// </summary>
        private BigInteger m_NextUpPrice;
        private BigInteger m_EarnPrice;
        private TDRoom m_TDRoom;


        /// <summary>
        /// Each current state is paired with a last state. CheckBtnState copies current into last
        /// at its end, and the guards in both check methods redraw only on a difference. None as
        /// the starting last value forces the first draw.
        /// </summary>
        private UpgradeItemState m_UpgradeitemState = UpgradeItemState.Unlock;
        private UpgradeItemState m_UpgradeitemStateLast = UpgradeItemState.None;
        private UpgradeItemState m_MoneyState = UpgradeItemState.MoneyEnough;
        private UpgradeItemState m_MoneyStateLast = UpgradeItemState.None;


        /// <summary>
        /// 切换状态
        /// </summary>
        private SwitchType m_SwitchType;

        private RoomUpgradePanel m_RoomPanel;
        /// <summary>
        /// 1 means a work-thread result is waiting for Update, -1 means idle, and -2 is set while a
        /// MAX calculation runs; Update acts only on values of 1 or more.
        /// </summary>
        private int ThreadNumber = -1;
        /// <summary>
        /// Written by CheckRate on the work thread and copied into m_UpPrice and m_AddLevelCount by
        /// ThreadEnd.
        /// </summary>
        private BigInteger m_ThreadUpPrice;
        private int m_ThreadAddLevelCount = 1;

        /// <summary>
        /// Stops InitMyself from registering the same handlers twice.
        /// </summary>
        private bool IsInit = false;
        /// <summary>
        /// Registers the click and the three event handlers once per init/hide cycle, and resets
        /// m_NextUpPrice.
        /// </summary>
        public void InitMyself()
        {
            if (!IsInit)
            {
                m_UpgradeBtn.onClick.AddListener(OnRoomUpgradeBtnClick);
                TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, OnMoneyRefresh);
                TSingleton<EventSystem>.S.Register(EventID.OnRoomUpgrade, UpdateMyUI);
                TSingleton<EventSystem>.S.Register(EventID.OnRoomSwithChange, OnSwitchChange);
                m_NextUpPrice = new BigInteger(0);
                IsInit = true;
            }
        }

        /// <summary>
        /// Undoes InitMyself and clears IsInit so the next InitMyself registers again. This removes
        /// every click listener on the button, not only this cell's.
        /// </summary>
        public void HideMyself()
        {
            m_UpgradeBtn.onClick.RemoveAllListeners();
            TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, OnMoneyRefresh);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnRoomUpgrade, UpdateMyUI);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnRoomSwithChange, OnSwitchChange);
            IsInit = false;
        }
        /// <summary>
        /// The list index is used directly as the room id. The method loads the room data and
        /// current earnings, then calls UpdateMyUI with no params so its event filters are skipped.
        /// </summary>
        public void OnCellRenderRefresh(int index, RoomUpgradePanel panel)
        {
            m_roomId = index;
            m_RoomPanel = panel;
            m_SwitchType = m_RoomPanel.m_SwitchType;
            m_RoomData = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomBaseDataById(m_roomId);
            m_EarnPrice =
                TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomEarnPrice(m_roomId, false, 1);
            m_TDRoom =  m_RoomData.GetMyRoomdata();
            UpdateMyUI( 0);
        }
        /// <summary>
        /// As the OnRoomUpgrade handler, param[0] is a room id. Events for other rooms are ignored,
        /// and in MAX mode every event with params is ignored. Called without params, as from
        /// OnCellRenderRefresh, it always continues unless no room data is bound.
        /// </summary>
        void UpdateMyUI(int key, params System.Object[] param)
        {
            if (param.Length != 0)
            {
                if (m_SwitchType == SwitchType.MAX)
                {
                    return;
                }

                if (m_roomId != (int)param[0])
                {
                    return;
                }
            }

            if (m_RoomData == null)
            {
                return;
            }
            
           
            // The level may have changed, so the table row and earnings are read again before
            // redrawing.
            m_TDRoom = m_RoomData.GetMyRoomdata();
            m_EarnPrice =
                TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomEarnPrice(m_roomId, false, 1);

            OnSwitchChange(0);
        }

        /// <summary>
        /// 当列表上有改变时，比如切换1，10，max
        /// </summary>
        /// <param name="key"></param>
        /// <param name="param"></param>
        void OnSwitchChange(int key, params System.Object[] param)
        {
            
            // The mode is read again because this also runs as the switch-change event handler.
            m_SwitchType = m_RoomPanel.m_SwitchType;
            // Only an active cell posts work-thread work; an inactive unlocked cell does nothing
            // here.
            if (this.gameObject.activeSelf)
            {

                if (m_RoomData.m_IsUnlock)
                {
                    // The button stays disabled until ThreadEnd brings the new price. ThreadEnd
                    // turns it back on only if the last money state was enough.
                    m_UpgradeBtn.enabled = false;

                    UpdateByNewThread();
                }

            }

            // A locked room's price does not depend on the mode, so it is set and drawn right away
            // without the work thread.
            if (!m_RoomData.m_IsUnlock)
            {
                m_UpPrice = m_RoomData.GetMyUpPrice();
                CheckDetails();
                CheckBtnState();
            }
        }

        /// <summary>
        /// 这里面只需要刷新按钮的状态是否可点击
        /// </summary>
        /// <param name="key"></param>
        /// <param name="param"></param>
        void OnMoneyRefresh(int key, params System.Object[] param)
        {
            
            // In MAX mode the affordable level count depends on the coins, so a money change may
            // need a full recalculation. The cases are: below the cap more levels may now be
            // affordable; at the cap the price may now exceed the coins; or the room sits exactly
            // at the cap. For example, level 10, cap 15 and 3 added gives 13 < 15, so it
            // recalculates.
            m_SwitchType = m_RoomPanel.m_SwitchType;

           if (m_SwitchType == SwitchType.MAX)
            {
                if (
                    m_RoomData.m_Level + m_AddLevelCount < m_RoomData.CanUpMaxLevelNow())
                {
                    OnSwitchChange(0);
                }
                else if (
                    m_RoomData.m_Level + m_AddLevelCount >= m_RoomData.CanUpMaxLevelNow() &&
                    m_UpPrice > DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId))
                {
                    OnSwitchChange(0);
                }
                else if (
                    m_RoomData.m_Level  == m_RoomData.CanUpMaxLevelNow() )
                {
                    OnSwitchChange(0);
                }
            }
          
            
           // Runs in every mode. In X1 and X10 the price does not depend on coins, so only the
           // button needs updating.
           CheckBtnState();
            
        }

        #region 列表检查子项

        /// <summary>
        /// 这里单独检查一下按钮的状态
        /// </summary>
        private void CheckBtnState()
        {
            // Star requirement comes first. When stars are short, the button goes grey and the
            // method returns before the last-state copy at its end.
            if (m_RoomData.GetNeedStarNow() > TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar)
            {
                m_UpgradeBtn.enabled = false;
                //按钮变灰
                m_UpgradeBtn.image.sprite = GameExtensions.FindSprite(TMonoSingleton<GameplayMgr>.S.m_SpriteRes,
                                                                                       "CommonSpritesData",
                                                                                       "BtnUpgradeGrey");
                //显示星级需求
                m_StarLockRoot.gameObject.SetActive(false);
                m_NeedStarLockMask.gameObject.SetActive(true);
                m_StarsWarnText.text = string.Format(TDLanguageTable.Get("needstar"),
                                                               m_RoomData.GetNeedStarNow().ToString());
                m_UpgradeitemStateLast = UpgradeItemState.StarLock;
                // The star lock stays the last state, so the next check after a rate up restores the button.
                return;
            }
            else
            {
                // Same class 7 max-level test as CheckDetails' MAX display. Here only the button
                // goes grey.
                if (m_RoomData.m_Level>= m_RoomData.m_MaxLevel
                    && m_RoomData.m_ClassID == 7)
                {
                    m_UpgradeBtn.enabled = false;
                    m_UpgradeBtn.image.sprite = GameExtensions.FindSprite(TMonoSingleton<GameplayMgr>.S.m_SpriteRes,
                                                                          "CommonSpritesData",
                                                                          "BtnUpgradeGrey");
                    m_MoneyStateLast = UpgradeItemState.Max;
                   
                }
                else
                {
                    m_StarLockRoot.gameObject.SetActive(true);
                    m_NeedStarLockMask.gameObject.SetActive(false);
                    // The lock and unlock roots are toggled only when the lock state changed since
                    // the last check.
                    if (m_UpgradeitemStateLast != m_UpgradeitemState)
                    {

                        if (m_RoomData.m_IsUnlock)
                        {
                            m_LockRoot.gameObject.SetActive(false);
                            m_UnLockRoot.gameObject.SetActive(true);
                        }

                    }
                    // Compares the price with the coins of the current currency id from
                    // GlobalVariableControl.
                    if (m_UpPrice > DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId))
                    {
                     
                      m_MoneyState = UpgradeItemState.MoneyShort;
                           
                        // Redraws only if the money state or lock state changed, so a repeat check
                        // with the same outcome does no sprite lookup.
                        if (m_MoneyStateLast != m_MoneyState||   m_UpgradeitemStateLast != m_UpgradeitemState)

                        {
                            
                            m_UpgradeBtn.enabled = false;
                            //按钮变灰
                            m_UpgradeBtn.image.sprite = GameExtensions.FindSprite(TMonoSingleton<GameplayMgr>.S.m_SpriteRes,
                                                                                  "CommonSpritesData",
                                                                                  "BtnUpgradeGrey");
                            
                            // A locked room the player cannot afford shows the lock root with the
                            // "MoreUnlock" text and the UNLOCK label.
                            if (!m_RoomData.m_IsUnlock)
                            {
                                m_LockRoot.gameObject.SetActive(true);
                                m_UnLockRoot.gameObject.SetActive(false);
                                m_LockText.text = TDLanguageTable.Get("MoreUnlock");
                                TSingleton<UIShowControl>.S.AutoTransLation(m_ButtonNameText, "UNLOCK");
                            }
                            else
                            {
                                m_LockRoot.gameObject.SetActive(false);
                                m_UnLockRoot.gameObject.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                      
                        m_MoneyState = UpgradeItemState.MoneyEnough;
                            
                        if (m_MoneyStateLast != m_MoneyState||   m_UpgradeitemStateLast != m_UpgradeitemState)

                        {
                            
                            m_UpgradeBtn.enabled = true;
                            //按钮绿色
                            m_UpgradeBtn.image.sprite = GameExtensions.FindSprite(TMonoSingleton<GameplayMgr>.S.m_SpriteRes,
                                                                                  "CommonSpritesData", "BtnUpgrade");
                            
                            // For a locked room the unlock sprite replaces the green one set just
                            // above, and the lock root is hidden so the button shows.
                            if (!m_RoomData.m_IsUnlock)
                            {
                                m_UpgradeBtn.image.sprite = GameExtensions.FindSprite(TMonoSingleton<GameplayMgr>.S.m_SpriteRes,
                                                                                      "CommonSpritesData", "BtnUnlock");
                                m_LockRoot.gameObject.SetActive(false);
                            }
                        }
                    }
                }

            }
           // Copying current into last is what makes the change guards above work; the star-lock
           // path returns before reaching this.
           if (m_UpgradeitemStateLast != m_UpgradeitemState)
            {
                m_UpgradeitemStateLast = m_UpgradeitemState;
            }
            if (m_MoneyStateLast != m_MoneyState)
            {
                m_MoneyStateLast = m_MoneyState;
            }
        }

        /// <summary>
        /// 这里检查的是除了按钮状态外所有的状态
        /// </summary>
        private void CheckDetails()
        {
           
            // Needs a bound room id and an existing row in the room base table; otherwise nothing
            // is drawn beyond the button root.
            if (m_roomId < 0)
                return;
            m_BtnNormalRoot.gameObject.SetActive(true);
            if (TDRoomBaseTable.GetData(m_roomId) == null)
            {
                return;
            }

            m_RoomName.text = TDRoomBaseTable.GetData(m_roomId).roomIDName.ToString();
            TSingleton<UIShowControl>.S.AutoTransLation(m_RoomTypeName, m_TDRoom.roomState);
         
            m_BtnCost.text = StringHelper.FormatBigMoney(m_UpPrice);
           

            m_RoomEarnText.text = StringHelper.FormatBigMoney(m_EarnPrice);
            // Unlocked rooms show level, progress and earnings; the lock roots are toggled only
            // when the state changed.
            if (m_RoomData.m_IsUnlock)
            {

                m_UpgradeitemState = UpgradeItemState.Unlock;
                if (m_UpgradeitemState != m_UpgradeitemStateLast)
                {
                    m_MaxText.gameObject.SetActive(false);
                    m_UnLockRoot.gameObject.SetActive(true);
                    m_LockRoot.gameObject.SetActive(false);

                }

                 m_TDRoom = m_RoomData.GetMyRoomdata();
                // Progress within the current period. For example, with period start 20,
                // periodLevelCount 11 and level 25, the fill is (25-20)/10 = 0.5; adding 3 levels
                // makes the next fill (28-20)/10 = 0.8.
                m_ProgressFillImg.fillAmount = (float)(m_RoomData.m_Level - m_TDRoom.roomPeriodLevelStart) / (float)(m_TDRoom.periodLevelCount-1);
                m_ProgressFillNextImg.fillAmount = (float)(m_RoomData.m_Level + m_AddLevelCount- m_TDRoom.roomPeriodLevelStart)/ (float)(m_TDRoom.periodLevelCount - 1);


                TSingleton<UIShowControl>.S.AutoTransLation(m_ButtonNameText, "UPGRADE");
                m_BtnCost.text = StringHelper.FormatBigMoney(m_UpPrice);

                // The gain is the earnings at level plus m_AddLevelCount, from
                // GetRoomNextEarnPrice, minus the current earnings. For example, 160 next against
                // 100 now shows "+60".
                m_ADDEarnText.text = string.Format("+{0}",
                    StringHelper.FormatBigMoney(
                        TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomNextEarnPrice(
                            m_RoomData.GetMyEarnPriceByLevel(m_RoomData.m_Level + m_AddLevelCount), m_roomId) -
                        TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomEarnPrice(m_roomId, false, 1)));

                m_TotalPriceEarn.text = StringHelper.FormatBigMoney(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomEarnPrice(m_roomId, false, 1));
               
                string _levelstring = m_RoomData.m_Level.ToString();


                // At the max level of class 7 the button root is hidden, the level shows as "MAX",
                // and the state becomes Max, which differs from last and so counts as a change on
                // the next check.
                if (m_RoomData.m_Level >= m_RoomData.m_MaxLevel && m_RoomData.m_ClassID == 7)
                {
                    m_BtnNormalRoot.gameObject.SetActive(false);
                    m_MaxText.gameObject.SetActive(true);
                    _levelstring = "MAX";
                    m_UpgradeitemState = UpgradeItemState.Max;
                  
                }
                else
                {
                    m_MaxText.gameObject.SetActive(false);
                }


                // Renders as, for example, "LV.25  +3", with the added count in green.
                m_LevelText.text = string.Format("LV.{0}  <color=#1F7B2E>+{1}</color> ", _levelstring, m_AddLevelCount);
                
                    // If the hotel's room table has the next class ID, the text shows the period's
                    // last level, start plus count minus 1, before that class's translated name.
                    // For example, start 20 and count 11 gives "LV.30 Unlock". Otherwise it shows
                    // the highest-type text.
                    if (TDRoomTable.m_TotalRoomDic[m_RoomData.m_HotelId].ContainsKey(m_RoomData.m_ClassID+1))
                    {
                        TDRoom _nextTDRoom = TDRoomTable.GetRoomDataByID(m_RoomData.m_HotelId,m_RoomData.m_ClassID+1);
                        m_NextStageText.text =
                        string.Format(" LV.{0} Unlock{1}", (m_TDRoom.roomPeriodLevelStart+m_TDRoom.periodLevelCount - 1),
                            TDLanguageTable.Get(_nextTDRoom.roomState));
                    }
                    else
                    {
                        m_NextStageText.text =
                            TDLanguageTable.Get("Highest room type");
                    }


                // The room image sprite is looked up by the name "RoomClass" plus the class ID.
                m_Img.sprite =
                    GameExtensions.FindSprite(TMonoSingleton<GameplayMgr>.S.m_SpriteRes, "CommonSpritesData",
                                              "RoomClass" + m_RoomData.m_ClassID);


            }
            else
            {
                // Locked rooms show the lock view with the UNLOCK label and an empty progress bar.
                m_UpgradeitemState = UpgradeItemState.Lock;
                if (m_UpgradeitemStateLast != m_UpgradeitemState)
                {

                    m_LockRoot.gameObject.SetActive(true);
                    m_UnLockRoot.gameObject.SetActive(false);
                    m_MaxText.gameObject.SetActive(false);
                }


                // The lock root stays only while coins are short. When the unlock is affordable it
                // is hidden so the button drawn by CheckBtnState shows through.
                if (m_UpPrice > DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId))
                {

                    m_LockText.text = TDLanguageTable.Get("MoreUnlock");
                }
                else
                {
                    m_LockRoot.gameObject.SetActive(false);
                }
                m_Img.sprite = GameExtensions.FindSprite(TMonoSingleton<GameplayMgr>.S.m_SpriteRes, "CommonSpritesData",
                                                         "RoomLock" + m_RoomData.m_ClassID);

                TSingleton<UIShowControl>.S.AutoTransLation(m_ButtonNameText, "UNLOCK");

                m_ProgressFillImg.fillAmount = 0f;


            }
            
        }
        #region btn event
        /// <summary>
        /// 单独处理一下升级事件
        /// </summary>
        void OnRoomUpgradeBtnClick()
        {

            // The effect plays on every click, even when the coins are short.
            TMonoSingleton<EffectControl>.S.PlayShockWaveEffect(m_UpgradeBtn.transform);
            // Coins are checked again at click time, because they can change after the button was
            // drawn.
            if (DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId) >= m_UpPrice)
            {

                // AddLevel receives the count as it stands at the moment of the click.
                int _addlevelcount = m_AddLevelCount;
                
                        // Coins are taken away by adding a negative amount without a refresh; a
                        // single OnMoneyRefresh goes out at the end.
                        DataClassHandler<GameData>.data.AddCoinsNoRefresh(-m_UpPrice,
                                                                          TSingleton<GlobalVariableControl>.S.MoneyId);
                        
                        if (!m_RoomData.m_IsUnlock)
                        {

                            // A locked room is unlocked rather than levelled; the same m_UpPrice
                            // paid for the unlock.
                            m_RoomData.UnlockRoom();
                        }
                        else
                        {
                            m_RoomData.AddLevel(_addlevelcount);

                            // OnHotelRoomUp is sent 0.5 later with the room's ID and class ID,
                            // read when it fires.
                            TMonoSingleton<global::Qarth.Timer>.S.Post2Scale((x) =>
                            {
                            TSingleton< EventSystem>.S.Send(EventID.OnHotelRoomUp,
                                                                m_RoomData.m_ID, m_RoomData.m_ClassID);
                            }, 0.5f);
                    }

                // Every registered cell, this one included, rechecks its button against the new
                // coin total.
                TSingleton<EventSystem>.S.Send(EventID.OnMoneyRefresh);


            }
        }
        #endregion
        
         /// <summary>
         /// Runs on the work thread through CheckTread. It computes the price and count for the
         /// given mode into locals, then publishes them and sets ThreadNumber.
         /// </summary>
         void CheckRate(SwitchType switchtype)
        {
            // The work thread builds the price and level count in these, and ThreadEnd shows them in the main
            // thread, so the panel and the upgrade never read a half-built pair.
            BigInteger upPrice = m_UpPrice;
            int addLevelCount = m_AddLevelCount;
            switch (switchtype)
            {
                case SwitchType.X1:
                {
                    upPrice = m_RoomData.GetMyUpPrice();
                    addLevelCount = 1;
                    break;
                }
                case SwitchType.X10:
                {
                    addLevelCount = 10;
                    // X10 is capped by the levels left before CanUpMaxLevelNow. For example, level
                    // 95 with cap 100 buys 5 levels, priced at levels 95 to 99.
                    if (m_RoomData.CanUpMaxLevelNow() - m_RoomData.m_Level < 10)
                    {
                        addLevelCount = m_RoomData.CanUpMaxLevelNow() - m_RoomData.m_Level;
                    }

                    upPrice = 0;
                    for (int i = 0; i < addLevelCount; i++)
                    {
                        
                                    upPrice += m_RoomData.GetMyUpPriceByLevel(m_RoomData.m_Level + i);
                     
                      
                    }

                    // At or past the cap the loop does not run, so the count falls back to one
                    // level at the single price.
                    if (addLevelCount < 1)
                    {
                        addLevelCount = 1;
                        upPrice = m_RoomData.GetMyUpPrice();
                    }

                    break;
                }
                case SwitchType.MAX:
                {
                        
                        // Marks a MAX calculation in progress; Update ignores values below 1.
                        ThreadNumber = -2;
                        
                        // MAX always includes the first level, even if unaffordable, and then adds
                        // levels while the total stays within the coins. For example, coins 100
                        // with prices 30, 40, 50 gives 30, then 70, then 120, which is over, so it
                        // settles on 70 for 2 levels.
                        int MaxLevelCount = m_RoomData.CanUpMaxLevelNow()- m_RoomData.m_Level;
                        addLevelCount = 1;
					
                        upPrice = m_RoomData.GetMyUpPrice();
                        int RealCount = 1;
                        for (int i = 1; i < MaxLevelCount; i++)
                        {	
                            RealCount++;
                            addLevelCount = RealCount;
                            upPrice += m_RoomData.GetMyUpPriceByLevel(m_RoomData.m_Level+i);
                            m_NextUpPrice = upPrice;

                            if (upPrice > DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId))
                            {
                                upPrice -= m_RoomData.GetMyUpPriceByLevel(m_RoomData.m_Level+i);
                                RealCount--;
                                addLevelCount = RealCount;
                                break;
                            }
                        }
                        break;
                }
               
            }
             
            // Results are stored first and ThreadNumber is set to 1 last, so Update finds a
            // complete pair.
            m_ThreadUpPrice = upPrice;
            m_ThreadAddLevelCount = addLevelCount;
            ThreadNumber = 1;

        }

       
        /// <summary>
        /// Coroutine form of the CheckRate calculation. It writes m_UpPrice and m_AddLevelCount
        /// directly, yields every few levels to spread the loops over frames, and finishes with
        /// CheckDetails then CheckBtnState.
        /// </summary>
        IEnumerator CheckUpgradeState()
        {
            switch (m_SwitchType)
            {
                case SwitchType.X1:
                {
                    m_UpPrice = m_RoomData.GetMyUpPrice();
                    m_AddLevelCount = 1;
                    break;
                }
                case SwitchType.X10:
                {
                    
                    m_AddLevelCount = 10;
                    if (m_RoomData.CanUpMaxLevelNow() - m_RoomData.m_Level < 10)
                    {
                        m_AddLevelCount = m_RoomData.CanUpMaxLevelNow() - m_RoomData.m_Level;
                    }

                    m_UpPrice = 0;
                    for (int i = 0; i < m_AddLevelCount; i++)
                    {
                            
                            m_UpPrice += m_RoomData.GetMyUpPriceByLevel(m_RoomData.m_Level + i);
                     
                        // Yields when i is 0 and 5, so a full 10-level sum spans two yields.
                        if (i % 5 == 0)
                        {
                            yield return 1;
                        }
                    }
                     
                    if (m_AddLevelCount < 1)
                    {
                        m_AddLevelCount = 1;
                        m_UpPrice =  m_RoomData.GetMyUpPrice();
                    }
                    
                    break;
                }
                case SwitchType.MAX:
                {
                    int MaxLevelCount = m_RoomData.CanUpMaxLevelNow()- m_RoomData.m_Level;
                    
                    m_AddLevelCount = 1;
                    
                    // Checks the previous price before recalculating; if it was unaffordable, the
                    // button goes grey while the sum is built.
                    if ( m_UpPrice > DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId))
                    {
                        m_UpgradeBtn.enabled = false;
                        m_UpgradeBtn.image.sprite = GameExtensions.FindSprite(TMonoSingleton<GameplayMgr>.S.m_SpriteRes,
                                                                              "CommonSpritesData",
                                                                              "BtnUpgradeGrey");
                    }
                    
                    
                    m_UpPrice = m_RoomData.GetMyUpPrice();
                    int RealCount = 1;
                    for (int i = 1; i < MaxLevelCount; i++)
                    {	
                        
                        RealCount++;
                        m_AddLevelCount = RealCount;
                        m_UpPrice += m_RoomData.GetMyUpPriceByLevel(m_RoomData.m_Level+i);
                        
                            // Yields every 25 levels, so long MAX ranges are summed across several
                            // frames.
                            if (i % 25 == 0)
                            {
                            yield return 1;
                            }
                            if (m_UpPrice > DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId))
                            {
                                m_UpPrice -= m_RoomData.GetMyUpPriceByLevel(m_RoomData.m_Level+i);
                                RealCount--;
                                m_AddLevelCount = RealCount;
                                break;
                            }
                    }

                    // The button turns green again only if the last check found enough money;
                    // CheckBtnState then settles the final look.
                    if (m_MoneyStateLast == UpgradeItemState.MoneyEnough)
                    {
                        m_UpgradeBtn.enabled = true;
                        //按钮绿色
                        m_UpgradeBtn.image.sprite = GameExtensions.FindSprite(TMonoSingleton<GameplayMgr>.S.m_SpriteRes,
                                                                              "CommonSpritesData", "BtnUpgrade");
                    }

                    break;
                }
              
            }
            CheckDetails();
            CheckBtnState();
        }

        /// <summary>
        /// Wraps CheckRate for PostAction. The mode is read when the worker runs, not when the
        /// action is posted.
        /// </summary>
        void CheckTread()
        {
            CheckRate(m_SwitchType);
        }

        void UpdateByNewThread()
        {
            // Queues the calculation on the ThreadMgr work thread; Update later sees ThreadNumber
            // at 1 and calls ThreadEnd.
            TSingleton<ThreadMgr>.S.workThread.PostAction(CheckTread);
        }

        /// <summary>
        /// Copies the work-thread result into the live fields, then redraws the details and the
        /// button. The key and param arguments are not read.
        /// </summary>
        void ThreadEnd(int key, params System.Object[] param)
        {
            m_UpPrice = m_ThreadUpPrice;
            m_AddLevelCount = m_ThreadAddLevelCount;
            // Turns the button back on only if the last check found enough money; CheckBtnState
            // then corrects it for stars, max level or changed coins.
            if (m_MoneyStateLast == UpgradeItemState.MoneyEnough)
            {
                m_UpgradeBtn.enabled = true;
            }

            CheckDetails();

            CheckBtnState();
        }

        /// <summary>
        /// Polls for a finished work-thread result. It calls ThreadEnd once and resets ThreadNumber
        /// to -1, so one result is not applied twice.
        /// </summary>
        private void Update()
        {
            if (ThreadNumber >= 1)
            {
                ThreadEnd(0);
                ThreadNumber = -1;
            }
        }
        #endregion
    }
}
