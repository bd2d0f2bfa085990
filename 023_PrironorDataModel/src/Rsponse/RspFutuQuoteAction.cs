/*
 * Plain response record for a quote cancellation: error status plus quote identifiers.
 */
namespace Prironor.DataModel.Rsponse
{
	//4.27.	发送报价撤单
    public class RspFutuQuoteAction
    {

        public int RequestID { get; set; } //请求id

        public int ErrorNo { get; set; } //错误码
        
        public string ErrorInfo { get; set; } //错误信息
        
        /// <summary>
        /// Uses the same three identifier fields as RspFutuQuoteInsert.
        /// </summary>
        public int QuoteNo { get; set; } //报价编号
        
        public string QuoteReference { get; set; } //报价引用
        
        public int SessionNo { get; set; } //会话编号
           
	}
}
