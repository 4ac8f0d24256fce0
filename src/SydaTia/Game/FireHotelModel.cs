/*
 * Runs hotel cleaning staff: PersonClearRoom picks unlocked rooms at random, one at a time, and
 * asks a registered callback to spawn a cleaner for each. PersonClesion is the cleaner on screen.
 * It animates a Spine character through a finite-state machine and steps it along a staircase path
 * on a fixed real-time tick. It also keeps its canvas sorting order tied to its height and runs a
 * timed progress ring that ends in a coin reward. After a one-second delay, StartPerson leads into
 * InitInfo, SetParent, SetPer and ClearIn, and ClearIn runs twice: once to walk in and once to
 * walk out and be destroyed. The remaining classes are data holders, most of them registering with
 * the player data dirty recorder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Has no Update of its own: FrameUpdate must be called each frame for rooms to be drawn, and
    /// SetPerson must be called when a cleaner finishes so the next room can be drawn.
    /// </summary>
    public class PersonClearRoom
    {
        /// <summary>
        /// Working copy of the room coordinate pairs; each drawn pair is removed, so no room
        /// repeats within one StartClear cycle.
        /// </summary>
        [HideInInspector] public List<int[]> m_unLockRooms;
        /// <summary>
        /// Value passed as the third element of the creation request; StartClear sets it to 10.
        /// </summary>
        [HideInInspector] public int m_lengTime;
        /// <summary>
        /// Counts BeginStart calls since StartClear; the fifth call closes the frame loop, so at
        /// most four cleaners are requested per cycle.
        /// </summary>
        [HideInInspector] public int m_count;
        /// <summary>
        /// Have while a cleaner is out; FrameUpdate draws no new room until SetPerson puts it back
        /// to None.
        /// </summary>
        [HideInInspector] public PersonClear m_personClear;
        [HideInInspector] public bool m_update;
        [HideInInspector] public string m_skinName;
        [HideInInspector] public int[] m_array;
        /// <summary>
        /// Position of the last drawn pair in m_unLockRooms, or -1 before the first StartClear.
        /// </summary>
        [HideInInspector] public int m_index = -1;

        /// <summary>
        /// Copies the rooms into a new list so that later removals leave the caller's list
        /// untouched, resets the counters, and arms the frame loop; the first room is drawn on the
        /// next FrameUpdate.
        /// </summary>
        public void StartClear(List<int[]> unLockRooms)
        {
            m_unLockRooms = new List<int[]>();
            m_skinName = "default";
            m_unLockRooms.AddRange(unLockRooms);
            m_lengTime = 10;
            m_count = 0;
            m_index = 0;
            m_personClear = PersonClear.None;
            OpenFrame();
        }

        public void BeginStart()
        {
            m_count++;
            if(m_count > 4) {
                CloseFrame();
                return;
            }
            // With no rooms left this returns without closing, but m_count keeps rising on each
            // frame, so the loop still closes once the count passes 4.
            if(m_unLockRooms.Count <= 0) {
                return;
            }
            // Rounding a float from -0.4 to Count-0.6 gives an index from 0 to Count-1; for Count
            // 3 the range -0.4..2.4 rounds to 0, 1 or 2, and for Count 1 it always gives 0.
            m_index = Mathf.RoundToInt(UnityEngine.Random.Range(-0.4f, m_unLockRooms.Count - 0.6f));
            m_array = m_unLockRooms[m_index];
            m_personClear = PersonClear.Have;
            // Removes the drawn array from the list by reference, so the same room cannot be drawn
            // again in this cycle.
            m_unLockRooms.Remove(m_array);
            StartCreatPerson();
        }

        public void RoomRandom()
        {
        }

        public void OpenFrame()
        {
            m_update = true;
        }


        public void CloseFrame()
        {
            m_update = false;
        }

        /// <summary>
        /// Draws a room only when the loop is armed and no cleaner is out, so cleaners are sent one
        /// after another, never in parallel.
        /// </summary>
        public void FrameUpdate()
        {
            if(m_update && !m_personClear.Equals(PersonClear.Have)) {
                BeginStart();
            }
        }


        /// <summary>
        /// Packs this scheduler, the room pair and the duration into an ArrayList in that order and
        /// hands it to the action stored in model slot 10; the receiver depends on that order.
        /// </summary>
        public void StartCreatPerson()
        {
            Action<ArrayList> createCleaner = TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_args[10];
            ArrayList array = new ArrayList();
            array.Add(this);
            array.Add(m_array);
            array.Add(m_lengTime);
            createCleaner.Invoke(array);
        }

        /// <summary>
        /// A true argument does nothing; false pays the current hotel the room's earn price, using
        /// index first*4+second, so the pair [2,1] gives room 9.
        /// </summary>
        public void StartPerson(bool openOrClose)
        {
            if(openOrClose) {
                return;
            }
            //打扫加钱
            DataClassHandler<GameData>.data.AddCoins(
                TSingleton<GlobalVariableControl>.S.m_CurrentHotel.
                GetRoomEarnPrice(m_array[0] * 4 + m_array[1],
                true, 1),
                TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID);
        }

        /// <summary>
        /// Passing true leaves the cleaner counted as out; otherwise the state goes back to None
        /// and the next FrameUpdate sends the next cleaner.
        /// </summary>
        public void SetPerson(bool leave = false)
        {
            if(leave) {
                return;
            }
            this.m_personClear = PersonClear.None;
        }
    }

    /// <summary>
    /// Cleaner character component: Update ticks the animation FSM, then the movement step, then
    /// the timers. ClearIn sets up each walk through MoveInfo, and MoveState carries it out tick by
    /// tick.
    /// </summary>
    public class PersonClesion : MonoBehaviour
    {
        /// <summary>
        /// Called with true when InitInfo shows the character and with false when the progress
        /// timer runs out in PersonCheck.
        /// </summary>
        [HideInInspector] public Action<bool> m_moveHandler;
        [HideInInspector] public Action m_leaveHandler;
        /// <summary>
        /// Called just before the object is destroyed at the end of a leg that does not keep it
        /// active.
        /// </summary>
        [HideInInspector] public Action<bool> m_creatOrDesHandler;
        /// <summary>
        /// Receives every new local position set while walking, pausing or arriving.
        /// </summary>
        [HideInInspector] public Action<Vector3> m_movePosHandler;
        [HideInInspector] public Action m_personCheckHandler;
        /// <summary>
        /// Runs when a leg ends with the object kept active; StartPerson sets it to call ClearIn
        /// again, which starts the return leg.
        /// </summary>
        [HideInInspector] public Action m_actHandler;
        /// <summary>
        /// True from MoveInfo until the current leg finishes.
        /// </summary>
        [HideInInspector] public bool m_personStating;
        [HideInInspector] public bool m_runLoop = true;
        [HideInInspector] public int m_index;
        /// <summary>
        /// False only during the side-to-side loop phase of MoveState; the loop's end sets it back
        /// to true.
        /// </summary>
        private bool moveOnline = true;
        private bool moveLoop;
        private bool move;
        private bool pause;
        /// <summary>
        /// Axis toggles for the staircase path: moveSx selects x steps on the way to the pause
        /// point, and moveSy selects y steps on the way to the target.
        /// </summary>
        private bool moveSx = true;
        private bool moveSy = true;
        /// <summary>
        /// Whether the object stays active when the leg ends; false leads to Destroy.
        /// </summary>
        private bool moveAc;
        /// <summary>
        /// Arms the progress timer checked in PersonCheck.
        /// </summary>
        private bool movePer;
        private bool moveCanvas;
        private float m_lastCanvasTime;
        private float m_currentCanvasTime;
        private float m_lastTime;
        private float m_currentTime;
        private float m_targetDuration;
        private float m_pauseDuration = 1;
        private float m_lastPersonTime;
        private float m_currentPersonTime;
        /// <summary>
        /// Counts ClearIn calls: the value 1 marks the walk-in leg, and any later value marks the
        /// walk-out leg.
        /// </summary>
        private float m_moveCount;
        private float m_pauseElapsed;
        private float m_targetElapsed;
        /// <summary>
        /// Distance moved per step; arrival thresholds are multiples of it (3 per axis and 10
        /// overall).
        /// </summary>
        private float MOVE_STX = 2f;
        private float SHOW_MOVE = 2f;
        /// <summary>
        /// Sorting orders used on arrival for Befo rooms: SO_LAYERSEC (5) on the first leg and
        /// SO_LAYERFIR (7) afterwards.
        /// </summary>
        private int SO_LAYERFIR = 7;
        private int SO_LAYERSEC = 5;
        private int m_moveRandomIndex;
        private int m_moveRandomEatIndex;
        private int m_curId;
        private int m_targetId;
        public string spineSkinName;
        private string pauseStateStartName;
        private string pauseStateEndName;
        private string targetStateStartName;
        private string targetStateEndName;
        private Vector3 loaPos;
        private Vector3 targetPos;
        private Vector3 targetStagingPos;
        private Vector3 targetPause;
        private Vector3 pausePos;
        private HotelTypeInfo m_curTypeInfo;
        private Canvas m_canvas;
        private FirBarView m_firBarView;
        private Spine.Unity.SkeletonGraphic m_skeletonGraphic;
        private GameObject m_curroom;
        private GameObject m_currFx;
        private FirBackView m_firbackView;
        private Pos m_posModel;
        private StateFSM m_stateFSM = new StateFSM();
        private ChatView m_chatView;
        private SpineClean m_spineClean;

        #region 单例的Mono模式 Awake
        /// <summary>
        /// Registers one PersonState for each of eight animation names, keyed by the enum's
        /// ToString, so every ChangeState name used later must be one of them. It also shrinks the
        /// skeleton to 0.8, takes child 0 as the effect object and finds the ChatView even when it
        /// is inactive.
        /// </summary>
        void Awake()
        {
            m_skeletonGraphic = this.GetComponentInChildren<Spine.Unity.SkeletonGraphic>();
            m_canvas = m_skeletonGraphic.GetComponent<Canvas>();
            m_stateFSM.Register(SpineClean.clean_1.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineClean.clean_2.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.idle_1.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.idle_2.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.walk_1.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.walk_2.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineClean.walk_clean_1.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineClean.walk_clean_2.ToString(), new PersonState(m_stateFSM));
            m_skeletonGraphic.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            m_currFx = transform.GetChild(0).gameObject;
            this.transform.localScale = Vector3.one;
            m_chatView = this.transform.GetComponentInChildren<ChatView>(true);
        }
        #endregion

        #region 单例的Mono模式 Update
        /// <summary>
        /// 每帧更新状态机
        /// </summary>
        void Update()
        {
            // The FSM is updated before movement, so a state set by MoveState is first applied on
            // the next frame.
            m_stateFSM.UpdateState();
            MoveCheck();
            PersonCheck();
        }

        /// <summary>
        /// When the progress timer runs out, stops it, pays out visually through the money effect,
        /// and lets ClosePer re-arm it for Befo rooms. It also refreshes the canvas sorting order
        /// every 0.2 seconds while movement layering is on.
        /// </summary>
        private void PersonCheck()
        {
            if(movePer && Time.realtimeSinceStartup - m_lastPersonTime > m_currentPersonTime) {
                movePer = false;
                // A zero target duration makes the current arrival phase end on its next tick,
                // because the elapsed time is already at least 0.
                m_targetDuration = 0;
                if(m_moveHandler != null) {
                    SetParent();
                    ClosePer();
                    m_moveHandler(false);
                    // The coin effect is parented to this character at scale 20, and the displayed
                    // amount is the earn price of m_curId.
                    GameObject moneyEffect = UnityExtensions.LoadRes("GetMoneyEffect");
                    moneyEffect.transform.SetParent(transform);
                    moneyEffect.transform.localScale = new Vector3(20f, 20f, 20f);
                    moneyEffect.transform.localPosition = Vector3.zero;
                    TMonoSingleton<EffectControl>.S.ShowMoneyCountEffect(transform, new Vector3(0, 30f), TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomEarnPrice(m_curId, false, 1));
                }
            }
            if(moveCanvas && Time.realtimeSinceStartup - m_lastCanvasTime > m_currentCanvasTime) {
                SetCanvasLayer();
            }
        }

        /// <summary>
        /// Moving the start time back to -99 adds about 99 seconds to the elapsed time, so the
        /// timer runs out at the next check unless its duration is longer.
        /// </summary>
        public void SetLeave()
        {
            m_lastPersonTime = -99f;
        }

        /// <summary>
        /// Takes the current parent as the room and its FirBackView. For Befo it does nothing if
        /// the parent has no FirBackView, Midd never changes anything, and Behi guards each step
        /// against null or destroyed objects.
        /// </summary>
        public void SetParent()
        {
            switch(m_curTypeInfo) {
                case HotelTypeInfo.Befo:
                    if(this.transform.parent.GetComponent<FirBackView>() == null) {
                        return;
                    }
                    m_curroom = this.transform.parent.gameObject;
                    m_firbackView = this.transform.parent.GetComponent<FirBackView>();
                    break;
                case HotelTypeInfo.Midd:
                    break;
                case HotelTypeInfo.Behi:
                    if(this != null && this.transform != null && this.transform.parent != null) {
                        if(this.transform.parent.GetComponent<FirBackView>() != null) {
                            m_curroom = this.transform.parent.gameObject;
                            m_firbackView = this.transform.parent.GetComponent<FirBackView>();
                        }
                    }
                    break;
            }
        }
        #endregion

        #region 设置肤色
        /// <summary>
        /// 设置肤色
        /// </summary>
        /// <param name="type"></param>
        /// <param name="spineSkinName"></param>
        public void SetState(SpineType type, string spineSkinName)
        {
            this.spineSkinName = spineSkinName;
            m_skeletonGraphic.Skeleton.SetSkin(spineSkinName);
            m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, type.ToString());
            this.gameObject.SetActive(false);
        }
        #endregion

        #region 状态动画
        /// <summary>
        /// 开始人物活动
        /// </summary>
        public void StartPerson(ArrayList args,
            HotelTypeInfo curTypeInfo, int curid,
            HotelTypeInfo targetTypeInfo, int targetId, PosModel posModel = null,
            float currentTime = 0f)
        {
            m_curId = curid;
            m_curTypeInfo = curTypeInfo;
            m_targetId = targetId;
            switch(curTypeInfo) {
                case HotelTypeInfo.Befo:
                    break;
                case HotelTypeInfo.Behi:
                    if(targetId == -1) {
                        #region 创建房间
                        // The room is taken now, before the delay, so SetBar can open the room's
                        // bar at once.
                        m_curroom = this.transform.parent.gameObject;
                        SetBar();
                        // The one-second delay runs on the DelayToInvoke instance rather than on
                        // this component, so the callback can fire after this object is gone; the
                        // null checks inside InitInfo and the handler cover that case.
                        DelayToInvoke.GetInstance.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() => {
                            InitInfo(currentTime, curTypeInfo);
                            SetParent();
                            SetPer();
                            // The handler starts the first leg at once and runs again from
                            // MoveState when that leg ends with the object kept active, which
                            // starts the walk-out leg.
                            m_actHandler = () => {
                                if(this == null)
                                    return;
                                ClearIn(this.transform.parent.gameObject);
                            };
                            m_actHandler();
                        }, 1f));
                        #endregion
                    }
                    break;
            }
        }

        /// <summary>
        /// Needs m_curroom to be set already. It copies posModel into a Pos, spreading start points
        /// by m_index*50 on x (index 2 gives +100), and tells the room which position index is
        /// taken; a null posModel leaves the old data in place.
        /// </summary>
        public void SetPosData(PosModel posModel)
        {
            m_firbackView = m_curroom.GetComponent<FirBackView>();
            if(posModel != null) {
                m_posModel = new Pos();
                m_posModel.m_index = posModel.m_index;
                m_posModel.m_translate = posModel.m_translate;
                m_posModel.m_posStart = new Vector3(
                    (float)posModel.m_posStart.m_X + m_index * 50,
                    (float)posModel.m_posStart.m_Y, (float)posModel.m_posStart.m_Z);
                m_posModel.m_posPause = new Vector3(
                    (float)posModel.m_posPause.m_X,
                    (float)posModel.m_posPause.m_Y, (float)posModel.m_posPause.m_Z);
                m_posModel.m_posTarget = new Vector3(
                    (float)posModel.m_posTarget.m_X,
                    (float)posModel.m_posTarget.m_Y, (float)posModel.m_posTarget.m_Z);
                m_firbackView.CreatCallBack(m_posModel.m_index);
            }
        }

        private void SetBar()
        {
            m_firBarView = m_curroom.GetComponentInChildren<FirBarView>();
            if(m_firBarView != null) {
                m_firBarView.SetBarOpen();
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="currentTime"></param>
        /// <param name="hotelTypeInfo"></param>
        private void InitInfo(float currentTime, HotelTypeInfo hotelTypeInfo)
        {
            if(this == null)
                return;
            if(!this.gameObject.activeSelf) {
                loaPos = this.transform.localPosition;
                this.gameObject.SetActive(true);
                if(hotelTypeInfo.Equals(HotelTypeInfo.Behi)) {
                    // The grid is expected three parents up; without a GridLayoutGroup there, the
                    // cell size cannot be read.
                    GridLayoutGroup gridLayoutGroup = transform.parent.parent.parent.GetComponent<GridLayoutGroup>();
                    Vector3 tarDes = new Vector3(loaPos.x - gridLayoutGroup.cellSize.x / 5f, loaPos.y + gridLayoutGroup.cellSize.y / 10f, loaPos.z);
                    Vector3 tarCre = new Vector3(loaPos.x + gridLayoutGroup.cellSize.x / 5f + (int)FindObjectOfType<FirHotelControler>()._hotellevel / 28f * gridLayoutGroup.cellSize.x + ((int)FindObjectOfType<FirHotelControler>()._hotellevel * 3f + 2f), loaPos.y, loaPos.z);
                    Vector3 tarMove = new Vector3(loaPos.x - gridLayoutGroup.cellSize.x / 5f, loaPos.y, loaPos.z);
                    this.transform.localPosition = tarDes;
                    SetParent();
                }
                if(m_moveHandler != null) {
                    m_moveHandler(true);
                }
                // A zero time keeps the previous timer duration.
                if(currentTime != 0) {
                    m_currentPersonTime = currentTime;
                }
                // Rounding a float from -0.4 to 1.4 gives 0 or 1, which is cast to SpineClean to
                // pick the cleaning animation used by ClearIn.
                m_spineClean =(SpineClean) Mathf.RoundToInt(UnityEngine.Random.Range(-0.4f, 1.4f));
            }
        }
        /// <summary>
        /// 开始人物提示
        /// </summary>
        public void SetPer()
        {
            if(m_curTypeInfo.Equals(HotelTypeInfo.Befo) && m_curId > 0) {
                movePer = true;
                m_lastPersonTime = Time.realtimeSinceStartup;
                if(m_firbackView.m_businessState.Equals(BusinessState.Close)) {
                    m_lastPersonTime = -99f;
                }
                SetLoopProgress(m_lastPersonTime, m_currentPersonTime);
            }
            if(m_targetId == -1 && m_curTypeInfo.Equals(HotelTypeInfo.Behi)) {
                movePer = true;
                m_lastPersonTime = Time.realtimeSinceStartup;
                if(m_firbackView.m_businessState.Equals(BusinessState.Close)) {
                    m_lastPersonTime = -99f;
                }
                SetLoopProgress(m_lastPersonTime, m_currentPersonTime);
            }
        }

        /// <summary>
        /// For Befo rooms with a positive id this re-arms the timer right after PersonCheck cleared
        /// it, so those rooms keep cycling; for other rooms the ring stays as it was.
        /// </summary>
        public void ClosePer()
        {
            if(m_curTypeInfo.Equals(HotelTypeInfo.Befo) && m_curId > 0) {
                movePer = true;
                m_lastPersonTime = Time.realtimeSinceStartup;
                m_chatView.CloseLoadQuan();
            }
        }

        /// <summary>
        /// Passes the timer's start time and duration to the chat view's loading ring.
        /// </summary>
        public void SetLoopProgress(float cur, float total)
        {
            m_chatView.SetLoadQuan(cur, total);
        }

        /// <summary>
        /// Builds the leg's points from loaPos and the grid cell. With loaPos.x 0, cell width 200
        /// and star level 14, tarCre.x is 40+100 = 140, tarStaing.x is 140 minus an integer from -5
        /// to 14 (126 to 145), tarMove.x is -50, and tarPause.x is -45 to -36; both tarStaing and
        /// tarPause sit 37 below.
        /// </summary>
        private void ClearIn(GameObject room)
        {
            GridLayoutGroup gridLayoutGroup = this.transform.parent.parent.parent.GetComponent<GridLayoutGroup>();
            Vector3 tarDes = new Vector3(loaPos.x - gridLayoutGroup.cellSize.x / 5f - 10f, loaPos.y - 5f, loaPos.z);
            Vector3 tarCre = new Vector3(loaPos.x + gridLayoutGroup.cellSize.x / 5f + TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_starLevel / 28f * gridLayoutGroup.cellSize.x, loaPos.y, loaPos.z);
            Vector3 tarMove = new Vector3(loaPos.x - gridLayoutGroup.cellSize.x / 5f - 10f, loaPos.y, loaPos.z);
            Vector3 tarStaing = new Vector3(tarCre.x - UnityEngine.Random.Range(-5, 15), tarCre.y - 37f, 0f);
            Vector3 tarPause = new Vector3(tarMove.x + UnityEngine.Random.Range(5, 15), tarMove.y - 37f, tarMove.z);
            // The first call is the walk-in: it starts at tarDes, keeps the object, and triggers
            // m_actHandler at the end. Every later call starts at tarStaing, heads for tarDes and
            // destroys the object on arrival.
            m_moveCount++;
            if(m_moveCount == 1f) {
                // On the walk-in the pause plays the cleaning animation, and the target part plays
                // its walking-while-cleaning form.
                pauseStateStartName = m_spineClean.ToString();
                pauseStateEndName = m_spineClean.ToString();
                SpineClean tarSpine = m_spineClean;
                switch(m_spineClean) {
                    case SpineClean.clean_1:
                        tarSpine = SpineClean.walk_clean_1;
                        break;
                    case SpineClean.clean_2:
                        tarSpine = SpineClean.walk_clean_2;
                        break;
                }
                targetStateStartName = tarSpine.ToString();
                targetStateEndName = tarSpine.ToString();
                m_pauseDuration = 1;
                m_targetDuration = 1;
                this.transform.localPosition = tarDes;
                // The pause point and the first target are both tarPause: the character pauses
                // there for one second, then jumps to targetPause and walks on to tarStaing, where
                // it holds for one second.
                MoveInfo(tarStaing, tarPause, tarPause, tarPause, true, true, true, true);
            }
            else {
                // On the walk-out, every phase plays the plain walk that matches the chosen
                // cleaning animation, with walk_1 as the default.
                SpineClean tarSpine = SpineClean.walk_1;
                Debug.Log(m_spineClean);
                switch(m_spineClean) {
                    case SpineClean.clean_1:
                        tarSpine = SpineClean.walk_1;
                        break;
                    case SpineClean.clean_2:
                        tarSpine = SpineClean.walk_2;
                        break;
                }
                pauseStateStartName = tarSpine.ToString();
                pauseStateEndName = tarSpine.ToString();
                targetStateStartName = tarSpine.ToString();
                targetStateEndName = tarSpine.ToString();
                m_pauseDuration = 0.5f;
                m_targetDuration = 0.5f;
                this.transform.localPosition = tarStaing;
                // The walk-out uses the same tarPause stop, this time for half a second each, but
                // ends at tarDes and is destroyed there because tarActive is false.
                MoveInfo(tarDes, tarPause, tarPause, tarPause, true, true, true, false);
            }
        }

        #endregion

        /// <summary>
        /// 扫描信息
        /// </summary>
        /// <param name="target">目标位置</param>
        /// <param name="pause">原地踏步位置</param>
        private void MoveInfo(Vector3 targetStaging, Vector3 tarPause, Vector3 target, Vector3 pause, bool moveSx, bool moveSy, bool movePau, bool tarActive, bool _moveLoop = false)
        {
            Vector3 curPos = this.transform.localPosition;
            //目标设置
            if((curPos.x - pause.x) < 0f) {
                m_skeletonGraphic.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            }
            if((curPos.x - pause.x) > 0f) {
                m_skeletonGraphic.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
            targetStagingPos = targetStaging;
            targetPause = tarPause;
            targetPos = target;
            pausePos = pause;
            m_personStating = true;
            move = true;
            m_lastTime = Time.realtimeSinceStartup;
            // One step of 2 units every 0.06 seconds gives about 33 units per second along an
            // axis.
            m_currentTime = 0.06f;
            m_pauseElapsed = 0f;
            m_targetElapsed = 0f;
            this.moveSx = moveSx;
            this.moveSy = moveSy;
            this.pause = movePau;
            moveAc = tarActive;
            moveLoop = _moveLoop;
            OpenCanvaLayer();
        }
        #region 移动控制
        /// <summary>
        /// Steps at most once per 0.06 seconds of real time, so the speed does not depend on frame
        /// rate or timeScale.
        /// </summary>
        private void MoveCheck()
        {
            if(move && Time.realtimeSinceStartup - m_lastTime > m_currentTime) {
                m_lastTime = Time.realtimeSinceStartup;
                MoveState(this.transform.localPosition, targetPos, pausePos, targetStagingPos, targetPause);
            }
        }

        /// <summary>
        /// Sets the sort order to 5 + round((|y|-40)/8); at y = -120 that is 5 + 80/8 = 15, so
        /// characters further from y 0 draw on top.
        /// </summary>
        public void SetCanvasLayer()
        {
            m_lastCanvasTime = Time.realtimeSinceStartup;
            m_currentCanvasTime = 0.2f;
            //但前Y轴转换
            float curY = Mathf.Abs(this.transform.localPosition.y) - 40f;
            //所以层级 ,按照Y轴长度去计算层级
            int index = 5 + Mathf.RoundToInt(curY / 8f);
            m_canvas.sortingOrder = index;
        }

        public void OpenCanvaLayer()
        {
            moveCanvas = true;
            m_lastCanvasTime = Time.realtimeSinceStartup;
            m_currentCanvasTime = 0.2f;
        }

        public void CloseCanvasLayer()
        {
            moveCanvas = false;
            m_lastCanvasTime = Time.realtimeSinceStartup;
            m_currentCanvasTime = 0.2f;
        }

        /// <summary>
        /// Works in three phases. In the pause phase it walks toward pausePos and holds there for
        /// m_pauseDuration. In the target phase it walks toward targetPos, switches once to the
        /// staging point, and holds for m_targetDuration before finishing. The loop phase sways
        /// sideways until its time runs out.
        /// </summary>
        private void MoveState(Vector3 curPos, Vector3 tarPos, Vector3 pausePosFir, Vector3 targetStaging, Vector3 targetPause)
        {
            if(moveOnline) {
                if(pause) {
                    // Within 10 units of the pause point, the pause animation starts on the first
                    // tick and each tick adds 0.06 seconds; until the hold ends, the axis steps
                    // below keep closing the gap.
                    if(Vector3.Distance(curPos, pausePosFir) <= MOVE_STX * 5f) {
                        if(m_pauseElapsed == 0f) {
                            m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, pauseStateStartName);
                        }
                        m_pauseElapsed += m_currentTime;
                        if(m_pauseElapsed >= m_pauseDuration) {
                            #region 更新
                            curPos = pausePosFir;
                            transform.localPosition = curPos;
                            if(m_movePosHandler != null) {
                                m_movePosHandler(curPos);
                            }
                            #endregion
                            // Ends the pause, resets to x-first stepping, and turns the skeleton
                            // toward the target.
                            pause = false;
                            moveSx = true;
                            m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, pauseStateEndName);
                            m_lastTime = Time.realtimeSinceStartup;
                            if(tarPos.x - curPos.x > 0f) {
                                m_skeletonGraphic.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                            }
                            if(tarPos.x - curPos.x < 0f) {
                                m_skeletonGraphic.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                            }
                            return;
                        }
                    }
                    // Steps x by 2 until it is within 3 units, then y by 1 until it is within 3,
                    // and repeats, which makes a staircase path.
                    if(moveSx) {
                        if(Mathf.Abs(curPos.x - pausePosFir.x) <= MOVE_STX * 1.5f) {
                            moveSx = false;
                            return;
                        }
                        if(curPos.x - pausePosFir.x < 0f) {
                            curPos.x += MOVE_STX;
                            transform.localPosition = curPos;
                            if(m_movePosHandler != null) {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }
                        if(curPos.x - pausePosFir.x > 0f) {
                            curPos.x -= MOVE_STX;
                            transform.localPosition = curPos;
                            if(m_movePosHandler != null) {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }
                    }
                    else {
                        if(Mathf.Abs(curPos.y - pausePosFir.y) <= MOVE_STX * 1.5f) {
                            moveSx = true;
                            return;
                        }
                        if(curPos.y - pausePosFir.y < 0f) {
                            curPos.y += MOVE_STX / 2f;
                            transform.localPosition = curPos;
                            if(m_movePosHandler != null) {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }
                        if(curPos.y - pausePosFir.y > 0f) {
                            curPos.y -= MOVE_STX / 2f;
                            transform.localPosition = curPos;
                            if(m_movePosHandler != null) {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }
                    }
                }
                else {
                    // On reaching the target for the first time, the target becomes the staging
                    // point; the character jumps to targetPause, starts the target animation, and
                    // keeps walking.
                    if(Vector3.Distance(curPos, tarPos) <= MOVE_STX * 5f) {
                        if(targetPos != targetStagingPos) {
                            targetPos = targetStagingPos;
                            transform.localPosition = targetPause;
                            m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, targetStateStartName);
                            return;
                        }
                        // Runs once per arrival: it stops canvas layering, refreshes the parent
                        // and bar when leaving, fixes facing for sleep or eat, and applies the
                        // Befo sort order, which is 5 on the first leg and 7 afterwards. moveLoop
                        // switches to the loop phase.
                        if(m_targetElapsed == 0f) {
                            #region
                            CloseCanvasLayer();
                            if(!moveAc) {
                                SetParent();
                                SetBar();
                            }
                            if(targetStateStartName == SpineType.sleep.ToString()) {
                                m_skeletonGraphic.transform.localEulerAngles = Vector3.zero;
                            }
                            else if(targetStateStartName ==SpineType.eat.ToString() && m_posModel.m_translate) {
                                m_skeletonGraphic.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                            }
                            #endregion
                            m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, targetStateStartName);
                            if(m_curTypeInfo.Equals(HotelTypeInfo.Befo)) {
                                m_canvas.sortingOrder = SO_LAYERSEC;
                                if(m_moveCount == 1f) {
                                    m_canvas.sortingOrder = SO_LAYERSEC;
                                }
                                else {
                                    m_canvas.sortingOrder = SO_LAYERFIR;
                                }
                            }
                            if(moveLoop) {
                                moveOnline = false;
                            }
                        }
                        // After the hold, it snaps to the target, stops moving, plays the end
                        // animation and keeps the object active only if moveAc is set.
                        m_targetElapsed += m_currentTime;
                        if(m_targetElapsed >= m_targetDuration) {
                            #region 更新
                            curPos = tarPos;
                            transform.localPosition = curPos;
                            if(m_movePosHandler != null) {
                                m_movePosHandler(curPos);
                            }
                            #endregion
                            move = false;
                            m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, targetStateEndName);
                            this.gameObject.SetActive(moveAc);
                            // If the object is kept, a Behi cleaner with a real target frees its
                            // position, and m_actHandler starts the next leg.
                            if(moveAc) {
                                if(m_curTypeInfo.Equals(HotelTypeInfo.Behi)) {
                                    if(m_targetId!=-1) {
                                        m_firbackView.LeavePos(m_posModel.m_index);
                                    }
                                }
                                if(m_actHandler != null) {
                                    m_actHandler();
                                }
                            }
                            else {
                                // Reports false when curId is zero or more or when targetId is -1,
                                // and true otherwise, then frees the Behi position and destroys
                                // the object.
                                if(m_curId >= 0 || m_targetId == -1) {
                                    m_creatOrDesHandler(false);
                                }
                                else {
                                    m_creatOrDesHandler(true);
                                }
                                if(m_curTypeInfo.Equals(HotelTypeInfo.Behi)) {
                                    if(m_targetId != -1) {
                                        m_firbackView.LeavePos(m_posModel.m_index);
                                    }
                                }
                                Destroy(this.gameObject);
                            }
                            m_personStating = false;
                            return;
                        }
                    }
                    // Toward the target, the y and x axes alternate with a step of 2 on both,
                    // unlike the half-size y step used toward the pause point.
                    if(!moveSy) {
                        if(Mathf.Abs(curPos.x - tarPos.x) <= MOVE_STX * 1.5f) {
                            moveSy = true;
                            return;
                        }
                        if(curPos.x - tarPos.x < 0f) {
                            curPos.x += MOVE_STX;
                            transform.localPosition = curPos;
                            if(m_movePosHandler != null) {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }
                        if(curPos.x - tarPos.x > 0f) {
                            curPos.x -= MOVE_STX;
                            transform.localPosition = curPos;
                            if(m_movePosHandler != null) {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }
                    }
                    else {
                        if(Mathf.Abs(curPos.y - tarPos.y) <= MOVE_STX * 1.5f) {
                            moveSy = false;
                            return;
                        }
                        if(curPos.y - tarPos.y < 0f) {
                            curPos.y += MOVE_STX;
                            transform.localPosition = curPos;
                            if(m_movePosHandler != null) {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }
                        if(curPos.y - tarPos.y > 0f) {
                            curPos.y -= MOVE_STX;
                            transform.localPosition = curPos;
                            if(m_movePosHandler != null) {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }
                    }
                }
            }
            else {
                // Loop phase: time builds up per tick, and when the hold ends, the leg finishes
                // the same way as the target phase and normal movement is restored.
                m_targetElapsed += m_currentTime;
                if(m_targetElapsed >= m_targetDuration) {
                    moveOnline = true;
                    moveLoop = false;
                    curPos = this.transform.localPosition;
                    if(m_movePosHandler != null) {
                        m_movePosHandler(curPos);
                    }
                    move = false;
                    m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, targetStateEndName);
                    this.gameObject.SetActive(moveAc);
                    if(moveAc) {
                        if(m_curTypeInfo.Equals(HotelTypeInfo.Behi)) {
                            if(m_targetId != -1) {
                                m_firbackView.LeavePos(m_posModel.m_index);
                            }
                        }
                        if(m_actHandler != null) {
                            m_actHandler();
                        }
                    }
                    else {
                        if(m_curId >= 0 || m_targetId == -1) {
                            m_creatOrDesHandler(false);
                        }
                        else {
                            m_creatOrDesHandler(true);
                        }
                        if(m_curTypeInfo.Equals(HotelTypeInfo.Behi)) {
                            if(m_targetId != -1) {
                                m_firbackView.LeavePos(m_posModel.m_index);
                            }
                        }
                        Destroy(this.gameObject);
                    }
                    m_personStating = false;
                    return;
                }
                if(!pause) {
                    // pause is reused as a direction flag: with tarPos.x 100 the character moves
                    // right until x reaches 110 and then left until x reaches 90; these steps do
                    // not call m_movePosHandler.
                    if(curPos.x - tarPos.x < 10f) {
                        curPos.x += MOVE_STX;
                        this.transform.localPosition = curPos;
                        return;
                    }
                    pause = true;
                }
                else {
                    if(curPos.x - tarPos.x > -10f) {
                        curPos.x -= MOVE_STX;
                        this.transform.localPosition = curPos;
                        return;
                    }
                    pause = false;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Position stored as doubles and registered with the player data dirty recorder on
    /// construction; SetPosData casts coordinates like these to float.
    /// </summary>
    public class VecPos : DataDirtyHandler
    {
        public double m_X;
        public double m_Y;
        public double m_Z;

        public VecPos()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        /// <summary>
        /// Assigns all three coordinates together.
        /// </summary>
        public void SetVecPos(double X, double Y, double Z)
        {
            m_X = X;
            m_Y = Y;
            m_Z = Z;
        }
    }

    /// <summary>
    /// Room id array for Befo rooms, registered with the dirty recorder when created.
    /// </summary>
    public class BefoInfo:DataDirtyHandler
    {
        public int[] m_roomId;

        public BefoInfo()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }
    }

    /// <summary>
    /// Room id array for Midd rooms, registered with the dirty recorder in the same way.
    /// </summary>
    public class MiddInfo : DataDirtyHandler
    {
        public int[] m_roomId;

        public MiddInfo()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }
    }

    /// <summary>
    /// Room id array for Behi rooms, registered with the dirty recorder in the same way.
    /// </summary>
    public class BehiInfo : DataDirtyHandler
    {
        public int[] m_roomId;

        public BehiInfo()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }
    }

    /// <summary>
    /// Offline income and bar settings; unlike the other data classes, its constructor does not
    /// register with the dirty recorder.
    /// </summary>
    public class RangeInfo : DataDirtyHandler
    {
        public List<PersonType> m_persons;//捡钱方式，可捡3个，移动速度10米 
        public double m_lastTime;//上次离线时间
        public double m_curTime;//正常获得额上限时间 
        public double m_curCoins;//到钱筐的金币数 
        public double m_MidTime;//中等获得额上限时间
        public double m_MidCoins;//中等获得额上限金币数
        public int m_barLevel;//服务方式  酒吧等级
        public int m_barCur;//服务种类   酒杯量

        public RangeInfo() { }
    }
}
