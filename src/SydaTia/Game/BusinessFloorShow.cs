/*
 * Draws the badge for one entertainment floor of the current hotel: whether it is open, with its
 * open time, and a pulsing level-up marker when the floor can be upgraded. InitMySelf binds the
 * floor, lays out the badge and subscribes to business-time and money refresh events. OnEnable and
 * OnDisable keep that subscription in step with the object's active state. ChangeState sets
 * m_IsCanLevelup from the star requirement, the price against coins and the max level.
 * OnBusinessTimeRefresh then uses it to pick sprites and toggle the roots. While GameData's
 * m_ISHire flag is set, the open display is hidden and only the level-up marker is handled.
 */
using DG.Tweening;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BusinessFloorShow : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_OpenRoot;
        [SerializeField]
        private GameObject m_LevelUpRoot;
        [SerializeField]
        private Image m_BG;
        [SerializeField]
        private Text m_OpenTimeText;
        /// <summary>
        /// Stays -1 until InitMySelf runs, and OnMoneyRefresh ignores events while it is negative.
        /// </summary>
        private int m_floorid = -1;
        /// <summary>
        /// Holds the looping scale tween on the level-up icon. Null means no tween is running.
        /// </summary>
        private Tweener UpTween;
        private EntertainmentData m_EntertainmentData;
        private bool m_IsOpen;
        private bool m_IsCanLevelup;
        /// <summary>
        /// Records whether both event handlers are registered, so InitMySelf and OnEnable do not
        /// register them twice.
        /// </summary>
        private bool IsRegister;
        public void InitMySelf(int floorid)
        {
            m_EntertainmentData = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetEntertainmentDataById(floorid);
            m_floorid = floorid;
            m_IsOpen = m_EntertainmentData.m_BusinessState == BusinessState.Open;
            // Anchors and pivots the badge at the parent's top-left, sizes it 142 by 28 and places
            // it 25 units below the anchor.
            GetComponent<RectTransform>().anchorMax = new Vector2(0, 1); 
            GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
            GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
            GetComponent<RectTransform>().sizeDelta = new Vector2(142, 28);
            GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -25, 0);
            if (!m_EntertainmentData.m_IsUnlock)
            {
                // A locked floor is hidden here without subscribing to events.
                gameObject.SetActive(false);
            }
            else
            {
                
                if (!IsRegister)
                {
                    TSingleton<EventSystem>.S.Register(EventID.OnBusinessTimeRefresh, OnBusinessTimeRefresh);
                    TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, OnMoneyRefresh);
                    IsRegister = true;
                }

                ChangeState();
                // Passing floorid as the event argument lets this direct call pass the handler's
                // floor filter.
                OnBusinessTimeRefresh(0, floorid);
            }
        }
        private void OnEnable()
        {
            // Re-subscribes on re-enable only after InitMySelf has bound the floor data.
            if(!IsRegister&&m_EntertainmentData!=null)
            {
                TSingleton<EventSystem>.S.Register(EventID.OnBusinessTimeRefresh, OnBusinessTimeRefresh);
                TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, OnMoneyRefresh);
                IsRegister = true;
            }
        }

        private void OnDisable()
        {
            if (IsRegister)
            {
                TSingleton<EventSystem>.S.UnRegister(EventID.OnBusinessTimeRefresh, OnBusinessTimeRefresh);
                TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, OnMoneyRefresh);
                IsRegister = false;
            }
        }
        private void OnBusinessTimeRefresh(int key, params object[] param)
        {
            // Events that carry another floor's id are ignored, and events with no arguments
            // refresh every badge.
            if(param.Length>0)
            {
                if ((int)param[0] != m_floorid)
                {
                    return;
                }
            }
            // ChangeState runs first so m_IsCanLevelup is current. In hire mode it has already set
            // the display, so the rest is skipped.
            ChangeState();
            if (DataClassHandler<GameData>.data.m_ISHire)
            {
                return;
            }
            m_IsOpen = m_EntertainmentData.m_BusinessState == BusinessState.Open;
            if (m_IsOpen)
            {
                m_BG.enabled = true;
                m_OpenRoot.gameObject.SetActive(true);
                m_OpenTimeText.text = StringHelper.ChangeSecondToMin(m_EntertainmentData.m_OpenTime);
                if (m_IsCanLevelup)
                {
                    // The suffix is appended as text: floor 2 gives BusinessFloorBlack21 when it
                    // can level up and BusinessFloorBlack20 otherwise.
                    m_BG.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("BusinessFloorSpritesData", "BusinessFloorBlack"+ m_floorid + 1);
                    m_BG.SetNativeSize();
                }
                else
                {
                    m_BG.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("BusinessFloorSpritesData", "BusinessFloorBlack" + m_floorid + 0);
                    m_BG.SetNativeSize();
                }
            }
            else
            {
                m_OpenRoot.gameObject.SetActive(false);
                m_BG.enabled = false;
            }

            if (m_IsCanLevelup)
            {
                m_LevelUpRoot.gameObject.SetActive(true);
                // Creates the endless yoyo pulse (scale to 1.1 over 0.5 s) only when none exists.
                // The else branch kills it and clears the field.
                if (UpTween == null)
                {
                    UpTween = m_LevelUpRoot.transform.GetChild(0).DOScale(1.1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
                }
            }
            else
            {
                m_LevelUpRoot.gameObject.SetActive(false);
                if (UpTween != null)
                {
                    UpTween.Kill();
                    UpTween = null;
                }

            }
        }

        private void OnMoneyRefresh(int key, params object[] param)
        {
            if(m_floorid<0)
            {
                return;
            }
            ChangeState();
          
        }


        private void ChangeState()
        {
            if (m_EntertainmentData == null)
                return;
            // A floor that needs more stars than the hotel has cannot level up, whatever the coins
            // or level.
            if (m_EntertainmentData.GetMyNeedStarNow() > TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar)
            {
                m_IsCanLevelup = false;
                if (DataClassHandler<GameData>.data.m_ISHire)
                {
                    m_OpenRoot.gameObject.SetActive(false);
                    m_BG.enabled = false;
                    m_LevelUpRoot.gameObject.SetActive(false);
                }
                return;
            }
            BigInteger price = m_EntertainmentData.GetMyUpPrice();
            // Compares the upgrade price with the coins stored under the current hotel's id.
            if (price > DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID))
            {
                m_IsCanLevelup = false;
            }
            else
            {
                m_IsCanLevelup = true;
            }
            // Reaching the max level overrides affordability.
            if (m_EntertainmentData.m_Level >= m_EntertainmentData.m_MaxLevel)
            {
                m_IsCanLevelup = false;
            }
            // In hire mode the open display is hidden and the level-up marker is shown or hidden
            // directly.
            if (DataClassHandler<GameData>.data.m_ISHire)
            {
                m_OpenRoot.gameObject.SetActive(false);
                m_BG.enabled = false;
                if (m_IsCanLevelup)
                {
                    m_LevelUpRoot.gameObject.SetActive(true);
                    if (UpTween == null)
                    {
                        UpTween = m_LevelUpRoot.transform.GetChild(0).DOScale(1.1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
                    }
                }
                else
                {
                    m_LevelUpRoot.gameObject.SetActive(false);
                }
            }
        }

    }
}
