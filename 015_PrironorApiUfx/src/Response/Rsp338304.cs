using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货费率信息查询
    /// </summary>
    public class Rsp338304 : IApiRsp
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
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 货币代码
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 期货名称
        /// </summary>
        public string FutuName { get; set; }

        /// <summary>
        /// 期货代码类型
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        /// 暂停标志
        /// </summary>
        public char StopFlag { get; set; }

        /// <summary>
        /// 开仓费率
        /// </summary>
        public double OpenRatio { get; set; }

        /// <summary>
        /// 每手数量
        /// </summary>
        public int AmountPerHand { get; set; }

        /// <summary>
        /// 平仓费率
        /// </summary>
        public double DropRatio { get; set; }

        /// <summary>
        /// 平今仓费率
        /// </summary>
        public double DropTodayRatio { get; set; }

        /// <summary>
        /// 开仓手续费
        /// </summary>
        public double OpenFare { get; set; }

        /// <summary>
        /// 平仓手续费
        /// </summary>
        public double DropFare { get; set; }

        /// <summary>
        /// 平今仓手续费
        /// </summary>
        public double DropTodayFare { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 手续费类型
        /// </summary>
        public char FutufareType { get; set; }

        /// <summary>
        /// 期货品种类型
        /// </summary>
        public char FutuProductType { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 套期保值类型
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 开平仓费率
        /// </summary>
        public double OpenDropRatio { get; set; }

        /// <summary>
        /// 开平仓手续费
        /// </summary>
        public double OpenDropFare { get; set; }

        /// <summary>
        /// Fills one fee-rate row; RequestID is left to the caller and t2 is not used. Only the
        /// combined open/close rate and fare plus the close-today values are read. OpenRatio,
        /// DropRatio, OpenFare, DropFare, AmountPerHand, FundAccount, MoneyType, FutuName and
        /// StopFlag stay at their defaults.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {

            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            FutufareType = unPacker.GetChar("futufare_type");
            FutuProductType = unPacker.GetChar("futu_product_type");
            FutucodeType = unPacker.GetStr("futucode_type");
            FutuCode = unPacker.GetStr("futu_code");
            EntrustBs = unPacker.GetChar("entrust_bs");
            HedgeType = unPacker.GetChar("hedge_type");
            // OpenDropRatio and OpenDropFare hold the single open/close rate and fare, and
            // close-today has its own pair on the lines after.
            OpenDropRatio = unPacker.GetDouble("open_drop_ratio");
            DropTodayRatio = unPacker.GetDouble("drop_today_ratio");
            OpenDropFare = unPacker.GetDouble("open_drop_fare");
            DropTodayFare = unPacker.GetDouble("drop_today_fare");
            PositionStr = unPacker.GetStr("position_str");
            // ExchangeType is filled from futu_exch_type; other records put this field under
            // FutuExchType.
            ExchangeType = unPacker.GetStr("futu_exch_type");
        }
    }
}
