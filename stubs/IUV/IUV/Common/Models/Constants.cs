// Stand-in for the IUV quote platform: not served by any package registry.
namespace IUV.Common.Models
{
    /// <summary>Market codes of the quote platform (market identifier codes).</summary>
    public static class MarketCode
    {
        public const string SH = "XSHG";
        public const string SZ = "XSHE";
        public const string SPQ = "SPQ";
        public const string SPA = "SPA";
        public const string CFFE = "CCFX";
        public const string CZCE = "XZCE";
        public const string DCE = "XDCE";
        public const string SHFE = "XSGE";
    }

    /// <summary>Market codes used for order codes.</summary>
    public static class MarketCodes
    {
        public const string SH = MarketCode.SH;
        public const string SZ = MarketCode.SZ;
        public const string CFF = MarketCode.CFFE;
        /// <summary>Shanghai stock and ETF options.</summary>
        public const string ETFOption = "XSHO";
    }

    /// <summary>Codes under which the implied-volatility quotes of options are published.</summary>
    public static class IVManager
    {
        /// <summary>Prefix of an option's volatility product code.</summary>
        public const string TopicString_IV = "IV";
        public const string MarketCode_IV = "IV";
    }

    /// <summary>Quote constants.</summary>
    public static class QuoteConst
    {
        public const char CallPutC = 'C';
        /// <summary>Prefix of an option's volatility product code.</summary>
        public const string Op = IVManager.TopicString_IV;
        /// <summary>Market of locally computed quotes.</summary>
        public const string Datasource = DataSourceConst.DataSource_LOCAL;
    }

    /// <summary>Where a quote comes from.</summary>
    public static class DataSourceConst
    {
        public const string DataSource_LOCAL = "LOCAL";
    }

    /// <summary>Product categories.</summary>
    public enum InstrumentCategory
    {
        /// <summary>CSI 300 index options.</summary>
        FO_IO = 1,
    }

    /// <summary>Product attribute dictionary.</summary>
    public static class ProdCodeDic
    {
        public static class AttributeConst
        {
            public const string CallPut_Call = "C";
        }

        public static class ProdCategory
        {
            public const string OptionNature_HS = "OptionNature_HS";
        }
    }
}
