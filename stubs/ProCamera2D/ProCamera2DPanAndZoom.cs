// Stand-in for ProCamera2D's pan-and-zoom extension (ProCamera2DPanAndZoom, the game's modified copy): owns the target the camera follows and whether touch may move it; headless, no finger ever pans.
using System;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DPanAndZoom : MonoBehaviour
    {
        public Action OnPanStarted;
        public Action OnPanFinished;
        /// <summary>Set while a pan moves the camera.</summary>
        public bool IsMove;

        [SerializeField] bool m_CantouchEnable = true;
        Transform m_Target;

        public ProCamera2D ProCamera2D { get { return GetComponent<ProCamera2D>(); } }

        /// <summary>Whether touch may pan and zoom the camera.</summary>
        public bool CantouchEnable
        {
            get { return m_CantouchEnable; }
            set
            {
                if (value != m_CantouchEnable) Debug.Log("ProCamera2D: touch pan/zoom " + (value ? "on" : "off"));
                m_CantouchEnable = value;
            }
        }

        /// <summary>The transform the camera follows; moving it moves the camera.</summary>
        public Transform GetCameraTarget
        {
            get
            {
                if (m_Target == null)
                {
                    m_Target = new GameObject("PanAndZoomTarget").transform;
                    m_Target.position = transform.position;
                    ProCamera2D.AddTarget(m_Target);
                }
                return m_Target;
            }
        }
    }
}
