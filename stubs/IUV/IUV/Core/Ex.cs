// Stand-in for the IUV quote platform: not served by any package registry.
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace IUV.Core
{
    /// <summary>Helper extensions.</summary>
    public static class Ex
    {
        /// <summary>The [Description] text of an enum value, or its name when it has none.</summary>
        public static string EnumToDesc(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var description = field?.GetCustomAttribute<DescriptionAttribute>();
            return description != null ? description.Description : value.ToString();
        }
    }

    /// <summary>The signed-in user's platform settings.</summary>
    public static class IUVUserContext
    {
        /// <summary>Folder of the market data files, under the program folder.</summary>
        public static string MarketDataFilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MarketData"); }
        }
    }

    /// <summary>Option market codes of the quote platform.</summary>
    public static class IUVMarketCode
    {
        public const string SSE = "XSHO";
        public const string CFFEX = "CCFX-O";
        public const string CZCE = "XZCE-O";
        public const string DCE = "XDCE-O";
    }

    /// <summary>Platform message texts.</summary>
    public static class IUVLanguageInfo
    {
        public static class LanguageResTableInfo
        {
            /// <summary>{0}: contract code.</summary>
            public const string EntrustTakeHedgingZero = "{0} 对冲委托数量为0";
        }
    }
}
