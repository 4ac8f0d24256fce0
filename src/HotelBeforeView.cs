/*
 * Places and sizes the front-row grid for a hotel star level. SetHotelStar writes the same local
 * position, unit scale, GridLayoutGroup cell size and spacing for every level from Level0 to
 * Level5. The result is identical whichever of these levels is passed, and any other value leaves
 * the grid as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class HotelBeforeView : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Requires a GridLayoutGroup on the same object, which then lays out its children again using
    /// the new cell size and spacing.
    /// </summary>
    public void SetHotelStar(Hotel hotelLevel)
    {
        switch (hotelLevel)
        {
            case Hotel.Level0:
                {
                    // localPosition is relative to the parent, so the grid's pivot sits at -812,
                    // -368.9 in the parent's space.
                    transform.localPosition = new Vector3(-812, -368.9f, 0);
                    transform.localScale = Vector3.one;
                    // Each cell is 563 by 160, with 6.5 of vertical spacing and no horizontal
                    // spacing. Rows therefore sit 166.5 apart, so the third row starts 333 units
                    // from the first, and cells in a row touch.
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(563, 160);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 6.5f);
                    break;
                }
            case Hotel.Level1:
                {
                    transform.localPosition = new Vector3(-812, -368.9f, 0);
                    transform.localScale = Vector3.one;
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(563, 160);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 6.5f);
                    break;
                }
            case Hotel.Level2:
                {
                    transform.localPosition = new Vector3(-812, -368.9f, 0);
                    transform.localScale = Vector3.one;
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(563, 160);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 6.5f);
                    break;
                }
            case Hotel.Level3:
                {
                    transform.localPosition = new Vector3(-812, -368.9f, 0);
                    transform.localScale = Vector3.one;
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(563, 160);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 6.5f);
                    break;
                }
            case Hotel.Level4:
                {
                    transform.localPosition = new Vector3(-812, -368.9f, 0);
                    transform.localScale = Vector3.one;
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(563, 160);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 6.5f);
                    break;
                }
            case Hotel.Level5:
                {
                    transform.localPosition = new Vector3(-812, -368.9f, 0);
                    transform.localScale = Vector3.one;
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(563, 160);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 6.5f);
                    break;
                }
        }
    }
}
