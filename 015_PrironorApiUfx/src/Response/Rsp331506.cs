/*
 * Response type for function 331506 whose Parser reads nothing, so only the RequestID, ErrorNo and
 * ErrorInfo set by callers carry data.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 执行SQL
    /// </summary>
    public class Rsp331506 : IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
     
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
        }
    }
}
