using Prironor.DataModel.Common;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Historical bank-futures transfer row. EntrustStatus gives the state of the request, while
    /// BktransStatus gives the bank's own result, and the two can differ; the bank's reason text is
    /// in BankErrorInfo. User is attached on the client side to tie the row to a logged-in account.
    /// </summary>
    public class RspHisTransfer
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 营业部代码			
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 委托日期		
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 银期日期		
        /// </summary>
        public int CurrDate { get; set; }
        /// <summary>
        /// 委托时间			
        /// </summary>
        public int EntrustTime { get; set; }
        /// <summary>
        /// 银行编码	
        /// </summary>
        public string BankNo { get; set; }
        /// <summary>
        /// 银行名称	
        /// </summary>
        public string BankName { get; set; }
        /// <summary>
        /// 委托号	
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 业务类型					
        /// </summary>
        public char BusinessType { get; set; }
        /// <summary>
        /// 转账类型	
        /// </summary>
        public string TransType { get; set; }
        /// <summary>
        /// 委托来源	
        /// </summary>
        public char SourceFlag { get; set; }
        /// <summary>
        /// 币种		
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 发生金额	
        /// </summary>
        public double OccurBalance { get; set; }
        /// <summary>
        /// 委托状态					
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        /// 转账状态					
        /// </summary>
        public char BktransStatus { get; set; }
        /// <summary>
        /// 银行错误信息	
        /// </summary>
        public string BankErrorInfo { get; set; }
        /// <summary>
        /// 返回数据集				
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 用户信息
        /// </summary>
        public UserBase User { get; set; }
    }
}
