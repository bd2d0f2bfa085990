/*
 * Requests client notices, carrying nothing but its request number.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    public class ReqClientNotice
    {
        public int RequestID { get; set; } //请求编号
        public ReqClientNotice()
        { }
    }
}
