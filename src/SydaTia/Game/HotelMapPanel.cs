/*
 * Drives a closable panel that, while open, disables the camera controller, shows the engine mask
 * panel and listens for money refresh events. Closing re-enables the camera, closes the mask and
 * removes the listeners. When the hide animation finishes, the panel closes itself.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using DG.Tweening;
using LitJson;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class HotelMapPanel : AbstractAnimPanel
    {
		[SerializeField]
		private UIButton m_CLoseBtn;

		protected override void OnUIInit()
		{
			base.OnUIInit();
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			UpdateMyUI(0);
		}


		protected override void OnOpen()
		{
			base.OnOpen();
			m_CLoseBtn.onClick.AddListener(HideSelfWithAnim);
			EventSystem.S.Register(EventID.OnMoneyRefresh, UpdateMyUI);
			CameraController.S.ActiveCamera(false);
			OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
			
		}

		protected override void OnClose()
		{
			base.OnClose();
			// This clears every click listener on the button, so reopening the panel adds the hide
			// handler only once.
			m_CLoseBtn.onClick.RemoveAllListeners();
			EventSystem.S.UnRegister(EventID.OnMoneyRefresh, UpdateMyUI);
			CameraController.S.ActiveCamera(true);
			CloseDependPanel<EngineUI>(EngineUI.MaskPanel);
		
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



		#region private method

		void UpdateMyUI(int key, params object[] param)
		{
		}

	   
        #endregion
    }
}
