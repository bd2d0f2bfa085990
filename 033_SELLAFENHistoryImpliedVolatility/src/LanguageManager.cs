/*
 * Each getter returns its own identifier through nameof, so a text is exactly the Chinese name of
 * its property. Renaming a property changes the text its callers get, and there is no resource
 * lookup that could miss.
 */
namespace SELLAFEN.HistoryImpliedVolatilityCorrelation
{
    /// <summary>The screen's texts (one language): each text is the name it is read by.</summary>
    public static class LanguageManager
    {
        /// <summary>
        /// nameof is resolved at compile time, so these getters allocate nothing and cannot fail.
        /// Adding a text means adding a property whose name is the exact wording wanted.
        /// </summary>
        public static string 低估日 => nameof(低估日);
        public static string 低估日和总天数的比值 => nameof(低估日和总天数的比值);
        public static string 均值波动日 => nameof(均值波动日);
        public static string 均值波动日和总天数的比值 => nameof(均值波动日和总天数的比值);
        public static string 天的均值绝对离差值 => nameof(天的均值绝对离差值);
        public static string 收盘价与波动率的均数之差 => nameof(收盘价与波动率的均数之差);
        public static string 日波动率 => nameof(日波动率);
        public static string 期权采购价格数据 => nameof(期权采购价格数据);
        public static string 沪深300指数ETF数据 => nameof(沪深300指数ETF数据);
        public static string 波动率图 => nameof(波动率图);
        public static string 波动率的中位数 => nameof(波动率的中位数);
        public static string 波动率的偏度 => nameof(波动率的偏度);
        public static string 波动率的均数 => nameof(波动率的均数);
        public static string 波动率的峰度 => nameof(波动率的峰度);
        public static string 波动率的极值 => nameof(波动率的极值);
        public static string 波动率的标准差 => nameof(波动率的标准差);
        public static string 离差系数图 => nameof(离差系数图);
        public static string 绝对离差系数图 => nameof(绝对离差系数图);
        public static string 设置 => nameof(设置);
        public static string 转换图表发生异常 => nameof(转换图表发生异常);
        public static string 高估日 => nameof(高估日);
        public static string 高估日和总天数的比值 => nameof(高估日和总天数的比值);
    }
}
