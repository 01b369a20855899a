/*
 * Encrypts and decrypts strings with AES-256 in CBC mode with PKCS7 padding, and carries the
 * ciphertext as Base64. Both methods build the cipher with the same settings and the same fixed
 * IV, so text from AESEncrypt256 decrypts only with the same key. Encryption lets its errors
 * propagate, while decryption turns any failure into an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Security
{
    public class cAES
    {
        /// <summary>
        /// 문자열을 AES256 방식으로 암호화하는 함수
        /// </summary>
        /// <param name="Input">문자열</param>
        /// <param name="key">암호키</param>
        /// <returns>암호화된 문자열</returns>
        public static string AESEncrypt256(string Input, string key)
        {
            var aes = new RijndaelManaged();
            aes.KeySize = 256;
            aes.BlockSize = 128;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            // The key's UTF-8 bytes are used as the key directly, so the key must encode to a
            // length Rijndael accepts; 32 bytes matches KeySize 256, and any other accepted length
            // changes the key size.
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = new byte[16];
            var encrypt = aes.CreateEncryptor(aes.Key, aes.IV);
            byte[] xBuff = null;
            using (var ms = new MemoryStream())
            {
                // This inner using must close before ToArray, because disposing the CryptoStream
                // writes the final padded block; without it the output would lack its last block.
                using (var cs = new CryptoStream(ms, encrypt, CryptoStreamMode.Write))
                {
                    byte[] xXml = Encoding.UTF8.GetBytes(Input);
                    cs.Write(xXml, 0, xXml.Length);
                }
                xBuff = ms.ToArray();
            }
            return Convert.ToBase64String(xBuff);
        }

        /// <summary>
        /// 문자열을 AES256 방식으로 복호화 하는 함수
        /// </summary>
        /// <param name="Input">문자열</param>
        /// <param name="key">암호키</param>
        /// <returns>복호화된 문자열</returns>
        public static string AESDecrypt256(string Input, string key)
        {
            var aes = new RijndaelManaged();
            aes.KeySize = 256;
            aes.BlockSize = 128;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = new byte[16];
            var decrypt = aes.CreateDecryptor();
            byte[] xBuff = null;

            try
            {
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, decrypt, CryptoStreamMode.Write))
                    {
                        byte[] xXml = Convert.FromBase64String(Input);
                        cs.Write(xXml, 0, xXml.Length);
                    }
                    xBuff = ms.ToArray();
                }
            }
            catch (Exception)
            {
                // Bad Base64, a wrong key and broken padding all end up here.
                return string.Empty;
            }

            return Encoding.UTF8.GetString(xBuff);
        }
    }
}
