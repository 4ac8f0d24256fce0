/*
 * Keeps the runtime state of the current hotel: which entertainment slots and guest rooms are
 * unlocked, the views and scene objects registered for each section, and the guests with their
 * timers. LoadData must run first. It reads the unlock flags and money state from GameData for the
 * hotel in GlobalVariableControl, and it stamps the timers that UpDateFrame compares against
 * Time.realtimeSinceStartup. Unlocked slots are held as {row, column} pairs: entertainment slots
 * as {i, 0} and rooms as {id / 4, id % 4}, so a room's flat id is row * 4 + column everywhere.
 * UpDateFrame then fills empty rooms, drives each PersonInfo, starts room clearing and picks rooms
 * whose guests leave, while views register themselves so Refresh, GetFirBackView and
 * UpdateMoneyInfo can reach them.
 */
using Qarth;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    //酒店管理的类
    public class FirHotelModel
    {
        //酒店资源
        //酒店建筑的前面效果物体
        public List<GameObject> m_FirHotelBefos;
        //酒店建筑的中间物体
        public List<GameObject> m_FirHotelMidds;
        //酒店建筑的最后效果物体
        public List<GameObject> m_FirHotelBehis;

        //当前解锁的娱乐的id以及拥有的物体位置
        public Dictionary<HotelTypeInfo, List<int[]>> m_unLockRoomIds = new Dictionary<HotelTypeInfo, List<int[]>>();

        //酒店所拥有的所有物体的位置
        public Dictionary<HotelTypeInfo, List<FirBackView>> m_allRoom;
        //判断是否有钱币物体
        public Dictionary<int, bool> m_isMoneyCusting = new Dictionary<int, bool>();
        //让人物统一走到的道路
        public int m_UnLockBefoRoom;
        //酒店所拥有的人物信息
        public List<PersonInfo> personInfos = new List<PersonInfo>();
        //固定监听间隔时间
        private float m_currentTime = 2;
        //监听时间
        private float m_LastTime = 0;
        //固定监听时间
        private float m_currentPersonTime = 120;
        //监听时间
        private float m_LastPersonTime = 0;
        //固定监听人物离开时间
        private float m_currentPersonLeaveTime = 120;
        //监听人物离开时间
        private float m_LastPersonLeaveTime = 0;
        //酒店
        Hotel m_hotel = Hotel.Level0;
        //临时处理方式
        public List<System.Action<ArrayList>> m_args = new List<System.Action<ArrayList>>();
        //酒店星级
        public int m_starLevel;
        //拥有的人数随机
        private List<PersonInfo> m_randomPersonInfos = new List<PersonInfo>();
        //模拟删除逻辑
        private PersonClearRoom m_personClearRoom = null;

        /// <summary>
        /// Builds empty collections. m_allRoom gets its only initial value here, and the single
        /// PersonClearRoom created here is later driven by UpDateFrame through FrameUpdate and
        /// StartClear.
        /// </summary>
        public FirHotelModel()
        {
            m_FirHotelBefos = new List<GameObject>();
            m_FirHotelMidds = new List<GameObject>();
            m_FirHotelBehis = new List<GameObject>();
            m_isMoneyCusting = new Dictionary<int, bool>();
            m_unLockRoomIds = new Dictionary<HotelTypeInfo, List<int[]>>();
            m_hotel = Hotel.Level0;
            m_args = new List<System.Action<ArrayList>>();
            m_allRoom = new Dictionary<HotelTypeInfo, List<FirBackView>>();
            m_randomPersonInfos = new List<PersonInfo>();
            m_personClearRoom = new PersonClearRoom();
        }
        /// <summary>
        /// 获取酒店数据
        /// </summary>
        public void LoadData()
        {
            // Both timers start from now, so the first guest fill comes about 2 seconds and the
            // first clearing pass about 120 seconds after loading. m_LastPersonLeaveTime is not
            // stamped here and keeps its value, which starts at 0.
            this.m_LastTime = Time.realtimeSinceStartup;
            this.m_LastPersonTime = Time.realtimeSinceStartup;
            this.m_starLevel = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar;
            // A five-star hotel counts as four for slot counts. The loops below read star + 3
            // entertainment slots and four rooms per slot: at star 3 that is ids 0..5 and rooms
            // 0..23, and at star 4 or 5 it is ids 0..6 and rooms 0..27.
            int star = this.m_starLevel == 5 ? 4 : this.m_starLevel;
            //获取酒店中所有解锁的娱乐信息
            for (int i = 0; i < star + 3; i++)
            {
                EntertainmentData data = DataClassHandler<GameData>.data.GetEntertainmentDataById(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID, i);
                // Slot 0 is forced unlocked and open on every load, so the Befo list holds {0, 0}
                // after loading.
                if (i == 0)
                {
                    data.m_IsUnlock = true;
                    data.m_BusinessState = BusinessState.Open;
                }
                if (data.m_IsUnlock)
                {
                    if (!m_unLockRoomIds.ContainsKey(HotelTypeInfo.Befo))
                    {
                        m_unLockRoomIds.Add(HotelTypeInfo.Befo, new List<int[]> { new int[] { i, 0 } });
                    }
                    else
                    {
                        // The Exists check keeps pairs unique when LoadData runs again on a map
                        // that still holds earlier pairs.
                        if (!m_unLockRoomIds[HotelTypeInfo.Befo].Exists(x => x[0] == i && x[1] == 0))
                        {
                            m_unLockRoomIds[HotelTypeInfo.Befo].Add(new int[] { i, 0 });
                        }
                    }
                }
            }
            for (int i = 0; i < (star + 3) * 4; i++)
            {
                RoomBaseData roomBaseData = DataClassHandler<GameData>.data.GetRoomBaseDataById(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID, i);
                if (roomBaseData.m_IsUnlock)
                {
                    if (!m_unLockRoomIds.ContainsKey(HotelTypeInfo.Behi))
                    {
                        // Room i is split into row and column: i = 9 gives {2, 1}, and 2 * 4 + 1
                        // maps back to 9 wherever the room is looked up.
                        m_unLockRoomIds.Add(HotelTypeInfo.Behi, new List<int[]> { new int[] { i / 4, i % 4 } });
                    }
                    else
                    {
                        if (!m_unLockRoomIds[HotelTypeInfo.Behi].Exists(x => x[0] == i / 4 && x[1] == i % 4))
                        {
                            m_unLockRoomIds[HotelTypeInfo.Behi].Add(new int[] { i / 4, i % 4 });
                        }
                    }
                }

                // Unlike the unlock lists, this uses Add for every room read, locked or not, so no
                // room m_ID may already be a key in m_isMoneyCusting when LoadData runs.
                // UpdateMoneyInfo later changes entries in place.
                m_isMoneyCusting.Add(roomBaseData.m_ID, roomBaseData.IsMoneyCusting());
            }
            // personInfos is replaced by the hotel's stored guest list. Later code in this class
            // re-reads that list after guests are added or removed.
            this.personInfos = DataClassHandler<GameData>.data.GetHotelDataByID(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID).GetList_AllPersonData();

        }

        /// <summary>
        /// 初始化人物信息
        /// </summary>
        public void InitPersonInfo()
        {
            // Splits guests by the step at m_runIndex in their range info. Guests whose current
            // step is Sleep are updated at once with UpDatePersonType(false), and the others are
            // appended to m_randomPersonInfos for InitRandomRangeInfo. That queue is appended to,
            // not reset.
            if (personInfos.Count > 0)
            {
                for (int i = 0; i < personInfos.Count; i++)
                {
                    if (personInfos[i].m_rangeInfo.m_persons[personInfos[i].m_runIndex].Equals(PersonType.Sleep))
                    {
                        personInfos[i].UpDatePersonType(false);
                    }
                    else
                    {
                        m_randomPersonInfos.Add(personInfos[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 需要加载人物数量
        /// </summary>
        public void InitRandomRangeInfo(System.Action callBack)
        {
            // callBack runs only when the queue is already empty. Otherwise each examined guest
            // whose PersonType is new in this pass is updated and removed, and the rest stay
            // queued for a later call.
            if (m_randomPersonInfos.Count > 0)
            {
                // Only the keys matter. The values stay 0, so this works as a set of the types
                // already handled in this pass.
                Dictionary<PersonType, int> loadedTypes = new Dictionary<PersonType, int>();
                loadedTypes.Clear();
                for (int i = 0; i < m_randomPersonInfos.Count; i++)
                {
                    PersonType type = m_randomPersonInfos[i].m_rangeInfo.m_persons[m_randomPersonInfos[i].m_runIndex];
                    if (!loadedTypes.ContainsKey(type))
                    {
                        loadedTypes.Add(m_randomPersonInfos[i].m_rangeInfo.m_persons[m_randomPersonInfos[i].m_runIndex], 0);
                        m_randomPersonInfos[i].UpDatePersonType(false);
                        m_randomPersonInfos.Remove(m_randomPersonInfos[i]);
                    }
                }
            }
            else
            {
                callBack.Invoke();
            }
        }

        /// <summary>
        /// 每帧更新方法
        /// </summary>
        public void UpDateFrame()
        {
            //让没有客户的房间有客户
            if (Time.realtimeSinceStartup - this.m_LastTime >= this.m_currentTime)
            {
                // The stamp is taken before the Behi check, so with no guest room unlocked the
                // next try is again 2 seconds away. The return below also ends the whole frame's
                // update, which skips guest updates, clearing and departures on that tick.
                this.m_LastTime = Time.realtimeSinceStartup;
                if (!this.m_unLockRoomIds.ContainsKey(HotelTypeInfo.Behi))
                {
                    return;
                }
                // Rooms are tried in unlock order, and the break below fills at most one empty
                // room per 2-second tick, so three empty rooms take about 6 seconds to fill.
                for (int i = 0; i < m_unLockRoomIds[HotelTypeInfo.Behi].Count; i++)
                {
                    //获取房间信息
                    RoomBaseData roomBaseData = DataClassHandler<GameData>.data.GetRoomBaseDataById(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID,
                            m_unLockRoomIds[HotelTypeInfo.Behi][i][0] * 4 + m_unLockRoomIds[HotelTypeInfo.Behi][i][1]);
                    //获取客房单间的容纳量
                    int rate = TDRateTable.GetRateById(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + 1, this.m_starLevel).singleRoomCapacity;
                    //判断房间是否有客户
                    if (!roomBaseData.m_IsHaveCustomer)
                    {
                        // Guests per room come from TDRateTable by hotel id + 1 and the hotel's
                        // m_HotelStar as read now, not the m_starLevel that LoadData cached.
                        int count = TDRateTable.GetRateById(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + 1, TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar).singleRoomCapacity;
                        //如果引导没有完成则只添加一个人
                        if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish(3) && AppConfig.S.isGuideActive)
                        {
                            // While guide 3 is unfinished and guides are active, a room gets a
                            // single guest.
                            count = 1;
                        }
                        // The same count goes to the hotel's guest total, the room, achievement 0
                        // and the PersonInfo unlock for this room's pair. personInfos is then
                        // re-read so the new guests get UpDateFrame calls below.
                        TSingleton<GlobalVariableControl>.S.m_CurrentHotel.AddGuest(count);
                        roomBaseData.AddPerson(count);
                        TSingleton<GlobalVariableControl>.S.m_CurrentHotel.UpdateAchieveMentData(0, count);
                        TSingleton<GlobalVariableControl>.S.m_CurrentHotel.UnLockPersonInfo(m_unLockRoomIds[HotelTypeInfo.Behi][i], count);
                        personInfos = DataClassHandler<GameData>.data.GetHotelDataByID(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID).GetList_AllPersonData();
                        break; //一次只遍历一个房间
                    }
                }
            }
            // Runs every frame after any fill, and each guest advances its own state.
            if (personInfos != null && personInfos.Count > 0)
            {
                foreach (var item in personInfos)
                {
                    item.UpDateFrame();
                }
            }
            // PersonClearRoom is ticked every frame. StartClear receives the Behi pair list every
            // m_currentPersonTime (120) seconds, and only once some guest room is unlocked.
            m_personClearRoom.FrameUpdate();
            if (Time.realtimeSinceStartup - this.m_LastPersonTime >= this.m_currentPersonTime)
            {
                this.m_LastPersonTime = Time.realtimeSinceStartup;
                if (m_unLockRoomIds.ContainsKey(HotelTypeInfo.Behi))
                {
                    m_personClearRoom.StartClear(m_unLockRoomIds[HotelTypeInfo.Behi]);
                }
            }
            //人物离开时间
            if (Time.realtimeSinceStartup - this.m_LastPersonLeaveTime >= this.m_currentPersonLeaveTime)
            {
                this.m_LastPersonLeaveTime = Time.realtimeSinceStartup;
                // After each departure the next one is drawn 60 to 70 seconds ahead from
                // RandomHelper. Only the first wait uses the initial 120.
                m_currentPersonLeaveTime = RandomHelper.Range(60, 70);
                personInfos = DataClassHandler<GameData>.data.GetHotelDataByID(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID).GetList_AllPersonData();
                // Guests are grouped by flat room id, but the dictionary key is the room's
                // position in first-seen order. Guests in rooms 5, 5 and 9 give roomIds [5, 9] and
                // roomPersons {0: two guests, 1: one guest}, so the keys run from 0 to Count - 1.
                List<int> roomIds = new List<int>();
                Dictionary<int, List<PersonInfo>> roomPersons = new Dictionary<int, List<PersonInfo>>();
                for (int i = 0; i < personInfos.Count; i++)
                {
                    int roomId = personInfos[i].m_behiInfo.m_roomId[0] * 4 + personInfos[i].m_behiInfo.m_roomId[1];
                    if (!roomIds.Contains(roomId))
                    {
                        roomIds.Add(roomId);
                    }
                    if (!roomPersons.ContainsKey(roomIds.IndexOf(roomId)))
                    {
                        roomPersons.Add(roomIds.IndexOf(roomId), new List<PersonInfo> { personInfos[i] });
                    }
                    else
                    {
                        roomPersons[roomIds.IndexOf(roomId)].Add(personInfos[i]);
                    }
                }
                //获取得到的具体方位
                int leavingRoomIndex = RandomHelper.Range(0, roomPersons.Count);
                // One group is drawn, and every guest in it gets m_personEnd, so a room's guests
                // leave together. The ContainsKey check leaves everyone in place if the drawn
                // index is not a key, as happens when there are no guests at all.
                if (roomPersons.ContainsKey(leavingRoomIndex))
                {
                    for (int i = 0; i < roomPersons[leavingRoomIndex].Count; i++)
                    {
                        roomPersons[leavingRoomIndex][i].m_personEnd = true;
                    }
                }
            }
        }

        /// <summary>
        /// 更新所有人物的最终走位
        /// </summary>
        public void UpDatePerson()
        {
            // maxLine is the row of the last Befo pair in the list, which is the most recently
            // added one and not necessarily the largest: [{0,0},{2,0},{3,0}] gives 3. With no Befo
            // pairs, every guest gets 0.
            int maxLine = 0;
            if (this.m_unLockRoomIds != null && this.m_unLockRoomIds.Count > 0)
            {
                if (this.m_unLockRoomIds.ContainsKey(HotelTypeInfo.Befo))
                {
                    if (this.m_unLockRoomIds[HotelTypeInfo.Befo].Count > 0)
                    {
                        maxLine = this.m_unLockRoomIds[HotelTypeInfo.Befo][this.m_unLockRoomIds[HotelTypeInfo.Befo].Count - 1][0];
                    }
                }
            }
            if (personInfos != null && personInfos.Count > 0)
            {
                foreach (var item in personInfos)
                {
                    item.m_maxLine = maxLine;
                }
            }
        }

        /// <summary>
        /// 解决物体重合的问题
        /// </summary>
        /// <param name="personInfo"></param>
        public void ResetData(PersonInfo personInfo)
        {
            //清除房间信息
            RoomBaseData roomBaseData = DataClassHandler<GameData>.data.GetRoomBaseDataById(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID, personInfo.m_behiInfo.m_roomId[0] * 4 + personInfo.m_behiInfo.m_roomId[1]);
            // The guest is removed from the stored hotel data, and personInfos is re-read so this
            // class's list matches that data.
            DataClassHandler<GameData>.data.GetHotelDataByID(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID).RemovePersonInfo(personInfo);
            this.personInfos = DataClassHandler<GameData>.data.GetHotelDataByID(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID).GetList_AllPersonData();
        }

        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="args"></param>
        public void Register(Hotel hotel, List<System.Action<ArrayList>> args)
        {
            // Replaces the hotel level and the callback list wholesale. The list is kept by
            // reference and is not copied.
            this.m_hotel = hotel;
            this.m_args = args;
        }


        /// <summary>
        /// 注册房间
        /// </summary>
        /// <param name="firBackView"></param>
        public void Register(HotelTypeInfo typeInfo, FirBackView firBackView)
        {
            // Each view appears once in its section's list, and these lists are what Refresh and
            // GetFirBackView search.
            if (this.m_allRoom != null)
            {
                if (!this.m_allRoom.ContainsKey(typeInfo))
                {
                    List<FirBackView> views = new List<FirBackView>();
                    views.Add(firBackView);
                    this.m_allRoom.Add(typeInfo, views);
                }
                else
                {
                    if (!this.m_allRoom[typeInfo].Contains(firBackView))
                    {
                        this.m_allRoom[typeInfo].Add(firBackView);
                    }
                }
            }
        }
        /// <summary>
        /// 刷新所有可解锁的物体
        /// </summary>
        /// <returns></returns>
        public IEnumerator Refresh(MonoBehaviour mono)
        {
            // The Behi views are copied first, which keeps the set of rooms fixed while the yields
            // below let views register or unregister.
            List<FirBackView> firBackViews = new List<FirBackView>();
            if (this.m_allRoom.ContainsKey(HotelTypeInfo.Behi))
            {
                if (this.m_allRoom[HotelTypeInfo.Behi].Count > 0)
                {
                    foreach (var item in this.m_allRoom[HotelTypeInfo.Behi])
                    {
                        firBackViews.Add(item);
                    }
                    for (int i = 0; i < firBackViews.Count; i++)
                    {
                        int[] array = firBackViews[i].m_array;
                        // Each view's {row, column} pair is turned back into the flat room id.
                        int id = array[0] * 4 + array[1];
                        RoomBaseData roomBaseData = DataClassHandler<GameData>.data.GetRoomBaseDataById(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID, id);
                        // Rooms refresh one at a time. The next room starts only after the hotel
                        // view's UpDateRoomInfo coroutine for this room, run on the passed
                        // MonoBehaviour, has finished.
                        yield return mono.StartCoroutine(TMonoSingleton<FireHotel>.S.m_hotelView.UpDateRoomInfo(roomBaseData.m_ID, roomBaseData.m_ClassID));
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of the view Register: removes the view from its section list if present, and
        /// ignores unknown sections or views.
        /// </summary>
        public void UnRegister(HotelTypeInfo typeInfo, FirBackView firBackView)
        {
            if (this.m_allRoom != null)
            {
                if (this.m_allRoom.ContainsKey(typeInfo))
                {
                    if (this.m_allRoom[typeInfo].Contains(firBackView))
                    {
                        this.m_allRoom[typeInfo].Remove(firBackView);
                    }
                }
            }
        }

        /// <summary>
        /// 在需要获取所有物体的时候将所有的物体加入
        /// </summary>
        /// <param name="obj">获取物体</param>
        /// <param name="hotelType">物体类型</param>
        public void Register(HotelType hotelType, HotelTypeInfo hotelTypeInfo, Object obj)
        {
            // Only GameObjects are stored, each in the list of its section, and other asset kinds
            // are accepted and ignored. For HotelGameObject, obj is cast to GameObject, so it must
            // be one or the cast throws.
            switch (hotelType)
            {
                case HotelType.HotelTexture:
                case HotelType.HotelSprite:
                case HotelType.HotelAudioClip:
                case HotelType.HotelPerson:
                    break;
                case HotelType.HotelGameObject:
                    new System.Action(() =>
                    {
                        switch (hotelTypeInfo)
                        {
                            case HotelTypeInfo.Befo:
                                if (!m_FirHotelBefos.Contains((GameObject)obj))
                                {
                                    m_FirHotelBefos.Add((GameObject)obj);
                                }
                                break;
                            case HotelTypeInfo.Midd:
                                if (!m_FirHotelMidds.Contains((GameObject)obj))
                                {
                                    m_FirHotelMidds.Add((GameObject)obj);
                                }
                                break;
                            case HotelTypeInfo.Behi:
                                if (!m_FirHotelBehis.Contains((GameObject)obj))
                                {
                                    m_FirHotelBehis.Add((GameObject)obj);
                                }
                                break;
                        }
                    }).Invoke();
                    break;
                default:
                    break;
            }
        }

        public void UnRegister()
        {

        }

        public void Register(GameObject go, PersionControler persionControler, PersonInfo person)
        {
            // Only the person's flag is set to Person.Have here.
            person.person = Person.Have;
        }

        public void RegisterUnLock(HotelTypeInfo hotelTypeInfo, int[] array, System.Action action)
        {
            // Marks a slot unlocked both in GameData and in m_unLockRoomIds. SetFx and action run
            // on every call, even for a pair already listed, but the pair is stored only once. The
            // array is stored as given, so its values must not change afterwards, because later
            // lookups read it.
            if (!m_unLockRoomIds.ContainsKey(hotelTypeInfo))
            {
                m_unLockRoomIds.Add(hotelTypeInfo, new List<int[]> { array });
                SetFx(hotelTypeInfo, array);
                action.Invoke();
            }
            else
            {
                bool have = false;
                foreach (var item in m_unLockRoomIds[hotelTypeInfo])
                {
                    // Pairs are compared by their two values, since a caller's array is a
                    // different object from the stored one.
                    if (item[0] == array[0] && item[1] == array[1])
                    {
                        have = true;
                    }
                }
                SetFx(hotelTypeInfo, array);
                action.Invoke();
                if (!have)
                {
                    m_unLockRoomIds[hotelTypeInfo].Add(array);
                }
            }
        }
        /// <summary>
        /// Writes the unlock into saved data. A Befo pair unlocks entertainment array[0], and a
        /// Behi pair unlocks room array[0] * 4 + array[1], so {1, 3} unlocks room 7. SetDataDirty
        /// flags each change, and Midd has no data to write.
        /// </summary>
        private void SetFx(HotelTypeInfo typeInfo, int[] array)
        {
            switch (typeInfo)
            {
                case HotelTypeInfo.Befo:
                    EntertainmentData data = DataClassHandler<GameData>.data.GetHotelDataByID(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
                        .GetEntertainmentDataById(array[0]);
                    data.m_IsUnlock = true;
                    data.SetDataDirty();
                    break;
                case HotelTypeInfo.Behi:
                    RoomBaseData roomBaseData = DataClassHandler<GameData>.data.GetHotelDataByID(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID)
                        .GetRoomBaseDataById((array[0] * 4 + array[1]));
                    roomBaseData.m_IsUnlock = true;
                    roomBaseData.SetDataDirty();
                    break;
                case HotelTypeInfo.Midd:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 在销毁时去掉物体引用
        /// </summary>
        /// <param name="obj">获取物体</param>
        /// <param name="hotelType">物体类型</param>
        public void UnRegister(HotelType hotelType, HotelTypeInfo hotelTypeInfo, Object obj)
        {
            // Mirror of Register by asset kind: only GameObjects are removed, and HotelPerson
            // falls to default and does nothing.
            switch (hotelType)
            {
                case HotelType.HotelTexture:
                case HotelType.HotelSprite:
                case HotelType.HotelAudioClip:
                    break;
                case HotelType.HotelGameObject:
                    new System.Action(() =>
                    {
                        switch (hotelTypeInfo)
                        {
                            case HotelTypeInfo.Befo:
                                if (m_FirHotelBefos.Contains((GameObject)obj))
                                {
                                    m_FirHotelBefos.Remove((GameObject)obj);
                                }
                                break;
                            case HotelTypeInfo.Midd:
                                if (m_FirHotelMidds.Contains((GameObject)obj))
                                {
                                    m_FirHotelMidds.Remove((GameObject)obj);
                                }
                                break;
                            case HotelTypeInfo.Behi:
                                if (m_FirHotelBehis.Contains((GameObject)obj))
                                {
                                    m_FirHotelBehis.Remove((GameObject)obj);
                                }
                                break;
                        }
                    }).Invoke();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 手动清除所有资源
        /// </summary>
        public void ResetClear()
        {
            // Destroys every tracked building object and empties the three lists and the unlock
            // map. m_allRoom, m_isMoneyCusting and personInfos are left as they are.
            ResetAsset(m_FirHotelBefos);
            ResetAsset(m_FirHotelBehis);
            ResetAsset(m_FirHotelMidds);
            m_unLockRoomIds.Clear();
        }

        private void ResetAsset(List<GameObject> objs)
        {
            if (objs.Count > 0)
            {
                for (int i = 0; i < objs.Count; i++)
                {
                    // GameObject.Destroy takes effect at the end of the frame, so the list is
                    // cleared of references to objects that still exist during this frame.
                    GameObject.Destroy(objs[i]);
                }
            }
            objs.Clear();
        }

        public FirBackView GetFirBackView(HotelTypeInfo hotelType, int id)
        {
            // Linear search of the section's views. The indexer needs the section to already have
            // a list in m_allRoom, or it throws KeyNotFoundException. Befo views match on row,
            // Behi views on row * 4 + column, and any other section matches id 0 on its first
            // view. Returns null when nothing matches.
            foreach (var item in this.m_allRoom[hotelType])
            {
                int itemId = 0;
                switch (hotelType)
                {
                    case HotelTypeInfo.Befo:
                        itemId = item.m_array[0];
                        break;
                    case HotelTypeInfo.Behi:
                        itemId = item.m_array[0] * 4 + item.m_array[1];
                        break;
                    default:
                        break;
                }
                if (id == itemId)
                {
                    return item;
                }
            }
            return null;
        }

        //更新客房钱币数据
        public void UpdateMoneyInfo(int id, bool isMoneyCusting)
        {
            // The map entry is set whether or not LoadData saw this id.
            if (!m_isMoneyCusting.ContainsKey(id))
            {
                m_isMoneyCusting.Add(id, isMoneyCusting);
            }
            else
            {
                m_isMoneyCusting[id] = isMoneyCusting;
            }
            if (isMoneyCusting)
            {
                // Coins are opened or closed only when the view's state differs from the request.
                // A Behi view for id must be registered, as the lookup's result is used directly.
                if (!GetFirBackView(HotelTypeInfo.Behi, id).HasCoins())
                    GetFirBackView(HotelTypeInfo.Behi, id).OpenCoin(null);
            }
            else
            {
                if (GetFirBackView(HotelTypeInfo.Behi, id).HasCoins())
                    GetFirBackView(HotelTypeInfo.Behi, id).CloseCoin();
            }
            RoomBaseData roomBaseData = DataClassHandler<GameData>.data.GetRoomBaseDataById(
                TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID, id);
            // Finally the state is written to the room's saved data.
            roomBaseData.SetMoneyCust(isMoneyCusting);
        }
    }
}
