/*
 * Holds one futures quote reply for a single contract, and Parser fills it from an IT2UnPacker,
 * one named field per property. Parser sets the error pair first and then the quote fields. It
 * never assigns RequestID, so that property keeps whatever value the object already had. Prices
 * are doubles. BuyAmount, SaleAmount and RealBuyAmount are ints, while the other amount properties
 * are doubles.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 【功能说明】客户期货行情接口。
    /// 【使用说明】客户登录成功后，在客户持仓查询期货持仓界面可以看到期货业务的相关信息，包括当前可买仓位，当日委托最大值，可平仓数量，前一日结算价，涨跌停价格范围，期货最新价，买入均价，卖出均价，最高买价，最高买价挂单数，最低卖价，最低卖价挂单等信息。
    /// 此接口即可获取上述信息。
    /// </summary>
    public class Rsp338200:IApiRsp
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
        /// 市场代码
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 最小变动价位
        /// </summary>
        public double FutuPriceStep { get; set; }
        /// <summary>
        /// 当日委托最大值
        /// </summary>
        public int BuyAmount { get; set; }
        /// <summary>
        /// 可平仓数量
        /// </summary>
        public int SaleAmount { get; set; }
        /// <summary>
        /// 当前可买仓位
        /// </summary>
        public int RealBuyAmount { get; set; }
        /// <summary>
        /// 当前可卖平仓位
        /// </summary>
        public double RealSaleAmount { get; set; }
        /// <summary>
        /// 前一日结算价
        /// </summary>
        public double PreSquarePrice { get; set; }
        /// <summary>
        /// 涨停价格
        /// </summary>
        public double UplimitedPrice { get; set; }
        /// <summary>
        /// 跌停价格
        /// </summary>
        public double DownlimitedPrice { get; set; }
        /// <summary>
        /// 当前期货价格
        /// </summary>
        public double FutuLastPrice { get; set; }
        /// <summary>
        /// Filled from the buy_high_price field. It is a separate value from HighBuyPrice, which
        /// Parser reads from high_buy_price.
        /// </summary>
        public double BuyHighPrice { get; set; }
        /// <summary>
        /// Filled from sale_low_price, a different source field from the low_sell_price value
        /// stored in LowSellPrice.
        /// </summary>
        public double SaleLowPrice { get; set; }
        /// <summary>
        /// 权益
        /// </summary>
        public double EnableBalance { get; set; }

        /// <summary>
        /// 买入价（最高）
        /// </summary>
        public double HighBuyPrice { get; set; }
        /// <summary>
        /// 买入量（最高）
        /// </summary>
        public double HighBuyAmount { get; set; }
        /// <summary>
        /// 卖出价（最低）
        /// </summary>
        public double LowSellPrice { get; set; }
        /// <summary>
        /// 卖出量（最低）
        /// </summary>
        public double LowSellAmount { get; set; }
        /// <summary>
        /// 期货开仓保证金
        /// </summary>
        public double FutuOpenPrice { get; set; }
        /// <summary>
        /// 套保标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// Copies the reply fields into the properties. No assignment reads another property, so
        /// the statements can be reordered without changing the result.
        /// </summary>
        public void Parser(IT2UnPacker unPacker,IT2DataHandler t2 = null)
        {
            ErrorInfo = unPacker.GetStr("error_info", "");

            ErrorNo = unPacker.GetInt("error_no", 0);

            // ExchangeType is filled from the futu_exch_type field, not from exchange_type.
            ExchangeType = unPacker.GetStr("futu_exch_type", "");

            FutuCode = unPacker.GetStr("futu_code", "");

            EnableBalance = unPacker.GetDouble("enable_balance", 0);

            FutuPriceStep = unPacker.GetDouble("futu_price_step", 0);

            BuyAmount = unPacker.GetInt("buy_amount", 0);

            SaleAmount = unPacker.GetInt("sale_amount", 0);

            RealBuyAmount = unPacker.GetInt("real_buy_amount", 0);

            // RealSaleAmount is a double read with GetDouble, while RealBuyAmount above is an int
            // read with GetInt.
            RealSaleAmount = unPacker.GetDouble("real_sale_amount", 0);

            PreSquarePrice = unPacker.GetDouble("pre_square_price", 0);

            UplimitedPrice = unPacker.GetDouble("uplimited_price", 0);

            DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0);

            FutuLastPrice = unPacker.GetDouble("futu_last_price", 0);

            BuyHighPrice = unPacker.GetDouble("buy_high_price", 0);

            HighBuyPrice = unPacker.GetDouble("high_buy_price", 0);

            // GetInt returns an int, which C# widens implicitly to the double HighBuyAmount, so a
            // count of 15 is stored as 15.0.
            HighBuyAmount = unPacker.GetInt("high_buy_amount", 0);

            SaleLowPrice = unPacker.GetDouble("sale_low_price", 0);

            LowSellPrice = unPacker.GetDouble("low_sell_price", 0);

            // The same int-to-double widening as HighBuyAmount applies here.
            LowSellAmount = unPacker.GetInt("low_sell_amount", 0);
            // Its doc comment describes FutuOpenPrice as the futures opening margin, and the value
            // comes from futu_open_price.
            FutuOpenPrice = unPacker.GetDouble("futu_open_price", 0);

            // hedge_type is read as a single char, with a space passed as the char argument.
            HedgeType = unPacker.GetChar("hedge_type", ' ');
        }
    }
}
