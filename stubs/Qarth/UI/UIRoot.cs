// Stand-in for the Qarth framework's UIRoot: the scene root object "UIRoot" that holds the open panels, with the UI camera.
using UnityEngine;

namespace Qarth
{
    public class UIRoot : MonoBehaviour
    {
        public const string ROOT_NAME = "UIRoot";

        public Camera uiCamera;

        static UIRoot s_Root;

        /// <summary>The UIRoot of the scene: the root object named "UIRoot" (made when there is none).</summary>
        public static UIRoot S
        {
            get
            {
                if (s_Root != null) return s_Root;
                GameObject go = null;
                foreach (var root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
                    if (root.name == ROOT_NAME) { go = root; break; }
                if (go == null)
                {
                    go = new GameObject(ROOT_NAME);
                    DontDestroyOnLoad(go);
                }
                s_Root = go.GetComponent<UIRoot>() ?? go.AddComponent<UIRoot>();
                s_Root.EnsureCamera();
                return s_Root;
            }
        }

        /// <summary>Where panels are put.</summary>
        public Transform panelRoot { get { return transform; } }

        void Awake()
        {
            if (s_Root == null) s_Root = this;
            EnsureCamera();
        }

        void EnsureCamera()
        {
            if (uiCamera != null) return;
            // an inactive child: it neither shows among the panels nor competes for Camera.main
            var camGo = new GameObject("UICamera");
            camGo.SetActive(false);
            camGo.transform.SetParent(transform, false);
            uiCamera = camGo.AddComponent<Camera>();
        }

        protected void OnDestroy()
        {
            if (ReferenceEquals(s_Root, this)) s_Root = null;
        }
    }
}
