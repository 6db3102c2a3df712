// Stand-in for the game server and the remote-config server: one parsed HTTP request.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace ServerStandIn
{
    public class StandInRequest
    {
        static readonly string[] s_CommonParams = { "device_id", "platform", "package_name", "version_code", "timestamp", "sign" };

        readonly List<KeyValuePair<string, string>> m_Pairs = new List<KeyValuePair<string, string>>();
        readonly Dictionary<string, string> m_Params = new Dictionary<string, string>(StringComparer.Ordinal);

        public string Method { get; }
        public string Path { get; }
        public string RawQuery { get; }
        public bool HasDuplicateKey { get; }

        public IReadOnlyList<KeyValuePair<string, string>> Pairs { get { return m_Pairs; } }

        public StandInRequest(string method, string rawUrl)
        {
            Method = method;
            string target = string.IsNullOrEmpty(rawUrl) ? "/" : rawUrl;
            int q = target.IndexOf('?');
            Path = q < 0 ? target : target.Substring(0, q);
            RawQuery = q < 0 ? "" : target.Substring(q + 1);

            foreach (string part in RawQuery.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = part.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? part : part.Substring(0, eq));
                string value = eq < 0 ? "" : WebUtility.UrlDecode(part.Substring(eq + 1));
                if (m_Params.ContainsKey(key))
                {
                    HasDuplicateKey = true;
                    continue;
                }
                m_Params.Add(key, value);
                m_Pairs.Add(new KeyValuePair<string, string>(key, value));
            }
        }

        /// <summary>The decoded value of a query parameter, or null when it is absent.</summary>
        public string Get(string key)
        {
            string value;
            return m_Params.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>Path plus the parameters that are not common to every request, shortened for the log.</summary>
        public string Describe()
        {
            var sb = new StringBuilder();
            foreach (var pair in m_Pairs)
            {
                if (Array.IndexOf(s_CommonParams, pair.Key) >= 0)
                {
                    continue;
                }
                if (sb.Length > 0)
                {
                    sb.Append('&');
                }
                string value = pair.Value.Length > 24 ? pair.Value.Substring(0, 24) + "…" : pair.Value;
                sb.Append(pair.Key).Append('=').Append(value);
            }
            if (sb.Length > 160)
            {
                sb.Length = 160;
                sb.Append('…');
            }
            return sb.Length == 0 ? Path : Path + "?" + sb;
        }
    }
}
