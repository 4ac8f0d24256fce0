/*
 * Finds a ProCamera2D rig in the scene or loads one from a prefab, then caches its pan/zoom,
 * boundary, parallax and Camera components. It fits the pan boundaries to the current hotel's star
 * level. The pan and zoom callbacks clear the shared GlobalVariableControl.CanOpenPanel flag
 * during gestures and set it again on short timers afterwards, so a drag is not taken as a tap
 * that opens a panel. Scripted views zoom and tween the camera target together, and WaitForEnable
 * freezes touch toggling while a forced view is shown. InitCameraCtrl must run first, because
 * every other method uses the cached components.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using Qarth;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    public class CameraController : TSingleton<CameraController>
    {
        private Camera m_Camera;
        public Camera Camera => m_Camera;
        private ProCamera2D m_2DCamera;
        private ProCamera2DPanAndZoom m_2DPanAndZoom;
        private ProCamera2DNumericBoundaries m_2DNumericBoundaries;
        private ProCamera2DParallax m_2DParallax;
        /// <summary>
        /// Pan-and-zoom target transform, assigned in FitWithAndHeightLimit; SetCameraPosition and
        /// DoMoveCameraPosition move this transform rather than the camera itself.
        /// </summary>
        private Transform m_CameraTarget;

        /// <summary>
        /// One boundary frame per star level, indexed by m_HotelStar, so a star must be in 0..5.
        /// SetCameraPosByStar passes x, y, z, w as top, right, bottom and left; for example, star 2
        /// gives top 900 and right 1500.
        /// </summary>
        [HideInInspector]
        public List<Vector4> m_Frame = new List<Vector4>
        {
            new Vector4(750,1334,0,0),
            new Vector4(800,1500,0,0),
            new Vector4(900,1500,0,0),
            new Vector4(900,1620,0,0),
            new Vector4(1100,1650,0,0),
            new Vector4(1100,1650,0,0),
        };

        /// <summary>
        /// Handles returned by Timer.Post2Scale, kept so that a pending restore of CanOpenPanel can
        /// be cancelled; -1 means none has been posted yet.
        /// </summary>
        private int TouchTimer = -1;
        private int ZoomTimer = -1;
        /// <summary>
        /// While true, ActiveCamera and CantouchCamera return without changing touch input;
        /// DoMoveCameraPosition sets it from its Force argument.
        /// </summary>
        private bool WaitForEnable=false;
        
        public void InitCameraCtrl()
        {
            ProCamera2D proCamera = Object.FindObjectOfType<ProCamera2D>();
            if (proCamera == null)
            {
                proCamera = LoadCameraRoot();
            }
            m_2DCamera = proCamera;
            if (m_2DCamera == null)
            {
                Log.e("2DCamera Is Null!");
                return;
            }
            m_2DPanAndZoom = m_2DCamera.GetComponent<ProCamera2DPanAndZoom>();
            m_2DNumericBoundaries =
                m_2DCamera.GetComponent<ProCamera2DNumericBoundaries>();
            m_2DParallax = m_2DCamera.GetComponent<ProCamera2DParallax>();
            m_Camera = m_2DCamera.GetComponent<Camera>();
            // Reads GlobalVariableControl.m_CurrentHotel, so GlobalVariableControl.Init must have
            // run already.
            SetCameraPosByStar(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar);
            m_2DPanAndZoom.OnPanStarted = () =>
            {
                // A new drag cancels the pending 0.15 s restore, so a timer from an earlier drag
                // cannot allow panels to open in the middle of this one.
                TMonoSingleton<Timer>.S.Cancel(TouchTimer);
                TSingleton<GlobalVariableControl>.S.CanOpenPanel = false;
            };
            m_2DPanAndZoom.OnPanFinished = () =>
            {
                if(TSingleton<GlobalVariableControl>.S.CanOpenPanel)
                {
                    return;
                }
                // Panel opening is re-enabled and IsMove cleared 0.15 s after the drag ends.
                TouchTimer = TMonoSingleton<Timer>.S.Post2Scale((x) =>
                {
                    TSingleton<GlobalVariableControl>.S.CanOpenPanel = true;
                    m_2DPanAndZoom.IsMove = false;
                }, 0.15f);
            };
            m_2DCamera.OnZoomPerFinish = () =>
            {
                if (TSingleton<GlobalVariableControl>.S.CanOpenPanel)
                {
                    return;
                }
                // Only the latest zoom step keeps a pending restore, so a burst of zoom steps
                // re-enables panels 0.1 s after the last one.
                TMonoSingleton<Timer>.S.Cancel(ZoomTimer);
                ZoomTimer = TMonoSingleton<Timer>.S.Post2Scale((x) =>
                {
                    TSingleton<GlobalVariableControl>.S.CanOpenPanel = true;
                }, 0.1f);
            };
        }

        private ProCamera2D LoadCameraRoot()
        {
            // Loads "CameraCtrl" synchronously; a null result makes InitCameraCtrl log an error
            // and stop.
            GameObject root = ResLoader.Allocate("CameraLoad").LoadSync("CameraCtrl") as GameObject;
            if (root == null)
            {
                return null;
            }
            GameObject go = Object.Instantiate(root);
            // The ProCamera2D component may sit on a child of the instantiated root.
            return go.GetComponentInChildren<ProCamera2D>();
        }

        /// <summary>
        /// Places the target at x 750 whatever the arguments, and at half the top bound on y. With
        /// the defaults the target goes to (750, 375) and the bounds are 0..750 vertically and
        /// 0..1334 horizontally.
        /// </summary>
        public void FitWithAndHeightLimit(float top = 750f, float right = 1334f, float bottom = 0f, float left = 0f)
        {
            m_CameraTarget = m_2DPanAndZoom.GetCameraTarget;
            m_CameraTarget.position = new Vector3(750, top / 2, m_CameraTarget.transform.position.z);
            m_2DNumericBoundaries.TopBoundary = top;
            m_2DNumericBoundaries.BottomBoundary = bottom;
            m_2DNumericBoundaries.LeftBoundary = left;
            m_2DNumericBoundaries.RightBoundary = right;
        }
        public void SetCameraPosition(Vector2 pos)
        {
            m_CameraTarget.transform.position = new Vector3(pos.x, pos.y, m_CameraTarget.transform.position.z);
        }
        /// <summary>
        /// Size is a target orthographic size, so Zoom gets the difference: from 250 to 500 it
        /// zooms by +250 over 0.9 s. The zoom runs 0.1 s longer than the 0.8 s move. Force is
        /// stored only after the touch calls, so those calls still take effect unless an earlier
        /// forced view is active.
        /// </summary>
        public void DoMoveCameraPosition(Vector2 pos,float time = 0.8f,float Size = 200,bool Force = false)
        {
            ActiveCamera(true);
            CantouchCamera(false);
            WaitForEnable = Force;
            m_2DPanAndZoom.ProCamera2D.Zoom(Size - m_Camera.orthographicSize, time + 0.1f, EaseType.EaseInOut);
            TSingleton<GlobalVariableControl>.S.CanOpenPanel = false;
            m_CameraTarget.transform.DOMove(new Vector3(pos.x, pos.y, m_CameraTarget.transform.position.z), time).OnComplete(()=>
            {
                // A forced view keeps panels closed after the move finishes.
                if (!WaitForEnable)
                {
                    TSingleton<GlobalVariableControl>.S.CanOpenPanel = true;
                }
            });
        }
        public void DoBigHotelView()
        {
            // Forced wide view at orthographic size 500, centred on half the frame's y; for star 0
            // that is (667, 200). Touch and panels stay locked until DoNormalHotelView runs.
            DoMoveCameraPosition(new Vector2(m_Frame[TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar].y / 2, 200), 0.8f, 500,true);
            TSingleton<GlobalVariableControl>.S.CanOpenPanel = false;
        }
        public void DoNormalHotelView()
        {
            // For star 0 the camera returns to (667, 375) at size 250. If a forced view was
            // active, the touch calls inside DoMoveCameraPosition were skipped, so touch is turned
            // back on by the 0.8 s timer below.
            DoMoveCameraPosition(new Vector2(m_Frame[TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar].y / 2, m_Frame[TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar].x / 2), 0.8f, 250);
            WaitForEnable = false;
            TMonoSingleton<Timer>.S.Post2Scale((x) =>
            {
                CantouchCamera(true);
            }, 0.8f);
        }

        /// <summary>
        /// Writes the same flag as CantouchCamera, and likewise does nothing while a forced view
        /// holds WaitForEnable.
        /// </summary>
        public void ActiveCamera(bool IsActive)
        {
            if (WaitForEnable)
            {
                return;
            }
            m_2DPanAndZoom.CantouchEnable = IsActive;
        }
        public void CantouchCamera(bool IsActive)
        {
            if (WaitForEnable)
            {
                return;
            }
            m_2DPanAndZoom.CantouchEnable = IsActive;
        }
        /// <summary>
        /// stars must be a valid m_Frame index, 0 to 5.
        /// </summary>
        public void SetCameraPosByStar(int stars)
        {
            FitWithAndHeightLimit(m_Frame[stars].x, m_Frame[stars].y, m_Frame[stars].z, m_Frame[stars].w);
        }
    }
}
