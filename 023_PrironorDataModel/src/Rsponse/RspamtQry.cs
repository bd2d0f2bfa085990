using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Reply holding only the request header fields and one SerialNo. All of them read 0 or null
    /// until set.
    /// </summary>
    public class RspamtQry
    {
        /// <summary>
        ///请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        ///错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        ///错误信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        ///批次委托序号
        /// </summary>
        public Int32 SerialNo { get; set; }
    }
}
