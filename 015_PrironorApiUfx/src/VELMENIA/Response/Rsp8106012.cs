/*
 * Holds one arbitrage-combination contract record and fills it from a T2 unpacker. Parser reads
 * status and leg count, trading limits, quantities, price step, quote and limit prices,
 * classification codes, dates and last price by wire name. Every int falls back to 0 except the
 * minimum trading amount, which falls back to 1. Doubles fall back to 0d, text to an empty string
 * and char codes to a space, and RequestID, ErrorNo and ErrorInfo are left unchanged.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    ///     套利组合代码应答
    /// </summary>
    public class Rsp8106012 : IApiRsp
    {
        /// <summary>
        ///     请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        ///     错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        ///     错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        ///     套利组合代码
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        ///     交易所类别
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        ///     套利合约状态
        /// </summary>
        public char ArbitStatus { get; set; }

        /// <summary>
        ///     单腿合约数量
        /// </summary>
        public int FutulegCount { get; set; }

        /// <summary>
        ///     最大交易量
        /// </summary>
        public int MaxLimitAmount { get; set; }

        /// <summary>
        ///     最小交易量
        /// </summary>
        public int MinLimitAmount { get; set; }

        /// <summary>
        ///     买入数量
        /// </summary>
        public int BuyAmount { get; set; }

        /// <summary>
        ///     卖出数量
        /// </summary>
        public int SellAmount { get; set; }

        /// <summary>
        ///     累计买数量
        /// </summary>
        public int TotalBuyAmount { get; set; }

        /// <summary>
        ///     累计卖数量
        /// </summary>
        public int TotalSellAmount { get; set; }

        /// <summary>
        ///     最小变动价位
        /// </summary>
        public double FutuPriceStep { get; set; }

        /// <summary>
        ///     当前报价上限
        /// </summary>
        public double HighLimitPrice { get; set; }

        /// <summary>
        ///     当前报价下限
        /// </summary>
        public double LowLimitPrice { get; set; }

        /// <summary>
        ///     当前买入报价
        /// </summary>
        public double HighBuyPrice { get; set; }

        /// <summary>
        ///     当前卖出报价
        /// </summary>
        public double LowSellPrice { get; set; }

        /// <summary>
        ///     最高成交价
        /// </summary>
        public double FutuHighPrice { get; set; }

        /// <summary>
        ///     最低成交价
        /// </summary>
        public double FutuLowPrice { get; set; }

        /// <summary>
        ///     涨停价
        /// </summary>
        public double UplimitedPrice { get; set; }

        /// <summary>
        ///     跌停价
        /// </summary>
        public double DownlimitedPrice { get; set; }

        /// <summary>
        ///     组合类型
        /// </summary>
        public string ArbitKind { get; set; }

        /// <summary>
        ///     原始代码
        /// </summary>
        public string NativeCode { get; set; }

        /// <summary>
        ///     等级优先级
        /// </summary>
        public int PriorityLevel { get; set; }

        /// <summary>
        ///     编织类型
        /// </summary>
        public char WeaveType { get; set; }

        /// <summary>
        ///     最后交易日
        /// </summary>
        public int FinalTradeDate { get; set; }

        /// <summary>
        ///     到期日
        /// </summary>
        public int ExpireDate { get; set; }

        /// <summary>
        ///     最新价
        /// </summary>
        public double FutuLastPrice { get; set; }

        /// <summary>
        ///     位置信息
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// All data properties are reassigned on every call, so reusing one instance for the next
        /// record carries nothing over in these fields.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ArbitCode = unPacker.GetStr("arbit_code", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            // ArbitStatus is a char code. FutulegCount is an int leg count taken as sent and is
            // not derived from ArbitCode.
            ArbitStatus = unPacker.GetChar("arbit_status", ' ');
            FutulegCount = unPacker.GetInt("futuleg_count", 0);
            // max_limit_amount falls back to 0 and min_limit_amount to 1. With both keys absent,
            // MinLimitAmount is 1 and MaxLimitAmount is 0, so the minimum exceeds the maximum.
            MaxLimitAmount = unPacker.GetInt("max_limit_amount", 0);
            MinLimitAmount = unPacker.GetInt("min_limit_amount", 1);
            // Buy and sell amounts and their cumulative totals are four separate ints, and the
            // totals are not summed here.
            BuyAmount = unPacker.GetInt("buy_amount", 0);
            SellAmount = unPacker.GetInt("sell_amount", 0);
            TotalBuyAmount = unPacker.GetInt("total_buy_amount", 0);
            TotalSellAmount = unPacker.GetInt("total_sell_amount", 0);
            // FutuPriceStep falls back to 0d, as in the single-leg contract record.
            FutuPriceStep = unPacker.GetDouble("futu_price_step", 0d);
            // Quote bounds, current quotes, traded range and limit prices are all doubles with a
            // 0d fallback.
            HighLimitPrice = unPacker.GetDouble("high_limit_price", 0d);
            LowLimitPrice = unPacker.GetDouble("low_limit_price", 0d);
            HighBuyPrice = unPacker.GetDouble("high_buy_price", 0d);
            LowSellPrice = unPacker.GetDouble("low_sell_price", 0d);
            FutuHighPrice = unPacker.GetDouble("futu_high_price", 0d);
            FutuLowPrice = unPacker.GetDouble("futu_low_price", 0d);
            UplimitedPrice = unPacker.GetDouble("uplimited_price", 0d);
            DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0d);
            // ArbitKind and NativeCode are strings, PriorityLevel is an int and WeaveType is a
            // char.
            ArbitKind = unPacker.GetStr("arbit_kind", "");
            NativeCode = unPacker.GetStr("native_code", "");
            PriorityLevel = unPacker.GetInt("priority_level", 0);
            WeaveType = unPacker.GetChar("weave_type", ' ');
            // The last trading date and expiry are raw ints with a fallback of 0.
            FinalTradeDate = unPacker.GetInt("final_trade_date", 0);
            ExpireDate = unPacker.GetInt("expire_date", 0);
            FutuLastPrice = unPacker.GetDouble("futu_last_price", 0d);
            // PositionStr is read last and kept verbatim.
            PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
