/*
 * Encrypts strings with DES to Base64 and decrypts them back, using a key string and an IV held in
 * static fields. Both methods write the bytes through a CryptoStream into a MemoryStream. On any
 * exception they return their input unchanged, so a failure shows only as the input coming back as
 * it was.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Norronor.Core.Utils
{
    public class Encrypt
    {
        private static byte[] Keys =
            { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        private static string encryptKey = "XXXXXXXX";

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="encryptString">需要加密的内容</param>
        /// <returns>加密后的内容</returns>
        public static string EncryptDES(string encryptString)
        {

            try
            {
                // Only the UTF-8 bytes of the first eight characters form the key, which is the
                // eight-byte length DES takes.
                byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
                byte[] rgbIV = Keys;
                byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
                DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock pads and writes the last block, so output length is the input
                // rounded up to the next multiple of 8. For example, 5 bytes become 8 and encode
                // to 12 Base64 characters, while 8 bytes become 16.
                cStream.FlushFinalBlock();
                return Convert.ToBase64String(mStream.ToArray());
            }
            catch
            {
                return encryptString;
            }

        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="decryptString">需要解密的内容</param>
        /// <returns>解密后的内容</returns>
        public static string DecryptDES(string decryptString)
        {
            try
            {
                byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey);
                byte[] rgbIV = Keys;
                // Text that is not Base64 throws FormatException here, and the catch then returns
                // it as is.
                byte[] inputByteArray = Convert.FromBase64String(decryptString);
                DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                // Decrypted bytes are read as UTF-8, matching how EncryptDES turned the text into
                // bytes.
                return Encoding.UTF8.GetString(mStream.ToArray());
            }
            catch
            {
                return decryptString;
            }
        }
    }

}
