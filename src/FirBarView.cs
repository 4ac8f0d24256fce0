/*
 * Animates the fill of two bar images together, in 0.05 steps every 0.2 s of real time. SetBarOpen
 * lowers the fill until it is at or below 0.3, then hands off to the closing phase, which raises
 * it until it reaches 0.48 and stops there. SetBarClose starts that rising phase directly. Both
 * setters resume from the left bar's current fill.
 */
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

public class FirBarView : MonoBehaviour
{
    public GameObject barLeft;
    public GameObject barRight;

    private float m_currentTime = 0.2f;
    private bool m_checkOpen = false ;
    private bool m_checkClose = false ;
    private Image m_barLeft;
    private Image m_barRight;
    private float m_LastTime;
    private float m_fillAmount;
    private float m_barSpeed = 0.05f;
    private Vector3 m_barLeftPos ;
    private Vector3 m_barRightPos ;
    void Awake()
    {
        m_barLeft = barLeft.transform.GetComponent<Image>();
        m_barRight = barRight.transform.GetComponent<Image>();

        m_barLeftPos = barLeft.transform.localPosition;
        m_barRightPos = barRight.transform.localPosition;
        // Writes back the positions just read, so the bars stay where the scene placed them.
        barLeft.transform.localPosition = new Vector3(m_barLeftPos.x, m_barLeftPos.y, m_barLeftPos.z);
        barRight.transform.localPosition = new Vector3(m_barRightPos.x, m_barRightPos.y, m_barRightPos.z);

        // The bars start closing from whatever fill the left image has in the scene.
        SetBarClose();
    }
    void Update()
    {
        if (m_checkOpen &&  Time.realtimeSinceStartup - m_LastTime > m_currentTime)
        {
            // The flip tick changes no fill and resets the timer, so the close block below waits a
            // further 0.2 s.
            if (m_fillAmount <= 0.3)
            {
                m_checkOpen = false;
                m_checkClose = true;
            m_LastTime = Time.realtimeSinceStartup;
                return;
            }
            else
            {
            m_LastTime = Time.realtimeSinceStartup;
            m_fillAmount -= m_barSpeed ;
            m_barLeft.fillAmount = m_fillAmount;
            m_barRight.fillAmount = m_fillAmount;
            }
        }
            if (m_checkClose && Time.realtimeSinceStartup - m_LastTime > m_currentTime)
            {
                // Float steps may land just below 0.48, so one more step can overshoot before this
                // clamps back to 0.48.
                if (m_fillAmount >= 0.48f)
                {
                    m_fillAmount = 0.48f;
                    m_LastTime = Time.realtimeSinceStartup;
                    m_barLeft.fillAmount = m_fillAmount;
                    m_barRight.fillAmount = m_fillAmount;
                    m_checkClose = false;
                }
                else
                {
                    m_LastTime = Time.realtimeSinceStartup;
                    m_fillAmount += m_barSpeed;
                    m_barLeft.fillAmount = m_fillAmount;
                    m_barRight.fillAmount = m_fillAmount;
                }
              
            }
    }

    public void SetBarOpen()
    {
        m_checkOpen = true;
        m_checkClose = false;
        m_fillAmount = m_barLeft.fillAmount;
        m_LastTime = Time.realtimeSinceStartup;
    }
    public void SetBarClose()
    {
        m_checkOpen = false;
        m_checkClose = true;
        m_fillAmount = m_barLeft.fillAmount;
        m_LastTime = Time.realtimeSinceStartup;
    }

}
