// Stand-in for the Qarth framework's RateMgr (store rating and review): there is no store; a request is logged.
namespace Qarth
{
    public class RateMgr : TMonoSingleton<RateMgr>
    {
        public void RequestReview()
        {
            Log.i("[Rate] review requested (stand-in: no store)");
        }
    }
}
