using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Content and CheckTabData are raw HTML and XML text. Nothing here parses or checks them.
    /// </summary>
    public class RspBillInfoQry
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
        ///以HTML格式显示的债券信息
        /// </summary>
        public String Content { get; set; }
        /// <summary>
        ///用于查验DataTable的Xml文本
        /// </summary>
        public String CheckTabData { get; set; }
    }
}
