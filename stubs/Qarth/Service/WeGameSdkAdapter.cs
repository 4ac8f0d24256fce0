// Stand-in for the WeGame SDK adapter: exiting the game logs and asks the application to quit (the host stops).
using UnityEngine;

namespace Qarth
{
    public class WeGameSdkAdapter : TMonoSingleton<WeGameSdkAdapter>
    {
        public void ExitGame()
        {
            Log.i("[SDK] ExitGame");
            Application.Quit();
        }
    }
}
