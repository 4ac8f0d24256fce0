/*
 * Scrolls a list of snow objects down one unit every 0.02 s of real time. Each object that reaches
 * y -68 is handed to FireHotel.S.m_button and replaced by a freshly loaded one at y 68, so the
 * list size stays constant.
 */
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
                    GameObject fallenSnow = m_snowObjs[i];
                    // Removing an item shifts later items down, so i-- makes the loop revisit this
                    // index.
                    m_snowObjs.Remove(m_snowObjs[i]);
                    i--;
                    fallenSnow.transform.SetParent(FireHotel.S.m_button.transform);
                    // Rounding a value between -0.4 and 1.4 gives 0 or 1 with about equal odds.
                    int snowIndex = Mathf.RoundToInt(Random.Range(-0.4f, 1.4f));
                    string snowName = "SnowView_O";
                    switch (snowIndex)
                    {
                            case 0:
                                snowName = "SnowView_O";
                            break;
                            case 1:
                                snowName = "SnowView_T";
                            break;
                    }
                    GameObject newSnow = snowName.LoadRes();
                    newSnow.transform.SetParent(transform);
                    newSnow.transform.localPosition = new Vector3(0, 68, 0);
                    newSnow.transform.localScale = Vector3.one;
                    newSnow.transform.localEulerAngles = Vector3.zero;
                    // Count is read on each pass, so this new item is also moved once in the same
                    // tick.
                    m_snowObjs.Add(newSnow);
                }
            }
        }
    }
}
