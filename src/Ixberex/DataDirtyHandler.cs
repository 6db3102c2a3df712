namespace Ixberex
{
    /// <summary>
    /// Base of the saved objects: SetDataDirty marks the recorder given to SetDirtyRecorder.
    /// Nothing here is public data, so the JSON of a saved object holds only its own fields.
    /// </summary>
    public class DataDirtyHandler
    {
        protected DataDirtyRecorder m_Recorder;

        public void SetDirtyRecorder(DataDirtyRecorder recorder)
        {
            m_Recorder = recorder;
        }

        /// <summary>
        /// Marks the recorder dirty. Without a recorder (e.g. while JSON is being read) nothing is
        /// marked.
        /// </summary>
        public void SetDataDirty()
        {
            if (m_Recorder != null)
            {
                m_Recorder.SetDirty();
            }
        }

        internal DataDirtyRecorder GetDirtyRecorder()
        {
            return m_Recorder;
        }
    }
}
