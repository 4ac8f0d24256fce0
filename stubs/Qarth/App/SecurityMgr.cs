// Stand-in for the Qarth framework's SecurityMgr: the app's tamper checks. There is nothing to check here; it logs.
namespace Qarth
{
    public class SecurityMgr : TSingleton<SecurityMgr>
    {
        public void DoSecurityChecker()
        {
            Log.i("SecurityMgr: nothing to check here");
        }
    }
}
