/*
 * DES encryption of the sign-in record the client keeps (userlogin.dat). The key and IV are not
 * part of the code: they come from the program's configuration (appSettings "Token256" and "Iv",
 * eight characters each). Without them DESEncrypt throws and nothing is written.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Common.Security
{
    public static class Encryption
    {
        public static string Token256 => System.Configuration.ConfigurationManager.AppSettings["Token256"];

        public static string Iv => System.Configuration.ConfigurationManager.AppSettings["Iv"];

        /// <summary>
        /// The UTF-8 text DES-CBC encrypted with the given key and IV, as Base64.
        /// </summary>
        public static string DESEncrypt(string text, string key, string iv)
        {
            if (key == null || iv == null)
                throw new InvalidOperationException("No DES key/IV configured (appSettings Token256, Iv).");
            using (var des = DES.Create())
            using (var output = new MemoryStream())
            {
                des.Key = Encoding.UTF8.GetBytes(key);
                des.IV = Encoding.UTF8.GetBytes(iv);
                using (var stream = new CryptoStream(output, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    var bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
                    stream.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }
    }
}
