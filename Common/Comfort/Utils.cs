/*
 * Base64 helpers named by OrganizeBll: Base64String2Stream gives the bytes of a Base64 text.
 */
using System;

namespace Comfort.Common.Encryption
{
    public class Utils
    {
        public static Utils Instance { get; } = new Utils();

        public byte[] Base64String2Stream(string base64)
        {
            return Convert.FromBase64String(base64);
        }
    }
}
