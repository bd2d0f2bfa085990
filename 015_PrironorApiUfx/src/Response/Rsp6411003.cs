/*
* [Meta]
* ProgramID = 6411003
* Description = 期货指令撤单
[/Meta]
*/
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 期货指令撤单[6411003]
	/// </summary>
	public class Rsp6411003 : IApiRsp
	{
		#region 扩展参数
		/// <summary>
	    /// 请求ID
	    /// </summary>
	    public int RequestID {get;set;}

	    /// <summary>
	    /// 返回码.
	    /// </summary>
	    public int ErrorNo {get;set;}

	    /// <summary>
	    /// 出错信息.
	    /// </summary>
	    public string ErrorInfo {get;set;}

		#endregion

		#region 业务参数
		/// <summary>
		/// 委托编号
		/// </summary>
		public int EntrustNo { get; set; }

		/// <summary>
		/// 合同序号
		/// </summary>
		public string EntrustReference { get; set; }

		/// <summary>
		/// 会话序号
		/// </summary>
		public int SessionNo { get; set; }

		/// <summary>
		/// 交易所类型
		/// </summary>
		public string ExchangeType { get; set; }

		/// <summary>
		/// 期货合约代码
		/// </summary>
		public string FutuCode { get; set; }

		/// <summary>
		/// 撤单数量
		/// </summary>
		public int WithdrawAmount { get; set; }

		/// <summary>
		/// 委托状态
		/// </summary>
		public char EntrustStatus { get; set; }

		/// <summary>
		/// 委托时间
		/// </summary>
		public int EntrustTime { get; set; }

		/// <summary>
		/// 确认编号
		/// </summary>
		public string ConfirmId { get; set; }

		/// <summary>
		/// 报单来源
		/// </summary>
		public string EntrustOccasion { get; set; }

		#endregion

		/// <summary>
		/// Fills this record from the cancellation reply; RequestID is not read here and is left to
		/// the caller.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
		    // The error fields are read first so ErrorNo can be checked before the order fields
		    // are used.
		    ErrorNo = unPacker.GetInt("error_no", 0);
		    ErrorInfo = unPacker.GetStr("error_info", "");
		    
		    EntrustNo = unPacker.GetInt("entrust_no", 0);
		    // The reference and session number are read from the "pt_" prefixed columns, not from
		    // unprefixed names.
		    EntrustReference = unPacker.GetStr("pt_entrust_reference", "");
		    SessionNo = unPacker.GetInt("pt_session_no", 0);
		    ExchangeType = unPacker.GetStr("exchange_type", "");
		    FutuCode = unPacker.GetStr("futu_code", "");
		    WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
		    // The status falls back to a space, so a blank status means the column was not
		    // returned.
		    EntrustStatus = unPacker.GetChar("entrust_status", ' ');
		    // The time is kept as the raw integer from the reply; no time conversion is done here.
		    EntrustTime = unPacker.GetInt("entrust_time", 0);
		}
	}
}
