/*
* [Meta]
* ProgramID = 6411504
* Description = 期货定制单查询
[/Meta]
*/
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 期货定制单查询[6411504]
	/// </summary>
	public class Rsp6411501 : IApiRsp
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
		/// 申报批号
		/// </summary>
		public int BatchNo { get; set; }

		/// <summary>
		/// 营业部编号
		/// </summary>
		public int BranchNo { get; set; }

		/// <summary>
		/// 委托编号
		/// </summary>
		public int EntrustNo { get; set; }

		/// <summary>
		/// 下单方向
		/// </summary>
		public int DirectNo { get; set; }

		/// <summary>
		/// 方案编号
		/// </summary>
		public string SchemeNo { get; set; }

		/// <summary>
		/// 方案明细编号
		/// </summary>
		public string SchemedetailNo { get; set; }

		/// <summary>
		/// 交易单元
		/// </summary>
		public string TradeUnit { get; set; }

		/// <summary>
		/// 交易所类型
		/// </summary>
		public string ExchangeType { get; set; }

		/// <summary>
		/// 期货合约代码
		/// </summary>
		public string FutuCode { get; set; }

		/// <summary>
		/// 币种
		/// </summary>
		public string MoneyType { get; set; }

		/// <summary>
		/// 期货方向
		/// </summary>
		public char FuturesDirection { get; set; }

		/// <summary>
		/// 委托价格
		/// </summary>
		public double FutuEntrustPrice { get; set; }

		/// <summary>
		/// 操作方向
		/// </summary>
		public char EntrustBs { get; set; }

		/// <summary>
		/// 投机套保类型
		/// </summary>
		public char HedgeType { get; set; }

		/// <summary>
		/// 报单状态
		/// </summary>
		public char EntrustStatus { get; set; }

		/// <summary>
		/// 委托时间
		/// </summary>
		public int EntrustTime { get; set; }

		/// <summary>
		/// 申报时间
		/// </summary>
		public int ReportTime { get; set; }

		/// <summary>
		/// 成交数量
		/// </summary>
		public int BusinessAmount { get; set; }

		/// <summary>
		/// 委托数量
		/// </summary>
		public int EntrustAmount { get; set; }

		/// <summary>
		/// 撤单数量
		/// </summary>
		public int WithdrawAmount { get; set; }

		/// <summary>
		/// 该委托保证金
		/// </summary>
		public double CurrEntrustMargin { get; set; }

		/// <summary>
		/// 委托类型
		/// </summary>
		public char EntrustType { get; set; }

		/// <summary>
		/// 该委托手续费
		/// </summary>
		public double CurrEntrustFare { get; set; }

		/// <summary>
		/// 强平原因
		/// </summary>
		public char ForcecloseReason { get; set; }

		/// <summary>
		/// 强平失败原因
		/// </summary>
		public string ErrorMessage { get; set; }

		/// <summary>
		/// 成交金额
		/// </summary>
		public double BusinessBalance { get; set; }

		/// <summary>
		/// 委托属性
		/// </summary>
		public string PtEntrustProp { get; set; }

		/// <summary>
		/// 有效期类型
		/// </summary>
		public char TimeCondition { get; set; }

		/// <summary>
		/// 日期
		/// </summary>
		public int ValidDate { get; set; }

		/// <summary>
		/// 成交量条件
		/// </summary>
		public char VolumeCondition { get; set; }

		/// <summary>
		/// 最小成交量
		/// </summary>
		public int FexMinVolume { get; set; }

		/// <summary>
		/// 持仓信息
		/// </summary>
		public string PositionStr { get; set; }

		/// <summary>
		/// 套利合约代码
		/// </summary>
		public string ArbitCode { get; set; }

		/// <summary>
		/// 另一合约代码
		/// </summary>
		public string SecondCode { get; set; }

		/// <summary>
		/// 套利类型
		/// </summary>
		public char WeaveType { get; set; }

		/// <summary>
		/// 触发价格
		/// </summary>
		public double SpringPrice { get; set; }

		/// <summary>
		/// 交易所合同编号
		/// </summary>
		public string EntrustReference { get; set; }

		/// <summary>
		/// 会话序号
		/// </summary>
		public int SessionNo { get; set; }

		/// <summary>
		/// 合约自然序号
		/// </summary>
		public int SerialNo { get; set; }

		/// <summary>
		/// 组合代码
		/// </summary>
		public string CombiNo { get; set; }

		/// <summary>
		/// 确认编号
		/// </summary>
		public string ConfirmId { get; set; }

		/// <summary>
		/// 委托属性
		/// </summary>
		public string EntrustProp { get; set; }

		/// <summary>
		/// 申报序号
		/// </summary>
		public string ReportId { get; set; }

		/// <summary>
		/// 该委托权利金
		/// </summary>
		public double CurrEntrustPremium { get; set; }

		/// <summary>
		/// 报单来源
		/// </summary>
		public string EntrustOccasion { get; set; }

		/// <summary>
		/// 期权类型
		/// </summary>
		public char FutuProductType { get; set; }

		/// <summary>
		/// 期权方向
		/// </summary>
		public char FoptType { get; set; }

		/// <summary>
		/// 执行价格
		/// </summary>
		public double ExercisePrice { get; set; }

		/// <summary>
		/// 标的物代码
		/// </summary>
		public string UnderlyingCode { get; set; }

		/// <summary>
		/// 期货账号
		/// </summary>
		public string FuturesAccount { get; set; }

		/// <summary>
		/// 参考盈亏
		/// </summary>
		public double OptBusinessPrice { get; set; }

		#endregion

		/// <summary>
		/// Fills this record from the order query reply; RequestID is not read here and is left to
		/// the caller.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
		    // Read the error fields first so ErrorNo can be checked before any order field is
		    // used.
		    ErrorNo = unPacker.GetInt("error_no", 0);
		    ErrorInfo = unPacker.GetStr("error_info", "");
		    
		    // Numeric identifiers fall back to 0, so a zero batch or order number means the column
		    // was absent.
		    BatchNo = unPacker.GetInt("batch_no", 0);
		    BranchNo = unPacker.GetInt("branch_no", 0);
		    EntrustNo = unPacker.GetInt("entrust_no", 0);
		    DirectNo = unPacker.GetInt("direct_no", 0);
		    SchemeNo = unPacker.GetStr("scheme_no", "");
		    SchemedetailNo = unPacker.GetStr("schemedetail_no", "");
		    TradeUnit = unPacker.GetStr("trade_unit", "");
		    ExchangeType = unPacker.GetStr("exchange_type", "");
		    FutuCode = unPacker.GetStr("futu_code", "");
		    MoneyType = unPacker.GetStr("money_type", "");
		    // Direction, side and hedge flags fall back to a space when the column is missing.
		    FuturesDirection = unPacker.GetChar("futures_direction", ' ');
		    FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);
		    EntrustBs = unPacker.GetChar("entrust_bs", ' ');
		    HedgeType = unPacker.GetChar("hedge_type", ' ');
		    EntrustStatus = unPacker.GetChar("entrust_status", ' ');
		    // Entry and report times are kept as raw integers from the reply, not converted to
		    // time values.
		    EntrustTime = unPacker.GetInt("entrust_time", 0);
		    ReportTime = unPacker.GetInt("report_time", 0);
		    // Filled, ordered and withdrawn quantities are read separately; nothing here checks
		    // that they add up.
		    BusinessAmount = unPacker.GetInt("business_amount", 0);
		    EntrustAmount = unPacker.GetInt("entrust_amount", 0);
		    WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
		    CurrEntrustMargin = unPacker.GetDouble("curr_entrust_margin", 0);
		    EntrustType = unPacker.GetChar("entrust_type", ' ');
		    CurrEntrustFare = unPacker.GetDouble("curr_entrust_fare", 0);
		    ForcecloseReason = unPacker.GetChar("forceclose_reason", ' ');
		    // The force-close failure text is stored apart from ErrorInfo; it describes the order,
		    // not the request.
		    ErrorMessage = unPacker.GetStr("error_message", "");
		    BusinessBalance = unPacker.GetDouble("business_balance", 0);
		    // The "pt_" property column and the plain property column are different fields in the
		    // reply.
		    PtEntrustProp = unPacker.GetStr("pt_entrust_prop", "");
		    TimeCondition = unPacker.GetChar("time_condition", ' ');
		    // The valid date is kept as the raw integer from the reply with 0 as its fallback.
		    ValidDate = unPacker.GetInt("valid_date", 0);
		    VolumeCondition = unPacker.GetChar("volume_condition", ' ');
		    FexMinVolume = unPacker.GetInt("fex_min_volume", 0);
		    // The position string is kept verbatim so it can be passed back unchanged in a later
		    // query.
		    PositionStr = unPacker.GetStr("position_str", "");
		    ArbitCode = unPacker.GetStr("arbit_code", "");
		    SecondCode = unPacker.GetStr("second_code", "");
		    WeaveType = unPacker.GetChar("weave_type", ' ');
		    SpringPrice = unPacker.GetDouble("spring_price", 0);
		    // Reference and session number come from the "pt_" prefixed columns.
		    EntrustReference = unPacker.GetStr("pt_entrust_reference", "");
		    SessionNo = unPacker.GetInt("pt_session_no", 0);
		    // The serial number is read from the column name exactly as spelled here; renaming it
		    // would stop the value being read.
		    SerialNo = unPacker.GetInt("entrust_serail_no", 0);
		    // The combination code comes from the "ptcombi_no" column, not "combi_no".
		    CombiNo = unPacker.GetStr("ptcombi_no", "");
		}
	}
}
