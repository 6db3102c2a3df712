namespace Ixberex
{
    /// <summary>
    /// Plain-class singleton. The first read of S creates the one instance and calls its
    /// OnSingletonInit; S can be read through the derived name too (EventSystem.S).
    /// </summary>
    public abstract class TSingleton<T> where T : TSingleton<T>, new()
    {
        private static T m_Instance;

        public static T S
        {
            get
            {
                if (m_Instance == null)
                {
                    // Stored before OnSingletonInit, so an init that reads S gets this instance.
                    m_Instance = new T();
                    m_Instance.OnSingletonInit();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Called once, right after the instance is created. The base has nothing to set up.
        /// </summary>
        public virtual void OnSingletonInit()
        {
        }
    }
}
