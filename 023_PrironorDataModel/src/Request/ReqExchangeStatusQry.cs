/*
 * Queries market status by exchange type and FutuCodeType, a string code, with PositionStr to
 * continue a result. Unlike most queries here, it has no RequestNum row count.
 */
using System.Xml.Serialization;

namespace Prironor.DataModel.Request 
{
    //交易市场状态查询
    public class ReqExchangeStatusQry
    {
        public int RequestID { get; set; }//请求编号
        public string ExchangeType { get; set; }//交易品种
        public string FutuCodeType { get; set; }//操作意向
        public string PositionStr { get; set; }//定位串
        
        public ReqExchangeStatusQry()
        { }
    }

}
