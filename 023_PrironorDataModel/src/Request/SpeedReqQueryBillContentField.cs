using Prironor.DataModel.BusinessFrame;
using System;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 结算单信息请求实体
    /// </summary>
    public class SpeedReqQueryBillContentField : IRequest
    {
        /// <summary>
        /// 开始日期
        /// </summary>
        public Int32 BeginDate { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public Int32 EndDate { get; set; }
        /// <summary>
        /// 请求编号
        /// </summary>
        public Int32 RequestID { get; set; }
    }
}
