/*
 * Holds one arbitrage-combination quote and fills it from a T2 unpacker. Parser reads the
 * combination code, exchange, best bid and ask, traded range, limit prices and total volumes by
 * wire name, with fallbacks of 0, 0d or an empty string. RequestID, ErrorNo and ErrorInfo are left
 * as they were.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    ///     套利组合行情应答
    /// </summary>
    public class Rsp8106009 : IApiRsp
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
        ///     套利买入委托价
        /// </summary>
        public double HighBuyPrice { get; set; }

        /// <summary>
        ///     套利买入委托量
        /// </summary>
        public int HighBuyAmount { get; set; }

        /// <summary>
        ///     套利卖出委托价
        /// </summary>
        public double LowSellPrice { get; set; }

        /// <summary>
        ///     套利卖出委托量
        /// </summary>
        public int LowSellAmount { get; set; }

        /// <summary>
        ///     套利最高成交价
        /// </summary>
        public double FutuHighPrice { get; set; }

        /// <summary>
        ///     套利最低成交价
        /// </summary>
        public double FutuLowPrice { get; set; }

        /// <summary>
        ///     套利涨停价
        /// </summary>
        public double UplimitedPrice { get; set; }

        /// <summary>
        ///     套利跌停价
        /// </summary>
        public double DownlimitedPrice { get; set; }

        /// <summary>
        ///     套利总的买入量
        /// </summary>
        public int TotalBuyAmount { get; set; }

        /// <summary>
        ///     套利总的卖出量
        /// </summary>
        public int TotalSellAmount { get; set; }

        /// <summary>
        /// Each call reassigns all twelve data properties, so an instance can be reused across
        /// records without stale values in them.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ArbitCode = unPacker.GetStr("arbit_code", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            // The wire keys are the same ones the single-leg quote reply uses, yet here
            // high_buy_price and low_sell_price fill the combination's buy and sell quote prices.
            HighBuyPrice = unPacker.GetDouble("high_buy_price", 0d);
            HighBuyAmount = unPacker.GetInt("high_buy_amount", 0);
            LowSellPrice = unPacker.GetDouble("low_sell_price", 0d);
            LowSellAmount = unPacker.GetInt("low_sell_amount", 0);
            FutuHighPrice = unPacker.GetDouble("futu_high_price", 0d);
            FutuLowPrice = unPacker.GetDouble("futu_low_price", 0d);
            // Limit prices fall back to 0d, so a 0 cannot be read as a real limit without knowing
            // the field was sent.
            UplimitedPrice = unPacker.GetDouble("uplimited_price", 0d);
            DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0d);
            TotalBuyAmount = unPacker.GetInt("total_buy_amount", 0);
            TotalSellAmount = unPacker.GetInt("total_sell_amount", 0);
        }
    }
}
