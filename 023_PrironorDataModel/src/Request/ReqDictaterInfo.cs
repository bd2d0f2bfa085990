/*
 * Request holding a request number and the fund account it applies to.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    public class ReqDictaterInfo
    {
        public int RequestID { get; set; } //请求编号
        public string FundAccount { get; set; } //资金帐户 
        public ReqDictaterInfo()
        { }
    }
}
