/*
 * Queries contract information. Code and ExchangeType choose what to look up, and QueryType
 * switches between exact and fuzzy matching of Code. StockType and ActionIn narrow the result,
 * while RequestNum and PositionStr page through long answers.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //证券合约信息查询
    public class ReqCodeInfoField
    {
        public string Code { get; set; } //合约代码，可输入主力合约代码 模糊查询多上海/郑州的股指期货查询结果待定（期权文档中—改字段为报文结构中的字段）
        public string ExchangeType { get; set; } //交易代码                                                                 
        public int RequestNum { get; set; } //请求行数                                                                 
        public string PositionStr { get; set; } //定位串                                                                 
        public int RequestID { get; set; }//请求编码
        public string StockType { get; set; } //证券类型（报文结构中）
        public int ActionIn { get; set; } //操作意向（报文结构中）
        public char QueryType { get; set; }//查询方式：1-精确查询 2-模糊查询  （期权文档外添加字段）
        public ReqCodeInfoField()
        { }  
    }

}
