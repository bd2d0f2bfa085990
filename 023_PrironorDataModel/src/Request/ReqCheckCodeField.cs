/*
 * Asks whether a security or contract code is valid for a given exchange type and hedge type,
 * tagged by RequestID.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //证券代码合法性检查请求
    public class ReqCheckCodeField
    {
        public int RequestID { get; set; }
        public string ExchangeType { get; set; } //交易品种 
        public string EntrustCode { get; set; } //证券/合约交易代码
        public char HedgeType { get; set; } //投机套保
        public ReqCheckCodeField()
        { }
    }
}
