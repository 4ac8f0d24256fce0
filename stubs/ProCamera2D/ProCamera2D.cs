// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D.ProCamera2D, the game's modified copy): follows its target, keeps inside numeric boundaries, zooms the camera it sits on over time, and logs what it does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum EaseType { EaseInOut }

    public class ProCamera2D : MonoBehaviour
    {
        /// <summary>Called when a zoom started by Zoom has reached its size.</summary>
        public Action OnZoomPerFinish;

        readonly List<Transform> m_Targets = new List<Transform>();
        bool m_Zooming;
        float m_ZoomFrom, m_ZoomTo, m_ZoomTime, m_ZoomDuration;
        string m_LastBounds;

        internal void AddTarget(Transform target)
        {
            if (!m_Targets.Contains(target)) m_Targets.Add(target);
        }

        /// <summary>Changes the camera's orthographic size by zoomAmount (positive zooms out) over duration seconds.</summary>
        public void Zoom(float zoomAmount, float duration, EaseType easeType)
        {
            var cam = GetComponent<Camera>();
            m_ZoomFrom = cam.orthographicSize;
            m_ZoomTo = m_ZoomFrom + zoomAmount;
            m_ZoomTime = 0f;
            m_ZoomDuration = duration;
            m_Zooming = true;
            Debug.Log("ProCamera2D: zoom from size " + m_ZoomFrom + " to " + m_ZoomTo + " over " + duration + " s");
            if (duration <= 0f) StepZoom(0f);
        }

        void StepZoom(float delta)
        {
            m_ZoomTime += delta;
            float t = m_ZoomDuration <= 0f ? 1f : Mathf.Clamp01(m_ZoomTime / m_ZoomDuration);
            // ease in and out: slow at both ends
            float e = t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
            GetComponent<Camera>().orthographicSize = m_ZoomFrom + (m_ZoomTo - m_ZoomFrom) * e;
            if (t >= 1f)
            {
                m_Zooming = false;
                Debug.Log("ProCamera2D: zoom finished at size " + m_ZoomTo);
                OnZoomPerFinish?.Invoke();
            }
        }

        void LateUpdate()
        {
            if (m_Zooming) StepZoom(Time.deltaTime);

            // follow the targets: the camera centres on their mean position (x, y), keeping its own z
            m_Targets.RemoveAll(t => t == null);
            if (m_Targets.Count == 0) return;
            Vector3 sum = Vector3.zero;
            foreach (var t in m_Targets) sum += t.position;
            float x = sum.x / m_Targets.Count, y = sum.y / m_Targets.Count;

            var bounds = GetComponentInChildren<ProCamera2DNumericBoundaries>();
            if (bounds != null && bounds.TopBoundary > bounds.BottomBoundary && bounds.RightBoundary > bounds.LeftBoundary)
            {
                var cam = GetComponent<Camera>();
                float halfH = cam.orthographicSize, halfW = halfH * cam.aspect;
                x = Keep(x, bounds.LeftBoundary + halfW, bounds.RightBoundary - halfW);
                y = Keep(y, bounds.BottomBoundary + halfH, bounds.TopBoundary - halfH);
                string b = bounds.LeftBoundary + ".." + bounds.RightBoundary + " x " + bounds.BottomBoundary + ".." + bounds.TopBoundary;
                if (b != m_LastBounds)
                {
                    m_LastBounds = b;
                    Debug.Log("ProCamera2D: boundaries " + b);
                }
            }
            transform.position = new Vector3(x, y, transform.position.z);
        }

        // keeps v within [min, max]; when the view is larger than the bounds it centres on them
        static float Keep(float v, float min, float max)
        {
            return min > max ? (min + max) / 2f : Mathf.Clamp(v, min, max);
        }
    }
}
