/*
 * Queries combination positions by exchange type and direction. QueryDirection and SortDirection
 * are char codes that govern the order of results, and RequestNum with PositionStr page them.
 */
using System.Xml.Serialization;

namespace Prironor.DataModel.Request 
{
    /// <summary>
    /// 组合持仓信息查询
    /// </summary>
    public class ReqCombineHoldInfoQry
    {
        public int RequestID { get; set; }  //请求编号
        public string ExchangeType { get; set; } //交易品种
        public char EntrustBs { get; set; } //买卖方向
        public char QueryDirection { get; set; } //查询方向
        public char SortDirection { get; set; } //排序方向
        public int RequestNum { get; set; } //请求行数
        public string PositionStr { get; set; } //定位串
        public ReqCombineHoldInfoQry()
        { }
    }
}
