/*
 * Shows a scrolling list of six business upgrade rows, each drawn by the BusinessUpgradeItem
 * component on its list cell. OnUIInit loads the row prefab. OnPanelOpen sets the cell renderer
 * and the row count, and can scroll to a requested row. Opening subscribes to money refresh
 * events, shows the mask panel and turns the scene camera off, and closing reverses all of this.
 */
using Qarth;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BusinessPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Text m_TitleText;
        [SerializeField]
        private IUListView m_ListView;
        [SerializeField]
        private UIButton m_CloseBtn;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_ListView.itemPrefab = LoadItemPrefab();
            UpdateMyUI(0);
        }
        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_ListView.SetCellRenderer(OnCellRenderer);
            m_ListView.SetDataCount(6);
            m_TitleText.text = TDLanguageTable.Get("Business Area");
            if (args.Length > 0)
            {
                // The target index is 6 minus the first argument, so an argument of 2 scrolls to
                // index 4.
                m_ListView.MoveByIndex(6-(int)args[0]);
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            m_CloseBtn.onClick.AddListener(HideSelfWithAnim);
            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, UpdateMyUI);
            this.OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
            TSingleton<CameraController>.S.ActiveCamera(false);
        }

        protected override void OnClose()
        {
            base.OnClose();
            m_CloseBtn.onClick.RemoveAllListeners();
            TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, UpdateMyUI);
            this.CloseDependPanel<EngineUI>(EngineUI.MaskPanel);
            TSingleton<CameraController>.S.ActiveCamera(true);
        }

        protected override void BeforDestroy()
        {
            base.BeforDestroy();

        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }


        private void UpdateMyUI(int key, params object[] param)
        {

        }

        private GameObject LoadItemPrefab()
        {
            // Loads BusinessUpgradeItem synchronously through a loader allocated with UpgradeItem.
            return ResLoader.Allocate("UpgradeItem").LoadSync("BusinessUpgradeItem") as GameObject;
        }

        private void OnCellRenderer(Transform root, int index)
        {
            BusinessUpgradeItem item = root.GetComponent<BusinessUpgradeItem>();
            // Renames the cell to Business plus its index, such as Business3, and has the item
            // draw that row index.
            item.name = "Business" + index;
            item.OnCellRenderRefresh(index);
        }


    }
}
