/*
 * Fills three startup hooks of AbstractApplicationMgr: third-party setup (a 60 fps target, DOTween
 * with error-only logging and a linear default ease, then the thread and SDK managers), keeping
 * the screen from sleeping, and starting the game.
 */
using UnityEngine;
using Qarth;
using DG.Tweening;
using SydaTia.Game;

namespace SydaTia.Game
{
    [TMonoSingletonAttribute("[App]/ApplicationMgr")]
    public class ApplicationMgr : AbstractApplicationMgr<ApplicationMgr>
    {
        protected override void InitThirdLibConfig()
        {
            Application.targetFrameRate = 60;
            //DOTween
            DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
            //defaultEase
            DOTween.defaultEaseType = Ease.Linear;
            //线程管理器
            TSingleton<ThreadMgr>.S.Init();
            TMonoSingleton<SDKMgr>.S.Init();
        }
        protected override void InitAppEnvironment()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        protected override void StartGame()
        {
            // GameMgr is initialized only inside this login callback, so it waits until platform
            // login setup invokes it.
            TMonoSingleton<PlatformLoginMgr>.S.InitPlatformLogin(() =>
            {
                GameMgr.S.InitGameMgr();
            });
        }
    }
}
