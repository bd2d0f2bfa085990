/*
 * Adds one security line to the template named by ModelCode. ExchangeType and Code identify the
 * security, and Amount, a double, gives its quantity.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //组合模板证券明细添加
    public class ReqCombiTempStockAdd
    {
        public int RequestID { get; set; }
        public string ModelCode { get; set; } //模板代码
        public string ExchangeType { get; set; } //交易品种
        public string Code { get; set; } //证券/合约交易代码
        public double Amount { get; set; } //数量
        public ReqCombiTempStockAdd()
        { }
    }
}
