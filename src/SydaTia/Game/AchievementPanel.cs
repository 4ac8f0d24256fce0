/*
 * Shows the current hotel's achievements, with one row per achievement table entry, and pays their
 * diamond rewards. Opening the panel refreshes every achievement entry, sets the title, shows the
 * root and fills the rows. Finishing the show animation refreshes the rows again. Rows are created
 * on the first refresh and reused afterwards, and each row gets Reward as its reward callback.
 * Reward credits diamonds, records the claim on the hotel data and then runs the same refresh so
 * the rows show the next target.
 */
using DG.Tweening;
using Qarth;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class AchievementPanel : AbstractAnimPanel
    {
        public GameObject m_childParent;
        public GameObject m_uiRoot;
        public Button m_closeBtn;
        /// <summary>
        /// Filled in table order, so row i belongs to achievement index i. OnUIInit resets it to
        /// empty so that the first refresh builds the rows.
        /// </summary>
        public List<AchievementItem> m_achievementItems;
        [SerializeField]
        private Text m_TitleText;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_achievementItems = new List<AchievementItem>();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_closeBtn.onClick.AddListener(() => OnClickClose());
            AchieveMentData data = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetAchieveMentData();
            // Calls UpdateAchieveData with 0 as its second argument for every table index before
            // the rows read the data.
            for (int i = 0; i < TDAchievementTable.dataList.Count; ++i)
            {
                data.UpdateAchieveData(i,0);
            }
            m_TitleText.text = TDLanguageTable.Get("ACHIEVEMENTS");
            SetAchievementPanel(true);
            UpdateAchieveMentItem();

        }

       
        protected override void OnOpen()
        {
            base.OnOpen();
            // The scene camera is off and the shared mask panel is open while the panel is shown.
            // OnClose reverses both.
            TSingleton<CameraController>.S.ActiveCamera(false);
            this.OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
        }

        protected override void OnClose()
        {
            base.OnClose();
            TSingleton<CameraController>.S.ActiveCamera(true);
            this.CloseDependPanel<EngineUI>(EngineUI.MaskPanel);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // The panel is closed only after its hide animation completes, which OnClickClose
            // starts.
            CloseSelfPanel();
        }


        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
            // Refreshes the rows again once the show animation has finished.
            UpdateAchieveMentItem();
        }

        public void SetAchievementPanel(bool active)
        {
            m_uiRoot.SetActive(active);
        }



        public void OnClickClose()
        {
            HideSelfWithAnim();
        }

        public void UpdateAchieveMentItem()
        {
            AchieveMentData data = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetAchieveMentData();
            for (int i = 0; i < TDAchievementTable.dataList.Count; ++i)
            {
                data.UpdateAchieveData(i, 0);
            }
            // 先创建
            if (m_achievementItems.Count <= 0)
            {
                for (int i = 0; i < TDAchievementTable.dataList.Count; ++i)
                {
                    GameObject go = "ContentItem".LoadRes();
                    go.transform.SetParent(m_childParent.transform);
                    // Local position, scale and rotation are reset after re-parenting so each row
                    // starts at the content origin.
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    go.transform.localEulerAngles = Vector3.zero;
                    m_childParent.transform.localPosition = Vector3.zero;
                    AchievementItem achieitem = go.GetComponent<AchievementItem>();
                    // The icon id is 1-based (index 0 uses icon 1), while UpdateContent takes the
                    // 0-based index.
                    achieitem.UpDateDataIcon(i+1);
                    // The requirement shown is picked by the achievement's current target index.
                    // For example, a target index of 2 selects m_achieveRequestMentCount[i][2].
                    achieitem.UpdateContent(i, data.m_achievementContents[i],data.m_achieveCoinsDatas[i],data.m_achievementDatas[i].m_count, 
                        data.m_achieveRequestMentCount[i][data.m_achieveTargetIndex[i].m_count],
                        data.m_achieveTargetActive[i].m_target ); 
                    achieitem.m_rewardActionHandler = Reward;
                    m_achievementItems.Add(achieitem);
                    // The row for index 1 is created and kept in the list but hidden, so list
                    // indices still match table indices.
                    if(i==1)
                    {
                        achieitem.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // 更新数据
                for (int i = 0; i < TDAchievementTable.dataList.Count; ++i)
                {
                    // Rows are reused by index, so the list must still hold one row per table
                    // entry.
                    AchievementItem achieitem = m_achievementItems[i];
                    achieitem.UpDateDataIcon(i + 1);
                    achieitem.UpdateContent(i, data.m_achievementContents[i],data.m_achieveCoinsDatas[i], data.m_achievementDatas[i].m_count,
                        data.m_achieveRequestMentCount[i][data.m_achieveTargetIndex[i].m_count],
                        data.m_achieveTargetActive[i].m_target);
                    achieitem.m_rewardActionHandler = Reward;
                }
            }
        }

        /// <summary>
        /// index selects the achievement row, and coin is the number of diamonds credited.
        /// </summary>
        public void Reward(int index,int coin)
        {
            DataClassHandler<GameData>.data.AddCoins(new BigInteger(coin), TSingleton<GlobalVariableControl>.S.DiamondID);
            TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_AcquireToken("Diamond", coin.ToString(), "Achievement");
            // The collect effect starts from the claimed row's transform.
            TMonoSingleton<EffectControl>.S.PlayMoneyCollectEffect(m_achievementItems[index].transform, 
                15, TSingleton<GlobalVariableControl>.S.DiamondID, 1.5f);
            // Looks up the current hotel by id and records the claim through SetAchieveData. It
            // then refreshes that entry and redraws all rows.
            AchieveMentData data = DataClassHandler<GameData>.data.GetHotelDataByID(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID).GetAchieveMentData();
            DataClassHandler<GameData>.data.GetHotelDataByID(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID).SetAchieveData(index);
            data.UpdateAchieveData(index,0);
            UpdateAchieveMentItem();

           
        }
    }
}
