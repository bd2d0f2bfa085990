/*
 * Holds a candle request over a range: instrument code, market type code, period and mode as raw
 * numbers, and start and end values.
 */
using Prironor.DataModel.BusinessFrame;
using Prironor.DataModel.Common;
using IUV.Common.Models;

namespace Prironor.DataModel.Hq.Request
{
    public class ReqCandleByRange
    {
        public string Code { get; set; }
        public string HqTypeCode { get; set; }
        public uint CandlePeriod { get; set; }
        public byte CandleMode { get; set; }
        public uint StartData { get; set; }
        public uint EndData { get; set; }
    }
}
