/*
 * Holds start, target and pause positions with an index and a translate flag, and hooks the player
 * info dirty recorder so changes can be tracked.
 */
using Qarth;
namespace SydaTia.Game
{
    public class PosModel : DataDirtyHandler
    {
        public VecPos m_posStart = new VecPos();
        public VecPos m_posTarget = new VecPos();
        public VecPos m_posPause = new VecPos();
        public int m_index;
        public bool m_translate;
        public PosModel()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }
    }
}
