// Stand-in for the game server: checks the `sign` query parameter of credit requests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ServerStandIn
{
    public static class SignChecker
    {
        /// <summary>
        /// sign = lowercase hex MD5 of signKey + "k1=v1&amp;...&amp;kn=vn" over every other parameter
        /// (decoded values), sorted by key ordinal, nothing between the key and the first pair.
        /// </summary>
        public static string Compute(string signKey, IEnumerable<KeyValuePair<string, string>> pairs)
        {
            var sb = new StringBuilder(signKey);
            bool first = true;
            foreach (var pair in pairs.Where(p => p.Key != "sign").OrderBy(p => p.Key, StringComparer.Ordinal))
            {
                if (!first)
                {
                    sb.Append('&');
                }
                first = false;
                sb.Append(pair.Key).Append('=').Append(pair.Value);
            }
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(sb.ToString()));
            return Convert.ToHexStringLower(hash);
        }

        public static bool IsValid(string signKey, StandInRequest request)
        {
            string sign = request.Get("sign");
            if (string.IsNullOrEmpty(sign))
            {
                return false;
            }
            return string.Equals(sign, Compute(signKey, request.Pairs), StringComparison.Ordinal);
        }
    }
}
