using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 速度通道查询手续费请求实体
    /// </summary>
    public class SpeedReqQryCommissionField:IRequest
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 产品类型
        /// 期货:0, 期权:1
        /// </summary>
        public char ProductType { get; set; }

        /// <summary>
        /// 标的合约ID
        /// </summary>
        public string UnderlyingInstrID { get; set; }
    }
}
