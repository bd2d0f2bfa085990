using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Prironor.DataModel.Combine;
using Prironor.Log;

namespace Prironor.Common.Extend
{
    /// <summary>
    /// Exchange facts: names, sort order, product (hq type) names, trading sessions (from
    /// Config/ExchangeInfo.xml) and the code mappings between the local exchange types, the
    /// fronts' exchange ids and the H5/IUV market codes.
    /// </summary>
    public static class ExchangeConvert
    {
        public const string ConfigFile = "Config/ExchangeInfo.xml";

        // local exchange type, front exchange id, H5 market code
        private static readonly string[,] CodeMap =
        {
            { "1", "SSE", "XSHG" },
            { "2", "SZSE", "XSHE" },
            // 沪、深期权: the fronts keep the type itself; the options quote on their exchange's market
            { "10", "10", "XSHG" },
            { "20", "20", "XSHE" },
            { "F1", "CZCE", "XZCE" },
            { "F2", "DCE", "XDCE" },
            { "F3", "SHFE", "XSGE" },
            { "F4", "CFFEX", "CCFX" },
            { "F5", "INE", "XINE" },
            { "F6", "GFEX", "XGFE" },
        };

        // 区分平今平昨的交易所: 上期所, 能源中心
        private static readonly HashSet<string> CloseTodayExchanges = new HashSet<string> { "F3", "F5" };

        // 境内交易所 (含沪 "10"、深 "20" 组合类型) 及本地组合类型
        private static readonly HashSet<string> DomesticExchanges = new HashSet<string> { "1", "2", "10", "20", "F1", "F2", "F3", "F4", "F5", "F6", "combcode", "UserComb" };

        private static List<ExchangeInfo> exchanges;

        /// <summary>The exchanges of Config/ExchangeInfo.xml (read once; empty when the file is missing).</summary>
        public static List<ExchangeInfo> Exchanges
        {
            get
            {
                if (exchanges == null)
                    exchanges = Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigFile));
                return exchanges;
            }
        }

        private static List<ExchangeInfo> Load(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    using (FileStream fs = File.OpenRead(path))
                    {
                        return (List<ExchangeInfo>)new XmlSerializer(typeof(List<ExchangeInfo>), new XmlRootAttribute("Exchanges")).Deserialize(fs);
                    }
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "ExchangeConvert.Load " + path);
            }
            return new List<ExchangeInfo>();
        }

        private static ExchangeInfo Find(string exchangeType)
        {
            return Exchanges.FirstOrDefault(e => e.ExchangeType == exchangeType);
        }

        private static HqTypeInfo FindHqType(string exchangeType, string hqType)
        {
            ExchangeInfo ex = Find(exchangeType);
            return ex?.HqTypeList?.FirstOrDefault(h => h.HqType == hqType);
        }

        private static string Map(string value, int from, int to)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            for (int i = 0; i < CodeMap.GetLength(0); i++)
            {
                if (CodeMap[i, from] == value)
                    return CodeMap[i, to];
            }
            return value;
        }

        internal static string ToServer(string exchangeType) { return Map(exchangeType, 0, 1); }
        internal static string ToLocal(string exchangeId) { return Map(exchangeId, 1, 0); }
        internal static string ToH5(string exchangeType) { return Map(exchangeType, 0, 2); }
        internal static string FromH5(string marketCode) { return Map(marketCode, 2, 0); }

        /// <summary>Short exchange name ("中金所"); the code itself when unknown.</summary>
        public static string GetExchangeTypeAbbrName(this string exchangeType)
        {
            ExchangeInfo ex = Find(exchangeType);
            if (ex == null)
                return exchangeType;
            return Utilities.LangManager.IsChineseLang() ? ex.NameZhCn : ex.NameEng;
        }

        /// <summary>Display order of an exchange; unknown ones go last.</summary>
        public static int GetExchangeTypeSortIndex(this string exchangeType)
        {
            ExchangeInfo ex = Find(exchangeType);
            return ex == null ? int.MaxValue : ex.SortIndex;
        }

        public static bool IsOverseasExchange(this string exchangeType)
        {
            return !string.IsNullOrEmpty(exchangeType) && !DomesticExchanges.Contains(exchangeType);
        }

        /// <summary>True where the exchange tells today's positions from earlier ones when closing.</summary>
        public static bool IsSupportCloseToday(this string exchangeType)
        {
            return exchangeType != null && CloseTodayExchanges.Contains(exchangeType);
        }

        /// <summary>Product name ("沪深300股指期权"); the product code when unknown.</summary>
        public static string GetHqTypeName(this string exchangeType, string hqType)
        {
            HqTypeInfo info = FindHqType(exchangeType, hqType);
            if (info == null)
                return hqType;
            return Utilities.LangManager.IsChineseLang() ? info.NameZhCn : info.NameEng;
        }

        /// <summary>Underlying of an option product ("IO" → "000300"); the product code when none is configured.</summary>
        public static string GetUnderlyingTypeName(this string exchangeType, string hqType)
        {
            HqTypeInfo info = FindHqType(exchangeType, hqType);
            if (info == null || string.IsNullOrEmpty(info.UnderlyingType))
                return hqType;
            return info.UnderlyingType;
        }

        /// <summary>Trading sessions of a product, else of its exchange; null when neither is configured.</summary>
        public static List<TradingTimeInfo> GetHqTypeTradingTimes(this string exchangeType, string hqType)
        {
            HqTypeInfo info = FindHqType(exchangeType, hqType);
            if (info != null && info.TradingTimes != null && info.TradingTimes.Count > 0)
                return info.TradingTimes;
            return Find(exchangeType)?.TradingTimes;
        }

        /// <summary>The sessions in which all the given (exchange, product) pairs trade.</summary>
        public static List<TradingTimeInfo> GetIntersectTradingTimes(List<Tuple<string, string>> products)
        {
            List<TradingTimeInfo> result = null;
            foreach (Tuple<string, string> p in products)
            {
                List<TradingTimeInfo> times = GetHqTypeTradingTimes(p.Item1, p.Item2);
                if (times == null)
                    continue;
                if (result == null)
                {
                    result = times.Select(t => new TradingTimeInfo { OpenTime = t.OpenTime, CloseTime = t.CloseTime }).ToList();
                    continue;
                }
                List<TradingTimeInfo> next = new List<TradingTimeInfo>();
                foreach (TradingTimeInfo a in result)
                {
                    foreach (TradingTimeInfo b in times)
                    {
                        int open = Math.Max(a.OpenTime, b.OpenTime), close = Math.Min(a.CloseTime, b.CloseTime);
                        if (open < close)
                            next.Add(new TradingTimeInfo { OpenTime = open, CloseTime = close });
                    }
                }
                result = next;
            }
            return result ?? new List<TradingTimeInfo>();
        }
    }
}
