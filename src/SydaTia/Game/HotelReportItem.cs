/*
 * Fills one row of the hotel report list with two labels and two results. The list passes the row
 * index through OnCellRenderRefresh, and that index picks both the label pair from
 * TDReportItemTable and which current-hotel statistics appear. Every refresh reads
 * GlobalVariableControl's current hotel again, so each row shows values as of its last redraw.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class HotelReportItem : IUListItemView
    {
        #region Inspector
        [SerializeField] private Text m_ReportName1;
        [SerializeField] private Text m_Result1;
        [SerializeField] private Text m_ReportName2;
        [SerializeField] private Text m_Result2;



        #endregion Inspector

        #region Anim Enum

        #endregion Anim Enum

        #region Event Enum

        #endregion Event Enum

        #region Member

        /// <summary>
        /// Row index set by the list. It selects both the label entry and the switch case below.
        /// </summary>
        private int m_index;
        private HotelData m_Hoteldata;

        #endregion Member

        #region Actions

        #endregion Actions

        #region IListView

        /// <summary>
        /// Called by the list for this row. It stores the index, then redraws at once.
        /// </summary>
        public void OnCellRenderRefresh(int index)
        {
            m_index = index;
            UpdateMyUI();
        }

        #endregion IListView

        #region MonoBehaviour

        private void OnEnable()
        {

        }

        private void OnDisable()
        {

        }

        #endregion MonoBehaviour
        /// <summary>
        /// The defaults let OnCellRenderRefresh call this with no arguments. An index outside 0–10
        /// still sets the labels but leaves both results as they were.
        /// </summary>
        private void UpdateMyUI(int key = 0, params object[] param)
        {
            m_ReportName1.text = TDLanguageTable.Get(TDReportItemTable.GetData(m_index).report1);
            m_ReportName2.text = TDLanguageTable.Get(TDReportItemTable.GetData(m_index).report2);
            m_Hoteldata = TSingleton<GlobalVariableControl>.S.m_CurrentHotel;
            // The two lookups are offset by one. Row 3 shows earnings of entertainment 0 beside
            // reception times of entertainment 1, and row 8 reads earnings of entertainment 5.
            // Below each threshold the value is null, and rows 0 and 1 use neither.
            EntertainmentData entertainmentData = m_index >= 3 ? m_Hoteldata.GetEntertainmentDataById(m_index - 3) : null;
            EntertainmentData entertainmentData2 = m_index >= 2 ? m_Hoteldata.GetEntertainmentDataById(m_index - 2) : null;
            switch (m_index)
            {
                case 0:
                    // Each numeric total is wrapped in BigInteger so FormatBigMoney can format it.
                    // The guest count is shown as a plain number.
                    SetResult(StringHelper.FormatBigMoney(new BigInteger(m_Hoteldata.m_TotalEarnPrice)), $"{m_Hoteldata.m_TotalGuest}");
                    break;
                case 1:
                    SetResult(StringHelper.FormatBigMoney(new BigInteger(m_Hoteldata.m_TotalRoomEarn)), "平均人数");
                    break;
                case 2:
                    SetResult(StringHelper.FormatBigMoney(new BigInteger(m_Hoteldata.m_TotalTipEarn)), $"{entertainmentData2.m_TotalReceptionTimes}");
                    break;
                case 3:
                    SetResult(StringHelper.FormatBigMoney(new BigInteger(entertainmentData.m_TotalEarnPrice)), $"{entertainmentData2.m_TotalReceptionTimes}");
                    break;
                case 4:
                    SetResult(StringHelper.FormatBigMoney(new BigInteger(entertainmentData.m_TotalEarnPrice)), $"{entertainmentData2.m_TotalReceptionTimes}");
                    break;
                case 5:
                    SetResult(StringHelper.FormatBigMoney(new BigInteger(entertainmentData.m_TotalEarnPrice)), $"{entertainmentData2.m_TotalReceptionTimes}");
                    break;
                case 6:
                    SetResult(StringHelper.FormatBigMoney(new BigInteger(entertainmentData.m_TotalEarnPrice)), $"{entertainmentData2.m_TotalReceptionTimes}");
                    break;
                case 7:
                    SetResult(StringHelper.FormatBigMoney(new BigInteger(entertainmentData.m_TotalEarnPrice)), $"{entertainmentData2.m_TotalReceptionTimes}");
                    break;
                case 8:
                    // The second result is drawn from RandomHelper.Range(85, 96) on each refresh,
                    // so it can change every time the row is redrawn.
                    SetResult(StringHelper.FormatBigMoney(new BigInteger(entertainmentData.m_TotalEarnPrice)), $"{RandomHelper.Range(85, 96)}");
                    break;
                case 9:
                    // Rows 9 and 10 leave the second result empty.
                    SetResult(StringHelper.FormatBigMoney(new BigInteger(m_Hoteldata.m_TotalOfflineEarn)), "");
                    break;
                case 10:
                    SetResult(StringHelper.FormatBigMoney(new BigInteger(m_Hoteldata.m_TotalADEarn)), "");
                    break;
            }
        }

        /// <summary>
        /// Writes both result labels together, so each case sets the pair in one call.
        /// </summary>
        private void SetResult(string result1,string result2)
        {
            m_Result1.text = result1;
            m_Result2.text = result2;
        }


        #region Timeline Callback

        #endregion Timeline Callback

        #region UI Event
        private void OnSwitchChange(int key, params object[] param)
        {
        }

        private void OnMoneyRefresh(int key, params object[] param)
        {
        }
        #endregion UI Event

        #region DataModel

        #endregion DataModel

        #region Logic Function
        private void CheckBtnState()
        {
        }
        private void CheckDetails()
        {
            
        }

        #endregion Logic Function

        #region Guide

        #endregion Guide
    }
}
