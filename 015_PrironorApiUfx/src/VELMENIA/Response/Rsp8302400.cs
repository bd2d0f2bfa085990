/*
 * Holds a per-product single-day setting reply and fills it from a T2 unpacker. Parser reads
 * ErrorNo and ErrorInfo itself from error_no and error_info, then the dimension id and two
 * thresholds. RequestID is left unchanged.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    ///     按产品单日设置应答
    /// </summary>
    public class Rsp8302400 : IApiRsp
    {
        /// <summary>
        ///     错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        ///     错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        ///     请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        ///     维度标识
        /// </summary>
        public string DimId { get; set; }

        /// <summary>
        ///     触发阀值
        /// </summary>
        public double ThresholdValue { get; set; }

        /// <summary>
        ///     风险预警值
        /// </summary>
        public double RiskWarnValue { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            DimId = unPacker.GetStr("dim_id", "");
            // The threshold and warning values are doubles with a 0d fallback and are not compared
            // with each other here.
            ThresholdValue = unPacker.GetDouble("threshold_value", 0d);
            RiskWarnValue = unPacker.GetDouble("risk_warn_value", 0d);
        }
    }
}
