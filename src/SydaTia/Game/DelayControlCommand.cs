/*
 * A guide step that holds off player control. With a positive delay, it shows the guide mask, then
 * after a scaled-time wait it sends the step-start event, removes the mask and deactivates the
 * camera; otherwise it sends the event at once. Finishing removes the mask, reactivates the camera
 * and triggers the configured next step.
 */
using UnityEngine;
using Qarth;
using DG.Tweening;

namespace SydaTia.Game
{
    /// <summary>
    /// 延时开启摄像机移动
    /// </summary>
    public class DelayControlCommand : AbstractGuideCommand
    {
        /// <summary>
        /// True leaves open panels alone; false closes them all 0.8 seconds into the step.
        /// </summary>
        private bool NotClosePanel = true;

        private float DelayTime;
        /// <summary>
        /// Sent with the trigger event on finish; stays -1 unless a third parameter is given.
        /// </summary>
        private int m_NextStepId = -1;

        public override void SetParam(object[] pv)
        {
            if (pv.Length == 0)
            {
                return;
            }

            // Parameters are positional strings: close flag, delay seconds, next step id. A failed
            // cast is logged, and the values after it keep their defaults.
            try
            {
                if (pv.Length >= 1)
                {
                    NotClosePanel = ((string)pv[0]).String2Bool();
                }
                if (pv.Length >= 2)
                {
                    DelayTime = ((string)pv[1]).String2Float();
                }
                if (pv.Length >= 3)
                {
                    m_NextStepId = ((string)pv[2]).String2Int();
                }
            }
            catch (System.Exception e)
            {
                Log.e(e);
            }

            
        }

        protected override void OnStart()
        {
            // A zero or negative delay, including the default, skips the mask and the timer.
            if (DelayTime > 0)
            {
                Qarth.TMonoSingleton<Qarth.UIMgr>.S.OpenTopPanel(UIID.GuideMaskPanel);
                Qarth.TMonoSingleton<Qarth.Timer>.S.Post2Scale((x) =>
                {
                    EventSystem.S.Send(EventID.GuideDelayStart, guideStep.stepID);
                    Qarth.TMonoSingleton<Qarth.UIMgr>.S.ClosePanelAsUIID(UIID.GuideMaskPanel);
                    TSingleton<CameraController>.S.ActiveCamera(false);
                }, DelayTime);
            }
            else
            {
                EventSystem.S.Send(EventID.GuideDelayStart, guideStep.stepID);
            }

            if (!NotClosePanel)
            {
                Qarth.TMonoSingleton<Qarth.Timer>.S.Post2Scale((x) =>
                {
                    TSingleton<UIShowControl>.S.CloseAllPanel();
                    TSingleton<CameraController>.S.ActiveCamera(false);

                }, 0.8f); 
            }
        }

        protected override void OnFinish(bool forceClean)
        {
            Qarth.TMonoSingleton<Qarth.UIMgr>.S.ClosePanelAsUIID(UIID.GuideMaskPanel);
            TSingleton<CameraController>.S.ActiveCamera(true);
            EventSystem.S.Send(EventID.GuideEventTrigger, m_NextStepId);
        }
    }
}
