using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    /// <summary>
    /// 交易市场查询
    /// </summary>
    public class ReqExchangeQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType { get; set; }
        
        /// <summary>
        /// Leaves ExchangeType null.
        /// </summary>
        public ReqExchangeQry(){ }
    }
}
