/*
 * Chooses the hotel background picture and its on-screen rectangle from two inputs: the star level
 * passed to SetHotelStar and the m_ID of the current hotel, read from the GlobalVariableControl
 * singleton. The outer switch picks the level and the inner switch picks the hotel. Each leaf
 * assigns a texture from AssetMgr plus a fixed local position and size on the same RectTransform.
 * Nothing is cached between calls, so the view changes only when a caller invokes SetHotelStar
 * again, for example after the level or the current hotel changes.
 */
using SydaTia.Game;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

public class HotelBackImgView : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// The object must carry both a RawImage and a RectTransform, since every branch fetches them
    /// with GetComponent. A level outside Level0 to Level5 matches no case and leaves the view
    /// untouched.
    /// </summary>
    public void SetHotelStar(Hotel hotelLevel)
    {
        switch (hotelLevel)
        {
            case Hotel.Level0:
                {
                    // Scale is reset before the hotel switch. It therefore returns to one even
                    // when m_ID matches neither case, while the texture, position and size keep
                    // their previous values.
                    GetComponent<RectTransform>().localScale = Vector3.one;
                    // m_ID is read fresh on each call. Only IDs 0 and 1 have a layout, and each
                    // has its own texture set: the Bac textures for 0 and the SecBac textures for
                    // 1.
                    switch (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
                    {
                        case 0:
                            {
                                GetComponent<RawImage>().texture = AssetMgr.GetInstance.m_textureBac_Fir;
                                // localPosition places the pivot relative to the parent, while
                                // sizeDelta sets the rectangle's size. Neither assignment reads
                                // the other, so the order varies between cases without changing
                                // the result.
                                GetComponent<RectTransform>().localPosition = new Vector3(0, -180.9f, 0);
                                GetComponent<RectTransform>().sizeDelta = new Vector2(1736, 740);
                                break;
                            }
                        case 1:
                            {
                                GetComponent<RawImage>().texture = AssetMgr.GetInstance.m_textureSecBac_Fir;
                                GetComponent<RectTransform>().localPosition = new Vector3(9.4f, -115.34f, 0);
                                GetComponent<RectTransform>().sizeDelta = new Vector2(1727, 858);
                                break;
                            }
                    }
                    break;
                }
            case Hotel.Level1:
                {
                    GetComponent<RectTransform>().localScale = Vector3.one;
                    switch (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
                    {
                        case 0:
                            {
                                GetComponent<RawImage>().texture = AssetMgr.GetInstance.m_textureBac_Sec;
                                // From Level1 on, hotel 0 is about 2000 wide. Here it is 2002
                                // against 1736 at Level0, so the picture grows by 266 units while
                                // its pivot moves right from 0 to 152.48.
                                GetComponent<RectTransform>().sizeDelta = new Vector2(2002, 904);
                                GetComponent<RectTransform>().localPosition = new Vector3(152.48f, -93.4f, 0);
                                break;
                            }
                        case 1:
                            {
                                GetComponent<RawImage>().texture = AssetMgr.GetInstance.m_textureSecBac_Sec;
                                GetComponent<RectTransform>().sizeDelta = new Vector2(2018, 1075);
                                GetComponent<RectTransform>().localPosition = new Vector3(150.9f, -8.3f, 0);
                                break;
                            }
                    }
                    break;
                }
            case Hotel.Level2:
                {
                    GetComponent<RectTransform>().localScale = Vector3.one;
                    switch (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
                    {
                        case 0:
                            {
                                GetComponent<RawImage>().texture = AssetMgr.GetInstance.m_textureBac_Thi;
                                GetComponent<RectTransform>().sizeDelta = new Vector2(2001, 1070);
                                GetComponent<RectTransform>().localPosition = new Vector3(154, -21.7f, 0);
                                break;
                            }
                        case 1:
                            {
                                GetComponent<RawImage>().texture = AssetMgr.GetInstance.m_textureSecBac_Thi;
                                GetComponent<RectTransform>().sizeDelta = new Vector2(2018, 1237);
                                GetComponent<RectTransform>().localPosition = new Vector3(150.9f, 72.6f, 0);
                                break;
                            }
                    }
                    break;
                }
            case Hotel.Level3:
                {
                    GetComponent<RectTransform>().localScale = Vector3.one;
                    // Only Level3 also clears the rotation. A rotation left on this object is
                    // undone here but kept by every other level.
                    GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
                    switch (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
                    {
                        case 0:
                            {
                                GetComponent<RawImage>().texture = AssetMgr.GetInstance.m_textureBac_Fou;
                                GetComponent<RectTransform>().sizeDelta = new Vector2(2286, 1248);
                                GetComponent<RectTransform>().localPosition = new Vector3(293, 66.5f, 0);
                                break;
                            }
                        case 1:
                            {
                                GetComponent<RawImage>().texture = AssetMgr.GetInstance.m_textureSecBac_Fou;
                                GetComponent<RectTransform>().sizeDelta = new Vector2(2304, 1447);
                                GetComponent<RectTransform>().localPosition = new Vector3(286.1f, 173.07f, 0);
                                break;
                            }
                    }
                    break;
                }
            case Hotel.Level4:
                {
                    GetComponent<RectTransform>().localScale = Vector3.one;
                    switch (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
                    {
                        case 0:
                            {
                                GetComponent<RawImage>().texture = AssetMgr.GetInstance.m_textureBac_Fiv;
                                GetComponent<RectTransform>().sizeDelta = new Vector2(2286, 1406);
                                GetComponent<RectTransform>().localPosition = new Vector3(293, 138.3f, 0);
                                break;
                            }
                        case 1:
                            {
                                GetComponent<RawImage>().texture = AssetMgr.GetInstance.m_textureSecBac_Fiv;
                                // Hotel 1 uses the same 2304 by 1447 size at Level3 and Level4.
                                // Only the position differs, rising from 173.07 to 185.64.
                                GetComponent<RectTransform>().sizeDelta = new Vector2(2304, 1447);
                                GetComponent<RectTransform>().localPosition = new Vector3(285.8f, 185.64f, 0);
                                break;
                            }
                    }
                    break;
                }
            case Hotel.Level5:
                {
                    GetComponent<RectTransform>().localScale = Vector3.one;
                    switch (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
                    {
                        case 0:
                            {
                                // Level5 reuses the Level4 _Fiv textures, position and size for
                                // both hotels, so moving between these two levels changes nothing
                                // on screen.
                                GetComponent<RawImage>().texture = AssetMgr.GetInstance.m_textureBac_Fiv;
                                GetComponent<RectTransform>().localPosition = new Vector3(293, 138.3f, 0);
                                GetComponent<RectTransform>().sizeDelta = new Vector2(2286, 1406);
                                break;
                            }
                        case 1:
                            {
                                GetComponent<RawImage>().texture = AssetMgr.GetInstance.m_textureSecBac_Fiv;
                                GetComponent<RectTransform>().localPosition = new Vector3(285.8f, 185.64f, 0);
                                GetComponent<RectTransform>().sizeDelta = new Vector2(2304, 1447);
                                break;
                            }
                    }
                    break;
                }
        }
    }
}
