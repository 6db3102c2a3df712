namespace Ixberex
{
    public static class DateFormatHelper
    {
        /// <summary>
        /// Seconds as "HH:mm:ss" (withHours) or "mm:ss" (minutes counted in full, e.g. 3725 ->
        /// "62:05"). Negative seconds count as 0.
        /// </summary>
        public static string FormatTime(int seconds, bool withHours)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }

            if (withHours)
            {
                return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
            }
            return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
        }
    }
}
