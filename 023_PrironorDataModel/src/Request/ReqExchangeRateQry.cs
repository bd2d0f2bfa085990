/*
 * Queries the exchange rate between a source and a destination currency for one rate type, a char
 * code. Results are paged with RequestNum rows and the PositionStr position string.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //汇率信息查询
    public class ReqExchangeRateQry
    {
        public int RequestID { get; set; }//请求号
        public string MoneyTypeSrc { get; set; } //货币类型1
        public string MoneyTypeDest { get; set; } //货币类型2
        public char ExchrateType { get; set; } //汇率类型
        public int RequestNum { get; set; } //请求行数
        public string PositionStr { get; set; } //定位串
        public ReqExchangeRateQry()
        { }
    }

}
