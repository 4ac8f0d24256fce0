/*
 * Reads the ApplicationMgr singleton in Awake and logs its type name, then destroys its own
 * GameObject in Start.
 */
using UnityEngine;
using Qarth;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class AppLoader : MonoBehaviour
    {
        private void Awake()
        {
            Log.i("Init[{0}]", TMonoSingleton<ApplicationMgr>.S.GetType().Name);
        }
        private void Start()
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
