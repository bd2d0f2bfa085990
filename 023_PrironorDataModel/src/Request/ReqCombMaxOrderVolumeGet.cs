/*
 * Asks how many units of a combination order can be placed. It names the trade unit, trading code,
 * combination contract and its two leg codes, plus direction, futures direction, hedge type and
 * price; WeaveType is a further char code.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //组合可下单数量查询
    public class ReqCombMaxOrderVolumeGet
    {
        public int RequestID { get; set; } //请求编号
        public string TradeUnit { get; set; } //交易单元
        public string ExchangeType { get; set; } //交易品种
        public string FuturesAccount { get; set; } //交易代码
        public string ArbitCode { get; set; } //组合合约
        public string Code { get; set; } //证券合约
        public string SecondCode { get; set; } //证券合约二
        public char EntrustBs { get; set; } //买卖方向
        public char FuturesDirection { get; set; } //期货交易方向
        public char HedgeType { get; set; } //投机套保
        public double EntrustPrice { get; set; } //委托价格
        public char WeaveType { get; set; } //Weave类型
        public ReqCombMaxOrderVolumeGet()
        { }
    }

}
