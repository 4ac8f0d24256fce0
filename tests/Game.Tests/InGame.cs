// Test helper: the whole game booted in the test process as the host boots it (a fresh save folder with the tutorial
// marked done, an AppLoader object, frames run by the engine stand-in) until the HUD is open and the hotel is built.
using Qarth;
using SydaTia.Game;
using UnityEngine;

namespace Game.Tests
{
    public static class InGame
    {
        static bool s_Booted;

        /// <summary>Boots the game once per test process; later calls only let it run on.</summary>
        public static void Boot()
        {
            if (!s_Booted)
            {
                s_Booted = true;
                Application.persistentDataPath = HostRun.NewSaveWithGuidesDone();
                new GameObject("AppLoader").AddComponent<AppLoader>();
            }
            bool up = GameState.RunUntil(() => TMonoSingleton<UIMgr>.S.FindPanel(UIID.GamingPanel) != null
                && TMonoSingleton<UIMgr>.S.FindPanel(UIID.LogoPanel) == null
                && TMonoSingleton<FireHotel>.S.m_hotelView != null && TMonoSingleton<FireHotel>.S.m_hotelView.GetLoadCallBack(), 60f);
            Xunit.Assert.True(up, "the game did not reach the HUD");
        }

        /// <summary>Opens a panel through UIMgr, as the game would, and lets its show animation end.</summary>
        public static T Open<T>(UIID id) where T : AbstractPanel
        {
            var panel = TMonoSingleton<UIMgr>.S.OpenPanel(id) as T;
            GameState.Run(0.5f);
            return panel;
        }

        /// <summary>Presses an object as the host's click does: pointer down, up and click handlers.</summary>
        public static void Click(GameObject target)
        {
            var data = new UnityEngine.EventSystems.PointerEventData { pointerEnter = target };
            UnityEngine.EventSystems.ExecuteEvents.Execute(target, data, UnityEngine.EventSystems.ExecuteEvents.pointerDownHandler);
            UnityEngine.EventSystems.ExecuteEvents.Execute(target, data, UnityEngine.EventSystems.ExecuteEvents.pointerUpHandler);
            UnityEngine.EventSystems.ExecuteEvents.Execute(target, data, UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
        }
    }
}
