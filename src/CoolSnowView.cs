using UnityEngine;
using System.Collections.Generic;
using SydaTia.Game;

public class CoolSnowView : MonoBehaviour
{
    private float m_contentTime = 0.02f;
    private float m_speed = 1f;
    private float m_lastTime ;
    public List<GameObject> m_snowObjs = new List<GameObject>();

    void Update ()
    {
        if (Time.realtimeSinceStartup - m_lastTime >= m_contentTime)
        {
            m_lastTime = Time.realtimeSinceStartup;
            for (int i = 0; i < m_snowObjs.Count; i++)
            {
                m_snowObjs[i].transform.localPosition = new Vector3(m_snowObjs[i].transform.localPosition.x, m_snowObjs[i].transform.localPosition.y - m_speed, m_snowObjs[i].transform.localPosition.z);
                if (m_snowObjs[i].transform.localPosition.y <= -68f)
                {
                    GameObject _obj = m_snowObjs[i];
                    m_snowObjs.Remove(m_snowObjs[i]);
                    i--;
                     _obj.transform.SetParent(FireHotel.S.m_button.transform);
                    int _x = Mathf.RoundToInt(Random.Range(-0.4f, 1.4f));
                    string _str = "SnowView_O";
                    switch (_x)
                    {
                            case 0:
                                _str = "SnowView_O";
                            break;
                            case 1:
                                _str = "SnowView_T";
                            break;
                    }
                    GameObject _go = _str.LoadRes();
                    _go.transform.SetParent(transform);
                    _go.transform.localPosition = new Vector3(0, 68, 0);
                    _go.transform.localScale = Vector3.one;
                    _go.transform.localEulerAngles = Vector3.zero;
                    m_snowObjs.Add(_go);
                }
            }
        }
    }
}
