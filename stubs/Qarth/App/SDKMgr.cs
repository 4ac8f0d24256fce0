// Stand-in for the Qarth framework's SDKMgr: no SDKs are linked here, so initialising only logs that it is ready.
namespace Qarth
{
    public class SDKMgr : TMonoSingleton<SDKMgr>
    {
        bool m_IsInit;

        public void Init()
        {
            if (m_IsInit) return;
            m_IsInit = true;
            Log.i("SDKMgr: init (no SDK here)");
        }
    }
}
