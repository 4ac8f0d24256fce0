/*
 * Lists eleven hotel report rows in a recycling list view. The row prefab is loaded once when the
 * UI initialises. Each open then binds the cell renderer, sets the row count and moves the view,
 * and every row shown gets its index handed to its HotelReportItem. While open, the panel turns
 * off the game camera and holds the mask panel, and closing restores both.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class HotelReportPanel : AbstractAnimPanel
	{
		[SerializeField] private IUListView m_ListView;
		[SerializeField] private UIButton m_CLoseBtn;

		protected override void OnUIInit()
		{
			base.OnUIInit();
			m_ListView.itemPrefab = LoadItemPrefab();
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			m_ListView.SetCellRenderer(OnCellRenderer);
			// The count is fixed, so rows take indices 0 to 10.
			m_ListView.SetDataCount(11);
			m_ListView.MoveToTarget(1f);
			UpdateMyUI(0);
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			// Listeners added here are all removed in OnClose, so reopening the panel never stacks
			// a second close handler.
			m_CLoseBtn.onClick.AddListener(HideSelfWithAnim);
			TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, UpdateMyUI);
			TSingleton<CameraController>.S.ActiveCamera(false);
			OpenDependPanel(EngineUI.MaskPanel);
		}

		protected override void OnClose()
		{
			base.OnClose();
			m_CLoseBtn.onClick.RemoveAllListeners();
			TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, UpdateMyUI);
			TSingleton<CameraController>.S.ActiveCamera(true);

			CloseDependPanel(EngineUI.MaskPanel);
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
			return ResLoader.Allocate("UpgradeItem").LoadSync("HotelReportItem") as GameObject;
		}
		private void OnCellRenderer(Transform root, int index)
		{
			HotelReportItem item = root.GetComponent<HotelReportItem>();
			item.name = "HotelReportItem" + index;
			item.OnCellRenderRefresh(index);
		}
	}
}
