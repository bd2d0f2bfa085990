/*
* [Meta]
* ProgramID = 6117001
* Description = 期货套利指令委托
[/Meta]
*/
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 期货套利指令委托[6117001]
	/// </summary>
	public class Rsp6117001 : IApiRsp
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
		/// 营业部编号
		/// </summary>
		public int BranchNo { get; set; }

		/// <summary>
		/// 委托编号
		/// </summary>
		public int EntrustNo { get; set; }

		/// <summary>
		/// 批次号
		/// </summary>
		public int BatchNo { get; set; }

		/// <summary>
		/// 下单方向
		/// </summary>
		public int DirectNo { get; set; }

		#endregion

		/// <summary>
		/// Fills this record from the arbitrage order reply; RequestID is not read here.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
		    // Read the error fields first; when ErrorNo is not 0 the order numbers below are only
		    // fallbacks.
		    ErrorNo = unPacker.GetInt("error_no", 0);
		    ErrorInfo = unPacker.GetStr("error_info", "");
		    
		    // The date is kept as the raw integer from the reply.
		    InitDate = unPacker.GetInt("init_date", 0);
		    BranchNo = unPacker.GetInt("branch_no", 0);
		    // Order, batch and direction numbers fall back to 0, so 0 means no number was
		    // returned.
		    EntrustNo = unPacker.GetInt("entrust_no", 0);
		    BatchNo = unPacker.GetInt("batch_no", 0);
		    DirectNo = unPacker.GetInt("direct_no", 0);
		}
	}
}
