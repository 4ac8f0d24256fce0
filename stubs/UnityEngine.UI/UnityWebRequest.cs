// Stand-in for Unity's UnityEngine.Networking UnityWebRequest: there is no network here, so every request completes at once with a network error.
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        private readonly string m_Url;
        private readonly string m_Method;
        private bool m_Done;
        private readonly DownloadHandler m_DownloadHandler = new DownloadHandler();

        public UnityWebRequest(string url, string method)
        {
            m_Url = url;
            m_Method = method;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET");
        }

        // Seconds before the request is aborted; kept, nothing waits.
        public int timeout { get; set; }

        public bool isDone { get { return m_Done; } }

        // True once sent: the host cannot be reached.
        public bool isNetworkError { get { return m_Done; } }

        // 0 while no response has arrived, as in Unity.
        public long responseCode { get { return 0; } }

        public DownloadHandler downloadHandler { get { return m_DownloadHandler; } }

        // Completes the request at once with a network error; yielding the result resumes on the next frame.
        public AsyncOperation Send()
        {
            if (!m_Done)
            {
                m_Done = true;
                Debug.Log(string.Format("UnityWebRequest {0} {1}: no network, request failed", m_Method, m_Url));
            }
            return new AsyncOperation();
        }
    }

    // What a request received: nothing, as no request reaches a server here.
    public class DownloadHandler
    {
        public string text { get { return ""; } }
    }
}
