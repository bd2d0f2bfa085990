/*
 * Holds one row of a futures margin-rate query: exchange, contract, product and code types,
 * buy/sell and hedge flags, and the opening margin as both a rate and an amount. Parser copies
 * these from the T2 unpacker by field name, starting with the error number and text.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货保证金率查询
    /// </summary>
    public class Rsp338305 : IApiRsp
    {

        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 商品号
        /// </summary>
        public string FutuCode { get; set; }


        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 套保标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 开仓保证金率
        /// </summary>
        public double OpenRatio { get; set; }
        /// <summary>
        /// 开仓保证金金额
        /// </summary>
        public double OpenMargin { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 品种类型
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 期货代码类型
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        /// Each read is an independent lookup by key, so order has no effect; RequestID is not
        /// assigned here.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            // ExchangeType is filled from futu_exch_type, so the property name and the wire key
            // differ.
            ExchangeType = unPacker.GetStr("futu_exch_type");
            HedgeType = unPacker.GetChar("hedge_type");
            FutuProductType = unPacker.GetChar("futu_product_type");
            FutucodeType = unPacker.GetStr("futucode_type");
            FutuCode = unPacker.GetStr("futu_code");
            EntrustBs = unPacker.GetChar("entrust_bs");
            // OpenRatio and OpenMargin are read separately; the amount is not computed from the
            // rate here.
            OpenRatio = unPacker.GetDouble("open_ratio");
            OpenMargin = unPacker.GetDouble("open_margin");
            // PositionStr is copied as an opaque string; nothing here interprets it.
            PositionStr = unPacker.GetStr("position_str");

        }
    }
}
