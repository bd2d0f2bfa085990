/*
 * Changes one security line of a template, found by ModelCode, ExchangeType and Code. Amount holds
 * the quantity to set, as a double.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //组合模板证券明细修改
    public class ReqCombiTempStockMod
    {
        public int RequestID { get; set; }
        public string ModelCode { get; set; } //模板代码
        public string ExchangeType { get; set; } //交易品种
        public string Code { get; set; } //证券/合约交易代码
        public double Amount { get; set; } //数量
        public ReqCombiTempStockMod()
        { }
    }
}
