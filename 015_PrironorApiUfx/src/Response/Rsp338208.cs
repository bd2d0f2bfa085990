using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货撤单（包含开仓、平仓、组合中的组装和反向组装)
    /// </summary>
    public class Rsp338208 : IApiRsp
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
        /// 恒生合同序号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 交易所合同序号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Only the two order numbers come back for a cancel; both default to 0 when missing.
            ErrorInfo = unPacker.GetStr("error_info", "");

            ErrorNo = unPacker.GetInt("error_no", 0);

            EntrustNo = unPacker.GetInt("entrust_no", 0);

            // BatchNo is the exchange-side number, separate from the gateway's EntrustNo.
            BatchNo = unPacker.GetInt("batch_no", 0);
        }
    }
}
