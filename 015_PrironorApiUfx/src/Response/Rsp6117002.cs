/*
* [Meta]
* ProgramID = 6117002
* Description = 期货套利指令撤单
[/Meta]
*/
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 期货套利指令撤单[6117002]
	/// </summary>
	public class Rsp6117002 : IApiRsp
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
		/// 申请日期
		/// </summary>
		public int InitDate { get; set; }

		/// <summary>
		/// 委托编号
		/// </summary>
		public int EntrustNo { get; set; }

		/// <summary>
		/// 营业部编号
		/// </summary>
		public int BranchNo { get; set; }

		/// <summary>
		/// 原委托编号
		/// </summary>
		public int EntrustNoOld { get; set; }

		/// <summary>
		/// 原委托状态
		/// </summary>
		public char EntrustStatusOld { get; set; }

		#endregion

		/// <summary>
		/// Fills this record from the arbitrage cancellation reply; RequestID is not read here.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
		    // Read the error fields first so a rejected cancel is seen before the order fields are
		    // used.
		    ErrorNo = unPacker.GetInt("error_no", 0);
		    ErrorInfo = unPacker.GetStr("error_info", "");
		    
		    InitDate = unPacker.GetInt("init_date", 0);
		    // EntrustNo is the number given to this cancel request, while EntrustNoOld names the
		    // order being cancelled.
		    EntrustNo = unPacker.GetInt("entrust_no", 0);
		    BranchNo = unPacker.GetInt("branch_no", 0);
		    EntrustNoOld = unPacker.GetInt("entrust_no_old", 0);
		    // The old status falls back to a space when the column is missing.
		    EntrustStatusOld = unPacker.GetChar("entrust_status_old", ' ');
		}
	}
}
