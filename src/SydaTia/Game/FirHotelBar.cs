/*
 * Moves a Scrollbar between fixed stop positions to carry a person object from a start stop to a
 * target stop. WaitBar loads the stops for the current star level. SetBarOpen removes any other
 * persons and calls SetBegin to aim at the start stop. Update steps the value toward the aimed
 * stop and, on arrival, starts SetBarClose, which shows the person on the first arrival, removes
 * it on the second, and after a wait either aims at the target or ends the ride.
 */
namespace SydaTia.Game
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine.UI;

    public class FirHotelBar : MonoBehaviour
    {
        public Hotel hotelLevel;
        [HideInInspector]
        public Scrollbar m_scrollbar;
        /// <summary>
        /// Real seconds between bar steps. It is 0.01 while moving and is set to 1 on arrival, so a
        /// second arrival is not handled before SetBarClose's 0.5 s wait ends.
        /// </summary>
        float m_currentTime = 0.01f;
        float m_LastTime;
        bool m_check;
        /// <summary>
        /// Bar value for each stop index. m_barValue indexes this array, so ids passed to WaitBar
        /// must lie in 0..m_max-1.
        /// </summary>
        float[] m_eachvalue;
        int m_max;
        int m_barValue;
        int m_curId;
        int m_tarId;
        /// <summary>
        /// Counts arrivals in the current ride: 1 at the start stop, 2 at the target. WaitBar
        /// resets it to 0.
        /// </summary>
        int m_index;
        bool m_hotelBarUsing = false;
        bool m_getEnd = false;

        System.Action m_actBegin;
        System.Action m_actEnd;
        System.Action m_actCur;
        List<GameObject> m_gameObjects = new List<GameObject>();
        GameObject m_personObj;

        void Start()
        {
            // Runs only when no Scrollbar was assigned. The stops it loads come from FireHotel's
            // current view, which must already exist.
            if (m_scrollbar == null)
            {
                m_scrollbar = GetComponent<Scrollbar>();
                m_scrollbar.value = 0;
                SetBarValue();
                m_gameObjects.Clear();
            }
        }

        void SetBarValue()
        {
            // The star level comes from the view FireHotel built last, so this must run after
            // FireHotel.onStarLevel. For example, Level2 gives five stops 0.25 apart, so id 3 maps
            // to 0.75.
            hotelLevel = (Hotel)Qarth.TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_starLevel;
            switch (hotelLevel)
            {
                case Hotel.Level0:
                    m_max = 3;
                    m_eachvalue = new float[] { 0, 0.5f, 1 };
                    break;
                case Hotel.Level1:
                    m_max = 4;
                    m_eachvalue = new float[] { 0, 0.33f, 0.66f, 1 };
                    break;
                case Hotel.Level2:
                    m_max = 5;
                    m_eachvalue = new float[] { 0, 0.25f, 0.5f, 0.75f, 1 };
                    break;
                case Hotel.Level3:
                    m_max = 6;
                    m_eachvalue = new float[] { 0, 0.2f, 0.4f, 0.6f, 0.8f, 1 };
                    break;
                case Hotel.Level4:
                    m_max = 7;
                    m_eachvalue = new float[] { 0, 0.166f, 0.332f, 0.498f, 0.664f, 0.83f, 1 };
                    break;
                case Hotel.Level5:
                    m_max = 7;
                    m_eachvalue = new float[] { 0, 0.166f, 0.332f, 0.498f, 0.664f, 0.83f, 1 };
                    break;
            }
        }

        void Update()
        {
            // Timing uses real time, so Time.timeScale 0 does not halt the movement. Each frame
            // makes at most one 0.005 step.
            if (m_hotelBarUsing && Time.realtimeSinceStartup - m_LastTime > m_currentTime)
            {
                UpdateTime();
                // A stop counts as reached within ±0.01. For example, going from 0 to 0.5 takes
                // about 98 steps, ending near 0.49.
                if (m_scrollbar.value > m_eachvalue[m_barValue] + 0.01f)
                {
                    m_scrollbar.value -= 0.005f;
                }
                else if (m_scrollbar.value < m_eachvalue[m_barValue] - 0.01f)
                {
                    m_scrollbar.value += 0.005f;
                }
                else
                {
                    m_check = false;
                    m_currentTime = 1;
                    StartCoroutine(SetBarClose(0.5f));
                }
            }
        }

        /// <summary>
        /// Picks a random stop index once, until Update clears m_check; after that, and for Level5,
        /// it returns 0. For Level0, rounding a value in -0.4..2.4 gives 0, 1 or 2, each about a
        /// third of the time.
        /// </summary>
        int Check()
        {
            if (!m_check)
            {
                switch (hotelLevel)
                {
                    case Hotel.Level0:
                        m_check = true;
                        return Mathf.RoundToInt(Random.Range(-0.4f, 2.4f));
                    case Hotel.Level1:
                        m_check = true;
                        return Mathf.RoundToInt(Random.Range(-0.4f, 3.4f));
                    case Hotel.Level2:
                        m_check = true;
                        return Mathf.RoundToInt(Random.Range(-0.4f, 4.4f));
                    case Hotel.Level3:
                        m_check = true;
                        return Mathf.RoundToInt(Random.Range(-0.4f, 5.4f));
                    case Hotel.Level4:
                        m_check = true;
                        return Mathf.RoundToInt(Random.Range(-0.4f, 6.4f));
                }
            }
            return 0;
        }

        public void WaitBar(int curId, int targetId, GameObject personObj)
        {
            m_index = 0;
            m_personObj = personObj;
            SetBarValue();
            SetBarOpen(curId, targetId);
        }

        public void SetBarOpen(int curId, int targetId)
        {
            // If the ids are equal, nothing starts and the bar stays idle.
            if (curId != targetId)
            {
                m_curId = curId;
                m_tarId = targetId;
                SetBegin(m_curId);
                // The search includes inactive children. Every person except m_personObj gets its
                // handler called with false and is destroyed.
                PersionControler[] persions = GetComponentsInChildren<PersionControler>(true);
                if (persions.Length > 1)
                {
                    for (int i = 0; i < persions.Length; i++)
                    {
                        if (!persions[i].gameObject.Equals(m_personObj))
                        {
                            persions[i].gameObject.SetActive(false);
                            persions[i].m_creatOrDesHandler(false);
                            GameObject.Destroy(persions[i].gameObject);
                        }
                    }
                }
            }
        }

        public void SetBegin(int targetId)
        {
            m_index++;
            m_hotelBarUsing = true;
            UpdateTime();
            m_barValue = targetId;
            m_currentTime = 0.01f;
        }

        public IEnumerator SetBarClose(float time)
        {
            UpdateTime();
            if (m_index == 1)
            {
                m_personObj.SetActive(true);
            }
            else if (m_index == 2 && m_personObj != null)
            {
                m_personObj.SetActive(false);
                PersionControler person = m_personObj.GetComponent<PersionControler>();
                person.m_creatOrDesHandler(false);
                GameObject.Destroy(person.gameObject);
                m_personObj = null;
            }
            // WaitForSeconds uses scaled time, so this wait stalls while Time.timeScale is 0.
            yield return new WaitForSeconds(time);
            // After the start stop, the bar heads for the target; after the target, GetBarUsing
            // turns false.
            if (m_barValue != m_tarId)
            {
                SetBegin(m_tarId);
            }
            else
            {
                m_hotelBarUsing = false;
            }
        }

        void UpdateTime()
        {
            m_LastTime = Time.realtimeSinceStartup;
        }

        public bool GetBarUsing()
        {
            return m_hotelBarUsing;
        }

        void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                // Scaled time is frozen only when a rider exists. Resuming always restores it and,
                // with a rider, restarts the ride from m_curId.
                if (m_personObj != null)
                {
                    m_personObj.SetActive(false);
                    Time.timeScale = 0;
                }
            }
            else
            {
                if (m_personObj != null)
                {
                    m_personObj.SetActive(true);
                    // The ride starts again, so a wait left from before the pause ends here.
                    StopAllCoroutines();
                    WaitBar(m_curId, m_tarId, m_personObj);
                }
                Time.timeScale = 1;
            }
        }
    }
}
