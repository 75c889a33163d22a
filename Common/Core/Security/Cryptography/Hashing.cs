/*
 * Hashes of texts the client keeps instead of the texts themselves.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Core.Security.Cryptography
{
    public static class Hashing
    {
        /// <summary>
        /// MD5 of the UTF-8 text as 32 lower-case hex digits.
        /// </summary>
        public static string MD5(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)).Select(b => b.ToString("x2")));
            }
        }
    }
}
