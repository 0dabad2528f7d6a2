/*
 * Encrypts and decrypts text with TripleDES in ECB mode with PKCS7 padding, turning UTF-8 bytes
 * into Base64 and back. Both directions build their cipher through Create, so the same key string
 * must be used for both.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace IXDENIA.Utility.Tools
{
    /// <summary>
    /// 加密解密帮助类
    /// </summary>
    public static class CryptographyHelper
    {
        /// <summary>
        /// TripleDES加密
        /// </summary>
        /// <param name="key">24个字符的密钥</param>
        /// <param name="text">明文</param>
        /// <returns>Base64密文</returns>
        public static string TripleDESEncryptor(string key, string text)
        {
            using (TripleDES des = Create(key))
            {
                // ECB with no IV means the same text and key always give the same Base64.
                return Convert.ToBase64String(des.EncryptEcb(Encoding.UTF8.GetBytes(text), PaddingMode.PKCS7));
            }
        }

        /// <summary>
        /// TripleDES解密
        /// </summary>
        /// <param name="key">24个字符的密钥</param>
        /// <param name="cipherText">Base64密文</param>
        /// <returns>明文</returns>
        public static string TripleDESDecryptor(string key, string cipherText)
        {
            using (TripleDES des = Create(key))
            {
                // Invalid Base64 throws in FromBase64String, and a wrong key or altered text
                // usually fails the padding check and throws.
                return Encoding.UTF8.GetString(des.DecryptEcb(Convert.FromBase64String(cipherText), PaddingMode.PKCS7));
            }
        }

        private static TripleDES Create(string key)
        {
            TripleDES des = TripleDES.Create();
            // The key is the UTF-8 bytes of the string, and TripleDES accepts only 16 or 24 bytes,
            // so a 24-character ASCII key fits and other lengths throw here.
            des.Key = Encoding.UTF8.GetBytes(key);
            return des;
        }
    }
}
