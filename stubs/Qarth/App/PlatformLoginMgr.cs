// Stand-in for the Qarth framework's PlatformLoginMgr: platform sign-in. There is no platform here: it signs in at once,
// with no account, and calls back.
using System;

namespace Qarth
{
    public class PlatformLoginMgr : TMonoSingleton<PlatformLoginMgr>
    {
        public void InitPlatformLogin(Action onLoginFinish)
        {
            Log.i("PlatformLoginMgr: signed in (no account)");
            if (onLoginFinish != null) onLoginFinish();
        }
    }
}
