/*
 * Holds static data for one single-leg futures or option contract and fills it from a T2 unpacker.
 * Parser reads codes, trading units, amount limits, price step, dates and option fields by wire
 * name. Most numbers fall back to 0 or 0d, but the two minimum trading amounts fall back to 1.
 * Text falls back to an empty string, char codes to a space, and RequestID, ErrorNo and ErrorInfo
 * keep their prior values.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    ///     期货单腿合约信息
    /// </summary>
    public class Rsp8106011 : IApiRsp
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
        ///     期货合约代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        ///     交易所类别
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        ///     资金币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        ///     期货报价单位
        /// </summary>
        public char FutuReportUnit { get; set; }

        /// <summary>
        ///     期货报价价格单位
        /// </summary>
        public char PriceUnit { get; set; }

        /// <summary>
        ///     停牌标识
        /// </summary>
        public char StopFlag { get; set; }

        /// <summary>
        ///     每手数量
        /// </summary>
        public double AmountPerHand { get; set; }

        /// <summary>
        ///     开仓单位
        /// </summary>
        public double OpenUnit { get; set; }

        /// <summary>
        ///     平仓单位
        /// </summary>
        public double DropUnit { get; set; }

        /// <summary>
        ///     品种最大市价交易量
        /// </summary>
        public int MaxMarketAmount { get; set; }

        /// <summary>
        ///     品种最大限价交易量
        /// </summary>
        public int MaxLimitedAmount { get; set; }

        /// <summary>
        ///     品种最小市价交易量
        /// </summary>
        public int MinMarketAmount { get; set; }

        /// <summary>
        ///     品种最小限价交易量
        /// </summary>
        public int MinLimitedAmount { get; set; }

        /// <summary>
        ///     期货交易价格最小变动量
        /// </summary>
        public double FutuPriceStep { get; set; }

        /// <summary>
        ///     期货代码类型
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        ///     期货名称
        /// </summary>
        public string FutuName { get; set; }

        /// <summary>
        ///     期货到期日
        /// </summary>
        public int ExpireDate { get; set; }

        /// <summary>
        ///     交割日开始
        /// </summary>
        public int StartDeliverDate { get; set; }

        /// <summary>
        ///     交割日截至
        /// </summary>
        public int EndDeliverDate { get; set; }

        /// <summary>
        ///     上市日期
        /// </summary>
        public int MarketDate { get; set; }

        /// <summary>
        ///     期货产品类型
        /// </summary>
        public char ProductType { get; set; }

        /// <summary>
        ///     最后交易日
        /// </summary>
        public int FinalTradeDate { get; set; }

        /// <summary>
        ///     位置信息
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        ///     期权执行价格
        /// </summary>
        public double FoptStrikePrice { get; set; }

        /// <summary>
        ///     标的代码
        /// </summary>
        public string UnderlyingCode { get; set; }

        /// <summary>
        ///     期权类型
        /// </summary>
        public char FoptType { get; set; }

        /// <summary>
        /// Reassigns every data property on each call, so nothing from a previously parsed record
        /// survives in these fields.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            FutuCode = unPacker.GetStr("futu_code", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            MoneyType = unPacker.GetStr("money_type", "");
            // Report unit, price unit and stop flag are one-char codes, and the fallback gives a
            // space.
            FutuReportUnit = unPacker.GetChar("futu_report_unit", ' ');
            PriceUnit = unPacker.GetChar("price_unit", ' ');
            StopFlag = unPacker.GetChar("stop_flag", ' ');
            // The lot size and the open and close units are doubles, while the amount limits that
            // follow are ints.
            AmountPerHand = unPacker.GetDouble("amount_per_hand", 0d);
            OpenUnit = unPacker.GetDouble("open_unit", 0d);
            DropUnit = unPacker.GetDouble("drop_unit", 0d);
            // The maximum market and limit amounts fall back to 0.
            MaxMarketAmount = unPacker.GetInt("max_market_amount", 0);
            MaxLimitedAmount = unPacker.GetInt("max_limited_amount", 0);
            // The minimum amounts fall back to 1 rather than 0. For example, a record without
            // min_limited_amount gives MinLimitedAmount 1, while a record without
            // max_limited_amount gives MaxLimitedAmount 0.
            MinMarketAmount = unPacker.GetInt("min_market_amount", 1);
            MinLimitedAmount = unPacker.GetInt("min_limited_amount", 1);
            // FutuPriceStep falls back to 0d, and dividing a price by a 0d step yields infinity or
            // NaN rather than a tick count.
            FutuPriceStep = unPacker.GetDouble("futu_price_step", 0d);
            FutucodeType = unPacker.GetStr("futucode_type", "");
            FutuName = unPacker.GetStr("futu_name", "");
            // Expiry, delivery start and end, listing and last trading dates are raw ints with a
            // fallback of 0.
            ExpireDate = unPacker.GetInt("expire_date", 0);
            StartDeliverDate = unPacker.GetInt("start_deliver_date", 0);
            EndDeliverDate = unPacker.GetInt("end_deliver_date", 0);
            // ProductType is filled from the futu_product_type key, not from a product_type key,
            // so its property name and wire name differ.
            ProductType = unPacker.GetChar("futu_product_type", ' ');
            MarketDate = unPacker.GetInt("market_date", 0);
            FinalTradeDate = unPacker.GetInt("final_trade_date", 0);
            PositionStr = unPacker.GetStr("position_str", "");
            // The option strike, underlying and type are read for every contract whatever
            // ProductType holds, with fallbacks of 0d, an empty string and a space.
            FoptStrikePrice = unPacker.GetDouble("fopt_strike_price", 0d);
            UnderlyingCode = unPacker.GetStr("underlying_code", "");
            FoptType = unPacker.GetChar("fopt_type", ' ');
        }
    }
}
