/*
 * Holds one single-leg contract market-data record and fills it from a T2 unpacker. Parser reads
 * every quote, volume and reference field by wire name. Numbers fall back to 0 or 0d, text to an
 * empty string and the product-type char to a space. RequestID, ErrorNo and ErrorInfo are not
 * assigned by Parser and keep their prior values.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    ///     单腿合约代码应答
    /// </summary>
    public class Rsp8106008 : IApiRsp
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
        ///     定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        ///     交易所类别
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        ///     期货产品类别
        /// </summary>
        public char FutuProductType { get; set; }

        /// <summary>
        ///     期货代码类型
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        ///     期货代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        ///     期货名称
        /// </summary>
        public string FutuName { get; set; }

        /// <summary>
        ///     资金币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        ///     涨停价
        /// </summary>
        public double UplimitedPrice { get; set; }

        /// <summary>
        ///     跌停价
        /// </summary>
        public double DownlimitedPrice { get; set; }

        /// <summary>
        ///     昨结算价
        /// </summary>
        public double PreSquarePrice { get; set; }

        /// <summary>
        ///     结算价
        /// </summary>
        public double SquarePrice { get; set; }

        /// <summary>
        ///     开盘价
        /// </summary>
        public double FutuOpenPrice { get; set; }

        /// <summary>
        ///     最新价
        /// </summary>
        public double FutuLastPrice { get; set; }

        /// <summary>
        ///     最高报价
        /// </summary>
        public double HighBuyPrice { get; set; }

        /// <summary>
        ///     最高报价量
        /// </summary>
        public int HighBuyAmount { get; set; }

        /// <summary>
        ///     总的买入量
        /// </summary>
        public int TotalBuyAmount { get; set; }

        /// <summary>
        ///     最低报价
        /// </summary>
        public double LowSellPrice { get; set; }

        /// <summary>
        ///     最低报价量
        /// </summary>
        public int LowSellAmount { get; set; }

        /// <summary>
        ///     总的卖出量
        /// </summary>
        public int TotalSellAmount { get; set; }

        /// <summary>
        ///     最高成交价
        /// </summary>
        public double FutuHighPrice { get; set; }

        /// <summary>
        ///     最低成交价
        /// </summary>
        public double FutuLowPrice { get; set; }

        /// <summary>
        ///     均价
        /// </summary>
        public double AveragePrice { get; set; }

        /// <summary>
        ///     涨跌方向
        /// </summary>
        public double ChangeDirection { get; set; }

        /// <summary>
        ///     总成交量
        /// </summary>
        public int BusinessAmount { get; set; }

        /// <summary>
        ///     持仓量
        /// </summary>
        public int BearAmount { get; set; }

        /// <summary>
        ///     昨持仓
        /// </summary>
        public int PreBearAmount { get; set; }

        /// <summary>
        ///     总成交金额
        /// </summary>
        public double BusinessBalance { get; set; }

        /// <summary>
        ///     套利买入委托价
        /// </summary>
        public double ArbitBuyPrice { get; set; }

        /// <summary>
        ///     套利卖出委托价
        /// </summary>
        public double ArbitSellPrice { get; set; }

        /// <summary>
        ///     套利买入委托数量
        /// </summary>
        public int ArbitBuyAmount { get; set; }

        /// <summary>
        ///     套利卖出委托数量
        /// </summary>
        public int ArbitSellAmount { get; set; }

        /// <summary>
        ///     每手数量
        /// </summary>
        public double AmountPerHand { get; set; }

        /// <summary>
        ///     前收盘价
        /// </summary>
        public double PreClosePrice { get; set; }

        /// <summary>
        ///     期货收盘价
        /// </summary>
        public double FutuClosePrice { get; set; }

        /// <summary>
        ///     前日Delta值
        /// </summary>
        public double PreDelta { get; set; }

        /// <summary>
        ///     本日Delta值
        /// </summary>
        public double CurrDelta { get; set; }

        /// <summary>
        ///     更新时间
        /// </summary>
        public int UpdateTime { get; set; }

        /// <summary>
        /// Every property listed is reassigned on each call, so reusing one instance for another
        /// record leaves nothing from the previous record in these fields.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // PositionStr is read first here and kept as an opaque string.
            PositionStr = unPacker.GetStr("position_str", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            // FutuProductType is a single char code with ' ' as fallback, whereas FutucodeType is
            // read as a string.
            FutuProductType = unPacker.GetChar("futu_product_type", ' ');
            FutucodeType = unPacker.GetStr("futucode_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            FutuName = unPacker.GetStr("futu_name", "");
            MoneyType = unPacker.GetStr("money_type", "");
            // Limit and settlement prices are doubles with a 0d fallback, so a limit price of 0
            // cannot be told apart from a missing one.
            UplimitedPrice = unPacker.GetDouble("uplimited_price", 0d);
            DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0d);
            PreSquarePrice = unPacker.GetDouble("pre_square_price", 0d);
            SquarePrice = unPacker.GetDouble("square_price", 0d);
            FutuOpenPrice = unPacker.GetDouble("futu_open_price", 0d);
            FutuLastPrice = unPacker.GetDouble("futu_last_price", 0d);
            // Best bid and ask come in price/amount pairs, with the price as a double and the
            // amount as an int. For example, high_buy_price 3512.0 with high_buy_amount 15 sets
            // HighBuyPrice to 3512.0 and HighBuyAmount to 15.
            HighBuyPrice = unPacker.GetDouble("high_buy_price", 0d);
            HighBuyAmount = unPacker.GetInt("high_buy_amount", 0);
            TotalBuyAmount = unPacker.GetInt("total_buy_amount", 0);
            LowSellPrice = unPacker.GetDouble("low_sell_price", 0d);
            LowSellAmount = unPacker.GetInt("low_sell_amount", 0);
            TotalSellAmount = unPacker.GetInt("total_sell_amount", 0);
            // The session high, low and average are taken as sent; none of them is computed from
            // the bid and ask above.
            FutuHighPrice = unPacker.GetDouble("futu_high_price", 0d);
            FutuLowPrice = unPacker.GetDouble("futu_low_price", 0d);
            AveragePrice = unPacker.GetDouble("average_price", 0d);
            // ChangeDirection is read with GetDouble, so it holds a number, unlike
            // FuturesDirection and EntrustBs in the order-flow reply, which are chars.
            ChangeDirection = unPacker.GetDouble("change_direction", 0d);
            // Volume and open-interest fields are ints, while BusinessBalance, the turnover, is a
            // double.
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            BearAmount = unPacker.GetInt("bear_amount", 0);
            PreBearAmount = unPacker.GetInt("pre_bear_amount", 0);
            BusinessBalance = unPacker.GetDouble("business_balance", 0d);
            // Arbitrage bid/ask prices and amounts are read on every record, with fallbacks of 0d
            // and 0.
            ArbitBuyPrice = unPacker.GetDouble("arbit_buy_price", 0d);
            ArbitSellPrice = unPacker.GetDouble("arbit_sell_price", 0d);
            ArbitBuyAmount = unPacker.GetInt("arbit_buy_amount", 0);
            ArbitSellAmount = unPacker.GetInt("arbit_sell_amount", 0);
            // AmountPerHand is read as a double, so a product such as BusinessAmount *
            // AmountPerHand is a double, not an int.
            AmountPerHand = unPacker.GetDouble("amount_per_hand", 0d);
            PreClosePrice = unPacker.GetDouble("pre_close_price", 0d);
            FutuClosePrice = unPacker.GetDouble("futu_close_price", 0d);
            // PreDelta and CurrDelta are doubles; UpdateTime, read after them, is a raw int with
            // no time conversion.
            PreDelta = unPacker.GetDouble("pre_delta", 0d);
            CurrDelta = unPacker.GetDouble("curr_delta", 0d);
            UpdateTime = unPacker.GetInt("update_time", 0);
        }
    }
}
