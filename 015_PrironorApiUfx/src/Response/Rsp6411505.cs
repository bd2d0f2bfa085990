/*
 * Holds the open-margin details of one futures reply, filled by Parser from named fields of an
 * IT2UnPacker. Parser copies the two error fields and the trade unit, contract, direction, hedge,
 * ratio, margin and position string one to one, with no checks or arithmetic. RequestID is left to
 * be set outside Parser.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6411505:IApiRsp
    {
        /// <summary>
        /// Stays 0 unless it is set outside Parser.
        /// </summary>
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 品种代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 投保标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 开仓保证金比例
        /// </summary>
        public double OpenRatio { get; set; }

        /// <summary>
        /// 开仓保证金
        /// </summary>
        public double OpenMargin { get; set; }

        /// <summary>
        /// 持仓串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 品种类型
        /// </summary>
        public char FutuProductType { get; set; }

        /// <summary>
        /// 品种交易分类
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        /// Reads each field by its wire name with the getter that matches the property type. The t2
        /// argument is optional.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            TradeUnit = unPacker.GetStr("trade_unit");
            ExchangeType = unPacker.GetStr("exchange_type");
            FutuCode = unPacker.GetStr("futu_code");
            EntrustBs = unPacker.GetChar("entrust_bs");
            HedgeType = unPacker.GetChar("hedge_type");
            // OpenRatio and OpenMargin are read as separate doubles. OpenMargin is taken from the
            // reply as it is and is not derived from OpenRatio here.
            OpenRatio = unPacker.GetDouble("open_ratio");
            OpenMargin = unPacker.GetDouble("open_margin");
            PositionStr = unPacker.GetStr("position_str");
        }
    }
}
