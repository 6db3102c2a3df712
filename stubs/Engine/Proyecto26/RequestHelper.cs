// Stand-in for the Proyecto26 REST client's RequestHelper (the library is not here): what to send.
using System.Collections.Generic;

namespace Proyecto26
{
    public class RequestHelper
    {
        private Dictionary<string, string> m_Params;
        private Dictionary<string, string> m_Headers;

        public string Uri { get; set; }
        public string Method { get; set; }

        // Appended to Uri as a query, in insertion order, each value escaped like UnityWebRequest.EscapeURL.
        public Dictionary<string, string> Params
        {
            get { return m_Params ?? (m_Params = new Dictionary<string, string>()); }
            set { m_Params = value; }
        }

        public Dictionary<string, string> Headers
        {
            get { return m_Headers ?? (m_Headers = new Dictionary<string, string>()); }
            set { m_Headers = value; }
        }

        // Seconds per attempt; null or 0 means no limit.
        public int? Timeout { get; set; }

        // Further attempts after a network failure or timeout.
        public int Retries { get; set; }

        public float RetrySecondsDelay { get; set; }
        public string ContentType { get; set; } = "application/json";
        public string BodyString { get; set; }
        public byte[] BodyRaw { get; set; }
        public bool EnableDebug { get; set; }
    }
}
