/*
 * Two data holders for an option-quote view: OTOptionTCode pairs a call and a put contract at one
 * strike, and OTOptionClass describes one option class, copying its identifiers from an
 * OptionClassInfo and holding empty maps and lists to be filled later. Most properties are stored
 * through ViewModelBase's GetValue/SetValue, keyed by the property expression passed in. Some
 * properties are plain fields or auto-properties instead, so whatever SetValue adds does not apply
 * to them. Nothing here fills the collections or links the two classes.
 */
using SELLAFEN.OptionBase;

using HSUCF.WPF.Core;
using System.Collections.Generic;

using IUV.Common.Models;
using IUV.Component.Quote.Commands;

using System.Windows;

namespace SELLAFEN.OptionTOfferManger {
    //////////////////////////////////////////////////////////////////////////
    /// GroupCode
    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// 系列详情
    /// </summary>
    public class OTOptionTCode : ViewModelBase {
        /// <summary>
        /// 数据月
        /// </summary>
        int levelMonth;
        /// <summary>
        /// 构造函数
        /// </summary>
        public OTOptionTCode() {

            // Both legs start as empty OTOptionCode objects rather than null, so code that reads
            // COptionCode or POptionCode before real contracts are assigned gets an object, not a
            // null reference.
            COptionCode = new OTOptionCode();

            POptionCode = new OTOptionCode();

            // Set to 0 explicitly, the first value in the CovType comment's list.
            CovType = 0;
        }

        /// <summary>
        /// 看涨期权代码
        /// </summary>
        public OTOptionCode COptionCode {
            // The lambda names this property, so GetValue and SetValue use the same key for it.
            // Renaming the property changes the key on both sides together.
            get { return GetValue(() => COptionCode); }
            set { SetValue(() => COptionCode, value); }
        }

        /// <summary>
        /// 看跌期权代码
        /// </summary>
        public OTOptionCode POptionCode {
            get { return GetValue(() => POptionCode); }
            set { SetValue(() => POptionCode, value); }
        }

        /// <summary>
        /// 期权标的代码
        /// </summary>
        public string Underlying {
            get { return GetValue(() => Underlying); }
            set { SetValue(() => Underlying, value); }
        }

        /// <summary>
        /// 行权价格
        /// </summary>
        public double ExercisePrice {
            // ExercisePrice and ExercisePriceString are stored separately. Setting one does not
            // update the other, so callers must keep the two in step.
            get { return GetValue(() => ExercisePrice); }
            set { SetValue(() => ExercisePrice, value); }
        }

        /// <summary>
        /// 行权价格
        /// </summary>
        public string ExercisePriceString {
            get { return GetValue(() => ExercisePriceString); }
            set { SetValue(() => ExercisePriceString, value); }
        }


        /// <summary>
        /// 到期时间
        /// </summary>
        public int ExerciseDate {
            // An int, not a DateTime, so any date format is whatever the code filling it chooses.
            get { return GetValue(() => ExerciseDate); }
            set { SetValue(() => ExerciseDate, value); }
        }
        /// <summary>
        /// 总量
        /// </summary>
        public double TotalAmount {
            get { return GetValue(() => TotalAmount); }
            set { SetValue(() => TotalAmount, value); }
        }

        /// <summary>
        /// 交易单位
        /// </summary>
        public int Multiplier {
            get { return GetValue(() => Multiplier); }
            set { SetValue(() => Multiplier, value); }
        }

        /// <summary>
        ///     覆盖类型 0-【C】【P]，C-【P]，P-【C]
        /// </summary>
        public int CovType {
            get { return GetValue(() => CovType); }
            set { SetValue(() => CovType, value); }
        }

        /// <summary>
        /// 数据月
        /// </summary>
        public int LevelMonth {
            get {
                // Unlike the other properties, LevelMonth reads and writes the plain levelMonth
                // field and does not go through GetValue/SetValue.
                return levelMonth;
            }

            set {
                levelMonth = value;
            }
        }
    }

    //////////////////////////////////////////////////////////////////////////
    /// OptionClass
    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// 期权品种
    /// </summary>
    public class OTOptionClass : ViewModelBase {

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="info"></param>
        public OTOptionClass(OptionClassInfo info) {
            // Reads info's members directly, so a null info throws NullReferenceException before
            // any property is set.
            this.Name = info.Name;
            this.IUVMarketCode = info.IUVMarketCode;
            this.CTPMarketCode = info.CTPMarketCode;
            this.MarketType = info.MarketType;
            this.MainClassName = info.MainName;
            // QuoteCodes, OptionCodes and OptionExpirations are created empty here and are never
            // filled in this class. Each instance gets its own collections, so none of them is
            // shared with another instance or with info.
            this.QuoteCodes = new Dictionary<string, QuoteCode>();
            this.OptionCodes = new Dictionary<string, OTOptionCode>();
            this.OptionExpirations = new List<OptionExpiration>();
            this.MarketCode = info.MarketCode;
            this.UnderlyingMarketCode = info.UnderlyingMarketCode;
            this.MainMarketCode = info.MainMarketCode;
            this.MainMarketType = info.MainMarketType;
            this.UnderlyingMarketType = info.UnderlyingMarketType;
            this.NameMatching = info.NameMatching;
            // Copied as text. The NameMatching and Value comments give how these two are used
            // elsewhere.
            this.Value = info.Value;
        }
        /// <summary>
        /// 品种名称
        /// </summary>
        public string Name {
            get {
                // Name, MarketType, MarketCode and UnderlyingMarketCode use GetValue/SetValue. The
                // remaining properties are auto-properties, so SetValue's handling does not cover
                // changes to them.
                return GetValue(() => Name);
            }
            set {
                SetValue(() => Name, value);
            }
        }
        /// <summary>
        /// 品种类型
        /// </summary>
        public string MarketType {
            get {
                return GetValue(() => MarketType);
            }
            set {
                SetValue(() => MarketType, value);
            }
        }

        /// <summary>
        /// 品种 Code
        /// </summary>
        public string MarketCode {
            get {
                return GetValue(() => MarketCode);
            }
            set {
                SetValue(() => MarketCode, value);
            }
        }

        /// <summary>
        /// 标的Code
        /// </summary>
        public string UnderlyingMarketCode {
            get {
                return GetValue(() => UnderlyingMarketCode);
            }
            set {
                SetValue(() => UnderlyingMarketCode, value);
            }
        }
        /// <summary>
        /// 品种下的合约期限
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public List<OptionExpiration> OptionExpirations {
            // JsonIgnore makes Newtonsoft.Json skip this list. After a serialize and deserialize
            // round trip, it keeps whatever value the constructor or later code gives it.
            get;
            set;
        }
        /// <summary>
        /// IUV的MarketCode
        /// </summary>
        public string IUVMarketCode {
            get;
            set;
        }
        /// <summary>
        /// CTP的MarketCode
        /// </summary>
        public string CTPMarketCode {
            get;
            set;
        }
        /// <summary>
        /// 主力合约ClassName
        /// </summary>
        public string MainClassName {
            get;
            set;
        }
        /// <summary>
        /// 主力合约Code
        /// </summary>
        public string MainMarketCode {
            get;
            set;
        }
        /// <summary>
        /// 行情代码集合
        /// Key:期权代码 Value：QuoteCode
        /// </summary>
        public Dictionary<string, QuoteCode> QuoteCodes {
            // The setter is public, so a caller can swap in a whole new dictionary. Any code
            // holding the old instance will then no longer see updates.
            get;
            set;
        }
        /// <summary>
        /// 主力合约品种类型
        /// </summary>
        public string MainMarketType {
            get;
            set;
        }
        /// <summary>
        /// 标的品种类型
        /// </summary>
        public string UnderlyingMarketType {
            get;
            set;
        }
        /// <summary>
        /// 详情集合
        /// </summary>
        public Dictionary<string, OTOptionCode> OptionCodes {
            // Keyed by string, like QuoteCodes. A Dictionary Add with a key that is already
            // present throws, while the indexer overwrites the existing entry.
            get;
            set;
        }
        /// <summary>How contract codes are matched to the class by name (GetMonth: 2 on XSHG/XSHE/XZCE, 0 elsewhere).</summary>
        public int NameMatching { get; set; }
        /// <summary>The class's product-class number as text (compared with a snapshot's ProductClass).</summary>
        public string Value { get; set; }
    }
}
