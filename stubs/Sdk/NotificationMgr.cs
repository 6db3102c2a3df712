// Stands in for the local notification SDK: scheduling and clearing are written to the log.
using UnityEngine;

namespace Ixberex
{
    public class NotificationMgr : TMonoSingleton<NotificationMgr>
    {
        public void CleanNotification()
        {
            Debug.Log("[SDK stand-in: notifications] cleared all scheduled notifications");
        }

        public void SendNotification(string title, string msg, int hour)
        {
            Debug.Log(string.Format("[SDK stand-in: notifications] scheduled at {0}:00: \"{1}\" / \"{2}\"",
                hour, title, msg));
        }
    }
}
