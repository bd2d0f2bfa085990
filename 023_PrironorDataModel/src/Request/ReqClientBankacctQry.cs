using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    /// <summary>
    /// 签约银行账户查询
    /// </summary>
    public class ReqClientBankacctQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 银行编号
        /// </summary>
        public string BankNo { get; set; }
        
        /// <summary>
        /// Leaves MoneyType and BankNo null; nothing is defaulted.
        /// </summary>
        public ReqClientBankacctQry(){ }
    }
}
