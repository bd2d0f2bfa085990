using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 查询操作员组合关系 (Rsp8020021)
    /// </summary>
    public class Rsp8020021 : IApiRsp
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
        /// 客户组代码
        /// </summary>
        /// <remarks>string</remarks>
        public string AccountGroupCode { get; set; }

        /// <summary>
        /// 客户组名称
        /// </summary>
        /// <remarks>string</remarks>
        public string AccountGroupName { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        /// <remarks>string</remarks>
        public string TraderAccount { get; set; }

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
            // Every field is a string that defaults to empty, so a missing operator or group shows
            // up as an empty string, not null.
            OperatorNo = unPacker.GetStr("operator_no", "");
            AccountGroupCode = unPacker.GetStr("account_group_code", "");
            AccountGroupName = unPacker.GetStr("account_group_name", "");
            TraderAccount = unPacker.GetStr("trader_account", "");
            // The position string is the paging cursor for further requests.
            PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
