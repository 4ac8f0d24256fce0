/*
 * Registers every UI panel with UIDataTable, pairing each panel ID with a prefab path under
 * Resources/UI/Panels. The static RegisterStaticPanel needs no module instance and registers only
 * the logo panel. RegisterAllPanel runs when the module wakes and registers the framework, SDK and
 * game panels. SetABMode acts as a switch for the registrations that follow it. Moving an
 * AddPanelData call across a SetABMode call therefore changes that panel's loading mode.
 */
using System;
using Object = UnityEngine.Object;

using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	public class UIDataModule : AbstractModule
	{
        /// <summary>
        /// Static, so it can run before UIDataModule is added as a component.
        /// </summary>
        public static void RegisterStaticPanel()
        {
            // UI文件的根目录
            InitUIPath();

            // 不打包的UI界面，通过这种方式加载
            UIDataTable.SetABMode(false);
            UIDataTable.AddPanelData<UIID>(UIID.LogoPanel, null, "LogoPanel/LogoPanel", true, 0);
        }
        protected override void OnComAwake()
        {
            InitUIPath();

            RegisterAllPanel();
        }
        /// <summary>
        /// The {0} slot takes each panel's path: MainPanel/MainPanel becomes
        /// Resources/UI/Panels/MainPanel/MainPanel. Both entry points call this, so either may run
        /// first.
        /// </summary>
        private static void InitUIPath()
        {
            // UI文件的根目录
            PanelData.PREFIX_PATH = "Resources/UI/Panels/{0}";
            PageData.PREFIX_PATH = "Resources/UI/Panels/{0}";
        }

        private void RegisterAllPanel()
        {
            // QarthFramework 界面定义
            UIDataTable.SetABMode(true);
            UIDataTable.AddPanelData(EngineUI.FloatMessagePanel, null, "Common/FloatMessagePanel", true, 1);
	        UIDataTable.AddPanelData(EngineUI.MsgBoxPanel, null, "Common/MsgBoxPanel", true, 1);
	        UIDataTable.AddPanelData(EngineUI.HighlightMaskPanel, null, "Guide/HighlightMaskPanel", true, 0);
	        UIDataTable.AddPanelData(EngineUI.GuideHandPanel, null, "Guide/GuideHandPanel", true, 0);
	        UIDataTable.AddPanelData(EngineUI.MaskPanel, null, "Common/MaskPanel", true, 1);
	        UIDataTable.AddPanelData(EngineUI.ColorFadeTransition, null, "Common/ColorFadeTransition", true, 1);
	        UIDataTable.AddPanelData(EngineUI.RatePanel, null, "Common/RatePanel", true, 1);

	        UIDataTable.AddPanelData(SDKUI.AdTestPanel, null, "Common/AdTestPanel", true, 0);
	        UIDataTable.AddPanelData(SDKUI.NativeBannerTestPanel, null, "Common/NativeBannerTestPanel", true, 0);
	        UIDataTable.AddPanelData(SDKUI.AdDisplayer, null, "Common/AdDisplayer", false, 1);
            UIDataTable.AddPanelData(SDKUI.FBTestPanel, null, "Common/FBTestPanel", true, 0);
            UIDataTable.AddPanelData(SDKUI.FBLoginPanel, null, "Facebook/FBLoginPanel", true, 0);
            UIDataTable.AddPanelData(SDKUI.FBLogoutPanel, null, "Facebook/FBLogoutPanel", true, 0);
            UIDataTable.AddPanelData(SDKUI.FBPlayerInfoPanel, null, "Facebook/FBPlayerInfoPanel", true, 0);
            UIDataTable.AddPanelData(SDKUI.FBRankPanel, null, "Facebook/FBRankPanel", true, 0);

            // 自定义界面

            UIDataTable.AddPanelData(UIID.PopMsgPanel, null, "GamePanel/PopMsgPanel", true, 1);
	        UIDataTable.AddPanelData(UIID.MessageShowPanel, null, "GamePanel/MessageShowPanel", true, 0);
            UIDataTable.AddPanelData(UIID.ScoreFloatMsgPanel, null, "GamePanel/ScoreFloatMsgPanel", true, 0);
            UIDataTable.AddPanelData(UIID.MainPanel, null, "MainPanel/MainPanel", true, 0);

            // From here on panels are registered with AB mode off.
            UIDataTable.SetABMode(false);
            // RatePanel was already registered above under Common/RatePanel with AB mode on. This
            // call registers the same ID again with AB mode off and a different prefab, and which
            // entry takes effect depends on how AddPanelData treats a repeated ID.
            UIDataTable.AddPanelData(EngineUI.RatePanel, null, "StarGradePanel/StarGradePanel", true, 0);

            UIDataTable.AddPanelData(UIID.GamingPanel, null, "GamePanel/GamingPanel", true, 1);
            UIDataTable.AddPanelData(UIID.HotelStarPanel, null, "GamePanel/HotelStarPanel", true, 1);
            UIDataTable.AddPanelData(UIID.ManagerPanel, null, "GamePanel/ManagerPanel", true, 1);
            UIDataTable.AddPanelData(UIID.BusinessPanel, null, "GamePanel/BusinessPanel", true, 1);
            UIDataTable.AddPanelData(UIID.RoomUpgradePanel, null, "GamePanel/RoomUpgradePanel", true, 1);
            UIDataTable.AddPanelData(UIID.HotelMapPanel, null, "GamePanel/HotelMapPanel", true, 1);
            UIDataTable.AddPanelData(UIID.HotelReportPanel, null, "GamePanel/HotelReportPanel", true, 1);
            UIDataTable.AddPanelData(UIID.BoostPanel, null, "GamePanel/BoostPanel", true, 1);
            UIDataTable.AddPanelData(UIID.InvestmentPanel, null, "GamePanel/InvestmentPanel", true, 1);
            UIDataTable.AddPanelData(UIID.OfflinePanel, null, "GamePanel/OfflinePanel", true, 1);
            UIDataTable.AddPanelData(UIID.ShopPanel, null, "GamePanel/ShopPanel", true, 1);
            UIDataTable.AddPanelData(UIID.SettingPanel, null, "GamePanel/SettingPanel", true, 1);
            UIDataTable.AddPanelData(UIID.AchievementPanel, null, "GamePanel/AchievementPanel", true, 1);
            UIDataTable.AddPanelData(UIID.WholePicPanel, null, "GamePanel/WholePicPanel", true, 1);
            UIDataTable.AddPanelData(UIID.ProgressBarPanel, null, "GamePanel/ProgressBarPanel", true, 1);

            // These use the GuidePanel folder, separate from the Guide folder used for
            // HighlightMaskPanel and GuideHandPanel.
            UIDataTable.AddPanelData(UIID.MyGuideTipsPanel, null, "GuidePanel/MyGuideTipsPanel", true, 1);
            UIDataTable.AddPanelData(UIID.GuideMaskPanel, null, "GuidePanel/GuideMaskPanel", true, 1);
            UIDataTable.AddPanelData(UIID.MyGuidePanel, null, "GuidePanel/MyGuidePanel", true, 1);

            UIDataTable.AddPanelData(UIID.CheatPanel, null, "CheatPanel/CheatPanel", true, 1);
        }
    }
}
