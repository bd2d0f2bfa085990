/*
 * Holds a line-data request for one instrument and date: code, market type code, a day offset, and
 * Crc and MinTime numbers sent with it.
 */
using Prironor.DataModel.BusinessFrame;
using Prironor.DataModel.Common;
using IUV.Common.Models;

namespace Prironor.DataModel.Hq.Request
{
    public class ReqTDLineStruct
    {
        public string Code { get; set; }
        public string HqTypeCode { get; set; }
        public uint Date { get; set; }
        /// <summary>
        /// 请求数据日期偏移量 前一天0，今天1,后一天2
        /// </summary>
        public int DateOffset { get; set; }

        public uint Crc { get; set; }

        public uint MinTime { get; set; }
    }
}
