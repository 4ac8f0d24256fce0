/*
 * Drives two UI elements: a speech bubble that hides itself five seconds after it is shown, and a
 * radial image that fills from 0 to 1 over a given span and then hides. Both are timed with
 * Time.realtimeSinceStartup and checked in FixedUpdate, with m_check and m_checkTime gating each
 * one.
 */
using UnityEngine;
using UnityEngine.UI;
using SydaTia.Game;
public class ChatView : MonoBehaviour
{
    public Text m_chatText;
    private float m_currentTime = 5f;
    private float m_lastTime;
    private bool m_check;
    //环形遮罩对象
    public Image m_loadQuan;
    //动态图片变化值
    private float m_fillAmount;
    //结束遮罩判定
    private bool m_checkTime;
    //遮罩播放总时间
    private float m_totalTime;
    //遮罩开始时间
    private float m_startTime;

    void Awake()
    {
        // The bubble root is the text's grandparent and the ring root is the image's parent; both
        // start hidden until a setter shows them.
        m_chatText.transform.parent.parent.gameObject.SetActive(false);
        m_loadQuan.transform.parent.gameObject.SetActive(false);
        m_check = false;
        m_checkTime = false;
    }

    //设定气泡框中的文字值以及开启判定
    public void SetChatViewData(string str)
    {
        // Calling again while the bubble is visible restarts the five-second window from now.
        m_lastTime = Time.realtimeSinceStartup;
        m_chatText.transform.parent.parent.gameObject.SetActive(true);
        m_chatText.fontSize = 16;
        m_chatText.text = str;
        m_check = true;
    }

    /// <summary>
    /// 设置遮罩的初始值和开始播放
    /// </summary>
    /// <param name="start">遮罩开始计时时间</param>
    /// <param name="totalTime">遮罩计时结束时间</param>
    public void SetLoadQuan(float start,float totalTime)
    {
        m_checkTime = true;
        // start must be a Time.realtimeSinceStartup reading, because the fill is measured against
        // that clock.
        m_startTime = start;
        m_totalTime = totalTime;
        m_loadQuan.transform.parent.gameObject.SetActive(true);
        m_loadQuan.fillAmount = 0f;
    }
    /// <summary>
    /// 更新环形遮罩每一帧的值
    /// </summary>
    public void UpdateLoadQuanFillAmount()
    {
        if (m_loadQuan.fillAmount < 1f)
        {
            // Fill is elapsed time over total; for example, start 10 and total 4 read at 12 gives
            // 0.5. The hide branch runs on the next tick after the fill reaches 1.
            m_loadQuan.fillAmount = (Time.realtimeSinceStartup - m_startTime) / m_totalTime;
        }
        else
        {
            m_checkTime = false;
            m_loadQuan.fillAmount = 1f;
            m_loadQuan.transform.parent.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 关闭环形遮罩
    /// </summary>
    public void CloseLoadQuan()
    {
        // m_checkTime is left set, so FixedUpdate keeps advancing the hidden fill until it reaches
        // 1.
        m_loadQuan.transform.parent.gameObject.SetActive(false);
    }

    //每一帧更新文本显示判定和环形遮罩动态值
    void FixedUpdate()
    {
        if (m_check && Time.realtimeSinceStartup - m_lastTime > m_currentTime)
        {
            m_lastTime = Time.realtimeSinceStartup;
            m_chatText.transform.parent.parent.gameObject.SetActive(false);
            m_check = false;
          
        }
        if (m_checkTime)
        {
            UpdateLoadQuanFillAmount();
        }
    }
}
