/*
 * Holds one order of a combination option trade as a view model: its identifiers, contract,
 * direction, entrusted, filled and cancelled quantities, price and status. From that state it
 * decides whether the order can still be cancelled and how much of it may be entered again. Only
 * EntrustNo, BusinessAmount, CancelAmount, EntrustStatus and EntrustDate go through
 * ViewModelBase's GetValue and SetValue; the rest are plain auto-properties. CanWithDraw and
 * GetReEntrustAmount share one date window built from EntrustDate and the EntrustTime that the
 * EntrustDate setter stamps, so EntrustDate has to be set before either is called.
 */
using Newtonsoft.Json;

using System;
using System.Linq.Expressions;
using HSUCF.WPF.Core;

using IUV.Common;
using IUV.Common.Models.HsService;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// OTGroupEntrustInfo
    /// </summary>
    public class OTGroupEntrustInfo : ViewModelBase
    {
        public OTGroupEntrustInfo()
        {
            FrontId = 0;
            SessionId = 0;
            EntrustAmount = 0;
            BusinessAmount = 0;
            CancelAmount = 0;
            EntrustPrice = 0;
            ReEntrusted = false;
            AutoReEntrust = false;
            PriceTick = 0;
            // GroupTradeID and the string properties keep their defaults, and an Unknown account
            // type keeps GetReEntrustAmount from applying the stock-account adjustment until a
            // real type is assigned.
            AccountType = OptionGroupAccountType.Unknown;
        }
        #region 属性
        /// <summary>
        /// 账户类型
        /// </summary>
        public OptionGroupAccountType AccountType { get; set; }

        /// <summary>
        /// 组合持仓组合ID
        /// </summary>
        public int GroupTradeID { get; set; }

        /// <summary>
        /// 前置ID
        /// </summary>
        public int FrontId { get; set; }

        /// <summary>
        /// 会话ID
        /// </summary>
        public int SessionId { get; set; }

        /// <summary>
        /// 自定义委托编号
        /// </summary>
        public string OrderRef { get; set; }

        /// <summary>
        /// 委托编号
        /// </summary>
        public string EntrustNo { get => GetValue(() => EntrustNo); set => SetValue(() => EntrustNo, value); }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string EntrustCode { get; set; }

        /// <summary>
        /// 合约名称
        /// </summary>
        public string CodeName { get; set; }

        /// <summary>
        /// 委托方向
        /// </summary>
        public EntrustBS BSDirection { get; set; }

        /// <summary>
        /// 开平方向
        /// </summary>
        public FuturesDirection OCDirection { get; set; }

        /// <summary>
        /// 委托总量
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 成交总量
        /// </summary>
        public int BusinessAmount { get => GetValue(() => BusinessAmount); set => SetValue(() => BusinessAmount, value); }

        /// <summary>
        /// 撤单总量
        /// </summary>
        public int CancelAmount { get => GetValue(() => CancelAmount); set => SetValue(() => CancelAmount, value); }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 委托状态
        /// </summary>
        public EntrustStatus EntrustStatus { get => GetValue(() => EntrustStatus); set => SetValue(() => EntrustStatus, value); }

        /// <summary>
        /// 委托日期
        /// </summary>
        public int EntrustDate
        {
            get => GetValue(() => EntrustDate);
            set
            {
                SetValue(() => EntrustDate, value);
                // EntrustTime becomes the local clock time, in HHmmssfff form, at the moment this
                // setter runs rather than a time carried by the order, so assigning EntrustTime
                // first and EntrustDate afterwards overwrites the earlier time.
                EntrustTime = int.Parse(DateTime.Now.ToString("HHmmssfff"));
            }
        }

        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }

        /// <summary>
        /// 是否已经重报
        /// </summary>
        public bool ReEntrusted { get; set; }

        /// <summary>
        /// 价格单位（跳）
        /// </summary>
        public double PriceTick { get; set; }

        /// <summary>
        /// 是否自动重报
        /// </summary>
        [JsonIgnore]
        public bool AutoReEntrust { get; set; }
        #endregion

        /// <summary>
        /// 是否可以撤单
        /// </summary>
        /// <returns></returns>
        public bool CanWithDraw()
        {
            int now = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
            // An EntrustDate that is not a valid eight-digit yyyyMMdd value makes ParseExact throw
            // a FormatException, so the caller gets an exception rather than false.
            var curDateTime = DateTime.ParseExact(EntrustDate.ToString(), "yyyyMMdd", null);
            var nextDayTime = curDateTime.AddDays(1);
            // Going through DateTime rolls month and year ends over correctly, where adding 1 to
            // the integer date would give a day that does not exist.
            int nextDay = int.Parse(nextDayTime.ToString("yyyyMMdd"));

            // Cancellable only for an order entered today, or one entered yesterday at 20:00 or
            // later when today is the following calendar day. EntrustTime is HHmmssfff, so
            // dividing by 10000000 keeps HH; for example 203015250 / 10000000 = 20.
            if (EntrustDate == now || (now == nextDay && EntrustTime / 10000000 >= 20))
            {
                // A fully filled order is never cancellable, whatever its status says.
                if (this.BusinessAmount >= this.EntrustAmount)
                {
                    return false;
                }
                // Any status other than these four gives false, including PART_SUCC.
                bool ret = this.EntrustStatus == EntrustStatus.INIT
                    || this.EntrustStatus == EntrustStatus.UNKNOW
                    || this.EntrustStatus == EntrustStatus.SEND
                    || this.EntrustStatus == EntrustStatus.PSEUDO_CONSTANT;
                // Logging happens only for orders inside the date window that are not fully
                // filled.
                UcfContext.LogDebug($"{EntrustNo}当前状态：{this.EntrustStatus}，是否可撤：{ret.ToString()}，时间：{DateTime.Now}");
                return ret;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取重报数量
        /// </summary>
        /// <returns></returns>
        public int GetReEntrustAmount()
        {
            int ret = 0;
            // Nothing here sets ReEntrusted, so repeated calls return the same amount until
            // something marks the order as re-entrusted.
            if (ReEntrusted == false)
            {
                int now = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                var curDateTime = DateTime.ParseExact(EntrustDate.ToString(), "yyyyMMdd", null);
                var nextDayTime = curDateTime.AddDays(1);
                int nextDay = int.Parse(nextDayTime.ToString("yyyyMMdd"));
                // This is the same window as in CanWithDraw, and outside it the amount stays 0.
                if (EntrustDate == now || (now == nextDay && EntrustTime / 10000000 >= 20))
                {
                    if (this.EntrustStatus == EntrustStatus.PART_SUCC || this.EntrustStatus == EntrustStatus.CANCEL)
                    {
                        // Only partly filled or cancelled orders yield a remainder; for example,
                        // 10 entrusted with 3 filled gives 7. CancelAmount is not consulted.
                        ret = this.EntrustAmount - this.BusinessAmount;
                    }
                }

                if (ret > 0 && AccountType == OptionGroupAccountType.Stock)
                {
                    // For stock accounts the remainder is replaced by whatever
                    // ArbitrageHelper.GetStockHalfEntrustAmount returns, and a zero remainder
                    // never reaches it.
                    ret = ArbitrageHelper.GetStockHalfEntrustAmount(ret);
                }
            }
            // The result is 0 when the order was already re-entrusted, falls outside the window or
            // has any other status. A filled quantity above the entrusted one would make it
            // negative.
            return ret;
        }
    }
}
