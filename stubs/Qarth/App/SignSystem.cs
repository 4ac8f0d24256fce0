// Stand-in for the Qarth framework's SignSystem: the app's signature check. There is nothing to check here; it logs.
namespace Qarth
{
    public class SignSystem : TSingleton<SignSystem>
    {
        public void InitSignSystem()
        {
            Log.i("SignSystem: nothing to check here");
        }
    }
}
