/*
 * Keeps a pool of numbered position slots for one hotel area and hands them out to newly spawned
 * models. SetData fills five parallel dictionaries, keyed from 0 upward, with a start, pause and
 * target point plus a translate flag and an occupied flag for each slot. The layout it picks
 * depends on the area type, the area id, the current hotel id read from a singleton, and the grid
 * cell size. A spawner calls CanCreatData to rebuild the free list and check the occupancy cap,
 * then, only after a true result, CreatPos to draw a random free slot into a new PosModel and mark
 * it used. LeavePos, CreatCallBack and CheckBackViewCount later rewrite the occupied flags, the
 * last rebuilding them from the models that exist.
 */
using System.Collections.Generic;
using UnityEngine;
namespace SydaTia.Game
{
    /// <summary>
    /// All five dictionaries share the same keys. CanCreatData and CheckBackViewCount index
    /// m_dicVecPosHas from 0 to Count minus 1, so the keys must stay contiguous from 0. Every
    /// branch of SetData keeps this by numbering its slots in order from 0.
    /// </summary>
    public class FirBackModel
    {
        public Dictionary<int, bool> m_dicVecPosHas;//记录是否有槽位，true是已被使用，false可以使用
        /// <summary>
        /// Per-slot flag copied into PosModel.m_translate by CreatPos; only the second chair of
        /// each pair in area 2 of hotel 0 sets it to true.
        /// </summary>
        public Dictionary<int, bool> m_dicVecTranslate;
        /// <summary>
        /// Within one SetData call every slot gets the same start point; only the pause and target
        /// points differ between slots.
        /// </summary>
        public Dictionary<int, Vector3> m_dicVecPosStart;
        public Dictionary<int, Vector3> m_dicVecPosTarget;
        public Dictionary<int, Vector3> m_dicVecPosPause;
        /// <summary>
        /// Rebuilt from scratch by each CanCreatData call and read by CreatPos, so it is only
        /// current right after CanCreatData.
        /// </summary>
        public List<int> m_lstPosFree;
        /// <summary>
        /// Anchor for every computed position; the formulas in SetData are offsets from it in grid
        /// cell units, while some hotel layouts use fixed coordinates instead.
        /// </summary>
        public Vector3 loaPos = new Vector3(0, -40, 0);
        /// <summary>
        /// Number of occupied slots counted by the last CanCreatData call, compared against
        /// M_CUSTOMMAX there.
        /// </summary>
        private int m_customHas;
        /// <summary>
        /// Compared with the occupied count, not the slot count: with five slots and a cap of 4,
        /// one slot always stays free once four are in use.
        /// </summary>
        public int M_CUSTOMMAX = 4;//控制最大客户量
        /// <summary>
        /// Type and id are kept so CanCreatData and CreatPos can give area 0 of type Befo its
        /// always-free single slot.
        /// </summary>
        private HotelTypeInfo m_typeInfo;
        private int m_id;
        /// <summary>
        /// Only empty collections are made here; no slot exists until SetData runs, and before then
        /// CanCreatData finds nothing free.
        /// </summary>
        public FirBackModel()
        {
            m_dicVecPosHas = new Dictionary<int, bool>();
            m_dicVecTranslate = new Dictionary<int, bool>();
            m_dicVecPosTarget = new Dictionary<int, Vector3>();
            m_dicVecPosPause = new Dictionary<int, Vector3>();
            m_dicVecPosStart = new Dictionary<int, Vector3>();
            m_lstPosFree = new List<int>();
        }
        public void OpenCheck()
        {

        }
        /// <summary>
        /// Runs only once per instance. If any slot already exists it returns after updating
        /// m_typeInfo and m_id, so a second call with another type or id keeps the first layout.
        /// Every position is derived from loaPos and grid.cellSize, so the grid must already have
        /// its final cell size when this is called.
        /// </summary>
        public void SetData(HotelTypeInfo typeInfo, int id, UnityEngine.UI.GridLayoutGroup grid)//设置数据
        {
            m_typeInfo = typeInfo;
            m_id = id;
            // Only hotel ids 0 and 1 have layouts. For any other id, areas 2 to 6 add no slots,
            // and area 0 keeps all three points at zero.
            int currentHotelId = Qarth.TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID;
            // The guard comes after m_typeInfo and m_id are assigned, so those fields always
            // reflect the latest call even when the slots do not.
            if (m_dicVecPosHas.Count > 0)
            {
                return;
            }
            switch (typeInfo)
            {
                // The id checks below are separate ifs, not else-ifs, but an id can only equal one
                // of them, so exactly one block runs (none for ids above 6).
                case HotelTypeInfo.Befo:
                    // A single slot 0. With loaPos (0,-40,0) and cell (200,100), hotel 0 gives
                    // start x -240, pause x 10 and target x 100 - 6.67 = 93.33, all at y -40 - 15
                    // - 10 = -65.
                    if (id.Equals(0))
                    {
                        Vector3 vectorSta = Vector3.zero;
                        Vector3 vectorPau = Vector3.zero;
                        Vector3 vectorTag = Vector3.zero;
                        switch (currentHotelId)
                        {
                            case 0:
                                vectorSta = new Vector3(loaPos.x - grid.cellSize.x * 1.2f, loaPos.y - (grid.cellSize.y * 3f / 20) - 10, loaPos.z);
                                vectorPau = new Vector3(loaPos.x + grid.cellSize.x / 20f, loaPos.y - (grid.cellSize.y * 3f / 20) - 10, loaPos.z);
                                vectorTag = new Vector3(loaPos.x - (-(grid.cellSize.x) / 2) - grid.cellSize.x * 1f / 30, loaPos.y - (grid.cellSize.y * 3f / 20) - 10, loaPos.z);

                                break;
                            case 1:
                                vectorSta = new Vector3(loaPos.x - grid.cellSize.x * 1.2f, loaPos.y - (grid.cellSize.y * 3f / 20) - 10, loaPos.z);
                                // Hotel 1 keeps the computed start and target but uses a fixed
                                // pause point.
                                vectorPau = new Vector3(-43, -74, 0);
                                vectorTag = new Vector3(loaPos.x - (-(grid.cellSize.x) / 2) - grid.cellSize.x * 1f / 30, loaPos.y - (grid.cellSize.y * 3f / 20) - 10, loaPos.z);
                                break;
                        }
                        m_dicVecPosStart.Add(0, vectorSta);
                        m_dicVecPosPause.Add(0, vectorPau);
                        m_dicVecPosTarget.Add(0, vectorTag);
                        m_dicVecPosHas.Add(0, false);
                        m_dicVecTranslate.Add(0, false);
                    }
                    // Hotel 0 gets five slots, 0 to 4; hotel 1 gets four, because the loop leaves
                    // SetData at i == 4.
                    if (id.Equals(1))//客户1和前台
                    {
                        Vector3 vectorSta = new Vector3(loaPos.x + (grid.cellSize.x * 3 / 8), loaPos.y, loaPos.z);//每个酒店前台位置纵坐标不一样
                        Vector3 vectorPau = Vector3.zero;
                        Vector3 vectorTag = Vector3.zero;
                        // The vectors are declared outside the loop, so any case not set in an
                        // iteration keeps the previous iteration's value.
                        for (int i = 0; i < 5; i++)
                        {
                            if (i < 3)
                            {
                                // With cell (200,100) the pause x for i = 0, 1, 2 is -4, 16 and 36
                                // (a tenth of the cell width per step, less a fiftieth), at y -40
                                // - 25 = -65.
                                vectorPau = new Vector3(loaPos.x + grid.cellSize.x * i / 10 - grid.cellSize.x / 50, loaPos.y - (grid.cellSize.y * 2 / 8), loaPos.z);
                                switch (currentHotelId)
                                {
                                    case 0:
                                        // Hotel 0 puts the target at the fixed height -43; hotel 1
                                        // makes the target equal to the pause point.
                                        vectorTag = new Vector3(loaPos.x + grid.cellSize.x * i / 10 - grid.cellSize.x / 50, -43, loaPos.z);
                                        break;
                                    case 1:
                                        vectorTag = new Vector3(loaPos.x + grid.cellSize.x * i / 10 - grid.cellSize.x / 50, loaPos.y - (grid.cellSize.y * 2 / 8), loaPos.z);
                                        break;
                                }
                            }
                            // Slot 3 sits at the fixed x -94.1 rather than continuing the i/10
                            // spacing.
                            if (i == 3)
                            {
                                vectorPau = new Vector3(-94.1f, loaPos.y - (grid.cellSize.y * 2 / 8), loaPos.z);
                                switch (currentHotelId)
                                {
                                    case 0:
                                        vectorTag = new Vector3(-94.1f, -43, loaPos.z);
                                        break;
                                    case 1:
                                        vectorTag = new Vector3(-94.1f, loaPos.y - (grid.cellSize.y * 2 / 8), loaPos.z);
                                        break;
                                }
                            }
                            // At i == 4 this switch either overrides slot 4's points (hotel 0) or
                            // ends SetData (hotel 1); for i below 4 it changes nothing.
                            switch (currentHotelId)
                            {
                                case 0:
                                    if (i == 4)
                                    {
                                        vectorPau = new Vector3(-167.2f, loaPos.y - (grid.cellSize.y * 2 / 8), loaPos.z);
                                        // Slot 4 of hotel 0 pauses at x -167.2 and ends at the
                                        // fixed point (-247.2, -61.5).
                                        vectorTag = new Vector3(-247.2f, -61.5f, 0);//停车区域  
                                    }
                                    break;
                                case 1:
                                    if (i == 4)
                                    {
                                        // This return exits SetData entirely, not just the loop;
                                        // nothing else in SetData follows for this id, so hotel 1
                                        // simply ends with slots 0 to 3.
                                        return;
                                    }
                                    break;
                            }
                            // All five dictionaries get the same key i here, which keeps them in
                            // step.
                            m_dicVecPosPause.Add(i, vectorPau);
                            m_dicVecPosTarget.Add(i, vectorTag);
                            m_dicVecPosHas.Add(i, false);
                            m_dicVecPosStart.Add(i, vectorSta);
                            m_dicVecTranslate.Add(i, false);
                        }

                    }
                    // Hotel 0 builds three tables with two chairs each, slots 0 to 5; hotel 1
                    // builds four slots, 0 to 3.
                    if (id.Equals(2))
                    {
                        // Starts at -1 and is incremented before each add, so the first slot is 0
                        // and the numbering stays contiguous across the nested loops.
                        int slotIndex = -1;
                        Vector3 vectorSta = new Vector3(loaPos.x + (grid.cellSize.x * 3 / 8), loaPos.y, loaPos.z);
                        Vector3 vectorPau = Vector3.zero;
                        Vector3 vectorTag = Vector3.zero;
                        switch (currentHotelId)
                        {
                            case 0:
                                for (int i = 0; i < 3; i++)
                                {
                                    if (i == 0)
                                    {
                                        for (int j = 0; j < 2; j++)//遍历每一个桌子
                                        {
                                            slotIndex++;
                                            // For table i == 0 with cell width 200: j = 0 gives x
                                            // 200 * 4.6 / 20 = 46, and j = 1 gives 200 * 2.0 / 20
                                            // = 20. The chair's target y is a tenth of the cell
                                            // height below loaPos, and its pause point shares the
                                            // same x.
                                            vectorTag = new Vector3(loaPos.x + grid.cellSize.x * (4.6f - 1.3f * j * 2) / 20, loaPos.y - grid.cellSize.y / 10 - 1, loaPos.z);//确定椅子纵坐标
                                            vectorPau = new Vector3(loaPos.x + grid.cellSize.x * (4.6f - 1.3f * j * 2) / 20, loaPos.y - (grid.cellSize.y * 2 / 8), loaPos.z);
                                            m_dicVecPosHas.Add(slotIndex, false);
                                            m_dicVecPosStart.Add(slotIndex, vectorSta);
                                            m_dicVecPosPause.Add(slotIndex, vectorPau);
                                            m_dicVecPosTarget.Add(slotIndex, vectorTag);
                                            // The first chair of each pair keeps the flag false
                                            // and the second sets it true; CreatPos passes this on
                                            // as m_translate.
                                            if (j == 0)
                                            {
                                                m_dicVecTranslate.Add(slotIndex, false);//不改变椅子位置
                                            }
                                            else
                                            {
                                                m_dicVecTranslate.Add(slotIndex, true);//改变朝向
                                            }
                                        }
                                    }
                                    if (i == 1)
                                    {
                                        for (int j = 0; j < 2; j++)//遍历每一个桌子
                                        {
                                            slotIndex++;
                                            // Tables 1 and 2 move left in steps of 1.5 * 2 = 3
                                            // twentieths of the cell width per chair and sit above
                                            // loaPos.y rather than below it.
                                            vectorTag = new Vector3(loaPos.x + grid.cellSize.x * (-1f - 1.5f * j * 2) / 20, loaPos.y + grid.cellSize.y * 1f / 10 - 4, loaPos.z);//确定椅子纵坐标
                                            vectorPau = new Vector3(loaPos.x + grid.cellSize.x * (-1f - 1.5f * j * 2) / 20, loaPos.y - (grid.cellSize.y * 2 / 8), loaPos.z);
                                            m_dicVecPosHas.Add(slotIndex, false);
                                            m_dicVecPosStart.Add(slotIndex, vectorSta);
                                            m_dicVecPosPause.Add(slotIndex, vectorPau);
                                            m_dicVecPosTarget.Add(slotIndex, vectorTag);
                                            if (j == 0)
                                            {
                                                m_dicVecTranslate.Add(slotIndex, false);//不改变椅子位置
                                            }
                                            else
                                            {
                                                m_dicVecTranslate.Add(slotIndex, true);//改变朝向
                                            }
                                        }
                                    }
                                    if (i == 2)
                                    {
                                        for (int j = 0; j < 2; j++)//遍历每一个桌子
                                        {
                                            slotIndex++;
                                            // Table 2 starts further left, at -5.2 twentieths;
                                            // with cell width 200 its chairs land at x -52 and
                                            // -82.
                                            vectorTag = new Vector3(loaPos.x + grid.cellSize.x * (-5.2f - 1.5f * j * 2) / 20, loaPos.y + grid.cellSize.y * 1f / 10 - 4, loaPos.z);//确定椅子纵坐标
                                            vectorPau = new Vector3(loaPos.x + grid.cellSize.x * (-5.2f - 1.5f * j * 2) / 20, loaPos.y - (grid.cellSize.y * 2 / 8), loaPos.z);
                                            m_dicVecPosHas.Add(slotIndex, false);
                                            m_dicVecPosStart.Add(slotIndex, vectorSta);
                                            m_dicVecPosPause.Add(slotIndex, vectorPau);
                                            m_dicVecPosTarget.Add(slotIndex, vectorTag);
                                            if (j == 0)
                                            {
                                                m_dicVecTranslate.Add(slotIndex, false);//不改变椅子位置
                                            }
                                            else
                                            {
                                                m_dicVecTranslate.Add(slotIndex, true);//改变朝向
                                            }
                                        }
                                    }
                                }
                                break;
                            case 1:
                                // Pause and target are the same fixed point: x 88 and 0 for i = 0
                                // and 1, then 60 - 176 = -116 and 60 - 264 = -204, all at y -80.
                                for (int i = 0; i < 4; i++)
                                {
                                    slotIndex++;
                                    if (i <= 1)
                                    {
                                        vectorPau = new Vector3(88 - 88 * i, -80, 0);
                                        vectorTag = vectorPau;
                                    }
                                    else
                                    {
                                        vectorPau = new Vector3(60 - 88 * i, -80, 0);
                                        vectorTag = vectorPau;
                                    }
                                    m_dicVecPosHas.Add(slotIndex, false);
                                    m_dicVecPosStart.Add(slotIndex, vectorSta);
                                    m_dicVecPosPause.Add(slotIndex, vectorPau);
                                    m_dicVecPosTarget.Add(slotIndex, vectorTag);
                                    m_dicVecTranslate.Add(slotIndex, false);
                                }
                                break;
                        }
                        
                    }
                    // Four slots for either hotel. Here the local vectorTag fills the pause
                    // dictionary and vectorPau fills the target dictionary.
                    if (id.Equals(3))
                    {
                        int slotIndex = -1;
                        Vector3 vectorSta = new Vector3(loaPos.x + (grid.cellSize.x * 3 / 8), loaPos.y, loaPos.z);
                        Vector3 vectorPau = Vector3.zero;
                        Vector3 vectorTag = Vector3.zero;
                        switch (currentHotelId)
                        {
                            case 0:
                                for (int i = 0; i < 2; i++)
                                {
                                    for (int j = 0; j < 2; j++)
                                    {
                                        slotIndex++;
                                        //此循环为确定桌子被座位的纵坐标
                                        if (i == 0)//桌子走位
                                        {
                                            // First row with cell (200,100): x 200 * 2 / 20 = 20
                                            // and 200 * 4.6 / 20 = 46. The local vectorPau is at y
                                            // -52.5 and vectorTag at y -70.
                                            vectorPau = new Vector3(loaPos.x + grid.cellSize.x * (2 + 2.6f * j) / 20, loaPos.y - (grid.cellSize.y * 1 / 8), loaPos.z);
                                            vectorTag = new Vector3(loaPos.x + grid.cellSize.x * (2 + 2.6f * j) / 20, loaPos.y - (grid.cellSize.y * 3 / 10), loaPos.z);
                                        }
                                        if (i == 1)
                                        {
                                            if (j == 0)
                                            {
                                                // For j == 0 the vectorPau x is 10 units left of
                                                // vectorTag; for j == 1 the two share the same x.
                                                vectorPau = new Vector3(loaPos.x + grid.cellSize.x * (-5.2f - 3 * j) / 20 + grid.cellSize.x * 1f / 20 - 10, loaPos.y - (grid.cellSize.y * 1 / 10), loaPos.z);
                                                vectorTag = new Vector3(loaPos.x + grid.cellSize.x * (-5.2f - 3 * j) / 20 + grid.cellSize.x * 1f / 20, loaPos.y - (grid.cellSize.y * 3 / 10), loaPos.z);
                                            }
                                            else
                                            {
                                                vectorPau = new Vector3(loaPos.x + grid.cellSize.x * (-5.2f - 3 * j) / 20 + grid.cellSize.x * 1f / 20, loaPos.y - (grid.cellSize.y * 1 / 10), loaPos.z);
                                                vectorTag = new Vector3(loaPos.x + grid.cellSize.x * (-5.2f - 3 * j) / 20 + grid.cellSize.x * 1f / 20, loaPos.y - (grid.cellSize.y * 3 / 10), loaPos.z);
                                            }
                                        }
                                        m_dicVecPosHas.Add(slotIndex, false);
                                        m_dicVecPosStart.Add(slotIndex, vectorSta);
                                        // vectorTag goes into the pause dictionary and vectorPau
                                        // into the target dictionary, so CreatPos hands out the
                                        // lower point as the pause.
                                        m_dicVecPosPause.Add(slotIndex, vectorTag);
                                        m_dicVecPosTarget.Add(slotIndex, vectorPau);
                                        m_dicVecTranslate.Add(slotIndex, false);
                                    }

                                }
                                break;
                            case 1:
                                for (int i = 0; i < 4; i++)
                                {
                                    slotIndex++;
                                    // Fixed positions 58 units apart: x 40, -18, -76, -134, with
                                    // the pause stored at y -65 and the target at y -55.
                                    vectorTag = new Vector3(40 - 58 * i, -65, 0);
                                    vectorPau = new Vector3(40 - 58 * i, -55, 0);
                                    m_dicVecPosHas.Add(slotIndex, false);
                                    m_dicVecPosStart.Add(slotIndex, vectorSta);
                                    m_dicVecPosPause.Add(slotIndex, vectorTag);
                                    m_dicVecPosTarget.Add(slotIndex, vectorPau);
                                    m_dicVecTranslate.Add(slotIndex, false);
                                }
                                break;
                        }
                    }
                    // Four slots for either hotel, again stored with vectorTag as the pause and
                    // vectorPau as the target.
                    if (id.Equals(4))
                    {
                        int slotIndex = -1;
                        Vector3 vectorSta = new Vector3(loaPos.x + (grid.cellSize.x * 3 / 8), loaPos.y, loaPos.z);
                        Vector3 vectorPau = Vector3.zero;
                        Vector3 vectorTag = Vector3.zero;
                        switch (currentHotelId)
                        {
                            case 0:
                                for (int i = 0; i < 4; i++)
                                {
                                    // With cell width 200 this is 10 * (0.8 - 3i), giving target x
                                    // 8, -22, -52 and -82. All four slots share the single pause
                                    // point computed on the next line.
                                    vectorPau = new Vector3(loaPos.x + grid.cellSize.x * (-5.2f - 1.5f * i * 2) / 20 + grid.cellSize.x * 6f / 20, loaPos.y - (grid.cellSize.y * 1 / 8), loaPos.z);
                                    vectorTag = new Vector3(loaPos.x + grid.cellSize.x * 2 / 10 - grid.cellSize.x / 50, loaPos.y - (grid.cellSize.y * 1 / 8), loaPos.z);
                                    slotIndex++;
                                    m_dicVecPosHas.Add(slotIndex, false);
                                    m_dicVecPosStart.Add(slotIndex, vectorSta);
                                    m_dicVecPosPause.Add(slotIndex, vectorTag);
                                    m_dicVecPosTarget.Add(slotIndex, vectorPau);
                                    m_dicVecTranslate.Add(slotIndex, false);
                                }
                                break;
                            case 1:
                                for (int i = 0; i < 4; i++)
                                {
                                    // Hotel 1: i = 0 and 1 give x 98 and -20; i = 2 and 3 give x
                                    // -180 and -230, where all share the stored pause point (-110,
                                    // -80).
                                    if (i <= 1)
                                    {
                                        vectorPau = new Vector3(98 - 118 * i, -20, loaPos.z);
                                        vectorTag = new Vector3(98 - 118 * i, -80, loaPos.z);
                                    }
                                    else
                                    {
                                        vectorPau = new Vector3(-80 - 50 * i, loaPos.y - (grid.cellSize.y * 1 / 8), loaPos.z);
                                        vectorTag = new Vector3(-110, -80, loaPos.z);
                                    }
                                    slotIndex++;
                                    m_dicVecPosHas.Add(slotIndex, false);
                                    m_dicVecPosStart.Add(slotIndex, vectorSta);
                                    m_dicVecPosPause.Add(slotIndex, vectorTag);
                                    m_dicVecPosTarget.Add(slotIndex, vectorPau);
                                    m_dicVecTranslate.Add(slotIndex, false);
                                }
                                break;
                        }
                    }
                    // Four slots for either hotel, with vectorTag stored as the pause and
                    // vectorPau as the target.
                    if (id.Equals(5))
                    {
                        int slotIndex = -1;
                        Vector3 vectorSta = new Vector3(loaPos.x + (grid.cellSize.x * 3 / 8), loaPos.y, loaPos.z);
                        Vector3 vectorPau = Vector3.zero;
                        Vector3 vectorTag = Vector3.zero;
                        switch (currentHotelId)
                        {
                            case 0:
                                for (int i = 0; i < 4; i++)
                                {
                                    // Only i = 0 and 1 keep this computed x; i = 2 and 3 are
                                    // replaced below with fixed x values. vectorTag's x is 0 for
                                    // those first two slots.
                                    vectorPau = new Vector3(loaPos.x + grid.cellSize.x * (-5.2f - 1.5f * i * 2) / 20 + grid.cellSize.x * 1f / 20 + 30, loaPos.y - (grid.cellSize.y * 1 / 8), loaPos.z);
                                    vectorTag = new Vector3(0, loaPos.y - (grid.cellSize.y * 1 / 8), loaPos.z);
                                    //桌子纵坐标不变
                                    if (i == 2)//在这个方向上的桌子需要调整位置
                                    {
                                        // Slot 2 targets x 72 and slot 3 targets x 147, each
                                        // pausing one unit to the right of its target.
                                        vectorPau = new Vector3(72, loaPos.y - (grid.cellSize.y * 1 / 8), loaPos.z);
                                        vectorTag = new Vector3(73, loaPos.y - (grid.cellSize.y * 1 / 8), loaPos.z);
                                    }
                                    if (i == 3)
                                    {
                                        vectorPau = new Vector3(147, loaPos.y - (grid.cellSize.y * 1 / 8), loaPos.z);
                                        vectorTag = new Vector3(148, loaPos.y - (grid.cellSize.y * 1 / 8), loaPos.z);
                                    }
                                    slotIndex++;
                                    m_dicVecPosHas.Add(slotIndex, false);
                                    m_dicVecPosStart.Add(slotIndex, vectorSta);
                                    m_dicVecPosPause.Add(slotIndex, vectorTag);
                                    m_dicVecPosTarget.Add(slotIndex, vectorPau);
                                    m_dicVecTranslate.Add(slotIndex, false);
                                }
                                break;
                            case 1:
                                for (int i = 0; i < 4; i++)
                                {
                                    // Hotel 1 uses fixed x -85, -143, -200 and -23, with the
                                    // stored pause at y -80 and the target at y -60.
                                    if (i == 0)
                                    {
                                        vectorPau = new Vector3(-85, -60, loaPos.z);
                                        vectorTag = new Vector3(-85, -80, loaPos.z);
                                    }
                                    if (i == 1)
                                    {
                                        vectorPau = new Vector3(-143, -60, loaPos.z);
                                        vectorTag = new Vector3(-143, -80, loaPos.z);
                                    }
                                    if (i == 2)
                                    {
                                        vectorPau = new Vector3(-200, -60, loaPos.z);
                                        vectorTag = new Vector3(-200, -80, loaPos.z);
                                    }
                                    if (i == 3)
                                    {
                                        vectorPau = new Vector3(-23, -60, loaPos.z);
                                        vectorTag = new Vector3(-23, -80, loaPos.z);
                                    }
                                    slotIndex++;
                                    m_dicVecPosHas.Add(slotIndex, false);
                                    m_dicVecPosStart.Add(slotIndex, vectorSta);
                                    m_dicVecPosPause.Add(slotIndex, vectorTag);
                                    m_dicVecPosTarget.Add(slotIndex, vectorPau);
                                    m_dicVecTranslate.Add(slotIndex, false);
                                }
                                break;
                        }
                        // Logs the slot count for this area, 4 for either hotel.
                        Debug.Log(m_dicVecPosHas.Count);
                    }
                    // Hotel 0 builds three computed slots plus a fourth fixed one (index 3); hotel
                    // 1 builds four fixed ones.
                    if (id.Equals(6))
                    {
                        int slotIndex = -1;
                        Vector3 vectorSta = new Vector3(loaPos.x + (grid.cellSize.x * 3 / 8), loaPos.y, loaPos.z);
                        Vector3 vectorPau = Vector3.zero;
                        Vector3 vectorTag = Vector3.zero;
                        switch (currentHotelId)
                        {
                            case 0:
                                for (int i = 0; i < 3; i++)
                                {

                                    // With cell width 200 the targets are x 10 * (-5 - 3i) + 200,
                                    // giving 150, 120 and 90. All three pause at x 100.
                                    vectorTag = new Vector3(loaPos.x + grid.cellSize.x * (-5f - 1.5f * i * 2) / 20 + 200, loaPos.y - (grid.cellSize.y * 1 / 8) - 10, loaPos.z);
                                    vectorPau = new Vector3(100, loaPos.y - (grid.cellSize.y * 1 / 8) - 10, loaPos.z);
                                    //桌子纵坐标不变                                 
                                    slotIndex++;
                                    m_dicVecPosHas.Add(slotIndex, false);
                                    m_dicVecPosStart.Add(slotIndex, vectorSta);
                                    m_dicVecPosPause.Add(slotIndex, vectorPau);
                                    m_dicVecPosTarget.Add(slotIndex, vectorTag);
                                    m_dicVecTranslate.Add(slotIndex, false);
                                }
                                //钢琴检车槽
                                slotIndex++;
                                // slotIndex is 3 here after the loop, so this slot follows the
                                // computed ones without a gap.
                                vectorPau = new Vector3(145, -60, loaPos.z);
                                vectorTag = new Vector3(145, -40, loaPos.z);
                                m_dicVecPosHas.Add(slotIndex, false);
                                m_dicVecPosStart.Add(slotIndex, vectorSta);
                                m_dicVecPosPause.Add(slotIndex, vectorPau);
                                m_dicVecPosTarget.Add(slotIndex, vectorTag);
                                m_dicVecTranslate.Add(slotIndex, false);
                                Debug.Log(m_dicVecPosHas.Count);
                                break;
                            case 1:
                                // Targets at x 90 and 20 for i = 0 and 1, then 140 - 240 = -100
                                // and 140 - 360 = -220. All pause at y -83.
                                for (int i = 0; i < 4; i++)
                                {
                                    if (i <= 1)
                                    {
                                        vectorPau = new Vector3(90 - 70 * i, -83, loaPos.z);
                                        vectorTag = new Vector3(90 - 70 * i, -45, loaPos.z);
                                    }
                                    else
                                    {
                                        vectorPau = new Vector3(140 - 120 * i, -83, loaPos.z);
                                        vectorTag = new Vector3(140 - 120 * i, -40, loaPos.z);
                                    }

                                    slotIndex++;
                                    m_dicVecPosHas.Add(slotIndex, false);
                                    m_dicVecPosStart.Add(slotIndex, vectorSta);
                                    m_dicVecPosPause.Add(slotIndex, vectorPau);
                                    m_dicVecPosTarget.Add(slotIndex, vectorTag);
                                    m_dicVecTranslate.Add(slotIndex, false);
                                }
                                break;
                        }
                    }
                    break;
                case HotelTypeInfo.Behi:
                    // Behi builds four identical slots sharing one start, pause and target, so
                    // only the occupied flag tells them apart.
                    Vector3 m_vectorSta = new Vector3(loaPos.x - (grid.cellSize.x / 5) - 10, loaPos.y - 5, loaPos.z);
                    // The target x grows with the hotel's star level: with cell width 200 and star
                    // level 7, x = 0 + 40 + 7 / 28 * 200 = 90. The star level is read once here,
                    // so later changes do not move existing slots.
                    Vector3 m_vectorTag = new Vector3(loaPos.x + (grid.cellSize.x / 5) + (Qarth.TMonoSingleton<FireHotel>.S.m_hotelView.m_model.m_starLevel / 28f) * (grid.cellSize.x), loaPos.y, loaPos.z);
                    Vector3 m_vectorPau = new Vector3(loaPos.x - (grid.cellSize.x / 5) - 10, loaPos.y, loaPos.z);//更改坐标只需要在此修改摆放位置的x轴坐标，会导致酒店摆放格子变成一列
                    int roomSlotIndex = -1;
                    for (int i = 0; i < 4; i++)
                    {
                        roomSlotIndex++;
                        m_dicVecPosHas.Add(roomSlotIndex, false);
                        m_dicVecPosStart.Add(roomSlotIndex, m_vectorSta);
                        m_dicVecPosPause.Add(roomSlotIndex, m_vectorPau);
                        m_dicVecPosTarget.Add(roomSlotIndex, m_vectorTag);
                        m_dicVecTranslate.Add(roomSlotIndex, false);
                    }
                    break;
            }

        }
        /// <summary>
        /// Must be called before each CreatPos, since it refills m_lstPosFree and m_customHas. It
        /// returns true only when some slot is free and fewer than M_CUSTOMMAX slots are occupied.
        /// Area 0 of type Befo always returns true.
        /// </summary>
        public bool CanCreatData()
        {
            bool hasFreeSlot = false;
            m_lstPosFree.Clear();
            m_customHas = 0;
            // Indexes by position rather than by key, relying on the contiguous keys 0 to Count
            // minus 1 that SetData creates.
            for (int i = 0; i < m_dicVecPosHas.Count; i++)
            {
                if (!m_dicVecPosHas[i])
                {
                    m_lstPosFree.Add(i);
                    hasFreeSlot = true;
                }
                else
                {
                    m_customHas++;
                }
            }
            // Area 0 of type Befo has a single slot that is forced free and offered again on every
            // call, so any number of models can share it regardless of the cap.
            if (m_typeInfo.Equals(HotelTypeInfo.Befo) && m_id.Equals(0))
            {
                m_dicVecPosHas[0] = false;
                m_lstPosFree.Clear();
                m_lstPosFree.Add(0);
                return true;
            }
            // With area 2 of hotel 0 (six slots) and four occupied, two slots are still listed as
            // free but the result is false.
            if (m_customHas >= M_CUSTOMMAX)
            {
                hasFreeSlot = false;
            }
            return hasFreeSlot;
        }
        /// <summary>
        /// m_lstPosFree must be non-empty, so this is only valid right after CanCreatData returned
        /// true. The chosen slot is marked occupied immediately, so a second call without
        /// CanCreatData can pick the same slot again.
        /// </summary>
        public PosModel CreatPos()
        {
            // Maps a float onto a list index: with three free entries Random.Range gives a value
            // in [-0.4, 2.4], which rounds to 0, 1 or 2. Every entry can be chosen and the result
            // never leaves the list; with one entry the range [-0.4, 0.4] always gives 0.
            int freeIndex = Mathf.RoundToInt(Random.Range(-0.4f, m_lstPosFree.Count - 0.6f));
            int slotIndex = m_lstPosFree[freeIndex];
            PosModel newPosModel = new PosModel()
            {
                m_index = slotIndex,
            };
            // Points are passed as separate x, y, z components into the PosModel's own position
            // objects, and m_index records the slot so LeavePos and CreatCallBack can find it
            // later.
            newPosModel.m_posTarget.SetVecPos(m_dicVecPosTarget[slotIndex].x, m_dicVecPosTarget[slotIndex].y, m_dicVecPosTarget[slotIndex].z);
            newPosModel.m_posPause.SetVecPos(m_dicVecPosPause[slotIndex].x, m_dicVecPosPause[slotIndex].y, m_dicVecPosPause[slotIndex].z);
            newPosModel.m_posStart.SetVecPos(m_dicVecPosStart[slotIndex].x, m_dicVecPosStart[slotIndex].y, m_dicVecPosStart[slotIndex].z);
            newPosModel.m_translate = m_dicVecTranslate[slotIndex];
            // Area 0 of type Befo never marks its slot as used, keeping it available for the next
            // model.
            if (m_typeInfo.Equals(HotelTypeInfo.Befo) && m_id.Equals(0))
            {
                m_dicVecPosHas[slotIndex] = false;
                return newPosModel;
            }
            m_dicVecPosHas[slotIndex] = true;
            return newPosModel;
        }
        /// <summary>
        /// Frees a slot handed out by CreatPos; the Dictionary indexer would add a new key for an
        /// unknown index, breaking the contiguous keys the index loops rely on.
        /// </summary>
        public void LeavePos(int index)
        {
            m_dicVecPosHas[index] = false;
        }
        /// <summary>
        /// Scans the keys for one equal to index and marks that slot occupied. If no key matches,
        /// slotIndex stays 0, so slot 0 is marked occupied instead.
        /// </summary>
        public void CreatCallBack(int index)//实例化回调，判断那些槽数据已经被使用
        {
            int slotIndex = 0;
            foreach (int key in m_dicVecPosHas.Keys)
            {
                if (key.Equals(index))
                {
                    slotIndex = key;
                }
            }
            m_dicVecPosHas[slotIndex] = true;
        }
        /// <summary>
        /// Rebuilds occupancy from the models that exist: every slot is cleared first, then each
        /// model's m_index is marked used through CreatCallBack. Duplicate indices just mark the
        /// same slot twice, and an empty list leaves every slot free.
        /// </summary>
        public void CheckBackViewCount(List<PosModel> posModels)//检查已经实例化的模型
        {
            // Clearing by position again relies on keys 0 to Count minus 1; it must run before the
            // marking loop or stale flags would survive.
            for (int i = 0; i < m_dicVecPosHas.Count; i++)
            {
                m_dicVecPosHas[i] = false;
            }
            for (int i = 0; i < posModels.Count; i++)
            {
                CreatCallBack(posModels[i].m_index);
            }
        }
    }
}
