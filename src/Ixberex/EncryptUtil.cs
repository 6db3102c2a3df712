using System.Security.Cryptography;
using System.Text;

namespace Ixberex
{
    public static class EncryptUtil
    {
        /// <summary>
        /// MD5 of the UTF-8 bytes as 32 lowercase hex digits. Null hashes as "".
        /// </summary>
        public static string Md532(string text)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text ?? ""));
            StringBuilder sb = new StringBuilder(32);
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
