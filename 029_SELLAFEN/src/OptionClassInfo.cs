/*
 * Holds data that describes one option class. It has the class's names and market codes under two
 * coding schemes, the main contract's name, codes and market type, and the underlying's code and
 * market type. It also has lists of markets, underlyings and products, plus a numeric NameMatching
 * and a string Value. Every member is an auto-property, with no validation or change notification,
 * so any value is stored as given.
 */
using HSUCF.WPF.Core;

namespace SELLAFEN
{
    /// <summary>
    /// 期权类型
    /// </summary>
    public class OptionClassInfo
    {
        /// <summary>
        /// 期权名称（公司内简称）
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// IUV证券名称
        /// </summary>
        public string IUVName
        {
            get;
            set;
        }

        /// <summary>
        /// IUV市场代码
        /// </summary>
        public string IUVMarketCode
        {
            get;
            set;
        }


        /// <summary>
        /// CTP市场代码
        /// </summary>
        public string CTPMarketCode
        {
            get;
            set;
        }


        /// <summary>
        /// 市场类型
        /// </summary>
        public string MarketType
        {
            get;
            set;
        }

        /// <summary>
        /// 主力合约名称（公司内简称）
        /// </summary>
        public string MainName
        {
            get;
            set;
        }

        /// <summary>
        /// 主力合约IUV市场代码
        /// </summary>
        public string MarketCode
        {
            // The summaries give MarketCode as the main contract's IUV code and MainMarketCode as
            // its CTP code, so the property names alone do not tell them apart.
            get;
            set;
        }

        /// <summary>
        /// 标的IUV市场代码
        /// </summary>
        public string UnderlyingMarketCode
        {
            get;
            set;
        }

        /// <summary>
        /// 标的市场类型
        /// </summary>
        public string UnderlyingMarketType
        {
            get;
            set;
        }

        /// <summary>
        /// 主力合约CTP市场代码
        /// </summary>
        public string MainMarketCode
        {
            get;
            set;
        }

        /// <summary>
        /// 主力合约市场类型
        /// </summary>
        public string MainMarketType
        {
            get;
            set;
        }

        /// <summary>
        /// 标的股票代码
        /// </summary>
        public string UnderlyingCode
        {
            get;
            set;
        }

        /// <summary>
        /// Each instance starts with its own empty list, so callers can add to it without a null
        /// check unless the setter is given null.
        /// </summary>
        public System.Collections.Generic.List<string> Markets { get; set; } = new System.Collections.Generic.List<string>();

        public System.Collections.Generic.List<string> Underlyings { get; set; } = new System.Collections.Generic.List<string>();

        public System.Collections.Generic.List<string> Products { get; set; } = new System.Collections.Generic.List<string>();

        /// <summary>
        /// NameMatching defaults to 0 and Value to null until they are assigned.
        /// </summary>
        public int NameMatching { get; set; }

        public string Value { get; set; }
    }
}
