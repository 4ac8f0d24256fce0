// Stand-in for the Qarth framework's ResMgr: the resource manager. Assets come from UnityEngine.Resources (the files
// under src/Resources), so initialising it only records that it is ready and where it reads from.
using UnityEngine;

namespace Qarth
{
    public class ResMgr : TMonoSingleton<ResMgr>
    {
        bool m_IsInit;

        public void InitResMgr()
        {
            if (m_IsInit) return;
            m_IsInit = true;
            Log.i("ResMgr: init, resources at {0}", Resources.RootPath);
        }
    }
}
