using System.Xml.Serialization;

namespace Prironor.DataModel.Request 
{
    /// <summary>
    /// 组合批次详细信息查询
    /// </summary>
    public class ReqCombiTaskDetail
    {
        /// <summary>
        ///   请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        ///   交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        ///   批次号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// Leaves BatchNo and RequestNum at zero and PositionStr null.
        /// </summary>
        public ReqCombiTaskDetail() { }
    }
}
