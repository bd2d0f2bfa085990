/*
 * Queries combination orders, filtered by exchange type, combination contract, direction,
 * combination direction, status and entrust number. Rows come back in SortDirection order and are
 * paged with RequestNum and PositionStr.
 */
using System.Xml.Serialization;


namespace Prironor.DataModel.Request 
{
    //组合委托情况查询
    public class ReqComEntrustInfoQry 
    {
        public int RequestID { get; set; }
        public string ExchangeType { get; set; } //交易品种
        public string ArbitCode { get; set; } //组合合约
        public char EntrustBs { get; set; } //买卖方向
        public char Combdirection { get; set; } //组合方向
        public string EnEntrustStatus { get; set; } //委托状态
        public int EntrustNo { get; set; } //委托编号
        public int RequestNum { get; set; } //请求行数
        public char SortDirection { get; set; } //排序方向
        public string PositionStr { get; set; } //定位串
        public ReqComEntrustInfoQry()
        { }
    }

}
