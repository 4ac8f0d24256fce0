// Stand-in for the Qarth framework's BaseLoginPanel and BasePlatformPanel: panel bases for the platform sign-in screens
// (sign-in itself is PlatformLoginMgr's, which signs in at once here).
namespace Qarth
{
    public class BaseLoginPanel : AbstractPanel
    {
    }

    public class BasePlatformPanel : AbstractPanel
    {
    }
}
