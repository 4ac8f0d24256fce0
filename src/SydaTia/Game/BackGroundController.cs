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
            Transform m_LastObj = null;
            if (m_BackGround.childCount > 0)
            {
                m_LastObj = m_BackGround.GetChild(0);
            }

            var resLoader = ResLoader.Allocate("Background");
            GameObject m_BackObj = resLoader.LoadSync("Background" + HotelID) as GameObject;
            if(m_BackObj != null && m_LastObj!=null)
            {
                GameObject.Destroy(m_LastObj.gameObject);
            }

            if (m_BackObj != null)
            {
                GameObject m_ClonebackObj = GameObject.Instantiate(m_BackObj);
                m_ClonebackObj.transform.SetParent(m_BackGround);
                m_ClonebackObj.transform.localPosition = m_BackObj.transform.localPosition;
                m_ClonebackObj.transform.localScale = Vector3.one;
            }
            else
            {
                Log.e("Empty Background");
            }
        }
    }
}
