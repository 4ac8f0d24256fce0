/*
 * Holds the game's modules and joins the start: it registers the static logo panel and opens it,
 * then runs StartProcessModule's nodes (environment, tables, modules, login), and once they have
 * finished hands over to GameplayMgr, which closes the logo when the hotel has loaded.
 */
using Qarth;

namespace SydaTia.Game
{
    [TMonoSingletonAttribute("[Game]/GameMgr")]
    public class GameMgr : AbstractModuleMgr<GameMgr>
    {
        /// <summary>
        /// Set once the network time request has succeeded.
        /// </summary>
        public static bool s_GameInNet = false;

        public void InitGameMgr()
        {
            Log.i("Init[GameMgr]");
            UIDataModule.RegisterStaticPanel();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LogoPanel);

            AddCom<StartProcessModule>().StartProcess(OnStartProcessFinish);
        }

        private void OnStartProcessFinish()
        {
            Log.i("StartProcess finish.");
            TMonoSingleton<GameplayMgr>.S.InitGameplay();
        }
    }
}
