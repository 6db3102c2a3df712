namespace Ixberex
{
    /// <summary>
    /// Base of a data class saved by DataClassHandler&lt;T&gt;: InitWithEmptyData fills a first-run
    /// instance, OnDataLoadFinish runs after every load (first run included).
    /// </summary>
    public abstract class IDataClass : DataDirtyHandler
    {
        /// <summary>
        /// Called on a fresh instance when there is no saved file. The base marks the new data
        /// dirty, so the first auto-save writes it.
        /// </summary>
        public virtual void InitWithEmptyData()
        {
            SetDataDirty();
        }

        /// <summary>
        /// Called after loading, before anyone reads the data. The base has nothing to rebuild.
        /// </summary>
        public virtual void OnDataLoadFinish()
        {
        }
    }
}
