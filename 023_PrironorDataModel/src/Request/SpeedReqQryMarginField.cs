using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// Request for margin data; it implements IRequest like the other speed-channel requests.
    /// HedgeType uses '1' for hedged and '0' for non-hedged, per its own comment.
    /// </summary>
    public class SpeedReqQryMarginField : IRequest
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 标的物对冲类型 ：1对冲，0非对冲
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 标的合约ID
        /// </summary>
        public string UnderlyingInstrID { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
