/*
* [Meta]
* ProgramID = 6411002
* Description = 期货指令委托
[/Meta]
*/
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 期货指令委托[6411002]
	/// </summary>
	public class Rsp6411002 : IApiRsp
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
		/// 下单方向
		/// </summary>
		public int DirectNo { get; set; }

		/// <summary>
		/// 委托编号
		/// </summary>
		public int EntrustNo { get; set; }

		/// <summary>
		/// 批次号
		/// </summary>
		public int BatchNo { get; set; }

		/// <summary>
		/// 交易所类型
		/// </summary>
		public string ExchangeType { get; set; }

		/// <summary>
		/// 期货合约代码
		/// </summary>
		public string FutuCode { get; set; }

		/// <summary>
		/// 操作方向
		/// </summary>
		public char EntrustBs { get; set; }

		/// <summary>
		/// 期货方向
		/// </summary>
		public char FuturesDirection { get; set; }

		/// <summary>
		/// 投机套保类型
		/// </summary>
		public char HedgeType { get; set; }

		/// <summary>
		/// 委托数量
		/// </summary>
		public int EntrustAmount { get; set; }

		/// <summary>
		/// 委托价格
		/// </summary>
		public double FutuEntrustPrice { get; set; }

		/// <summary>
		/// 委托属性
		/// </summary>
		public string PtEntrustProp { get; set; }

		/// <summary>
		/// 报单状态
		/// </summary>
		public char EntrustStatus { get; set; }

		/// <summary>
		/// 委托时间
		/// </summary>
		public int EntrustTime { get; set; }

		/// <summary>
		/// 委托类型
		/// </summary>
		public char EntrustType { get; set; }

		/// <summary>
		/// 交易单元
		/// </summary>
		public string TradeUnit { get; set; }

		/// <summary>
		/// 交易所合同编号
		/// </summary>
		public string EntrustRefenrence { get; set; }

		/// <summary>
		/// 套利类型
		/// </summary>
		public char WeaveType { get; set; }

		/// <summary>
		/// 套利合约代码
		/// </summary>
		public string ArbitCode { get; set; }

		/// <summary>
		/// 另一合约代码
		/// </summary>
		public string SecondCode { get; set; }

		/// <summary>
		/// 有效期类型
		/// </summary>
		public char TimeCondition { get; set; }

		/// <summary>
		/// 成交量条件
		/// </summary>
		public char VolumeCondition { get; set; }

		/// <summary>
		/// 最小成交量
		/// </summary>
		public int FexMinVolume { get; set; }

		/// <summary>
		/// 会话序号
		/// </summary>
		public int SessionNo { get; set; }

		/// <summary>
		/// 组合代码
		/// </summary>
		public string CombiNo { get; set; }

		/// <summary>
		/// 报单来源
		/// </summary>
		public string EntrustOccasion { get; set; }

		#endregion

		/// <summary>
		/// Fills this record from the order entry reply; RequestID is not read here and is left to
		/// the caller.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
		    // Read the error fields first; when ErrorNo is not 0 the order fields below are only
		    // fallbacks.
		    ErrorNo = unPacker.GetInt("error_no", 0);
		    ErrorInfo = unPacker.GetStr("error_info", "");
		    
		    // Direction, order and batch numbers fall back to 0, so 0 means the column was absent.
		    DirectNo = unPacker.GetInt("direct_no", 0);
		    EntrustNo = unPacker.GetInt("entrust_no", 0);
		    BatchNo = unPacker.GetInt("batch_no", 0);
		    ExchangeType = unPacker.GetStr("exchange_type", "");
		    FutuCode = unPacker.GetStr("futu_code", "");
		    // Side, direction and hedge flags fall back to a space when missing.
		    EntrustBs = unPacker.GetChar("entrust_bs", ' ');
		    FuturesDirection = unPacker.GetChar("futures_direction", ' ');
		    HedgeType = unPacker.GetChar("hedge_type", ' ');
		    EntrustAmount = unPacker.GetInt("entrust_amount", 0);
		    // The price is stored as the reply's double without rounding to any price step.
		    FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);
		    PtEntrustProp = unPacker.GetStr("pt_entrust_prop", "");
		    EntrustStatus = unPacker.GetChar("entrust_status", ' ');
		    // The entry time is kept as the raw integer from the reply.
		    EntrustTime = unPacker.GetInt("entrust_time", 0);
		    EntrustType = unPacker.GetChar("entrust_type", ' ');
		    TradeUnit = unPacker.GetStr("trade_unit", "");
		    // Arbitrage type and leg codes stay blank or empty for a plain single-contract order.
		    WeaveType = unPacker.GetChar("weave_type", ' ');
		    ArbitCode = unPacker.GetStr("arbit_code", "");
		    SecondCode = unPacker.GetStr("second_code", "");
		    TimeCondition = unPacker.GetChar("time_condition", ' ');
		    VolumeCondition = unPacker.GetChar("volume_condition", ' ');
		    // The minimum volume falls back to 0.
		    FexMinVolume = unPacker.GetInt("fex_min_volume", 0);
		    // Session number and combination code come from the "pt_" prefixed columns.
		    SessionNo = unPacker.GetInt("pt_session_no", 0);
		    CombiNo = unPacker.GetStr("ptcombi_no", "");
		    // The reference is read last from "pt_entrust_reference" and stored in
		    // EntrustRefenrence, spelled as the property is.
		    EntrustRefenrence = unPacker.GetStr("pt_entrust_reference", "");
		}
	}
}
