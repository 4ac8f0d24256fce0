/*
 * Starts a game session. It creates the player data and sprite handler, initialises global
 * variables, camera, backgrounds and effects, loads the sprite resources, starts the hotel and
 * opens the main panel. A 0.2-interval scaled timer then polls until the hotel view reports it has
 * loaded. Only then does it hook pause handling, start the periodic save of the offline timestamp,
 * start the guide, show the offline panel for long absences, close the logo panel and start the
 * background music.
 */
using Qarth;

namespace SydaTia.Game
{
    public class GameplayMgr : TMonoSingleton<GameplayMgr>
    {

        /// <summary>
        /// Id of the load-polling timer, which its own callback cancels once loading has finished.
        /// </summary>
        private int m_LoadTimer = -1;
        

        SpritesHandler m_SprHandler;

        public ResLoader m_SpriteRes;
        public SpritesHandler GameSprHandler {
            get
            {
                return m_SprHandler;
            }
        }

        private PlayerInfoMgr m_PlayerInfoMgr;
        public void InitGameplay()
        {

           
           
            m_PlayerInfoMgr = new PlayerInfoMgr();

            m_SprHandler = new SpritesHandler();
            
            InitGOPool();

            TSingleton<GlobalVariableControl>.S.Init(0);//初始化全局变量

            TSingleton<CameraController>.S.InitCameraCtrl();//初始化相机脚本

            TSingleton<BackGroundController>.S.InitBackground();//初始化房间背景图

            TMonoSingleton<EffectControl>.S.InitMgr();
            m_SpriteRes = ResLoader.Allocate("AllSprite");
            TMonoSingleton<FireHotel>.S.StartGame();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.GamingPanel);


            m_LoadTimer = Timer.S.Post2Scale(x =>
            {
                if (TMonoSingleton<FireHotel>.S.m_hotelView.GetLoadCallBack())
                {
                    TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationPauseChange, OnApplicationPauseChange);
                    AutoSaveOfflineTime();
                    GameMgr.S.GetCom<GuideModule>().StartGuide();
                    // The offline panel appears only for absences of 300 or more.
                    if (DataClassHandler<GameData>.data.m_Offlinetime >= 300)
                    {
                        TSingleton<UIShowControl>.S.OpenOfflinePanel(DataClassHandler<GameData>.data.m_Offlinetime);

                    }
                    TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.LogoPanel);

                    //音效播放
                    TSingleton<GlobalVariableControl>.S.m_BGID = TMonoSingleton<AudioMgr>.S.PlayBg("HotelBgm1");
                    Timer.S.Cancel(m_LoadTimer);
                }

            }, 0.2f, -1);
        }


        protected void OnApplicationPauseChange(int key, params object[] args)
        {
            // args[0] is the new pause state. False means resumed, so offline time is recomputed;
            // true means paused, so the current time is stored for that later calculation.
            if (!(bool)args[0])
            {
                Log.i("Game Unpause.");
                DataClassHandler<GameData>.data.CheckOfflineTime();
                if (DataClassHandler<GameData>.data.m_Offlinetime >= 300)
                {
                    TSingleton<UIShowControl>.S.OpenOfflinePanel(DataClassHandler<GameData>.data.m_Offlinetime);
                }
            }
            else
            {
                Log.i("Game pause.");
                DataClassHandler<GameData>.data.SetLastOfflineTime();
            }
        }

        private void AutoSaveOfflineTime()
        {
            // Posted with interval 10 and repeat -1. Its id is not kept, so nothing here cancels
            // it, and the stored timestamp is rewritten on every tick.
            Timer.S.Post2Really(x =>
            {
                DataClassHandler<GameData>.data.SetLastOfflineTime();
            }, 10, -1);
        }

        #region 对象池
        private void InitGOPool()
        {
        }
        #endregion


    }
   

}
