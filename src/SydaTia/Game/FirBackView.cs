/*
 * The cell of one front venue (Befo) or one guest room (Behi) in the hotel world. It holds the
 * cell's guest slots (a FirBackModel), its locked/open state and its coin sign, opens the cell's
 * upgrade panel when tapped, and an open venue calls guests out of their rooms to visit it.
 */
using System;
using System.Collections.Generic;
using Qarth;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace SydaTia.Game
{
    public class FirBackView : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>Seconds between an open venue's calls for a guest (a random wait in this range).</summary>
        private const float CATCH_WAIT_MIN = 5f;
        private const float CATCH_WAIT_MAX = 10f;
        private const string LOCK_CHILD = "Lock";
        private const string COIN_CHILD = "Coin";

        /// <summary>Set by the hotel view: registers the cell as unlocked, then runs the action (SetOpen).</summary>
        public Action<HotelTypeInfo, int[], Action> m_lockClickHandler;
        /// <summary>Befo: {venue id, 0}. Behi: {floor, place on the floor}; the room id is floor * 4 + place.</summary>
        public int[] m_array;
        /// <summary>The room stage (RoomBaseData.m_ClassID) this room prefab shows.</summary>
        public int m_classId = 1;
        /// <summary>The star level this room prefab was made for.</summary>
        public Hotel hotel = Hotel.Level0;
        /// <summary>Befo: the venue's state from its data. Behi: Lock until the room opens, then Open.</summary>
        public BusinessState m_businessState = BusinessState.Lock;

        private HotelTypeInfo m_typeInfo;
        private FirBackModel m_model;
        private bool m_isOpen;
        private bool m_hasCoins;
        private float m_catchWait;
        /// <summary>Guests called out of their rooms who are still walking to this venue.</summary>
        private readonly List<PersionControler> m_leaveLocks = new List<PersionControler>();

        /// <summary>
        /// Sets what the cell is and lays out its guest slots. Called again for the same cell (after a star upgrade) it
        /// keeps its slots and state.
        /// </summary>
        public void InitInfo(HotelTypeInfo typeInfo, int[] array)
        {
            if (array == null || array.Length < 2)
            {
                Log.e("FirBackView.InitInfo: bad cell index");
                return;
            }
            if (m_model != null && m_typeInfo == typeInfo && m_array != null && m_array[0] == array[0] && m_array[1] == array[1])
            {
                return;
            }
            m_typeInfo = typeInfo;
            m_array = new int[] { array[0], array[1] };
            m_model = new FirBackModel();
            GridLayoutGroup grid = FindGrid();
            if (grid != null)
            {
                m_model.SetData(typeInfo, array[0], grid);
            }
            else
            {
                Log.w(string.Format("FirBackView {0} {1}: no grid, no guest slots", typeInfo, array[0]));
            }
            m_isOpen = false;
            m_businessState = BusinessState.Lock;
            m_leaveLocks.Clear();
            m_catchWait = Random.Range(CATCH_WAIT_MIN, CATCH_WAIT_MAX);
            ShowChild(LOCK_CHILD, true);
            SyncBusinessState();
        }

        /// <summary>After the cell's data was unlocked: registers the unlock and opens the cell.</summary>
        public void UpdateCheck()
        {
            if (m_array == null || !IsUnlockedInData())
            {
                return;
            }
            if (m_lockClickHandler != null)
            {
                m_lockClickHandler(m_typeInfo, m_array, SetOpen);
            }
            else
            {
                SetOpen();
            }
        }

        /// <summary>Shows the cell as unlocked and in business.</summary>
        public void SetOpen()
        {
            m_isOpen = true;
            ShowChild(LOCK_CHILD, false);
            if (m_typeInfo == HotelTypeInfo.Behi)
            {
                m_businessState = BusinessState.Open;
            }
            else
            {
                SyncBusinessState();
            }
        }

        #region Coins

        public bool HasCoins()
        {
            return m_hasCoins;
        }

        /// <summary>Shows the room's coin sign (the room is earning); onOpened runs once it shows.</summary>
        public void OpenCoin(Action onOpened)
        {
            m_hasCoins = true;
            ShowChild(COIN_CHILD, true, true);
            if (onOpened != null)
            {
                onOpened();
            }
        }

        public void CloseCoin()
        {
            m_hasCoins = false;
            ShowChild(COIN_CHILD, false);
        }

        #endregion

        #region Guest slots

        /// <summary>True when a guest slot is free; must come before CreatPos.</summary>
        public bool CanCreat()
        {
            if (m_model == null || m_model.m_dicVecPosHas.Count == 0)
            {
                return false;
            }
            return m_model.CanCreatData();
        }

        /// <summary>Takes a random free slot (found by the last CanCreat) and returns its positions.</summary>
        public PosModel CreatPos()
        {
            if (m_model == null || m_model.m_lstPosFree.Count == 0)
            {
                Log.w("FirBackView.CreatPos: no free slot");
                return null;
            }
            return m_model.CreatPos();
        }

        /// <summary>Frees a slot.</summary>
        public void LeavePos(int index)
        {
            if (m_model != null && m_model.m_dicVecPosHas.ContainsKey(index))
            {
                m_model.LeavePos(index);
            }
        }

        /// <summary>Marks a slot as taken by a guest placed in it.</summary>
        public void CreatCallBack(int index)
        {
            if (m_model != null && m_model.m_dicVecPosHas.ContainsKey(index))
            {
                m_model.CreatCallBack(index);
            }
        }

        /// <summary>
        /// A guest arrives at this venue: it keeps the slot it was given (taken again here), or gets a free one, or,
        /// when the venue is full, shares one. The answer goes back at once through CheckPersonCallBack.
        /// </summary>
        public void CheckPerson(PersionControler person)
        {
            if (person == null)
            {
                return;
            }
            PosModel pos = person.m_posModelIndex;
            if (pos == null || m_model == null || !m_model.m_dicVecPosHas.ContainsKey(pos.m_index))
            {
                pos = CanCreat() ? CreatPos() : SharedPos();
            }
            person.CheckPersonCallBack(pos);
        }

        /// <summary>A guest this venue called has left its room (or turned back): the venue may call the next one.</summary>
        public void UnLeavelock(PersionControler person)
        {
            m_leaveLocks.Remove(person);
        }

        private PosModel SharedPos()
        {
            if (m_model == null || m_model.m_dicVecPosHas.Count == 0)
            {
                return null;
            }
            int index = Random.Range(0, m_model.m_dicVecPosHas.Count);
            if (!m_model.m_dicVecPosTarget.ContainsKey(index))
            {
                return null;
            }
            PosModel pos = new PosModel() { m_index = index };
            Vector3 target = m_model.m_dicVecPosTarget[index];
            Vector3 pause = m_model.m_dicVecPosPause[index];
            Vector3 start = m_model.m_dicVecPosStart[index];
            pos.m_posTarget.SetVecPos(target.x, target.y, target.z);
            pos.m_posPause.SetVecPos(pause.x, pause.y, pause.z);
            pos.m_posStart.SetVecPos(start.x, start.y, start.z);
            pos.m_translate = m_model.m_dicVecTranslate[index];
            return pos;
        }

        #endregion

        #region Tap

        /// <summary>
        /// A tap on a room opens the room upgrade panel at its floor; a tap on a venue opens the business panel (the
        /// panels refuse while the camera pans). A cell still shown locked although its data is unlocked hands the tap
        /// to m_lockClickHandler, which opens it; a cell locked in its data opens the panel, where it is unlocked.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (m_array == null)
            {
                return;
            }
            if (!m_isOpen && IsUnlockedInData())
            {
                UpdateCheck();
                return;
            }
            if (m_typeInfo == HotelTypeInfo.Behi)
            {
                TSingleton<UIShowControl>.S.OpenRoomUpgradePanel(m_array[0] + 1);
            }
            else if (m_typeInfo == HotelTypeInfo.Befo && m_array[0] > 0)
            {
                TSingleton<UIShowControl>.S.OpenBusinessPanel(m_array[0]);
            }
        }

        #endregion

        #region Venue

        private void Update()
        {
            if (m_model == null || m_array == null || m_typeInfo != HotelTypeInfo.Befo)
            {
                return;
            }
            SyncBusinessState();
            if (m_array[0] > 0)
            {
                UpdateCatch(Time.deltaTime);
            }
        }

        private void SyncBusinessState()
        {
            if (m_typeInfo != HotelTypeInfo.Befo || m_array == null)
            {
                return;
            }
            EntertainmentData data = EntertainmentDataOf();
            if (data == null)
            {
                return;
            }
            m_businessState = data.m_IsUnlock ? data.GetMyBusinessState() : BusinessState.Lock;
        }

        /// <summary>While open, every 5-10 s a venue with a free slot calls one guest from an open room.</summary>
        private void UpdateCatch(float dt)
        {
            if (!m_isOpen || m_businessState != BusinessState.Open)
            {
                return;
            }
            m_catchWait -= dt;
            if (m_catchWait > 0f)
            {
                return;
            }
            m_catchWait = Random.Range(CATCH_WAIT_MIN, CATCH_WAIT_MAX);
            m_leaveLocks.RemoveAll(p => p == null || !p.catching);
            if (m_leaveLocks.Count > 0)
            {
                return;
            }
            CatchGuest();
        }

        private void CatchGuest()
        {
            FireHotel fireHotel = TMonoSingleton<FireHotel>.S;
            if (fireHotel == null || fireHotel.m_hotelView == null || fireHotel.m_hotelView.m_model == null)
            {
                return;
            }
            FirHotelModel hotelModel = fireHotel.m_hotelView.m_model;
            List<FirBackView> rooms;
            if (hotelModel.m_allRoom == null || !hotelModel.m_allRoom.TryGetValue(HotelTypeInfo.Behi, out rooms))
            {
                return;
            }
            List<PersionControler> guests = new List<PersionControler>();
            foreach (FirBackView room in rooms)
            {
                if (room == null || room.m_array == null || room.m_businessState != BusinessState.Open
                    || IsRoomGuestBusy(hotelModel, room.m_array[0] * 4 + room.m_array[1]))
                {
                    continue;
                }
                foreach (PersionControler guest in room.GetComponentsInChildren<PersionControler>())
                {
                    if (!guest.catching && guest.m_runLoop && guest.transform.parent == room.transform)
                    {
                        guests.Add(guest);
                    }
                }
            }
            if (guests.Count == 0 || !CanCreat())
            {
                return;
            }
            PersionControler chosen = guests[Random.Range(0, guests.Count)];
            PosModel pos = CreatPos();
            if (pos == null)
            {
                return;
            }
            m_leaveLocks.Add(chosen);
            chosen.WasCatchedByShopRoom(new int[] { m_array[0], m_array[1] }, pos);
        }

        /// <summary>True when the room's guest is leaving the hotel or already has a venue to visit.</summary>
        private static bool IsRoomGuestBusy(FirHotelModel hotelModel, int roomId)
        {
            if (hotelModel.personInfos == null)
            {
                return false;
            }
            foreach (PersonInfo info in hotelModel.personInfos)
            {
                if (info == null || info.m_behiInfo == null || info.m_behiInfo.m_roomId == null || info.m_behiInfo.m_roomId.Length < 2)
                {
                    continue;
                }
                if (info.m_behiInfo.m_roomId[0] * 4 + info.m_behiInfo.m_roomId[1] == roomId
                    && (info.m_shoproom != null || info.m_personEnd))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Data and looks

        private bool IsUnlockedInData()
        {
            if (m_typeInfo == HotelTypeInfo.Befo)
            {
                EntertainmentData data = EntertainmentDataOf();
                return data != null && data.m_IsUnlock;
            }
            if (m_typeInfo == HotelTypeInfo.Behi)
            {
                HotelData hotelData = TSingleton<GlobalVariableControl>.S.m_CurrentHotel;
                RoomBaseData room = hotelData == null ? null : hotelData.GetRoomBaseDataById(m_array[0] * 4 + m_array[1]);
                return room != null && room.m_IsUnlock;
            }
            return false;
        }

        private EntertainmentData EntertainmentDataOf()
        {
            HotelData hotelData = TSingleton<GlobalVariableControl>.S.m_CurrentHotel;
            return hotelData == null ? null : hotelData.GetEntertainmentDataById(m_array[0]);
        }

        /// <summary>The grid the cell's slots are measured on: a room's floor grid, a venue's row grid.</summary>
        private GridLayoutGroup FindGrid()
        {
            Transform holder = transform.parent;
            if (m_typeInfo == HotelTypeInfo.Behi && holder != null)
            {
                holder = holder.parent;
            }
            GridLayoutGroup grid = holder != null ? holder.GetComponent<GridLayoutGroup>() : null;
            if (grid == null && transform.parent != null)
            {
                grid = transform.parent.GetComponentInParent<GridLayoutGroup>();
            }
            return grid;
        }

        /// <summary>
        /// Shows or hides the child called name (the lock cover, the coin sign) if the cell has one; with create, a
        /// missing child is made first.
        /// </summary>
        private void ShowChild(string name, bool show, bool create = false)
        {
            Transform child = null;
            foreach (Transform t in transform)
            {
                if (t.name == name)
                {
                    child = t;
                    break;
                }
            }
            if (child == null && create)
            {
                GameObject go = new GameObject(name);
                go.transform.SetParent(transform, false);
                child = go.transform;
            }
            if (child != null && child.gameObject.activeSelf != show)
            {
                child.gameObject.SetActive(show);
            }
        }

        #endregion
    }
}
