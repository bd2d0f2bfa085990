/*
* [Meta]
* ProgramID = 6111504
* Description = 普通委托明细查询
[/Meta]
*/
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 普通委托明细查询[6111504]
	/// </summary>
	public class Rsp6111504 : IApiRsp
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
		/// 操作员号
		/// </summary>
		public string OperatorNo { get; set; }

		/// <summary>
		/// 客户账号
		/// </summary>
		public string PtinvestAccount { get; set; }

		/// <summary>
		/// 交易单元
		/// </summary>
		public string TradeUnit { get; set; }

		/// <summary>
		/// 批次号
		/// </summary>
		public int BatchNo { get; set; }

		/// <summary>
		/// 委托编号
		/// </summary>
		public int EntrustNo { get; set; }

		/// <summary>
		/// 交易所类型
		/// </summary>
		public string ExchangeType { get; set; }

		/// <summary>
		/// 证券代码
		/// </summary>
		public string StockCode { get; set; }

		/// <summary>
		/// 委托方向
		/// </summary>
		public char EntrustBs { get; set; }

		/// <summary>
		/// 委托价格
		/// </summary>
		public double EntrustPrice { get; set; }

		/// <summary>
		/// 委托数量
		/// </summary>
		public int EntrustAmount { get; set; }

		/// <summary>
		/// 成交数量
		/// </summary>
		public int BusinessAmount { get; set; }

		/// <summary>
		/// 成交价格
		/// </summary>
		public double BusinessPrice { get; set; }

		/// <summary>
		/// 原委托编号
		/// </summary>
		public int OrigEntrustNo { get; set; }

		/// <summary>
		/// 申报时间
		/// </summary>
		public int ReportTime { get; set; }

		/// <summary>
		/// 委托类别
		/// </summary>
		public char EntrustType { get; set; }

		/// <summary>
		/// 委托状态
		/// </summary>
		public char EntrustStatus { get; set; }

		/// <summary>
		/// 委托时间
		/// </summary>
		public int EntrustTime { get; set; }

		/// <summary>
		/// 委托日期
		/// </summary>
		public int EntrustDate { get; set; }

		/// <summary>
		/// 委托属性
		/// </summary>
		public string PtEntrustProp { get; set; }

		/// <summary>
		/// 门市委托属性
		/// </summary>
		public string EntrustProp { get; set; }

		/// <summary>
		/// 证券名称
		/// </summary>
		public string StockName { get; set; }

		/// <summary>
		/// 撤销标志
		/// </summary>
		public string CancelInfo { get; set; }

		/// <summary>
		/// 合同序号
		/// </summary>
		public string EntrustReference { get; set; }

		/// <summary>
		/// 会话序号
		/// </summary>
		public int SessionNo { get; set; }

		/// <summary>
		/// 持仓查询串
		/// </summary>
		public string PositionStr { get; set; }

		/// <summary>
		/// 合约自然序号
		/// </summary>
		public int EntrustSerialNo { get; set; }

		/// <summary>
		/// 已撤数量
		/// </summary>
		public int WithdrawAmount { get; set; }

		/// <summary>
		/// 下单方向
		/// </summary>
		public int DirectNo { get; set; }

		/// <summary>
		/// 成交金额
		/// </summary>
		public double BusinessBalance { get; set; }

		/// <summary>
		/// 撤单标志
		/// </summary>
		public char WithdrawFlag { get; set; }

		/// <summary>
		/// 产品性质
		/// </summary>
		public char AssetProp { get; set; }

		/// <summary>
		/// 资产组性质
		/// </summary>
		public char CashgroupProp { get; set; }

		/// <summary>
		/// 方案编号
		/// </summary>
		public string SchemeNo { get; set; }

		/// <summary>
		/// 方案明细编号
		/// </summary>
		public string SchemedetailNo { get; set; }

		/// <summary>
		/// 组合代码
		/// </summary>
		public string CombiNo { get; set; }

		#endregion

		/// <summary>
		/// Fills this record from one row of the equity order detail reply; RequestID is not read
		/// here.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
		    // Read the error fields first so ErrorNo can be checked before the order fields are
		    // used.
		    ErrorNo = unPacker.GetInt("error_no", 0);
		    ErrorInfo = unPacker.GetStr("error_info", "");
		    
		    // Dates and times are kept as raw integers from the reply, with 0 as the fallback.
		    InitDate = unPacker.GetInt("init_date", 0);
		    BranchNo = unPacker.GetInt("branch_no", 0);
		    // Operator and account identifiers stay as strings; missing ones give an empty string.
		    OperatorNo = unPacker.GetStr("operator_no", "");
		    PtinvestAccount = unPacker.GetStr("ptinvest_account", "");
		    TradeUnit = unPacker.GetStr("trade_unit", "");
		    BatchNo = unPacker.GetInt("batch_no", 0);
		    // Order and batch numbers fall back to 0, so 0 means the column was absent.
		    EntrustNo = unPacker.GetInt("entrust_no", 0);
		    ExchangeType = unPacker.GetStr("exchange_type", "");
		    StockCode = unPacker.GetStr("stock_code", "");
		    // The side falls back to a space when missing.
		    EntrustBs = unPacker.GetChar("entrust_bs", ' ');
		    EntrustPrice = unPacker.GetDouble("entrust_price", 0);
		    EntrustAmount = unPacker.GetInt("entrust_amount", 0);
		    // Filled and withdrawn quantities are read separately; nothing here checks them
		    // against the ordered quantity.
		    BusinessAmount = unPacker.GetInt("business_amount", 0);
		    BusinessPrice = unPacker.GetDouble("business_price", 0);
		    // The original order number links this row to the order it replaces or cancels; 0
		    // means none was returned.
		    OrigEntrustNo = unPacker.GetInt("orig_entrust_no", 0);
		    ReportTime = unPacker.GetInt("report_time", 0);
		    EntrustType = unPacker.GetChar("entrust_type", ' ');
		    EntrustStatus = unPacker.GetChar("entrust_status", ' ');
		    EntrustTime = unPacker.GetInt("entrust_time", 0);
		    EntrustDate = unPacker.GetInt("entrust_date", 0);
		    // The "pt_" property column and the plain property column are separate fields and are
		    // kept apart.
		    PtEntrustProp = unPacker.GetStr("pt_entrust_prop", "");
		    EntrustProp = unPacker.GetStr("entrust_prop", "");
		    StockName = unPacker.GetStr("stock_name", "");
		    // The cancel text is a string, while the withdraw flag read later is a single
		    // character.
		    CancelInfo = unPacker.GetStr("cancel_info", "");
		    // Reference and session number come from the "pt_" prefixed columns.
		    EntrustReference = unPacker.GetStr("pt_entrust_reference", "");
		    SessionNo = unPacker.GetInt("pt_session_no", 0);
		    EntrustSerialNo = unPacker.GetInt("entrust_serial_no", 0);
		    // The position string is kept verbatim so it can be passed back unchanged in a later
		    // query.
		    PositionStr = unPacker.GetStr("position_str", "");
		    WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
		    DirectNo = unPacker.GetInt("direct_no", 0);
		    BusinessBalance = unPacker.GetDouble("business_balance", 0);
		    WithdrawFlag = unPacker.GetChar("withdraw_flag", ' ');
		    // Product and cash group kinds are single-character flags that fall back to a space.
		    AssetProp = unPacker.GetChar("asset_prop", ' ');
		    CashgroupProp = unPacker.GetChar("cashgroup_prop", ' ');
		    SchemeNo = unPacker.GetStr("scheme_no", "");
		    SchemedetailNo = unPacker.GetStr("schemedetail_no", "");
		    // The combination code comes from the "ptcombi_no" column, not "combi_no".
		    CombiNo = unPacker.GetStr("ptcombi_no", "");
		}
	}
}
