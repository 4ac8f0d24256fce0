/*
 * Scales the object up while a pointer is held on it and back to normal on release, each over 0.07
 * seconds. DOKill first stops any running tween, so a quick release cannot fight the press
 * animation.
 */
using DG.Tweening;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SydaTia.Game {
    public class PopBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
        [SerializeField]
        private Vector3 m_ClickDownScale = new Vector3(1.2f, 1.2f, 1.2f);
        [SerializeField]
        private Vector3 m_NormalScale = Vector3.one;
        private float m_ScaleTime = 0.07f;

        public void OnPointerDown(PointerEventData eventData) {
            transform.DOKill();
            transform.DOScale(m_ClickDownScale, m_ScaleTime);
        }

        public void OnPointerUp(PointerEventData eventData) {
            transform.DOKill();
            transform.DOScale(m_NormalScale, m_ScaleTime);
        }
    }
}
