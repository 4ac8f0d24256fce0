/*
 * Moves one animated guest figure through a hotel venue. The guest walks between waypoints,
 * changes its skeleton animation at each stage, holds at its spot for a set time, and is then sent
 * on its next leg or destroyed. StartPerson picks a room routine by venue kind and room id, and
 * stores that routine in m_actHandler. Each routine fills the waypoint and animation fields and
 * calls MoveInfo; Update then advances MoveState by at most one step per 0.06 s tick. When a leg
 * ends with moveAc set, MoveState calls m_actHandler again, and m_moveCount tells the routine
 * whether it is the way in or the way out. SetState must run before StartPerson, because InitInfo
 * only sets up a guest whose object is hidden.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Qarth;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
namespace SydaTia.Game
{
    public class PersionControler : MonoBehaviour
    {
        #region Event
        /// <summary>
        /// Called with true when InitInfo first shows the guest, and with false when PersonCheck
        /// ends a timed stay. PersonCheck pays out and releases the slot only while this delegate
        /// is set.
        /// </summary>
        [HideInInspector]
        public Action<bool> m_moveHandler;
        /// <summary>
        /// Called as the guest is destroyed at the end of its last leg. It receives the catching
        /// shop room ids and slot when the guest was caught, and two nulls otherwise.
        /// </summary>
        [HideInInspector]
        public Action<int[], PosModel> m_moveHandlerCatchHandler;
        /// <summary>
        /// Told PersonCur.Begin at the start of StartPerson and PersonCur.End when a timed stay
        /// ends. StartPerson invokes it without a null check, so it must be assigned before that
        /// call.
        /// </summary>
        [HideInInspector]
        public Action<PersonCur> m_movePersonStateHandler;

        /// <summary>
        /// Invoked by ResetSetPerson just before the object is destroyed.
        /// </summary>
        [HideInInspector]
        public Action m_moveResetPersonStateHandler;
        /// <summary>
        /// Invoked at the start of every RoomIn pass, including the one that WasCatcherUnLock
        /// triggers. RoomIn calls it without a null check.
        /// </summary>
        [HideInInspector]
        public Action m_leaveHandler;
        /// <summary>
        /// Called as the guest is removed. It gets true only for a guest with a negative room id,
        /// and false for every other guest. The Midd branch of StartPerson also passes false when
        /// it drops a guest at once.
        /// </summary>
        [HideInInspector]
        public Action<bool> m_creatOrDesHandler;
        /// <summary>
        /// Receives the new local position after every single step and every snap to a waypoint, so
        /// listeners can follow the figure tick by tick.
        /// </summary>
        [HideInInspector]
        public Action<Vector3> m_movePosHandler;
        /// <summary>
        /// Holds the routine for the current room, set by StartPerson. MoveState calls it when a
        /// leg ends with moveAc true, which is how a routine runs its next leg. Each stored lambda
        /// returns early if the guest has been destroyed.
        /// </summary>
        [HideInInspector]
        public Action m_actHandler;
       
        #endregion
        #region  PublicData
        /// <summary>
        /// Used by RoomIn. While true, every stint ends with moveAc set, so the guest keeps cycling
        /// through activities in its room. When false, RoomIn counts visits and sends the guest out
        /// on its third.
        /// </summary>
        [HideInInspector]
        public bool m_runLoop=true;
        /// <summary>
        /// Set by MoveInfo and cleared on the final tick of a leg, so it reads true while a leg is
        /// in progress.
        /// </summary>
        [HideInInspector]
        public bool m_personStating = false;
        /// <summary>
        /// Spreads guests that share one slot. SetPosData adds m_index * 50 to the start x, so a
        /// guest with index 2 starts 100 units to the right of the slot's start point.
        /// </summary>
        [HideInInspector]
        public int m_index = 0;
        /// <summary>
        /// When MoveInfo sets this, the final arrival switches MoveState into its back-and-forth
        /// pacing mode instead of a standing hold.
        /// </summary>
        private bool moveLoop = false;
        /// <summary>
        /// True for normal waypoint walking. It is false only while pacing after a looped arrival,
        /// and pacing sets it back to true when the stay ends.
        /// </summary>
        private bool moveOnline = true;
        /// <summary>
        /// Gate for MoveCheck. MoveInfo sets it, and the last tick of a leg clears it.
        /// </summary>
        private bool move = false;
       
        /// <summary>
        /// Used while walking to the pause point to choose the axis stepped next: true steps x,
        /// false steps y. The two axes alternate as each comes within tolerance.
        /// </summary>
        private bool moveSx = true;
        /// <summary>
        /// Used while walking to the target, with the opposite sense to moveSx: true steps y first
        /// and false steps x first.
        /// </summary>
        private bool moveSy = true;
        /// <summary>
        /// During a normal leg, true means the pause point still lies ahead. In pacing mode the
        /// same field holds the walking direction: false walks right and true walks left.
        /// </summary>
        private bool pause = false;
        /// <summary>
        /// Decides how a leg ends. When true, the object stays active and m_actHandler starts the
        /// next leg. When false, the guest reports to its handlers and is destroyed.
        /// </summary>
        private bool moveAc = false;

        /// <summary>
        /// Arms the stay timer that PersonCheck tests each frame. SetPer and ClosePer set it, and
        /// it is cleared when the timer fires.
        /// </summary>
        private bool movePer = false;

        /// <summary>
        /// While set, PersonCheck re-sorts the canvas by height every 0.2 s. MoveInfo turns it on
        /// and the first tick at the final target turns it off.
        /// </summary>
        private bool moveCanvas = false;

        /// <summary>
        /// Nominal seconds spent near the pause point. Each tick adds 0.06, so a value of 1 lasts
        /// about 17 ticks.
        /// </summary>
        private float m_pauseDuration = 1;

        /// <summary>
        /// Step length per tick. The arrival radius is five steps (15 units), and the per-axis
        /// tolerance is one and a half steps (4.5 units).
        /// </summary>
        private float MOVE_STX = 3f;

        private float SHOW_MOVE = 2f;


        /// <summary>
        /// Set while a shop room has claimed the guest. This changes the clean-up at the end of the
        /// leg, which then unlocks that room and reports the catch.
        /// </summary>
        public bool catching;

        /// <summary>
        /// Start time and interval of the canvas re-sort timer. OpenCanvaLayer, CloseCanvasLayer
        /// and SetCanvasLayer each reset the interval to 0.2 s.
        /// </summary>
        private float m_lastCanvasTime = 0;
        private float m_currentCanvasTime = 0;

        /// <summary>
        /// Real time of the last movement tick. MoveCheck compares it against m_currentTime.
        /// </summary>
        private float m_lastTime = 0;

        /// <summary>
        /// Tick interval, which MoveInfo sets to 0.06 s. Each tick also adds this amount to the
        /// pause and target counters, so those count nominal ticks, not measured time.
        /// </summary>
        private float m_currentTime = 0;

        /// <summary>
        /// Nominal seconds to hold at the final target. Paid rooms set 100, and PersonCheck sets it
        /// to 0 when the stay timer expires, which lets the next tick finish the leg.
        /// </summary>
        private float m_targetDuration = 0;

        /// <summary>
        /// Stay timer start time and length. InitInfo copies the length from StartPerson's
        /// currentTime when that value is non-zero. A start of -99 makes the timer expire on the
        /// next check.
        /// </summary>
        private float m_lastPersonTime = 0;
        private float m_currentPersonTime = 0;
        /// <summary>
        /// Counts calls to the current room routine: 1 is the way in and later values the way out.
        /// RoomIn without looping also uses 2 and 3. The count also picks the sorting order at a
        /// Befo target.
        /// </summary>
        private float m_moveCount = 0;

        /// <summary>
        /// Nominal time spent near the pause point in this leg. A value of 0 marks the first tick
        /// there, which starts the pause animation.
        /// </summary>
        private float m_pauseElapsed = 0;

        /// <summary>
        /// Nominal time spent at the final target. A value of 0 marks the first tick there, which
        /// runs the arrival setup once.
        /// </summary>
        private float m_targetElapsed = 0;

        private int m_moveRandomIndex = 0;

        private int m_moveRandomEatIndex = 0;

        /// <summary>
        /// Fixed sorting orders. 7 is used while walking and in most poses, and 5 for a Befo guest
        /// at its target on its first visit.
        /// </summary>
        private int SO_LAYERFIR = 7;
        private int SO_LAYERSEC = 5;

        /// <summary>
        /// Room id passed to StartPerson. A negative value is the checkout guest, 0 the front desk,
        /// and higher values paid rooms that run a stay timer.
        /// </summary>
        private int m_curId = 0;

        /// <summary>
        /// Skin set on the skeleton by SetState and passed to every state change. RoomIn also maps
        /// it to a character animation.
        /// </summary>
        public string spineSkinName;

        /// <summary>
        /// Animation names for each leg. The pause pair plays on reaching and on leaving the pause
        /// point. The target start plays on reaching the target, and the target end when the leg
        /// completes.
        /// </summary>
        private string pauseStateStartName;
        private string pauseStateEndName;
        private string targetStateStartName;
        private string targetStateEndName;
        #endregion
        #region  PriveteData
        
        /// <summary>
        /// Local position captured when InitInfo first shows the guest, before any offset. The
        /// grid-based waypoints in RoomIn, Check_Out and WasCatchedByShopRoom are all measured from
        /// it.
        /// </summary>
        private Vector3 loaPos;
        /// <summary>
        /// Current final target of the leg. After the first arrival it is replaced by
        /// targetStagingPos whenever the two differ.
        /// </summary>
        private Vector3 targetPos;
        /// <summary>
        /// The point the leg really ends at, when it differs from the first target.
        /// </summary>
        private Vector3 targetStagingPos;
        /// <summary>
        /// The point the guest jumps to at the moment targetPos is swapped for targetStagingPos.
        /// </summary>
        private Vector3 targetPause;
        /// <summary>
        /// The pause point, which the guest walks to first when the leg's pause flag is set.
        /// </summary>
        private Vector3 pausePos;
        /// <summary>
        /// The kind of venue the guest is in. Befo, Midd and Behi take different paths through
        /// StartPerson, SetParent, InitInfo and the end-of-leg clean-up.
        /// </summary>
        private HotelTypeInfo m_curTypeInfo;
        /// <summary>
        /// Canvas on the skeleton, used here only for its sorting order.
        /// </summary>
        private Canvas m_canvas;
        /// <summary>
        /// Bar view below the current room, opened by SetBar.
        /// </summary>
        private FirBarView m_firBarView;
        /// <summary>
        /// Spine graphic of the figure. Its y rotation of 0 or 180 degrees flips the figure to face
        /// the direction it walks.
        /// </summary>
        private SkeletonGraphic m_skeletonGraphic;
        /// <summary>
        /// Room object the guest belongs to. SetPosData and SetBar read from it, and SetParent may
        /// replace it with the parent.
        /// </summary>
        private GameObject m_curroom;



        private GameObject m_currFx;

        /// <summary>
        /// Venue view of the current room, which hands out and takes back position slots and
        /// reports whether the venue is closed.
        /// </summary>
        private FirBackView m_firbackView;

        /// <summary>
        /// The guest's own copy of its slot, holding the start, pause and target points as vectors,
        /// with the start shifted by m_index.
        /// </summary>
        private Pos m_posModel;
        // Whether m_posModel is a slot the venue gave this guest, which the guest frees when it leaves.
        private bool m_posTaken;



        /// <summary>
        /// Bubble under the figure that shows the stay progress ring.
        /// </summary>
        private ChatView m_chatView;

        /// <summary>
        /// Ids given by the catching shop room. Element 0 selects the Befo venue view to unlock, so
        /// the array must not be empty while a catch is active.
        /// </summary>
        public int[] m_catcherShopRoom;

        /// <summary>
        /// Slot given by the catching shop room, passed back through m_moveHandlerCatchHandler when
        /// the caught guest is removed.
        /// </summary>
        private PosModel m_catcherPosModel;

        /// <summary>
        /// Animation state machine. Awake registers every state name this class uses, and Update
        /// advances it each frame.
        /// </summary>
        private StateFSM m_stateFSM = new StateFSM();
        /// <summary>
        /// Set to End when PersonCheck finishes a timed stay.
        /// </summary>
        public PersonCur m_personCur;
        /// <summary>
        /// The slot model last given to SetPosData or CheckPersonCallBack, kept as received
        /// alongside the converted copy.
        /// </summary>
        public PosModel m_posModelIndex;
        #endregion
        #region  Unity
        /// <summary>
        /// Looks up the skeleton and its canvas and registers one PersonState per animation name,
        /// so ChangeState accepts any name used below. The chat view is found even when it is
        /// inactive.
        /// </summary>
        void Awake()
        {
            m_skeletonGraphic = GetComponentInChildren<SkeletonGraphic>();
            m_canvas = m_skeletonGraphic.GetComponent<Canvas>();
            m_stateFSM.Register(SpineType.walk_phone.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.walk_1.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.walk_2.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.walk_3.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.treadmill.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.swimming_idle.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.swimming.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.surf.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.sleep.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.skate.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.sing.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.shower_1.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.shower_2.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.massage.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.massage_sit.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.idle_vr.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.idle_skate.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.idle_phone.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.idle_archer.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.archer.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.idle_3.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.idle_2.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.idle_1.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.fe.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.eat.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.dumbbell.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.dance.ToString(), new PersonState(m_stateFSM));


            m_stateFSM.Register(SpineType.P_9_Witch.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.P_8_Mj.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.P_7_Doctor.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.P_6_Joker.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.P_5_Spider_man.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.P_3_Harley_Quinn.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.P_20_Mario.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.P_19_basketball.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.P_17_karate.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.P_13_Jpgirl.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.P_11_Forgman.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.P_10_Arab.ToString(), new PersonState(m_stateFSM));

            m_stateFSM.Register(SpineType.Check_in_idle.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.Check_in.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(SpineType.Boxing.ToString(), new PersonState(m_stateFSM));
            // Only the skeleton is shrunk to 0.8, while the root object is set to scale 1.
            m_skeletonGraphic.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            m_currFx = transform.GetChild(0).gameObject;
            transform.localScale = Vector3.one;
            m_chatView = transform.GetComponentInChildren<ChatView>(true);
        }
        /// <summary>
        /// Order matters here. The animation state updates first, then one movement tick, then the
        /// timers. A stay that ends this frame is seen by MoveState on the next frame.
        /// </summary>
        void Update()
        {
            m_stateFSM.UpdateState();

            MoveCheck();
            PersonCheck();
        }
        #endregion
        #region  ActionCheck
        /// <summary>
        /// Runs the two timers. When the stay timer expires, it zeroes the target hold so MoveState
        /// ends the stay on its next tick. It then returns the slot, rearms the timer through
        /// ClosePer and shows a money effect. While moveCanvas is set, it also re-sorts the canvas
        /// every 0.2 s.
        /// </summary>
        void PersonCheck()
        {
            if (movePer)
            {
                // Example: a timer armed at 10.0 s with a 5 s stay fires on the first frame after
                // 15.0 s. A start of -99 makes it fire on the next frame.
                if (Time.realtimeSinceStartup - m_lastPersonTime > m_currentPersonTime)
                {
                    movePer = false;
                    // MoveState reads this on its next tick. Since the target elapsed time is
                    // already 0 or more, the hold at the target ends at once.
                    m_targetDuration = 0;
                    if (m_moveHandler != null)
                    {
                        // Refreshes the room and venue view from the current parent before the
                        // slot is handed back.
                        SetParent();
                        if (m_firbackView != null && m_posModel != null)
                        {
                            m_movePersonStateHandler(PersonCur.End);
                            m_personCur = PersonCur.End;
                            // Only a slot the venue actually gave out is returned. A randomly
                            // picked index is never passed to LeavePos from here.
                            if (m_posTaken)
                                m_firbackView.LeavePos(m_posModel.m_index);
                            // ClosePer sets movePer again with a fresh start time and closes the
                            // progress ring.
                            ClosePer();
                        }
                        m_moveHandler(false);
                        // Loads the effect by resource name, parents it to the guest, scales it up
                        // 20 times and places it at the guest's local origin.
                        GameObject effect = UnityExtensions.LoadRes("GetMoneyEffect");
                        effect.transform.SetParent(transform);
                        effect.transform.localScale = new Vector3(20f, 20f, 20f);
                        effect.transform.localPosition = Vector3.zero;
                        // The stay length is truncated to whole seconds for the price lookup; for
                        // example, 7.9 s becomes 7. The amount appears 30 units above the guest.
                        Qarth.TMonoSingleton<EffectControl>.S.ShowMoneyCountEffect(this.transform, new Vector3(0, 30f, 0), TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetEntertainmentEarnPrice(m_curId, (int)m_currentPersonTime));
                    }
                }
             
            }
                   // Depth sorting runs independently of the stay timer, so it also works for
                   // guests without a paid stay.
                   if (moveCanvas)
            {
                if (Time.realtimeSinceStartup - m_lastCanvasTime > m_currentCanvasTime)
                {
                    SetCanvasLayer();
                }
            }
        }
        /// <summary>
        /// Backdates the stay start, so PersonCheck ends the stay on its next check, provided the
        /// timer is armed.
        /// </summary>
        public void SetLeave()
        {
            m_lastPersonTime = -99f;
        }
        /// <summary>
        /// For Befo and Behi, adopts the parent as the current room when the parent carries a
        /// FirBackView. Otherwise the previous room and view are kept, and Midd changes nothing.
        /// </summary>
        public void SetParent()
        {
            switch (m_curTypeInfo)
            {
                case HotelTypeInfo.Befo:
                    if (transform.parent.GetComponent<FirBackView>() != null)
                    {
                        m_curroom = transform.parent.gameObject;
                        m_firbackView = transform.parent.GetComponent<FirBackView>();
                    }
                    break;
                case HotelTypeInfo.Midd:
                    break;
                case HotelTypeInfo.Behi:
                    if (transform.parent.GetComponent<FirBackView>() != null)
                    {
                        m_curroom = transform.parent.gameObject;
                        m_firbackView = transform.parent.GetComponent<FirBackView>();
                    }
                    break;

                default:
                    break;
            }
          
        }
        /// <summary>
        /// Applies the skin and starting animation, then hides the object. InitInfo depends on
        /// this, because it only sets up a hidden guest.
        /// </summary>
        public void SetState(SpineType type, string spineSkinName)
        {
            this.spineSkinName = spineSkinName;
            m_skeletonGraphic.Skeleton.SetSkin(spineSkinName);
            m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, type.ToString());
            this.gameObject.SetActive(false);
        }


        /// <summary>
        /// 五星状态下的人物走动
        /// </summary>
        /// <param name="args"></param>
        /// <param name="curid"></param>
        /// <param name="posModel"></param>
        /// <param name="currentTime"></param>
        public void StartPerson(System.Collections.ArrayList args, HotelTypeInfo curTypeInfo, int curid, HotelTypeInfo targetTypeInfo, int targetId, PosModel posModel = null, float currentTime = 0)
        {
            // Entry point for a guest. For Befo, args[0] must be the room list indexed by room id.
            // The room's bar is opened, the slot from posModel is claimed, and after a delay
            // InitInfo shows the guest and the room routine starts. Midd either waits for the bar
            // or is dropped. Behi runs RoomIn in its parent room after one second.
            m_curId = curid;
            m_curTypeInfo = curTypeInfo;

            m_movePersonStateHandler(PersonCur.Begin);
            switch (curTypeInfo)
            {
                case HotelTypeInfo.Befo:
                    // A negative id is the checkout guest. It uses the first room in the list,
                    // claims no slot and runs Check_Out after one second.
                    if (curid < 0)
                    {
                        m_curroom = ((List<GameObject>)args[0])[0];
                        SetBar();
                        DelayToInvoke.GetInstance.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                        {
                            InitInfo(currentTime, curTypeInfo);
                            // The this == null test uses Unity's destroyed-object comparison, so a
                            // guest destroyed during the delay does nothing.
                            m_actHandler = () => { if (this == null) { return; } Check_Out(((List<GameObject>)args[0])[0]); };
                            m_actHandler();
                        }, 1f));
                        return;
                    }
                    // Ids 0 to 6 each have a routine below. The front desk (0) starts with no
                    // delay, and the others after one second.
                    m_curroom = ((List<GameObject>)args[0])[curid];
                    SetBar();
                    if (curid == 0)
                    {
                        // Claims the given slot before the delay, so the venue counts it at once.
                        // A null posModel claims nothing, and the front desk routine then creates
                        // one.
                        SetPosData(posModel);
                        DelayToInvoke.GetInstance.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                        {
                            InitInfo(currentTime, curTypeInfo);
                            m_actHandler = () => { if (this == null) { return; } CheckIn(((List<GameObject>)args[0])[curid]); };
                            m_actHandler();
                        }, 0f));

                    }
                    if (curid == 1)
                    {
                        SetPosData(posModel);
                        DelayToInvoke.GetInstance.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                        {
                            InitInfo(currentTime, curTypeInfo);
                            m_moveRandomIndex = Mathf.RoundToInt(UnityEngine.Random.Range(-0.4f, 2.4f));
                            m_actHandler = () => { if (this == null) { return; } ShowIn(((List<GameObject>)args[0])[curid]); };
                            m_actHandler();
                        }, 1f));
                    }
                    if (curid == 2)
                    {
                        SetPosData(posModel);
                        DelayToInvoke.GetInstance.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                        {
                            InitInfo(currentTime, curTypeInfo);
                            m_moveRandomIndex = Mathf.RoundToInt(UnityEngine.Random.Range(-0.4f, 2.4f));
                            m_moveRandomEatIndex = 2 * Mathf.RoundToInt(UnityEngine.Random.Range(-0.4f, 1.4f));
                            m_actHandler = () => { if (this == null) { return; } EatIn(((List<GameObject>)args[0])[curid]); };
                            m_actHandler();
                        }, 1f));
                    }
                    if (curid == 3)
                    {
                        SetPosData(posModel);
                        DelayToInvoke.GetInstance.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                        {
                            InitInfo(currentTime, curTypeInfo);
                            m_actHandler = () => { if (this == null) { return; } TreadIn(((List<GameObject>)args[0])[curid]); };
                            m_actHandler();
                        }, 1f));
                    }
                    if (curid == 4)
                    {
                        SetPosData(posModel);
                        DelayToInvoke.GetInstance.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                        {
                            InitInfo(currentTime, curTypeInfo);
                            m_actHandler = () => { if (this == null) { return; } WaterIn(((List<GameObject>)args[0])[curid]); };
                            m_actHandler();
                        }, 1f));
                    }
                    if (curid == 5)
                    {
                        SetPosData(posModel);
                        DelayToInvoke.GetInstance.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                        {
                            InitInfo(currentTime, curTypeInfo);
                            m_actHandler = () => { if (this == null) { return; } BoxingHallIn(((List<GameObject>)args[0])[curid]); };
                            m_actHandler();
                        }, 1f));
                    }
                    if (curid == 6)
                    {
                        SetPosData(posModel);
                        DelayToInvoke.GetInstance.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                        {
                            InitInfo(currentTime, curTypeInfo);
                            m_actHandler = () => { if (this == null) { return; } DJIn(((List<GameObject>)args[0])[curid]); };
                            m_actHandler();
                        }, 1f));
                    }

                    break;
                case HotelTypeInfo.Midd:
                    // A Midd guest sits three levels below the object treated as its room.
                    m_curroom = transform.parent.parent.parent.gameObject;
                    // The guest is dropped at once when the bar is busy or it is already at its
                    // target id. Otherwise the bar takes the object and decides when it moves on.
                    if (Qarth.TMonoSingleton<FireHotel>.S.m_hotelView.m_hotelMiddleView.m_firHotelBar.GetBarUsing()|| curid.Equals(targetId))
                    {
                        m_creatOrDesHandler(false);
                        Destroy(this.gameObject);
                    }
                    else
                    {
                        Qarth.TMonoSingleton<FireHotel>.S.m_hotelView.m_hotelMiddleView.m_firHotelBar.WaitBar(curid, targetId, this.gameObject);
                    }
                       
                    break;
                case HotelTypeInfo.Behi:
                    // A Behi guest's parent is its room, and RoomIn later builds its points from
                    // the grid three levels up.
                    m_curroom = transform.parent.gameObject;
                    SetBar();
                    DelayToInvoke.GetInstance.StartCoroutine(DelayToInvoke.DelayToInvokeDo(() => {
                        InitInfo(currentTime, curTypeInfo);
                        // RoomIn is given the parent at call time, so every later leg uses
                        // whatever parent the guest has by then.
                        m_actHandler = () => { if (this == null) { return; } RoomIn(transform.parent.gameObject); };
                        m_actHandler();
                    }, 1f));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Binds the guest to the current room's venue view, so m_curroom must be set first. For a
        /// non-null model it copies the three points into a fresh Pos, converting each coordinate
        /// to float. It then tells the venue the slot is in use. With a null model the previous
        /// slot stays in place.
        /// </summary>
        public void SetPosData(PosModel posModel)
        {
            m_firbackView = m_curroom.GetComponent<FirBackView>();
            if (posModel != null)
            {
                m_posModel = new Pos();
                m_posModel.m_index = posModel.m_index;
                m_posModel.m_translate = posModel.m_translate;
                // Example: slot start x 30 with m_index 2 gives 130. Only x is shifted, and the
                // pause and target points are copied unchanged.
                m_posModel.m_posStart = new Vector3((float)posModel.m_posStart.m_X + m_index * 50, (float)posModel.m_posStart.m_Y, (float)posModel.m_posStart.m_Z);
                m_posModel.m_posPause = new Vector3((float)posModel.m_posPause.m_X, (float)posModel.m_posPause.m_Y, (float)posModel.m_posPause.m_Z);
                m_posModel.m_posTarget = new Vector3((float)posModel.m_posTarget.m_X, (float)posModel.m_posTarget.m_Y, (float)posModel.m_posTarget.m_Z);
                // The venue is told which slot index this guest now holds, and m_posTaken below
                // records that it must be handed back.
                m_firbackView.CreatCallBack(m_posModel.m_index);
                m_posModelIndex = posModel;
                m_posTaken = true;
            }
        }
        /// <summary>
        /// Opens the bar view below the room, when the room has one.
        /// </summary>
        void SetBar()
        {
            m_firBarView = m_curroom.GetComponentInChildren<FirBarView>();
            if (m_firBarView != null)
            {
                m_firBarView.SetBarOpen();

            }
        }
        /// <summary>
        /// Shows the guest once. The first return covers a destroyed guest, and the active check
        /// makes any later call do nothing.
        /// </summary>
        void InitInfo(float currentTime, HotelTypeInfo hotelTypeInfo)
        {
            // Unity's overloaded == treats a destroyed component as null, which a delayed call can
            // hit.
            if (this == null || this.gameObject == null)
            {
                return;
            }
            if (gameObject.activeSelf == false)
            {
                // Recorded before any offset, so every later grid-based waypoint is measured from
                // the spot where the guest was placed.
                loaPos = transform.localPosition;
                gameObject.SetActive(true);
                // Example: a 250 × 150 cell moves a Behi guest 50 units left and 15 up from
                // loaPos, and the parent is then adopted as its room.
                if (hotelTypeInfo.Equals(HotelTypeInfo.Behi) && transform.parent.parent != null && transform.parent.parent.parent.GetComponent<GridLayoutGroup>() != null)
                {
                    GridLayoutGroup gridLayoutGroup = transform.parent.parent.parent.GetComponent<GridLayoutGroup>();
                    Vector3 pos = new Vector3(loaPos.x - gridLayoutGroup.cellSize.x / 5, loaPos.y + gridLayoutGroup.cellSize.y / 10, loaPos.z);
                    transform.localPosition = pos;

                    SetParent();
                }
                if (hotelTypeInfo.Equals(HotelTypeInfo.Befo))
                {
                    // Paid Befo rooms run SetParent first, so CheckPerson goes to the venue view
                    // of the room the guest is in.
                    if (m_curId > 0)
                    {
                        SetParent();
                        m_firbackView.CheckPerson(this);
                    }

                }
                m_moveHandler?.Invoke(true);
                // A zero keeps the stay length already set.
                if (currentTime != 0)
                {
                    m_currentPersonTime = currentTime;
                }
                
            }
        }
        /// <summary>
        /// Accepts a slot model from outside and claims it through SetPosData.
        /// </summary>
        public void CheckPersonCallBack(PosModel pos)
        {
            m_posModelIndex = pos;
            SetPosData(pos);
        }
        /// <summary>
        /// Starts the stay timer for a paid Befo room (id above 0) and shows the progress ring. If
        /// the venue is closed, the start is backdated to -99 so the stay ends on the next check.
        /// </summary>
        public void SetPer()
        {
            if (m_curTypeInfo.Equals(HotelTypeInfo.Befo))
            {
                if (m_curId > 0)
                {
                    movePer = true;
                    m_lastPersonTime = Time.realtimeSinceStartup;
                    if (m_firbackView.m_businessState.Equals(BusinessState.Close))
                    {
                        m_lastPersonTime = -99f;
                    }
                    // The ring receives the start time and length as they stand, including the
                    // backdated -99 start.
                    SetLoopProgress(m_lastPersonTime, m_currentPersonTime);
                }
               
            }
        }
        /// <summary>
        /// Notifies the reset handler, then destroys the guest with no end-of-leg clean-up.
        /// </summary>
        public void ResetSetPerson()
        {
            m_moveResetPersonStateHandler();
            Destroy(this.gameObject);
        }
        /// <summary>
        /// Restarts the stay timer from now and hides the progress ring. It applies only to paid
        /// Befo rooms, and PersonCheck calls it after a stay ends.
        /// </summary>
        public void ClosePer()
        {
            if (m_curTypeInfo.Equals(HotelTypeInfo.Befo))
            {
                if (m_curId > 0)
                {
                    movePer = true;
                    m_lastPersonTime = Time.realtimeSinceStartup;
                    m_chatView.CloseLoadQuan();
                }
            }
        }

        /// <summary>
        /// Does nothing while a catch is already in progress. Otherwise it records the catcher,
        /// switches to walking and sends the guest on a short walk. Because moveAc is false, the
        /// walk ends by reporting the catch through m_moveHandlerCatchHandler and destroying the
        /// guest.
        /// </summary>
        public void WasCatchedByShopRoom(int[] shoproomId,PosModel pos)
        {
          if(catching ==false)
            {
                m_catcherPosModel = pos;
                catching = true;
                m_catcherShopRoom = shoproomId;
                SetState(SpineType.walk_1, spineSkinName);
                // SetState hides the object, so it is shown again at once to keep MoveCheck
                // running.
                this.gameObject.SetActive(true);
                // A Behi slot that was really taken is returned before the guest walks away.
                if (m_firbackView != null&&m_curTypeInfo.Equals(HotelTypeInfo.Behi) && m_posTaken)
                {
                    m_firbackView.LeavePos(m_posModel.m_index);
                }
                // Example: loaPos (100, -200) and a 250-wide cell give a staging point of (40,
                // -205) and a target of (40, -200).
                GridLayoutGroup gridLayoutGroup = transform.parent.parent.parent.GetComponent<GridLayoutGroup>();
                Vector3 targetStaging = new Vector3(loaPos.x - gridLayoutGroup.cellSize.x / 5-10f, loaPos.y-5f, loaPos.z);
                Vector3 target = new Vector3(loaPos.x - gridLayoutGroup.cellSize.x / 5-10f, loaPos.y, loaPos.z);
                if (targetStateStartName != null)
                {
                    // The argument writes sleep into targetStateStartName before comparing, so the
                    // test is true only when the previous target animation was sleep. The field
                    // holds sleep afterwards either way, and both paths then set the same values.
                    if (targetStateStartName.Equals(targetStateStartName = SpineType.sleep.ToString()))
                    {
                        m_canvas.sortingOrder = SO_LAYERFIR;
                        pauseStateStartName = SpineType.walk_1.ToString();
                        pauseStateEndName = SpineType.walk_1.ToString();
                        targetStateStartName = SpineType.walk_1.ToString();
                        targetStateEndName = SpineType.walk_1.ToString();

                        m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 0, 0);
                        m_pauseDuration = 1;
                        m_targetDuration = 1;
                        // The pause point is target, after which the guest walks to targetStaging.
                        // Since both targets are the same point, no jump happens.
                        MoveInfo(targetStaging, targetStaging, targetStaging, target, true, true, true, false);
                       
                        return;

                    }
                }
                m_canvas.sortingOrder = SO_LAYERFIR;
                pauseStateStartName = SpineType.walk_1.ToString();
                pauseStateEndName = SpineType.walk_1.ToString();
                targetStateStartName = SpineType.walk_1.ToString();
                targetStateEndName = SpineType.walk_1.ToString();

                m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 0, 0);
                m_pauseDuration = 1;
                m_targetDuration = 1;
               
                MoveInfo(targetStaging, targetStaging, targetStaging, target, true, true, true, false);
            }
        }
        /// <summary>
        /// Ends the catch and unlocks the Befo venue view named by the first catcher id. It then
        /// restarts the room routine through RoomIn, which picks a new slot.
        /// </summary>
        public void WasCatcherUnLock()
        {
            catching = false;
            TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Befo, m_catcherShopRoom[0]).UnLeavelock(this);
          
            RoomIn(m_curroom);
            
           
        }

        /// <summary>
        /// Passes the stay start and length straight to the chat view's progress ring.
        /// </summary>
        public void SetLoopProgress(float cur, float total)
        {
            m_chatView.SetLoadQuan(cur, total);
        }
        #endregion
        #region  Funciton

        /// <summary>
        /// DJ舞蹈
        /// </summary>
        /// <param name="curroom"></param>
        void DJIn(GameObject curroom)
        {
            // Room 6, run in two legs. On the first call the guest walks from its start to the
            // pause point, then jumps into place and performs until the stay timer ends the 100 s
            // hold. m_actHandler then calls this again, and the second call walks the guest back
            // to the start, where it is destroyed.
            m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, SpineType.walk_1.ToString());
            Vector3 startPos = m_posModel.m_posStart;
            Vector3 pauPos = m_posModel.m_posPause;
            Vector3 endPos = m_posModel.m_posTarget;
            m_moveCount++;
            // The hotel id picks the animation set. Ids other than 0 and 1 set up no movement.
            switch (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
            {
                case 0:
                    // In hotel 0, slot 3 jumps to endPos and sings there. Other slots dance: they
                    // jump to 20 units left of the pause point and walk to endPos.
                    if (m_posModel.m_index == 3)
                    {
                        if (m_moveCount == 1)
                        {
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_1.ToString();
                            targetStateStartName = SpineType.sing.ToString();
                            targetStateEndName = SpineType.walk_1.ToString();
                            transform.localPosition = startPos;
                            MoveInfo(endPos, endPos, pauPos, pauPos, false, true, true, true);
                            m_pauseDuration = 1;
                            m_targetDuration = 100;
                        }
                        else
                        {
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_1.ToString();
                            targetStateStartName = SpineType.walk_1.ToString();
                            targetStateEndName = SpineType.walk_1.ToString();
                            transform.localPosition = endPos;
                            // MoveInfo overrides this facing whenever the current x and the pause
                            // x differ.
                            m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 180, 0);
                            MoveInfo(startPos, pauPos, endPos, endPos, false, false, true, false);
                            m_pauseDuration = 1;
                            m_targetDuration = 1;
                        }
                    }
                    else
                    {
                        if (m_moveCount == 1)
                        {
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_1.ToString();
                            targetStateStartName = SpineType.dance.ToString();
                            targetStateEndName = SpineType.dance.ToString();
                            transform.localPosition = startPos;
                            MoveInfo(endPos, new Vector3(pauPos.x - 20, pauPos.y, pauPos.z), pauPos, pauPos, false, true, true, true);
                            m_pauseDuration = 1;
                            m_targetDuration = 100;
                        }
                        else
                        {
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_1.ToString();
                            targetStateStartName = SpineType.walk_1.ToString();
                            targetStateEndName = SpineType.walk_1.ToString();
                            transform.localPosition = endPos;
                            m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 180, 0);
                            MoveInfo(startPos, pauPos, new Vector3(pauPos.x - 20, pauPos.y, pauPos.z), new Vector3(pauPos.x - 20, pauPos.y, pauPos.z), false, false, true, false);
                            m_pauseDuration = 1;
                            m_targetDuration = 1;
                        }

                    }
                    break;
                case 1:
                    if (m_moveCount == 1)
                    {
                        m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, SpineType.walk_1.ToString());
                        m_canvas.sortingOrder = SO_LAYERFIR;
                        pauseStateStartName = SpineType.walk_1.ToString();
                        pauseStateEndName = SpineType.walk_1.ToString();
                        // Slots 0 and 1 get the seated massage, and higher slots the standing one.
                        if (m_posModel.m_index <= 1)
                        {
                            targetStateStartName = SpineType.massage_sit.ToString();
                            targetStateEndName = SpineType.massage_sit.ToString();
                        }
                        else
                        {
                            targetStateStartName = SpineType.massage.ToString();
                            targetStateEndName = SpineType.massage.ToString();
                        }
                        transform.localPosition = startPos;
                        MoveInfo(endPos, endPos, pauPos, pauPos, false, true, true, true);
                        m_pauseDuration = 1;
                        m_targetDuration = 100;
                    }
                    else
                    {
                        // The exit leg starts at the pause point, waits there one second and then
                        // walks back to startPos.
                        m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, SpineType.swimming.ToString());
                        m_canvas.sortingOrder = SO_LAYERFIR;
                        pauseStateStartName = SpineType.walk_1.ToString();
                        pauseStateEndName = SpineType.walk_1.ToString();
                        targetStateStartName = SpineType.walk_1.ToString();
                        targetStateEndName = SpineType.walk_1.ToString();
                        transform.localPosition = pauPos;
                        m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 180, 0);
                        MoveInfo(startPos, startPos, startPos, pauPos, false, false, true, false);
                        m_pauseDuration = 1;
                        m_targetDuration = 1;
                    }
                    break;
                default:
                    break;
            }
          

        }
        /// <summary>
        /// 拳击室
        /// </summary>
        /// <param name="curroom"></param>
        void BoxingHallIn(GameObject curroom)
        {
            // Room 5, with the same two-leg pattern as DJIn. In hotel 0, slots 0 and 1 pause 25
            // units right of the pause point, jump to 40 units left of it and walk to endPos.
            // Other slots pause at the pause point and then walk to endPos. Hotel 1 uses the eat
            // animation at the pause point.
            m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, SpineType.walk_1.ToString());
            Vector3 startPos = m_posModel.m_posStart;
            Vector3 pauPos = m_posModel.m_posPause;
            Vector3 endPos = m_posModel.m_posTarget;
            m_moveCount++;
            switch (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
            {
                case 0:
                    if (m_posModel.m_index.Equals(0)||m_posModel.m_index.Equals(1))
                    {
                        if (m_moveCount == 1)
                        {
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.Boxing.ToString();
                            pauseStateEndName = SpineType.Boxing.ToString();
                            targetStateStartName = SpineType.Boxing.ToString();
                            targetStateEndName = SpineType.Boxing.ToString();
                            transform.localPosition = startPos;
                            // All four animations are Boxing, so the figure keeps boxing through
                            // the pause, the jump and the walk to endPos.
                            MoveInfo(endPos, new Vector3(pauPos.x - 40, pauPos.y, pauPos.z), new Vector3(pauPos.x + 25, pauPos.y, pauPos.z), new Vector3(pauPos.x + 25, pauPos.y, pauPos.z), false, true, true, true);
                            m_pauseDuration = 1;
                            m_targetDuration = 100;
                        }
                        else
                        {
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_1.ToString();
                            targetStateStartName = SpineType.walk_1.ToString();
                            targetStateEndName = SpineType.walk_1.ToString();
                            transform.localPosition = endPos;
                            // The way out retraces the track in reverse: it pauses 40 units left,
                            // jumps to 25 units right and walks to startPos.
                            MoveInfo(startPos, new Vector3(pauPos.x + 25, pauPos.y, pauPos.z), new Vector3(pauPos.x - 40, pauPos.y, pauPos.z), new Vector3(pauPos.x - 40, pauPos.y, pauPos.z), false, false, true, false);
                            m_pauseDuration = 1;
                            m_targetDuration = 1;
                        }
                    }
                    else
                    {
                        if (m_moveCount == 1)
                        {
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.Boxing.ToString();
                            pauseStateEndName = SpineType.Boxing.ToString();
                            targetStateStartName = SpineType.Boxing.ToString();
                            targetStateEndName = SpineType.Boxing.ToString();
                            transform.localPosition = startPos;
                            MoveInfo(endPos, pauPos, pauPos, pauPos, false, true, true, true);
                            m_pauseDuration = 1;
                            m_targetDuration = 100;
                        }
                        else
                        {
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_1.ToString();
                            targetStateStartName = SpineType.walk_1.ToString();
                            targetStateEndName = SpineType.walk_1.ToString();
                            transform.localPosition = endPos;
                            MoveInfo(startPos, pauPos, pauPos, pauPos, false, false, true, false);
                            m_pauseDuration = 1;
                            m_targetDuration = 1;
                        }
                    }
                    break;
                case 1:
                    if (m_moveCount == 1)
                    {
                        m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, SpineType.walk_1.ToString());
                        m_canvas.sortingOrder = SO_LAYERFIR;
                        pauseStateStartName = SpineType.walk_1.ToString();
                        pauseStateEndName = SpineType.walk_1.ToString();
                        targetStateStartName = SpineType.eat.ToString();
                        targetStateEndName = SpineType.eat.ToString();
                        transform.localPosition = startPos;
                        MoveInfo(endPos, endPos, pauPos, pauPos, false, true, true, true);
                        m_pauseDuration = 1;
                        m_targetDuration = 100;
                    }
                    else
                    {
                        m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, SpineType.swimming.ToString());
                        m_canvas.sortingOrder = SO_LAYERFIR;
                        pauseStateStartName = SpineType.walk_1.ToString();
                        pauseStateEndName = SpineType.walk_1.ToString();
                        targetStateStartName = SpineType.walk_1.ToString();
                        targetStateEndName = SpineType.walk_1.ToString();
                        transform.localPosition = pauPos;
                        m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 180, 0);
                        MoveInfo(startPos, startPos, startPos, pauPos, false, false, true, false);
                        m_pauseDuration = 1;
                        m_targetDuration = 1;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 水上项目
        /// </summary>
        /// <param name="curroom"></param>
        public void WaterIn(GameObject curroom)
        {
            // Room 4, run in two legs. In hotel 0 the first leg passes true as the loop flag, so
            // after arriving the guest paces left and right in the swimming animation instead of
            // standing still. Hotel 1 uses the VR idle pose. The second call walks the guest back
            // to its start.
            Vector3 startPos = m_posModel.m_posStart;
            Vector3 pauPos = m_posModel.m_posPause;
            Vector3 endPos = m_posModel.m_posTarget;
            m_moveCount++;
            switch (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
            {
                case 0:
                    if (m_moveCount == 1)
                    {
                        m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, SpineType.walk_1.ToString());
                        m_canvas.sortingOrder = SO_LAYERFIR;
                        pauseStateStartName = SpineType.walk_1.ToString();
                        pauseStateEndName = SpineType.walk_1.ToString();
                        targetStateStartName = SpineType.swimming.ToString();
                        targetStateEndName = SpineType.swimming.ToString();
                        transform.localPosition = startPos;
                        // Pause 25 units right of the pause point, then jump to 50 units left of
                        // it and continue to endPos.
                        MoveInfo(endPos, new Vector3(pauPos.x - 50, pauPos.y, pauPos.z), new Vector3(pauPos.x + 25, pauPos.y, pauPos.z), new Vector3(pauPos.x + 25, pauPos.y, pauPos.z), false, true, true, true,true);
                        m_pauseDuration = 1;
                        m_targetDuration = 100;
                    }
                    else
                    {
                        // On the way out hotel 0 keeps swimming through the pause, then switches
                        // to walk_1 once the guest jumps to 25 units right of the pause point.
                        m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, SpineType.swimming.ToString());
                        m_canvas.sortingOrder = SO_LAYERFIR;
                        pauseStateStartName = SpineType.swimming.ToString();
                        pauseStateEndName = SpineType.swimming.ToString();
                        targetStateStartName = SpineType.walk_1.ToString();
                        targetStateEndName = SpineType.walk_1.ToString();
                        transform.localPosition = endPos;
                        m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 180, 0);
                        MoveInfo(startPos, new Vector3(pauPos.x + 25, pauPos.y, pauPos.z), new Vector3(pauPos.x - 50, pauPos.y, pauPos.z), new Vector3(pauPos.x - 50, pauPos.y, pauPos.z), false, false, true, false);
                        m_pauseDuration = 1;
                        m_targetDuration = 1;
                    }
                    break;
                case 1:
                    if (m_moveCount == 1)
                    {
                        m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, SpineType.walk_1.ToString());
                        m_canvas.sortingOrder = SO_LAYERFIR;
                        pauseStateStartName = SpineType.walk_1.ToString();
                        pauseStateEndName = SpineType.walk_1.ToString();
                        targetStateStartName = SpineType.idle_vr.ToString();
                        targetStateEndName = SpineType.idle_vr.ToString();
                        transform.localPosition = startPos;
                        MoveInfo(endPos, endPos, pauPos, pauPos, false, true, true, true);
                        m_pauseDuration = 1;
                        m_targetDuration = 100;
                    }
                    else
                    {
                        m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, SpineType.swimming.ToString());
                        m_canvas.sortingOrder = SO_LAYERFIR;
                        pauseStateStartName = SpineType.walk_1.ToString();
                        pauseStateEndName = SpineType.walk_1.ToString();
                        targetStateStartName = SpineType.walk_1.ToString();
                        targetStateEndName = SpineType.walk_1.ToString();
                        transform.localPosition = pauPos;
                        m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 180, 0);
                        MoveInfo(startPos, startPos, startPos, pauPos, false, false, true, false);
                        m_pauseDuration = 1;
                        m_targetDuration = 1;
                    }
                    break;
                default:
                    break;
            }
            

        }
           /// <summary>
           /// 运动室
           /// </summary>
           /// <param name="curroom"></param>
        public void TreadIn(GameObject curroom)
        {
            // Room 3. Slot pairs share one apparatus: index / 2 * 2 maps slots 0 and 1 to 0, 2 and
            // 3 to 2, and 4 and 5 to 4. For example, slot 3 gives 2, the treadmill.
            m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, SpineType.walk_1.ToString());
            int indexIndependent = m_posModel.m_index / 2;
            m_moveRandomIndex = indexIndependent * 2;
            Vector3 startPos = m_posModel.m_posStart;
            Vector3 pauPos = m_posModel.m_posPause;
            Vector3 endPos = m_posModel.m_posTarget;
            switch (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
            {
                case 0:
                    // In hotel 0 only 0 (dumbbells) and 2 (treadmill) set up a leg, and
                    // m_moveCount advances only inside those branches.
                    if (m_moveRandomIndex == 0)
                    {
                        m_moveCount++;
                        if (m_moveCount == 1)
                        {
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.dumbbell.ToString();
                            pauseStateEndName = SpineType.dumbbell.ToString();
                            targetStateStartName = SpineType.dumbbell.ToString();
                            targetStateEndName = SpineType.walk_1.ToString();
                            transform.localPosition = startPos;
                            MoveInfo(endPos, endPos, pauPos, pauPos, false, true, true, true);
                            m_pauseDuration = 1;
                            m_targetDuration = 100;
                        }
                        else
                        {
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_1.ToString();
                            targetStateStartName = SpineType.walk_1.ToString();
                            targetStateEndName = SpineType.walk_1.ToString();
                            transform.localPosition = pauPos;
                            m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 180, 0);
                            MoveInfo(startPos, startPos, startPos, pauPos, false, false, true, false);
                            m_pauseDuration = 1;
                            m_targetDuration = 1;
                        }
                    }
                    else if (m_moveRandomIndex == 2)
                    {
                        m_moveCount++;
                        if (m_moveCount == 1)
                        {
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_1.ToString();
                            targetStateStartName = SpineType.treadmill.ToString();
                            targetStateEndName = SpineType.treadmill.ToString();
                            transform.localPosition = startPos;
                            MoveInfo(endPos, endPos, pauPos, pauPos, false, true, true, true);
                            m_pauseDuration = 1;
                            m_targetDuration = 100;
                        }
                        else
                        {
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_1.ToString();
                            targetStateStartName = SpineType.walk_1.ToString();
                            targetStateEndName = SpineType.walk_1.ToString();
                            transform.localPosition = pauPos;
                            m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 180, 0);
                            MoveInfo(startPos, startPos, startPos, pauPos, false, false, true, false);
                            m_pauseDuration = 1;
                            m_targetDuration = 1;
                        }
                    }
                    break;
                case 1:
                    m_moveCount++;
                    if (m_moveCount == 1)
                    {
                        m_canvas.sortingOrder = SO_LAYERFIR;
                        pauseStateStartName = SpineType.walk_1.ToString();
                        pauseStateEndName = SpineType.walk_1.ToString();
                        targetStateStartName = SpineType.surf.ToString();
                        targetStateEndName = SpineType.surf.ToString();
                        transform.localPosition = m_posModel.m_posStart;
                        // Hotel 1 surfs at a pause x fixed at 135, taking y and z from the slot.
                        MoveInfo(m_posModel.m_posTarget, m_posModel.m_posTarget,new Vector3(135,m_posModel.m_posPause.y, m_posModel.m_posPause.z), new Vector3(135, m_posModel.m_posPause.y, m_posModel.m_posPause.z), false, true, true, true);
                        m_pauseDuration = 1;
                        m_targetDuration = 100;
                    }
                    else
                    {
                        m_canvas.sortingOrder = SO_LAYERFIR;
                        pauseStateStartName = SpineType.walk_1.ToString();
                        pauseStateEndName = SpineType.walk_1.ToString();
                        targetStateStartName = SpineType.walk_1.ToString();
                        targetStateEndName = SpineType.walk_1.ToString();
                        // The way out starts at the same fixed x of 135 and walks to the slot's
                        // start point.
                        transform.localPosition = new Vector3(135, m_posModel.m_posPause.y, m_posModel.m_posPause.z);
                        m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 180, 0);
                        MoveInfo(m_posModel.m_posStart, m_posModel.m_posStart, m_posModel.m_posStart, m_posModel.m_posStart, false, false, true, false);
                        m_pauseDuration = 1;
                        m_targetDuration = 1;
                    }
                    break;
            }
        }

        /// <summary>
        /// 餐厅房间
        /// </summary>
        /// <param name="curroom"></param>
        public void EatIn(GameObject curroom)
        {
            // Room 2, run in two legs. The first leg picks eat in hotel 0 and archer in hotel 1,
            // and any other id keeps the previous target animation. On arrival MoveState mirrors
            // an eating guest whose slot has m_translate set.
            m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, SpineType.walk_1.ToString());
            m_moveCount++;
            if (m_moveCount == 1)
            {
                m_canvas.sortingOrder = SO_LAYERFIR;
                pauseStateStartName = SpineType.walk_1.ToString();
                pauseStateEndName = SpineType.walk_1.ToString();
                switch (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
                {
                    case 0:
                        targetStateStartName = SpineType.eat.ToString();
                        break;
                    case 1:
                        targetStateStartName = SpineType.archer.ToString();
                        break;
                    default:
                        break;
                }

                targetStateEndName = SpineType.walk_1.ToString();
                transform.localPosition = m_posModel.m_posStart;
                MoveInfo(m_posModel.m_posTarget, m_posModel.m_posTarget, m_posModel.m_posPause, m_posModel.m_posPause, false, true, true, true);
              

                m_pauseDuration = 1;
                
                m_targetDuration = 100;
               
            }
            else
            {
                
                m_canvas.sortingOrder = SO_LAYERFIR;
                pauseStateStartName = SpineType.walk_1.ToString();
                pauseStateEndName = SpineType.walk_1.ToString();
                targetStateStartName = SpineType.walk_1.ToString();
                targetStateEndName = SpineType.walk_1.ToString();
                // The way out begins at the pause point, waits one second and walks to the slot's
                // start.
                transform.localPosition = m_posModel.m_posPause;
                m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 180, 0);
                MoveInfo(m_posModel.m_posStart, m_posModel.m_posStart, m_posModel.m_posStart, m_posModel.m_posPause, false, false, true, false);
                m_pauseDuration = 1;
                m_targetDuration = 1;
            }
        }

        /// <summary>
        /// SPA
        /// </summary>
        /// <param name="curroom"></param>
        void ShowIn(GameObject curroom)
        {
            // Room 1. Hotel 0 walks with walk_3 and showers, using shower_2 at the pause point and
            // shower_1 at the target. Hotel 1 skates and passes the loop flag, so it paces after
            // arriving.
            switch (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
            {
                case 0:
                    m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, SpineType.walk_3.ToString());
                    break;
                case 1:
                    m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, SpineType.walk_1.ToString());
                    break;
                default:
                    break;
            }

            // Each call advances the count, so the first call is the way in and every later call
            // the way out.
            m_moveCount++;
            if (m_moveCount == 1)
            {
                m_canvas.sortingOrder = SO_LAYERFIR;
                switch (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
                {
                    case 0:
                        pauseStateStartName = SpineType.shower_2.ToString();
                        pauseStateEndName = SpineType.shower_2.ToString();
                        targetStateStartName = SpineType.shower_1.ToString();
                        targetStateEndName = SpineType.walk_3.ToString();
                        transform.localPosition = m_posModel.m_posStart;
                        MoveInfo(m_posModel.m_posTarget, m_posModel.m_posTarget, m_posModel.m_posPause, m_posModel.m_posPause, false, true, true, true);
                        break;
                    case 1:
                        pauseStateStartName = SpineType.skate.ToString();
                        pauseStateEndName = SpineType.skate.ToString();
                        targetStateStartName = SpineType.skate.ToString();
                        targetStateEndName = SpineType.skate.ToString();
                        transform.localPosition = m_posModel.m_posStart;
                        MoveInfo(m_posModel.m_posTarget, m_posModel.m_posTarget, m_posModel.m_posPause, m_posModel.m_posPause, false, true, true, true, true);
                        break;
                    default:
                        break;
                }
                m_pauseDuration = 1;
                m_targetDuration = 100;
            }
            else
            {
                m_canvas.sortingOrder = SO_LAYERFIR;
                switch (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
                {
                    case 0:
                        pauseStateStartName = SpineType.walk_3.ToString();
                        pauseStateEndName = SpineType.walk_3.ToString();
                        targetStateStartName = SpineType.walk_3.ToString();
                        targetStateEndName = SpineType.walk_3.ToString();
                        break;
                    case 1:
                        pauseStateStartName = SpineType.walk_1.ToString();
                        pauseStateEndName = SpineType.walk_1.ToString();
                        targetStateStartName = SpineType.walk_1.ToString();
                        targetStateEndName = SpineType.walk_1.ToString();
                        break;
                    default:
                        break;
                }
             
                transform.localPosition = m_posModel.m_posPause;
                m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 180, 0);
                MoveInfo(m_posModel.m_posStart, m_posModel.m_posStart, m_posModel.m_posStart, m_posModel.m_posPause, false, false, true, false);
                m_pauseDuration = 1;
                m_targetDuration = 1;
            }
           
        }

        /// <summary>
        /// 前台
        /// </summary>
        /// <param name="curroom"></param>
        void CheckIn(GameObject curroom)
        {
           
            // Front desk, run as a single leg. The guest walks from its start to the pause point,
            // plays Check_in_idle for one second and then Check_in, and walks on to the target.
            // Because moveAc is false, it is destroyed there.
            pauseStateStartName = SpineType.Check_in_idle.ToString();
            pauseStateEndName = SpineType.Check_in.ToString();
            targetStateStartName = SpineType.Check_in.ToString();
            targetStateEndName = SpineType.Check_in.ToString();
            // A guest with no slot yet reports index 0 to this room's venue view, then takes a new
            // slot from Befo venue view 0.
            if (m_posModel == null)
            {
                m_firbackView.CreatCallBack(0);
                TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Befo, 0).CanCreat();
                PosModel posModel = TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Befo, 0).CreatPos();
                SetPosData(posModel);
            }
            transform.localPosition = m_posModel.m_posStart;
            // The pause point is posPause and both targets are posTarget, so the guest walks
            // straight on without a jump.
            MoveInfo(m_posModel.m_posTarget, m_posModel.m_posTarget, m_posModel.m_posTarget, m_posModel.m_posPause, true, false, true, false);
            m_pauseDuration = 1;
            m_targetDuration = 1;
        }


        void Check_Out(GameObject curroom)
        {
            // Checkout guest. Its path is built from loaPos and the cell of the grid above the
            // room. It starts near the right of the cell and pauses a quarter cell right of loaPos
            // in hotel 0, or at a fixed point in hotel 1. It then walks to 1.2 cells left.
            GridLayoutGroup gridLayoutGroup = m_curroom.transform.parent.GetComponent<GridLayoutGroup>();
            // Example: a 300 × 200 cell and loaPos (0, 0) give start (140, -40). In hotel 0 that
            // means a pause at (75, -40) and a target of (-360, -40).
            transform.localPosition = new Vector3(loaPos.x + gridLayoutGroup.cellSize.x / 2 - gridLayoutGroup.cellSize.x * 1 / 30, loaPos.y - gridLayoutGroup.cellSize.y * 3 / 20-10f, loaPos.z);
            pauseStateStartName = SpineType.Check_in_idle.ToString();
            pauseStateEndName = SpineType.Check_in.ToString();
            targetStateStartName = SpineType.Check_in.ToString();
            targetStateEndName = SpineType.Check_in.ToString();


            switch (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
            {
                case 0:
                    MoveInfo(new Vector3(loaPos.x - gridLayoutGroup.cellSize.x * 1.2f, loaPos.y - gridLayoutGroup.cellSize.y * 3 / 20-10f, loaPos.z), new Vector3(loaPos.x - gridLayoutGroup.cellSize.x * 1.2f, loaPos.y - gridLayoutGroup.cellSize.y * 3 / 20-10f, loaPos.z), new Vector3(loaPos.x - gridLayoutGroup.cellSize.x * 1.2f, loaPos.y - gridLayoutGroup.cellSize.y * 3 / 20-10f, loaPos.z), new Vector3(loaPos.x + gridLayoutGroup.cellSize.x / 4, loaPos.y - gridLayoutGroup.cellSize.y * 3 / 20-10f, loaPos.z), true, false, true, false);
                    break;
                case 1:
                    MoveInfo(new Vector3(loaPos.x - gridLayoutGroup.cellSize.x * 1.2f, loaPos.y - gridLayoutGroup.cellSize.y * 3 / 20 - 10f, loaPos.z), new Vector3(loaPos.x - gridLayoutGroup.cellSize.x * 1.2f, loaPos.y - gridLayoutGroup.cellSize.y * 3 / 20 - 10f, loaPos.z), new Vector3(loaPos.x - gridLayoutGroup.cellSize.x * 1.2f, loaPos.y - gridLayoutGroup.cellSize.y * 3 / 20 - 10f, loaPos.z), new Vector3(76, -74, 0), true, false, true, false);
                    break;
                default:
                    break;
            }
            // The single leg ends with moveAc false, so m_creatOrDesHandler receives true because
            // m_curId is negative.
            m_pauseDuration = 1;
            m_targetDuration = 1;
        }


        /// <summary>
        /// 1投币室
        /// </summary>
        /// <param name="curroom"></param>
        void RoomIn(GameObject curroom)
        {
             // Behi room routine, re-run through m_actHandler after each stint. It takes a free
             // slot from the venue when CanCreat allows, or otherwise picks a random index without
             // claiming anything. It then builds the stint's points from loaPos and the grid cell.
             m_leaveHandler();
             m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, SpineType.walk_1.ToString());
            // The grid is assumed to sit three levels above the guest, as in InitInfo.
            GridLayoutGroup gridLayoutGroup = transform.parent.parent.parent.GetComponent<GridLayoutGroup>();

            Vector3 targetStaging = Vector3.one;
            Vector3 tarPause = Vector3.one;
            Vector3 target = Vector3.one;

            // A call that finds no room yet adopts the parent as the room, together with its venue
            // view.
            if (m_curroom == null)
            {
                m_curroom = transform.parent.gameObject;
                m_firbackView = m_curroom.GetComponent<FirBackView>();
            }
            if (m_firbackView.CanCreat())
            {
                PosModel posModel = m_firbackView.CreatPos();
                SetPosData(posModel);
                // The target is a fifth of a cell plus 10 left of loaPos, and the staging point
                // lies 5 below it. tarPause lies a fifth of a cell right of loaPos, plus
                // m_starLevel / 28 of a cell.
                targetStaging = new Vector3(loaPos.x - gridLayoutGroup.cellSize.x / 5-10f, loaPos.y -5f, loaPos.z);
                tarPause = new Vector3(loaPos.x + gridLayoutGroup.cellSize.x / 5 + TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_starLevel / 28 * gridLayoutGroup.cellSize.x, loaPos.y, loaPos.z);
                target = new Vector3(loaPos.x - gridLayoutGroup.cellSize.x / 5-10f, loaPos.y, loaPos.z);
            }
            else
            {
                m_posModel = new Pos();
                // Rounding a draw from -0.4 to 3.4 gives 0, 1, 2 or 3. m_posTaken stays false, so
                // this index is never handed back through the taken-slot checks.
                m_posModel.m_index = Mathf.RoundToInt(UnityEngine.Random.Range(-0.4f, 3.4f));
                m_posTaken = false;
                targetStaging = new Vector3(loaPos.x - gridLayoutGroup.cellSize.x / 5-10f, loaPos.y - 5f, loaPos.z);
                tarPause = new Vector3(loaPos.x + gridLayoutGroup.cellSize.x / 5 + TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_starLevel / 28 * gridLayoutGroup.cellSize.x, loaPos.y, loaPos.z);
                target = new Vector3(loaPos.x - gridLayoutGroup.cellSize.x / 5-10f, loaPos.y, loaPos.z);
            }

            // With looping on, every stint passes moveAc true, so the guest returns here after
            // each hold.
            if (m_runLoop)
            {
                switch (m_posModel.m_index)
                {
                    case 0:
                        if (targetStateStartName != null)
                        {
                            // As in WasCatchedByShopRoom, this test writes sleep into the field
                            // and is true only when the last target animation was sleep. That
                            // branch places the guest at a shifted start point instead of walking
                            // in from where it stands.
                            if (targetStateStartName.Equals(targetStateStartName = SpineType.sleep.ToString()))
                            {
                                m_canvas.sortingOrder = SO_LAYERFIR;
                                pauseStateStartName = SpineType.walk_1.ToString();
                                pauseStateEndName = SpineType.walk_1.ToString();
                                targetStateStartName = SpineType.sleep.ToString();
                                targetStateEndName = SpineType.walk_1.ToString();
                                m_pauseDuration = 1;
                                Vector3 temStaging = new Vector3(tarPause.x, tarPause.y, tarPause.z);
                                // Float Random.Range gives 2 to 5 seconds here and 3 to 10 seconds
                                // in the branch below.
                                m_targetDuration = UnityEngine.Random.Range(2f, 5f);
                                transform.localPosition = new Vector3(target.x, target.y-42, target.z);
                                MoveInfo(temStaging, temStaging, target, target, false, false, true, true);
                                break;
                            }
                        }
                      
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_1.ToString();
                            targetStateStartName = SpineType.sleep.ToString();
                            targetStateEndName = SpineType.walk_1.ToString();
                            m_pauseDuration = 1;
                            Vector3 temStaging1 = new Vector3(tarPause.x, tarPause.y, tarPause.z);
                            m_targetDuration = UnityEngine.Random.Range(3f, 10f);
                            // The guest pauses at target, then jumps to tarPause and sleeps there
                            // for the drawn time before RoomIn runs again.
                            MoveInfo(temStaging1, temStaging1, target, target, true, false, true, true);

                        break;
                    case 1:
                        if (targetStateStartName != null)
                        {
                            if (targetStateStartName.Equals(targetStateStartName = SpineType.sleep.ToString()))
                            {
                                m_canvas.sortingOrder = SO_LAYERFIR;
                                pauseStateStartName = SpineType.walk_phone.ToString();
                                pauseStateEndName = SpineType.walk_phone.ToString();
                                targetStateStartName = SpineType.walk_phone.ToString();
                                targetStateEndName = SpineType.walk_1.ToString();
                                // Phone stint: after the pause at target, the guest walks 30 units
                                // straight down while playing walk_phone.
                                Vector3 temStaging2 = new Vector3(target.x, target.y-30, target.z);
                                m_pauseDuration = 1;
                                m_targetDuration = UnityEngine.Random.Range(2f, 5f);
                                transform.localPosition = target;
                                MoveInfo(temStaging2, temStaging2, temStaging2, target, false, false, true, true);
                                break;
                            }
                        }
                       
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_phone.ToString();
                            pauseStateEndName = SpineType.walk_phone.ToString();
                            targetStateStartName = SpineType.walk_phone.ToString();
                            targetStateEndName = SpineType.walk_1.ToString();
                            Vector3 temStaging3 = new Vector3(target.x, target.y - 30, target.z);
                            m_pauseDuration = 1;
                            m_targetDuration = UnityEngine.Random.Range(2f, 5f);
                            MoveInfo(temStaging3, temStaging3, temStaging3, target, true, false, true, true);

                        break;
                    case 2:
                        if (targetStateStartName != null)
                        {
                            if (targetStateStartName.Equals(targetStateStartName = SpineType.sleep.ToString()))
                            {
                                m_canvas.sortingOrder = SO_LAYERFIR;
                                pauseStateStartName = SpineType.walk_1.ToString();
                                pauseStateEndName = SpineType.walk_phone.ToString();
                                targetStateStartName = SpineType.walk_phone.ToString();
                                targetStateEndName = SpineType.walk_1.ToString();
                                // Both points sit 42 below tarPause's height. The guest pauses at
                                // tarPause.x and then walks across to target.x.
                                Vector3 temStaging4 = new Vector3(target.x, tarPause.y-42, tarPause.z);
                                m_pauseDuration = 1;
                                m_targetDuration = UnityEngine.Random.Range(2f, 5f);
                                transform.localPosition = new Vector3(tarPause.x, tarPause.y-42, tarPause.z);
                                MoveInfo(temStaging4, temStaging4, temStaging4, new Vector3(tarPause.x, tarPause.y - 42, tarPause.z), false, false, true, true);
                                break;
                            }
                        }
                       
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_phone.ToString();
                            targetStateStartName = SpineType.walk_phone.ToString();
                            targetStateEndName = SpineType.walk_1.ToString();
                            Vector3 temStaging5 = new Vector3(target.x, tarPause.y - 42, tarPause.z );
                            m_pauseDuration = 1;
                            m_targetDuration = UnityEngine.Random.Range(2f, 5f);
                            MoveInfo(temStaging5, temStaging5, temStaging5, new Vector3(tarPause.x, tarPause.y - 42, tarPause.z), false, false, true, true);

                        break;
                    case 3:
                        if (targetStateStartName != null)
                        {
                            if (targetStateStartName.Equals(targetStateStartName = SpineType.sleep.ToString()))
                            {
                                m_canvas.sortingOrder = SO_LAYERFIR;
                                pauseStateStartName = SpineType.walk_1.ToString();
                                pauseStateEndName = SpineType.walk_1.ToString();
                                // Skins p_3 and p_5 to p_10 get their own character animation, and
                                // p_1, p_2 and p_4 walk. Any other skin keeps the sleep value
                                // written by the test above.
                                switch (spineSkinName) {
                                    case "p_1":
                                        targetStateStartName = SpineType.walk_1.ToString();
                                        break;
                                    case  "p_2":
                                        targetStateStartName = SpineType.walk_1.ToString();
                                        break;
                                    case "p_3":
                                        targetStateStartName = SpineType.P_3_Harley_Quinn.ToString();
                                        break;
                                    case "p_4":
                                        targetStateStartName = SpineType.walk_1.ToString();
                                        break;
                                    case "p_5":
                                        targetStateStartName = SpineType.P_5_Spider_man.ToString();
                                        break;
                                    case  "p_6":
                                        targetStateStartName = SpineType.P_6_Joker.ToString();
                                        break;
                                    case "p_7":
                                        targetStateStartName = SpineType.P_7_Doctor.ToString();
                                        break;
                                    case "p_8":
                                        targetStateStartName = SpineType.P_8_Mj.ToString();
                                        break;
                                    case "p_9":
                                        targetStateStartName = SpineType.P_9_Witch.ToString();
                                        break;
                                    case  "p_10":
                                        targetStateStartName = SpineType.P_10_Arab.ToString();
                                        break;

                                }   
                                targetStateEndName = SpineType.walk_1.ToString();
                                // Random.Range with ints excludes its upper bound. The pause x is
                                // tarPause.x minus a value from -5 to 14, and the end x is
                                // target.x plus 5 to 14, both 42 units below.
                                Vector3 temStaging6 = new Vector3(tarPause.x - UnityEngine.Random.Range(-5,15), tarPause.y - 42, 0);
                                Vector3 temStaging61 = new Vector3(target.x + UnityEngine.Random.Range(5, 15), target.y - 42, target.z);
                                m_pauseDuration = 1;
                                // The hold lasts a whole number of plays of the character
                                // animation. The rounded draw from 0.5 to 4.4 gives 0 to 4, so a
                                // 1.2 s animation holds for 0, 1.2, 2.4, 3.6 or 4.8 s.
                                m_targetDuration = m_skeletonGraphic.SkeletonData.FindAnimation(targetStateStartName).duration * Mathf.RoundToInt(UnityEngine.Random.Range(0.5f, 4.4f));
                                transform.localPosition = temStaging61;
                                MoveInfo(temStaging6, temStaging6, temStaging6, temStaging61, false, false, true, true);
                                break;
                            }
                        }
                       
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_1.ToString();
                            // Same skin-to-animation mapping as above.
                            switch (spineSkinName)
                            {
                                case "p_1":
                                    targetStateStartName = SpineType.walk_1.ToString();
                                    break;
                                case "p_2":
                                    targetStateStartName = SpineType.walk_1.ToString();
                                    break;
                                case "p_3":
                                    targetStateStartName = SpineType.P_3_Harley_Quinn.ToString();
                                    break;
                                case "p_4":
                                    targetStateStartName = SpineType.walk_1.ToString();
                                    break;
                                case "p_5":
                                    targetStateStartName = SpineType.P_5_Spider_man.ToString();
                                    break;
                                case "p_6":
                                    targetStateStartName = SpineType.P_6_Joker.ToString();
                                    break;
                                case "p_7":
                                    targetStateStartName = SpineType.P_7_Doctor.ToString();
                                    break;
                                case "p_8":
                                    targetStateStartName = SpineType.P_8_Mj.ToString();
                                    break;
                                case "p_9":
                                    targetStateStartName = SpineType.P_9_Witch.ToString();
                                    break;
                                case "p_10":
                                    targetStateStartName = SpineType.P_10_Arab.ToString();
                                    break;

                            }
                            targetStateEndName = SpineType.walk_1.ToString();
                            Vector3 temStaging7 = new Vector3(tarPause.x - UnityEngine.Random.Range(-5, 15), tarPause.y - 42, 0);
                            Vector3 temStaging71 = new Vector3(target.x + UnityEngine.Random.Range(5, 15), target.y - 42, target.z);
                            m_pauseDuration = 1;
                            m_targetDuration = m_skeletonGraphic.SkeletonData.FindAnimation(targetStateStartName).duration * Mathf.RoundToInt(UnityEngine.Random.Range(0.5f, 4.4f));
                            MoveInfo(temStaging7, temStaging7, temStaging7, temStaging71, false, false, true, true);

                        break;
                    default:
                        break;

                }

            }
            else
            {
                // Without looping, m_moveCount decides the stint. The first uses the slot's own
                // activity and the second always uses case 3. The third uses case 4 or 5, which
                // walk the guest out with moveAc false so it is destroyed.
                m_moveCount++;
                int indexIndependent = m_posModel.m_index;
                if (m_moveCount == 2)
                {
                    indexIndependent = 3;
                }
                if (m_moveCount == 3)
                {
                    // A draw from 3.6 to 5.4 rounds to 4 or 5, choosing between a plain walk out
                    // and a phone walk out.
                    indexIndependent = Mathf.RoundToInt(UnityEngine.Random.Range(3.6f, 5.4f));
                }

                switch (indexIndependent)
                {
                    case 0:
                        if (targetStateStartName != null)
                        {
                            if (targetStateStartName.Equals(targetStateStartName = SpineType.sleep.ToString()))
                            {
                                m_canvas.sortingOrder = SO_LAYERFIR;
                                pauseStateStartName = SpineType.walk_1.ToString();
                                pauseStateEndName = SpineType.walk_1.ToString();
                                targetStateStartName = SpineType.sleep.ToString();
                                targetStateEndName = SpineType.walk_1.ToString();
                                m_pauseDuration = 1;
                                Vector3 temStaging = new Vector3(tarPause.x, tarPause.y, tarPause.z);
                                m_targetDuration = UnityEngine.Random.Range(3f, 10f);
                                transform.localPosition = new Vector3(target.x, target.y - 42, target.z);
                                MoveInfo(temStaging, temStaging, target, target, false, false, true, true);
                                break;
                            }
                        }
                       
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_1.ToString();
                            targetStateStartName = SpineType.sleep.ToString();
                            targetStateEndName = SpineType.walk_1.ToString();
                            m_pauseDuration = 1;
                            Vector3 temStaging1 = new Vector3(tarPause.x, tarPause.y, tarPause.z);
                            m_targetDuration = UnityEngine.Random.Range(3f, 10f);
                            MoveInfo(temStaging1, temStaging1, target, target, true, false, true, true);
                        
                        break;
                    case 1:
                        if (targetStateStartName != null)
                        {
                            if (targetStateStartName.Equals(targetStateStartName = SpineType.sleep.ToString()))
                            {
                                m_canvas.sortingOrder = SO_LAYERFIR;
                                pauseStateStartName = SpineType.walk_phone.ToString();
                                pauseStateEndName = SpineType.walk_phone.ToString();
                                targetStateStartName = SpineType.walk_phone.ToString();
                                targetStateEndName = SpineType.walk_1.ToString();
                                Vector3 temStaging2 = new Vector3(target.x, target.y - 42, target.z);
                                m_pauseDuration = 1;
                                m_targetDuration = UnityEngine.Random.Range(3f, 10f);
                                transform.localPosition = target;
                                MoveInfo(temStaging2, temStaging2, temStaging2, target, false, false, true, true);
                                break;
                            }
                        }
                        
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_phone.ToString();
                            pauseStateEndName = SpineType.walk_phone.ToString();
                            targetStateStartName = SpineType.walk_phone.ToString();
                            targetStateEndName = SpineType.walk_1.ToString();
                            Vector3 temStaging3 = new Vector3(target.x, target.y - 42, target.z);
                            m_pauseDuration = 1;
                            m_targetDuration = UnityEngine.Random.Range(3f, 10f);
                            MoveInfo(temStaging3, temStaging3, temStaging3, target, true, false, true, true);
                        
                        break;
                    case 2:
                        if (targetStateStartName != null)
                        {
                            if (targetStateStartName.Equals(targetStateStartName = SpineType.sleep.ToString()))
                            {
                                m_canvas.sortingOrder = SO_LAYERFIR;
                                pauseStateStartName = SpineType.walk_1.ToString();
                                pauseStateEndName = SpineType.walk_phone.ToString();
                                targetStateStartName = SpineType.walk_phone.ToString();
                                targetStateEndName = SpineType.walk_1.ToString();
                                Vector3 temStaging4 = new Vector3(tarPause.x, tarPause.y - 42, tarPause.z);
                                m_pauseDuration = 1;
                                m_targetDuration = UnityEngine.Random.Range(3f, 10f);
                                transform.localPosition = new Vector3(target.x, tarPause.y - 42, tarPause.z);
                                MoveInfo(temStaging4, temStaging4, temStaging4, new Vector3(target.x, tarPause.y - 42, tarPause.z), false, false, true, true);
                                break;
                            }
                        }
                       
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_phone.ToString();
                            targetStateStartName = SpineType.walk_phone.ToString();
                            targetStateEndName = SpineType.walk_1.ToString();
                            Vector3 temStaging5 = new Vector3(tarPause.x, tarPause.y - 42, tarPause.z);
                            m_pauseDuration = 1;
                            m_targetDuration = UnityEngine.Random.Range(3f, 10f);
                            MoveInfo(temStaging5, temStaging5, temStaging5, tarPause, false, false, true, true);

                        
                        break;
                    case 3:
                        if (targetStateStartName != null)
                        {
                            if (targetStateStartName.Equals(targetStateStartName = SpineType.sleep.ToString()))
                            {
                                m_canvas.sortingOrder = SO_LAYERFIR;
                                pauseStateStartName = SpineType.walk_1.ToString();
                                pauseStateEndName = SpineType.walk_1.ToString();
                                switch (spineSkinName)
                                {
                                    case "p_1":
                                        targetStateStartName = SpineType.walk_1.ToString();
                                        break;
                                    case "p_2":
                                        targetStateStartName = SpineType.walk_1.ToString();
                                        break;
                                    case "p_3":
                                        targetStateStartName = SpineType.P_3_Harley_Quinn.ToString();
                                        break;
                                    case "p_4":
                                        targetStateStartName = SpineType.walk_1.ToString();
                                        break;
                                    case "p_5":
                                        targetStateStartName = SpineType.P_5_Spider_man.ToString();
                                        break;
                                    case "p_6":
                                        targetStateStartName = SpineType.P_6_Joker.ToString();
                                        break;
                                    case "p_7":
                                        targetStateStartName = SpineType.P_7_Doctor.ToString();
                                        break;
                                    case "p_8":
                                        targetStateStartName = SpineType.P_8_Mj.ToString();
                                        break;
                                    case "p_9":
                                        targetStateStartName = SpineType.P_9_Witch.ToString();
                                        break;
                                    case "p_10":
                                        targetStateStartName = SpineType.P_10_Arab.ToString();
                                        break;

                                }
                                targetStateEndName = SpineType.walk_1.ToString();
                                Vector3 temStaging6 = new Vector3(tarPause.x - UnityEngine.Random.Range(-5, 15), tarPause.y - 42, 0);
                                Vector3 temStaging61 = new Vector3(target.x + UnityEngine.Random.Range(5, 15), target.y - 42, target.z);
                                m_pauseDuration = 1;
                                m_targetDuration = m_skeletonGraphic.SkeletonData.FindAnimation(targetStateStartName).duration * Mathf.RoundToInt(UnityEngine.Random.Range(0.5f, 4.4f));
                                transform.localPosition = temStaging61;
                                MoveInfo(temStaging6, temStaging6, temStaging6, temStaging61, false, false, true, true);
                                break;
                            }
                        }
                           
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_1.ToString();
                            switch (spineSkinName)
                            {
                                case "p_1":
                                    targetStateStartName = SpineType.walk_1.ToString();
                                    break;
                                case "p_2":
                                    targetStateStartName = SpineType.walk_1.ToString();
                                    break;
                                case "p_3":
                                    targetStateStartName = SpineType.P_3_Harley_Quinn.ToString();
                                    break;
                                case "p_4":
                                    targetStateStartName = SpineType.walk_1.ToString();
                                    break;
                                case "p_5":
                                    targetStateStartName = SpineType.P_5_Spider_man.ToString();
                                    break;
                                case "p_6":
                                    targetStateStartName = SpineType.P_6_Joker.ToString();
                                    break;
                                case "p_7":
                                    targetStateStartName = SpineType.P_7_Doctor.ToString();
                                    break;
                                case "p_8":
                                    targetStateStartName = SpineType.P_8_Mj.ToString();
                                    break;
                                case "p_9":
                                    targetStateStartName = SpineType.P_9_Witch.ToString();
                                    break;
                                case "p_10":
                                    targetStateStartName = SpineType.P_10_Arab.ToString();
                                    break;

                            }
                            targetStateEndName = SpineType.walk_1.ToString();
                            Vector3 temStaging7 = new Vector3(tarPause.x - UnityEngine.Random.Range(-5, 15), tarPause.y - 42, 0);
                            Vector3 temStaging71 = new Vector3(target.x + UnityEngine.Random.Range(5, 15), target.y - 42, target.z);
                            m_pauseDuration = 1;
                            m_targetDuration = m_skeletonGraphic.SkeletonData.FindAnimation(targetStateStartName).duration * Mathf.RoundToInt(UnityEngine.Random.Range(0.5f, 4.4f));
                            MoveInfo(temStaging7, temStaging7, temStaging7, temStaging71, false, false, true, true);
                       
                        break;
                    case 4:
                        if (targetStateStartName != null)
                        {
                            if (targetStateStartName.Equals(targetStateStartName = SpineType.sleep.ToString()))
                            {
                                m_canvas.sortingOrder = SO_LAYERFIR;
                                pauseStateStartName = SpineType.walk_1.ToString();
                                pauseStateEndName = SpineType.walk_1.ToString();
                                targetStateStartName = SpineType.walk_1.ToString();
                                targetStateEndName = SpineType.walk_1.ToString();
                                m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 0, 0);
                                m_pauseDuration = 1;
                                m_targetDuration = 1;
                                transform.localPosition = target;
                                // Exit stint: the guest pauses at target, then walks to the
                                // staging point 5 below, where it is destroyed.
                                MoveInfo(targetStaging, targetStaging, targetStaging, target, true, true, true, false);
                                break;
                            }
                        }
                      
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_1.ToString();
                            pauseStateEndName = SpineType.walk_1.ToString();
                            targetStateStartName = SpineType.walk_1.ToString();
                            targetStateEndName = SpineType.walk_1.ToString();
                            m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 0, 0);
                            m_pauseDuration = 1;
                            m_targetDuration = 1;
                            MoveInfo(targetStaging, targetStaging, targetStaging, target, true, true, true, false);
                        
                        break;
                    case 5:
                        if (targetStateStartName != null)
                        {
                            if (targetStateStartName.Equals(targetStateStartName = SpineType.sleep.ToString()))
                            {
                                m_canvas.sortingOrder = SO_LAYERFIR;
                                pauseStateStartName = SpineType.walk_phone.ToString();
                                pauseStateEndName = SpineType.walk_phone.ToString();
                                targetStateStartName = SpineType.walk_phone.ToString();
                                targetStateEndName = SpineType.walk_phone.ToString();
                                m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 0, 0);
                                m_pauseDuration = 1;
                                m_targetDuration = 1;
                                transform.localPosition = target;
                                // Same exit as case 4, but with the phone animation throughout.
                                MoveInfo(targetStaging, targetStaging, targetStaging, target, true, true, true, false);
                                break;
                            }
                        }
                        
                            m_canvas.sortingOrder = SO_LAYERFIR;
                            pauseStateStartName = SpineType.walk_phone.ToString();
                            pauseStateEndName = SpineType.walk_phone.ToString();
                            targetStateStartName = SpineType.walk_phone.ToString();
                            targetStateEndName = SpineType.walk_phone.ToString();
                            m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 0, 0);
                            m_pauseDuration = 1;
                            m_targetDuration = 1;
                            MoveInfo(targetStaging, targetStaging, targetStaging, target, true, true, true, false);

                        break;
                    default:
                        break;
                }
            }
        }

        void ClearIn(GameObject room)
        {
            GridLayoutGroup gridLayoutGroup = transform.parent.parent.parent.GetComponent<GridLayoutGroup>();
            Vector3 targetStaging = new Vector3(loaPos.x - gridLayoutGroup.cellSize.x / 5 - 10f, loaPos.y - 5f, loaPos.z);
            Vector3 tarPause = new Vector3(loaPos.x + gridLayoutGroup.cellSize.x / 5 + TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_starLevel / 28 * gridLayoutGroup.cellSize.x, loaPos.y, loaPos.z);
            Vector3 target = new Vector3(loaPos.x - gridLayoutGroup.cellSize.x / 5 - 10f, loaPos.y, loaPos.z);
            Vector3 temStaging = new Vector3(tarPause.x - UnityEngine.Random.Range(-5, 15), tarPause.y - 42, 0);
            Vector3 temStaging1 = new Vector3(target.x + UnityEngine.Random.Range(5, 15), target.y - 42, target.z);

            m_moveCount++;
            if (m_moveCount == 1)
            {
                pauseStateStartName = SpineType.walk_1.ToString();
                pauseStateEndName = SpineType.walk_1.ToString();
                targetStateStartName = SpineType.walk_1.ToString();
                targetStateEndName = SpineType.walk_1.ToString();

                m_pauseDuration = 1;
                m_targetDuration = 1;
                transform.localPosition = targetStaging;
                MoveInfo(temStaging, temStaging1, temStaging1, temStaging1, true, true, true, true);
            }
            else
            {
                pauseStateStartName = SpineType.walk_1.ToString();
                pauseStateEndName = SpineType.walk_1.ToString();
                targetStateStartName = SpineType.walk_1.ToString();
                targetStateEndName = SpineType.walk_1.ToString();
                m_pauseDuration = 0.5f;
                m_targetDuration = 0.5f;
                transform.localPosition = temStaging;
                MoveInfo(targetStaging, temStaging1, temStaging1, temStaging1, true, true, true, false);
            }
        }
        /// <summary>
        /// 插入移动数据
        /// </summary>
        /// <param name="targetStaging"></param>
        /// <param name="tarPause"></param>
        /// <param name="target"></param>
        /// <param name="pause"></param>
        /// <param name="moveSx"></param>
        /// <param name="moveSy"></param>
        /// <param name="movePau"></param>
        void MoveInfo(Vector3 targetStaging, Vector3 tarPause, Vector3 target, Vector3 pause, bool moveSx, bool moveSy, bool movePau, bool tarActive,bool _moveLoop=false)
        {
            // Loads one leg. With movePau set, the guest first walks to pause and waits
            // m_pauseDuration there, then heads to target. If target differs from targetStaging,
            // reaching it jumps the guest to tarPause and it continues to targetStaging, where it
            // holds for m_targetDuration. moveSx and moveSy pick each walk's first axis, tarActive
            // becomes moveAc, and _moveLoop turns the final hold into pacing.
            Vector3 curr = transform.localPosition;
            // Faces the figure toward the pause point: 180 degrees when the pause point lies at
            // larger x, 0 when smaller, and unchanged when level.
            if (curr.x - pause.x < 0)
            {
                m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 180, 0);

            }
            if (curr.x - pause.x > 0)
            {
                m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            targetStagingPos = targetStaging;
            targetPause = tarPause;
            targetPos = target;
            pausePos = pause;
            m_personStating = true;
            move = true;
            // Restarts the tick clock and both elapsed counters. Callers set the durations after
            // this call, which works because the first step only comes 0.06 s later.
            m_lastTime = Time.realtimeSinceStartup;
            m_currentTime = 0.06f;
            m_pauseElapsed = 0;
            m_targetElapsed = 0;
            this.moveSx = moveSx;
            this.moveSy = moveSy;
            this.pause = movePau;
            moveAc = tarActive;
            moveLoop = _moveLoop;
            // Turns on periodic depth sorting while walking. The first tick at the final target
            // turns it off again.
            OpenCanvaLayer();
        }

        void MoveCheck()
        {
            // Runs at most one step per frame, and only after more than m_currentTime has passed.
            // At 60 fps a step falls on about every fourth frame. When frames take longer than
            // 0.06 s every frame steps once, so the walk slows with the frame rate.
            if (move)
            {
                if (Time.realtimeSinceStartup - m_lastTime > m_currentTime)
                {
                    m_lastTime = Time.realtimeSinceStartup;
                    MoveState(transform.localPosition, targetPos, pausePos, targetStagingPos, targetPause);
                }
            }
        }
        public void SetCanvasLayer()
        {
             // The sorting order grows with distance from y = 0: index = 5 + round((|y| - 40) /
             // 8). So y = -120 gives 15 and y = -40 gives 5. It also restarts the 0.2 s timer, so
             // PersonCheck calls it again every 0.2 s while moveCanvas stays set.
             m_lastCanvasTime = Time.realtimeSinceStartup;
            m_currentCanvasTime = 0.2f;
            float curY = Mathf.Abs(transform.localPosition.y) - 40f;
            int index = 5 + Mathf.RoundToInt(curY / 8f);
            m_canvas.sortingOrder = index;
        }
        public void OpenCanvaLayer()
        {
            // Starts the re-sort timer, so the first re-sort comes 0.2 s after a leg begins.
            moveCanvas = true;
            m_lastCanvasTime = Time.realtimeSinceStartup;
            m_currentCanvasTime = 0.2f;
        }
        public void CloseCanvasLayer()
        {
            // Stops re-sorting so that a fixed sorting order set at the target stays in place.
            moveCanvas = false;
            m_lastCanvasTime = Time.realtimeSinceStartup;
            m_currentCanvasTime = 0.2f;
        }
        void MoveState(Vector3 curPos, Vector3 tarPos, Vector3 pausePosFir, Vector3 targetStaging, Vector3 targetPause)
        {
            // One movement tick. In normal mode it walks toward the pause point and then the
            // target, stepping one axis at a time and returning after each step or state change.
            // In pacing mode it walks left and right until the stay ends.
            if (moveOnline)
            {
                if (pause)
                {
                    // Within 15 units the pause animation starts, and nominal time accrues on each
                    // tick while the walk keeps closing in. After m_pauseDuration the guest snaps
                    // onto the pause point.
                    if (Vector3.Distance(curPos, pausePosFir) <= MOVE_STX * 5)
                    {
                        if (m_pauseElapsed == 0)
                        {
                            m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, pauseStateStartName);
                        }
                        m_pauseElapsed += m_currentTime;
                        if (m_pauseElapsed >= m_pauseDuration)
                        {
                            curPos = pausePosFir;
                            transform.localPosition = curPos;
                            if (m_movePosHandler != null)
                            {
                                m_movePosHandler(curPos);
                            }
                            pause = false;
                            moveSx = true;
                            // Plays the pause end animation, then turns the figure toward the
                            // target before the next tick.
                            m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, pauseStateEndName);
                            m_lastTime = Time.realtimeSinceStartup;
                            if (tarPos.x - curPos.x > 0)
                            {
                                m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 180, 0);

                            }
                            if (tarPos.x - curPos.x < 0)
                            {
                                m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 0, 0);
                            }
                            return;
                        }
                    }

                    if (moveSx)
                    {

                        // Axes alternate: x is stepped by 3 until within 4.5, then y, then x
                        // again, until the arrival test above fires. Example: walking from x = 0
                        // toward 20, the guest reaches 18, which is within 4.5, so the next tick
                        // switches to y.
                        if (Mathf.Abs(curPos.x - pausePosFir.x) <= MOVE_STX * 1.5f)
                        {
                            moveSx = false;
                            return;
                        }
                        if (curPos.x - pausePosFir.x < 0)
                        {
                            curPos.x += MOVE_STX;
                            transform.localPosition = curPos;
                            if (m_movePosHandler != null)
                            {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }
                        if (curPos.x - pausePosFir.x > 0)
                        {
                            curPos.x -= MOVE_STX;
                            transform.localPosition = curPos;
                            if (m_movePosHandler != null)
                            {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }
                    }
                    else
                    {

                        if (Mathf.Abs(curPos.y - pausePosFir.y) <= MOVE_STX * 1.5f)
                        {
                            moveSx = true;
                            return;
                        }
                        if (curPos.y - pausePosFir.y < 0)
                        {
                            // Vertical steps toward the pause point are half a step, 1.5 units,
                            // while all other steps are 3 units.
                            curPos.y += MOVE_STX / 2;
                            transform.localPosition = curPos;
                            if (m_movePosHandler != null)
                            {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }
                        if (curPos.y - pausePosFir.y > 0)
                        {
                            curPos.y -= MOVE_STX / 2;
                            transform.localPosition = curPos;
                            if (m_movePosHandler != null)
                            {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }
                    }
                }
                else
                {
                    // On the first arrival of a leg whose target differs from the staging point,
                    // the staging point is swapped in and the guest jumps to targetPause.
                    // Otherwise this is the final arrival.
                    if (Vector3.Distance(curPos, tarPos) <= MOVE_STX * 5)
                    {
                        if (targetPos != targetStagingPos)
                        {
                            targetPos = targetStagingPos;
                            transform.localPosition = targetPause;
                            m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, targetStateStartName);
                            return;
                        }
                        else
                        {
                            // First tick at the final target. A leg that ends the guest refreshes
                            // its room and opens the bar. A continuing leg starts the stay timer
                            // through SetPer, which only acts for paid Befo rooms.
                            if (m_targetElapsed == 0)
                            {
                                CloseCanvasLayer();
                                if (!moveAc)
                                {
                                    SetParent();
                                    SetBar();
                                    
                                }
                                else
                                {
                                    SetPer();
                                }
                                // A sleeping figure faces the default way, and an eating guest on
                                // a slot flagged m_translate is mirrored.
                                if (targetStateStartName == SpineType.sleep.ToString())
                                {
                                    m_skeletonGraphic.transform.localEulerAngles = Vector3.zero;
                                }
                                else if (targetStateStartName == SpineType.eat.ToString())
                                {
                                    if (m_posModel.m_translate)
                                    {
                                        m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 180, 0);
                                    }
                                }
                                m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, targetStateStartName);
                                // At a Befo target the first visit sorts at 5 and later visits at
                                // 7. Depth sorting was stopped above, so this value holds.
                                if (m_curTypeInfo.Equals(HotelTypeInfo.Befo))
                                {
                                    m_canvas.sortingOrder = SO_LAYERSEC;
                                    if (m_moveCount == 1)
                                    {
                                        m_canvas.sortingOrder = SO_LAYERSEC;
                                    }
                                    else
                                    {
                                        m_canvas.sortingOrder = SO_LAYERFIR;
                                    }
                                }
                                // Switches the following ticks to pacing mode, which also owns the
                                // end of the stay.
                                if (moveLoop)
                                {
                                    moveOnline = false;
                                }
                            }
                            // With the 100 s hold used by paid rooms, this completes only after
                            // PersonCheck sets m_targetDuration to 0. Otherwise it would take 100
                            // nominal seconds, about 1667 ticks.
                            m_targetElapsed += m_currentTime;
                            if (m_targetElapsed >= m_targetDuration)
                            {
                                curPos = tarPos;
                                transform.localPosition = curPos;
                                if (m_movePosHandler != null)
                                {
                                    m_movePosHandler(curPos);
                                }
                                move = false;
                                m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, targetStateEndName);
                                // The object stays visible only if the guest continues to another
                                // leg.
                                this.gameObject.SetActive(moveAc);
                                // Continuing guest: a Behi slot is returned, and the stored
                                // routine runs the next leg, which calls MoveInfo again.
                                if (moveAc)
                                {
                                    if (m_firbackView!=null && m_curTypeInfo.Equals(HotelTypeInfo.Behi))
                                    {
                                        m_firbackView.LeavePos(m_posModel.m_index);
                                    }
                                    m_actHandler?.Invoke();
                                }
                                else
                                {

                                    // Caught guest: the catching room's Befo view is unlocked and
                                    // told, through m_moveHandlerCatchHandler, which room and slot
                                    // caught it.
                                    if (catching)
                                    {
                                        TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Befo, m_catcherShopRoom[0]).UnLeavelock(this);
                                        m_moveHandlerCatchHandler(m_catcherShopRoom,m_catcherPosModel);
                                        m_creatOrDesHandler(false);
                                        
                                    }
                                    else
                                    {
                                        // Plain exit: a Behi slot is returned. m_creatOrDesHandler
                                        // gets true only for the checkout guest with a negative
                                        // id.
                                        if (m_curId >= 0)
                                        {
                                            if (m_firbackView != null && m_curTypeInfo.Equals(HotelTypeInfo.Behi))
                                            {
                                                m_firbackView.LeavePos(m_posModel.m_index);
                                            }
                                            m_creatOrDesHandler(false);
                                            m_moveHandlerCatchHandler(null, null);
                                        }
                                        else
                                        {
                                            m_creatOrDesHandler(true);
                                            m_moveHandlerCatchHandler(null, null);
                                        }
                                        
                                    }
                                   
                                    Destroy(this.gameObject);
                                }
                                m_personStating= false;
                                return;
                            }
                        }
                    }
                    // Walk to the target. Each axis is stepped by 3 until within 4.5, then the
                    // other axis takes over, and moveSy true starts with y.
                    if (!moveSy)
                    {

                        if (Mathf.Abs(curPos.x - tarPos.x) <= MOVE_STX * 1.5f)
                        {
                            moveSy = true;
                            return;
                        }
                        if (curPos.x - tarPos.x < 0)
                        {
                            curPos.x += MOVE_STX;
                            transform.localPosition = curPos;
                            if (m_movePosHandler != null)
                            {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }
                        if (curPos.x - tarPos.x > 0)
                        {
                            curPos.x -= MOVE_STX;
                            transform.localPosition = curPos;
                            if (m_movePosHandler != null)
                            {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }

                    }
                    else
                    {
                        if (Mathf.Abs(curPos.y - tarPos.y) <= MOVE_STX * 1.5f)
                        {
                            moveSy = false;
                            return;
                        }
                        if (curPos.y - tarPos.y < 0)
                        {
                            curPos.y += MOVE_STX;
                            transform.localPosition = curPos;
                            if (m_movePosHandler != null)
                            {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }

                        if (curPos.y - tarPos.y > 0)
                        {
                            curPos.y -= MOVE_STX;
                            transform.localPosition = curPos;
                            if (m_movePosHandler != null)
                            {
                                m_movePosHandler(curPos);
                            }
                            return;
                        }
                    }
                }

            }
            else
            {
                // Pacing mode: nominal time still accrues. When the stay ends, the same clean-up
                // as a normal arrival runs from wherever the guest stands, without a snap to the
                // target.
                m_targetElapsed += m_currentTime;
                if (m_targetElapsed >= m_targetDuration)
                {
                    // Restores normal walking for any later leg.
                    moveOnline = true;
                    curPos = transform.localPosition;
                    if (m_movePosHandler != null)
                    {
                        m_movePosHandler(curPos);
                    }
                    move = false;
                    m_stateFSM.ChangeState(m_skeletonGraphic, spineSkinName, targetStateEndName);
                    this.gameObject.SetActive(moveAc);
                    if (moveAc)
                    {
                        if (m_firbackView != null && m_curTypeInfo.Equals(HotelTypeInfo.Behi))
                        {
                            m_firbackView.LeavePos(m_posModel.m_index);
                        }
                        m_actHandler?.Invoke();
                    }
                    else
                    {

                        if (catching)
                        {
                            TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Befo, m_catcherShopRoom[0]).UnLeavelock(this);
                            m_moveHandlerCatchHandler(m_catcherShopRoom, m_catcherPosModel);
                            m_creatOrDesHandler(false);

                        }
                        else
                        {
                            if (m_curId >= 0)
                            {
                                if (m_firbackView != null && m_curTypeInfo.Equals(HotelTypeInfo.Behi))
                                {
                                    m_firbackView.LeavePos(m_posModel.m_index);
                                }
                                m_creatOrDesHandler(false);
                                m_moveHandlerCatchHandler(null, null);
                            }
                            else
                            {
                                m_creatOrDesHandler(true);
                                m_moveHandlerCatchHandler(null, null);
                            }
                           
                        }

                        Destroy(this.gameObject);
                    }

                    m_personStating = false;
                    return;
                }
                // Pacing turns at limits set both relative to the target and at fixed x values.
                // Example with target x = 0: walking right, the guest turns once x reaches 42.
                // Walking left, it turns once x drops to -102, so it paces between about -102 and
                // 45.
                if (!pause)
                {

                    if (curPos.x - tarPos.x < 100)
                    {
                        if (curPos.x >= 40f)
                        {
                            pause = true;
                        }
                        curPos.x += MOVE_STX;
                        // Each pacing step also sets the facing, to 180 degrees walking right and
                        // to 0 walking left.
                        m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 180, 0);
                        transform.localPosition = curPos;
                    }
                    else
                    {
                        pause = true;
                    }
                }
                else
                {
                    if (curPos.x - tarPos.x > -100)
                    {
                        if (curPos.x <= -260)
                        {
                            pause = false;
                        }
                        curPos.x -= MOVE_STX;
                        m_skeletonGraphic.transform.localEulerAngles = new Vector3(0, 0, 0);
                        transform.localPosition = curPos;
                    }
                    else
                    {
                        pause = false;
                    }
                }
              
            }

        }

        #endregion
    }
}
