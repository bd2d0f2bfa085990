using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    /// <summary>
    /// 营业时间查询
    /// </summary>
    public class ReqExchangeTimeQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        
        /// <summary>
        /// Carries only a request number.
        /// </summary>
        public ReqExchangeTimeQry(){ }
    }
}
