/*
 * Queries combination contract codes, filtered by exchange type and ArbitCode, and paged with
 * RequestNum rows per call and PositionStr.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //组合合约代码查询请求
    public class ReqCombineCodeQry
    {
        public int RequestID { get; set; }  //请求编号
        public string ExchangeType { get; set; } //交易品种
        public string ArbitCode { get; set; }  //组合合约
        public int RequestNum { get; set; } //请求行数
        public string PositionStr { get; set; } //定位串
        public ReqCombineCodeQry()
        { }
    }

}
