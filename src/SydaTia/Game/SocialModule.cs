/*
 * Singleton holding event-callback handlers for Facebook login and score refresh.
 */
using Qarth;

namespace SydaTia.Game
{
    public class SocialModule : TSingleton<SocialModule>
    {

        protected void OnFBLoginEvent(int key, params object[] args)
        {
        }

        protected void OnFBRefreshScoreEvent(int key, params object[] args)
        {
        }
    }
}
