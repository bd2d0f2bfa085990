using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace Prironor.Common.Extend
{
    /// <summary>
    /// Date/time and number conversions, exchange-code mappings, password encryption and
    /// object copy helpers shared by the API, business and screen parts.
    /// </summary>
    public static class Util
    {
        #region 日期时间
        /// <summary>yyyyMMdd → date; 0 or an invalid value gives DateTime.MinValue.</summary>
        public static DateTime IntToDate(int date)
        {
            DateTime result;
            if (DateTime.TryParseExact(date.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return result;
            return DateTime.MinValue;
        }

        /// <summary>date → yyyyMMdd.</summary>
        public static int DateToInt(this DateTime date)
        {
            return date.Year * 10000 + date.Month * 100 + date.Day;
        }

        /// <summary>yyyyMMdd and HHmmss → date and time.</summary>
        public static DateTime IntToDateTime(int date, int time)
        {
            return IntToDate(date).AddHours(time / 10000).AddMinutes(time / 100 % 100).AddSeconds(time % 100);
        }

        /// <summary>time of day → HHmmss.</summary>
        public static int TimeToInt(DateTime time)
        {
            return time.Hour * 10000 + time.Minute * 100 + time.Second;
        }

        /// <summary>date and time → yyyyMMddHHmmss.</summary>
        public static long TimeToLong(DateTime time)
        {
            return (long)DateToInt(time) * 1000000 + TimeToInt(time);
        }

        /// <summary>yyyyMMddHHmmss → date and time.</summary>
        public static DateTime LongToTime(long time)
        {
            return IntToDateTime((int)(time / 1000000), (int)(time % 1000000));
        }

        /// <summary>Seconds past the start of the current num-second period of an HHmmss time.</summary>
        public static int GetModTime(int time, int num)
        {
            int seconds = time / 10000 * 3600 + time / 100 % 100 * 60 + time % 100;
            return seconds % num;
        }
        #endregion

        #region 数值
        /// <summary>Decimal places of a price step: 0.2 → 1, 0.05 → 2, 1 → 0.</summary>
        public static int GetNumOfDigits(double step)
        {
            string s = ((decimal)step).ToString(CultureInfo.InvariantCulture);
            int dot = s.IndexOf('.');
            return dot < 0 ? 0 : s.Length - dot - 1;
        }

        /// <summary>Rounds a price to the nearest multiple of the tick.</summary>
        public static double RoundByTick(double price, double tick)
        {
            if (tick <= 0)
                return price;
            return Math.Round(Math.Round(price / tick) * tick, GetNumOfDigits(tick));
        }
        #endregion

        #region 合约代码与交易所
        /// <summary>
        /// Legs of a combination code: "SP m2405&amp;m2409" → { "m2405", "m2409" }; the
        /// combination type before the space is dropped.
        /// </summary>
        public static string[] SplitCombCode(this string combCode)
        {
            if (string.IsNullOrEmpty(combCode))
                return new string[0];
            string legs = combCode.Trim();
            int space = legs.LastIndexOf(' ');
            if (space >= 0)
                legs = legs.Substring(space + 1);
            return legs.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Local exchange type → exchange id of the trading/quote front ("F4" → "CFFEX").</summary>
        public static string ExchangeIdToServer(this string exchangeType)
        {
            // Stock options ("10" Shanghai, "20" Shenzhen) go to their underlying's exchange.
            if (exchangeType == "10")
                return "1";
            if (exchangeType == "20")
                return "2";
            return ExchangeConvert.ToServer(exchangeType);
        }

        /// <summary>Exchange id of the trading/quote front → local exchange type ("CFFEX" → "F4").</summary>
        public static string ExchangeIdToLocal(this string exchangeId)
        {
            // The reverse of ExchangeIdToServer's stock-option ids ("1" → "10", "2" → "20").
            if (exchangeId == "1" || exchangeId == "2")
                return exchangeId + "0";
            return ExchangeConvert.ToLocal(exchangeId);
        }

        /// <summary>Local exchange type → H5/IUV market code ("1" → "XSHG").</summary>
        public static string SelfTypeToH5(this string exchangeType)
        {
            return ExchangeConvert.ToH5(exchangeType);
        }

        /// <summary>H5/IUV market code → local exchange type ("XSHG" → "1").</summary>
        public static string H5TypeToSelf(this string marketCode)
        {
            return ExchangeConvert.FromH5(marketCode);
        }

        public static bool IsSupportCloseToday(string exchangeType)
        {
            return ExchangeConvert.IsSupportCloseToday(exchangeType);
        }
        #endregion

        #region 状态
        /// <summary>Char code of an enum whose values are chars (TimeCondition.GFD → its code).</summary>
        public static char ToChar(this Enum value)
        {
            return (char)Convert.ToInt32(value);
        }

        /// <summary>Order status code → display text.</summary>
        public static string GetStatus(this char status)
        {
            return Converters.EntrustConverter.GetStatus(status);
        }

        /// <summary>Exchange trading status code → display text.</summary>
        public static string GetExchangeStatus(this char status)
        {
            switch (status)
            {
                case '0': return Utilities.ResourceUtility.LoadString("strExchStatusBeforeTrading");
                case '1': return Utilities.ResourceUtility.LoadString("strExchStatusNoTrading");
                case '2': return Utilities.ResourceUtility.LoadString("strExchStatusContinous");
                case '3': return Utilities.ResourceUtility.LoadString("strExchStatusAuctionOrdering");
                case '4': return Utilities.ResourceUtility.LoadString("strExchStatusAuctionBalance");
                case '5': return Utilities.ResourceUtility.LoadString("strExchStatusAuctionMatch");
                case '6': return Utilities.ResourceUtility.LoadString("strExchStatusClosed");
                default: return status.ToString();
            }
        }
        #endregion

        #region 加密
        // Key and IV of the password encryption: the same DES key pair that 015's Tool.PwdString2Byte
        // uses to decrypt a password before it packs it. Passwords are kept encrypted in memory and
        // in the config files, and decrypted only when sent to the front.
        private static readonly byte[] CryptKey = Encoding.ASCII.GetBytes("PK_PLACE");
        private static readonly byte[] CryptIV = Encoding.ASCII.GetBytes("IV_PLACE");

        /// <summary>Plain text → Base64 of its DES encryption; empty stays empty.</summary>
        public static string Encrypt(this string plain)
        {
            if (string.IsNullOrEmpty(plain))
                return plain;
            using (DES des = DES.Create())
            {
                des.Key = CryptKey;
                byte[] data = des.EncryptCbc(Encoding.UTF8.GetBytes(plain), CryptIV);
                return Convert.ToBase64String(data);
            }
        }

        /// <summary>Reverse of Encrypt; text that is not an encrypted value is returned as it is.</summary>
        public static string Decrypt(this string cipher)
        {
            if (string.IsNullOrEmpty(cipher))
                return cipher;
            byte[] data = DecryptBytes(TryFromBase64(cipher));
            return data == null ? cipher : Encoding.UTF8.GetString(data);
        }

        /// <summary>Contents of a file written encrypted (DES, like Encrypt); null when it cannot be read or decrypted.</summary>
        public static byte[] DecryptToByte(string filePath)
        {
            if (!File.Exists(filePath))
                return null;
            return DecryptBytes(File.ReadAllBytes(filePath));
        }

        private static byte[] TryFromBase64(string text)
        {
            try { return Convert.FromBase64String(text); }
            catch (FormatException) { return null; }
        }

        private static byte[] DecryptBytes(byte[] data)
        {
            if (data == null || data.Length == 0 || data.Length % 8 != 0)
                return null;
            try
            {
                using (DES des = DES.Create())
                {
                    des.Key = CryptKey;
                    return des.DecryptCbc(data, CryptIV);
                }
            }
            catch (CryptographicException)
            {
                return null;
            }
        }
        #endregion

        #region 对象复制
        /// <summary>A new object with the same public property and field values.</summary>
        public static T AutoCopy<T>(this T source) where T : new()
        {
            T target = new T();
            if (source != null)
                CopyMembers(source, target);
            return target;
        }

        /// <summary>Copies the public properties and fields of source into target by name.</summary>
        public static void AutoCopy<T>(this object source, T target)
        {
            if (source == null || target == null)
                return;
            CopyMembers(source, target);
        }

        private static void CopyMembers(object source, object target)
        {
            Type sType = source.GetType(), tType = target.GetType();
            foreach (PropertyInfo sp in sType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!sp.CanRead || sp.GetIndexParameters().Length > 0)
                    continue;
                PropertyInfo tp = tType.GetProperty(sp.Name, BindingFlags.Public | BindingFlags.Instance);
                if (tp != null && tp.CanWrite && tp.GetIndexParameters().Length == 0 && tp.PropertyType.IsAssignableFrom(sp.PropertyType))
                    tp.SetValue(target, sp.GetValue(source));
            }
            foreach (FieldInfo sf in sType.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                FieldInfo tf = tType.GetField(sf.Name, BindingFlags.Public | BindingFlags.Instance);
                if (tf != null && !tf.IsInitOnly && tf.FieldType.IsAssignableFrom(sf.FieldType))
                    tf.SetValue(target, sf.GetValue(source));
            }
        }
        #endregion

        #region 文件
        /// <summary>Encoding of a text file from its byte-order mark; UTF-8 without one is told from GB2312 by a decode test.</summary>
        public static Encoding GetType(string filePath)
        {
            byte[] data = File.ReadAllBytes(filePath);
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
                return Encoding.UTF8;
            if (data.Length >= 2 && data[0] == 0xFF && data[1] == 0xFE)
                return Encoding.Unicode;
            if (data.Length >= 2 && data[0] == 0xFE && data[1] == 0xFF)
                return Encoding.BigEndianUnicode;
            try
            {
                new UTF8Encoding(false, true).GetString(data);
                return Encoding.UTF8;
            }
            catch (DecoderFallbackException)
            {
                return Encoding.GetEncoding("gb2312");
            }
        }

        /// <summary>Reads an object written by XmlSerializerSave; default(T) when the file is absent.</summary>
        public static T XmlSerializerLoad<T>(string filePath)
        {
            if (!File.Exists(filePath))
                return default(T);
            using (FileStream fs = File.OpenRead(filePath))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
            }
        }

        public static void XmlSerializerSave<T>(string filePath, T obj)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
            Directory.CreateDirectory(dir);
            using (FileStream fs = File.Create(filePath))
            {
                new XmlSerializer(typeof(T)).Serialize(fs, obj);
            }
        }
        #endregion
    }
}
