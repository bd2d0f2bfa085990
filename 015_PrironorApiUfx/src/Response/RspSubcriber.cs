using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /* 订阅 10000116
    ========== 发送 =======
    {sys_name:'10',type_value:'10。。。021921812,',mac_code_str:'000000000000'}
    =========== 订阅成功应答 ==========
       {
            error_info: 'rsp:GetSubscribeRsp:error no = 0',
            error_no: 0,
            request_id: 0,
            issue_type: 0,
            subscibe_result: '订阅成功，已推送中间件。',   --
            result_info: ''
        }
    */
    /// <summary>
    /// 上线订阅消息
    /// </summary>
    public class RspSubcriber : IApiRsp
    {
        public int RequestID { get; set; }//系统响应ID(i)  request_id 应答返回来的

        public int ErrorNo { get; set; }//应答返回码(i)  error_no

        public string ErrorInfo { get; set; }//应答返回码描述(v) error_info

        public int IssueType { get; set; }//发布类型(i)  issue_type

        public string SubscribeResult { get; set; }//订阅结果(v) subscibe_result

        public string ResultInfo { get; set; }//返回信息(v) result_info

        /// <summary>
        /// RequestID is not read from the reply; it keeps the value set by the caller.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorInfo = unPacker.GetStr("error_info", "");
            ErrorNo = unPacker.GetInt("error_no", 0);
            IssueType = unPacker.GetInt("issue_type", 0);
            // The wire key is spelled subscibe_result and must match exactly, or the field comes
            // back empty.
            SubscribeResult = unPacker.GetStr("subscibe_result", "");
            ResultInfo = unPacker.GetStr("result_info", "");
        }
    }
}
