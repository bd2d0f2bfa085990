/*
 * Holds one exchange's status record and fills it in Parser from a T2 unpacker. Each property is
 * read by field name with a default of 0, an empty string or a space.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
 /// <summary>
 /// 返回结果集定义
 /// </summary>
public class Rsp338314 : IApiRsp
	{
		// 错误码 F
		public int ErrorNo { get; set; }
		// 返回信息 C
		public string ErrorInfo { get; set; }
		// 交易市场 C2
		public string FutuExchType { get; set; }
		// 交易所名称 C128
		public string ExchangeName { get; set; }
		// 币种 C3
		public string MoneyType { get; set; }
		// 上一交易日 I9
		public int InitDate { get; set; }
		// 委托类型 C
		public char EntrustKind { get; set; }
		/// <summary>
		/// Read from exchange_status as a single char; it is the last field Parser reads.
		/// </summary>
		public char ExchangeStatus { get; set; }


		#region IT2DataParser 成员

        /// <summary>
        /// Parser leaves this unset.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 解析返回结果
        /// </summary>
        /// <param name="unPacker">unPacker</param>
        /// <param name="t2">回调参数</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no", 0); 
 	        ErrorInfo = unPacker.GetStr("error_info", ""); 
 	        FutuExchType = unPacker.GetStr("futu_exch_type", ""); 
 	        ExchangeName = unPacker.GetStr("exchange_name", ""); 
 	        MoneyType = unPacker.GetStr("money_type", ""); 
 	        // InitDate is read as an int, so the date arrives as a number rather than a date type.
 	        InitDate = unPacker.GetInt("init_date", 0); 
            EntrustKind = unPacker.GetChar("entrust_kind", ' ');
            ExchangeStatus = unPacker.GetChar("exchange_status", ' ');
        }

        #endregion
    }
}
