/*
 * Holds one row of a custom option-combination group: its identity, quote fields, Greeks,
 * position, and a set of per-minute history caches. RefreshOptionInfo and UpdateUnderlyingInfo
 * copy live quote data into the row, and CodeType decides which source is used. UpdateHold changes
 * ArbitrageHold under a lock and then calls UpdateHoldParam, which turns the held amount into
 * position Greeks. UpdateHistoryData fetches same-day minute K-lines for the option and an
 * underlying, pads the shorter series through GetKlineUnionSet and UnionKline, and appends
 * volatility, vega and prices to five parallel caches that stay index-aligned. RervseClone builds
 * a new row from this one with a given entrust amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELLAFEN.DataCenter;
using Newtonsoft.Json;
using IUV.Component.Quote.DataStruct;
using SELLAFEN.CalculateModule;
using OxyPlot.Axes;
using HSUCF.Core;
using IUV.Component.Quote;
using IUV.Core;
using IUV.Common.Models;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 自定义组类
    /// </summary>
    public class OTGroupCode : Region
    {
        /// <summary>
        /// Guards every read and write of ArbitrageHold, so UpdateHold's read-modify-write cannot
        /// interleave with UpdateHoldParam's read of the held amount.
        /// </summary>
        private readonly object _async_lock = new object();

        /// <summary>
        /// 构造
        /// </summary>
        public OTGroupCode()
        {
            // All five history caches are created here and grow together in UpdateHistoryData, one
            // entry per minute bar. The same index in each list refers to the same bar, so they
            // must never be appended to separately.
            TimeAxisCache = new List<DateTime>();

            IVCache = new List<double>();

            VegaCache = new List<double>();

            UnderlyingPriceCache = new List<double>();

            OptionPriceCache = new List<double>();

        }
        
        /// <summary>
        /// 分组编号
        /// </summary>
        public int GroupID
        {
            get;
            set;
        }

        /// <summary>
        /// 交易分组名称
        /// </summary>
        public string GroupName
        {
            get;
            set;
        }

        /// <summary>
        /// 合并后【分组代码】
        /// </summary>
        public string GroupCode
        {
            get;
            set;
        }

        /// <summary>
        /// 交易代码类型
        /// </summary>
        public string MarketType
        {
            // The code compares this value against the literal strings "合约代码", "品种代码" and "股价个股".
            // Those comparisons choose the multiplier in RefreshOptionInfo and the underlying
            // instrument that UpdateHistoryData queries.
            get { return GetValue(() => MarketType); }
            set { SetValue(() => MarketType, value); }
        }

        /// <summary>
        /// 组合后【分组名称】
        /// </summary>
        public string CodeName
        {
            get;
            set;
        }

        /// <summary>
        /// 分组选中行期权信息
        /// </summary>
        public OTOptionCode Option
        {
            get;
            set;
        }
        
        public double? StrikePrice
        {
            get;
            set;
        }

        public OptionType? ContractType
        {
            get;
            set;
        }

        /// <summary>
        /// 代码市场
        /// </summary>
        public string MarketCode
        {
            get;
            set;
        }

        /// <summary>
        /// 【代码】类型
        /// </summary>
        public OptionGroupCodeType CodeType
        {
            get { return GetValue(() => CodeType); }
            set
            {
                SetValue(() => CodeType, value);
                // Keeps IsSummary in step with CodeType. It is true only for AbSummary and false
                // for every other code type, so setting CodeType overwrites any IsSummary value
                // that was set earlier.
                if (CodeType == OptionGroupCodeType.AbSummary) IsSummary = true; else IsSummary = false;
            }
        }

        /// <summary>
        /// 实时【快照】
        /// </summary>
        [JsonIgnore]
        public QuoteSnapshot GroupSnap
        {
            get { return GetValue(() => GroupSnap); }
            set { SetValue(() => GroupSnap, value); }
        }

        /// <summary>
        /// 【标的代码】
        /// </summary>
        public OTSubjectCode GroupUnderlying
        {
            get { return GetValue(() => GroupUnderlying); }
            set { SetValue(() => GroupUnderlying, value); }
        }
        
        /// <summary>
        /// 摘要
        /// </summary>
        public bool IsSummary
        {
            get { return GetValue(() => IsSummary); }
            set { SetValue(() => IsSummary, value); }
        }

        /// <summary>
        /// 价差方向
        /// </summary>
        public EntrustBS? BSDirection
        {
            get { return GetValue(() => BSDirection); }
            // Derives BSFlag from the direction. 买入 gives 1, and any other value, including null,
            // gives -1. Setting BSFlag directly afterwards can break this pairing, which
            // RervseClone does on purpose when it copies both.
            set { SetValue(() => BSDirection, value); if (BSDirection == EntrustBS.买入) BSFlag = 1; else BSFlag = -1; }
        }

        /// <summary>
        /// 买卖标志
        /// </summary>
        public int BSFlag
        {
            get { return GetValue(() => BSFlag); }
            set { SetValue(() => BSFlag, value); }
        }

        public int? EntrustAmount
        {
            get { return GetValue(() => EntrustAmount); }
            // Used as a count multiplier for Greeks in RefreshOptionInfo. A null value is read
            // through GetValueOrDefault, so it counts as 0 and the scaled Greeks become 0.
            set { SetValue(() => EntrustAmount, value); }
        }

        public string Threshold
        {
            get { return GetValue(() => Threshold); }
            set { SetValue(() => Threshold, value); }
        }

        #region 快照

        /// <summary>
        /// 最新价
        /// </summary>
        public double? LastPrice
        {
            get { return GetValue(() => LastPrice); }
            set { SetValue(() => LastPrice, value); }
        }

        /// <summary>
        /// 买价格
        /// </summary>
        public double? BuyPrice
        {
            get { return GetValue(() => BuyPrice); }
            set { SetValue(() => BuyPrice, value); }
        }

        /// <summary>
        /// 卖价格
        /// </summary>
        public double? SellPrice
        {
            get { return GetValue(() => SellPrice); }
            set { SetValue(() => SellPrice, value); }
        }

        /// <summary>
        /// 总成交量
        /// </summary>
        public long? TotalAmount
        {
            get { return GetValue(() => TotalAmount); }
            set { SetValue(() => TotalAmount, value); }
        }

        /// <summary>
        /// 市场总持仓量
        /// </summary>
        public long? ShotHoldAmount
        {
            get { return GetValue(() => ShotHoldAmount); }
            set { SetValue(() => ShotHoldAmount, value); }
        }

        /// <summary>
        /// 剩余持仓量
        /// </summary>
        public int HoldAmount
        {
            get { return GetValue(() => HoldAmount); }
            set { SetValue(() => HoldAmount, value); }
        }

        /// <summary>
        /// 到期天数
        /// </summary>
        public int LessAmount
        {
            get { return GetValue(() => LessAmount); }
            set { SetValue(() => LessAmount, value); }
        }

        /// <summary>
        /// 到期日
        /// </summary>
        public int? ExpireDate
        {
            get { return GetValue(() => ExpireDate); }
            set { SetValue(() => ExpireDate, value); }
        }

        /// <summary>
        /// Vega
        /// </summary>
        [JsonIgnore]
        public double? Vega
        {
            get { return GetValue(() => Vega); }
            set { SetValue(() => Vega, value); }
        }

        /// <summary>
        /// Gamma
        /// </summary>
        [JsonIgnore]
        public double? Gamma
        {
            get { return GetValue(() => Gamma); }
            set { SetValue(() => Gamma, value); }
        }

        /// <summary>
        /// Theta
        /// </summary>
        [JsonIgnore]
        public double? Theta
        {
            get { return GetValue(() => Theta); }
            set { SetValue(() => Theta, value); }
        }

        /// <summary>
        /// Delta
        /// </summary>
        [JsonIgnore]
        public double? Delta
        {
            get { return GetValue(() => Delta); }
            set { SetValue(() => Delta, value); }
        }
        /// <summary>
        /// 理论隐波
        /// </summary>
        [JsonIgnore]
        public double? TheoreticalIV
        {
            get { return GetValue(() => TheoreticalIV); }
            set { SetValue(() => TheoreticalIV, value); }
        }
        /// <summary>
        /// 买方隐波
        /// </summary>
        [JsonIgnore]
        public double? BidIV
        {
            get { return GetValue(() => BidIV); }
            set { SetValue(() => BidIV, value); }
        }
        /// <summary>
        /// 卖方隐波
        /// </summary>
        [JsonIgnore]
        public double? AskIV
        {
            get { return GetValue(() => AskIV); }
            set { SetValue(() => AskIV, value); }
        }
        /// <summary>
        /// 成交隐波
        /// </summary>
        [JsonIgnore]
        public double? LastIV
        {
            get { return GetValue(() => LastIV); }
            set { SetValue(() => LastIV, value); }
        }
        
        /// <summary>
        /// 昨结
        /// </summary>
        public double PreSettlementPrice
        {
            get { return GetValue(() => PreSettlementPrice); }
            set { SetValue(() => PreSettlementPrice, value); }
        }

        /// <summary>
        /// 建仓量持仓量
        /// </summary>
        public int? ArbitrageHold
        {
            // Position held by the group, maintained by UpdateHold. A null value becomes 0 before
            // the first change is applied.
            get { return GetValue(() => ArbitrageHold); }
            set { SetValue(() => ArbitrageHold, value); }
        }

        /// <summary>
        /// 组Vega
        /// </summary>
        [JsonIgnore]
        public double? HoldVega
        {
            get { return GetValue(() => HoldVega); }
            set { SetValue(() => HoldVega, value); }
        }

        /// <summary>
        /// 资金Gamma
        /// </summary>
        [JsonIgnore]
        public double? MoneyGamma
        {
            get { return GetValue(() => MoneyGamma); }
            set { SetValue(() => MoneyGamma, value); }
        }

        /// <summary>
        /// 组Theta
        /// </summary>
        [JsonIgnore]
        public double? HoldTheta
        {
            get { return GetValue(() => HoldTheta); }
            set { SetValue(() => HoldTheta, value); }
        }

        /// <summary>
        /// 组Delta
        /// </summary>
        [JsonIgnore]
        public double? HoldDelta
        {
            get { return GetValue(() => HoldDelta); }
            set { SetValue(() => HoldDelta, value); }
        }

        /// <summary>
        /// 是否行情有变化
        /// </summary>
        [JsonIgnore]
        public bool IsChange
        {
            get;
            set;
        }

        [JsonIgnore]
        public bool IsHoldChange
        {
            get;
            set;
        }

        [JsonIgnore]
        public List<double> IVCache
        {
            get;
            set;
        }

        [JsonIgnore]
        public List<double> VegaCache
        {
            get;
            set;
        }

        [JsonIgnore]
        public List<DateTime> TimeAxisCache
        {
            get;
            set;
        }

        [JsonIgnore]
        public List<double> UnderlyingPriceCache
        {
            get;
            set;
        }

        [JsonIgnore]
        public List<double> OptionPriceCache
        {
            get;
            set;
        }
        [JsonIgnore]
        public int MoneyMultiplier
        {
            // Not serialized, so it stays 0 after deserialization until it is assigned. While it
            // is 0, every position Greek that UpdateHoldParam scales by it comes out as 0.
            get;
            set;
        }

        #endregion
                
        /// <summary>
        /// 命令视图
        /// </summary>
        /// <param name="container"></param>
        public override void SetContainer(IContainer container)
        {
            // Only forwards to the base Region implementation.
            base.SetContainer(container);
        }

        #region 自定义事件

        /// <summary>
        /// Event payload that carries the option whose data changed. Its property can be set only
        /// through the constructor.
        /// </summary>
        public class OTOptionManagerUpdateEventArgs : EventArgs
        {
            public OTOptionCode OptionInfo { get; private set; }

            public OTOptionManagerUpdateEventArgs(OTOptionCode optioninfo) { OptionInfo = optioninfo; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// Only raises IsChange. The sender's values are not copied here. RefreshOptionInfo does
        /// that work when it is called.
        /// </summary>
        public void UpdateOptionInfo(OTOptionCode sender)
        {
            this.IsChange = true;
        }

        public void RefreshOptionInfo()
        {
            // The default multiplier is 1. Option.Multiplier replaces it only when MarketType is
            // "合约代码" or "品种代码".
            int nAmount = 1;
            if (this.MarketType == "合约代码" || this.MarketType == "品种代码")
            {
                //期权代码 合约乘数
                nAmount = Option.Multiplier;
            }
           
            // An AbLine row mirrors a single option: it copies the quote fields and scales the
            // Greeks by EntrustAmount times the multiplier. For example, Delta 0.5, EntrustAmount
            // 3 and multiplier 10000 give Delta 15000.
            if (CodeType == OptionGroupCodeType.AbLine)//期权合约代码
            {
                BuyPrice = (double)Option.BuyPrice;
                SellPrice = (double)Option.SellPrice;
                LastPrice = (double)Option.LastPrice;
                TotalAmount = Option.TotalAmount;
                ShotHoldAmount = (long)Option.MarketHoldingAmount;
                PreSettlementPrice = (double)Option.PreSettlementPrice;
                // A negative TheoreticalIV keeps the raw per-contract Greek and skips the amount
                // scaling. The same test is repeated for all four Greeks.
                Delta = Option.TheoreticalIV < 0 ? Option.Delta : Option.Delta * EntrustAmount.GetValueOrDefault() * nAmount;
                Gamma = Option.TheoreticalIV < 0 ? Option.Gamma : Option.Gamma * EntrustAmount.GetValueOrDefault() * nAmount;
                Theta = Option.TheoreticalIV < 0 ? Option.Theta : Option.Theta * EntrustAmount.GetValueOrDefault() * nAmount;
                Vega = Option.TheoreticalIV < 0 ? Option.Vega : Option.Vega * EntrustAmount.GetValueOrDefault() * nAmount;
                // A value of -1 marks an IV that is not available. It is stored as NaN so it
                // cannot pass for a real volatility.
                AskIV = Option.AskIV == -1 ? double.NaN : Option.AskIV;
                BidIV = Option.BidIV == -1 ? double.NaN : Option.BidIV;
                LastIV = Option.LastIV == -1 ? double.NaN : Option.LastIV;
                TheoreticalIV = Option.TheoreticalIV == -1 ? double.NaN : Option.TheoreticalIV;
                // The snapshot passes through null first. The stored value therefore changes even
                // when the option still returns the same snapshot object.
                GroupSnap = null;
                GroupSnap = Option.OptionSnap;
                GroupUnderlying = Option.Underlying;
            }
            else if (CodeType == OptionGroupCodeType.DpLine)//股票代码
            {
                // The DpLine branch recomputes nAmount from scratch and replaces the value chosen
                // above. "股价个股" takes the integer-truncated result of IHto50ETFRatio.GetRatio(),
                // and every other market type uses 1.
                if (this.MarketType == "股价个股")
                {
                    nAmount =(int) IHto50ETFRatio.GetRatio();
                }
                else
                {
                    nAmount = 1;
                }
                // Rebinds Option to the option reached through
                // OptionQuotation.ATMOptionTCode.COptionCode. Later calls, including
                // UpdateHoldParam and UpdateHistoryData, then work on that option.
                Option = Option.OptionQuotation.ATMOptionTCode.COptionCode;
                GroupSnap = null;
                GroupSnap = GroupUnderlying.SubjectSnap;
                // A stock row has a delta of one per unit. For example, EntrustAmount 200 with
                // nAmount 1 gives Delta 200.
                Delta = EntrustAmount.GetValueOrDefault() * nAmount;
                AskIV = AskIV;
                BidIV = BidIV;
                LastIV = LastIV;
                TheoreticalIV = TheoreticalIV;
            }
            else
            {
                // Any other code type, such as AbSummary, only rebinds Option the same way and
                // refreshes the four IVs from it. Prices and Greeks are left unchanged.
                Option = Option.OptionQuotation.ATMOptionTCode.COptionCode;
                AskIV = Option.AskIV == -1 ? double.NaN : Option.AskIV;
                BidIV = Option.BidIV == -1 ? double.NaN : Option.BidIV;
                LastIV = Option.LastIV == -1 ? double.NaN : Option.LastIV;
                TheoreticalIV = Option.TheoreticalIV == -1 ? double.NaN : Option.TheoreticalIV;
            }
        }
        
        public void UpdateHoldParam()
        {
            int nAmount=0;
            lock (_async_lock)
            {
                // Turns the stored hold into a signed amount: positive for 买入, negative otherwise.
                // ArbitrageHold must already have a value, which UpdateHold guarantees before it
                // calls here.
                nAmount = BSDirection == EntrustBS.买入 ? ArbitrageHold.Value : -ArbitrageHold.Value;
            }

            if (CodeType == OptionGroupCodeType.AbLine)
            {
                // Position delta is Delta times the signed hold times MoneyMultiplier, divided by
                // the underlying's multiplier. For example, Delta 0.5, hold 4 on the sell side,
                // MoneyMultiplier 10000 and underlying multiplier 1 give -20000. A negative
                // TheoreticalIV sets HoldDelta to 0, while Theta and Vega fall back to their raw
                // values.
                HoldDelta = Option.TheoreticalIV < 0 ? 0 : Option.Delta * nAmount * MoneyMultiplier / Option.Underlying.Multiplier;
                HoldTheta = Option.TheoreticalIV < 0 ? Option.Theta : Option.Theta * nAmount * MoneyMultiplier / Option.Underlying.Multiplier;
                HoldVega = Option.TheoreticalIV < 0 ? Option.Vega : Option.Vega * nAmount * MoneyMultiplier / Option.Underlying.Multiplier;
                double multiplier = Option.Multiplier;
                // Money gamma is 0.5 × multiplier × Gamma × S² × hold × 0.0001, where S is the
                // underlying's last price. For example, multiplier 10000, Gamma 2, S 3 and hold 1
                // give 0.5 × 10000 × 2 × 9 × 0.0001 = 9. A negative TheoreticalIV gives Gamma ×
                // multiplier instead.
                MoneyGamma = Option.TheoreticalIV < 0 ? Option.Gamma * multiplier : 0.5 * (((multiplier) * Option.Gamma) * Option.Underlying.LastPrice.ToDouble() * Option.Underlying.LastPrice.ToDouble() * nAmount * 0.0001);
            }
            else
            {
                // Non-option rows count one unit of delta per held unit. When Option.Underlying is
                // null, HoldDelta keeps its previous value, and Theta, Vega and MoneyGamma are
                // still reset to 0.
                if (Option.Underlying != null)
                {
                    HoldDelta = 1 * nAmount * MoneyMultiplier / Option.Underlying.Multiplier;
                }
                HoldTheta = 0 ;
                HoldVega = 0;
                MoneyGamma = 0;
            }
        }

        /// <summary>
        /// With bOver the hold is replaced by nAmount; otherwise nAmount is added to it. For
        /// example, a null hold and nAmount 5 give 5, and a later call with -2 gives 3. The
        /// position Greeks are recomputed after the lock is released.
        /// </summary>
        public void UpdateHold(int nAmount, bool bOver=false)
        {
            lock (_async_lock)
            {
                if (!ArbitrageHold.HasValue)
                {
                    ArbitrageHold = 0;
                }
                if (bOver)
                {
                    ArbitrageHold = nAmount;
                }
                else
                {
                    ArbitrageHold += nAmount;
                }
            }
            UpdateHoldParam();
        }

        /// <summary>
        /// 提取⊙操作
        /// </summary>
        /// <param name="klineA"></param>
        /// <param name="klineB"></param>
        public void GetKlineUnionSet(IList<KLineInfo> klineA, IList<KLineInfo> klineB)
        {
            if (klineA != null && klineB != null)
            {
                // The series with fewer bars, or whose first element is null, is treated as the
                // shorter one and padded from the other. When both counts are equal and both first
                // elements are set, neither branch runs.
                if (klineA.Count == 0 || klineA.First() == null || klineA.Count() < klineB.Count())
                {
                    //klineA数据更少，需要补时间点，补量

                    UnionKline(klineB, klineA);
                }
                else if (klineB.Count == 0 || klineB.First() == null || klineB.Count() < klineA.Count())
                {
                    //klineB数据更少，需要补时间点，补量

                    UnionKline(klineA, klineB);
                }
            }
        }

        /// <summary>
        /// 以数据量更多的klineMore为准，与数据量少的klineLess中的时刻对比，添加缺失的元素
        /// </summary>
        /// <param name="klineMore"></param>
        /// <param name="klineLess"></param>
        public void UnionKline(IList<KLineInfo> klineMore, IList<KLineInfo> klineLess)
        {
            // Matches bars by index, not by time. For each index past the end of klineLess, a bar
            // is appended with the longer series' date and time and every price and volume copied
            // from klineLess's last bar. For example, 240 bars against 238 add two bars at indexes
            // 238 and 239 that repeat bar 237's values.
            for (int i = 0; i < klineMore.Count; i++)
            {
                if (i >= klineLess.Count)
                {
                    KLineInfo temp = new KLineInfo()
                    {
                        Date = klineMore[i].Date,
                        Time = klineMore[i].Time,
                        DateTime = klineMore[i].DateTime,

                        SharesPerHand = klineLess.LastOrDefault().SharesPerHand,
                        PricePricesion = klineLess.LastOrDefault().PricePricesion,
                        PreClosePrice = klineLess.LastOrDefault().PreClosePrice,
                        OpenPrice = klineLess.LastOrDefault().OpenPrice,
                        HighPrice = klineLess.LastOrDefault().HighPrice,
                        LowPrice = klineLess.LastOrDefault().LowPrice,
                        ClosePrice = klineLess.LastOrDefault().ClosePrice,
                        SettlePrice = klineLess.LastOrDefault().SettlePrice,
                        Position = klineLess.LastOrDefault().Position,
                        Amount = klineLess.LastOrDefault().Amount,
                        Balance = klineLess.LastOrDefault().Balance
                    };
                    klineLess.Add(temp);
                }
            }
        }

        /// <summary>
        /// 更新标的股数据
        /// </summary>
        /// <param name="sender">OTSubjectCode</param>
        public void UpdateUnderlyingInfo(object sender)
        {
            // Any sender that is not an OTSubjectCode is ignored and leaves the row unchanged.
            OTSubjectCode item = sender as OTSubjectCode;
            if (item == null)
            {
                return;
            }
            // Quote fields are copied from the underlying. The explicit casts convert its values
            // to the nullable double and long properties of this row.
            BuyPrice = (double)item.BuyPrice;
            SellPrice = (double)item.SellPrice;
            LastPrice = (double)item.LastPrice;
            TotalAmount = (long)item.TotalAmount;
            ShotHoldAmount = (long)item.MarketHoldingAmount;
            PreSettlementPrice = (double)item.PreSettlementPrice;

            GroupUnderlying = item;
            GroupSnap = null;
            GroupSnap = item.SubjectSnap;
        }
        
        /// <summary>
        /// 根据时间获取分钟k线
        /// </summary>
        public IList<KLineInfo> UpdateHistoryData(TradePeriods tradePeriods)
        {
            try
            {
                // The query day starts as now and moves to the latest EndTime among the trade
                // periods when that is later. That day, formatted as a yyyyMMdd integer, is both
                // the start and the end of the minute K-line range.
                DateTime dtime = DateTime.Now;
                if (tradePeriods != null) 
                { 
                    foreach (var item in tradePeriods)
                    {
                        if (item.EndTime > dtime) dtime = item.EndTime;
                    }
                }
                IOptionCalc cal = GetOptionCalc.GetOptionItemCalc();

                IList<KLineInfo> klineoption = null;
                IList<KLineInfo> klineunderlying = null;
                // By default the underlying series is the option's own underlying. A DpLine row
                // with MarketType "股价个股" uses this row's CodeName and MarketCode instead.
                string inscode = Option.Underlying.SubjectCode.ToUpper();
                string insmarket = Option.Underlying.MarketCode;
                if (CodeType == OptionGroupCodeType.DpLine && MarketType == "股价个股")
                {
                    inscode = CodeName.ToUpper();
                    insmarket = MarketCode;
                }
                try
                {
                    // Quote failures are swallowed here. A failed fetch leaves its list null, and
                    // the check below then returns null.
                    klineoption = IuvContext.QuoteAdapter.GetKLineByRange(Option.OptionCode.ToUpper(), Option.MarketCode,
                    long.Parse(dtime.ToString("yyyyMMdd")),
                    long.Parse(dtime.ToString("yyyyMMdd")),
                    IUV.Common.Models.KLinePeriod.Minute,
                    RightRecoveryMode.None, null);
                                                   
                    klineunderlying = IuvContext.QuoteAdapter.GetKLineByRange(inscode, insmarket,
                    long.Parse(dtime.ToString("yyyyMMdd")),
                    long.Parse(dtime.ToString("yyyyMMdd")),
                  KLinePeriod.Minute,
                    RightRecoveryMode.None, null);
                }
                catch (Exception)
                {

                }
                if (klineoption == null || klineunderlying == null || klineunderlying.Count == 0 || klineoption.Count == 0) return null;

                // When the counts differ, the shorter list is padded in place, so both lists can
                // be indexed up to count in the loop below.
                if (klineoption.Count() != klineunderlying.Count()) GetKlineUnionSet(klineoption, klineunderlying);//补齐数据

                int count = Math.Max(klineoption.Count, klineunderlying.Count);

                for (int i = 0; i < count; i++)
                {
                    // Only bars newer than the last cached time are processed. Repeated calls
                    // during the day therefore append just the new minutes and never duplicate
                    // entries in the caches.
                    if (TimeAxisCache.Count < 1 || klineoption[i].DateTime > TimeAxisCache.LastOrDefault())
                    {
                        double po = (double)klineoption[i].ClosePrice;
                        double pu = (double)klineunderlying[i].ClosePrice;

                        // Implied volatility is solved from the option and underlying close
                        // prices. The tick size is divided by Option._accFactor before it is
                        // passed in.
                        double veg = Option.ItemCalculator.GetIV(po, pu, Option.StrikePrice, Option.RiskFreeRate, 
                            0, Option.MaturityTime, Option.Type, Option.TickSize / Option._accFactor);
                        // A result of zero or less counts as a failed solve. The previous cached
                        // IV is reused when one exists. Otherwise the IV is re-solved from daily
                        // bars covering the last ten days.
                        if (veg <= 0)
                        {
                            if (this.IVCache.Count() > 0)
                            {
                                veg = this.IVCache.LastOrDefault();
                            }
                            else
                            {
                                IList<KLineInfo> klinesetap = null;
                                try
                                {
                                    klinesetap = IuvContext.QuoteAdapter.GetKLineByRange(Option.OptionCode.ToUpper(), Option.MarketCode,
                                    long.Parse(dtime.AddDays(-10).ToString("yyyyMMdd")), long.Parse(dtime.ToString("yyyyMMdd")), IUV.Common.Models.KLinePeriod.Day,
                                    RightRecoveryMode.None, null);
                                }
                                catch (Exception) { }
                                if (klinesetap != null && klinesetap.Count > 0)
                                {
                                    double lastpre = po;
                                    // The fallback price starts as the current close. A positive
                                    // SettlePrice replaces it, and a positive PreClosePrice
                                    // replaces that in turn, so PreClosePrice wins when both are
                                    // set.
                                    if ((double)klinesetap.LastOrDefault().SettlePrice > 0) lastpre = (double)klinesetap.LastOrDefault().SettlePrice;
                                    if ((double)klinesetap.LastOrDefault().PreClosePrice > 0) lastpre = (double)klinesetap.LastOrDefault().PreClosePrice;

                                    veg = Option.ItemCalculator.GetIV(lastpre, pu, Option.StrikePrice, Option.RiskFreeRate, 0,
                                        Option.MaturityTime, Option.Type, Option.TickSize / Option._accFactor);
                                }

                            }
                        }
                        // The common parameters of the option's container choose the volatility
                        // fed into the Greeks. The cached IV is always the solved value, whichever
                        // source is selected here.
                        OptionGroupTrade tempoptionman = Option.Container as OptionGroupTrade;
                        double vol, vo;                       
                        switch (tempoptionman.commonParam.IVType)
                        {
                            case IVType.选择无:
                                {
                                    vol = veg;
                                }
                                break;
                            case IVType.标的10日历史波动率:
                                {
                                    // Historical volatility values are divided by 100 before use.
                                    // For example, an HV10Value of 25 becomes 0.25.
                                    vol = GroupUnderlying.HV10Value / 100;
                                }
                                break;
                            case IVType.标的20日历史波动率:
                                {
                                    vol = GroupUnderlying.HV20Value / 100;
                                }
                                break;
                            case IVType.标的45日历史波动率:
                                {
                                    vol = GroupUnderlying.HV45Value / 100;
                                }
                                break;
                            case IVType.标的60日历史波动率:
                                {
                                    vol = GroupUnderlying.HV60Value / 100;
                                }
                                break;
                            default:
                                {
                                    vol = veg;
                                }
                                break;
                        }
                        // Greeks are computed from the underlying close with the chosen
                        // volatility. Only the calculator's Vega is read afterwards, and it is
                        // scaled by 0.01 before it is cached.
                        cal.UpdateGreeks(pu, Option.StrikePrice, Option.RiskFreeRate, 0, vol, Option.MaturityTime, Option.Type);

                        vo = cal.Vega * 0.01;

                        // All five caches receive exactly one entry per accepted bar. This keeps
                        // them the same length and index-aligned with TimeAxisCache.
                        TimeAxisCache.Add(klineoption[i].DateTime);
                        IVCache.Add(veg);
                        VegaCache.Add(vo);
                        UnderlyingPriceCache.Add(pu);

                        // A NaN option price is cached as 0.
                        if (po == double.NaN || double.IsNaN(po)) OptionPriceCache.Add(0);
                        else OptionPriceCache.Add(po);
                    }
                }
                // Returns the option's minute series, padded when it was the shorter one. Any
                // exception in the body returns null instead.
                return klineoption;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 反向克隆
        /// </summary>
        public OTGroupCode RervseClone(int entrustAmount)
        {
            // The new instance gets its own empty caches from the constructor. ArbitrageHold, the
            // Greeks and the IVs are not copied, so they start unset.
            OTGroupCode group = new OTGroupCode();

            group.GroupID = this.GroupID;
            group.GroupName = this.GroupName;
            group.GroupSnap = null;
            group.GroupSnap = this.GroupSnap;
            group.GroupCode = this.GroupCode;
            group.MarketType = this.MarketType;
            group.CodeName = this.CodeName;
            group.Option = this.Option;
            group.StrikePrice = this.StrikePrice;
            group.ContractType = this.ContractType;
            // CodeType is assigned before IsSummary, and BSDirection before BSFlag. The explicit
            // copies that follow therefore overwrite the values the two setters derive.
            group.CodeType = this.CodeType;
            group.MarketCode = this.MarketCode;
            group.GroupUnderlying = this.GroupUnderlying;

            group.IsSummary = this.IsSummary;
            group.BSDirection = this.BSDirection;
            group.BSFlag = this.BSFlag;
            // The group's entrust strategy is deliberately left blank, and the entrust amount
            // comes from the argument instead of from this row.
            group.Threshold = "";//不克隆分组委托策略
            group.EntrustAmount = entrustAmount;
            group.LastPrice = this.LastPrice;
            group.BuyPrice = this.BuyPrice;
            // GroupSnap is assigned a second time here, again passing through null. The clone ends
            // up holding this row's snapshot either way.
            group.GroupSnap = null;
            group.GroupSnap = this.GroupSnap;
            group.SellPrice = this.SellPrice;
            group.TotalAmount = this.TotalAmount;
            group.ShotHoldAmount = this.ShotHoldAmount;
            group.HoldAmount = this.HoldAmount;
            group.ExpireDate = this.ExpireDate;
            group.PreSettlementPrice = this.PreSettlementPrice;
            group.MoneyMultiplier = this.MoneyMultiplier;

            return group;
        }
        #endregion
    }
}
