/*
 * Adds UnityWebRequest extension methods: one wraps a request in a ResponseHelper, the other
 * decides whether a finished request counts as successful.
 */
using UnityEngine.Networking;

namespace Proyecto26.Common.Extensions
{
    public static class Extensions
    {
        public static ResponseHelper CreateWebResponse(this UnityWebRequest request)
        {
            return new ResponseHelper(request);
        }
        
        public static bool IsValidRequest(this UnityWebRequest request, RequestHelper options)
        {
            // An HTTP error still passes when the options ignore HTTP exceptions.
            return request.isDone &&
                   !request.isNetworkError &&
                   (!request.isHttpError || options.IgnoreHttpException);
        }
    }
}
