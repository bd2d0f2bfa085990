/*
 * Holds one order line for a batch entrust: market and code, direction, open/close and hedge
 * flags, price, amount, and the trader placing it.
 */
using System.Xml.Serialization;

namespace Prironor.DataModel.Request
{
    public class ReqBatchEntrust
    {
        public int RequestID { get; set; }
        public string ExchangeType { get; set; } //交易品种
        public string EntrustCode { get; set; } //证券代码
        public char EntrustBs { get; set; } //交易方向
        public char EntrustKp { get; set; } //开平标志
        public char Hedge { get; set; } //投机套保
        public double EntrustPrice { get; set; } //委托价格
        public int EntrustAmount { get; set; } //委托数量
        public string TraderId { get; set; } //交易员号
        /// <summary>
        /// TraderKind is a char code rather than a bool, so the default char '\0' matches neither
        /// listed kind until it is set.
        /// </summary>
        public char TraderKind { get; set; } //交易员类型0-普通交易员 1-授权交易员
        public int SerialNo { get; set; } //委托序号
        public ReqBatchEntrust()
        { }
    }
}
