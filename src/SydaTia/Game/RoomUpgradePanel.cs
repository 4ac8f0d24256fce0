/*
 * Shows the rooms of one floor as four list cells, with arrow buttons to step between floors and
 * three toggles for the upgrade step (X1, X10, MAX). Opening reads the floor and step from the
 * open arguments, binds the cell renderer and clamps and refreshes the floor. Every rendered cell
 * is collected, so open and close can initialise or hide all items. Toggle changes relight the
 * active label and broadcast OnRoomSwithChange. While the panel is open the camera is deactivated
 * and the mask panel is shown, and closing reverses both.
 */
using DG.Tweening;
using Qarth;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RoomUpgradePanel : AbstractAnimPanel
    {
        [SerializeField]
        Text m_FloorText;
        [SerializeField]
        Text m_TitleNameText;

        [SerializeField]
        IUListView m_ListView;

        [SerializeField]
        UIButton m_CloseBtn;

        [SerializeField]
        UIButton m_Lefttn;
        [SerializeField]
        UIButton m_RightBtn;

        [SerializeField]
        Toggle m_X1Toggle;
        [SerializeField]
        Toggle m_X10Toggle;
        [SerializeField]
        Toggle m_MaxToggle;

        /// <summary>
        /// Current upgrade step, set from the second open argument, the toggles or
        /// ChangeSwitchType.
        /// </summary>
        public SwitchType m_SwitchType = SwitchType.X1;

        /// <summary>
        /// One-based floor number, which ChangeBtnState clamps to 1..maxFloor.
        /// </summary>
        int m_floorId = 1;

        /// <summary>
        /// Created and filled only in OnCellRenderer, so it holds only cells the list view has
        /// rendered.
        /// </summary>
        private List<RoomUpgradeItem> m_RoomUPgradeItemList;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_ListView.itemPrefab = LoadItemPrefab();
        }
        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            // Both arguments are optional: args[0] is the floor as an int and args[1] a
            // SwitchType. A missing argument keeps the value from the previous open.
            if (args.Length > 0)
            {
                m_floorId = (int)args[0];
            }
            if (args.Length > 1)
            {
                m_SwitchType = (SwitchType)args[1];
            }
            UpdateMyUI(0);
            m_ListView.GetComponent<ScrollRect>().enabled = true;
            m_ListView.SetCellRenderer(OnCellRenderer);
            ChangeBtnState();
            // Iterates the items OnCellRenderer has collected; the list itself is created only
            // there.
            for (int i = 0; i < m_RoomUPgradeItemList.Count; i++)
            {
                m_RoomUPgradeItemList[i].InitMyself();
            }
            ChangeToogleTextColor();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Every listener added here is removed in OnClose, so reopening the panel does not
            // stack handlers.
            m_CloseBtn.onClick.AddListener(HideSelfWithAnim);
            m_X1Toggle.onValueChanged.AddListener(OnX1ToogleSwitch);
            m_X10Toggle.onValueChanged.AddListener(OnX10ToogleSwitch);
            m_MaxToggle.onValueChanged.AddListener(OnMAXToogleSwitch);

            m_Lefttn.onClick.AddListener(OnLeftBtnClick);
            m_RightBtn.onClick.AddListener(OnRightBtnClick);

            // UpdateMyUI has the event-callback signature and ignores its key and params. It is
            // unregistered in OnClose.
            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, UpdateMyUI);
            TSingleton<CameraController>.S.ActiveCamera(false);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
        }

        protected override void OnClose()
        {
            base.OnClose();
            m_CloseBtn.onClick.RemoveAllListeners();
            m_X1Toggle.onValueChanged.RemoveAllListeners();
            m_X10Toggle.onValueChanged.RemoveAllListeners();
            m_MaxToggle.onValueChanged.RemoveAllListeners();
            m_Lefttn.onClick.RemoveAllListeners();
            m_RightBtn.onClick.RemoveAllListeners();

            TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, UpdateMyUI);
            for (int i = 0; i < m_RoomUPgradeItemList.Count; i++)
            {
                m_RoomUPgradeItemList[i].HideMyself();
            }
            TSingleton<CameraController>.S.ActiveCamera(true);
            CloseDependPanel<EngineUI>(EngineUI.MaskPanel);
        }

        protected override void BeforDestroy()
        {
            base.BeforDestroy();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // Close buttons call HideSelfWithAnim, so the panel is only closed once that hide
            // animation has finished.
            CloseSelfPanel();
        }

        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
            // Scrolling stays enabled only while the show animation plays.
            m_ListView.GetComponent<ScrollRect>().enabled = false;
        }

        private void UpdateMyUI(int key, params object[] param)
        {
            // For example, m_floorId 3 gives "3F".
            m_FloorText.text = string.Format("{0}F", m_floorId);
            m_TitleNameText.text = TDLanguageTable.Get("ROOM MANEGE");
        }

        GameObject LoadItemPrefab()
        {
            // Called from OnUIInit, so the prefab is loaded before the list view renders any cell.
            var itemResLoader = ResLoader.Allocate("RoomItem");
            return itemResLoader.LoadSync("RoomUpgradeItem") as GameObject;
        }

        void OnCellRenderer(Transform root, int index)
        {
            RoomUpgradeItem roomItem = root.GetComponent<RoomUpgradeItem>();
            // Maps a cell to a global room index at four rooms per floor: floor 3, cell 2 gives
            // (3-1)*4+2 = 10.
            int realIndex = (m_floorId - 1) * 4 + index;
            roomItem.name = "Room" + realIndex;
            roomItem.OnCellRenderRefresh(realIndex, this);
            if (m_RoomUPgradeItemList == null)
            {
                m_RoomUPgradeItemList = new List<RoomUpgradeItem>();
            }
            // Cells are rendered again on each floor change, so Contains keeps each item object in
            // the list once.
            if (!m_RoomUPgradeItemList.Contains(roomItem))
            {
                m_RoomUPgradeItemList.Add(roomItem);
            }
        }

        void OnX1ToogleSwitch(bool IsOn)
        {
            // Only the toggle turning on is handled. Re-selecting the active step plays the click
            // sound but sends no event.
            if (IsOn)
            {
                AudioMgr.S.PlaySoundShoot("ButtonDefault");
                if (m_SwitchType == SwitchType.X1)
                {
                    return;
                }
                m_SwitchType = SwitchType.X1;
                ChangeToogleTextColor();
                TSingleton<EventSystem>.S.Send(EventID.OnRoomSwithChange);
            }
        }

        /// <summary>
        /// Same flow as OnX1ToogleSwitch for the X10 step.
        /// </summary>
        void OnX10ToogleSwitch(bool IsOn)
        {
            if (IsOn)
            {
                AudioMgr.S.PlaySoundShoot("ButtonDefault");
                if (m_SwitchType == SwitchType.X10)
                {
                    return;
                }
                m_SwitchType = SwitchType.X10;
                ChangeToogleTextColor();
                TSingleton<EventSystem>.S.Send(EventID.OnRoomSwithChange);
            }
        }
        /// <summary>
        /// Same flow as OnX1ToogleSwitch for the MAX step.
        /// </summary>
        void OnMAXToogleSwitch(bool IsOn)
        {
            if (IsOn)
            {
                AudioMgr.S.PlaySoundShoot("ButtonDefault");
                if (m_SwitchType == SwitchType.MAX)
                {
                    return;
                }
                m_SwitchType = SwitchType.MAX;
                ChangeToogleTextColor();
                TSingleton<EventSystem>.S.Send(EventID.OnRoomSwithChange);
            }
        }

        void OnLeftBtnClick()
        {
            // Steps without a bound check; ChangeBtnState clamps the value and refreshes the list.
            m_floorId--;
            ChangeBtnState();
        }
        void OnRightBtnClick()
        {
            m_floorId++;
            ChangeBtnState();
        }

        void ChangeBtnState()
        {
            m_Lefttn.gameObject.SetActive(true);
            m_RightBtn.gameObject.SetActive(true);
            // Floor 1 is the lowest, so the left button is hidden there.
            if (m_floorId <= 1)
            {
                m_floorId = 1;
                m_Lefttn.gameObject.SetActive(false);
            }
            // The top floor is the hotel star count plus three, capped at 7: 2 stars gives 5, and
            // 5 stars gives min(7, 8) = 7.
            int maxFloor = Mathf.Min(7, TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar + 3);
            if (m_floorId >= maxFloor)
            {
                m_floorId = maxFloor;
                m_RightBtn.gameObject.SetActive(false);
            }
            // Each floor shows four cells, matching the four-per-floor index in OnCellRenderer.
            m_ListView.SetDataCount(4);
            m_ListView.MoveToTarget(1);
            UpdateMyUI(0);
        }

        /// <summary>
        /// Changes the step without relighting the toggle labels or sending OnRoomSwithChange; it
        /// only reruns the floor refresh.
        /// </summary>
        public void ChangeSwitchType(SwitchType switchType)
        {
            m_SwitchType = switchType;
            ChangeBtnState();
        }

        /// <summary>
        /// Resets all three labels to the normal color, then lights the one for the current step.
        /// Each toggle needs a child named "Text" holding a Text component.
        /// </summary>
        void ChangeToogleTextColor()
        {
            var x1Text = m_X1Toggle.transform.Find("Text").GetComponent<Text>();
            var x10Text = m_X10Toggle.transform.Find("Text").GetComponent<Text>();
            var MaxText = m_MaxToggle.transform.Find("Text").GetComponent<Text>();
            var NormolColor = GameExtensions.HexToColor("60A8FF");
            var LightColor = GameExtensions.HexToColor("D9ECFF");
            x1Text.color = NormolColor;
            x10Text.color = NormolColor;
            MaxText.color = NormolColor;
            switch (m_SwitchType)
            {
                case SwitchType.X1:
                    x1Text.color = LightColor;
                    break;
                case SwitchType.X10:
                    x10Text.color = LightColor;
                    break;
                case SwitchType.MAX:
                    MaxText.color = LightColor;
                    break;
                default:
                    break;
            }
        }
    }
}
