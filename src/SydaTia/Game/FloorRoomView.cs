/*
 * Every 15 to 29 seconds of real time, picks a random open room on this floor that has a person in
 * it and shows one random chat line there. The candidate lines come from the talk table, filtered
 * by a type id derived from the current hotel. The chosen text is localized through the language
 * table before it is handed to that room's chat view.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;


namespace SydaTia.Game
{
    public class FloorRoomView : MonoBehaviour
    {
        /// <summary>
        /// Real-time stamp of the last chat trigger; using Time.realtimeSinceStartup keeps the
        /// interval independent of time scale.
        /// </summary>
        float m_lastTime;
        /// <summary>
        /// Seconds to wait before the next chat: an integer from 15 to 29, since the int overload
        /// of Random.Range excludes its upper bound.
        /// </summary>
        float m_currentTime;
        /// <summary>
        /// Gate for the timer check in FixedUpdate; only OpenLoopCheck sets it.
        /// </summary>
        bool m_check;

        void Start()
        {
            OpenLoopCheck();
        }


        private void OpenLoopCheck()
        {
            m_check = true;
            m_lastTime = Time.realtimeSinceStartup;
            m_currentTime = Random.Range(15, 30);
        }
        public void FixedUpdate()
        {
            if (m_check == true && Time.realtimeSinceStartup - m_lastTime > m_currentTime)
            {
                m_lastTime = Time.realtimeSinceStartup;
                m_currentTime = Random.Range(15, 30);
                FirBackView[] p_firBackView = GetComponentsInChildren<FirBackView>();
                List<FirBackView> p_list = new List<FirBackView>();
                for (int p_index = 0; p_index < p_firBackView.Length; p_index++)
                {
                    if (p_firBackView[p_index].m_businessState.Equals(BusinessState.Open))
                    {
                        PersionControler p_persion = p_firBackView[p_index].GetComponentInChildren<PersionControler>();
                        if (p_persion != null)
                            p_list.Add(p_firBackView[p_index]);
                    }
                }
                if (p_list.Count > 0)
                {
                    // 拿到第几个房间
                    int p_roomIndex = Mathf.RoundToInt(Random.Range(-0.4f, (p_list.Count - 0.6f)));
                    // The talk type id is 10 plus the hotel id times 1000, so hotel 2 reads type
                    // 2010.
                    List<TDTalk> p_talks = GetTypeGroup(10 + TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID * 1000);
                    // 说话组随机
                    int p_talkIndex = Mathf.RoundToInt(Random.Range(-0.4f, (p_talks.Count - 0.6f)));
                    // Passing true lets GetComponentInChildren also find a chat view that is
                    // inactive.
                    p_list[p_roomIndex].GetComponentInChildren<ChatView>(true).SetChatViewData(TDLanguageTable.Get(p_talks[p_talkIndex].talkContent));
                }
            }
        }

        /// <summary>
        /// Scans the whole talk table on every call and returns an empty list when no row has the
        /// given type.
        /// </summary>
        public List<TDTalk> GetTypeGroup(int typeId)
        {
            List<TDTalk> p_talkList = new List<TDTalk>();

            foreach (TDTalk p_talk in TDTalkTable.dataList)
            {
                if (p_talk.type.Equals(typeId))
                    p_talkList.Add(p_talk);
            }
            return p_talkList;
        }


    }
}
