using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /*// 取消订阅
     * 
     * =========== 订阅成功应答 ==========
       {
            error_info: 'rsp:GetSubscribeRsp:error no = 0',
            error_no: 0,
            request_id: 0
        }
    */
    /// <summary>
    /// 取消消息订阅
    /// </summary>
    public class RspUnSubcriber : IApiRsp
    {
        public int RequestID { get; set; }//系统响应ID(i)  request_id 应答返回来的

        public int ErrorNo { get; set; }//应答返回码(i)  error_no

        public string ErrorInfo { get; set; }//应答返回码描述(v) error_info

        /// <summary>
        /// Only error_info and error_no are read; RequestID keeps the caller's value.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorInfo = unPacker.GetStr("error_info", "");
            ErrorNo = unPacker.GetInt("error_no", 0);
        }
    }
}
