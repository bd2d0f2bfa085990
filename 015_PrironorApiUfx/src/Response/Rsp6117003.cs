/*
* [Meta]
* ProgramID = 6117003
* Description = 期货套利指令查询
[/Meta]
*/
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 期货套利指令查询[6117003]
	/// </summary>
	public class Rsp6117003 : IApiRsp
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
		/// 成份证券代码
		/// </summary>
		public string ComponentCode { get; set; }

		/// <summary>
		/// 成份证券名称
		/// </summary>
		public string ComponentName { get; set; }

		/// <summary>
		/// 成份证券数量
		/// </summary>
		public int ComponentAmount { get; set; }

		/// <summary>
		/// 替代区标志
		/// </summary>
		public char ReplaceFlag { get; set; }

		/// <summary>
		/// 申购替代比例
		/// </summary>
		public double ReplaceRatio { get; set; }

		/// <summary>
		/// 申购替代金额
		/// </summary>
		public double ReplaceBalance { get; set; }

		/// <summary>
		/// 可申赎证券数量
		/// </summary>
		public int EnableAmount { get; set; }

		/// <summary>
		/// 可卖出量
		/// </summary>
		public int EnableSell { get; set; }

		/// <summary>
		/// 证券状态
		/// </summary>
		public char CodeStatus { get; set; }

		/// <summary>
		/// 涨停价格
		/// </summary>
		public double UpPrice { get; set; }

		/// <summary>
		/// 跌停价格
		/// </summary>
		public double DownPrice { get; set; }

		/// <summary>
		/// 套利成份标识
		/// </summary>
		public char ComponentType { get; set; }

		/// <summary>
		/// 最新价
		/// </summary>
		public double LastPrice { get; set; }

		/// <summary>
		/// 证券市场代码
		/// </summary>
		public string SecuMarketCode { get; set; }

		/// <summary>
		/// 赎回替代金额
		/// </summary>
		public double RedeemReplaceBalance { get; set; }

		/// <summary>
		/// 收盘价
		/// </summary>
		public double ClosePrice { get; set; }

		/// <summary>
		/// 户存申赎数量
		/// </summary>
		public int StoreUnit { get; set; }

		#endregion

		/// <summary>
		/// Fills this record from one reply row; RequestID is not read here and stays whatever the
		/// caller set.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
		    // Read the error code first so a caller can check ErrorNo before trusting the business
		    // fields; 0 is passed as the fallback.
		    ErrorNo = unPacker.GetInt("error_no", 0);
		    ErrorInfo = unPacker.GetStr("error_info", "");
		    
		    // String fields fall back to an empty string rather than null, so callers may compare
		    // them without a null check.
		    ComponentCode = unPacker.GetStr("component_code", "");
		    ComponentName = unPacker.GetStr("component_name", "");
		    ComponentAmount = unPacker.GetInt("component_amount", 0);
		    // Single-character flags fall back to a space, which callers should treat as "not
		    // given" rather than a real flag value.
		    ReplaceFlag = unPacker.GetChar("replace_flag", ' ');
		    // Ratios and amounts fall back to 0, so a zero here cannot be told apart from a
		    // missing column.
		    ReplaceRatio = unPacker.GetDouble("replace_ratio", 0);
		    ReplaceBalance = unPacker.GetDouble("replace_balance", 0);
		    EnableAmount = unPacker.GetInt("enable_amount", 0);
		    EnableSell = unPacker.GetInt("enable_sell", 0);
		    CodeStatus = unPacker.GetChar("code_status", ' ');
		    UpPrice = unPacker.GetDouble("up_price", 0);
		    DownPrice = unPacker.GetDouble("down_price", 0);
		    ComponentType = unPacker.GetChar("component_type", ' ');
		    LastPrice = unPacker.GetDouble("last_price", 0);
		    // The market code is kept as a string, as it comes from the reply, and is not
		    // converted.
		    SecuMarketCode = unPacker.GetStr("secu_market_code", "");
		    RedeemReplaceBalance = unPacker.GetDouble("redeem_replace_balance", 0);
		    ClosePrice = unPacker.GetDouble("close_price", 0);
		    // Quantity fields are read as int; a reply value beyond the int range depends on how
		    // the unpacker converts it.
		    StoreUnit = unPacker.GetInt("store_unit", 0);
		}
	}
}
