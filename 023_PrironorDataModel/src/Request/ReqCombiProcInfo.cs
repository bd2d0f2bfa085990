/*
 * Requests combination information for one product account, tagged with RequestID.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    public class ReqCombiProcInfo
    {
        public int RequestID { get; set; }  //请求编号
        public string ProdAccount { get; set; } //产品账号  
        public ReqCombiProcInfo()
        { }
    }
}
