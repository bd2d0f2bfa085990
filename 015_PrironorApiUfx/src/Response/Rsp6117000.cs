/*
* [Meta]
* ProgramID = 6117000
* Description = 期货单证券套利指令可申报数量查询
[/Meta]
*/
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 期货单证券套利指令可申报数量查询[6117000]
	/// </summary>
	public class Rsp6117000 : IApiRsp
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
		/// 交易单元
		/// </summary>
		public string TradeUnit { get; set; }

		/// <summary>
		/// 可申赎套利单元数
		/// </summary>
		public int EnableAmount { get; set; }

		#endregion

		/// <summary>
		/// Fills this record from the arbitrage quantity reply; RequestID is not read here.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
		    // Read the error fields first; on failure the count below keeps its fallback of 0.
		    ErrorNo = unPacker.GetInt("error_no", 0);
		    ErrorInfo = unPacker.GetStr("error_info", "");
		    
		    TradeUnit = unPacker.GetStr("trade_unit", "");
		    // The count is in arbitrage units, not contracts, and 0 can also mean the column was
		    // absent.
		    EnableAmount = unPacker.GetInt("enable_amount", 0);
		}
	}
}
