/*
 * Scrolls a row of water line objects to the right in steps. After every 0.05 s of real time, each
 * listed object moves m_speed units right. One that reaches x 153 is dropped from the list and
 * parked far off screen under FireHotel.S.m_button. A fresh "Line" is then loaded under this
 * object at x -51 and appended, so the row keeps flowing.
 */
using System.Collections.Generic;
using UnityEngine;
using SydaTia.Game;

public class WaterView : MonoBehaviour
{
    public List<GameObject> m_objects = new List<GameObject>();
    private float m_lastTime;
    private float m_contentTime = 0.05f;
    private float m_speed = 2;

    // Use this for initialization
    void Start()
    {
        m_lastTime = Time.realtimeSinceStartup;
    }

    void FixedUpdate()
    {
        // The timer uses real time inside FixedUpdate, so a step happens only on a physics tick
        // that falls at least 0.05 s after the last step.
        if ((Time.realtimeSinceStartup - m_lastTime) >= m_contentTime)
        {
            m_lastTime = Time.realtimeSinceStartup;
            for (int i = 0; i < m_objects.Count; i++)
            {
                m_objects[i].transform.localPosition = new Vector3(m_objects[i].transform.localPosition.x + m_speed, m_objects[i].transform.localPosition.y, m_objects[i].transform.localPosition.z);
                if (m_objects[i].transform.localPosition.x >= 153)
                {
                    GameObject oldLine = m_objects[i];
                    m_objects.Remove(m_objects[i]);
                    i--;
                    oldLine.transform.SetParent(FireHotel.S.m_button.transform);
                    // The object is moved far away rather than destroyed, so it stays alive but
                    // out of view.
                    oldLine.transform.localPosition = new Vector3(1000000, 1000000, 0);
                    GameObject line = UnityExtensions.LoadRes("Line");
                    line.transform.SetParent(this.transform);
                    line.transform.localScale = Vector3.one;
                    line.transform.localEulerAngles = Vector3.zero;
                    line.transform.localPosition = new Vector3(-51, -29, 0);
                    m_objects.Add(line);
                }
            }
        }
    }
}
