/*
 * Drives a room's upgrade marker. It pulses the level image and shows the level-up root only when
 * the room is unlocked, the hotel has enough stars, the room isn't a maxed class-7 room and the
 * player holds at least fifty times the upgrade price. InitMySelf must run first to bind the room
 * data and place the marker. After that, every money refresh event re-evaluates the state while
 * the object is enabled.
 */
using DG.Tweening;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class RoomFloorShow : MonoBehaviour
    {
        [SerializeField] private  GameObject m_LevelUpRoot = null;
        [SerializeField] private  GameObject m_LevelImgRoot = null;

        private Tweener UpTween;
        private RoomBaseData m_RoomData;
        /// <summary>
        /// Mirrors whether the marker is currently shown, so hide and show run only on a change;
        /// starting true means the first failing check hides it.
        /// </summary>
        private bool m_IsShowLevelup = true;
        private bool m_IsCanLevelup=false;
        private int m_roomid = -1;
        private bool IsRegister = false;
        public void InitMySelf(int roomid)
        {
            m_RoomData = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomBaseDataById(roomid);
            m_roomid = roomid;
            // Anchors to the parent's top-left with a left-middle pivot, then sizes the marker 142
            // by 28 and places it 9.5 right and 26 down.
            transform.rectTransform().anchorMax = new Vector2(0f, 1f);
            transform.rectTransform().anchorMin = new Vector2(0f, 1f);
            transform.rectTransform().pivot = new Vector2(0, 0.5f);
            transform.rectTransform().sizeDelta = new Vector2(142, 28);
            transform.rectTransform().anchoredPosition3D = new Vector3(9.5f, -26, 0);
            // A locked room is hidden before registering, so it never listens for money refreshes.
            if (!m_RoomData.m_IsUnlock)
            {
                this.gameObject.SetActive(false);
                return;
            }

            // IsRegister prevents a double registration when InitMySelf runs again or OnEnable has
            // already registered.
            if (!IsRegister)
            {
                TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, OnMoneyRefresh);
                IsRegister = true;
            }
            OnMoneyRefresh();
        }


        void OnEnable()
        {
            // Before InitMySelf runs, m_RoomData is null, so enabling the object does not
            // register.
            if (!IsRegister && m_RoomData!=null)
            {
                TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, OnMoneyRefresh);
                IsRegister = true;
            }
        }

        void OnDisable()
        {
            if (IsRegister)
            {
                TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, OnMoneyRefresh); 
                IsRegister = false;
            }
        }

        void OnDestroy()
        {
            // The endless level-up tween goes with its marker.
            if (UpTween != null)
            {
                UpTween.Kill(false);
            }
        }

        /// <summary>
        /// 监听CT
        /// </summary>
        /// <param name="key"></param>
        /// <param name="param"></param>
        private void OnMoneyRefresh(int key = 0, params object[] param)           
        {
            // Ignores events until InitMySelf has set a room id.
            if (m_roomid < 0) {
                return;
            }
            ChangeState();
        }

        /// <summary>
        /// 更改Btn状态
        /// </summary>
        private void ChangeState()
        {
            if (m_RoomData == null)
            {
                return;
            }
            BigInteger tempUpPrice = m_RoomData.GetMyUpPrice();
            if (UpTween == null) {
                // Created once and reused: an endless yoyo between the current scale and 1.03
                // every half second, paused and resumed rather than rebuilt.
                UpTween = m_LevelImgRoot.transform.DOScale(1.03f, 0.5f).SetLoops(-1,LoopType.Yoyo);
            }
            if (!m_RoomData.m_IsUnlock)
            {
                m_LevelUpRoot.gameObject.SetActive(false);
                UpTween.Kill(false);
                Log.e("消失");
                return;
            }
            if (m_RoomData.GetNeedStarNow() > TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar) {
                m_IsCanLevelup = false;
                if (m_IsShowLevelup)
                {
                    m_IsShowLevelup = false;
                    UpTween.Pause();
                    m_LevelUpRoot.gameObject.SetActive(false);
                }
                return;
            }

            if (m_RoomData.m_Level >= m_RoomData.m_MaxLevel && m_RoomData.m_ClassID ==7) {
                m_IsCanLevelup = false;
                if (m_IsShowLevelup)
                {
                    m_IsShowLevelup = false;
                    UpTween.Pause();
                    m_LevelUpRoot.gameObject.SetActive(false);
                }
                return;
            }

            // Shows only when coins reach fifty times the price; e.g. a price of 100 hides the
            // marker at 4999 coins and shows it at 5000.
            if (tempUpPrice * 50 > DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId))
            {
                m_IsCanLevelup = false;
                if (m_IsShowLevelup)
                {
                    m_IsShowLevelup = false;
                    UpTween.Pause();
                    m_LevelUpRoot.gameObject.SetActive(false);
                }
              
            }
            else
            {
                m_IsCanLevelup = true;
                if (!m_IsShowLevelup)
                {
                    m_LevelUpRoot.gameObject.SetActive(true);
                    m_IsShowLevelup = true;
                    UpTween.Play();
                    
                       
                }
            }
            
        }
    }
}
