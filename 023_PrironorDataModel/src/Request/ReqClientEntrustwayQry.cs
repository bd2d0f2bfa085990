/*
 * Queries the entrust methods open to the client; the request carries nothing but its request
 * number.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    /// <summary>
    /// 支持委托方式查询
    /// </summary>
    public class ReqClientEntrustwayQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        
        public ReqClientEntrustwayQry(){ }
    }
}
