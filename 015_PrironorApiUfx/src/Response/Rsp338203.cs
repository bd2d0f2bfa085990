/*
 * Holds one futures arbitrage quote reply, and Parser fills it from an IT2UnPacker field by field.
 * Two similar strings are kept apart: ArbitCode comes from arbit_code and Arbicode from arbicode.
 * The bounds come in three pairs, each read back to back: a high/low spread pair, a max/min amount
 * pair and an up/down limit pair. Parser does not assign RequestID.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 【功能说明】客户期货套利行情接口。
    /// 【使用说明】通过期货套利行情接口，客户可查询获取当前用户指定ARBICODE的期货套利信息。
    /// 包括期货价差，最小变动价位，从左到右第一个腿与第二个腿的最大可开仓数和最小可开仓数，涨停和跌停价格。
    /// </summary>
    public class Rsp338203:IApiRsp
    {
        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 套利合约
        /// </summary>
        public string ArbitCode { get; set; }
        /// <summary>
        /// 市场代码
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 套利品种代码
        /// </summary>
        public string Arbicode { get; set; }
        /// <summary>
        /// 腿的标志位
        /// </summary>
        public string LegNum { get; set; }
        /// <summary>
        /// 最小变动价位
        /// </summary>
        public double FutuPriceStep { get; set; }
        /// <summary>
        /// 最高期货价差
        /// </summary>
        public double HighLimitPrice { get; set; }
        /// <summary>
        /// 最低期货价差
        /// </summary>
        public double LowLimitPrice { get; set; }
        /// <summary>
        /// 套利合约最大可平仓数量
        /// </summary>
        public int MaxLimitAmount { get; set; }
        /// <summary>
        /// 套利合约最小可平仓数量
        /// </summary>
        public int MinLimitAmount { get; set; }
        /// <summary>
        /// 涨停期货价差
        /// </summary>
        public double UplimitedPrice { get; set; }
        /// <summary>
        /// 跌停期货价差
        /// </summary>
        public double DownlimitedPrice { get; set; }

        /// <summary>
        /// Reads the arbitrage reply. No assignment depends on another, and LegNum is read as a
        /// string rather than as a number.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorInfo = unPacker.GetStr("error_info", "");

            ErrorNo = unPacker.GetInt("error_no", 0);

            // ArbitCode and Arbicode differ only by one letter and its case. This one takes
            // arbit_code, the arbitrage contract.
            ArbitCode = unPacker.GetStr("arbit_code", "");

            FutuExchType = unPacker.GetStr("futu_exch_type", "");

            // Arbicode takes the separate arbicode field, the arbitrage variety code. Swapping the
            // two names would silently exchange contract and variety values.
            Arbicode = unPacker.GetStr("arbicode", "");

            LegNum = unPacker.GetStr("leg_num", "");

            FutuPriceStep = unPacker.GetDouble("futu_price_step", 0);

            // The highest and lowest spreads are doubles, read as a pair.
            HighLimitPrice = unPacker.GetDouble("high_limit_price", 0);
            LowLimitPrice = unPacker.GetDouble("low_limit_price", 0);

            // Both amount bounds are ints read with GetInt.
            MaxLimitAmount = unPacker.GetInt("max_limit_amount", 0);
            MinLimitAmount = unPacker.GetInt("min_limit_amount", 0);

            // Unlike the high/low pair above, the limit-up and limit-down spreads come from
            // uplimited_price and downlimited_price.
            UplimitedPrice = unPacker.GetDouble("uplimited_price", 0);
            DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0);
        }
    }
}
