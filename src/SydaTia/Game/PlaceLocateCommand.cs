/*
 * Moves the camera to a configured point as a guide step. The parameters give the target position
 * and the camera size, which is 200 if absent. OnStart tweens the camera there while a mask panel
 * blocks input for the same 0.8 seconds, and it also sets the global CanOpenPanel flag to false.
 * OnFinish reactivates the camera.
 */
using DG.Tweening;
using Qarth;
using System;
using UnityEngine;

namespace SydaTia.Game
{
    public class PlaceLocateCommand : AbstractGuideCommand
    {
        private Vector3 m_Position = Vector3.zero;
        private float m_CameraSize = 200;
        public override void SetParam(object[] pv)
        {
            if (pv.Length == 0)
            {
                return;
            }
            // A malformed value is logged. Any value parsed before the failure is kept, and the
            // rest keep their defaults.
            try
            {
                if (pv.Length != 0)
                {
                    m_Position = Helper.String2Vector3((string)pv[0]);
                }
                if (pv.Length > 1)
                {
                    m_CameraSize = Helper.String2Float((string)pv[1]);
                }
            }
            catch (Exception e)
            {
                Log.e(e);
            }
        }

        protected override void OnStart()
        {
            TSingleton<CameraController>.S.DoMoveCameraPosition(m_Position, 0.8f, m_CameraSize);

            TMonoSingleton<UIMgr>.S.OpenTopPanel<UIID>(UIID.GuideMaskPanel);
            // The delay matches the 0.8 s camera tween, so the mask lifts when the camera arrives.
            TMonoSingleton<Timer>.S.Post2Scale((int x) =>
            {
                TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.GuideMaskPanel);
            }, 0.8f);
            TSingleton<GlobalVariableControl>.S.CanOpenPanel = false;
        }

        protected override void OnFinish(bool forceClean)
        {
            TSingleton<CameraController>.S.ActiveCamera(true);
        }

        private void OnGuideBtnClick()
        {
            FinishStep();
        }
    }
}
