/*
 * Models one hotel guest as a series of three-step action lists (RangeInfo.m_persons) walked by
 * m_runIndex. SetPersonInfo picks a stay length and a skin and builds the check-in list.
 * UpDateFrame advances to the next step once person is back to None, and UpDatePersonType hands
 * each step to the hotel model's m_args callback for that action. After the third step, SetRange
 * builds the next list: trips alternate between room-to-shop and shop-to-room, or a check-out list
 * is built once m_personEnd is set. Shop slots claimed through CatcherPerson are released with
 * LeavePos, and state changes report through SetDataDirty.
 */
using Qarth;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game{
    /// <summary>
    /// 住客信息
    /// </summary>
    public class PersonInfo : DataDirtyHandler
    {
        /// <summary>
        /// When this is 0, SetRange never builds shop trips and the guest only gets sleep-only
        /// lists.
        /// </summary>
        public int m_maxLine = 0;
        
        public double m_staTime = 0;

        public double m_endTime = 0;

        public int m_totalTime = 0;

        public double m_lengTime = 0;

        public string m_skinName;

        public bool m_personEnd = false;

        public bool m_PosEnd = false;
        /// <summary>
        /// 当前所在区域类型
        /// </summary>
        public HotelTypeInfo m_curTypeInfo;
        public HotelTypeInfo m_tarTypeInfo;
        /// <summary>
        /// 人
        /// </summary>
        public Person person;
        /// <summary>
        /// 开始index
        /// </summary>
        public int m_beginIndex = 0;

        /// <summary>
        /// 当前进行的Range的Index
        /// </summary>
        public int m_runIndex = -1;
        /// <summary>
        /// 完成流程数
        /// </summary>
        public int m_rangeCount = 0;
        /// <summary>
        /// 进入开始时间
        /// </summary>
        public double m_roomStartTime = 0;

        /// <summary>
        /// 进入结束时间
        /// </summary>
        public double m_roomEndTime = 0;

        public PersonType m_curPersonType;

        public RangeInfo m_rangeInfo = null;

        public BefoInfo m_befoInfo = null;
        
        public MiddInfo m_middInfo = null;

        public BehiInfo m_behiInfo = null;

        public PosModel m_posInfo = null;
        public VecPos m_posCur = null;
        /// <summary>
        /// Passed to the Sleep callback; SetRange sets it true for the check-in list and for
        /// sleep-only lists, and false otherwise.
        /// </summary>
        public bool m_checkBus = false;

        /// <summary>
        /// Shop claim set by CatcherPerson: m_shoproom[0] is the shop id that SetRange turns into
        /// the next trip, and m_shopIndex.m_index is the slot given back through LeavePos.
        /// </summary>
        public int[] m_shoproom = null;
        public PosModel m_shopIndex = null;

        public double MINTIMELONG = 120;
        public double MAXTIMELONG = 240;

        public PersonCur m_personState = PersonCur.Begin;
        public PersonInfo()
        {
            // Registers with the shared player-info dirty recorder, so the SetDataDirty calls
            // below report to it.
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }
        public void SetPersonInfo(int[] roomId,int index)
        {
            m_rangeInfo = new RangeInfo();
            m_befoInfo = new BefoInfo();
            m_middInfo = new MiddInfo();
            m_behiInfo = new BehiInfo() ;
            // Widening the range by 0.4 on each side before rounding gives every whole number from
            // 120 to 240 a near-equal chance, since 119.6 rounds to 120 and 240.4 rounds to 240.
            m_totalTime = Mathf.RoundToInt(UnityEngine.Random.Range((float)MINTIMELONG -0.4f, (float)MAXTIMELONG + 0.4f));
            m_staTime = UnityEngine.Time.realtimeSinceStartup;
            m_beginIndex = index;
            m_behiInfo.m_roomId = roomId;
            // The rate row is looked up by the current hotel id plus one and the hotel's star
            // level; its guestList is a ';'-separated list of skin names.
            var rate = TDRateTable.GetRateById(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + 1, TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_starLevel);
            string[] guests = rate.guestList.Split(";".ToCharArray());
            // The same rounding trick picks an index: with 3 guests the range is -0.4 to 2.4,
            // which rounds to 0, 1 or 2.
            int guestIndex = Mathf.RoundToInt(UnityEngine.Random.Range(-0.4f, guests.Length - 0.6f));
            m_skinName = guests[guestIndex];
            m_personState = PersonCur.Begin;
            // Builds the check-in list with m_runIndex at -1, so the first advancing update lands
            // on step 0.
            SetRange(true);
            SetDataDirty();
        }
        /// <summary>
        /// 获取下一行动
        /// </summary>
        public void SetRange(bool checkIn = false)
        {
            // Clears the previous step's position and bus flag and frees the guest (person =
            // None), so UpDateFrame can advance again.
            m_posInfo = null;
            m_checkBus = false;
            person = Person.None;
            // A finished guest gets [Sleep, Bar, Check_out] starting at step 0, with Bar going
            // from m_roomId[0] to level 0. Any held shop slot is released, and this branch returns
            // without calling SetDataDirty.
            if (m_personEnd)
            {
                RangeInfo rangeInfo = new RangeInfo();
                rangeInfo.m_persons = new List<PersonType>();
                rangeInfo.m_persons.Add(PersonType.Sleep);
                rangeInfo.m_persons.Add(PersonType.Bar);
                rangeInfo.m_persons.Add(PersonType.Check_out);
                rangeInfo.m_barCur = m_behiInfo.m_roomId[0];
                rangeInfo.m_barLevel = 0;
                m_rangeInfo = rangeInfo;
                m_runIndex = 0;
                if (m_shoproom != null) {
                    int shopId = m_shoproom[0];
                    TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Befo, shopId).LeavePos(m_shopIndex.m_index);
                    m_shoproom = null;
                }
                return;
            }
           if(checkIn)
            {
                RangeInfo rangeInfo = new RangeInfo();
                rangeInfo.m_persons = new List<PersonType>();
                rangeInfo.m_persons.Add(PersonType.Check_in);
                rangeInfo.m_persons.Add(PersonType.Bar);
                rangeInfo.m_persons.Add(PersonType.Sleep);
                // The check-in step gets a position only if Befo view 0 can create one; otherwise
                // m_posInfo stays null.
                if(TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Befo, 0).CanCreat())
                {
                    this.m_posInfo = TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Befo, 0).CreatPos();
                }
                // The Bar callback receives m_barCur and then m_barLevel; here they are 0 and the
                // guest's m_roomId[0].
                rangeInfo.m_barCur = 0;
                rangeInfo.m_barLevel = m_behiInfo.m_roomId[0];
                m_rangeInfo = rangeInfo;
                m_runIndex = -1;
                m_rangeCount = 0;
                m_checkBus = true;
            }else
            {
                TMonoSingleton<FireHotel>.S.m_hotelView.m_model.UpDatePerson();
                if (this.m_maxLine != 0)
                {
                    // Lists alternate on the parity of m_rangeCount: an even count builds the trip
                    // out to a claimed shop, and an odd count builds the trip back.
                    if (m_rangeCount % 2 ==0)
                    {
                        RangeInfo rangeInfo = new RangeInfo();
                        rangeInfo.m_persons = new List<PersonType>();
                        int shopId = 0;
                        if (m_shoproom != null) 
                        { 
                            shopId = m_shoproom[0];
                            rangeInfo.m_persons.Add(PersonType.Sleep);
                            rangeInfo.m_persons.Add(PersonType.Bar);
                            // The shop id is cast straight to PersonType, so it becomes the action
                            // for step 2 and also the Bar target level; for example, shop id 4
                            // gives the PersonType whose value is 4.
                            rangeInfo.m_persons.Add((PersonType)shopId);
                            // Uses the claimed slot as this trip's position, then clears
                            // m_shoproom while m_shopIndex still holds the slot.
                            m_posInfo = m_shopIndex;
                            rangeInfo.m_barLevel = shopId;
                            m_shoproom = null;
                        }
                        else
                        {
                            rangeInfo.m_barLevel = m_behiInfo.m_roomId[0];
                            rangeInfo.m_persons = new List<PersonType>();
                            rangeInfo.m_persons.Add(PersonType.Sleep);
                            rangeInfo.m_persons.Add(PersonType.Sleep);
                            rangeInfo.m_persons.Add(PersonType.Sleep);

                            // With no shop claimed, the guest stays in the room. Three Sleep steps
                            // starting at index 1 leave one advancing Sleep step before the next
                            // SetRange. This path returns before m_rangeCount is incremented, so
                            // the next call takes the even branch again.
                            rangeInfo.m_barLevel = 0;
                            rangeInfo.m_barCur = m_behiInfo.m_roomId[0];
                            m_runIndex = 1;
                            m_checkBus = true;
                            m_rangeInfo = rangeInfo;
                            SetDataDirty();
                            return;
                        }
                        rangeInfo.m_barCur = m_behiInfo.m_roomId[0];
                        rangeInfo.m_curTime = UnityEngine.Time.realtimeSinceStartup;
                        m_rangeInfo = rangeInfo;
                    }else
                    {
                        if (m_rangeCount % 2 == 1) {
                            // The return trip repeats step 2 of the previous list (the shop
                            // action), then Bar from that shop level back to m_roomId[0], then
                            // Sleep.
                            RangeInfo rangeInfo = new RangeInfo();
                            rangeInfo.m_persons = new List<PersonType>();
                            rangeInfo.m_persons.Add(m_rangeInfo.m_persons[2]);
                            rangeInfo.m_persons.Add(PersonType.Bar);
                            rangeInfo.m_persons.Add(PersonType.Sleep);
                            rangeInfo.m_barCur = m_rangeInfo.m_barLevel;
                            rangeInfo.m_barLevel = m_behiInfo.m_roomId[0];
                            rangeInfo.m_curTime = UnityEngine.Time.realtimeSinceStartup;
                            m_rangeInfo = rangeInfo;
                            // This frees a slot only if m_shoproom is set, which after the
                            // outbound branch cleared it means a shop was claimed again since
                            // then.
                            if (m_shoproom != null) {
                                int shopId = m_shoproom[0];
                                TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Befo, shopId).LeavePos(m_shopIndex.m_index);
                                m_shoproom = null;
                            }
                        }
                        
                    }
                    // Both parity branches start the new list at step 0 and increment
                    // m_rangeCount, which flips the parity for the next call.
                    m_runIndex = 0;
                    ++m_rangeCount;
                }else
                {
                    // With m_maxLine at 0, the guest only cycles through sleep-only lists, and any
                    // held shop slot is released.
                    RangeInfo rangeInfo = new RangeInfo();
                    rangeInfo.m_persons = new List<PersonType>();
                    rangeInfo.m_persons.Add(PersonType.Sleep);
                    rangeInfo.m_persons.Add(PersonType.Sleep);
                    rangeInfo.m_persons.Add(PersonType.Sleep);
                    rangeInfo.m_barLevel = 0;
                    rangeInfo.m_barCur = m_behiInfo.m_roomId[0];
                    m_runIndex = 1;
                    m_checkBus = true;
                    m_rangeInfo = rangeInfo;
                    if (m_shoproom != null) {
                        int shopId = m_shoproom[0];
                        TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Befo, shopId).LeavePos(m_shopIndex.m_index);
                        m_shoproom = null;
                    }
                }
                
            }
            SetDataDirty();
        }
        public void UpDateFrame()
        {
            if(person != Person.None)
            {
                return;
            }
            // Advances only after the current step has freed the guest; while person is Have, each
            // frame returns at once.
            UpDatePersonType(true);
        }

        public void LeaveCheck()
        {
            if (m_personEnd)
            {
                // Room views are indexed as m_roomId[0] * 4 + m_roomId[1], so {2, 3} gives view
                // 11. For a finished guest, that room's controller stops looping and takes this
                // guest's skin, and m_rangeCount is reset.
                if (TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Behi, m_behiInfo.m_roomId[0] * 4 + m_behiInfo.m_roomId[1]).GetComponentInChildren<PersionControler>() != null)
                {
                    TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Behi, m_behiInfo.m_roomId[0] * 4 + m_behiInfo.m_roomId[1]).GetComponentInChildren<PersionControler>().m_runLoop = false;
                    m_rangeCount = 0;
                    TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Behi, m_behiInfo.m_roomId[0] * 4 + m_behiInfo.m_roomId[1]).GetComponentInChildren<PersionControler>().spineSkinName = m_skinName;
                }
            }
        }

        public void Init()
        {
            // Resumes the saved step without advancing, so m_runIndex must already point into the
            // list (0 to 2).
            UpDatePersonType(false);
        }
        public void UpDatePersonType(bool advance = true)
        {
            if (advance)
            {
                ++m_runIndex;
                // Advancing past the last entry leaves m_curPersonType unchanged; the m_runIndex
                // >= 3 check below then builds the next list.
                if (m_runIndex <= m_rangeInfo.m_persons.Count - 1)
                {
                    m_curPersonType = m_rangeInfo.m_persons[m_runIndex];
                    if (m_curPersonType.Equals(PersonType.Check_out))
                    {
                        // Entering Check_out removes one person from the room's data and, when
                        // m_isMoneyCusting is false, closes the room view's coin.
                        RoomBaseData roomData = DataClassHandler<GameData>.data.GetRoomBaseDataById(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID, m_behiInfo.m_roomId[0] * 4 + m_behiInfo.m_roomId[1]);
                        roomData.MinusPerson(1);
                        if(roomData.m_isMoneyCusting == false)
                        {
                           TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Behi, roomData.m_ID).CloseCoin();
                        }
                    }
                }
            } else
            {
                // On resume, a Check_out step only closes the coin and does not subtract the
                // person again. Steps other than Check_out and Bar drop any shop claim before
                // being dispatched again below.
                m_curPersonType = m_rangeInfo.m_persons[m_runIndex];
                if (m_curPersonType.Equals(PersonType.Check_out))
                {
                    RoomBaseData roomData = DataClassHandler<GameData>.data.GetRoomBaseDataById(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID, m_behiInfo.m_roomId[0] * 4 + m_behiInfo.m_roomId[1]);
                    if (roomData.m_isMoneyCusting == false)
                    {
                        TMonoSingleton<FireHotel>.S.m_hotelView.m_model.GetFirBackView(HotelTypeInfo.Behi, roomData.m_ID).CloseCoin();
                    } 
                }
                else
                if (!m_curPersonType.Equals(PersonType.Bar))
                {
                    CatcherPerson(null,null);
                    SetPerson(false);
                }
            }

            // Every list SetRange builds has three steps, so index 3 means the list is done.
            // SetRange builds the next list and leaves the guest free, so the next UpDateFrame
            // advances into it.
            if (m_runIndex >= 3 )
            {
                SetRange();
                return;
            }
            
            m_curPersonType = m_rangeInfo.m_persons[m_runIndex];
            // The step length is 10 times a rounded draw between 0.5 and 3.4, giving 10, 20 or 30
            // (a draw of exactly 0.5 rounds to 0). StartPerson later uses it for the coin reward.
            m_lengTime = 10 * Mathf.RoundToInt(UnityEngine.Random.Range(0.5f, 3.4f));
            // Marks the guest busy until SetPerson(false), ResetPerson or SetRange frees it again.
            person = Person.Have;
            SetDataDirty();
            // Each action goes to its own slot, 0 to 9, of the model's m_args callbacks, with this
            // guest as the first argument. Bar adds m_barCur and m_barLevel, Sleep adds the room
            // id and the bus flag, and Check_out adds the room id. A value that matches no case,
            // such as a shop id cast to PersonType, sends nothing.
            switch (m_curPersonType)
            {
                case PersonType.Check_in:
                    TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_args[0](new System.Collections.ArrayList { this});
                    break;
                case PersonType.Show:
                    TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_args[1](new System.Collections.ArrayList { this});
                    break;
                case PersonType.Eat:
                    TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_args[2]( new System.Collections.ArrayList { this});
                    break;
                case PersonType.Tread:
                    TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_args[3](new System.Collections.ArrayList { this});
                    break;
                case PersonType.Water:
                    TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_args[4](new System.Collections.ArrayList { this});
                    break;
                case PersonType.Boxing:
                    TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_args[5](new System.Collections.ArrayList { this});
                    break;
                case PersonType.Dj:
                    TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_args[6](new System.Collections.ArrayList { this});
                    break;
                case PersonType.Bar:
                    TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_args[7](new System.Collections.ArrayList { this, m_rangeInfo.m_barCur, m_rangeInfo.m_barLevel });
                    break;
                case PersonType.Sleep:
                    TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_args[8](new System.Collections.ArrayList { this, m_behiInfo.m_roomId, m_checkBus});
                    break;
                case PersonType.Check_out:
                    TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_args[9](new System.Collections.ArrayList { this, m_behiInfo.m_roomId});
                    break;
            }
        }
        public void StartPerson(bool openOrClose)
        {
            SetDataDirty();
            // true records the room entry time. false records the exit time and, when the target
            // area is Befo, pays coins for any action other than Check_out, Sleep, Bar and
            // Check_in.
            if (openOrClose)
            {
                m_roomStartTime = UnityEngine.Time.realtimeSinceStartup;
            }
            else
            {
                m_roomEndTime = UnityEngine.Time.realtimeSinceStartup;
                if (this.m_tarTypeInfo.Equals(HotelTypeInfo.Befo))
                {
                    if (!m_curPersonType.Equals(PersonType.Check_out))
                    {
                        if (!m_curPersonType.Equals(PersonType.Sleep))
                        {
                            if (!m_curPersonType.Equals(PersonType.Bar))
                            {
                                // The payout is the current hotel's entertainment price for the
                                // action type and m_lengTime (both as int, for example a length of
                                // 20), and it is added to that hotel's coins.
                                if(!m_curPersonType.Equals(PersonType.Check_in))
                                DataClassHandler<GameData>.data.AddCoins(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetEntertainmentEarnPrice((int)this.m_curPersonType,(int)this.m_lengTime,true, 1), TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID);
                            }
                        }
                    }
                }
            }
            SetDataDirty();
        }

        public void SetPerson(bool leave)
        {
            // false only frees the guest for the next step; true hands the guest to the model's
            // ResetData and drops the shop room.
            if (!leave)
            {
                person = Person.None;
            }
            else
            {
                TMonoSingleton<FireHotel>.S.m_hotelView.m_model.ResetData(this);
                m_shoproom = null;
            }
            SetDataDirty();
        }

        public void SetPos(Vector3 pos)
        {
            // Stores the position as a VecPos and sets m_PosEnd.
            m_posCur = new VecPos();
            this.m_posCur.SetVecPos(pos.x, pos.y, pos.z);
            m_PosEnd = true;
            SetDataDirty();
        }

        public void CatcherPerson(int[] shopRoom, PosModel shopPos)
        {
            // Only records the claim; SetRange later uses it to build the next shop trip or to
            // release the slot.
            this.m_shoproom = shopRoom;
            this.m_shopIndex = shopPos;
            SetDataDirty();
        }
        public void SetPersonState(PersonCur state)
        {
            m_personState = state;
            SetDataDirty();
        }
        
        public void ResetPerson()
        {
            // Matches the non-Bar resume path: it drops any shop claim, then frees the guest.
            CatcherPerson(null,null);
            SetPerson(false);
        }
    }
}
