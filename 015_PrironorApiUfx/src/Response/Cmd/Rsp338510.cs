using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response.Cmd
{
    /// <summary>
    /// 组合策略执行任务管理维护登录响应信息
    /// </summary>
    public class Rsp338510 : IApiRsp
    {
        #region 应答内容

        /// <summary>
        /// 请求ID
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
        /// 管理人员代码
        /// </summary>
        public string UserID { get; set; }

        /// <summary>
        /// 管理人员姓名
        /// </summary>
        public string UserName { get; set; }


        #endregion

        #region 接口接收响应数据

        /// <summary>
        /// 解析交易中心返回的t2unpaker类
        /// </summary>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Login reply: a non-zero ErrorNo means the login failed, and UserID and UserName may
            // then be empty.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            UserID = unPacker.GetStr("UserID", "");
            // RequestID is left for the caller to set.
            UserName = unPacker.GetStr("UserName", "");
        }

        #endregion
    }
}
