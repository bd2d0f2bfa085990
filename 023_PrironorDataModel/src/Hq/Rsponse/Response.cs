/*
 * Defines the quote-side response records: a per-instrument error record, a K-line response
 * holding candle rows with period, mode and completeness fields, the candle row type, and a holder
 * for closure flags and a plugin reference. The candle row's +, - and / operators write their
 * results into the left operand and return that same object. An expression such as a + b therefore
 * changes a itself instead of producing a new candle.
 */
using Prironor.DataModel.BusinessFrame;
using System;
using System.Collections.Generic;

namespace Prironor.DataModel.Hq.Rsponse
{
    /// <summary>
    /// The properties here have no checks; the negative ErrorNo codes are only meaningful if
    /// whoever fills the record sets them.
    /// </summary>
    public class RspInfoField
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 错误代码
        /// </summary>
        /// <remarks>
        /// - 0，代表成功；
        /// - -1，表示 ErrorInfo 为空；
        /// - -2，表示 InstrumentID 为空，请检查 ReqHistoryField 对象中的 Code 与 ExchangeType 是否为空。
        /// </remarks>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorInfo { get; set; }
    }
    
    /// <summary>
    /// Exposes RequestID as IRequest requires. Candle starts as an empty list, so a response with
    /// no rows has zero entries rather than null.
    /// </summary>
    public class RspKLines : IRequest
    {
        /// <summary>
        /// K线周期 单位:秒
        /// </summary>
        public uint CandlePeriod = 0;

        /// <summary>
        /// K线模式 0-历史 1-实时 2-实时历史
        /// </summary>
        public byte CandleMode = 0;

        /// <summary>
        /// 全数据标志 0-非全部数据 1-全部检索到，没有之前/之后的数据了
        /// </summary>
        public byte AllDataFlag = 0;

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 标的代码。如：
        /// 港mic("XHKG")新浪("00700")
        /// </summary>
        public string Code = "";

        /// <summary>
        /// 交易所行情渠道。如：
        /// HW("XNGE")
        /// </summary>
        public string ExchangeType = "";

        /// <summary>
        /// 原始交易所渠道
        /// </summary>
        /// <example>
        /// ZCE、SPOT、tBTCUSD、BTC-USD、BTC-USD、BTC-USD、BTC/USD、BTCUSDT、BTCUSD
        /// </example>
        public string OriginalExchangeType = "";
        
        /// <summary>
        /// k线明细
        /// </summary>
        public List<CandleGrp> Candle = new List<CandleGrp>();
    }

    /// <summary>
    /// 请求单价数据的结果：钱、开高低收
    /// </summary>
    public class CandleGrp
    {
        /// <summary>
        /// 日期
        /// </summary>
        public uint Date = 0;
        /// <summary>
        /// 分钟时间 <0表示当天
        /// </summary>
        public uint MinTime = 0;

        /// <summary>
        /// 开盘价，放大10000倍
        /// </summary>
        public double OpenPx = 0;

        /// <summary>
        /// 最高价，放大10000倍
        /// </summary>
        public double HighPx = 0;

        /// <summary>
        /// 最低价，放大10000倍
        /// </summary>
        public double LowPx = 0;

        /// <summary>
        /// 收盘价，放大10000倍
        /// </summary>
        public double ClosePx = 0;

        /// <summary>
        /// 结算价，放大10000倍
        /// </summary>
        public double Settlement = 0;

        /// <summary>
        /// 成交额
        /// </summary>
        public long Amount = 0;

        /// <summary>
        /// 成交量
        /// </summary>
        public ulong BusinessAmount = 0;

        /// <summary>
        /// 成交金额
        /// </summary>
        public ulong BusinessBalance = 0;

        /// <summary>
        /// 换手率（放大10000倍）
        /// </summary>
        public int TurnoverRatio = 0;
        
        /// <summary>
        /// Adds second into first in place. The four prices, Settlement and BusinessBalance
        /// accumulate, while Date and MinTime take second's values, so folding a sequence leaves
        /// the last row's timestamp. Example: an OpenPx of 10 plus 2.5 leaves first.OpenPx at 12.5.
        /// </summary>
        public static CandleGrp operator +(CandleGrp first, CandleGrp second)
        {
            // If either operand is null nothing changes: a null first comes back as null, and a
            // null second returns first untouched.
            if (first != null && second != null)
            {
                first.OpenPx += second.OpenPx;
                first.HighPx += second.HighPx;
                first.LowPx += second.LowPx;
                first.ClosePx += second.ClosePx;
                first.Date = second.Date;
                first.MinTime = second.MinTime;
                first.Settlement += second.Settlement;
                first.BusinessBalance += second.BusinessBalance;
                first.Amount = Math.Min(first.Amount, second.Amount);
                first.BusinessAmount = Math.Min(first.BusinessAmount, second.BusinessAmount);
            }
            return first;
        }

        /// <summary>
        /// Subtracts second from first in place. Date and MinTime keep first's values unless they
        /// are zero, in which case second's values fill them in.
        /// </summary>
        public static CandleGrp operator -(CandleGrp first, CandleGrp second)
        {
            if (first != null && second != null)
            {
                first.OpenPx = first.OpenPx - second.OpenPx;
                first.HighPx = first.HighPx - second.LowPx;
                first.LowPx = first.LowPx - second.HighPx;
                first.ClosePx = first.ClosePx - second.ClosePx;
                first.Date = first.Date != 0 ? first.Date : second.Date;
                first.MinTime = first.MinTime != 0 ? first.MinTime : second.MinTime;
                first.Settlement = first.Settlement - second.Settlement;
                // BusinessBalance is a ulong, so plain subtraction would wrap around. Clamping
                // yields 0 instead; for example, 5 minus 8 gives 0 rather than a huge value.
                first.BusinessBalance = first.BusinessBalance > second.BusinessBalance ? first.BusinessBalance - second.BusinessBalance : 0;
                first.Amount = Math.Min(first.Amount, second.Amount);
                first.BusinessAmount = Math.Min(first.BusinessAmount, second.BusinessAmount);
            }
            return first;
        }

        /// <summary>
        /// Divides first by second in place and rounds each price ratio to 5 decimal places. A zero
        /// divisor yields 0 instead of infinity or NaN. Example: a ClosePx of 1 over 3 becomes
        /// 0.33333.
        /// </summary>
        public static CandleGrp operator / (CandleGrp first, CandleGrp second)
        {
            if (first != null && second != null)
            {
                first.OpenPx = Math.Round(second.OpenPx == 0 ? 0 : first.OpenPx / second.OpenPx,5);
                first.HighPx = Math.Round(second.LowPx == 0 ? 0 : first.HighPx / second.LowPx, 5);
                first.LowPx = Math.Round(second.HighPx == 0 ? 0 : first.LowPx / second.HighPx,5);
                first.ClosePx = Math.Round(second.ClosePx == 0 ? 0 : first.ClosePx / second.ClosePx,5);
                first.Date = first.Date != 0 ? first.Date : second.Date;
                first.MinTime = first.MinTime != 0 ? first.MinTime : second.MinTime;
                first.Settlement = first.Settlement - second.Settlement;
                first.BusinessBalance = first.BusinessBalance > second.BusinessBalance ? first.BusinessBalance - second.BusinessBalance : 0;
                first.Amount = Math.Min(first.Amount, second.Amount);
                first.BusinessAmount = Math.Min(first.BusinessAmount, second.BusinessAmount);
            }
            return first;
        }
    }

    /// <summary>
    /// k线结算是否闭合
    /// </summary>
    public class ClosKLines
    {
        public bool isclose = false;

        /// <summary>
        /// 结算是否闭合
        /// </summary>
        /// <remarks>
        /// 结算闭合说明是当前订阅者自己订阅或者解除订阅
        /// </remarks>
        public bool selfclose = false;

        /// <summary>
        /// k线实时回显插件
        /// </summary>
        /// <remarks>
        /// <para>由 k 线实时回显插件订阅并回退，归档请求时候不会主动 cancel 订阅。</para>
        /// </remarks>
        public HSUCF.WPF.Core.PluginBase plugin = null;
    }
}
