/*
 * Confirms the bill information of one fund account, tagged by RequestID.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    public class ReqBillInfoConfirm
    {
        public int RequestID { get; set; }
        public string FundAccount { get; set; } //资金帐户 
        public ReqBillInfoConfirm()
        { }
    }
}
