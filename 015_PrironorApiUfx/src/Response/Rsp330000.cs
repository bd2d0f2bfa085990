using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// System status reply; only the six fields below are read, and RequestID is left for the
    /// caller.
    /// </summary>
    public class Rsp330000:IApiRsp
    {
        /// <summary>
        /// 客户端请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 岀初始化日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 系统状态
        /// </summary>
        public char SysStatus { get; set; }
        /// <summary>
        /// 日期
        /// </summary>
        public int CurrDate { get; set; }
        /// <summary>
        /// 时间
        /// </summary>
        public int CurrTime { get; set; }

        /// <summary>
        /// 解析报文
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each read has a default, so a reply without one of these fields still parses: 0 for
            // numbers, "" for text and a space for SysStatus.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            InitDate = unPacker.GetInt("init_date", 0);
            SysStatus = unPacker.GetChar("sys_status", ' ');
            CurrDate = unPacker.GetInt("curr_date", 0);
            CurrTime = unPacker.GetInt("curr_time", 0);
        }

    }
}
