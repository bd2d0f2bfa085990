using IUV.Core;
using IUV.Core.Io;
using IUV.Core.Local;

namespace SELLAFEN
{
    /// <summary>
    /// ETF申赎申请应答
    /// </summary>
    public class ETFApplyResonse
    {
        /// <summary>
        /// 是否错误(true为错误信息，反之为无)
        /// </summary>
        public bool IsError { get; set; }
        /// <summary>
        /// 返回信息或错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 申请的申赎单号
        /// </summary>
        public string ApplyCode { get; set; }
    }
}
