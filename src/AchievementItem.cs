/*
 * Drives one achievement row. UpdateContent stores the index, reward coins and progress, fills the
 * bar and picks the gray or the white claim button. Clicking the white button passes the index and
 * coins to m_rewardActionHandler. UpDateDataIcon picks one of five icon textures.
 */
using System;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour
{
    public Action<int, int> m_rewardActionHandler;
    private int m_index;
    private int m_coin;
    private string m_content;
    private int m_targetCount;
    private int m_curCount;

    public Image m_imageIcon;
    public Image m_progressBar;
    public GameObject m_achievementGray;
    public GameObject m_achievementWhite;
    public Text m_coinText;
    public Text m_progressText;
    public Text m_ContentText;

    private void Awake()
    {
        // The gray button is the state before UpdateContent, which a new row gets in the frame it
        // is made, before Start runs.
        SetAchieveMentActive(false);
    }

    private void Start()
    {
        // The handler reads m_index and m_coin at click time, so it reports whatever UpdateContent
        // stored last.
        m_achievementWhite.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (m_rewardActionHandler != null)
            {
                m_rewardActionHandler(m_index, m_coin);
            }
        });
        m_achievementGray.GetComponentInChildren<Text>().text = TDLanguageTable.Get("CLAIM");
        m_achievementWhite.GetComponentInChildren<Text>(true).text = TDLanguageTable.Get("CLAIM");
        m_ContentText.text = TDLanguageTable.Get("REWARD");
    }

    /// <summary>
    /// Exactly one button is visible: white (claimable) when active is true, gray otherwise.
    /// </summary>
    public void SetAchieveMentActive(bool active)
    {
        m_achievementGray.SetActive(!active);
        m_achievementWhite.SetActive(active);
    }

    public void UpDateDataIcon(int index)
    {
        Texture texture = null;
        switch (index)
        {
            case 1:
                texture = AssetMgr.GetInstance.m_textureAch_Fir;
                break;
            case 2:
                texture = AssetMgr.GetInstance.m_textureAch_Sec;
                break;
            case 3:
                texture = AssetMgr.GetInstance.m_textureAch_Thi;
                break;
            case 4:
                texture = AssetMgr.GetInstance.m_textureAch_Fou;
                break;
            case 5:
                texture = AssetMgr.GetInstance.m_textureAch_Fiv;
                break;
        }
        // Cuts a fixed 94×94 pixel rect from the texture's lower-left corner with a bottom-left
        // pivot. An index outside 1–5 leaves texture null.
        m_imageIcon.sprite = Sprite.Create((Texture2D)texture, new Rect(0, 0, 94, 94), Vector2.zero);
    }
    public void UpdateContent(int index, string content, int coin, int curCount, int targetCount, bool targetMax)
    {
        m_index = index;
        m_coin = coin;
        m_content = content;
        m_curCount = curCount;
        m_targetCount = targetCount;
        // Example: curCount 3 and targetCount 5 fill 0.6 and keep the gray button.
        m_progressBar.fillAmount = (float)curCount / (float)targetCount;
        if (m_curCount >= m_targetCount)
        {
            SetAchieveMentActive(true);
        }
        else
        {
            SetAchieveMentActive(false);
        }
        // targetMax overrides the count check and always shows the gray button.
        if (targetMax)
        {
            SetAchieveMentActive(false);
        }
        m_coinText.text = m_coin.ToString();
        m_progressText.text = m_content;
    }
}
