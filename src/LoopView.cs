/*
 * Shows a progress image whose fill tracks elapsed real time. SetLoadQuan reveals the image's
 * parent and records the start time, and Update then sets the fill to elapsed time over total
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoopView : MonoBehaviour
{
    public Image m_image;
    bool m_checkTime;
    float m_fillAmount;
    float m_totalTime;
    float m_startTime;

    void Start()
    {
        m_image.transform.parent.gameObject.SetActive(false);
        m_checkTime = false;
    }

    public void SetLoadQuan(float start,float totalTime)
    {
        m_checkTime = true;
        m_startTime = start;
        m_totalTime = totalTime;
        m_image.transform.parent.gameObject.SetActive(true);
        m_image.fillAmount = 0;
    }
    
    public void UpdateLoadQuanFillAmount()
    {
        if (m_image.fillAmount < 1)
        {
            // start must be in Time.realtimeSinceStartup units. For example, with start 10 and
            // total 4, the fill is 0.5 at time 12.
            m_image.fillAmount = (Time.realtimeSinceStartup - m_startTime) / m_totalTime;
        }
        else
        {
            // A full bar starts its next round from empty.
            m_startTime = Time.realtimeSinceStartup;
            m_image.fillAmount = 0;
        }
    }

    void Update()
    {
        if (m_checkTime)
        {
            UpdateLoadQuanFillAmount();
        }

    }

}
