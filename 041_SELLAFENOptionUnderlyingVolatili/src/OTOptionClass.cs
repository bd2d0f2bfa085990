/*
 * Wraps one option class built from an OptionClassInfo record. The constructor copies the name,
 * market codes and market types from that record and starts an empty quote-code dictionary for
 * callers to fill. Four properties (Name, MarketType, MarketCode, UnderlyingMarketCode) are stored
 * through the ViewModelBase GetValue/SetValue pair, keyed by a lambda naming the property. The
 * rest use plain private fields.
 */
using System.Collections.Generic;
using IUV.Common.Models;
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionUnderlyingVolatility
{
    public class OTOptionClass : ViewModelBase
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

        /// <summary>
        /// 交易所
        /// </summary>
        public string MarketType
        {
            get { return GetValue(() => MarketType); }
            set { SetValue(() => MarketType, value); }
        }

        /// <summary>
        /// 交易所。
        /// </summary>
        public string MarketCode
        {
            get { return GetValue(() => MarketCode); }
            set { SetValue(() => MarketCode, value); }
        }

        /// <summary>
        /// 标的物交易所
        /// </summary>
        public string UnderlyingMarketCode
        {
            get { return GetValue(() => UnderlyingMarketCode); }
            set { SetValue(() => UnderlyingMarketCode, value); }
        }

        /// <summary>
        /// 期权剩余到期天数
        /// </summary>
        private int _lastedExpireDay;

        /// <summary>
        /// The constructor never sets this, so it stays 0 until assigned elsewhere.
        /// </summary>
        public int LastedExpireDay
        {
            get { return _lastedExpireDay; }
            set { _lastedExpireDay = value; }
        }

        /// <summary>
        /// 行情代码
        /// </summary>
        private string _IUVMarketCode;

        public string IUVMarketCode
        {
            get { return _IUVMarketCode; }
            set { _IUVMarketCode = value; }
        }

        /// <summary>
        /// 行情代码
        /// </summary>
        private string _CTPMarketCode;

        public string CTPMarketCode
        {
            get { return _CTPMarketCode; }
            set { _CTPMarketCode = value; }
        }

        /// <summary>
        /// 接口品种名称
        /// </summary>
        private string _mainClassName;

        public string MainClassName
        {
            get { return _mainClassName; }
            set { _mainClassName = value; }
        }

        /// <summary>
        /// 接口极品合约名称
        /// </summary>
        private string _MainMarketCode;

        public string MainMarketCode
        {
            get { return _MainMarketCode; }
            set { _MainMarketCode = value; }
        }

        /// <summary>
        /// 合约市场类型
        /// </summary>
        private string _mainMarketType;

        public string MainMarketType
        {
            get { return _mainMarketType; }
            set { _mainMarketType = value; }
        }

        /// <summary>
        /// 合约合集
        /// </summary>
        private Dictionary<string, QuoteCode> _quoteCodes;

        /// <summary>
        /// Keyed by string; the constructor always assigns a fresh empty dictionary, so it is
        /// non-null after construction unless a caller later sets null.
        /// </summary>
        public Dictionary<string, QuoteCode> QuoteCodes
        {
            get { return _quoteCodes; }
            set { _quoteCodes = value; }
        }

        /// <summary>
        /// 标的物市场类型
        /// </summary>
        private string _underlyingMarketType;

        public string UnderlyingMarketType
        {
            get { return _underlyingMarketType; }
            set { _underlyingMarketType = value; }
        }

        /// <summary>
        /// Reads info on its first line, so a null info throws NullReferenceException before any
        /// property is set.
        /// </summary>
        public OTOptionClass(OptionClassInfo info)
        {
            this.Name = info.Name;
            IUVMarketCode = info.IUVMarketCode;
            CTPMarketCode = info.CTPMarketCode;
            MarketType = info.MarketType;
            // The record's MainName field is the source for MainClassName; the names differ
            // between the two types.
            MainClassName = info.MainName;
            // Created here rather than taken from info, so every new instance starts with zero
            // quote codes.
            QuoteCodes = new Dictionary<string, QuoteCode>();
            MarketCode = info.MarketCode;
            UnderlyingMarketCode = info.UnderlyingMarketCode;
            MainMarketCode = info.MainMarketCode;
            MainMarketType = info.MainMarketType;
            UnderlyingMarketType = info.UnderlyingMarketType;
        }
    }
}
