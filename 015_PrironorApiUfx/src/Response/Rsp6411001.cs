/*
* [Meta]
* ProgramID = 6411001
* Description = 期货单证券最大可申报数量查询
[/Meta]
*/
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 期货单证券最大可申报数量查询[6411001]
	/// </summary>
	public class Rsp6411001 : IApiRsp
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
		/// 最大委托数量
		/// </summary>
		public int MaxEntrustAmount { get; set; }

		#endregion

		#region 提供扩展数据支持
		/// <summary>
		/// 可委托量
		/// </summary>
		public int EnableAmount { get; set; }
		#endregion

		/// <summary>
		/// Fills this record from the maximum quantity reply; RequestID is not read here.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
		    // Read the error fields first; on failure the quantity below keeps its fallback of 0.
		    ErrorNo = unPacker.GetInt("error_no", 0);
		    ErrorInfo = unPacker.GetStr("error_info", "");
		    
		    // A result of 0 may mean no quantity is allowed or that the column was not returned.
		    MaxEntrustAmount = unPacker.GetInt("max_entrust_amount", 0);
		}
	}
}
