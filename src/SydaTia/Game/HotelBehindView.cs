/*
 * Rebuilds one back room of the hotel when its hotel level or class changes, and lays out the
 * back-room grid for a given level. CreatHotel finds the current room view by room id and compares
 * it with the requested values. On a mismatch it unregisters the old view, parks that room's
 * people elsewhere with their local positions saved, and loads the matching room prefab. Once the
 * prefab is there it wires it into the model and the unlock flow, then moves the people back in.
 * SetHotelStar only positions and resizes the grid and its nested layout groups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Qarth;

namespace SydaTia.Game
{
    public class HotelBehindView : MonoBehaviour
    {
        /// <summary>
        /// Cached in Start; SetHotelStar fetches the GridLayoutGroup again for each of its own
        /// assignments.
        /// </summary>
        private GridLayoutGroup m_gridlayoutGroup;

        /// <summary>
        /// Floor and cell of the room being rebuilt, {roomId / 4, roomId % 4}; room 9 is floor 2,
        /// cell 1.
        /// </summary>
        private int[] m_array;
        /// <summary>
        /// Parent of the room view being replaced. The new room is placed here, and this
        /// transform's own parent holds the people while the swap runs.
        /// </summary>
        private Transform m_roomParent;

        /// <summary>
        /// Holds the view being replaced until the prefab loads, then the FirBackView on the new
        /// room.
        /// </summary>
        private FirBackView m_firBackView;

        /// <summary>
        /// The room prefab just loaded; Check waits for it to become non-null.
        /// </summary>
        private GameObject m_room;
        /// <summary>
        /// People found in the old room; the array is kept until the new room is in place so they
        /// can be moved into it.
        /// </summary>
        PersionControler[] m_persionControlers;
        /// <summary>
        /// The single PersonClesion found in the old room, or null when it has none; CreatHotel
        /// resets it to null at the start of every call.
        /// </summary>
        PersonClesion m_personClesion;

        /// <summary>
        /// Original local positions keyed by component, so each object lands at the same spot
        /// inside the new room.
        /// </summary>
        Dictionary<PersonClesion, Vector3> m_personClesions = new Dictionary<PersonClesion, Vector3>();
        Dictionary<PersionControler, Vector3> m_persionVectors = new Dictionary<PersionControler, Vector3>();

        void Start()
        {
            m_gridlayoutGroup = GetComponent<GridLayoutGroup>();
        }

        /// <summary>
        /// Forwards to CreatHotel with the hotel level passed before the room id, and finishes when
        /// CreatHotel does.
        /// </summary>
        public IEnumerator SetIndex(int roomId, Hotel hotelLevel, int classId)
        {
            yield return StartCoroutine(CreatHotel(hotelLevel, roomId, classId));
        }

   

        public IEnumerator CreatHotel(Hotel hotelLevel, int roomId,int classId )
        {

            // The current back room for this id is looked up in the model, and its parent becomes
            // the slot for the replacement.
            m_firBackView = TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Behi, roomId);
            m_roomParent = m_firBackView.transform.parent;
            m_personClesion = null;
            m_array = new int[] { roomId / 4, roomId % 4 };
            // A rebuild happens only when the class or the hotel level differs from what the view
            // already holds; otherwise control goes straight to the upgrade callback at the end.
            if (!m_firBackView.m_classId.Equals(classId) || !m_firBackView.hotel.Equals(hotelLevel))
            {
                // The old view is unregistered before it is moved away; the new view is registered
                // in its place further down.
                TMonoSingleton<FireHotel>.S.m_hotelView.m_model.UnRegister(HotelTypeInfo.Behi, m_firBackView);
                m_persionControlers = m_firBackView.GetComponentsInChildren<PersionControler>();

                m_personClesion = m_firBackView.GetComponentInChildren<PersonClesion>();
                // Both maps are cleared because Dictionary.Add throws on a key already present
                // from an earlier rebuild.
                m_personClesions.Clear();
                m_persionVectors.Clear();
                if (m_persionControlers.Length > 0)
                {
                    for (int i = 0; i < m_persionControlers.Length; i++)
                    {
                        Vector3 localPosition = m_persionControlers[i].transform.localPosition;
                        m_persionVectors.Add(m_persionControlers[i], localPosition);
                        // People are moved up to the room parent's parent and deactivated, so they
                        // are not moved or hidden together with the old view and stay hidden
                        // during the load.
                        m_persionControlers[i].transform.SetParent(m_roomParent.parent);
                        m_persionControlers[i].transform.gameObject.SetActive(false);
                    }
                }
                // A room without a PersonClesion skips this and the matching restore step below.
                if (m_personClesion != null)
                {
                    Vector3 localPosition = m_personClesion.transform.localPosition;
                    m_personClesions.Add(m_personClesion, localPosition);
                    m_personClesion.transform.SetParent(m_roomParent.parent);
                    m_personClesion.transform.gameObject.SetActive(false);
                }
                // The old view is moved under FireHotel's m_button and hidden; it is not destroyed
                // here.
                m_firBackView.transform.SetParent(TMonoSingleton<FireHotel>.S.m_button.transform);


                m_firBackView.gameObject.SetActive(false);


                // Reset so that Check waits for this call's load and not for a room left over from
                // an earlier call.
                m_room = null;


                // The prefab is chosen by level, then class: Level0 covers classes 1 to 3, Level1
                // classes 1 to 4, Level2 1 to 5, Level3 1 to 6, and Level4 and Level5 1 to 7.
                // Level1 and Level2 use the same prefabs for the classes they share, and so do
                // Level3, Level4 and Level5. A class outside these cases leaves m_room null.
                switch (hotelLevel)
                {
                    case Hotel.Level0:
                        switch (classId)
                        {
                            case 1:
                                m_room = UnityExtensions.LoadRes("behiroom_1-1Room");
                                break;
                            case 2:
                                m_room = UnityExtensions.LoadRes("behiroom_2-1Room");
                                break;
                            case 3:
                                m_room = UnityExtensions.LoadRes("behiroom_3-1Room");
                                break;
                        }
                        break;
                    case Hotel.Level1:
                        switch (classId)
                        {
                            case 1:
                                m_room = UnityExtensions.LoadRes("behiroom_1-2Room");
                                break;
                            case 2:
                                m_room = UnityExtensions.LoadRes("behiroom_2-2Room");
                                break;
                            case 3:
                                m_room = UnityExtensions.LoadRes("behiroom_3-2Room");
                                break;
                            case 4:
                                m_room = UnityExtensions.LoadRes("behiroom_4-1Room");
                                break;
                        }
                        break;
                    case Hotel.Level2:
                        switch (classId)
                        {
                            case 1:
                                m_room = UnityExtensions.LoadRes("behiroom_1-2Room");
                                break;
                            case 2:
                                m_room = UnityExtensions.LoadRes("behiroom_2-2Room");
                                break;
                            case 3:
                                m_room = UnityExtensions.LoadRes("behiroom_3-2Room");
                                break;
                            case 4:
                                m_room = UnityExtensions.LoadRes("behiroom_4-1Room");
                                break;
                            case 5:
                                m_room = UnityExtensions.LoadRes("behiroom_5-1Room");
                                break;
                        }
                        break;
                    case Hotel.Level3:
                        switch (classId)
                        {
                            case 1:
                                m_room = UnityExtensions.LoadRes("behiroom_1-3Room");
                                break;
                            case 2:
                                m_room = UnityExtensions.LoadRes("behiroom_2-3Room");
                                break;
                            case 3:
                                m_room = UnityExtensions.LoadRes("behiroom_3-3Room");
                                break;
                            case 4:
                                m_room = UnityExtensions.LoadRes("behiroom_4-2Room");
                                break;
                            case 5:
                                m_room = UnityExtensions.LoadRes("behiroom_5-2Room");
                                break;
                            case 6:
                                m_room = UnityExtensions.LoadRes("behiroom_6-1Room");
                                break;
                        }
                        break;
                    case Hotel.Level4:
                        switch (classId)
                        {
                            case 1:
                                m_room = UnityExtensions.LoadRes("behiroom_1-3Room");
                                break;
                            case 2:
                                m_room = UnityExtensions.LoadRes("behiroom_2-3Room");
                                break;
                            case 3:
                                m_room = UnityExtensions.LoadRes("behiroom_3-3Room");
                                break;
                            case 4:
                                m_room = UnityExtensions.LoadRes("behiroom_4-2Room");
                                break;
                            case 5:
                                m_room = UnityExtensions.LoadRes("behiroom_5-2Room");
                                break;
                            case 6:
                                m_room = UnityExtensions.LoadRes("behiroom_6-1Room");
                                break;
                            case 7:
                                m_room = UnityExtensions.LoadRes("behiroom_7-1Room");
                                break;

                        }

                        break;

                    case Hotel.Level5:
                        switch (classId)
                        {
                            case 1:
                                m_room = UnityExtensions.LoadRes("behiroom_1-3Room");
                                break;
                            case 2:
                                m_room = UnityExtensions.LoadRes("behiroom_2-3Room");
                                break;
                            case 3:
                                m_room = UnityExtensions.LoadRes("behiroom_3-3Room");
                                break;
                            case 4:
                                m_room = UnityExtensions.LoadRes("behiroom_4-2Room");
                                break;
                            case 5:
                                m_room = UnityExtensions.LoadRes("behiroom_5-2Room");
                                break;
                            case 6:
                                m_room = UnityExtensions.LoadRes("behiroom_6-1Room");
                                break;
                            case 7:
                                m_room = UnityExtensions.LoadRes("behiroom_7-1Room");
                                break;



                        }

                        break;


                }


                // WaitUntil polls Check once per frame and resumes only when both m_room and
                // m_roomParent are non-null; while m_room is null it keeps waiting.
                yield return new WaitUntil(Check);


                // The new room takes the old view's place under the same parent, and its position
                // and scale are reset so it sits at the slot's origin.
                m_room.transform.SetParent(m_roomParent);

                m_room.transform.localPosition = Vector3.zero;
                m_room.transform.localScale = Vector3.one;

                // From here on, m_firBackView refers to the new room's view.
                m_firBackView = m_room.GetComponent<FirBackView>();

                // The view is initialized with the floor and cell pair. Class and level are then
                // copied onto it so the comparison at the start of the next call sees the new
                // values.
                m_firBackView.InitInfo(HotelTypeInfo.Behi, m_array);
                // A click on the locked room goes to the hotel view's UnLock.
                m_firBackView.m_lockClickHandler = TMonoSingleton<FireHotel>.S.m_hotelView.UnLock;
                m_firBackView.m_classId = classId;
                m_firBackView.hotel =  hotelLevel;


                // Registration comes after the view is initialized and has its class and level
                // set.
                TMonoSingleton<FireHotel>.S.m_hotelView.m_model.Register(HotelTypeInfo.Behi, m_firBackView);



                // Refreshes the model's entry for this floor with this grid's child at the same
                // floor index.
                TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_FirHotelBehis[m_array[0]] = this.transform.GetChild(m_array[0]).gameObject;


                // Room data is keyed by the current hotel id together with the room id.
                RoomBaseData roomData = DataClassHandler<GameData>.data.
                    GetRoomBaseDataById(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID, roomId);


                // For a room that is already unlocked, the view runs UnLock. Its callback finds
                // the room view again through the floor entry, the cell index and that cell's
                // first child, then calls SetOpen.
                if (roomData.m_IsUnlock)
                {
                    TMonoSingleton<FireHotel>.S.m_hotelView.UnLock(HotelTypeInfo.Behi, m_array, () =>
                    {

                        TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_FirHotelBehis[m_array[0]].
                        transform.GetChild(m_array[1]).GetChild(0).GetComponent<FirBackView>().SetOpen();
                    });
                }
                
                // The money display is updated for the room whether it is locked or not.
                TMonoSingleton<FireHotel>.S.m_hotelView.m_model.UpdateMoneyInfo(roomId,  roomData.IsMoneyCusting());

                // People are moved into the new room and reactivated, each at its saved local
                // position and at unit scale.
                if (m_persionControlers.Length > 0)
                {
                    for (int i = 0; i < m_persionControlers.Length; i++)
                    {
                        m_persionControlers[i].transform.SetParent(m_room.transform);
                        m_persionControlers[i].transform.gameObject.SetActive(true);
                        m_persionControlers[i].transform.localPosition = m_persionVectors[m_persionControlers[i]];
                        m_persionControlers[i].transform.localScale = new Vector3(1, 1, 1);
                    }
                  
                }
                if (m_personClesion != null)
                {
                    m_personClesion.transform.SetParent(m_room.transform);
                    m_personClesion.transform.gameObject.SetActive(true);
                    // Reads back the position saved before the old view was hidden.
                    m_personClesion.transform.localPosition=  m_personClesions[m_personClesion];
                    m_personClesion.transform.localScale = new Vector3(1, 1, 1);
                }
            }
            // Runs on every call, including when no rebuild was needed.
            TMonoSingleton<FireHotel>.S.SetUpGradeRoomCallBack();
        }

        /// <summary>
        /// For each level, places the grid and sets cell sizes on three layers: the outer grid,
        /// each floor and each of a floor's four cells. It also sizes the third child of each
        /// cell's first child.
        /// </summary>
        public void SetHotelStar(Hotel hotelLevel)
        {
            switch (hotelLevel)
            {

                case Hotel.Level0:
                    // The y position stays -415.3 on every level. The x position is -76.3 for
                    // Level0, -40.2 for Level1, -32.9 for Level2 and -2.4 for Level3 and above.
                    transform.GetComponent<RectTransform>().localPosition = new Vector3(-76.3f, -415.3f, 0);
                    transform.GetComponent<RectTransform>().localScale = Vector3.one;
                    // The outer cell size is 220 by 165 on every level; only the vertical spacing
                    // differs, 1 for Level0 and 2 for the others.
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(220f, 165f);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 1);
                    // The number of floors is the enum's integer value plus three. The grid must
                    // have at least that many children, or GetChild throws.
                    for (int floor = 0; floor < (((int)hotelLevel) + 3); floor++)
                    {
                        // Floors and cells are 220 wide on Level0, 292 on Level1 and Level2, and
                        // 360 on Level3 to Level5; the height is always 160.
                        transform.GetChild(floor).GetComponent<GridLayoutGroup>().cellSize = new Vector2(220, 160);
                        transform.GetChild(floor).GetComponent<GridLayoutGroup>().spacing = new Vector2(16.8f, 0);
                        // Each floor is treated as exactly four cells, the same four that roomId %
                        // 4 indexes in CreatHotel.
                        for (int cell = 0; cell < 4; cell++)
                        {
                            transform.GetChild(floor).GetChild(cell).GetComponent<GridLayoutGroup>().cellSize = new Vector2(220, 160);
                            transform.GetChild(floor).GetChild(cell).GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 0);

                            transform.GetChild(floor).GetChild(cell).GetChild(0).GetChild(2).GetComponent<RectTransform>().sizeDelta = new Vector2(220, 160);


                        }


                    }
                    break;
                case Hotel.Level1:
                    transform.GetComponent<RectTransform>().localPosition = new Vector3(-40.2f, -415.3f, 0);
                    transform.GetComponent<RectTransform>().localScale = Vector3.one;
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(220f, 165f);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 2);
                    for (int floor = 0; floor < (((int)hotelLevel) + 3); floor++)
                    {
                        transform.GetChild(floor).GetComponent<GridLayoutGroup>().cellSize = new Vector2(292, 160);
                        transform.GetChild(floor).GetComponent<GridLayoutGroup>().spacing = new Vector2(16.8f, 0);
                        for (int cell = 0; cell < 4; cell++)
                        {
                            transform.GetChild(floor).GetChild(cell).GetComponent<GridLayoutGroup>().cellSize = new Vector2(292, 160);
                            transform.GetChild(floor).GetChild(cell).GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 0);

                            transform.GetChild(floor).GetChild(cell).GetChild(0).GetChild(2).GetComponent<RectTransform>().sizeDelta = new Vector2(292, 160);


                        }


                    }
                    break;
                case Hotel.Level2:
                    transform.GetComponent<RectTransform>().localPosition = new Vector3(-32.9f, -415.3f, 0);
                    transform.GetComponent<RectTransform>().localScale = Vector3.one;
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(220f, 165f);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 2);
                    for (int floor = 0; floor < (((int)hotelLevel) + 3); floor++)
                    {
                        transform.GetChild(floor).GetComponent<GridLayoutGroup>().cellSize = new Vector2(292, 160);
                        transform.GetChild(floor).GetComponent<GridLayoutGroup>().spacing = new Vector2(16.8f, 0);
                        for (int cell = 0; cell < 4; cell++)
                        {
                            transform.GetChild(floor).GetChild(cell).GetComponent<GridLayoutGroup>().cellSize = new Vector2(292, 160);
                            transform.GetChild(floor).GetChild(cell).GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 0);

                            transform.GetChild(floor).GetChild(cell).GetChild(0).GetChild(2).GetComponent<RectTransform>().sizeDelta = new Vector2(292, 160);


                        }


                    }
                    break;
                case Hotel.Level3:
                    transform.GetComponent<RectTransform>().localPosition = new Vector3(-2.4f, -415.3f, 0);
                    transform.GetComponent<RectTransform>().localScale = Vector3.one;
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(220f, 165f);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 2);
                    for (int floor = 0; floor < (((int)hotelLevel) + 3); floor++)
                    {
                        transform.GetChild(floor).GetComponent<GridLayoutGroup>().cellSize = new Vector2(360, 160);
                        transform.GetChild(floor).GetComponent<GridLayoutGroup>().spacing = new Vector2(16.8f, 0);
                        for (int cell = 0; cell < 4; cell++)
                        {
                            transform.GetChild(floor).GetChild(cell).GetComponent<GridLayoutGroup>().cellSize = new Vector2(360, 160);
                            transform.GetChild(floor).GetChild(cell).GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 0);

                            transform.GetChild(floor).GetChild(cell).GetChild(0).GetChild(2).GetComponent<RectTransform>().sizeDelta = new Vector2(360, 160);


                        }


                    }
                    break;
                case Hotel.Level4:
                    transform.GetComponent<RectTransform>().localPosition = new Vector3(-2.4f, -415.3f, 0);
                    transform.GetComponent<RectTransform>().localScale = Vector3.one;
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(220f, 165f);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 2);
                    for (int floor = 0; floor < (((int)hotelLevel) + 3); floor++)
                    {
                        transform.GetChild(floor).GetComponent<GridLayoutGroup>().cellSize = new Vector2(360, 160);
                        transform.GetChild(floor).GetComponent<GridLayoutGroup>().spacing = new Vector2(16.8f, 0);
                        for (int cell = 0; cell < 4; cell++)
                        {
                            transform.GetChild(floor).GetChild(cell).GetComponent<GridLayoutGroup>().cellSize = new Vector2(360, 160);
                            transform.GetChild(floor).GetChild(cell).GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 0);

                            transform.GetChild(floor).GetChild(cell).GetChild(0).GetChild(2).GetComponent<RectTransform>().sizeDelta = new Vector2(360, 160);


                        }


                    }
                    break;
                case Hotel.Level5:
                    transform.GetComponent<RectTransform>().localPosition = new Vector3(-2.4f, -415.3f, 0);
                    transform.GetComponent<RectTransform>().localScale = Vector3.one;
                    GetComponent<GridLayoutGroup>().cellSize = new Vector2(220f, 165f);
                    GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 2);
                    // Unlike the other levels, Level5 counts floors as the enum's integer value
                    // plus two.
                    for (int floor = 0; floor < (((int)hotelLevel) + 2); floor++)
                    {
                        transform.GetChild(floor).GetComponent<GridLayoutGroup>().cellSize = new Vector2(360, 160);
                        transform.GetChild(floor).GetComponent<GridLayoutGroup>().spacing = new Vector2(16.8f, 0);
                        for (int cell = 0; cell < 4; cell++)
                        {
                            transform.GetChild(floor).GetChild(cell).GetComponent<GridLayoutGroup>().cellSize = new Vector2(360, 160);
                            transform.GetChild(floor).GetChild(cell).GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 0);

                            transform.GetChild(floor).GetChild(cell).GetChild(0).GetChild(2).GetComponent<RectTransform>().sizeDelta = new Vector2(360, 160);


                        }


                    }
                    break;
            }
        }

        /// <summary>
        /// The wait condition for CreatHotel; it logs both local positions at the moment it
        /// succeeds.
        /// </summary>
        public bool Check()
        {
            if (m_room != null && m_roomParent != null)
            {
                Debug.Log("m_room:" + m_room.transform.localPosition);
                Debug.Log("m_roomParent" + m_roomParent.localPosition);
                return true;
            }
            else
                return false;

        }
    }
}
