/*
 * Names one instrument for a depth-market request by exchange id and instrument id.
 */
using Prironor.DataModel.BusinessFrame;
using Prironor.DataModel.Common;
using IUV.Common.Models;

namespace Prironor.DataModel.Hq.Request
{
    public class ReqDepthMarketDataField
    {
        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }

   }
}
