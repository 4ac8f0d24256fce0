/*
 * Shows a loading animation panel until the hotel view reports that it has loaded, then hides and
 * closes itself. Opening disables the camera, opens the mask panel and plays the idle animation. A
 * coroutine then polls the hotel view's load check every frame and starts the animated hide. When
 * the hide completes the panel closes, and closing turns the camera back on and closes the mask.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using Spine.Unity;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;

namespace SydaTia.Game
{
    public class ProgressBarPanel : AbstractAnimPanel
    {
        private string m_spineSkinName;
        private SkeletonGraphic m_skeletonGraphic;
        private StateFSM m_stateFSM = new StateFSM();

        private void Update()
        {
            m_stateFSM.UpdateState();
        }
        public void SetState(ProgressBarType type)
        {
            // The loading prefab is created lazily. Only when no SkeletonGraphic exists under the
            // panel does the code register the idle state, set the skin to "default" and
            // instantiate the prefab, so later calls reuse the existing animation.
            m_skeletonGraphic = base.GetComponentInChildren<SkeletonGraphic>();
            if (m_skeletonGraphic == null)
            {
                m_stateFSM.Register("idle", new PersonState(m_stateFSM));
                m_spineSkinName = "default";
                GameObject loadingObject = Instantiate(AssetMgr.GetInstance.m_objectSecCityLoad_Ing) as GameObject;
                loadingObject.transform.SetParent(base.transform);
                loadingObject.transform.localPosition = Vector3.zero;
                loadingObject.transform.localScale = Vector3.one;
                loadingObject.transform.localEulerAngles = Vector3.zero;
                m_skeletonGraphic = base.GetComponentInChildren<SkeletonGraphic>();
            }
            m_skeletonGraphic.Skeleton.SetSkin(m_spineSkinName);
            // The enum value's name is the FSM state key, so ProgressBarType.idle selects the
            // "idle" state registered above.
            m_stateFSM.ChangeState(m_skeletonGraphic, m_spineSkinName, type.ToString());
        }
        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            // Sets the panel to 0.8 scale each time it opens.
            this.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            TSingleton<CameraController>.S.ActiveCamera(false);
            this.OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
            SetState(ProgressBarType.idle);
            StartCoroutine(Wait());
        }
        IEnumerator Wait()
        {
            // WaitUntil re-evaluates GetLoadCallBack once per frame and resumes as soon as it
            // returns true.
            yield return new WaitUntil(TMonoSingleton<FireHotel>.S.m_hotelView.GetLoadCallBack);
            OnClickClose();
        }

        protected override void OnClose()
        {
            base.OnClose();
            TSingleton<CameraController>.S.ActiveCamera(true);
            this.CloseDependPanel<EngineUI>(EngineUI.MaskPanel);
        }
        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // Closing only after the hide animation finishes lets OnClose restore the camera and
            // remove the mask once the panel is fully hidden.
            CloseSelfPanel();
        }
        public void OnClickClose()
        {
            HideSelfWithAnim();
        }
        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
        }
    }
}
