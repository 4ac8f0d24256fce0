// Stand-in for the Qarth framework's DataAnalysisMgr (analytics): nothing is sent anywhere; each event is logged.
using UnityEngine;

namespace Qarth
{
    public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
    {
        public void CustomEvent(string eventID, string label = null)
        {
            Log.i("[Analytics] {0} {1}", eventID, label ?? "");
        }

        public void SatoriEvt_AcquireToken(string tokenType, string count, string source)
        {
            Log.i("[Analytics] AcquireToken {0} {1} {2}", tokenType, count, source);
        }

        public void SatoriEvt_AdSceneOpen(string scene)
        {
            Log.i("[Analytics] AdSceneOpen {0}", scene);
        }
    }
}
