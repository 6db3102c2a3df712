namespace Ixberex
{
    /// <summary>
    /// Dirty flag shared by a saved data class and the objects it holds. DataClassHandler's
    /// auto-save writes the data when the flag is set and then clears it.
    /// </summary>
    public class DataDirtyRecorder
    {
        private bool m_IsDirty;

        public DataDirtyRecorder()
        {
        }

        internal bool isDirty
        {
            get { return m_IsDirty; }
        }

        internal void SetDirty()
        {
            m_IsDirty = true;
        }

        internal void ClearDirty()
        {
            m_IsDirty = false;
        }
    }
}
