/*
 * Turns a configured password string into ASCII bytes, first trying to read it as Base64 text
 * encrypted with DES under the built-in key and IV. If the text is not valid Base64 or fails to
 * decrypt, Decrypt returns the input unchanged, so a plain password passes through as it is.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Prironor.Api.Ufx.Extend
{
    public static class Tool
    {
        //只支持8个字节长度
        private const string PK = "PK_PLACE";
        private const string IV = "IV_PLACE";

        /// <summary>
        /// Null, empty or whitespace input yields null. For example, "abc" is not valid Base64
        /// because its length is not a multiple of 4, so Decrypt returns it and the result is the
        /// bytes 97, 98, 99.
        /// </summary>
        public static byte[] PwdString2Byte(this string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return null;
            }

            string login_passwd = Decrypt(str);

            byte[] password = null;
            if (string.IsNullOrEmpty(login_passwd))
            {
                // An empty decryption result falls back to the raw input. ASCII encoding turns any
                // non-ASCII character into '?'.
                password = Encoding.ASCII.GetBytes(str);
            }
            else
            {
                password = Encoding.ASCII.GetBytes(login_passwd);
            }

            return password;
        }

        /// <summary>  
        /// 解密字符串  
        /// </summary>  
        /// <param name="encryptedString">解Base64密字符串</param>  
        /// <returns>返回解密后的字符串</returns>  
        public static string Decrypt(string encryptedString)
        {
            //Convert Key and IV string to byte arrays
            byte[] key = Encoding.Default.GetBytes(PK);
            byte[] iv = Encoding.Default.GetBytes(IV);

            //Instance for DES
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            using (MemoryStream mStream = new MemoryStream())
            {
                //Decode from Base64 to byte array
                byte[] buffer;
                try
                {
                    buffer = Convert.FromBase64String(encryptedString);
                }
                catch
                {
                    // A null string also lands here, since FromBase64String throws for it, so the
                    // method returns null.
                    return encryptedString;
                }
                
                try
                {
                    // Decryption writes through the CryptoStream into mStream. FlushFinalBlock
                    // processes the last block and strips padding, and a wrong key or bad padding
                    // surfaces as an exception caught below.
                    using (CryptoStream cStream = new CryptoStream(mStream, des.CreateDecryptor(key, iv), CryptoStreamMode.Write))
                    {
                        cStream.Write(buffer, 0, buffer.Length);
                        cStream.FlushFinalBlock();
                    }

                    // Decrypted bytes are decoded with the default encoding, and PwdString2Byte
                    // then re-encodes them as ASCII.
                    return Encoding.Default.GetString(mStream.ToArray());
                }
                catch (Exception)
                {
                    return encryptedString;
                }
            }
        }
    }
}
