namespace Ixberex
{
    /// <summary>
    /// State shared by every MonoBehaviour singleton.
    /// </summary>
    public static class MonoSingleton
    {
        /// <summary>
        /// True once the application has started to quit (set from TMonoSingleton's
        /// OnApplicationQuit), so late callers can skip work on objects being torn down.
        /// </summary>
        public static bool isApplicationQuit { get; internal set; }
    }
}
