// Stand-in for the Qarth framework's save-data base classes: DataDirtyRecorder (one flag shared by the objects of a
// save), DataDirtyHandler (a saved object that marks its recorder dirty when it changes) and IDataClass (the root
// object of a save, loaded and saved by DataClassHandler<T>).
using System;

namespace Qarth
{
    public class DataDirtyRecorder
    {
        bool m_IsDirty;

        public bool isDirty { get { return m_IsDirty; } }
        public void SetDirty() { m_IsDirty = true; }
        public void ClearDirty() { m_IsDirty = false; }
    }

    [Serializable]
    public class DataDirtyHandler
    {
        [NonSerialized] protected DataDirtyRecorder m_Recorder;
        [NonSerialized] bool m_IsDirty;

        public void SetDirtyRecorder(DataDirtyRecorder recorder) { m_Recorder = recorder; }

        /// <summary>Marks the save this object belongs to as changed; the auto save writes it within seconds.</summary>
        public void SetDataDirty()
        {
            if (m_Recorder != null) m_Recorder.SetDirty();
            else m_IsDirty = true;
        }

        /// <summary>True when this object or its recorder has unsaved changes.</summary>
        public bool IsDataDirty() { return m_IsDirty || (m_Recorder != null && m_Recorder.isDirty); }

        public void ClearDataDirty()
        {
            m_IsDirty = false;
            if (m_Recorder != null) m_Recorder.ClearDirty();
        }
    }

    /// <summary>The root of one save file. A first run (no file) makes it and calls InitWithEmptyData; every run
    /// then calls OnDataLoadFinish once the data is in place.</summary>
    [Serializable]
    public abstract class IDataClass : DataDirtyHandler
    {
        public virtual void InitWithEmptyData() { }
        public virtual void OnDataLoadFinish() { }
    }
}
