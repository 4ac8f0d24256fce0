/*
 * Opens and closes the game's panels through the UI manager singleton. The open methods forward
 * their arguments as panel parameters, and some refuse to open while the global CanOpenPanel flag
 * is false. Both close-all methods walk the same list of panels. CloseAllPanel schedules a delayed
 * close that also switches the camera off, while CloseAllAnimePanel lets animated panels hide
 * themselves and does nothing while the guide panel is open. The class also attaches translation
 * keys to texts and looks up the UI camera and panel transforms.
 */
using Qarth;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace SydaTia.Game {
    public class UIShowControl : TSingleton<UIShowControl> {
        public bool IsGuide = false;
        private int OfflineTimer = -1;
        public void OpenHotelStarPanel() {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.HotelStarPanel);
        }

        #region 点击跳转与UI界面出现对应

        public void OpenBusinessPanel(int floorid) {
            // This call is ignored while GlobalVariableControl forbids opening panels. Otherwise
            // the floor id is passed on as the panel's parameter.
            if (!TSingleton<GlobalVariableControl>.S.CanOpenPanel) return;
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.BusinessPanel, floorid);
        }

        public void OpenRatepanel() {

            // PlayerPrefs.GetInt returns 0 for a missing key, so a review is requested on every
            // call until 1 is stored under "HasRate".
            if (PlayerPrefs.GetInt("HasRate") != 1) TMonoSingleton<RateMgr>.S.RequestReview();
        }

        public void OpenManagerPanel() {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ManagerPanel);
        }

        public void OpenOfflinePanel(int offlinetime) {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.OfflinePanel, offlinetime);
        }

        public void OpenRoomUpgradePanel(int floor) {
            if (!TSingleton<GlobalVariableControl>.S.CanOpenPanel) return;
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RoomUpgradePanel, floor);
        }

        public void OpenRoomUpgradePanel(int floor, SwitchType switchType) {
            if (!TSingleton<GlobalVariableControl>.S.CanOpenPanel) return;
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RoomUpgradePanel, floor, switchType);
        }

        public void OpenMyGuidePanel(RectTransform rect) {
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.MyGuidePanel, null, rect);
        }

        public void OpenMyGuidePanel(RectTransform rect, int ID) {
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.MyGuidePanel, null, rect, ID);
        }

        public void OpenGuideTipsPanel(string[] m_Textstring, Action m_CallBack, Vector3 m_Position) {

            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.MyGuideTipsPanel, null, m_Textstring, m_CallBack, m_Position);
        }

        public void OpenGuideTipsPanel(string[] m_Textstring, Action m_CallBack) {
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.MyGuideTipsPanel, null, m_Textstring, m_CallBack);
        }

        public void OpenInvestmentPanel(int moneytype, BigInteger money) {
            // The amount is passed before the money type, the reverse of this method's parameter
            // order, so the panel receives them in that order.
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.InvestmentPanel, money, moneytype);
        }

        #endregion

        public void AutoTransLation(Text transTarget, string Key) {
            // An existing AutoTranslation on the text is reused, or one is added, so repeated
            // calls only change the key.
            var outTransTarget = transTarget.GetComponent<AutoTranslation>();
            if (outTransTarget == null) {
                outTransTarget = transTarget.gameObject.AddComponent<AutoTranslation>();
            }
            outTransTarget.SetKey(Key);
        }

        public Camera GetUICamera() {
            // The scene is searched by name on every call, so it needs an object named UIRoot that
            // has a UIRoot component.
            return GameObject.Find("UIRoot").GetComponent<UIRoot>().uiCamera;
        }

        /// <summary>
        /// Only panels on this list are closed. A panel has to be added both here and in
        /// CloseAllAnimePanel to be covered by both.
        /// </summary>
        public void CloseAllPanel() {
            TryCLosePanel(UIID.HotelStarPanel);
            TryCLosePanel(UIID.ManagerPanel);
            TryCLosePanel(UIID.BusinessPanel);
            TryCLosePanel(UIID.HotelMapPanel);
            TryCLosePanel(UIID.HotelReportPanel);
            TryCLosePanel(UIID.BoostPanel);
            TryCLosePanel(UIID.InvestmentPanel);
            TryCLosePanel(UIID.RoomUpgradePanel);
            TryCLosePanel(UIID.GuideMaskPanel);
            TryCLosePanel(UIID.SettingPanel);
            TryCLosePanel(UIID.ShopPanel);
            TryCLosePanel(UIID.AchievementPanel);
            TryCLosePanel(UIID.OfflinePanel);
            TryCLosePanel(UIID.WholePicPanel);
            TryCLosePanel(UIID.ProgressBarPanel);
        }

        public void CloseAllAnimePanel() {
            // While the guide panel is open, no panel is closed.
            if (TMonoSingleton<UIMgr>.S.FindPanel(UIID.MyGuidePanel)) return;
            TryCLoseAnimePanel(UIID.HotelStarPanel);
            TryCLoseAnimePanel(UIID.ManagerPanel);
            TryCLoseAnimePanel(UIID.BusinessPanel);
            TryCLoseAnimePanel(UIID.HotelMapPanel);
            TryCLoseAnimePanel(UIID.HotelReportPanel);
            TryCLoseAnimePanel(UIID.BoostPanel);
            TryCLoseAnimePanel(UIID.InvestmentPanel);
            TryCLoseAnimePanel(UIID.RoomUpgradePanel);
            TryCLoseAnimePanel(UIID.GuideMaskPanel);
            TryCLoseAnimePanel(UIID.SettingPanel);
            TryCLoseAnimePanel(UIID.ShopPanel);
            TryCLoseAnimePanel(UIID.AchievementPanel);
            TryCLoseAnimePanel(UIID.OfflinePanel);
            TryCLoseAnimePanel(UIID.WholePicPanel);
            TryCLoseAnimePanel(UIID.ProgressBarPanel);
        }

        private void TryCLosePanel(UIID panelId) {
            if (TMonoSingleton<UIMgr>.S.FindPanel(panelId)) {
                // The close runs 0.7 seconds later through the timer, and the panel is looked up
                // again then because it may already be gone. An OfflinePanel first gets
                // CloseOutSide, and every panel closed this way also switches the camera
                // controller off.
                TMonoSingleton<Timer>.S.Post2Scale((x) => {
                    //处理方式非常之不优雅，不得已而为之
                    if (TMonoSingleton<UIMgr>.S.FindPanel(panelId) as OfflinePanel != null) {
                        (TMonoSingleton<UIMgr>.S.FindPanel(panelId) as OfflinePanel).CloseOutSide();
                    }
                    TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(panelId);
                    TSingleton<CameraController>.S.ActiveCamera(false);
                },
                0.7f);
            }
        }

        private void TryCLoseAnimePanel(UIID panelId) {
            if (TMonoSingleton<UIMgr>.S.FindPanel(panelId)) {
                // Panels derived from AbstractAnimPanel play their own hide animation. Any other
                // panel is closed at once.
                AbstractAnimPanel abstractPanel = TMonoSingleton<UIMgr>.S.FindPanel(panelId) as AbstractAnimPanel;
                if (abstractPanel != null) {
                    abstractPanel.HideSelfWithAnim();

                    return;
                }

                TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(panelId);
            }
        }

        #region 获取UI的某一界面

        public Transform GetPanelTransform(UIID panel) {
            // When the requested panel is not open, the gaming panel's transform is returned
            // instead.
            if (TMonoSingleton<UIMgr>.S.FindPanel(panel) != null) {
                return TMonoSingleton<UIMgr>.S.FindPanel(panel).transform;
            } else {
                return TMonoSingleton<UIMgr>.S.FindPanel(UIID.GamingPanel).transform;
            }

        }

        #endregion
    }
}
