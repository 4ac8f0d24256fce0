/*
 * Shows a button's cooldown as a filled mask and a countdown number, and exposes whether the
 * button is still cooling down.
 */
using Qarth;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BtnCDCtrller : MonoBehaviour
    {
        [SerializeField] private Image _imgMask;
        [SerializeField] private Text _txtCd;
        private bool _bInCD;
        public bool IsBtnInCD
        {
            get { return _bInCD; }
        }

        private void Awake()
        {
            _bInCD = false;
        }

        public void SetCd(int total, int current)
        {
            // current equal to total ends the cooldown and hides both elements; this also covers
            // total 0, so the division below never divides by zero.
            if (current == total)
            {
                _imgMask.gameObject.SetActive(false);
                _txtCd.gameObject.SetActive(false);
                _bInCD = false;
            }
            else
            {
                // Fraction of the cooldown still remaining. Example: total 10 and current 4 give
                // fill 0.6 and the text "6".
                _imgMask.fillAmount = (total - current) * 1.0f / total;
                _txtCd.text = (total - current).ToString();
                _imgMask.gameObject.SetActive(true);
                _txtCd.gameObject.SetActive(true);
                _bInCD = true;
            }
        }
    }
}
