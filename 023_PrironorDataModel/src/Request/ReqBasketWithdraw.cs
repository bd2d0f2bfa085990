/*
 * Carries a basket withdraw request: one RequestID plus a list of EntrustParam rows. Each row
 * names one order to cancel by trade unit, exchange type, entrust number and reference, with the
 * operator fields alongside.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
namespace Prironor.DataModel.Request 
{
    //篮子单撤单请求
    public class ReqBasketWithdraw
    {
        public int RequestID { get; set; }
        public List<EntrustParam> EntrustClob { get; set; }
        public ReqBasketWithdraw()
        {
            // The list is created here so callers can Add rows straight away without a null check;
            // if no rows are added it stays empty.
            EntrustClob = new List<EntrustParam>();
        }
    }

    public class EntrustParam
    {
        public string TradeUnit { get; set; }  //交易单元
        public string ExchangeType { get; set; }  //交易品种
        public int EntrustNo { get; set; }  //委托号
        public string EntrustReference { get; set; }  //委托引用
        public string PropAuditOperatorNo { get; set; }  //操作员代码
        public string PropAuditOpStation { get; set; }  //授权操作员
        public EntrustParam()
        { }
    }
}
