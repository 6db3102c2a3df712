/*
 * Two data holders for reward info whose text and image fields arrive as small JSON-like strings.
 * Each getter returns null for a null or empty field. Otherwise it removes double quotes and
 * braces, splits on commas, and returns the part of the first piece after its first colon.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class Amazon_Moment_Reward_Data
    {
        public string rewardNotificationText;
        public string rewardNotificationUrl;
        public string rewardImageUrl;
        public string campaignEndDate;

        public string GetImageUrl()
        {
            if (string.IsNullOrEmpty(rewardImageUrl))
            {
                return null;
            }

            // Example: {"img":"x:y"} becomes img:x:y, and cutting after the first colon gives x:y,
            // so later colons survive. With no colon, IndexOf gives -1 and the whole first piece
            // is returned. A comma inside the value cuts it short.
            string cleaned = rewardImageUrl.Replace("\"", "").Replace("{", "").Replace("}", "");
            List<string> parts = Helper.String2ListString(cleaned, ",");
            int colonIndex = parts[0].IndexOf(":");
            return parts[0].Substring(colonIndex + 1);
        }
    }

    public class Amazon_Moment_RewardInfo_Data
    {
        public string rewardNotificationText;
        public string rewardImageUrl;
        public int remainingRewardCount;
        public int remainingRewardCountInCurrentMonth;
        public int remainingConsumptionCount;
        public int remainingActionCount;

        /// <summary>
        /// Same parsing as GetImageUrl, applied to the notification text.
        /// </summary>
        public string GetNotificationText()
        {
            if (string.IsNullOrEmpty(rewardNotificationText))
            {
                return null;
            }

            string cleaned = rewardNotificationText.Replace("\"", "").Replace("{", "").Replace("}", "");
            List<string> parts = Helper.String2ListString(cleaned, ",");
            int colonIndex = parts[0].IndexOf(":");
            return parts[0].Substring(colonIndex + 1);
        }

        public string GetImageUrl()
        {
            if (string.IsNullOrEmpty(rewardImageUrl))
            {
                return null;
            }

            string cleaned = rewardImageUrl.Replace("\"", "").Replace("{", "").Replace("}", "");
            List<string> parts = Helper.String2ListString(cleaned, ",");
            int colonIndex = parts[0].IndexOf(":");
            return parts[0].Substring(colonIndex + 1);
        }
    }
}
