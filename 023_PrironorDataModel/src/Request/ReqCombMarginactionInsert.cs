/*
 * Enters a combination margin action on the combination contract ArbitCode for one trading code.
 * The first and second legs carry separate hedge flags, and a combination direction applies to the
 * pair.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //组合保证金录入
    public class ReqCombMarginactionInsert
    {
        public int RequestID { get; set; }//请求编号
        public string FuturesAccount { get; set; } //交易代码
        public string ExchangeType { get; set; } //交易品种
        public char EntrustBs { get; set; } //买卖方向
        public char HedgeType { get; set; } //投机套保
        public char SecondHedgeType { get; set; } //投机套保(第二腿)
        public char Combdirection { get; set; } //组合方向
        /// <summary>
        /// EntrustAmount is an int, so only whole amounts can be sent.
        /// </summary>
        public int EntrustAmount { get; set; } //保证金金额
        public string ArbitCode { get; set; } //组合合约
        public string EntrustOccasion { get; set; } //委托备注
        public string EntrustReference { get; set; } //委托引用
        public ReqCombMarginactionInsert()
        { }
    }

}
