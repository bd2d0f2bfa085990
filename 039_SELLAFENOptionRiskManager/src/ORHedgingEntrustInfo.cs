/*
 * Holds one hedging order as a bindable view model and decides, from its date, filled amount and
 * status, whether it is finished, can still be cancelled and how many contracts remain to be
 * placed again. Most properties raise change notifications through GetValue and SetValue, while
 * FrontId, SessionId, OrderRef, PriceTick and LastWithDrawTime are plain properties. All three
 * checks compare EntrustDate with today's date as a yyyyMMdd integer, so an order from another day
 * is treated as finished, not cancellable, and eligible for re-entry. AutoReEntrust and
 * LastWithDrawTime are left out of Newtonsoft JSON serialization.
 */
using System;
using SELLAFEN.DataCenter;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace SELLAFEN.OptionRiskManager
{
    using System;
    using HSUCF.WPF.Core;

    public class ORHedgingEntrustInfo : ViewModelBase
    {
        public string OptionClass
        {
            get { return GetValue(() => OptionClass); }
            set { SetValue(() => this.OptionClass, value); }
        }

        /// <summary>
        /// FrontId, SessionId and OrderRef are plain auto-properties, so changing them raises no
        /// change notification.
        /// </summary>
        public int FrontId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public int SessionId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public string OrderRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string EntrustNo
        {
            get { return GetValue(() => EntrustNo); }
            set { SetValue(() => this.EntrustNo, value); }
        }

        public string ExchangeType
        {
            get { return GetValue(() => ExchangeType); }
            set { SetValue(() => this.ExchangeType, value); }
        }

        public string EntrustCode
        {
            get { return GetValue(() => EntrustCode); }
            set { SetValue(() => this.EntrustCode, value); }
        }

        public string CodeName
        {
            get { return GetValue(() => CodeName); }
            set { SetValue(() => this.CodeName, value); }
        }

        public EntrustBS BSDirection
        {
            get { return GetValue(() => BSDirection); }
            set { SetValue(() => this.BSDirection, value); }
        }

        public FuturesDirection OCDirection
        {
            get { return GetValue(() => OCDirection); }
            set { SetValue(() => this.OCDirection, value); }
        }

        public int EntrustAmount
        {
            get { return GetValue(() => EntrustAmount); }
            set { SetValue(() => this.EntrustAmount, value); }
        }

        public int BusinessAmount
        {
            get { return GetValue(() => BusinessAmount); }
            set { SetValue(() => this.BusinessAmount, value); }
        }

        public int CancelAmount
        {
            get { return GetValue(() => CancelAmount); }
            set { SetValue(() => this.CancelAmount, value); }
        }

        public double EntrustPrice
        {
            get { return GetValue(() => EntrustPrice); }
            set { SetValue(() => this.EntrustPrice, value); }
        }

        public EntrustStatus EntrustStatus
        {
            get { return GetValue(() => EntrustStatus); }
            set { SetValue(() => this.EntrustStatus, value); }
        }

        /// <summary>
        /// Compared against today's date formatted as yyyyMMdd and parsed to an int, so it must be
        /// stored in that same form; EntrustTime takes no part in the checks below.
        /// </summary>
        public int EntrustDate
        {
            get { return GetValue(() => EntrustDate); }
            set { SetValue(() => this.EntrustDate, value); }
        }
        public int EntrustTime
        {
            get { return GetValue(() => EntrustTime); }
            set { SetValue(() => this.EntrustTime, value); }
        }

        /// <summary>
        /// 默认未重新下单
        /// </summary>
        public bool ReEntrusted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => ReEntrusted); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(() => this.ReEntrusted, value); }
        }

        /// <summary>
        /// 当前最小价位
        /// </summary>
        public double PriceTick
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [JsonIgnore]
        public bool AutoReEntrust
        {
            get { return GetValue(() => AutoReEntrust); }
            set { SetValue(() => this.AutoReEntrust, value); }
        }

        /// <summary>
        /// 最近一次撤单时间
        /// </summary>
        [JsonIgnore]
        public int LastWithDrawTime
        {
            get;
            set;
        }

        public OptionGroupAccountType AccountType
        {
            get { return GetValue(() => AccountType); }
            set { SetValue(() => this.AccountType, value); }
        }

        /// <summary>
        /// Sets counters and flags to zero or false and defaults AccountType to Futu, so an order
        /// is a stock or stock option order only when the caller sets it.
        /// </summary>
        public ORHedgingEntrustInfo()
        {
            this.FrontId = 0;
            this.SessionId = 0;
            this.EntrustAmount = 0;
            this.BusinessAmount = 0;
            this.CancelAmount = 0;
            this.EntrustPrice = 0;
            this.ReEntrusted = false;
            this.AutoReEntrust = false;
            this.PriceTick = 0;
            this.AccountType = OptionGroupAccountType.Futu;
        }

        /// <summary>
        /// 订单是否已经完成
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsFinshed()
        {
            // Today's date is read on every call; an order placed on another day counts as
            // finished whatever its status.
            var curDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));

            if (curDate != this.EntrustDate)
            {
                return true;
            }

            // A full fill counts as finished even if the status has not yet moved to AllDeal, e.g.
            // 10 of 10 filled.
            if (this.BusinessAmount >= this.EntrustAmount)
            {
                return true;
            }

            // Otherwise finished only for these four statuses; a rejected cancellation is
            // included, so such an order no longer counts as open.
            return this.EntrustStatus == EntrustStatus.AllDeal
                || this.EntrustStatus == EntrustStatus.AllWithDraw
                || this.EntrustStatus == EntrustStatus.Invalid
                || this.EntrustStatus == EntrustStatus.WithDrawRejected;
        }

        /// <summary>
        /// 是否可以撤单
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanWithDraw()
        {
            // Same date and fill checks as IsFinshed with the opposite outcome: an order from
            // another day or one fully filled cannot be cancelled.
            var curDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));

            if (curDate != this.EntrustDate)
            {
                return false;
            }

            if (this.BusinessAmount >= this.EntrustAmount)
            {
                return false;
            }

            // Only acknowledged, partly filled or waiting orders can be cancelled; any other
            // status returns false.
            return this.EntrustStatus == EntrustStatus.NotifyOk
                || this.EntrustStatus == EntrustStatus.PartialDealWait
                || this.EntrustStatus == EntrustStatus.DelegateWaitStatus;
        }

        /// <summary>
        /// 获取未成交委托合约数量(未成交需要报的量)
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetReEntrustAmount()
        {
            // Starts at 0, so an order already marked ReEntrusted, or a same-day order not in a
            // withdrawn state, yields nothing to place again.
            var reEntrustAmount = 0;

            if (!this.ReEntrusted)
            {
                var curDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));

                if (curDate != this.EntrustDate)
                {
                    // An order from another day is re-entered for its unfilled remainder
                    // regardless of status: 10 entrusted with 3 filled gives 7.
                    reEntrustAmount = this.EntrustAmount - this.BusinessAmount;
                }
                else
                {
                    // On the same day only fully withdrawn or withdraw-rejected orders qualify, so
                    // a still-working order is not placed twice.
                    if (this.EntrustStatus == EntrustStatus.AllWithDraw
                        || this.EntrustStatus == EntrustStatus.WithDrawRejected)
                    {
                        reEntrustAmount = this.EntrustAmount - this.BusinessAmount;
                    }
                }

                // For stock accounts a positive remainder is passed through
                // ArbitrageHelper.GetStockHalfEntrustAmount and its result is returned instead.
                // This method only reads ReEntrusted and never sets it.
                if (reEntrustAmount > 0 && AccountType == OptionGroupAccountType.Stock)
                {
                    reEntrustAmount = ArbitrageHelper.GetStockHalfEntrustAmount(reEntrustAmount);
                }
            }

            return reEntrustAmount;
        }
    }
}
