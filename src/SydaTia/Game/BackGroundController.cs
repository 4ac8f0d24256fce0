/*
 * Replaces the hotel background under the scene's UIRootGame/BackGround node. InitBackground must
 * run first because it caches both transforms, and it throws if either object is missing.
 * LoadBackgroundByHotelId then loads the prefab named "Background" plus the id, so hotel 2 loads
 * "Background2".
 */
using UnityEngine;
using Qarth;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class BackGroundController : TSingleton<BackGroundController>
    {
        private Transform m_GameRoot;
        //背景接口
        private Transform m_BackGround;

        public void InitBackground()
        {
            m_GameRoot = GameObject.Find("UIRootGame").transform;
            m_BackGround = m_GameRoot.Find("BackGround").transform;
        }

        public void LoadBackgroundByHotelId(int HotelID)
        {
            //隐藏掉原始背景
            Transform lastBackground = null;
            if (m_BackGround.childCount > 0)
            {
                lastBackground = m_BackGround.GetChild(0);
            }

            var resLoader = ResLoader.Allocate("Background");
            GameObject backgroundPrefab = resLoader.LoadSync("Background" + HotelID) as GameObject;
            // The old first child is destroyed only when the new prefab has loaded. A missing
            // prefab therefore leaves the current background in place and only logs an error.
            if(backgroundPrefab != null && lastBackground!=null)
            {
                GameObject.Destroy(lastBackground.gameObject);
            }

            if (backgroundPrefab != null)
            {
                GameObject background = GameObject.Instantiate(backgroundPrefab);
                // SetParent keeps the world position by default, so the local position and scale
                // are reset right after to the prefab's local position and unit scale.
                background.transform.SetParent(m_BackGround);
                background.transform.localPosition = backgroundPrefab.transform.localPosition;
                background.transform.localScale = Vector3.one;
            }
            else
            {
                Log.e("Empty Background");
            }
        }
    }
}
