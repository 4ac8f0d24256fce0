/*
 * Lists five manager rows in a recycling list view, each rendered by the ManagerUpgradeItem on its
 * cell with its index. The row prefab is loaded and the title set at UI init. Each open binds the
 * renderer, sets the count, moves the view and sets the title again, which also happens on every
 * money refresh while open. The panel turns off the game camera and holds the mask panel until it
 * closes.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class ManagerPanel : AbstractAnimPanel
	{
		[SerializeField] private IUListView m_ListView;
		[SerializeField] private Text m_TiTleText;
		[SerializeField] private UIButton m_CLoseBtn;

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
			// The count is fixed, so rows take indices 0 to 4.
			m_ListView.SetDataCount(5);
			m_ListView.MoveToTarget(1f);
			UpdateMyUI(0);
		}

		protected override void OnOpen()
		{
			base.OnOpen();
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
			m_TiTleText.text = TDLanguageTable.Get("MANAGER");
		}

		private GameObject LoadItemPrefab()
		{
			return ResLoader.Allocate("UpgradeItem").LoadSync("ManagerUpgradeItem") as GameObject;
		}
		private void OnCellRenderer(Transform root, int index)
		{
			ManagerUpgradeItem item = root.GetComponent<ManagerUpgradeItem>();
			item.name = "Manager" + index;
			item.OnCellRenderRefresh(index);
		}
	}
}
