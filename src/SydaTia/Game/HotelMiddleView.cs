/*
 * Positions and sizes the middle column of the hotel for a given hotel level. On Start it caches
 * the FirHotelBar found on the model's first middle element. Each level sets a fixed local
 * position, a size and a grid cell size. As the level rises, the column's cell grows taller and
 * the column moves up, and Level5 reuses Level4's values exactly.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;
namespace SydaTia.Game
{
    public class HotelMiddleView : MonoBehaviour
    {
        /// <summary>
        /// Hidden in the Inspector because Start overwrites it from the model.
        /// </summary>
        [HideInInspector]
        public FirHotelBar m_firHotelBar;

        void Start()
        {
            // Requires m_FirHotelMidds to hold an entry at index 0 by the time Start runs.
            m_firHotelBar = TMonoSingleton<FireHotel>.S.
                m_hotelView.m_model.m_FirHotelMidds[0].GetComponent<FirHotelBar>();

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// A level not listed leaves everything unchanged. The cell height grows 499, 665, 838,
        /// 1000 and 1165, so each step adds between 162 and 173 units.
        /// </summary>
        public void SetHotelStar(Hotel hotelLevel)
        {
            switch (hotelLevel)
            {
                case Hotel.Level0:
                    // The x position stays -236 and the size stays 64 by 200 on every level. Only
                    // the y position changes, going -227.8, -69.1, 102.3, 266.5 and then 434.
                    transform.GetComponent<RectTransform>().localPosition = new Vector3(-236f, -227.8f, 0);
                    transform.GetComponent<RectTransform>().localScale = Vector3.one;
                    GetComponent<RectTransform>().sizeDelta = new Vector2(64, 200);
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(98, 499);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 0);
                    break;
                case Hotel.Level1:
                    transform.GetComponent<RectTransform>().localPosition = new Vector3(-236f, -69.1f, 0);
                    transform.GetComponent<RectTransform>().localScale = Vector3.one;
                    GetComponent<RectTransform>().sizeDelta = new Vector2(64, 200);
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(98, 665);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 0);
                    break;
                case Hotel.Level2:
                    transform.GetComponent<RectTransform>().localPosition = new Vector3(-236f, 102.3f, 0);
                    transform.GetComponent<RectTransform>().localScale = Vector3.one;
                    GetComponent<RectTransform>().sizeDelta = new Vector2(64, 200);
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(98, 838);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 0);
                    break;
                case Hotel.Level3:
                    transform.GetComponent<RectTransform>().localPosition = new Vector3(-236f, 266.5f, 0);
                    transform.GetComponent<RectTransform>().localScale = Vector3.one;
                    GetComponent<RectTransform>().sizeDelta = new Vector2(64, 200);
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(98, 1000);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 0);
                    break;
                case Hotel.Level4:
                    transform.GetComponent<RectTransform>().localPosition = new Vector3(-236f, 434f, 0);
                    transform.GetComponent<RectTransform>().localScale = Vector3.one;
                    GetComponent<RectTransform>().sizeDelta = new Vector2(64, 200);
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(98, 1165);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 0);
                    break;
                // Level5 copies Level4's position, size and cell size exactly.
                case Hotel.Level5:
                    transform.GetComponent<RectTransform>().localPosition = new Vector3(-236f, 434f, 0);
                    transform.GetComponent<RectTransform>().localScale = Vector3.one;
                    GetComponent<RectTransform>().sizeDelta = new Vector2(64, 200);
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(98, 1165);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 0);
                    break;


            }

        }

    }
}
