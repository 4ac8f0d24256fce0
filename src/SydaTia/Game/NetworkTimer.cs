/*
 * Requests the current time as text from a fixed web time service in a coroutine and hands the
 * result to a callback.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Networking;
using Qarth;

namespace SydaTia.Game
{
    public class NetworkTimer : TMonoSingleton<NetworkTimer>
    {

        public void GetNetTime(Action<string> callback)
        {
            StartCoroutine(RequestTime(callback));
        }

        string m_ReqUrl = "http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1";

        IEnumerator RequestTime(Action<string> callback)
        {
            var www = UnityWebRequest.Get(m_ReqUrl);
            // A request that takes longer than 3 seconds is aborted.
            www.timeout = 3;
            yield return www.Send();

            // On success the global online flag is set, and the response minus its first two
            // characters goes to the callback. Any failure passes null and leaves the flag
            // unchanged.
            if (www.isDone && !www.isNetworkError && www.responseCode == 200)
            {
                GameMgr.s_GameInNet = true;
                string dateTimeString = (www.downloadHandler.text.Substring(2));
                Log.i(dateTimeString);
                callback.Invoke(dateTimeString);
            }
            else
            {
                callback.Invoke(null);
            }
        }
    }
}
