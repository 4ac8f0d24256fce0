// Stand-in for the Qarth framework's AbstractApplicationMgr: the app's root object; Awake sets up the third-party libraries
// and the environment, Start starts the game, and pause/quit are passed on as engine events.
using UnityEngine;

namespace Qarth
{
    public abstract class AbstractApplicationMgr<T> : TMonoSingleton<T> where T : AbstractApplicationMgr<T>
    {
        protected virtual void Awake()
        {
            Log.i("ApplicationMgr: InitThirdLibConfig");
            InitThirdLibConfig();
            Log.i("ApplicationMgr: InitAppEnvironment");
            InitAppEnvironment();
        }

        protected virtual void Start()
        {
            Log.i("ApplicationMgr: StartGame");
            StartGame();
        }

        protected virtual void OnApplicationPause(bool pauseStatus)
        {
            Log.i("ApplicationMgr: OnApplicationPause {0}", pauseStatus);
            EventSystem.S.Send(EngineEventID.OnApplicationPauseChange, pauseStatus);
        }

        protected virtual void OnApplicationQuit()
        {
            Log.i("ApplicationMgr: OnApplicationQuit");
            EventSystem.S.Send(EngineEventID.OnApplicationQuit);
        }

        protected abstract void InitThirdLibConfig();
        protected abstract void InitAppEnvironment();
        protected abstract void StartGame();
    }
}
