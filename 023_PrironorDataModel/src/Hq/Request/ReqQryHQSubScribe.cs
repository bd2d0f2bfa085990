/*
 * Describes one market subscription: instrument code, market type code, a numeric subscription
 * type, the quote depth level and a request id.
 */
using Prironor.DataModel.BusinessFrame;
using Prironor.DataModel.Common;
using IUV.Common.Models;

namespace Prironor.DataModel.Hq.Request
{
    public class ReqQryHQSubScribe
    {
        /*品种代码*/
        public string Code { get; set; }

        /*HQ 交易市场代码*/
        public string ExchangeType { get; set; }/*HQ 交易市场代码*/
        public uint SubType { get; set; }/*订阅类型*/

        /// <summary>
        /// 行情订阅档位
        /// </summary>
        public byte HqLevel { get; set; }/*CThostFtdcSubscribeHQSnapshotField*/
        public int RequestID { get; set; }
    }
}
