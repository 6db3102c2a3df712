// Stands in for the analytics SDKs (custom events and the "Satori" events): every event is
// written to the log instead of being sent.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Writes each event as one log line of its id plus optional detail; a dictionary becomes
    /// comma-joined key=value pairs in enumeration order, and a null or empty label or dictionary
    /// adds no detail.
    /// </summary>
    public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
    {
        public void CustomEvent(string eventId, string label = null)
        {
            Report(eventId, string.IsNullOrEmpty(label) ? "" : label);
        }

        public void CustomEventDic(string eventId, Dictionary<string, string> values)
        {
            StringBuilder sb = new StringBuilder();
            if (values != null)
            {
                foreach (KeyValuePair<string, string> pair in values)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(pair.Key).Append('=').Append(pair.Value);
                }
            }
            Report(eventId, sb.ToString());
        }

        public void SatoriEvt_CheckIn(string day)
        {
            Report("satori_check_in", day);
        }

        public void SatoriEvt_FirstGetCoin()
        {
            Report("satori_first_get_coin", "");
        }

        public void SatoriEvt_GetCoin()
        {
            Report("satori_get_coin", "");
        }

        public void SatoriEvt_UserLogin(string userId, string source, string type, string extra)
        {
            Report("satori_user_login", string.Format("{0}, {1}, {2}, {3}", userId, source, type, extra));
        }

        private static void Report(string eventId, string detail)
        {
            Debug.Log(string.Format("[SDK stand-in: analytics] event {0}{1}", eventId,
                string.IsNullOrEmpty(detail) ? "" : " (" + detail + ")"));
        }
    }
}
