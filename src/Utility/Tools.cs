using System;
using System.IO;

namespace IXDENIA.Utility.Tools
{
    /// <summary>
    /// 通用工具
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// Key for the TripleDES ciphertext of connection passwords (24 characters).
        /// </summary>
        public const string PrivateKey = "IXDENIA@DAL#Conn$Key2026";

        /// <summary>
        /// 得到应用程序根目录下的路径
        /// </summary>
        /// <param name="path">相对路径，"/" 为根目录</param>
        /// <returns>物理路径</returns>
        public static string GetMapPath(string path)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path.TrimStart('/', '\\'));
        }
    }
}
