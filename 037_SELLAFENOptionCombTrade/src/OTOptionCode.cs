/*
 * Holds one option contract's quote, position, order and pricing state, and places orders for it.
 * Contract setup copies static fields from a query result and picks a pricing model and maturity,
 * and snapshots then feed bid, ask and last prices. UpdateFirstIV turns those prices into implied
 * volatilities and fills a missing mid IV from neighbouring strikes. UpdateALL turns the chosen
 * volatility into Greeks and theoretical values, and UpdateOtherInfo pushes the results to
 * listeners and to an open quote monitor window. Order methods split a quick order into closing
 * and opening legs and send them through SELLAFENContext.EntrustData, with two lock objects
 * guarding the price and position fields.
 */
using SELLAFEN.DataCenter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SELLAFEN.CalculateModule;
using IUV.Common.Models;
using HSUCF.Log;
using Converter = System.Convert;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 期权标的代码对象
    /// </summary>
    public class OTOptionCode : Region
    {
        public bool SelectBuy
        {
            get { return GetValue(() => SelectBuy); }
            set { SetValue(() => SelectBuy, value); }
        }
        public bool SelectSell
        {
            get { return GetValue(() => SelectSell); }
            set { SetValue(() => SelectSell, value); }
        }

        /// <summary>
        /// Trading days per year. Maturity is stored as trading days over this value, and raw Theta
        /// is divided by it, so a raw Theta of -24.5 becomes about -0.1.
        /// </summary>
        protected double _daysOfYear = 245;
        #region 代码名称类
        /// <summary>
        /// Guards the displayed bid/ask pair, so DoEntrust and DoCoveredCallEntrust never read a
        /// bid from one snapshot and an ask from another.
        /// </summary>
        private object _lockBuySell = new object();
        /// <summary>
        /// Guards every hold, enable and hang count that UpdateHold, UpdateHangAmount,
        /// ResetHoldEntrust and DoPriceEntrust read or write together.
        /// </summary>
        private object _lockHoldEntrust = new object();
        /// <summary>
        /// 期权代码
        /// </summary>
        public string OptionCode
        {
            get;
            set;
        }
        /// <summary>
        /// 期权名字
        /// </summary>
        public string OptionName
        {
            get;
            set;
        }
        /// <summary>
        /// 市场代码
        /// </summary>
        public string MarketCode
        {
            get;
            set;
        }
        /// <summary>
        /// 最新价显示
        /// </summary>
        public decimal LastPriceDisplay
        {
            get { return GetValue(() => LastPriceDisplay); }
            set {  SetValue(() => LastPriceDisplay, value); }
        }
        /// <summary>
        /// 买价格显示
        /// </summary>
        public decimal BuyPriceDisplay
        {
            get { return GetValue(() => BuyPriceDisplay); }
            set { SetValue(() => BuyPriceDisplay, value); }
        }
        /// <summary>
        /// 卖价格显示
        /// </summary>
        public decimal SellPriceDisplay
        {
            get { return GetValue(() => SellPriceDisplay); }
            set { SetValue(() => SellPriceDisplay, value); }
        }
        /// <summary>
        /// 最新价
        /// </summary>
        public decimal LastPrice { get; set; }


        /// <summary>
        /// 买价格
        /// </summary>
        public decimal BuyPrice { get; set; }


        /// <summary>
        /// 卖价格
        /// </summary>
        public decimal SellPrice { get; set; }
        /// <summary>
        /// 买量
        /// </summary>
        public long BuyAmount
        {
            get { return GetValue(() => BuyAmount); }
            set { SetValue(() => BuyAmount, value); }
        }
        /// <summary>
        /// 卖量
        /// </summary>
        public long SellAmount
        {
            get { return GetValue(() => SellAmount); }
            set { SetValue(() => SellAmount, value); }
        }
        /// <summary>
        /// 总量
        /// </summary>
        public long TotalAmount
        {
            get { return GetValue(() => TotalAmount); }
            set { 
                // Also keeps the linked T-quote row's TotalAmount at the average of its call and
                // put totals. For example, totals of 100 and 60 give 80. When Tcode is set, both
                // of its legs must be non-null, or this setter throws.
                SetValue(() => TotalAmount, value);
                if (Tcode != null)
                    Tcode.TotalAmount = (Tcode.COptionCode.TotalAmount + Tcode.POptionCode.TotalAmount) / 2;
            }
        }


        /// <summary>
        /// 获取T型报价对象
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public OTOptionTCode Tcode
        {
            get { return GetValue(() => Tcode); }
            set { SetValue(() => Tcode, value); }
        }
        #endregion
        #region 委托类
        /// <summary>
        /// 买委托挂单数
        /// </summary>
        public long BuyHangAmount
        {
            get { return GetValue(() => BuyHangAmount); }
            set
            {
                SetValue(() => BuyHangAmount, value);
                // The display string is rebuilt from both sides on every set: Buy/Sell for puts,
                // Sell/Buy for calls. With buy 3 and sell 1, a put shows "3/1" and a call shows
                // "1/3". Type is read at set time, so changing Type later does not reorder an
                // existing string.
                HangAmount = BuyHangAmount + "/" + SellHangAmount;
                if (this.Type == OptionType.CALL)
                    HangAmount = SellHangAmount + "/" + BuyHangAmount;
            }
        }
        /// <summary>
        /// 卖委托挂单数
        /// </summary>
        public long SellHangAmount
        {
            get { return GetValue(() => SellHangAmount); }
            set
            {
                // Mirrors the BuyHangAmount setter, so the string is correct whichever side
                // changes last.
                SetValue(() => SellHangAmount, value);
                HangAmount = BuyHangAmount + "/" + SellHangAmount;
                if (this.Type == OptionType.CALL)
                    HangAmount = SellHangAmount + "/" + BuyHangAmount;
            }
        }
        /// <summary>
        /// 当前挂单数量（显示）
        /// </summary>
        public string HangAmount
        {
            get { return GetValue(() => HangAmount); }
            set
            {
                SetValue(() => HangAmount, value);
            }
        }
        /// <summary>
        /// 最新价
        /// </summary>
        public decimal LastHangPrice
        {
            get { return GetValue(() => LastHangPrice); }
            set { SetValue(() => LastHangPrice, value); }
        }

        /// <summary>
        /// 当前持仓数量
        /// </summary>
        public int BuyTodayHoldAmount
        {
            get { return GetValue(() => BuyTodayHoldAmount); }
            set
            {
                SetValue(() => BuyTodayHoldAmount, value);
            }
        }

        /// <summary>
        /// 当前持仓数量
        /// </summary>
        public int SellTodayHoldAmount
        {
            get { return GetValue(() => SellTodayHoldAmount); }
            set
            {
                SetValue(() => SellTodayHoldAmount, value);
            }
        }

        /// <summary>
        /// 当前持仓数量
        /// </summary>
        public int BuyOldHoldAmount
        {
            get { return GetValue(() => BuyOldHoldAmount); }
            set
            {
                SetValue(() => BuyOldHoldAmount, value);
            }
        }

        /// <summary>
        /// 当前持仓数量
        /// </summary>
        public int SellOldHoldAmount
        {
            get { return GetValue(() => SellOldHoldAmount); }
            set
            {
                SetValue(() => SellOldHoldAmount, value);
            }
        }

        /// <summary>
        /// 今仓可用数量
        /// </summary>
        public int BuyTodayEnableAmount
        {
            get { return GetValue(() => BuyTodayEnableAmount); }
            set
            {
                SetValue(() => BuyTodayEnableAmount, value);
            }
        }

        /// <summary>
        /// 今仓可用数量
        /// </summary>
        public int SellTodayEnableAmount
        {
            get { return GetValue(() => SellTodayEnableAmount); }
            set
            {
                SetValue(() => SellTodayEnableAmount, value);
            }
        }

        /// <summary>
        /// 昨仓可用数量
        /// </summary>
        public int BuyOldEnableAmount
        {
            get { return GetValue(() => BuyOldEnableAmount); }
            set
            {
                SetValue(() => BuyOldEnableAmount, value);
            }
        }

        /// <summary>
        /// 昨仓可用数量
        /// </summary>
        public int SellOldEnableAmount
        {
            get { return GetValue(() => SellOldEnableAmount); }
            set
            {
                SetValue(() => SellOldEnableAmount, value);
            }
        }         
        
        /// <summary>
        /// 当前多头持仓数量
        /// </summary>
        public int BuyHoldAmount
        {
            get { return GetValue(() => BuyHoldAmount); }
            set
            {
                SetValue(() => BuyHoldAmount, value);
                // Builds the same side-ordered string as HangAmount, for positions: long/short for
                // puts, reversed for calls.
                HoldAmount = BuyHoldAmount + "/" + SellHoldAmount;
                if (this.Type == OptionType.CALL)
                    HoldAmount = SellHoldAmount + "/" + BuyHoldAmount;
            }
        }
        /// <summary>
        /// 当前持仓数量
        /// </summary>
        public int SellHoldAmount
        {
            get { return GetValue(() => SellHoldAmount); }
            set
            {
                SetValue(() => SellHoldAmount, value);
                // Mirrors the BuyHoldAmount setter so the combined string follows the latest value
                // of either side.
                HoldAmount = BuyHoldAmount + "/" + SellHoldAmount;
                if (this.Type == OptionType.CALL)
                    HoldAmount = SellHoldAmount + "/" + BuyHoldAmount;
            }
        }
        /// <summary>
        /// 当前持仓数量（显示）
        /// </summary>
        public string HoldAmount
        {
            get { return GetValue(() => HoldAmount); }
            set
            {
                SetValue(() => HoldAmount, value);
            }
        }
        /// <summary>
        /// 行情持仓数
        /// </summary>
        public double MarketHoldingAmount
        {
            get { return GetValue(() => MarketHoldingAmount); }
            set
            {
                SetValue(() => MarketHoldingAmount, value);
            }
        }
        /// <summary>
        /// 历史波动率
        /// </summary>
        public double HVValue
        {
            get { return this.GetValue(() => HVValue); }
            set { this.SetValue(() => HVValue, value); }
        } 
        #endregion 委托类结束
        /// <summary>
        /// 昨收价
        /// </summary>
        public double PreClose
        {
            get { return this.GetValue(() => PreClose); }
            set { this.SetValue(() => PreClose, value); }
        }
        /// <summary>
        /// 昨结价
        /// </summary>
        public decimal PreSettlementPrice
        {
            get { return this.GetValue(() => PreSettlementPrice); }
            set { this.SetValue(() => PreSettlementPrice, value); }
        }
        /// <summary>
        /// 持仓量
        /// </summary>
        public decimal TotalPositionAmount
        {
            get { return this.GetValue(() => TotalPositionAmount); }
            set { this.SetValue(() => TotalPositionAmount, value); }
        }
        /// <summary>
        /// 到期日
        /// </summary>
        public int ExpireDate
        {
            get { return this.GetValue(() => ExpireDate); }
            set { this.SetValue(() => ExpireDate, value); }
        }
        /// <summary>
        /// 最高价
        /// </summary>
        public double HighPrice
        {
            get { return this.GetValue(() => HighPrice); }
            set { this.SetValue(() => HighPrice, value); }
        }
        /// <summary>
        /// 最低价
        /// </summary>
        public double LowPrice
        {
            get { return this.GetValue(() => LowPrice); }
            set { this.SetValue(() => LowPrice, value); }
        }
        /// <summary>
        /// 当前行权价
        /// </summary>
        public double StrikePrice { get; set; }
        /// <summary>
        /// Divisor applied to TickSize before it is passed as the last argument of every GetIV
        /// call. A tick of 0.0001 is passed as 0.0000001.
        /// </summary>
        public int _accFactor = 1000;

        /// <summary>
        /// 期权合约类型（看涨/看跌）
        /// </summary>
        public OptionType Type { get; set; }
        /// <summary>
        /// 期权合约类型（美式/欧式）
        /// </summary>
        public OptionStyle Style { get; set; }
        /// <summary>
        /// 期权标的物。由于合约换月或期货自有原因，每个合约对标的物交易代码的映射都人工配置
        /// </summary>
        public OTSubjectCode Underlying { get; set; }
        #region "风险指标"
        /// <summary>
        /// Delta
        /// </summary>
        public double Delta
        {
            get { return this.GetValue(() => Delta); }
            set { this.SetValue(() => Delta, value); }
        }
        /// <summary>
        /// Delta2
        /// </summary>
        public double Delta2
        {
            get { return this.GetValue(() => Delta2); }
            set { this.SetValue(() => Delta2, value); }
        }
        /// <summary>
        /// Vega
        /// </summary>
        public double Vega
        {
            get { return this.GetValue(() => Vega); }
            set { this.SetValue(() => Vega, value); }
        }
        /// <summary>
        /// Gamma
        /// </summary>
        public double Gamma
        {
            get { return this.GetValue(() => Gamma); }
            set { this.SetValue(() => Gamma, value); }
        }
        /// <summary>
        /// Theta
        /// </summary>
        public double Theta
        {
            get { return this.GetValue(() => Theta); }
            set { this.SetValue(() => Theta, value); }
        }
        /// <summary>
        /// Rho
        /// </summary>
        public double Rho
        {
            get { return this.GetValue(() => Rho); }
            set { this.SetValue(() => Rho, value); }
        }
        public double Vanna
        {
            get { return this.GetValue(() => Vanna); }
            set { this.SetValue(() => Vanna, value); }
        }
        public double Volga
        {
            get { return this.GetValue(() => Volga); }
            set { this.SetValue(() => Volga, value); }
        }
        public double Psi
        {
            get { return this.GetValue(() => Psi); }
            set { this.SetValue(() => Psi, value); }
        }
        /// <summary>
        /// 理论价格
        /// </summary>
        public double TheoreticValue
        {
            get { return this.GetValue(() => TheoreticValue); }
            set { this.SetValue(() => TheoreticValue, value); }
        }

        /// <summary>
        /// 时间价值
        /// </summary>
        public double TimeValue
        {
            get { return this.GetValue(() => TimeValue); }
            set { this.SetValue(() => TimeValue, value); }
        }
        /// <summary>
        /// 内在价值
        /// </summary>
        public double IntrinsicValue
        {
            get { return this.GetValue(() => IntrinsicValue); }
            set { this.SetValue(() => IntrinsicValue, value); }
        }
        /// <summary>
        /// 买隐含波指
        /// </summary>
        public double BidIV
        {
            get { return this.GetValue(() => BidIV); }
            set { this.SetValue(() => BidIV, value); }
        }
        /// <summary>
        /// 卖隐含波指
        /// </summary>
        public double AskIV
        {
            get { return this.GetValue(() => AskIV); }
            set { this.SetValue(() => AskIV, value); }
        }
        /// <summary>
        /// 最新价对应隐含波指
        /// </summary>
        public double LastIV
        {
            get { return this.GetValue(() => LastIV); }
            set { this.SetValue(() => LastIV, value); }
        }

        public double LastPayoff
        {
            get { return this.GetValue(() => LastPayoff); }
            set { this.SetValue(() => LastPayoff, value); }
        }

        public double BidPayoff
        {
            get { return this.GetValue(() => BidPayoff); }
            set { this.SetValue(() => BidPayoff, value); }
        }

        public double AskPayoff
        {
            get { return this.GetValue(() => AskPayoff); }
            set { this.SetValue(() => AskPayoff, value); }
        }
        /// <summary>
        /// 最新价对应隐含波指
        /// </summary>
        public double LastIV2
        {
            get { return this.GetValue(() => LastIV2); }
            set { this.SetValue(() => LastIV2, value); }
        }

        public int OptionProperty
        {
            get { return GetValue(() => OptionProperty); }
            set
            {
                // SetValue runs only when the value really differs, so writing the same value
                // again leaves the stored state untouched.
                if (OptionProperty != value)
                {
                    SetValue(() => OptionProperty, value);
                }
            }
        }

        public int CovType
        {
            get { return this.GetValue(() => CovType); }
            set { this.SetValue(() => CovType, value); }
        }

        /// <summary>
        /// 行情快照
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public QuoteSnapshot OptionSnap
        {
            get { return GetValue(() => OptionSnap); }
            set { SetValue(() => OptionSnap, value); }
        }
        /// <summary>
        /// 理论波动率
        /// </summary>
        public double TheoreticalIV
        {
            get { return this.GetValue(() => TheoreticalIV); }
            set { this.SetValue(() => TheoreticalIV, value); }
        }
        /// <summary>
        /// 第二理论波动率
        /// </summary>
        public double TheoreticalIV2
        {
            get { return this.GetValue(() => TheoreticalIV2); }
            set { this.SetValue(() => TheoreticalIV2, value); }
        }
        /// <summary>
        /// 行情快照买卖隐含波计算的中间值
        /// </summary>
        public double MidIV
        {
            get { return this.GetValue(() => MidIV); }
            set { this.SetValue(() => MidIV, value); }
        }
        /// <summary>
        /// 行情快照买卖隐含波计算的中间值
        /// </summary>
        public double NullableMidIV
        {
            get { return this.GetValue(() => NullableMidIV); }
            set { this.SetValue(() => NullableMidIV, value); }
        }
        public double IVLastPrice
        {
            get { return this.GetValue(() => IVLastPrice); }
            set { this.SetValue(() => IVLastPrice, value); }
        }
        #endregion
        #region 定价参数
        /// <summary>
        /// 无风险利率
        /// </summary>
        public double RiskFreeRate { get; set; }
        /// <summary>
        /// 期权隐含分红率
        /// </summary>
        public double ImpliedDividend { get; set; }
        /// <summary>
        /// 剩余到期天数
        /// </summary>
        public double MaturityTime { get; set; }
        /// <summary>
        /// 最小变动价位
        /// </summary>
        public double TickSize { get; set; }
        /// <summary>
        /// 该期权代码的定价行权价与到期日对应的计算器
        /// </summary>
        public IOptionCalc ItemCalculator { get; set; }
        #endregion
        #region "委托错误类型"

        /// <summary>
        /// 错误类型
        /// </summary>
        public ErrorType ErrorCode { get; protected set; }
        #endregion
        /// <summary>
        /// 隐含波指MA字典
        /// </summary>
        public Dictionary<int, IVMA> IVMADict { get; protected set; }
        /// <summary>
        /// IV移动平均值
        /// </summary>
        public class IVMA
        {
            /// <summary>
            /// Latest IV samples, capped at the dictionary key once the window is full. AvgValue is
            /// their running mean, kept by UpdateIVMA.
            /// </summary>
            public Queue<double> IVQueue { get; set; }
            public double AvgValue { get; set; }
        }
        /// <summary>
        /// 获取该期权所属的到期月份的行情对象
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public OptionExpiration OptionQuotation { get; set; }
        /// <summary>
        /// The window of the open quote monitor, or null. It is reused and brought to the front
        /// while it is visible, and cleared by the close paths.
        /// </summary>
        Window QuoteMonitor;          //期权定价报价监控对象
        /// <summary>
        /// Content object of the quote monitor. It receives entrust, IV and depth updates, and each
        /// queued UI action tests it for null because a close may clear it first.
        /// </summary>
        OTOptionQuoteMonitor OTOptionQuoteMonitorContainer;          //期权定价报价监控对象

        /// <summary>
        /// 趴价买价列表
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<BidOfferInfo> BidInfo { get; set; } = null;
        /// <summary>
        /// 趴价卖价列表
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<BidOfferInfo> OfferInfo { get; set; } = null;

        /// <summary>
        /// 涨停价格
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public double UpLimitPrice { get; set; }

        /// <summary>
        /// 跌停价格
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public double DownLimitPrice { get; set; }

        /// <summary>
        /// 数据单位
        /// </summary>
        public int PriceUnit { get; set; }


        /// <summary>
        /// 获取行情监控代码列表
        /// </summary>
        public Dictionary<string, OTOptionCode> QuoteMoniterCodes { get; set; }

        /// <summary>
        /// 交易所
        /// </summary>
        private string ExchangeType { get; set; }

        public string MarketType
        {
            get { return GetValue(() => MarketType); }
            set { SetValue(() => MarketType, value); }
        }

        public int Multiplier { get; set; }

        public double UnderlyingPrice { get; set; }

        /// <summary>
        /// 买平仓挂单数
        /// </summary>
        public int BuyCloseHangAmount { get; set; }

        /// <summary>
        /// 卖平仓挂单数
        /// </summary>
        public int SellCloseHangAmount { get; set; }

        /// <summary>
        /// 合约的期权定价行情拷贝
        /// </summary>
        /// <param name="contractCode">从交易服务器查询到的合约信息</param>
        public void ContractCode2OptionCode(ContractCodeQueryResponse contractCode, string strMarketCode, string marketType, int month)
        {
            // Copies static contract fields from a trading-server query result, then derives
            // style, pricing model, price unit, tick and maturity. ItemCalculator must already
            // exist, as the constructor creates it.
            OptionCode = contractCode.ContractCode;
            OptionName = contractCode.ContractCodeName;
            ExchangeType = contractCode.ExchangeType;
            MarketCode = strMarketCode;
            MarketType = marketType;
            // ExpireDate must be a numeric yyyyMMdd string. int.Parse throws on anything else, and
            // the split below throws if the parts do not form a real calendar date.
            ExpireDate = int.Parse(contractCode.ExpireDate);
            StrikePrice = contractCode.StrikePrice;
            Multiplier = contractCode.Multiplier;
            Type = contractCode.OptionsType;
            // CovType is 1 for calls and 2 for every other type.
            CovType = Type == OptionType.CALL ? 1 : 2;

            DateTime dtNow = DateTime.Now;
            DateTime dtEnd = new DateTime(ExpireDate / 10000, ExpireDate / 100 % 100, ExpireDate % 100, dtNow.Hour, dtNow.Minute, dtNow.Second);
            dtEnd = dtEnd.AddMinutes(1);

            // Only these two market codes are treated as European with PriceUnit 4. All others
            // become American with PriceUnit 1, and both branches set BSM as the pricing model.
            if (MarketCode == "SHFE" || MarketCode == "CFFEX")
            {
                Style = OptionStyle.EUROPEAN;
                ItemCalculator.SetPricingModel(GetOptionCalc.GetOptionPricoing(PricingModel.BSM));
                PriceUnit = 4;
            }
            else
            {
                Style = OptionStyle.AMERICAN;
                ItemCalculator.SetPricingModel(GetOptionCalc.GetOptionPricoing(PricingModel.BSM));
                PriceUnit = 1;
            }
            TickSize = contractCode.PriceTick;

            // Counts trading days from today to expiry. One extra day is added, and any count of
            // zero or less is floored to one day. For example, 9 days gives 10/245 ≈ 0.0408, and
            // an expired contract gives 1/245.
            int day = TradeDate.GetTradeDateNum(Converter.ToInt32(DateTime.Now.ToString("yyyyMMdd")), this.ExpireDate);
            this.MaturityTime = day <= 0 ? 1.0 / _daysOfYear : (day + 1) / _daysOfYear;
            
        }

        /// <summary>
        /// Same setup as ContractCode2OptionCode, but from an OptionCodeItem. Here the style comes
        /// from the item itself and not from the market code.
        /// </summary>
        public void OptionCodeItem2OptionCode(OptionCodeItem contractCode, string strMarketCode, string marketType, int month)
        {
            OptionCode = contractCode.OptionCode;
            OptionName = contractCode.OptionName;
            ExchangeType = contractCode.ExchangeType;
            MarketCode = strMarketCode;
            MarketType = marketType;
            ExpireDate = contractCode.EndDate;
            StrikePrice = contractCode.ExercisePrice;
            Multiplier = contractCode.AmountPerHand;
            Type = contractCode.OptionType;
            CovType = Type == OptionType.CALL ? 1 : 2;

            DateTime dtNow = DateTime.Now;
            DateTime dtEnd = new DateTime(ExpireDate / 10000, ExpireDate / 100 % 100, ExpireDate % 100, dtNow.Hour, dtNow.Minute, dtNow.Second);
            dtEnd = dtEnd.AddMinutes(1);
            // PriceStep sets the tick first, and the European branch below then forces it to
            // 0.0001. The rounding digits in UpdateALL come from this tick.
            Style = contractCode.OptionMode;
            TickSize = contractCode.PriceStep;
            if (contractCode.OptionMode == OptionStyle.EUROPEAN)
            {
                ItemCalculator.SetPricingModel(GetOptionCalc.GetOptionPricoing(PricingModel.BSM));
                PriceUnit = 4;
                TickSize = 0.0001;
            }
            else
            {
                ItemCalculator.SetPricingModel(GetOptionCalc.GetOptionPricoing(PricingModel.BSM));
                PriceUnit = 1;
            }

            int day = TradeDate.GetTradeDateNum(Converter.ToInt32(DateTime.Now.ToString("yyyyMMdd")), this.ExpireDate);
            this.MaturityTime = day <= 0 ? 1.0 / _daysOfYear : (day + 1) / _daysOfYear;
        }

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public OTOptionCode()
        {
            // Defaults used before any quote arrives: a 5% rate and zero holds and hang counts.
            // Setting the amounts here also gives HangAmount and HoldAmount their initial "0/0"
            // strings.
            RiskFreeRate = 0.05;
            ItemCalculator = GetOptionCalc.GetOptionItemCalc();
            BuyHoldAmount = 0;
            SellHoldAmount = 0;
            BuyHangAmount = 0L;
            SellHangAmount = 0L;
            BuyTodayHoldAmount = 0;
            BuyOldHoldAmount = 0;
            SellTodayHoldAmount = 0;
            SellOldHoldAmount = 0;

            // IVs, Greeks and values start as NaN, not 0, so a computed zero can be told apart
            // from "not yet computed". The UpdateFirstIV neighbour search skips NaN mid IVs.
            TheoreticalIV = double.NaN;
            BidIV = double.NaN;
            AskIV = double.NaN;
            LastIV = double.NaN;

            Delta = double.NaN;
            Theta = double.NaN;
            Gamma = double.NaN;
            Vega = double.NaN;
            Rho = double.NaN;
            Volga = double.NaN;
            Vanna = double.NaN;
            Psi = double.NaN;
            TheoreticValue = double.NaN;
            TimeValue = double.NaN;
            MidIV = double.NaN;
            NullableMidIV = double.NaN;
            // Creates the single default IV moving average with a 20-sample window. A second
            // AddIVMA(20) would throw, because Dictionary.Add rejects duplicate keys.
            AddIVMA(20);
        }

        #endregion
        #region 事件接口
        /// <summary>
        /// 期权代码数据刷新事件
        /// </summary>
        public event OnOptionCodeUpdateEventHandler OnOptionCodeUpdate;
        #endregion
        #region 图元接口
        /// <summary>
        /// 更新盘口
        /// </summary>
        /// <param name="snapshot">盘口数据快照</param>
        public void UpdateSnapshotDisplay(QuoteSnapshot snapshot)
        {
            // Feeds the bound display fields from a snapshot, while UpdateSnapshot feeds the plain
            // price fields used for IV. A null snapshot is ignored.
            if (snapshot == null)
                return;
            LastPriceDisplay = (decimal)Converter.ToDouble(snapshot.LastPrice);
            // Bid and ask display prices are written as a pair under _lockBuySell, matching the
            // reads in DoEntrust.
            lock (_lockBuySell)
            {
                BuyPriceDisplay = snapshot.BuyPrice;
                SellPriceDisplay = snapshot.SellPrice;
            }
            BuyAmount = (int)snapshot.BuySize;
            SellAmount = (int)snapshot.SellSize;
            TotalAmount = (long)snapshot.TotalAmount;
            PreClose = Converter.ToDouble(snapshot.PreClose);
            PreSettlementPrice = (decimal)Converter.ToDouble(snapshot.PreSettlementPrice);
            TotalPositionAmount = (decimal)Converter.ToDouble(snapshot.Position);
            HighPrice = Converter.ToDouble(snapshot.HighPrice);
            LowPrice = Converter.ToDouble(snapshot.LowPrice);
            UpLimitPrice = Converter.ToDouble(snapshot.UpPrice);
            DownLimitPrice = Converter.ToDouble(snapshot.DownPrice);

            // Keeps the snapshot's depth lists by reference. OpenQuoteMonitor and UpdateOtherInfo
            // refuse to draw depth while either list is null.
            BidInfo = snapshot.BidInfos;
            OfferInfo = snapshot.OfferInfos;

            this.OptionSnap = null;
            try
            {
                // Stores a clone, so later changes to the caller's snapshot object do not alter
                // OptionSnap. The finally block is empty, so an exception from Clone still
                // propagates and leaves OptionSnap null.
                this.OptionSnap = QuoteSnapshot.Clone(snapshot);
            }
            finally
            {

            }
            //行情持仓数
            this.MarketHoldingAmount = snapshot.Position;
        }

        /// <summary>
        /// 更新盘口
        /// </summary>
        /// <param name="snapshot">盘口数据快照</param>
        public void UpdateSnapshot(QuoteSnapshot snapshot)
        {
            if (snapshot == null)
                return;

            // A zero last price keeps the previous LastPrice, so one empty tick does not blank the
            // IV. Bid and ask are copied as they come, including zero.
            if (decimal.Zero != snapshot.LastPrice)
                LastPrice = (decimal)Converter.ToDouble(snapshot.LastPrice);
            BuyPrice = snapshot.BuyPrice;
            SellPrice = snapshot.SellPrice;

            this.OptionSnap = null;
            this.OptionSnap = QuoteSnapshot.Clone(snapshot);
            //行情持仓数
            this.MarketHoldingAmount = snapshot.Position;
        }
        /// <summary>
        /// 期权行情状态改变响应函数
        /// </summary>
        /// <param name="o"></param>
        public void UpdateFirstIV(object o, OptionExpiration expiration)
        {
            // Every exception in this method is swallowed, so a failed IV solve leaves the fields
            // at whatever was assigned before the throw. Nothing happens without an underlying.
            try
            {
                if (this.Underlying == null)
                    return;
                UnderlyingPrice = (double)this.Underlying.LastPrice;
                // Ask, bid and last IVs are each solved from their own price against the
                // underlying's last price. A zero price gives NaN instead of calling GetIV.
                this.AskIV = this.SellPrice == decimal.Zero ? double.NaN : 1 * ItemCalculator.GetIV(Converter.ToDouble(SellPrice), UnderlyingPrice, StrikePrice, RiskFreeRate, this.ImpliedDividend, this.MaturityTime, Type, TickSize / _accFactor); ;
                this.BidIV = this.BuyPrice == decimal.Zero ? double.NaN : 1 * ItemCalculator.GetIV(Converter.ToDouble(BuyPrice), UnderlyingPrice, StrikePrice, RiskFreeRate, this.ImpliedDividend, this.MaturityTime, Type, TickSize / _accFactor);

                var iv = LastPrice == decimal.Zero ? double.NaN : 1 * ItemCalculator.GetIV(Converter.ToDouble(LastPrice), UnderlyingPrice, StrikePrice, RiskFreeRate, this.ImpliedDividend, this.MaturityTime, Type, TickSize / _accFactor);;
                this.LastIV = iv;

                // The mid IV exists only when both sides solved, e.g. bid 0.20 and ask 0.24 give
                // 0.22. One NaN side makes the whole mid NaN.
                if (double.IsNaN(this.AskIV) || double.IsNaN(this.BidIV))
                {
                    this.NullableMidIV = double.NaN;
                }
                else
                {
                    this.NullableMidIV = ((this.AskIV + this.BidIV) / 2);
                }

                //第一IV为空，第二IV（插值）
                this.MidIV = this.NullableMidIV;
                // When no mid IV is available, one is borrowed from neighbouring strikes in the
                // same expiration. Only rows whose MaturityTime is within 1e-8 of this contract's
                // and whose same-type leg has a mid IV are considered.
                if (double.IsNaN(this.MidIV) && expiration != null)
                {
                    OTOptionTCode CallOptionLower = null;
                    OTOptionTCode CallOptionUpper = null;
                    OTOptionCode calcCallOptionLower = null;
                    OTOptionCode calclacCallOptionUpper = null;
                    // The expiration object is locked while its T-quote list is copied and
                    // searched, so the two neighbour picks come from one consistent list.
                    lock (expiration)
                    {
                        if (this.Type == OptionType.CALL)
                        {
                            // Nearest strike above this one with a usable call mid IV. The
                            // ascending sort makes FirstOrDefault take the closest.
                            CallOptionLower = expiration.OptionTCodes.ToList().Where(c => c.ExercisePrice > this.StrikePrice && Math.Abs(c.POptionCode.MaturityTime - this.MaturityTime) < 0.00000001).ToList().OrderBy(q => q.ExercisePrice).FirstOrDefault(c => c.ExercisePrice > this.StrikePrice && !Double.IsNaN(c.COptionCode.NullableMidIV));
                            // Nearest strike below this one, found through a descending sort, so
                            // again the closest usable strike wins.
                            CallOptionUpper = expiration.OptionTCodes.ToList().Where(c => c.ExercisePrice < this.StrikePrice && Math.Abs(c.POptionCode.MaturityTime - this.MaturityTime) < 0.00000001).ToList().OrderByDescending(q => q.ExercisePrice).FirstOrDefault(c => c.ExercisePrice < this.StrikePrice && !Double.IsNaN(c.COptionCode.NullableMidIV));
                            calcCallOptionLower = CallOptionLower?.COptionCode;
                            calclacCallOptionUpper = CallOptionUpper?.COptionCode;
                        }
                        else
                        {
                            // Same search as the call branch, but it tests and returns the put
                            // legs.
                            CallOptionLower = expiration.OptionTCodes.ToList().Where(c => c.ExercisePrice > this.StrikePrice && Math.Abs(c.POptionCode.MaturityTime - this.MaturityTime) < 0.00000001).ToList().OrderBy(q => q.ExercisePrice).FirstOrDefault(c => c.ExercisePrice > this.StrikePrice && !Double.IsNaN(c.POptionCode.NullableMidIV));
                            CallOptionUpper = expiration.OptionTCodes.ToList().Where(c => c.ExercisePrice < this.StrikePrice && Math.Abs(c.POptionCode.MaturityTime - this.MaturityTime) < 0.00000001).ToList().OrderByDescending(q => q.ExercisePrice).FirstOrDefault(c => c.ExercisePrice < this.StrikePrice && !Double.IsNaN(c.POptionCode.NullableMidIV));
                            calcCallOptionLower = CallOptionLower?.POptionCode;
                            calclacCallOptionUpper = CallOptionUpper?.POptionCode;
                        }
                    }

                    // With both neighbours present, the IV is interpolated linearly by strike.
                    // With one, that neighbour's IV is copied. With none, MidIV stays NaN.
                    if (calcCallOptionLower != null && calclacCallOptionUpper != null)
                    {
                        //计算行权价插值
                        this.MidIV = InterpolateIV(calcCallOptionLower.NullableMidIV, calclacCallOptionUpper.NullableMidIV, calcCallOptionLower.StrikePrice, calclacCallOptionUpper.StrikePrice, this.StrikePrice);
                    }
                    else if (calcCallOptionLower == null && calclacCallOptionUpper != null)
                    {
                        this.MidIV = calclacCallOptionUpper.NullableMidIV;
                    }
                    else if (calcCallOptionLower != null && calclacCallOptionUpper == null)
                    {
                        this.MidIV = calcCallOptionLower.NullableMidIV;
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Linear interpolation through (lowStr, upIV) and (upStr, lowIV). UpdateFirstIV passes the
        /// higher strike as upStr. For example, 0.20 at strike 2.5 and 0.24 at 2.7 give 0.22 at
        /// 2.6.
        /// </summary>
        private double InterpolateIV(double lowIV, double upIV, double upStr, double lowStr, double curStr)
        {
            return upIV + (lowIV - upIV) * (curStr - lowStr) / (upStr - lowStr);
        }

        /// <summary>
        /// Negative inputs are returned unchanged. For every subject code but the one compared
        /// below, the price is snapped to a whole or half unit from its first two decimals, with a
        /// minimum of 0.5. For that code the price is rounded to 4 decimals.
        /// </summary>
        public double ProcessPrice(double d, string subjectcode)
        {
            if (d < 0)
                return d;

            double dPrice = 0.0;
            if (subjectcode != "510050.SH")
            {
                int nPrice = 0;
                int tek = 0;
                nPrice = (int)(d);
                // tek is the tenths digit, raised by one when the hundredths digit is 5 or more.
                // For 3.375, tek is 3, the hundredths digit 7 raises it to 4, and the result is
                // 3.5. For 2.875, tek becomes 9, above 7, so the result rounds up to 3.
                tek = (int)(d * 10) % 10;
                if ((int)(d * 100) % 10 >= 5)
                    tek++;
                if (tek > 7)
                {
                    nPrice++;
                    dPrice += nPrice + 0;
                }
                else if (tek > 2)
                {
                    dPrice += nPrice + 0.5;
                }
                else
                {
                    dPrice += nPrice + 0;
                }
                // Small prices are floored here. 0.125 gives tek 1 and a result of 0, which
                // becomes 0.5.
                if (dPrice < 0.5)
                    dPrice = 0.5;
            }
            else
            {
                dPrice = Math.Round(d, 4, MidpointRounding.AwayFromZero);

            }
            return dPrice;
        }

        /// <summary>
        /// 更新计算对象的期权参数
        /// </summary>
        public void UpdateALL()
        {
            //默认为历史波动率基础上的隐含波指
            double iv = TheoreticalIV;
            // The volatility source is chosen by the parent's IVType when the container is an
            // OptionGroupTrade. HV choices divide the underlying's percentage values by 100, so 25
            // becomes 0.25. Without such a parent, the theoretical IV is used.
            OptionGroupTrade parent = Container as OptionGroupTrade;
            if(parent != null)
            {
                switch(parent.commonParam.IVType)
                {
                    case IVType.HV_IV:
                        iv = TheoreticalIV;
                        break;
                    case IVType.HV10:
                        iv = Underlying.HV10Value / 100;
                        break;
                    case IVType.HV20:
                        iv = Underlying.HV20Value / 100;
                        break;
                    case IVType.HV45:
                        iv = Underlying.HV45Value / 100;
                        break;
                    case IVType.HV60:
                        iv = Underlying.HV60Value / 100;
                        break;
                }
            }
            if (this.Underlying == null)
                return;
            // A negative IV stops the update before the moving average or Greeks change. NaN
            // passes, feeds the moving average, and skips only the pricing call.
            if (iv < 0)
                return;
            UpdateIVMA(iv);
            int stepSize = 0;
            int tickSizeFormat = 0;
            // Rounding digits are counted from the tick's text after the decimal point, e.g.
            // "0.0001" gives 4. A whole tick such as 1 has no point, so IndexOf gives -1 and the
            // whole string's length, 1, is used.
            stepSize = this.TickSize.ToString().IndexOf('.');
            tickSizeFormat = this.TickSize.ToString().Substring(stepSize + 1).Length;
            double price = (double)Underlying.LastPrice;
            double price2 = 0;
            // price2 stays 0 when iv is NaN. The else branch below then copies whatever Greeks the
            // calculator last held.
            if (!Double.IsNaN(iv))
            {
                price2 = ItemCalculator.UpdateGreeks(price, this.StrikePrice, RiskFreeRate, this.ImpliedDividend, iv, this.MaturityTime, Type);
            }
            // UpdateGreeks reports failure by returning a negative price, and every Greek is then
            // set to NaN.
            if (price2 < 0)
            {
                Delta = double.NaN;
                Theta = double.NaN;
                Gamma = double.NaN;
                Vega = double.NaN;
                Rho = double.NaN;
                Volga = double.NaN;
                Vanna = double.NaN;
                Psi = double.NaN;
            }
            else
            {
                Delta = ItemCalculator.Delta;
                Theta = ItemCalculator.Theta / this._daysOfYear;
                Gamma = ItemCalculator.Gamma;
                // Vega and Rho are scaled by 0.01, so a raw Vega of 0.5 is stored as 0.005. Volga,
                // Vanna, Psi, Delta and Gamma are stored as the calculator gives them.
                Vega = ItemCalculator.Vega * 0.01;
                Rho = ItemCalculator.Rho * 0.01;
                Volga = ItemCalculator.Vomma;
                Vanna = ItemCalculator.Vanna;
                Psi = ItemCalculator.Psi;
            }

            // Time value comes from the last traded price and the underlying price, and does not
            // depend on iv. It is rounded to the tick's decimal count, with midpoints going away
            // from zero.
            TimeValue = Math.Round(ItemCalculator.GetTimeValue(Converter.ToDouble(LastPrice), price, StrikePrice, Type), tickSizeFormat, MidpointRounding.AwayFromZero);
            // A zero or NaN volatility cannot price the option, so the last traded price is shown
            // as the theoretical value instead.
            if (iv != 0 && !Double.IsNaN(iv))
            {
                TheoreticValue = Math.Round(ItemCalculator.GetTheroeticalPrice(price, this.StrikePrice, RiskFreeRate, this.ImpliedDividend, iv, this.MaturityTime, Type, TickSize), tickSizeFormat, MidpointRounding.AwayFromZero);
            }
            else
            {
                TheoreticValue = Converter.ToDouble(LastPrice);
            }

            //通知图元更新最新计算值
            UpdateOtherInfo();
        }

        /// <summary>
        /// 增加MA指标
        /// </summary>
        /// <param name="seconds"></param>
        public void AddIVMA(int seconds)
        {
            // The key is used by UpdateIVMA as the number of samples in the window. The dictionary
            // is created on first use.
            if (IVMADict == null)
                IVMADict = new Dictionary<int, IVMA>();
            this.IVMADict.Add(seconds, new IVMA { AvgValue = 0, IVQueue = new Queue<double>() });
        }


        /// <summary>
        /// 计算隐含波指
        /// </summary>
        /// <param name="iv"></param>
        void UpdateIVMA(double iv)
        {
            // Every window receives each new IV. The mean is cumulative until the queue exceeds
            // its key, and from then on the oldest sample is dropped. With key 2 and samples 0.2,
            // 0.3, 0.4, the mean goes 0.2, then 0.25, then (0.25×2+0.4−0.2)/2 = 0.35.
            if (IVMADict == null || IVMADict.Count < 1)
                return;
            foreach (var ma in IVMADict)
            {
                ma.Value.IVQueue.Enqueue(iv);
                // A mean of exactly 0 is taken as "empty", so the next sample replaces it outright
                // instead of being averaged in.
                if (ma.Value.AvgValue == 0)
                    ma.Value.AvgValue = iv;
                else if (ma.Value.IVQueue.Count <= ma.Key)
                    ma.Value.AvgValue = (ma.Value.AvgValue * (ma.Value.IVQueue.Count - 1) + iv) / ma.Value.IVQueue.Count;
                else
                {
                    var oldIV = ma.Value.IVQueue.Dequeue();
                    ma.Value.AvgValue = (ma.Value.AvgValue * ma.Value.IVQueue.Count + iv - oldIV) / ma.Value.IVQueue.Count;
                }
            }
        }
        #endregion
        #region 替身工厂功能
        /// <summary>
        /// 重置持仓委托信息
        /// </summary>
        /// <param name="resetType">重置类型(0,全部，1，持仓，2，委托)</param>
        public void ResetHoldEntrust(int resetType = 0)
        {
            lock (_lockHoldEntrust)
            {
                // resetType 0 or 1 clears the hold counts and rebuilds HoldAmount. 0 or 2 clears
                // the hang counts and HangAmount. Any other value changes nothing. Enable amounts
                // and close hang counts are left as they are.
                if (resetType == 0|| 1 == resetType)
                {
                    this.BuyHoldAmount = 0;
                    this.SellHoldAmount = 0;
                    this.BuyTodayHoldAmount = 0;
                    this.BuyOldHoldAmount = 0;
                    this.SellTodayHoldAmount = 0;
                    this.SellOldHoldAmount = 0;
                }
                if (resetType == 0|| 2 == resetType)
                {
                    this.BuyHangAmount = 0;
                    this.SellHangAmount = 0;
                }
            }
        }
        /// <summary>
        /// 打开行情监控
        /// </summary>
        public void OpenQuoteMonitor(OptionGroupTrade container)
        {
            // Only one monitor window per contract. A visible one is brought to the front instead
            // of being created again.
            if (this.QuoteMonitor != null && this.QuoteMonitor.IsVisible)
            {
                this.QuoteMonitor.Activate();
                return;
            }
            // Window settings are passed to WindowHelper.Show as an ExpandoObject, with the
            // contract name as the title.
            dynamic owner = new System.Dynamic.ExpandoObject();
            owner.ResizeMode = ResizeMode.NoResize;
            owner.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            owner.HorizontalAlignment = HorizontalAlignment.Center;
            owner.Title = this.OptionName;

            OTOptionQuoteMonitorContainer = new OTOptionQuoteMonitor();
            OTOptionQuoteMonitorContainer.SetContainer(container);
            OTOptionQuoteMonitorContainer.OptionCodeObject = this;

            // Pending orders already known for this contract are loaded into the monitor before it
            // is shown. These two market codes take the stock-option entrust list, and all others
            // take the futures list.
            if (this.MarketCode == "SHFE" || this.MarketCode == "CFFEX")
            {
                OTOptionQuoteMonitorContainer.UpdateAllStockOptionEntrustInfo(container.EntrustMonitorRegion?.GetStockOptionEntrustInfos()?.Where((c) => c.ContractCode == OptionCode)?.ToList(), false);
            }
            else
            {
                OTOptionQuoteMonitorContainer.UpdateAllEntrustInfo(container.EntrustMonitorRegion?.GetFutuEntrustInfos()?.Where((c) => c.ContractCode == OptionCode)?.ToList(), false);
            }

            // Without depth lists the monitor is not shown. An error is logged, but the monitor
            // content object created above stays in its field.
            if (BidInfo == null || OfferInfo == null)
            {
                container.LogRegion.AddLog("行情有问题", HSLogLevel.ERROR);
                return;
            }
            OTOptionQuoteMonitorContainer.UpdateSnapshot(BidInfo, OfferInfo, TickSize, UpLimitPrice, DownLimitPrice);
            OTOptionQuoteMonitorContainer.UpdateOrderIV(this.ItemCalculator, AskIV, BidIV);

            var window = WindowHelper.Show(container.WindowType ,this.OTOptionQuoteMonitorContainer, Themes.OptionCombTradeThemeKeys.OTOptionQuoteMonitorRegionTemplateKey, owner, container.Owner);
            this.QuoteMonitor = window;
            // Unsubscribing before subscribing keeps exactly one Closed handler on the window.
            this.QuoteMonitor.Closed -= new EventHandler(this.OnQuoteMonitorClosed);
            this.QuoteMonitor.Closed += new EventHandler(this.OnQuoteMonitorClosed);
        }

        /// <summary>
        /// 刷新报价监视委托信息
        /// </summary>
        /// <param name="info"></param>
        /// <param name="entrustBS"></param>
        public void UpdateQuoteMonitorEntrust(FutureEntrustQueryResponse info, EntrustBS entrustBS)
        {
            // The update is queued to the WPF dispatcher because it touches UI objects. The inner
            // ?. covers a close that clears the monitor before the queued action runs.
            if (OTOptionQuoteMonitorContainer == null)
                return;
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                OTOptionQuoteMonitorContainer?.UpdateEntrustInfo(info, entrustBS);
            }));
        }


        public void UpdateQuoteMonitorStockOptionEntrust(OptionEntrustItem info, EntrustBS entrustBS)
        {
            // Stock-option twin of UpdateQuoteMonitorEntrust, with the same dispatcher and null
            // handling.
            if (OTOptionQuoteMonitorContainer == null)
                return;
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                OTOptionQuoteMonitorContainer?.UpdateStockOptionEntrustInfo(info, entrustBS);
            }));
        }

        /// <summary>
        /// 关闭行情监控
        /// </summary>
        public void CloseQuoteMonitor()
        {
            if (this.QuoteMonitor != null && this.QuoteMonitor.IsVisible)
            {
                // The Closed handler is detached before Close, so OnQuoteMonitorClosed does not
                // run on this path, and this code is not removed from QuoteMoniterCodes or its
                // owner reactivated.
                OTOptionQuoteMonitorContainer = null;
                this.QuoteMonitor.Closed -= new EventHandler(this.OnQuoteMonitorClosed);
                this.QuoteMonitor.Close();
                this.QuoteMonitor = null;
            }
        }
        /// <summary>
        /// 期权定价报价监控关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnQuoteMonitorClosed(object sender, EventArgs e)
        {
            OTOptionQuoteMonitorContainer = null;

            // The owner is read before QuoteMonitor is cleared, so focus can go back to it after
            // the handler detaches and this code leaves the parent's monitored set.
            Window owner = this.QuoteMonitor?.Owner;
            this.QuoteMonitor.Closed -= new EventHandler(this.OnQuoteMonitorClosed);
            this.QuoteMonitor = null;

            if (this.QuoteMoniterCodes!=null)
            {
                this.QuoteMoniterCodes.Remove(this.OptionCode);
            }
            if (owner != null)
                owner.Activate();
        }

        
        /// <summary>
        /// 更新持仓数量
        /// </summary>
        /// <param name="entrustBS"></param>
        /// <param name="holdAmount"></param>
        public void UpdateHold(OptionHoldDirection entrustBS, int holdAmount, int todayHoldAmount, int oldHoldAmount, int todayEnableAmount, int oldEnableAmount)
        {
            // Replaces, rather than adds to, one side's totals under the hold lock. BUY updates
            // the long side and SHORT the short side, and any other direction is ignored.
            lock (_lockHoldEntrust)
            {
                if (entrustBS == OptionHoldDirection.BUY)
                {
                    this.BuyTodayHoldAmount = todayHoldAmount;
                    this.BuyOldHoldAmount = oldHoldAmount;
                    this.BuyHoldAmount = holdAmount;
                    this.BuyTodayEnableAmount = todayEnableAmount;
                    this.BuyOldEnableAmount = oldEnableAmount;
                }
                else if (OptionHoldDirection.SHORT == entrustBS)
                {
                    this.SellHoldAmount = holdAmount;
                    this.SellTodayHoldAmount = todayHoldAmount;
                    this.SellOldHoldAmount = oldHoldAmount;
                    this.SellTodayEnableAmount = todayEnableAmount;
                    this.SellOldEnableAmount = oldEnableAmount;
                }
            }
        }
        /// <summary>
        /// 更新委托挂单数量
        /// </summary>
        /// <param name="entrustBS"></param>
        /// <param name="ocDirection"></param>
        /// <param name="diffAmount"></param>
        public void UpdateHangAmount(EntrustBS entrustBS, FuturesDirection ocDirection, int diffAmount)
        {
            lock (_lockHoldEntrust)
            {
                // diffAmount is a signed change: positive when an order is placed and negative
                // when it fills or is cancelled. Close orders are also tracked in their own
                // counter. Directions other than BUY and SELL are ignored.
                if (entrustBS == EntrustBS.BUY)
                {
                    BuyHangAmount += diffAmount;
                    if (FuturesDirection.CLOSE == ocDirection)
                    {
                        BuyCloseHangAmount += diffAmount;
                    }
                }
                else if (EntrustBS.SELL == entrustBS)
                {
                    SellHangAmount += diffAmount;
                    if (FuturesDirection.CLOSE == ocDirection)
                    {
                        SellCloseHangAmount += diffAmount;
                    }
                }
            }
        }
        /// <summary>
        /// 买卖(nType 为UI操作，0/买平 1/卖平 2/买开3 /卖开，4 卖备兑)
        /// </summary>
        /// <param name="nType">操作类型</param>
        /// <param name="container">一组期权</param>
        public void DoEntrust(int nType, OptionGroupTrade container)
        {
            var entrustBS = EntrustBS.BUY;
            double entrustPrice = 0;
            lock (_lockBuySell)
            {
                // Codes 0 and 2 sell at the displayed bid, and 1 and 3 buy at the displayed ask.
                // Any other code leaves the price at 0, and DoPriceEntrust then returns without an
                // order. Whether an order closes or opens is decided later from the available
                // positions.
                switch (nType)
                {
                    case 0:
                        entrustPrice = (double)this.BuyPriceDisplay;
                        entrustBS = EntrustBS.SELL;
                        break;
                    case 1:
                        entrustPrice = (double)this.SellPriceDisplay;
                        break;
                    case 2:
                        entrustPrice = (double)this.BuyPriceDisplay;
                        entrustBS = EntrustBS.SELL;
                        break;
                    case 3:
                        entrustPrice = (double)this.SellPriceDisplay;
                        break;
                }
            }
            this.DoPriceEntrust(entrustPrice, entrustBS, container, FastEntrustDirections.PriceEntrust);
        }

        public void DoCoveredCallEntrust(int nType, OptionGroupTrade container)
        {
            var entrustBS = EntrustBS.BUY;
            double entrustPrice = 0;
            lock (_lockBuySell)
            {
                // Same price and direction mapping as DoEntrust, read under the same lock.
                switch (nType)
                {
                    case 0:
                        entrustPrice = (double)this.BuyPriceDisplay;
                        entrustBS = EntrustBS.SELL;
                        break;
                    case 1:
                        entrustPrice = (double)this.SellPriceDisplay;
                        break;
                    case 2:
                        entrustPrice = (double)this.BuyPriceDisplay;
                        entrustBS = EntrustBS.SELL;
                        break;
                    case 3:
                        entrustPrice = (double)this.SellPriceDisplay;
                        break;
                }
            }
            this.DoCoveredCallPriceEntrust(entrustPrice, entrustBS, container);
        }

        /// <summary>
        /// 备兑融券锁定
        /// </summary>
        /// <param name="dPrice"></param>
        /// <param name="entrustBs"></param>
        /// <param name="container"></param>
        public void DoCoveredCallPriceEntrust(double dPrice, EntrustBS entrustBs, OptionGroupTrade container)
        {
            if (this.MarketType != "SHOPTION" && this.MarketType != "SZOPTION")
                return;
        }

        /// <summary>
        /// 按照指定价格委托
        /// </summary>
        /// <param name="dPrice">期权价格</param>
        /// <param name="entrustBs">买卖方向</param>
        /// <param name="container">一组期权</param>
        /// <param name="enORlist">下单方式(一键快捷/一档快速)</param>
        public void DoPriceEntrust(double dPrice, EntrustBS entrustBs, OptionGroupTrade container, FastEntrustDirections enORlist)
        {
            // Sends the configured quick quantity at dPrice, closing available opposite positions
            // first and opening the remainder. A price of zero or less, or a zero quantity, sends
            // nothing.
            if (dPrice <= 0)
                return;
            int restAmount = container.commonParam.QuickEntrustAmount;
            if (restAmount == 0)
            {
                container.LogRegion.AddLog(string.Format("K线->期权:{0} 买卖下单操作失败，委托数量为零", this.OptionCode), HSLogLevel.ERROR);
                return;
            }

            int maxCloseAmount = 0;

            // In PriceList mode the side is inverted, so a BUY request becomes a SELL order and
            // the reverse.
            if (enORlist == FastEntrustDirections.PriceList)
            {
                if (entrustBs == EntrustBS.BUY)
                {
                    entrustBs = EntrustBS.SELL;
                }
                else if (entrustBs == EntrustBS.SELL)
                {
                    entrustBs = EntrustBS.BUY;
                }
            }

            lock (_lockHoldEntrust)
            {
                // A buy closes short positions and a sell closes long ones, so the closable amount
                // comes from the opposite side's old plus today enable counts.
                if (entrustBs == EntrustBS.BUY)
                {
                    maxCloseAmount = this.SellOldEnableAmount + this.SellTodayEnableAmount;
                }
                else if (EntrustBS.SELL == entrustBs)
                {
                    maxCloseAmount = this.BuyOldEnableAmount + this.BuyTodayEnableAmount;
                }
            }

            int closeAmount = 0;
            if (maxCloseAmount > 0)
            {
                // The close leg takes as much of the quantity as positions allow. With 10
                // requested and 3+4 short available, 7 close and 3 open. With 15 available, all 10
                // close and none open.
                closeAmount = maxCloseAmount > restAmount ? restAmount : maxCloseAmount;
                restAmount -= closeAmount;
            }

            if (container.commonParam.QuickEntrustConfirm)
            {
                dynamic owner = new System.Dynamic.ExpandoObject();
                owner.ResizeMode = ResizeMode.NoResize;
                owner.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                owner.Title = "确认下单";

                var confirminfo = new OTConfirm();
                confirminfo.SetContainer(container);
                confirminfo.IsConfirm = false;

                // The string concatenation is evaluated before ?:, so each line is either empty or
                // a full description. When both exist they are joined by spaces.
                var closeInfo = closeAmount <= 0 ? "" : "平"
                         + ((entrustBs == EntrustBS.BUY) ? "多" : "空")
                         + this.OptionName + "数量：" + closeAmount.ToString() + "  委托价：" + dPrice.ToString();
                var openInfo = restAmount <= 0 ? "" : "开"
                         + ((entrustBs == EntrustBS.BUY) ? "多" : "空")
                         + this.OptionName + "数量：" + restAmount.ToString() + "  委托价：" + dPrice.ToString();

                confirminfo.ConfirmInfo = string.IsNullOrEmpty(closeInfo) ? openInfo :
                    string.IsNullOrEmpty(openInfo) ? closeInfo : closeInfo + "        " + openInfo;

                var winObj = WindowHelper.Show(container.WindowType, confirminfo, Themes.OptionCombTradeThemeKeys.OTConfirmRegionTemplateKey, owner, container.Owner);

                // When the dialog's result is false, no order is sent.
                if (!winObj)
                {
                    return;
                }
                // If the dialog returns with IsConfirm true, confirmation is switched off, and
                // later quick orders skip the dialog.
                container.commonParam.QuickEntrustConfirm = !confirminfo.IsConfirm;
            }
            if (this.MarketType == "SHOPTION" || this.MarketType == "SZOPTION")
            {
                // For stock options the close leg goes first. If it fails, the open leg is not
                // sent, while the open leg's own result is not checked.
                if (closeAmount > 0 && !DoStockOptionEntrust(container, OptionCode, this.ExchangeType, entrustBs, FuturesDirection.CLOSE, dPrice, closeAmount))
                {
                    return;
                }

                if (restAmount > 0)
                {
                    DoStockOptionEntrust(container, OptionCode, this.ExchangeType, entrustBs, FuturesDirection.OPEN, dPrice, restAmount);
                }
            }
            else
            {
                //期权不能直接平仓，先平今，再平昨，然后开仓。成交后相应的优先级，平今>平昨>开仓

                var buySell = (entrustBs == EntrustBS.BUY) ? EntrustBS.BUY : EntrustBS.SELL;
                // Today-closable amount of the opposite side, used to split the close between
                // close-today and close-old.
                var tyAbleAmount = entrustBs == EntrustBS.BUY ? this.SellTodayEnableAmount : this.BuyTodayEnableAmount;
                if (closeAmount > 0)
                {
                    // With 7 to close and 4 closable today, 4 go as close-today and 3 as
                    // close-old. Any failed leg stops the legs after it.
                    if ((tyAbleAmount - closeAmount) >= 0)
                    {
                        if (!DoOptionEntrust(container, OptionCode, this.ExchangeType, buySell, FuturesDirection.CLOSE_TODAY, dPrice, closeAmount))
                        {
                            return;
                        }
                    }
                    else
                    {
                        var closeOldAmount = closeAmount - tyAbleAmount;
                        if (tyAbleAmount > 0)
                        {
                            if (!DoOptionEntrust(container, OptionCode, this.ExchangeType, buySell, FuturesDirection.CLOSE_TODAY, dPrice, tyAbleAmount))
                            {
                                return;
                            }
                        }
                        if (closeOldAmount > 0)
                        {
                            if (!DoOptionEntrust(container, OptionCode, this.ExchangeType, buySell, FuturesDirection.CLOSE, dPrice, closeOldAmount))
                            {
                                return;
                            }
                        }
                    }
                }

                if (restAmount > 0)
                {
                    DoOptionEntrust(container, OptionCode, this.ExchangeType, buySell, FuturesDirection.OPEN, dPrice, restAmount);
                }
            }

        }

        /// <summary>
        /// 期权交易
        /// </summary>
        /// <param name="contractCode">合约代码</param>
        /// <param name="exchangeType">交易所</param>
        /// <param name="entrustBS">买卖方向</param>
        /// <param name="futuDirection">股指开平</param>
        /// <param name="entrustPrice">委托价格</param>
        /// <param name="entrustAmount">委托数量</param>
        public bool DoOptionEntrust(OptionGroupTrade container,
                                string contractCode,
                                string exchangeType,
                                EntrustBS entrustBS,
                                FuturesDirection futuDirection,
                                double entrustPrice,
                                int entrustAmount)
        {
            // Builds a futures-option order and sends it with trigger data from fixed indexes of
            // OptionGroupTrade's tables. The account comes from this object's Container as
            // QCControl, while the container argument is used only for logging. Returns false and
            // logs the server's error text when the response has an error.
            FutureEntrustRequest request = new FutureEntrustRequest();
            request.ContractCode = contractCode;
            request.EntrustAmount = entrustAmount;
            request.ExchangeType = exchangeType;
            request.EntrustBS = entrustBS;
            request.FuturesDirection = futuDirection;
            request.EntrustPrice = entrustPrice;
            request.ModelID = OptionGroupTrade.ModuleId;


            FutureEntrustResponse response = SELLAFENContext.EntrustData.FutuEntrust(request, new TriggerInfos((Container as QCControl).GetAccount( OptionGroupAccountType.Futu))
            {
                ModelId = OptionGroupTrade.ModuleId,
                StrategyID = OptionGroupTrade.StrategyIds[4],
                TriggerId = OptionGroupTrade.TriggerIds[0],
                TriggerInfo = OptionGroupTrade.FutuTriggerInfos[9],
                AccountType = OptionGroupAccountType.Futu
            }, true);
            if (response.HasError)
            {
                container.LogRegion.AddLog("K线->期权:" + this.OptionCode + " 买卖下单操作失败，错误信息:" + response.ErrorInfo, HSLogLevel.INFO);
                return false;
            }

            return true;
        }


        /// <summary>
        /// 股票期权交易
        /// </summary>
        /// <param name="optionCode">合约代码</param>
        /// <param name="exchangeType">交易所</param>
        /// <param name="entrustBS">买卖方向</param>
        /// <param name="ocDirection">股指开平</param>
        /// <param name="entrustPrice">委托价格</param>
        /// <param name="entrustAmount">委托数量</param>
        public bool DoStockOptionEntrust(OptionGroupTrade container,
                                string optionCode,
                                string exchangeType,
                                EntrustBS entrustBS,
                                FuturesDirection ocDirection,
                                double entrustPrice,
                                int entrustAmount,
                                CoveredFlag coveredFlag)
        {
            // Overload that sets CoveredFlag and leaves Account unset on the request. The account
            // reaches the server only through TriggerInfos, and the error log adds a covered
            // marker for covered orders.
            StockOptionEntrustRequest request = new StockOptionEntrustRequest();
            request.OptionCode = optionCode;
            request.EntrustAmount = entrustAmount;
            request.ExchangeType = exchangeType;
            request.EntrustBS = entrustBS;
            request.EntrustOC = ocDirection;
            request.EntrustPrice = entrustPrice;
            request.CoveredFlag = coveredFlag;
            request.ModelID = OptionGroupTrade.ModuleId;


            StockOptionEntrustResponse response = SELLAFENContext.EntrustData.StockOptionEntrust(request, new TriggerInfos((Container as QCControl).GetAccount( OptionGroupAccountType.StockOption))
            {
                ModelId = OptionGroupTrade.ModuleId,
                StrategyID = OptionGroupTrade.StockOptionStrategyId,
                TriggerId = OptionGroupTrade.TriggerIds[0],
                TriggerInfo = OptionGroupTrade.StockOptionTriggerInfos[2],
                AccountType = OptionGroupAccountType.StockOption
            }, true);
            if (response.HasError)
            {
                var coveredInfo = coveredFlag == CoveredFlag.COVERED ? "备兑" : "";
                container.LogRegion.AddLog("K线->期权:" + optionCode + coveredInfo + " 买卖下单操作失败，错误信息:" + response.ErrorInfo, HSLogLevel.INFO);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 股票期权交易
        /// </summary>
        /// <param name="optionCode">合约代码</param>
        /// <param name="exchangeType">交易所</param>
        /// <param name="entrustBS">买卖方向</param>
        /// <param name="ocDirection">股指开平</param>
        /// <param name="entrustPrice">委托价格</param>
        /// <param name="entrustAmount">委托数量</param>
        public bool DoStockOptionEntrust(OptionGroupTrade container,
                                string optionCode,
                                string exchangeType,
                                EntrustBS entrustBS,
                                FuturesDirection ocDirection,
                                double entrustPrice,
                                int entrustAmount)
        {
            // Overload without a covered flag that also writes the account ID into the request.
            // Otherwise it matches the covered overload.
            StockOptionEntrustRequest request = new StockOptionEntrustRequest();
            request.OptionCode = optionCode;
            request.EntrustAmount = entrustAmount;
            request.ExchangeType = exchangeType;
            request.EntrustBS = entrustBS;
            request.EntrustOC = ocDirection;
            request.EntrustPrice = entrustPrice;
            request.Account = (Container as QCControl).GetAccount( OptionGroupAccountType.StockOption).AccountID;
            request.ModelID = OptionGroupTrade.ModuleId;


            StockOptionEntrustResponse response = SELLAFENContext.EntrustData.StockOptionEntrust(request, new TriggerInfos((Container as QCControl).GetAccount( OptionGroupAccountType.StockOption))
            {
                ModelId = OptionGroupTrade.ModuleId,
                StrategyID = OptionGroupTrade.StockOptionStrategyId,
                TriggerId = OptionGroupTrade.TriggerIds[0],
                TriggerInfo = OptionGroupTrade.StockOptionTriggerInfos[2],
                AccountType = OptionGroupAccountType.StockOption
            }, true);
            if (response.HasError)
            {
                container.LogRegion.AddLog("K线->期权:" + optionCode + " 买卖下单操作失败，错误信息:" + response.ErrorInfo, HSLogLevel.INFO);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 股票期权交易
        /// </summary>
        /// <param name="entrustBS">买卖方向</param>
        /// <param name="ocDirection">股指开平</param>
        /// <param name="entrustPrice">委托价格</param>
        /// <param name="entrustAmount">委托数量</param>
        public bool DoStockOptionCoveredCallEntrust(OptionGroupTrade container,
                                EntrustBS entrustBS,
                                FuturesDirection ocDirection,
                                double entrustPrice,
                                int entrustAmount,
                                CoveredDirection coveredDirection)
        {
            // Sends a covered order. It first tries the quantity allowed by already locked
            // securities, and otherwise locks the shortfall of underlying and then orders.
            // lockDirection is '1' for COVERED and '2' otherwise, and only the lock step uses it.
            var lockDirection = coveredDirection == CoveredDirection.COVERED ? '1' : '2';
            bool ret = false;
            //1）优先使用标的证券锁定数量
            var openAmount = GetOptionEnableAmount(container, entrustBS, ocDirection, entrustPrice, '1');
            // Enough locked quantity means no new lock is needed, and the covered order is sent
            // directly.
            if (entrustAmount <= openAmount)
            {
                ret = DoStockOptionEntrust(container, OptionCode, this.ExchangeType, entrustBS, ocDirection, entrustPrice, entrustAmount, CoveredFlag.COVERED);
                return ret;
            }
            //2）标的证券锁定数量不足，附加备兑锁定
            //2.1）获取当前订单需锁定数量
            var oldLockAmount = GetCoveredAvailableAmount(container, coveredDirection == CoveredDirection.COVERED ? '1' : '2');
            // Underlying units needed, rounded up. For example, 3 contracts with Multiplier 10000
            // over an underlying Multiplier of 100 need 300. If 120 are already available, 180
            // more are locked.
            int newLockAmount = (int)Math.Ceiling((double)entrustAmount * this.Multiplier / this.Underlying.Multiplier);
            int configLockAmount = 0;
            if (oldLockAmount < newLockAmount)
                configLockAmount = newLockAmount - oldLockAmount;

            if (configLockAmount > 0)
            {
                //锁定
                if (DoStockCoveredLock(container, configLockAmount, lockDirection))
                {
                    ret = DoStockOptionEntrust(container, OptionCode, this.ExchangeType, entrustBS, ocDirection, entrustPrice, entrustAmount, CoveredFlag.COVERED);
                }
            }
            else
            {
                ret = DoStockOptionEntrust(container, OptionCode, this.ExchangeType, entrustBS, ocDirection, entrustPrice, entrustAmount, CoveredFlag.COVERED);
            }

            return ret;
        }
        /// <summary>
        /// 获取当前可开的期权数量
        /// </summary>
        /// <param name="container"></param>
        /// <param name="entrustBs"></param>
        /// <param name="ocDirection"></param>
        /// <param name="entrustPrice"></param>
        /// <param name="lockFlag"></param>
        /// <returns></returns>
        int GetOptionEnableAmount(OptionGroupTrade container, EntrustBS entrustBs, FuturesDirection ocDirection, double entrustPrice, char lockFlag)
        {
            // Asks the server how many contracts can be opened at this price and direction for the
            // given lock type. The count is returned as is, and the response's error state is not
            // examined here.
            OptionEnableAmountRequest request = new OptionEnableAmountRequest();
            request.ExchangeType = this.ExchangeType;
            request.OptionCode = this.OptionCode;
            request.EntrustBS = entrustBs;
            request.EntrustOC = ocDirection;
            request.EntrustPrice = entrustPrice;
            request.CoveredFlag = ' ';//开锁定类型，1锁定证券，2锁定现金,空表示所有

            request.CoveredFlag = lockFlag;
            var openAmountResponse = SELLAFENContext.EntrustData.OptionEnableAmountQuery(
                (Container as QCControl).GetAccount( OptionGroupAccountType.StockOption), request);
            return openAmountResponse.EnableAmount;
        }


        /// <summary>
        /// 获取标的证券备兑可用数量
        /// </summary>
        /// <param name="container"></param>
        /// <param name="lockFlag"></param>
        /// <returns></returns>
        int GetCoveredAvailableAmount(OptionGroupTrade container, char lockFlag)
        {
            // Queries the underlying quantity available for covered use in the given lock
            // direction, using the StockOption account.
            StockCoveredAvalibleAmountQueryRequest request = new StockCoveredAvalibleAmountQueryRequest();
            request.ExchangeType = this.ExchangeType;
            request.StockCode = Underlying.SubjectCode;
            request.LockDirection = lockFlag;

            var coveredAmountResponse = SELLAFENContext.EntrustData.StockCoveredAvalibleAmountQuery(
                (Container as QCControl).GetAccount( OptionGroupAccountType.StockOption), request);
            return coveredAmountResponse.EnableAmount;
        }

        /// <summary>
        /// 备兑融券锁定
        /// </summary>
        /// <param name="container"></param>
        /// <param name="amount"></param>
        /// <param name="lockFlag"></param>
        /// <returns></returns>
        bool DoStockCoveredLock(OptionGroupTrade container, int amount, char lockFlag)
        {
            bool ret = true;
            // Locks amount units of the underlying for covered use. It returns false after logging
            // when the server reports an error, and true otherwise.
            StockCoveredLockRequest request = new StockCoveredLockRequest();
            request.StockCode = Underlying.SubjectCode;
            request.EntrustAmount = amount;
            request.ExchangeType = this.ExchangeType;
            request.LockDirection = lockFlag;//1锁定证券，2解锁证券

            var lockResponse = SELLAFENContext.EntrustData.StockCoveredLock(
                (Container as QCControl).GetAccount( OptionGroupAccountType.StockOption), request);
            if (lockResponse.HasError)
            {
                container.LogRegion.AddLog("K线->期权:" + this.OptionCode + " 备兑融券下单操作失败，错误信息:" + lockResponse.ErrorInfo, HSLogLevel.INFO);
                return false;
            }
            return ret;
        }


        /// <summary>
        /// 更新其余信息
        /// </summary>
        public void UpdateOtherInfo()
        {
            // The event is raised on the calling thread, and the monitor refresh is queued to the
            // UI thread. The depth part is skipped while either depth list is null.
            OnOptionCodeUpdate?.Invoke(this);
            if (this.OTOptionQuoteMonitorContainer != null)
            {
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    this.OTOptionQuoteMonitorContainer?.UpdateOrderIV(this.ItemCalculator, AskIV, BidIV);
                    if (BidInfo != null && OfferInfo != null)
                        this.OTOptionQuoteMonitorContainer?.UpdateSnapshot(BidInfo, OfferInfo, TickSize, UpLimitPrice, DownLimitPrice);
                }));
            }
        }

        #endregion
        #region 继承自container
        /// <summary>
        /// 设置容器
        /// </summary>
        /// <param name="container">容器对象</param>
        public override void SetContainer(IContainer container)
        {
            // Only passes the container to the base class. Order methods later read it through
            // Container as QCControl to find accounts.
            base.SetContainer(container);
        }
        #endregion
    }
}
