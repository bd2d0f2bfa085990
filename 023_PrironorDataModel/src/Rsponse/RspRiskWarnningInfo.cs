namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 应答风险预警信息
    /// </summary>
    public class RspRiskWarnningInfo
    {
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 交易账户
        /// </summary>
        public string TraderAccount { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 合约类型
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        /// 风控标识ID
        /// </summary>
        public string FutuRiskId { get; set; }

        /// <summary>
        /// 风控标识
        /// </summary>
        public char FutuRiskFlag { get; set; }

        /// <summary>
        /// 风控类型
        /// </summary>
        public char FutuRiskType { get; set; }

        /// <summary>
        /// 风控内容
        /// </summary>
        public string FutuRiskContent { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
    }

    /// <summary>
    /// Extension helpers for risk warning records.
    /// </summary>
    public static class RspRiskWarnningInfoEx
    {
        /// <summary>
        /// 风险提示唯一标识
        /// </summary>
        /// <param name="riskInfo"></param>
        /// <returns></returns>
        public static string RiskInfoKey(this RspRiskWarnningInfo riskInfo)
        {
            // Builds the key used to tell warnings apart: account, risk id and contract code
            // joined by hyphens. For example, account A1, risk id R9 and code 600000 give
            // "A1-R9-600000". A null part formats as empty, giving "A1--600000". A null riskInfo
            // throws NullReferenceException.
            return string.Format("{0}-{1}-{2}", riskInfo.TraderAccount, riskInfo.FutuRiskId, riskInfo.FutuCode);
        }
    }
}
