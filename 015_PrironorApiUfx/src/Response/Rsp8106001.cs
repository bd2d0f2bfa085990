using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response {
	/// <summary>
	///交易委托查询
	///</summary>
	public class Rsp8106001 : IApiRsp {

        /// <summary>
        ///请求ID
        ///</summary>
        public int RequestID { get; set; }
        /// <summary>
        ///错误号
        ///</summary>
        public int ErrorNo { get; set; }
        /// <summary>
        ///错误信息
        ///</summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        ///批次号
        ///</summary>
        public int BatchNo { get; set; }
        /// <summary>
        ///站点编码
        ///</summary>
        public int BranchNo { get; set; }
        /// <summary>
        ///合同号
        ///</summary>
        public int EntrustNo { get; set; }
        /// <summary>
        ///定单编号
        ///</summary>
        public int DirectNo { get; set; }
        /// <summary>
        ///交易单元
        ///</summary>
        public string TradeUnit { get; set; }
        /// <summary>
        ///交易员代码
        ///</summary>
        public string TraderId { get; set; }
        /// <summary>
        ///产品账户
        ///</summary>
        public string ProdAccount { get; set; }
        /// <summary>
        ///经纪代码
        ///</summary>
        public string BrokerId { get; set; }
        /// <summary>
        ///接入平台类型
        ///</summary>
        public char AccessPlatType { get; set; }
        /// <summary>
        ///资金账户
        ///</summary>
        public string FundAccount { get; set; }
        /// <summary>
        ///交易所代码
        ///</summary>
        public string ExchangeType { get; set; }
        /// <summary>
        ///期货合约代码
        ///</summary>
        public string FutuCode { get; set; }
        /// <summary>
        ///货币代码
        ///</summary>
        public string MoneyType { get; set; }
        /// <summary>
        ///期货方向
        ///</summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        ///委托价格
        ///</summary>
        public double FutuEntrustPrice { get; set; }
        /// <summary>
        ///多空方向
        ///</summary>
        public char EntrustBs { get; set; }
        /// <summary>
        ///套保标志
        ///</summary>
        public char HedgeType { get; set; }
        /// <summary>
        ///委托状态
        ///</summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        ///委托时间
        ///</summary>
        public int EntrustTime { get; set; }
        /// <summary>
        ///申报时间
        ///</summary>
        public int ReportTime { get; set; }
        /// <summary>
        ///成交数量
        ///</summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        ///委托数量
        ///</summary>
        public int EntrustAmount { get; set; }
        /// <summary>
        ///撤单数量
        ///</summary>
        public int WithdrawAmount { get; set; }
        /// <summary>
        ///当次委托冻结保证金
        ///</summary>
        public double CurrEntrustMargin { get; set; }
        /// <summary>
        ///委托类型
        ///</summary>
        public char EntrustType { get; set; }
        /// <summary>
        ///当次委托冻结手续费
        ///</summary>
        public double CurrEntrustFare { get; set; }
        /// <summary>
        ///被动平仓原因标志
        ///</summary>
        public char ForcedropReason { get; set; }
        /// <summary>
        ///柜台错误消息
        ///</summary>
        public string PtErrorMsg { get; set; }
        /// <summary>
        ///成交金额
        ///</summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        ///柜台委托属性
        ///</summary>
        public string PtEntrustProp { get; set; }
        /// <summary>
        ///有效期类型
        ///</summary>
        public char TimeCondition { get; set; }
        /// <summary>
        ///有效期
        ///</summary>
        public int ValidDate { get; set; }
        /// <summary>
        ///成交量类型
        ///</summary>
        public char VolumeCondition { get; set; }
        /// <summary>
        ///最小成交量
        ///</summary>
        public int FexMinVolume { get; set; }
        /// <summary>
        ///套利合约代码
        ///</summary>
        public string ArbitCode { get; set; }
        /// <summary>
        ///第二腿合约代码
        ///</summary>
        public string SecondCode { get; set; }
        /// <summary>
        ///组合类型
        ///</summary>
        public char WeaveType { get; set; }
        /// <summary>
        ///初始价差
        ///</summary>
        public double SpringPrice { get; set; }
        /// <summary>
        ///合约腿数
        ///</summary>
        public int ArbitlegCount { get; set; }
        /// <summary>
        ///柜台委托索引
        ///</summary>
        public string PtEntrustReference { get; set; }
        /// <summary>
        ///柜台连接号
        ///</summary>
        public int PtSessionNo { get; set; }
        /// <summary>
        ///各交易所委托序号
        ///</summary>
        public int EntrustSerialNo { get; set; }
        /// <summary>
        ///组合合约代码
        ///</summary>
        public string PtcombiNo { get; set; }
        /// <summary>
        ///委托日期
        ///</summary>
        public int InitDate { get; set; }
        /// <summary>
        /// PositionStr is kept as the opaque string the counter returns. Pass it back unchanged and
        /// never parse it.
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        ///原委托日期
        ///</summary>
        public int CurrDate { get; set; }
        /// <summary>
        ///撤单操作员
        ///</summary>
        public string WithdrawOperator { get; set; }
        /// <summary>
        ///撤单时间
        ///</summary>
        public int WithdrawTime { get; set; }
        /// <summary>
        ///代办方式
        ///</summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// Reads one order record per call, with the header fields left to the caller. Every read
        /// is done by field name, so the order of the calls below does not affect the result.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null) {
			BatchNo = unPacker.GetInt("batch_no", 0);
			BranchNo = unPacker.GetInt("branch_no", 0);
			EntrustNo = unPacker.GetInt("entrust_no", 0);
			DirectNo = unPacker.GetInt("direct_no", 0);
			TradeUnit = unPacker.GetStr("trade_unit", "");
			TraderId = unPacker.GetStr("trader_id", "");
			ProdAccount = unPacker.GetStr("prod_account", "");
			BrokerId = unPacker.GetStr("broker_id", "");
			AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
			FundAccount = unPacker.GetStr("fund_account", "");
			ExchangeType = unPacker.GetStr("exchange_type", "");
			FutuCode = unPacker.GetStr("futu_code", "");
			MoneyType = unPacker.GetStr("money_type", "");
			// FuturesDirection and EntrustBs are separate one-char codes. Each defaults to a
			// space, so a missing direction will not match any real code.
			FuturesDirection = unPacker.GetChar("futures_direction", ' ');
			// A missing price reads as 0.0. For an order, that is indistinguishable from a price
			// really sent as 0.
			FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);
			EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			HedgeType = unPacker.GetChar("hedge_type", ' ');
			EntrustStatus = unPacker.GetChar("entrust_status", ' ');
			EntrustTime = unPacker.GetInt("entrust_time", 0);
			ReportTime = unPacker.GetInt("report_time", 0);
			// BusinessAmount, EntrustAmount and WithdrawAmount are read on their own. Nothing here
			// checks that the filled and withdrawn amounts add up to no more than the ordered
			// amount.
			BusinessAmount = unPacker.GetInt("business_amount", 0);
			EntrustAmount = unPacker.GetInt("entrust_amount", 0);
			WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
			// The margin and fee frozen for this order are per-order values. They are not account
			// totals.
			CurrEntrustMargin = unPacker.GetDouble("curr_entrust_margin", 0);
			EntrustType = unPacker.GetChar("entrust_type", ' ');
			CurrEntrustFare = unPacker.GetDouble("curr_entrust_fare", 0);
			ForcedropReason = unPacker.GetChar("forcedrop_reason", ' ');
			// PtErrorMsg is the counter's text for this order. It is separate from ErrorInfo,
			// which this method never fills.
			PtErrorMsg = unPacker.GetStr("pt_error_msg", "");
			BusinessBalance = unPacker.GetDouble("business_balance", 0);
			PtEntrustProp = unPacker.GetStr("pt_entrust_prop", "");
			TimeCondition = unPacker.GetChar("time_condition", ' ');
			// ValidDate is an int date. 0 means absent, and it only matters for the TimeCondition
			// codes that use a date.
			ValidDate = unPacker.GetInt("valid_date", 0);
			VolumeCondition = unPacker.GetChar("volume_condition", ' ');
			FexMinVolume = unPacker.GetInt("fex_min_volume", 0);
			// ArbitCode, SecondCode, WeaveType, SpringPrice and ArbitlegCount only carry values
			// for combined orders. For a plain order they stay at their defaults.
			ArbitCode = unPacker.GetStr("arbit_code", "");
			SecondCode = unPacker.GetStr("second_code", "");
			WeaveType = unPacker.GetChar("weave_type", ' ');
			SpringPrice = unPacker.GetDouble("spring_price", 0);
			ArbitlegCount = unPacker.GetInt("arbitleg_count", 0);
			PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
			PtSessionNo = unPacker.GetInt("pt_session_no", 0);
			EntrustSerialNo = unPacker.GetInt("entrust_serial_no", 0);
			PtcombiNo = unPacker.GetStr("ptcombi_no", "");
			// InitDate and CurrDate are both int dates and are read from different fields. The doc
			// text on CurrDate calls it the original order date, so do not swap the two.
			InitDate = unPacker.GetInt("init_date", 0);
			PositionStr = unPacker.GetStr("position_str", "");
			CurrDate = unPacker.GetInt("curr_date", 0);
			// OpEntrustWay is read before the withdraw fields, though it is declared after them.
			// This is harmless because each value is looked up by name.
			OpEntrustWay = unPacker.GetChar("op_entrust_way", ' ');
			WithdrawOperator = unPacker.GetStr("withdraw_operator", "");
			// WithdrawTime stays 0 when the order was never cancelled.
			WithdrawTime = unPacker.GetInt("withdraw_time", 0);

		}
	}
}
