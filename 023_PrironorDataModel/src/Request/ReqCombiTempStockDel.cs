/*
 * Removes one security line from a template; ModelCode, ExchangeType and Code together pick the
 * line.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    public class ReqCombiTempStockDel
    {
        public int RequestID { get; set; }//请求编号
        public string ModelCode { get; set; } //模板代码
        public string ExchangeType { get; set; } //交易品种
        public string Code { get; set; } //证券/合约交易代码
        public ReqCombiTempStockDel()
        { }
    }
}
