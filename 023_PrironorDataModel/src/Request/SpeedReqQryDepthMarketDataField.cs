using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 速度通道请求行情
    /// </summary>
    public class SpeedReqQryDepthMarketDataField:IRequest
    {
        //请求编号
        public int RequestID { get; set; }

        //交易所代码
        public string ExchangeID { get; set; }

        //合约代码
        public string InstrumentID { get; set; }

    }
}
