/*
 * Starts the tutorial. When the app config enables guides, it registers the game's custom trigger
 * and command types with the guide manager and then starts guide tracking. Registration runs
 * before StartGuideTrack, so every trigger and command type is known when tracking begins. If
 * guides are disabled, nothing is registered and tracking never starts.
 */
using Qarth;

namespace SydaTia.Game
{
    public class GuideModule : AbstractModule
    {
        public void StartGuide()
        {
            if (!AppConfig.S.isGuideActive)
            {
                return;
            }
            InitCustomTrigger();
            InitCustomCommand();
            TMonoSingleton<GuideMgr>.S.StartGuideTrack();
        }

        /// <summary>
        /// 注册自定义的引导指令
        /// </summary>
        private void InitCustomCommand()
        {
            // A new command class must be added to this list to be registered before tracking
            // starts.
            TMonoSingleton<GuideMgr>.S.RegisterGuideCommand(typeof(GuideTipsCommand));
            TMonoSingleton<GuideMgr>.S.RegisterGuideCommand(typeof(PlaceLocateCommand));
            TMonoSingleton<GuideMgr>.S.RegisterGuideCommand(typeof(NormalTipsCommand));
            TMonoSingleton<GuideMgr>.S.RegisterGuideCommand(typeof(DelayControlCommand));
            TMonoSingleton<GuideMgr>.S.RegisterGuideCommand(typeof(CloseAllCommand));
            TMonoSingleton<GuideMgr>.S.RegisterGuideCommand(typeof(GuideButtonCommand));
        }

        protected override void OnComAwake()
        {
        }

        protected void InitCustomTrigger()
        {
            // Each trigger class listed here reports readiness through the listener it receives in
            // Start. A new trigger class must also be listed here to be registered before
            // tracking.
            TMonoSingleton<GuideMgr>.S.RegisterGuideTrigger(typeof(StartGameTrigger));
            TMonoSingleton<GuideMgr>.S.RegisterGuideTrigger(typeof(UnlockFirstRoomTrigger));
            TMonoSingleton<GuideMgr>.S.RegisterGuideTrigger(typeof(FirstGuestTrigger));
            TMonoSingleton<GuideMgr>.S.RegisterGuideTrigger(typeof(RoomUpgradeTrigger));
            TMonoSingleton<GuideMgr>.S.RegisterGuideTrigger(typeof(MoneyEnoughTrigger));
            TMonoSingleton<GuideMgr>.S.RegisterGuideTrigger(typeof(HotelStarRateTrigger));
            TMonoSingleton<GuideMgr>.S.RegisterGuideTrigger(typeof(DoubleAdTrigger));
            TMonoSingleton<GuideMgr>.S.RegisterGuideTrigger(typeof(MyEventTrigger));
            TMonoSingleton<GuideMgr>.S.RegisterGuideTrigger(typeof(MapChangeTrigger));
        }
    }
}
