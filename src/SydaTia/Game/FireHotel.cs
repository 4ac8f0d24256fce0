/*
 * FireModel holds hotel ids, queued room upgrades and the views built per hotel. The FireHotel
 * singleton builds and swaps hotel views, reacts to star and room-upgrade events, and runs
 * periodic work. StartGame loads ids and the first hotel's star count, then ChooseHotel builds
 * that hotel. Room-upgrade events only enqueue entries; FixedUpdate starts them on the view one at
 * a time and waits for SetUpGradeRoomCallBack between them. The same loop forces a garbage
 * collection about every 10 seconds and spawns a cloud every 8 to 15 seconds.
 */
namespace SydaTia.Game
{
    using UnityEngine;
    using System.Collections.Generic;
    using UnityEngine.UI;
    using Qarth;
    using UnityEngine.EventSystems;

    public class UpgradeRoom
    {
        public int m_id;
        public int m_classId;

        public UpgradeRoom(int id, int classId)
        {
            m_id = id;
            m_classId = classId;
        }
    }

    public class FireModel
    {
        public int m_hotelStar;

        public int m_hotelId;

        public List<int> m_hotels;

        /// <summary>
        /// Entries are never removed here; FireHotel.m_index marks the last one started.
        /// </summary>
        public List<UpgradeRoom> m_upgradeRooms;

        /// <summary>
        /// Stores the last view built for each id. After a switch, an old id may still point at a
        /// destroyed view.
        /// </summary>
        public Dictionary<int, FirHotelView> m_firHotelDatas;

        public FireModel()
        {
            m_hotels = new List<int>();
            m_upgradeRooms = new List<UpgradeRoom>();
            m_firHotelDatas = new Dictionary<int, FirHotelView>();
        }

        /// <summary>
        /// Appends every configured id without a duplicate check. The first record sets the current
        /// id and star count, and an empty list throws at m_hotels[0].
        /// </summary>
        public void LoadData()
        {
            var allHotelData = DataClassHandler<GameData>.data.m_AllHotelData.AllHotelDataList;
            for (int i = 0; i < allHotelData.Count; i++)
            {
                m_hotels.Add(allHotelData[i].m_ID);
            }
            m_hotelId = m_hotels[0];
            m_hotelStar = allHotelData[0].m_HotelStar;
        }

        /// <summary>
        /// Unlike LoadData, it adds only ids not yet present and leaves the current id and star
        /// count unchanged.
        /// </summary>
        public void SetData()
        {
            var allHotelData = DataClassHandler<GameData>.data.m_AllHotelData.AllHotelDataList;
            for (int i = 0; i < allHotelData.Count; i++)
            {
                if (!m_hotels.Contains(allHotelData[i].m_ID))
                {
                    m_hotels.Add(allHotelData[i].m_ID);
                }
            }
        }

        public FirHotelView GetHotel(int hotelId)
        {
            FirHotelView firHotelData = null;
            // Unity's == treats a destroyed view as null, so a replaced hotel yields null. The id
            // is still added to m_hotels below.
            if (m_firHotelDatas.ContainsKey(hotelId) && m_firHotelDatas[hotelId] != null)
            {
                firHotelData = m_firHotelDatas[hotelId];
            }
            if (!m_hotels.Contains(hotelId))
            {
                m_hotels.Add(hotelId);
            }
            return firHotelData;
        }

        public void SetUpgradeRoomData(int id, int classId)
        {
            m_upgradeRooms.Add(new UpgradeRoom(id, classId));
        }
    }

    public class FireHotel : TMonoSingleton<FireHotel>
    {
        [HideInInspector]
        public FirHotelView m_hotelView;
        public Transform m_parent;
        public Button m_button;
        Vector3 m_offset;
        FireModel m_model;
        int m_countIndex;
        int m_count = 1;
        float m_lastTime;
        /// <summary>
        /// m_lastTime starts at 0, so the first forced collection comes 10 real seconds after
        /// startup.
        /// </summary>
        float m_currentTime = 10;
        float m_cloudLastTime;
        float m_cloudCurrentTime = 10;
        bool m_roomUpGrading = false;
        /// <summary>
        /// Index of the last upgrade started. -1 means none, so the first queued entry is index 0.
        /// </summary>
        int m_index = -1;
        int m_curHotelId;

        void Awake()
        {
            m_model = new FireModel();
        }

        private void OnEnable()
        {
            // Handlers exist only while enabled, so events raised while disabled are not queued.
            Qarth.EventSystem.S.Register(EventID.OnHotelStarAdd, OnStarRateUpdate);
            Qarth.EventSystem.S.Register(EventID.OnHotelRoomUp, OnHotelRoomUp);
        }

        private void OnDisable()
        {
            Qarth.EventSystem.S.UnRegister(EventID.OnHotelStarAdd, OnStarRateUpdate);
            Qarth.EventSystem.S.UnRegister(EventID.OnHotelRoomUp, OnHotelRoomUp);
        }

        void OnStarRateUpdate(int key, params object[] param)
        {
            // At 5 stars or more no effect is shown. Below that, an UpGradeEffect object is placed
            // under m_parent at x -395.
            if (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar >= 5)
            {
                return;
            }
            var go = UnityExtensions.LoadRes("UpGradeEffect");
            go.transform.SetParent(TMonoSingleton<FireHotel>.S.m_parent);
            go.transform.localPosition = new Vector3(-395, 0, 0);
            go.transform.localScale = Vector3.one;
        }

        private void OnHotelRoomUp(int key, params object[] param)
        {
            // Expects param[0] as the room id and param[1] as the class id, both boxed ints;
            // anything else makes the casts throw.
            m_model.SetUpgradeRoomData((int)param[0], (int)param[1]);
        }

        public void StartUpGradeRoom(UpgradeRoom upgradeRoom)
        {
             // The coroutine runs on this singleton, so it ends if FireHotel's GameObject is
             // deactivated or destroyed.
             StartCoroutine(m_hotelView.UpDateRoomInfo(upgradeRoom.m_id, upgradeRoom.m_classId));
        }

        public void SetUpGradeRoomCallBack()
        {
            Debug.Log("SetUpGradeRoomCallBack: " + m_roomUpGrading.ToString());
            // Clearing the flag lets FixedUpdate start the next queued upgrade.
            m_roomUpGrading = false;
        }

        public void StartGame()
        {
            // Times the first cloud from game start rather than from app start.
            m_cloudLastTime = Time.realtimeSinceStartup;
            m_model.LoadData();
            ChooseHotel(m_model.m_hotelId);
        }

        public void ChooseHotel(int hotelId)
        {
            // Remembered so ReturnHotel can rebuild the same hotel.
            m_curHotelId = hotelId;
            SetHotel(hotelId);
        }

        public void ReturnHotel()
        {
            SetHotel(m_curHotelId);
        }

        public void SetHotel( int hotelId)
        {
            if (m_hotelView != null)
            {
                m_hotelView.ResetAsset();
                // Deactivating hides the old view at once, since Destroy takes effect only at the
                // end of the frame.
                m_hotelView.gameObject.SetActive(false);
                GameObject.Destroy(m_hotelView.gameObject);
                m_hotelView = null;
            }
            // The new view always gets the star count LoadData read, whatever hotel id is given.
            onStarLevel(hotelId, m_model.m_hotelStar);
        }

        public void onStarLevel(int hotelId, int starLevel)
        {
            GameObject hotelObject = UnityExtensions.LoadRes("FirHotel");
            hotelObject.transform.SetParent(this.m_parent);
            hotelObject.transform.localPosition = new Vector3(-26, 0, 0);
            hotelObject.transform.localScale = Vector3.one;
            m_hotelView = hotelObject.GetComponent<FirHotelView>();
            // Overwrites any earlier view for this id, so the map keeps only the newest.
            if (m_model.m_firHotelDatas.ContainsKey(hotelId))
            {
                m_model.m_firHotelDatas[hotelId] = m_hotelView;
            }
            else
            {
                m_model.m_firHotelDatas.Add(hotelId, m_hotelView);
            }
            TSingleton<GlobalVariableControl>.S.ChangeHotel(hotelId);
            m_hotelView.StartApp();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            eventData.pointerEnter = null;
        }

        public void FixedUpdate()
        {
            // Only one upgrade runs at a time. With two queued, m_index goes from -1 to 0, and
            // entry 1 starts only after SetUpGradeRoomCallBack.
            if (!m_roomUpGrading && m_model.m_upgradeRooms.Count > m_index + 1)
            {
                m_index++;
                m_roomUpGrading = true;
                Debug.Log("OnHotelRoomUp m_index:" + m_index + "m_id:" + m_model.m_upgradeRooms[m_index].m_id + "m_classId:" + m_model.m_upgradeRooms[m_index].m_classId);
                StartUpGradeRoom(m_model.m_upgradeRooms[m_index]);
            }
            if (Time.realtimeSinceStartup - m_lastTime > m_currentTime)
            {
                m_lastTime = Time.realtimeSinceStartup;
                System.GC.Collect();
            }
            if (Time.realtimeSinceStartup - m_cloudLastTime > m_cloudCurrentTime)
            {
                m_cloudLastTime = Time.realtimeSinceStartup;
                m_cloudCurrentTime = Random.Range(8f, 15f);
                // Rounding -0.4..1.4 always gives 0 or 1, each about half the time, so go is
                // always set below.
                int type = Mathf.RoundToInt(Random.Range(-0.4f, 1.4f));
                GameObject go = null;
                switch (type)
                {
                    case 0:
                        go = UnityExtensions.LoadRes("Fir_Cloud");
                        break;
                    case 1:
                        go = UnityExtensions.LoadRes("Sec_Cloud");
                        break;
                }
                // Clouds are parented under m_parent's first child.
                go.transform.SetParent(m_parent.GetChild(0).transform);
                go.transform.localScale = Vector3.one;
            }
        }
    }
}
