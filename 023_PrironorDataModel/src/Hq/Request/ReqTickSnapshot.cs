/*
 * Holds a tick snapshot request: code, market type code, a date value and a start and end minute.
 */
using Prironor.DataModel.BusinessFrame;
using Prironor.DataModel.Common;
using IUV.Common.Models;

namespace Prironor.DataModel.Hq.Request
{
    public class ReqTickSnapshot
    {
        public string Code { get; set; }
        public string HqTypeCode { get; set; }
        public uint Data { get; set; }
        public uint StartMin { get; set; }
        public uint EndMin { get; set; }
    }
}
