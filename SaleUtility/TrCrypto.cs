/*
 * Hashes a passphrase once in the constructor. The resulting key serves every later Encryption and
 * Decryption call, and each call builds its own Triple DES object, so text encrypted under one
 * passphrase decrypts only under the same one.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace SaleUtility
{
    /// <summary>
    /// Triple DES (ECB, PKCS7) under the MD5 hash of the key; cipher text is Base64 of the UTF-8
    /// text.
    /// </summary>
    public class TrCrypto
    {
        private readonly byte[] key;

        public TrCrypto(string key)
        {
            using (MD5 md5 = MD5.Create())
            {
                // MD5 gives 16 bytes, which Triple DES takes as a two-key key, with the first 8
                // bytes reused as the third key.
                this.key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
        }

        public string Encryption(string text)
        {
            return Convert.ToBase64String(transform(Encoding.UTF8.GetBytes(text), true));
        }

        public string Decryption(string text)
        {
            return Encoding.UTF8.GetString(transform(Convert.FromBase64String(text), false));
        }

        private byte[] transform(byte[] data, bool encrypt)
        {
            using (TripleDES des = TripleDES.Create())
            {
                des.Key = key;
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform transform = encrypt ? des.CreateEncryptor() : des.CreateDecryptor())
                {
                    // PKCS7 pads to whole 8-byte blocks: 5 bytes of text give 8 bytes of cipher,
                    // and 8 bytes give 16.
                    return transform.TransformFinalBlock(data, 0, data.Length);
                }
            }
        }
    }
}
