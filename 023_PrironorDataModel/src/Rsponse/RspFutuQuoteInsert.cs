/*
 * Plain response record for a quote submission; one quote gets separate buy and sell numbers and
 * references beside the shared quote identifiers.
 */
namespace Prironor.DataModel.Rsponse
{
	//4.26.	发送报价
    public class RspFutuQuoteInsert
    {

        public int RequestID { get; set; } //请求id
        
        public int ErrorNo { get; set; } //错误码
        
        public string ErrorInfo { get; set; } //错误信息
        
        public int QuoteNo { get; set; } //报价编号
        
        /// <summary>
        /// Buy and sell sides each get their own number and reference.
        /// </summary>
        public int BuyEntrustNo { get; set; } //买委托编号
        
        public int SellEntrustNo { get; set; } //卖委托编号

        public string QuoteReference { get; set; } //报价引用

        public int SessionNo { get; set; } //会话编号

        public string BuyEntrustReference { get; set; } //报价回合订单引用值

        public string SellEntrustReference { get; set; } //申报回合订单引用值

        /// <summary>
        /// Held as a string, unlike the integer numbers above.
        /// </summary>
        public string ForquoteConfirmId { get; set; } //询价录入确认标识

        public string EntrustOccasion { get; set; } //下单场合

    }
}
