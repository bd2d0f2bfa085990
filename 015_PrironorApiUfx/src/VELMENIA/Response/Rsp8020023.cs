using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 查询操作员跨品种组合关系 (Rsp8020023)
    /// </summary>
    public class Rsp8020023 : IApiRsp
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 操作员代码
        /// </summary>
        /// <remarks>string</remarks>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        /// <remarks>string</remarks>
        public string TraderAccount { get; set; }

        /// <summary>
        /// 跨品种组合编号
        /// </summary>
        /// <remarks>string</remarks>
        public string PtcombiNo { get; set; }

        /// <summary>
        /// 位置返回串
        /// </summary>
        /// <remarks>string</remarks>
        public string PositionStr { get; set; }

        /// <summary>
        /// 解析返回数据
        /// </summary>
        /// <param name="unPacker">解包器</param>
        /// <param name="t2">通讯对象</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // All fields default to empty strings when missing.
            OperatorNo = unPacker.GetStr("operator_no", "");
            TraderAccount = unPacker.GetStr("trader_account", "");
            PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            // The position string is the cursor for paging through groupings.
            PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
