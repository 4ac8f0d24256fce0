/*
 * Shows or hides a car, its background and its time label. Hiding makes the image and text fully
 * transparent instead of disabling them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game {
    public class HideCarCtrller : MonoBehaviour {
        public Image imgBG;
        public Text txtTime;
        public GameObject objCar;

        public void SetState(bool state) {
            imgBG.color = state ? Color.white : Color.clear;
            txtTime.color = state ? Color.white : Color.clear;
            objCar.SetActive(state);
        }
    }
}
