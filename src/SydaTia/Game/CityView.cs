/*
 * Drives one city marker on a map: it shows the city as locked, unlocked or current, and on a
 * click pops up either an unlock panel or an enter panel. InitUpdate reads the saved state and the
 * name of hotel m_id, resets the view through CloseChildPanel and wires the marker's own button to
 * the matching Open method. The Open methods enlarge the marker, raise its canvas and wire the
 * panel button to UnLockCity or EnterCity. Those update GameData, choose the hotel through
 * FireHotel and report back through the public handler delegates. Awake must run before
 * InitUpdate, because it fetches the canvas, the stars and the name text.
 */
using UnityEngine;
using Qarth;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class CityView : TMonoSingleton<CityView>
    {
        /// <summary>
        /// 关闭
        /// </summary>
        public System.Action m_closeHandler;
        /// <summary>
        /// 点击其他地方
        /// </summary>
        public System.Action m_clickOtherHandler;
        /// <summary>
        /// 无法解锁
        /// </summary>
        public System.Action<string> m_CantUnlockHandler;
        /// <summary>
        /// 缩放控制 最小 最大尺寸
        /// </summary>
        private float m_scaleMin = 0.7f;
        private float m_scaleMax = 1f;
        private float m_scaleCur;
        /// <summary>
        /// 收回总时间
        /// </summary>
        private float m_contentTime = 0.01f;
        private float m_lastTime;
        /// <summary>
        /// 解锁面板
        /// </summary>
        public GameObject m_unLockPanelObj;
        /// <summary>
        /// 进入面板
        /// </summary>
        public GameObject m_enterPanelObj;
        public GameObject m_lockObj;
        public GameObject m_unLockObj;
        public GameObject m_okObj;
        public GameObject m_Img;
        public GameObject m_lightImg;
        /// <summary>
        /// 解锁按钮
        /// </summary>
        public Button m_unLockBtn;
        /// <summary>
        /// 进入按钮
        /// </summary>
        public Button m_enterBtn;
        /// <summary>
        /// 当前城市id
        /// </summary>
        public int m_id;
        /// <summary>
        /// 是否打开解锁面板
        /// </summary>
        private bool m_openUnLockPanel = false;
        /// <summary>
        /// 是否打开进入面板
        /// </summary>
        private bool m_openEnterPanel = false;
        /// <summary>
        /// 酒店星级
        /// </summary>
        public List<GameObject> m_HotelStars;
        /// <summary>
        /// 点击按钮
        /// </summary>
        private Button m_button;
        public Text m_HotelNameText;
        private Canvas m_Canvas;
        private HotelState m_hotelState;
        private Tween m_Tween;
        /// <summary>
        /// The Grid under the enter panel needs at least five children, each holding a star object
        /// as its first child. They are collected in order, so index i is star number i+1, and all
        /// of them start hidden.
        /// </summary>
        private void Awake()
        {
            m_Canvas = GetComponent<Canvas>();
            m_Canvas.sortingOrder = 40;
            Transform gridNode = m_enterPanelObj.transform.Find("Grid");
            m_HotelStars = new List<GameObject>();
            for (int i = 0; i < 5; i++)
            {
                m_HotelStars.Add(gridNode.GetChild(i).GetChild(0).gameObject);
                gridNode.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
            // The hotel name label under Info/content stays hidden until one of the panels opens.
            m_HotelNameText = transform.Find("Info/content").GetComponent<Text>();
            m_HotelNameText.gameObject.SetActive(false);
        }
        /// <summary>
        /// 打开解锁面板
        /// </summary>
        public void OpenUnLockPanel()
        {
            if(m_clickOtherHandler!=null)
            {
                m_clickOtherHandler();
            }
            // The scale snaps to 0.7 and running tweens are killed first, so the pop-out always
            // starts from the resting size, even while a shrink from CloseChildPanel is still
            // playing.
            transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            transform.DOKill();
            transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);
            m_Tween.Play();
            // Sorting order 50 draws the open marker above markers that sit at the resting order
            // 40 set in Awake and CloseChildPanel.
            m_Canvas.sortingOrder = 50;
            m_scaleCur = 0.6f;
            m_openUnLockPanel = true;
            m_openEnterPanel = false;
            m_unLockPanelObj.SetActive(true);
            m_enterPanelObj.SetActive(false);
            m_HotelNameText.gameObject.SetActive(true);
            // Listeners are cleared before one is added, so opening the panel again does not stack
            // several UnLockCity calls on a single click.
            m_unLockBtn.onClick.RemoveAllListeners();
            m_unLockBtn.onClick.AddListener(UnLockCity);

        }
        /// <summary>
        /// 打开进入面板
        /// </summary>
        public void OpenEnterPanel()
        {
            if (m_clickOtherHandler != null)
            {
                m_clickOtherHandler();
            }
            // This is the same pop-out sequence as OpenUnLockPanel; only the panel that is shown
            // and the action wired to its button differ.
            transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            transform.DOKill();
            transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);
            m_Tween.Play();
            m_Canvas.sortingOrder = 50;
            m_scaleCur = 0.7f;
            m_openUnLockPanel = false;
            m_openEnterPanel = true;
            m_unLockPanelObj.SetActive(false);
            m_enterPanelObj.SetActive(true);
            m_HotelNameText.gameObject.SetActive(true);
            m_enterBtn.onClick.RemoveAllListeners();
            m_enterBtn.onClick.AddListener(EnterCity);
        }
        /// <summary>
        /// 解锁城市
        /// </summary>
        public void UnLockCity()
        {
            // unlockRequirement is split as "hotelID,stars". For "0,3" the city unlocks only when
            // hotel 0 has at least 3 stars; with 2 stars the check 2>=3 fails and a message is
            // sent instead. A null requirement unlocks at once.
            if (TDHotelTable.GetData(m_id).unlockRequirement!=null)
            {
                string[] requirement = TDHotelTable.GetData(m_id).unlockRequirement.Split(',');
                int hotelStar = DataClassHandler<GameData>.data.GetHotelDataByID(int.Parse(requirement[0])).m_HotelStar;
                int needStar = int.Parse(requirement[1]);
                if (hotelStar>=needStar)
                {
                    DataClassHandler<GameData>.data.GetHotelDataByID(m_id).m_HotelState = HotelState.UnLock;
                    // Hotels with id 2 and above are marked unlocked but are not entered. Instead
                    // the can't-unlock handler receives the "comming" language text, and the close
                    // handler is not called.
                    if (m_id>=2)
                    {
                        if (m_CantUnlockHandler != null)
                        {
                            m_CantUnlockHandler(TDLanguageTable.Get("comming"));
                        }
                    }
                    else
                    {
                        TMonoSingleton<FireHotel>.S.ChooseHotel(m_id);
                        if (m_closeHandler != null)
                        {
                            m_closeHandler();
                        }
                    }
                }
                else
                {
                    // Without a can't-unlock handler a failed unlock changes nothing and shows
                    // nothing.
                    if (m_CantUnlockHandler!=null)
                    {
                        int hotelID= int.Parse(requirement[0]);
                        // The message depends on the cause. A required hotel that is still locked
                        // gives NeedUnlockHotel with that hotel's name. An unlocked one with too
                        // few stars gives NeedEnoughStarHotel with its name and the needed star
                        // count.
                        if (DataClassHandler<GameData>.data.GetHotelDataByID(hotelID).m_HotelState==HotelState.Lock)
                        {
                            m_CantUnlockHandler(string.Format(TDLanguageTable.Get("NeedUnlockHotel"), TDLanguageTable.Get(TDHotelTable.GetData(hotelID).hotelName)));
                        }
                        else
                        {
                            m_CantUnlockHandler(string.Format(TDLanguageTable.Get("NeedEnoughStarHotel"), TDLanguageTable.Get(TDHotelTable.GetData(hotelID).hotelName), needStar));
                        }
                    }
                   
                }
                
            }
            else
            {
                DataClassHandler<GameData>.data.GetHotelDataByID(m_id).m_HotelState = HotelState.UnLock;
                TMonoSingleton<FireHotel>.S.ChooseHotel(m_id);
                if (m_closeHandler != null)
                {
                    m_closeHandler();
                }
            }
            
        }
        /// <summary>
        /// 进入城市
        /// </summary>
        public void EnterCity()
        {
            // Entering needs no checks; the hotel is chosen and the close handler runs if one is
            // set.
            TMonoSingleton<FireHotel>.S.ChooseHotel(m_id);
            if (m_closeHandler != null)
            {
                m_closeHandler();
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        public void CloseChildPanel()
        {
            m_openUnLockPanel = false;
            m_openEnterPanel = false;
            m_unLockPanelObj.gameObject.SetActive(false);
            m_enterPanelObj.gameObject.SetActive(false);
            // Visibility follows the previous hotel: marker id is shown only while hotel id-1 is
            // unlocked. Id 0, or an id whose previous hotel returns no data, keeps its current
            // active state.
            if(m_id != 0
                && DataClassHandler<GameData>.data.GetHotelDataByID(m_id - 1) !=null)
            {
                if (DataClassHandler<GameData>.data.GetHotelDataByID(m_id - 1).m_HotelState == HotelState.UnLock)
                {
                    gameObject.SetActive(true);
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
            // The marker tweens back to the resting 0.7 only when it is not already there;
            // otherwise the scale is set directly.
            if (transform.localScale != Vector3.one * 0.7f)
            {
               transform.DOScale(0.7f, 0.3f).SetEase(Ease.OutBack);
            }
            else
            {
                transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
            m_HotelNameText.gameObject.SetActive(false);
            m_Canvas.sortingOrder = 40;
        }
        /// <summary>
        /// 只调用一次初始化
        /// </summary>
        public void InitUpdate()
        {
            m_scaleCur = 0.7f;
            transform.localScale = new Vector3(m_scaleCur, m_scaleCur, m_scaleCur);
            m_hotelState = DataClassHandler<GameData>.data.GetHotelDataByID(m_id).m_HotelState;
            m_HotelNameText.text = TDLanguageTable.Get(TDHotelTable.GetData(m_id).hotelName);
            // m_button must be fetched before SetLockState or SetUnLockState, because both rewire
            // its click listener.
            m_button = GetComponent<Button>();
            if (m_button.GetComponent<UIButton>()!=null)
            {
                m_button.GetComponent<UIButton>().IsNeedOutChange = false;
            }
            
            // CloseChildPanel runs before the state switch, so both panels start hidden and
            // visibility follows the previous hotel.
            CloseChildPanel();
            // Any state other than Lock and UnLock leaves the marker's icons and its listener as
            // they are.
            switch (m_hotelState)
            {
                case HotelState.Lock:
                    SetLockState();
                    break;
                case HotelState.UnLock:
                    SetUnLockState();
                    break;
            }
            // The current hotel also shows the ok mark, on top of whichever lock state was set
            // above.
            if (m_id.Equals(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID))
            {
                SetOkState();
            }
        }
        /// <summary>
        /// 设置为未解锁状态
        /// </summary>
        public void SetLockState()
        {
            m_Img.SetActive(true);
            m_lightImg.SetActive(false);
            m_lockObj.SetActive(true);
            m_unLockObj.SetActive(false);
            m_okObj.SetActive(false);
            // Clicking a locked marker opens the unlock panel.
            m_button.onClick.RemoveAllListeners();
            m_button.onClick.AddListener(OpenUnLockPanel);
        }
        /// <summary>
        /// 已经解锁状态
        /// </summary>
        public void SetUnLockState()
        {
            m_Img.SetActive(false);
            m_lightImg.SetActive(true);
            m_lockObj.SetActive(false);
            m_unLockObj.SetActive(true);
            m_okObj.SetActive(false);
            m_button.onClick.RemoveAllListeners();
            m_button.onClick.AddListener(OpenEnterPanel);
            // One star is turned on per earned hotel star, starting from the first. The count must
            // not exceed the five stars collected in Awake, and stars that are already on are not
            // turned off here.
            for (int i = 0; i < DataClassHandler<GameData>.data.GetHotelDataByID(m_id).m_HotelStar; i++)
            {
                m_HotelStars[i].SetActive(true);
            }
        }
        /// <summary>
        /// 设置为当前选中状态
        /// </summary>
        public void SetOkState()
        {
            m_okObj.SetActive(true);
        }
    }
}
