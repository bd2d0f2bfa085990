using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 【功能说明】
    /// 查询期货开仓、组合开仓中股指、商品期货的最大可开仓数量。
    /// 【使用说明】
    /// 客户及时根据套保额度查询最大可开仓数量，控制风险。
    /// </summary>
    public class Rsp338201:IApiRsp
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
        /// 可委托数量
        /// 可开仓最大数量
        /// </summary>
        public int MaxEntrustAmount { get; set; }
        /// <summary>
        /// 可用数量
        /// </summary>
        public int EnableAmount { get; set; }
        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Only the two quantities are read; both default to 0 when missing, indistinguishable
            // from no capacity.
            ErrorInfo = unPacker.GetStr("error_info", "");

            ErrorNo = unPacker.GetInt("error_no", 0);

            EnableAmount = unPacker.GetInt("enable_amount", 0);

            MaxEntrustAmount = unPacker.GetInt("max_entrust_amount", 0);
        }
    }
}
