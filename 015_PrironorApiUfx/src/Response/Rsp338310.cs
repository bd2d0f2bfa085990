/*
 * Holds one quote record with paired buy and sell sides, filled by Parser from a T2 unpacker.
 * Parser reads every declared property by its field name, in declaration order, passing 0, an
 * empty string or a space as the default depending on the type. The buy and sell halves share the
 * same shapes: direction, hedge flag, price and amount, then confirm ids, entrust numbers and
 * references. ErrorNo is read but not acted on here.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
 /// <summary>
 /// 返回结果集定义
 /// </summary>
public class Rsp338310 : IApiRsp
	{
		// 错误码 F
		public int ErrorNo { get; set; }
		// 返回信息 C
		public string ErrorInfo { get; set; }
		// 返回字符串 C
		public string PositionStr { get; set; }
        // 报价编号 I
        public int QuoteNo { get; set; }
        // 客户类别 C
        public int BranchNo { get; set; }
        // 资金账户 C12
        public string FundAccount { get; set; }
        // 股东代码 C10
        public string FuturesAccount { get; set; }
        // 交易市场 C2
        public string FutuExchType { get; set; }
        // 期货代码 C12
        public string FutuCode { get; set; }
        // 报价状态 C1
        public char QuoteStatus { get; set; }
        // 买入委托方向 C1
        public char BuyFuturesDirection { get; set; }
        // 买入套保标志 C1
        public char BuyHedgeType { get; set; }
        // 买入报价价格 N15.4
        public double BuyQuotePrice { get; set; }
        // 买入报价数量 I9
        public int BuyQuoteAmount { get; set; }
        // 卖出委托方向 C1
        public char SellFuturesDirection { get; set; }
        // 卖出套保标志 C1
        public char SellHedgeType { get; set; }
        // 卖出报价价格 N15.4
        public double SellQuotePrice { get; set; }
        // 卖出报价数量 I9
        public int SellQuoteAmount { get; set; }
        // 报价编号 C32
        public string QuoteReference { get; set; }
        // 询价编号 C128
        public string InquiryId { get; set; }
        // 询价确认编号 C22
        public string ForquoteConfirmId { get; set; }
        // 错误信息 C32
        public string ErrorMessage { get; set; }
        // 委托确认编号 C22
        public string ConfirmId { get; set; }
        // 报价确认编号 C22
        public string QuoteConfirmId { get; set; }
        // 买入确认编号 C22
        public string BuyConfirmId { get; set; }
        // 卖出确认编号 C22
        public string SellConfirmId { get; set; }
        // 买入委托序号 I9
        public int BuyEntrustNo { get; set; }
        // 卖出委托序号 I9
        public int SellEntrustNo { get; set; }
        // 买入合同号 C32
        public string BuyEntrustReference { get; set; }
        // 卖出合同号 C32
        public string SellEntrustReference { get; set; }


		#region IT2DataParser 成员

        /// <summary>
        /// Parser leaves this unset, and it does not read the t2 argument either.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 解析返回结果
        /// </summary>
        /// <param name="unPacker">unPacker</param>
        /// <param name="t2">回调参数</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Nothing here stops on a non-zero ErrorNo, so the quote fields below are still read.
            ErrorNo = unPacker.GetInt("error_no", 0); 
 	        ErrorInfo = unPacker.GetStr("error_info", ""); 
 	        PositionStr = unPacker.GetStr("position_str", ""); 
 	        QuoteNo = unPacker.GetInt("quote_no", 0); 
 	        BranchNo = unPacker.GetInt("branch_no", 0); 
 	        FundAccount = unPacker.GetStr("fund_account", ""); 
 	        FuturesAccount = unPacker.GetStr("futures_account", ""); 
 	        FutuExchType = unPacker.GetStr("futu_exch_type", ""); 
 	        FutuCode = unPacker.GetStr("futu_code", ""); 
 	        QuoteStatus = unPacker.GetChar("quote_status", ' '); 
 	        // On the buy side, direction and hedge flag are chars with a space default, the price
 	        // is a double and the amount is an int. The sell-side lines that follow repeat this
 	        // pattern with sell_ keys.
 	        BuyFuturesDirection = unPacker.GetChar("buy_futures_direction", ' '); 
 	        BuyHedgeType = unPacker.GetChar("buy_hedge_type", ' '); 
 	        BuyQuotePrice = unPacker.GetDouble("buy_quote_price", 0); 
 	        BuyQuoteAmount = unPacker.GetInt("buy_quote_amount", 0); 
 	        SellFuturesDirection = unPacker.GetChar("sell_futures_direction", ' '); 
 	        SellHedgeType = unPacker.GetChar("sell_hedge_type", ' '); 
 	        SellQuotePrice = unPacker.GetDouble("sell_quote_price", 0); 
 	        SellQuoteAmount = unPacker.GetInt("sell_quote_amount", 0);
            // The reference and id strings below are all read with an empty-string default.
            // ErrorMessage comes from its own error_message field and is kept apart from
            // ErrorInfo.
            QuoteReference = unPacker.GetStr("quote_reference", "");
            InquiryId = unPacker.GetStr("inquiry_id", "");
            ForquoteConfirmId = unPacker.GetStr("forquote_confirm_id", "");
            ErrorMessage = unPacker.GetStr("error_message", "");
            ConfirmId = unPacker.GetStr("confirm_id", "");
            QuoteConfirmId = unPacker.GetStr("quote_confirm_id", "");
            BuyConfirmId = unPacker.GetStr("buy_confirm_id", "");
            SellConfirmId = unPacker.GetStr("sell_confirm_id", "");
 	        // The entrust numbers are ints with a default of 0, while the matching entrust
 	        // references read after them are strings.
 	        BuyEntrustNo = unPacker.GetInt("buy_entrust_no", 0); 
 	        SellEntrustNo = unPacker.GetInt("sell_entrust_no", 0); 
            BuyEntrustReference = unPacker.GetStr("buy_entrust_reference", "");
            SellEntrustReference = unPacker.GetStr("sell_entrust_reference", "");
        }

		#endregion
	}
}
