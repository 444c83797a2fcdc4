/*
 * Converts strings to and from Base64 text encrypted with DES under one fixed key and IV. Both
 * directions use UTF-8, and EncryptString's output is the form DecryptString expects.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ReadWriteIni
{
    class EncryptionHelper
    {
        static readonly Byte[] ArrKey = new Byte[8] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
        static readonly Byte[] ArrIv = new Byte[8] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        /// <summary>
        /// 对字符串解密
        /// </summary>
        public static string DecryptString(string sString)
        {
            // Null or empty input returns an empty string without any decryption.
            if (sString == null || "".Equals(sString))
            {
                return "";
            }
            Byte[] inputByteArray = new Byte[sString.Length];
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            DES.Key = ArrKey;
            DES.IV = ArrIv;
            inputByteArray = Convert.FromBase64String(sString);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, DES.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            cs.Close();
            ms.Close();
            // MemoryStream.ToArray still returns the data after the stream is closed, so reading
            // it after Close is valid.
            return Encoding.UTF8.GetString(ms.ToArray());
        }


        /// <summary>
        /// 对字符串加密
        /// </summary>
        public static string EncryptString(string sString)
        {
            // An empty string comes back unchanged rather than encrypted, matching DecryptString's
            // empty case.
            if (sString.Equals(string.Empty)) return sString;
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            DES.Key = ArrKey;
            DES.IV = ArrIv;
            byte[] inputByteArray = Encoding.UTF8.GetBytes(sString);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, DES.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock pads and writes the last 8-byte DES block. A 5-byte UTF-8 string
            // becomes 8 bytes, or 12 Base64 characters. An 8-byte string gets a full extra block,
            // giving 16 bytes.
            cs.FlushFinalBlock();
            cs.Close();
            ms.Close();
            return Convert.ToBase64String(ms.ToArray());
        }
    }
}
