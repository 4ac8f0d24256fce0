// Stand-in for the Qarth framework's PlatformLoginMgr: platform sign-in. There is no platform here: it signs in at once,
// with no account, and calls back.
using System;

namespace Qarth
{
    public class PlatformLoginMgr : TMonoSingleton<PlatformLoginMgr>
    {
        bool m_IsLogin;

        public bool isLogin { get { return m_IsLogin; } }

        public void InitPlatformLogin(Action onLoginFinish)
        {
            m_IsLogin = true;
            Log.i("PlatformLoginMgr: signed in (no account)");
            if (onLoginFinish != null) onLoginFinish();
        }
    }
}
