using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Batch order reply. EntrustNo and BatchNo read 0 until set, and ErrorInfo reads null.
    /// </summary>
    public class RspBatchEntrust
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
        ///委托序号
        /// </summary>
        public Int32 EntrustNo { get; set; }
        /// <summary>
        ///批量号
        /// </summary>
        public Int32 BatchNo { get; set; }
    }
}
