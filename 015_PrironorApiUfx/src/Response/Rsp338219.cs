/*
 * Holds the reply to a quote order: one quote number plus separate buy and sell order numbers and
 * references. Parser fills it from an IT2UnPacker, reading the error pair first and then each
 * identifier by its field name. RequestID is left untouched.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 【功能说明】发起询价报价
    /// 【使用说明】客户在此接口下发起询价报价委托，接收到交易所询价通知后，交易方向相反；
    /// 接收到交易所报价通知后，交易方向相同，当委托失败时错误信息可通过委托异常查询查出详细的错误原因。
    /// </summary>
    public class Rsp338219:IApiRsp
    {
        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 恒生引擎唯一的报价号
        /// </summary>
        public int QuoteNo { get; set; }
        /// <summary>
        /// 恒生引擎唯一的买合同序号
        /// </summary>
        public int BuyEntrustNo { get; set; }
        /// <summary>
        /// 恒生引擎唯一的卖合同序号
        /// </summary>
        public int SellEntrustNo { get; set; }
        /// <summary>
        /// 合同序号
        /// 恒生UFX接口报单时，由恒生交易引擎返回给接口客户端的唯一的合同序号
        /// </summary>
        public string QuoteReference { get; set; }
        /// <summary>
        /// 交易节点号
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 合同序号
        /// </summary>
        public string BuyEntrustReference { get; set; }
        /// <summary>
        /// 合同序号
        /// </summary>
        public string SellEntrustReference { get; set; }
        /// <summary>
        /// 确认标志
        /// </summary>
        public string ForquoteConfirmId { get; set; }
        /// <summary>
        /// 委托场合
        /// </summary>
        public string EntrustOccasion { get; set; }


        /// <summary>
        /// Reads the reply. The buy and sell sides each get their own int number and string
        /// reference, so one quote yields two order identifiers besides QuoteNo.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorInfo = unPacker.GetStr("error_info", "");

            ErrorNo = unPacker.GetInt("error_no", 0);

            QuoteNo = unPacker.GetInt("quote_no", 0);

            // BuyEntrustNo and SellEntrustNo come from separate fields and are not derived from
            // QuoteNo.
            BuyEntrustNo = unPacker.GetInt("buy_entrust_no", 0);

            SellEntrustNo = unPacker.GetInt("sell_entrust_no", 0);

            QuoteReference = unPacker.GetStr("quote_reference", "");

            SessionNo = unPacker.GetInt("session_no", 0);

            BuyEntrustReference = unPacker.GetStr("buy_entrust_reference", "");

            SellEntrustReference = unPacker.GetStr("sell_entrust_reference", "");

            // ForquoteConfirmId, the confirmation id of the quote request, is kept as a string.
            ForquoteConfirmId = unPacker.GetStr("forquote_confirm_id", "");

            EntrustOccasion = unPacker.GetStr("entrust_occasion", "");

        }
    }
}
