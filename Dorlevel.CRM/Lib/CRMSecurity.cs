using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Dorlevel.Framework.Types;

namespace Dorlevel.CRM.Lib
{
    public static class CRMSecurity
    {
        private const string AesKeySetting = "crm.security.aes_key";

        /// <summary>
        /// Encrypts (encrypt true) or decrypts text with AES; the key is the SHA-256 of the
        /// appSettings value crm.security.aes_key. The cipher text is Base64 of the random IV
        /// followed by the encrypted UTF-8 bytes. Used for the stored SMTP passwords and the
        /// remember-me cookie.
        /// </summary>
        public static string GetAes(this string text, bool encrypt = false)
        {
            if (text == null)
                return null;
            using (var aes = Aes.Create())
            {
                aes.Key = AesKey();
                if (encrypt)
                {
                    aes.GenerateIV();
                    using (var encryptor = aes.CreateEncryptor())
                    {
                        var plain = Encoding.UTF8.GetBytes(text);
                        var cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                        return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
                    }
                }
                var data = Convert.FromBase64String(text);
                var ivLength = aes.BlockSize / 8;
                aes.IV = data.Take(ivLength).ToArray();
                using (var decryptor = aes.CreateDecryptor())
                {
                    var plain = decryptor.TransformFinalBlock(data, ivLength, data.Length - ivLength);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        /// <summary>
        /// The SHA-512 of the UTF-8 text as lower-case hex: how party passwords are stored.
        /// </summary>
        public static string CalculateSha512(string text)
        {
            using (var sha = SHA512.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                return string.Concat(hash.Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// Whether the plain text's SHA-512 is the stored hex hash (in either case).
        /// </summary>
        public static bool CompareSha512(string plain, string hash)
        {
            if (plain == null || hash == null)
                return false;
            return string.Equals(CalculateSha512(plain), hash, StringComparison.OrdinalIgnoreCase);
        }

        private static byte[] AesKey()
        {
            var setting = NAppSettings.ReadSetting<string>(AesKeySetting, null);
            if (setting == null)
                throw new ConfigurationErrorsException("appSettings has no " + AesKeySetting);
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(setting));
            }
        }
    }
}
