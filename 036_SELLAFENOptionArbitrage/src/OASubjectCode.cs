/*
 * Holds the live quote, pending-order and position state for one option contract so a view can
 * bind to it. UpdateSnapshot copies a QuoteSnapshot into the change-notifying properties, flags
 * abnormal trading conditions and raises OnSubjectCodeUpdate. It returns whether the bid/ask mid
 * price moved. UpdateHangAmount and UpdateHold change the per-direction order and position counts
 * under the _sync lock. The paired setters then rebuild the "buy/sell" display strings HangAmount
 * and HoldAmount. Instances sort by ExpireDate through CompareTo.
 */
using HSUCF.WPF.Core;
using IUV.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace SELLAFEN.OptionArbitrage
{
    public class OASubjectCode : ViewModelBase, IComparable<OASubjectCode>
    {
        /// <summary>
        /// Lock object shared by UpdateHangAmount and UpdateHold. It is created first in the
        /// constructor, so both methods always find it set.
        /// </summary>
        private readonly object _sync;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(OASubjectCode other)
        {
            // A null other counts as smaller, so non-null instances sort after null entries.
            if (other == null)
            {
                return 1;
            }
            // Plain integer comparison of ExpireDate values. An unset ExpireDate of 0 sorts before
            // any positive one, and equal dates return 0.
            return this.ExpireDate.CompareTo(other.ExpireDate);
        }

        /// <summary>
        /// Raised synchronously at the end of UpdateSnapshot, with this instance as the argument,
        /// after all snapshot fields have been copied.
        /// </summary>
        public event OnSubjectCodeUpdateEventHandler OnSubjectCodeUpdate;
        /// <summary>
        /// 期权合约交易代码
        /// </summary>
        public string SubjectCode { get; set; }
        /// <summary>
        /// 标的代码
        /// </summary>
        public string LSubjectCode { get; set; }
        /// <summary>
        /// 期权合约简称
        /// </summary>
        public string SubjectName { get; set; }
        /// <summary>
        /// 市场代码(SSE:上海，SZE：深圳)
        /// </summary>
        public string MarketCode { get; set; }
        /// <summary>
        /// 是否异常状态
        /// </summary>
        public bool IsAbnormalStatus { get; set; }
        /// <summary>
        /// 当前价
        /// </summary>
        public decimal LastPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => LastPrice);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => LastPrice, value);
            }
        }

        /// <summary>
        /// 买一价
        /// </summary>
        public decimal BuyPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => BuyPrice);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => BuyPrice, value);
            }
        }

        /// <summary>
        /// 卖一价
        /// </summary> 
        public decimal SellPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => SellPrice);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => SellPrice, value);
            }
        }

        /// <summary>
        /// 买一量
        /// </summary>
        public long BuyAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => BuyAmount);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => BuyAmount, value);
            }
        }

        /// <summary>
        /// 卖一量
        /// </summary>
        public long SellAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => SellAmount);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => SellAmount, value);
            }
        }

        /// <summary>
        /// 总成交量
        /// </summary>
        public long TotalAmount { get; set; }

        /// <summary>
        /// 买入挂单量
        /// </summary>
        public long BuyHangAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => BuyHangAmount);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => BuyHangAmount, value);
                // Reads both getters after storing the new value, so the string always reflects
                // the current pair. For example, BuyHangAmount 3 with SellHangAmount 5 gives
                // "3/5".
                HangAmount = BuyHangAmount + "/" + SellHangAmount;
            }
        }

        /// <summary>
        /// 卖出挂单量
        /// </summary>
        public long SellHangAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => SellHangAmount);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => SellHangAmount, value);
                // Same rebuild as in BuyHangAmount, so a change on either side refreshes the
                // shared "buy/sell" string.
                HangAmount = BuyHangAmount + "/" + SellHangAmount;
            }
        }

        /// <summary>
        /// 挂单量
        /// </summary>
        public string HangAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => HangAmount);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => HangAmount, value);
            }
        }

        /// <summary>
        /// 最新挂单价
        /// </summary>
        public decimal LastHangPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => LastHangPrice);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => LastHangPrice, value);
            }
        }

        /// <summary>
        /// 买入持仓量
        /// </summary>
        public long BuyHoldAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => BuyHoldAmount);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => BuyHoldAmount, value);
                // Keeps HoldAmount in step with the pair. For example, BuyHoldAmount 2 and
                // SellHoldAmount 0 yield "2/0".
                HoldAmount = BuyHoldAmount + "/" + SellHoldAmount;
            }
        }

        /// <summary>
        /// 卖出持仓量
        /// </summary>
        public long SellHoldAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => SellHoldAmount);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => SellHoldAmount, value);
                HoldAmount = BuyHoldAmount + "/" + SellHoldAmount;
            }
        }

        /// <summary>
        /// 持仓量
        /// </summary>
        public string HoldAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => HoldAmount);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => HoldAmount, value);
            }
        }

        /// <summary>
        /// 涨跌
        /// </summary>
        public decimal Change
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => Change);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => Change, value);
            }
        }

        /// <summary>
        /// 涨跌幅
        /// </summary>
        public decimal ChangeRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => ChangeRatio);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => ChangeRatio, value);
            }
        }

        /// <summary>
        /// 昨收价
        /// </summary>
        public decimal PreClose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => PreClose);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => PreClose, value);
            }
        }

        /// <summary>
        /// 昨结算价
        /// </summary>
        public decimal PreSettlementPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => PreSettlementPrice);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => PreSettlementPrice, value);
            }
        }

        /// <summary>
        /// 期权到期日
        /// </summary>
        public int ExpireDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => ExpireDate);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => ExpireDate, value);
                // A positive date is shown as its digits. Zero or a negative value is shown as
                // "--".
                if (this.ExpireDate > 0)
                {
                    this.ExpireDateStr = this.ExpireDate.ToString();
                }
                else
                {
                    this.ExpireDateStr = "--";
                }
            }
        }

        /// <summary>
        /// 期权到期日，字符串类型
        /// </summary>
        public string ExpireDateStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => ExpireDateStr);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => ExpireDateStr, value);
            }
        }

        /// <summary>
        /// 最高价
        /// </summary>
        public decimal HighPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => HighPrice);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => HighPrice, value);
            }
        }

        /// <summary>
        /// 最低价
        /// </summary>
        public decimal LowPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => LowPrice);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => LowPrice, value);
            }
        }

        /// <summary>
        /// 合约交易信息
        /// </summary>
        public List<OAOptionExpiration> OptionQuotations { get; set; }

        /// <summary>
        /// 期权品种
        /// </summary>
        public OAOptionClass OptionClass { get; set; }

        /// <summary>
        /// 合约乘数
        /// </summary>
        public int Multiplier { get; set; }

        /// <summary>
        /// 资金/合约乘数
        /// </summary>
        public int MoneyMultiplier { get; set; }

        /// <summary>
        /// 期权品种/期货公司
        /// </summary>
        public string MarketType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue(() => MarketType);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(() => MarketType, value);
            }
        }

        /// <summary>
        /// 买开仓挂单总量
        /// </summary>
        public int BuyCloseHangAmount { get; set; }

        /// <summary>
        /// 卖开仓挂单总量
        /// </summary>
        public int SellCloseHangAmount { get; set; }

        /// <summary>
        /// 行情快照更新事件
        /// </summary>
        /// <returns>
        /// 盘口是否发生变化
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UpdateSnapshot(QuoteSnapshot snapshot)
        {
            if (null == snapshot)
            {
                return false;
            }
            // The current mid price must be taken here, before the new snapshot's bid and ask
            // overwrite BuyPrice and SellPrice. The decimal sum is halved as a double.
            double currMidPrice = (double)(this.BuyPrice + this.SellPrice) / 2.0;
            // The 1e-5 tolerance absorbs double rounding. For example, an old bid/ask of
            // 0.1000/0.1020 gives a mid of 0.1010. A new 0.1000/0.1030 gives 0.1015, and the
            // difference of 0.0005 exceeds 1e-5, so the result is true.
            bool priceChanged = Math.Abs((double)(snapshot.BuyPrice + snapshot.SellPrice) / 2.0 - currMidPrice) > 1e-5;

            this.PreClose = snapshot.PreClose;
            this.PreSettlementPrice = snapshot.PreSettlementPrice;
            // If the snapshot has no settlement price, it falls back to the previous close. This
            // works only because PreClose was assigned just above.
            if (decimal.Zero == this.PreSettlementPrice)
            {
                this.PreSettlementPrice = this.PreClose;
            }
            this.LastPrice = snapshot.LastPrice;

            this.BuyPrice = snapshot.BuyPrice;
            this.SellPrice = snapshot.SellPrice;
            this.BuyAmount = (long)snapshot.BuySize;
            this.SellAmount = (long)snapshot.SellSize;
            // TotalAmount is a plain auto-property, so unlike the neighbouring fields this
            // assignment raises no change notification.
            this.TotalAmount = (long)snapshot.TotalAmount;

            this.HighPrice = snapshot.HighPrice;
            this.LowPrice = snapshot.LowPrice;
            this.Change = snapshot.Change;
            this.ChangeRatio = snapshot.ChangePct;

            // The check reads the LastPrice assigned above, so it must come after that copy.
            // Reaching or passing the up or down price limit, or any of the listed trade statuses,
            // marks the contract abnormal. For example, an UpPrice of 0.5 with a LastPrice of 0.5
            // sets the flag.
            if (LastPrice >= snapshot.UpPrice
                || LastPrice <= snapshot.DownPrice
                || TradeStatus.RestSell == snapshot.TradeStatus
                || TradeStatus.SellingCall == snapshot.TradeStatus
                || TradeStatus.SellingCall == snapshot.TradeStatus
                || TradeStatus.Suspension == snapshot.TradeStatus
                || TradeStatus.Closed == snapshot.TradeStatus)
            {
                // IsAbnormalStatus is a plain auto-property, so bindings are not notified of this
                // change.
                this.IsAbnormalStatus = true;
            }
            else
            {
                this.IsAbnormalStatus = false;
            }
            // The null check skips the raise when nothing is subscribed. When handlers are
            // present, they run on the caller's thread before this method returns.
            if (this.OnSubjectCodeUpdate != null)
            {
                this.OnSubjectCodeUpdate(this);
            }
            // The result reflects only the bid/ask mid price. Changes in last price, sizes or
            // status alone return false.
            return priceChanged;
        }

        /// <summary>
        /// 是否发生平买/平卖后，更新标的中对应的方向挂单量
        /// </summary>
        /// <param name="entrustBS"></param>
        /// <param name="ocDirection"></param>
        /// <param name="diffAmount"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateHangAmount(EntrustBS entrustBS, FuturesDirection ocDirection, int diffAmount)
        {
            // The lock serializes the read-modify-write += updates, so concurrent calls do not
            // lose increments. An entrustBS other than Buy or Sell changes nothing.
            lock (this._sync)
            {
                if (EntrustBS.Buy == entrustBS)
                {
                    // diffAmount is added as given, so a negative value lowers the count. For
                    // example, 2 plus -1 gives 1. The setter then rebuilds HangAmount.
                    this.BuyHangAmount += diffAmount;
                    if (FuturesDirection.Open == ocDirection)
                    {
                        // Only Open-direction orders also add to BuyCloseHangAmount. That property
                        // is a plain int with no change notification.
                        this.BuyCloseHangAmount += diffAmount;
                    }
                }
                else if (EntrustBS.Sell == entrustBS)
                {
                    this.SellHangAmount += diffAmount;
                    if (FuturesDirection.Open == ocDirection)
                    {
                        // Mirrors the buy branch: only Open-direction sell orders also add to
                        // SellCloseHangAmount.
                        this.SellCloseHangAmount += diffAmount;
                    }
                }
            }
        }

        /// <summary>
        /// 更新标的中对应方向的持仓量
        /// </summary>
        /// <param name="entrustBS"></param>
        /// <param name="holdAmount"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateHold(EntrustBS entrustBS, int holdAmount)
        {
            // Uses the same lock as UpdateHangAmount, so hold and hang updates on one instance do
            // not interleave.
            lock (this._sync)
            {
                if (EntrustBS.Buy == entrustBS)
                {
                    // The hold count is replaced, not added to. Passing the latest total for the
                    // direction rebuilds HoldAmount through the setter.
                    this.BuyHoldAmount = holdAmount;
                }
                else if (EntrustBS.Sell == entrustBS)
                {
                    this.SellHoldAmount = holdAmount;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OASubjectCode()
        {
            // Created first, so the lock object exists before any Update method can run on this
            // instance.
            _sync = new object();
            // Starts OptionQuotations as an empty list, so callers can add to it without a null
            // check.
            this.OptionQuotations = new List<OAOptionExpiration>();

            // These explicit zero assignments run the setters, so HangAmount and HoldAmount start
            // as "0/0" instead of being left unset.
            this.BuyHangAmount = 0;
            this.SellHangAmount = 0;
            this.BuyHoldAmount = 0;
            this.SellHoldAmount = 0;
        }
    }
}
