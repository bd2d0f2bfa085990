namespace OBVITIX
{
	// spi 回调接口类
	public interface CSHSMdSpi
	{
		/// <summary>
		/// Raised when the quote front connection is established; subscription requests sent before
		/// this event have no live link to travel on.
		/// </summary>
		void OnFrontConnected();
		/// <summary>
		/// nResult carries the disconnect reason code as an int; the contract defines no meaning
		/// for particular values, so handlers should log it rather than branch on guessed codes.
		/// </summary>
		void OnFrontDisconnected(int nResult);
		/// <summary>
		/// Answer to a subscription request, matched to the caller by nRequestID. bIsLast is
		/// marshalled as a one-byte boolean, so a multi-part answer is complete only when it
		/// arrives true.
		/// </summary>
		void OnRspDepthMarketDataSubscribe(CSHSRspInfoField mRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast);
		/// <summary>
		/// Answer to a cancellation, with the same nRequestID and bIsLast rules as the subscribe
		/// answer; it carries no market data of its own.
		/// </summary>
		void OnRspDepthMarketDataCancel(CSHSRspInfoField mRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast);
		/// <summary>
		/// Pushed for every snapshot of a subscribed contract, outside any request, so it carries
		/// no request id and must be tied back by exchange and contract code.
		/// </summary>
		void OnRtnDepthMarketData(CSHSDepthMarketDataField mDepthMarketData);
	}

	#region 保证金相关结构体
	/// <summary>
	/// Margin rates for one contract and hedge type, given both as a ratio of value and as a fixed
	/// amount per lot. For example, a ratio of 0.1 on a lot worth 50000 gives 5000, to which any
	/// per-lot amount is added. Long and short sides are kept apart because they may differ.
	/// </summary>
	public class CSHSRspQryMarginField
	{
		/// <summary>
		/// 资金账号
		/// </summary>
		public string AccountID { get; set; }
		/// <summary>
		/// 交易所代码
		/// </summary>
		public string ExchangeID { get; set; }
		/// <summary>
		/// 合约代码
		/// </summary>
		public string InstrumentID { get; set; }
		/// <summary>
		/// 标的合约代码
		/// </summary>
		public string UnderlyingInstrID { get; set; }
		/// <summary>
		/// 投机套保标志
		/// </summary>
		public char HedgeType { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] set; }
		/// <summary>
		/// 多头保证金系数
		/// </summary>
		public double LongMarginRatio { get; set; }
		/// <summary>
		/// 多头保证金每手
		/// </summary>
		public double LongMargin { get; set; }
		/// <summary>
		/// 空头保证金系数
		/// </summary>
		public double ShortMarginRatio { get; set; }
		/// <summary>
		/// 空头保证金每手
		/// </summary>
		public double ShortMargin { get; set; }
	}
	#endregion
	#region 手续费相关结构体
	/// <summary>
	/// Fee query filter. The product type and the underlying code allow one request to cover a
	/// whole family of option contracts instead of naming each one. Every single-character flag in
	/// these records is marshalled as an unsigned 16-bit value, so it keeps the full width of a
	/// .NET char.
	/// </summary>
	public class CSHSReqQryCommissionField
	{
		/// <summary>
		/// 交易所代码
		/// </summary>
		public string ExchangeID { get; set; }
		/// <summary>
		/// 产品类型
		/// </summary>
		public char ProductType { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] set; }
		/// <summary>
		/// 合约代码
		/// </summary>
		public string InstrumentID { get; set; }
		/// <summary>
		/// 标的合约代码
		/// </summary>
		public string UnderlyingInstrID { get; set; }
	}

	/// <summary>
	/// 查询合约手续费响应
	/// </summary>
	public class CSHSRspQryCommissionField
	{
		/// <summary>
		/// 资金账号
		/// </summary>
		public string AccountID { get; set; }
		/// <summary>
		/// 交易所代码
		/// </summary>
		public string ExchangeID { get; set; }
		/// <summary>
		/// 产品类型
		/// </summary>
		public char ProductType { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] set; }
		/// <summary>
		/// 合约代码
		/// </summary>
		public string InstrumentID { get; set; }
		/// <summary>
		/// 标的合约代码
		/// </summary>
		public string UnderlyingInstrID { get; set; }
		/// <summary>
		/// 开多手续费按比例
		/// </summary>
		public double LongOpenCommissionRatio { get; set; }
		/// <summary>
		/// 开多手续费按手数
		/// </summary>
		public double LongOpenCommission { get; set; }
		/// <summary>
		/// 平多手续费按比例
		/// </summary>
		public double LongCloseCommissionRatio { get; set; }
		/// <summary>
		/// 平多手续费按手数
		/// </summary>
		public double LongCloseCommission { get; set; }
		/// <summary>
		/// 平今多手续费按比例
		/// </summary>
		public double LongCloseTodayCommissionRatio { get; set; }
		/// <summary>
		/// 平今多手续费按手数
		/// </summary>
		public double LongCloseTodayCommission { get; set; }
		/// <summary>
		/// 开空手续费按比例
		/// </summary>
		public double ShortOpenCommissionRatio { get; set; }
		/// <summary>
		/// 开空手续费按手数
		/// </summary>
		public double ShortOpenCommission { get; set; }
		/// <summary>
		/// 平空手续费按比例
		/// </summary>
		public double ShortCloseCommissionRatio { get; set; }
		/// <summary>
		/// 平空手续费按手数
		/// </summary>
		public double ShortCloseCommission { get; set; }
		/// <summary>
		/// 平今空手续费按比例
		/// </summary>
		public double ShortCloseTodayCommissionRatio { get; set; }
		/// <summary>
		/// 平今空手续费按手数
		/// </summary>
		public double ShortCloseTodayCommission { get; set; }
		/// <summary>
		/// 行权手续费按比例
		/// </summary>
		public double ExerciseCommissionRatio { get; set; }
		/// <summary>
		/// 行权手续费按手数
		/// </summary>
		public double ExerciseCommission { get; set; }
		/// <summary>
		/// 成交额比例（仅用于股票期权）
		/// </summary>
		public double TradeValueRatio { get; set; }
		/// <summary>
		/// 股票市值（仅用于股票期权）
		/// </summary>
		public double StockValue { get; set; }
	}
	#endregion

	#region 查询持仓明细相关结构体
	/// <summary>
	/// Position detail filter by exchange and contract. Each answer row describes a single opening
	/// trade, identified by TradeID and OpenDate, rather than a total across trades; for a
	/// contract's full position, add the rows together.
	/// </summary>
	public class CSHSReqQryPositionDetailField
	{
		/// <summary>
		/// 交易所代码
		/// </summary>
		public string ExchangeID { get; set; }
		/// <summary>
		/// 合约代码
		/// </summary>
		public string InstrumentID { get; set; }
	}

	/// <summary>
	/// 查询持仓明细响应
	/// </summary>
	public class CSHSRspQryPositionDetailField
	{
		/// <summary>
		/// 资金账号
		/// </summary>
		public string AccountID { get; set; }
		/// <summary>
		/// 成交编号
		/// </summary>
		public string TradeID { get; set; }
		/// <summary>
		/// 开仓日期
		/// </summary>
		public int OpenDate { get; set; }
		/// <summary>
		/// 交易所代码
		/// </summary>
		public string ExchangeID { get; set; }
		/// <summary>
		/// 合约代码
		/// </summary>
		public string InstrumentID { get; set; }
		/// <summary>
		/// 买卖方向
		/// </summary>
		public char Direction { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] set; }
		/// <summary>
		/// 投机套保标志
		/// </summary>
		public char HedgeType { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] set; }
		/// <summary>
		/// 成交数量
		/// </summary>
		public double TradeVolume { get; set; }
		/// <summary>
		/// 持仓均价
		/// </summary>
		public double PositionPrice { get; set; }
		/// <summary>
		/// 今平仓数量
		/// </summary>
		public double TodayCloseVolume { get; set; }
		/// <summary>
		/// 套利持仓序号
		/// </summary>
		public string ArbitragePositionID { get; set; }
		/// <summary>
		/// 套利腿标志
		/// </summary>
		public double LegID { get; set; }
		/// <summary>
		/// 成交类型
		/// </summary>
		public char TradeType { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] set; }
		/// <summary>
		/// 持仓保证金（已考虑成本价和结算价）
		/// </summary>
		public double PositionMargin { get; set; }
		/// <summary>
		/// 组合成交合约代码
		/// </summary>
		public string CombInstrumentID { get; set; }
	}
	#endregion

	#region 查询系统参数相关结构体
	/// <summary>
	/// Carries no fields. The query returns every system parameter, and each one comes back as a
	/// separate answer row.
	/// </summary>
	public class CSHSReqQrySysConfigField
	{
	}

	/// <summary>
	/// 查询系统参数属性响应
	/// </summary>
	public class CSHSRspQrySysConfigField
	{
		/// <summary>
		/// 参数序号
		/// </summary>
		public double ConfigNo { get; set; }
		/// <summary>
		/// 参数值
		/// </summary>
		public string ConfigValue { get; set; }
	}
	#endregion

	#region 行情订阅相关结构体
	/// <summary>
	/// Names one contract to subscribe to. Snapshots then arrive through OnRtnDepthMarketData until
	/// the subscription is cancelled.
	/// </summary>
	public class CSHSReqDepthMarketDataField
	{
		/// <summary>
		/// 交易所代码
		/// </summary>
		public string ExchangeID { get; set; }
		/// <summary>
		/// 合约代码
		/// </summary>
		public string InstrumentID { get; set; }
	}
	#endregion

	#region 行情查询相关结构体
	/// <summary>
	/// Names one contract for a one-off snapshot query, with the same keys as a subscription but no
	/// continued stream afterwards.
	/// </summary>
	public class CSHSReqQryDepthMarketDataField
	{
		/// <summary>
		/// 交易所代码
		/// </summary>
		public string ExchangeID { get; set; }
		/// <summary>
		/// 合约代码
		/// </summary>
		public string InstrumentID { get; set; }
	}
	#endregion
	#region 客户通知相关结构体
	/// <summary>
	/// Carries no fields. The query covers every notice for the logged-in account.
	/// </summary>
	public class CSHSReqQryClientNoticeField
	{
	}
	#endregion
	#region 行情回报相关结构体
	/// <summary>
	/// One quote snapshot. Dates and times are plain integers, not DateTime values. Volumes are
	/// doubles like the prices, so integer arithmetic on them needs an explicit conversion. The
	/// book holds five levels each side, and level 1 is the best price.
	/// </summary>
	public class CSHSDepthMarketDataField
	{
		/// <summary>
		/// 交易日
		/// </summary>
		public int TradingDay { get; set; }
		/// <summary>
		/// 合约代码
		/// </summary>
		public string InstrumentID { get; set; }
		/// <summary>
		/// 交易所代码
		/// </summary>
		public string ExchangeID { get; set; }
		/// <summary>
		/// 最新价
		/// </summary>
		public double LastPrice { get; set; }
		/// <summary>
		/// 上次结算价
		/// </summary>
		public double PreSettlementPrice { get; set; }
		/// <summary>
		/// 昨收盘
		/// </summary>
		public double PreClosePrice { get; set; }
		/// <summary>
		/// 开盘价
		/// </summary>
		public double OpenPrice { get; set; }
		/// <summary>
		/// 最高价
		/// </summary>
		public double HighestPrice { get; set; }
		/// <summary>
		/// 最低价
		/// </summary>
		public double LowestPrice { get; set; }
		/// <summary>
		/// 数量
		/// </summary>
		public double TradeVolume { get; set; }
		/// <summary>
		/// 成交金额
		/// </summary>
		public double TradeBalance { get; set; }
		/// <summary>
		/// 持仓量
		/// </summary>
		public double OpenInterest { get; set; }
		/// <summary>
		/// 收盘价
		/// </summary>
		public double ClosePrice { get; set; }
		/// <summary>
		/// 本次结算价格
		/// </summary>
		public double SettlementPrice { get; set; }
		/// <summary>
		/// 涨停板价
		/// </summary>
		public double UpperLimitPrice { get; set; }
		/// <summary>
		/// 跌停板价
		/// </summary>
		public double LowerLimitPrice { get; set; }
		/// <summary>
		/// 昨虚实度
		/// </summary>
		public double PreDelta { get; set; }
		/// <summary>
		/// 今虚实度
		/// </summary>
		public double CurrDelta { get; set; }
		/// <summary>
		/// 最后修改时间
		/// </summary>
		public int UpdateTime { get; set; }
		/// <summary>
		/// 申买价一
		/// </summary>
		public double BidPrice1 { get; set; }
		/// <summary>
		/// 申买量一
		/// </summary>
		public double BidVolume1 { get; set; }
		/// <summary>
		/// 申卖价一
		/// </summary>
		public double AskPrice1 { get; set; }
		/// <summary>
		/// 申卖量一
		/// </summary>
		public double AskVolume1 { get; set; }
		/// <summary>
		/// 申买价二
		/// </summary>
		public double BidPrice2 { get; set; }
		/// <summary>
		/// 申买量二
		/// </summary>
		public double BidVolume2 { get; set; }
		/// <summary>
		/// 申卖价二
		/// </summary>
		public double AskPrice2 { get; set; }
		/// <summary>
		/// 申卖量二
		/// </summary>
		public double AskVolume2 { get; set; }
		/// <summary>
		/// 申买价三
		/// </summary>
		public double BidPrice3 { get; set; }
		/// <summary>
		/// 申买量三
		/// </summary>
		public double BidVolume3 { get; set; }
		/// <summary>
		/// 申卖价三
		/// </summary>
		public double AskPrice3 { get; set; }
		/// <summary>
		/// 申卖量三
		/// </summary>
		public double AskVolume3 { get; set; }
		/// <summary>
		/// 申买价四
		/// </summary>
		public double BidPrice4 { get; set; }
		/// <summary>
		/// 申买量四
		/// </summary>
		public double BidVolume4 { get; set; }
		/// <summary>
		/// 申卖价四
		/// </summary>
		public double AskPrice4 { get; set; }
		/// <summary>
		/// 申卖量四
		/// </summary>
		public double AskVolume4 { get; set; }
		/// <summary>
		/// 申买价五
		/// </summary>
		public double BidPrice5 { get; set; }
		/// <summary>
		/// 申买量五
		/// </summary>
		public double BidVolume5 { get; set; }
		/// <summary>
		/// 申卖价五
		/// </summary>
		public double AskPrice5 { get; set; }
		/// <summary>
		/// 申卖量五
		/// </summary>
		public double AskVolume5 { get; set; }
		/// <summary>
		/// 当日均价
		/// </summary>
		public double AveragePrice { get; set; }
		/// <summary>
		/// 昨日持仓量
		/// </summary>
		public double PreOpenInterest { get; set; }
		/// <summary>
		/// 合约交易状态
		/// </summary>
		public char InstrumentTradeStatus { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] set; }
		/// <summary>
		/// 开仓限制
		/// </summary>
		public string OpenRestriction { get; set; }
	}
	#endregion

	#region 客户通知相关结构体
	/// <summary>
	/// A notice for the account. MsgType is signed and one byte wide, unlike the char flags in the
	/// other records, so the two kinds cannot share handling code.
	/// </summary>
	public class CSHSClientNoticeField
	{
		/// <summary>
		/// 客户编号
		/// </summary>
		public string AccountID { get; set; }
		/// <summary>
		/// 通知正文
		/// </summary>
		public string MsgContent { get; set; }
		/// <summary>
		/// 通知标题
		/// </summary>
		public string MsgTitle { get; set; }
		/// <summary>
		/// 消息类型
		/// </summary>
		public sbyte MsgType { get; set; }
		/// <summary>
		/// 消息日期
		/// </summary>
		public int MsgDate { get; set; }
		/// <summary>
		/// 消息时间
		/// </summary>
		public int MsgTime { get; set; }
	}
	#endregion

	#region 报单操作相关结构体
	/// <summary>
	/// A cancel or amend request and its result. An order can be named by OrderSysID, by
	/// BrokerOrderID, or by SessionID together with OrderRef. Both OrderActionStatus and
	/// OrderStatus are filled in, because the action can fail while the order itself stays live.
	/// </summary>
	public class CSHSOrderActionField
	{
		/// <summary>
		/// 资金账号
		/// </summary>
		public string AccountID { get; set; }
		/// <summary>
		/// 系统报单编号
		/// </summary>
		public string OrderSysID { get; set; }
		/// <summary>
		/// 柜台委托号
		/// </summary>
		public string BrokerOrderID { get; set; }
		/// <summary>
		/// 会话编号
		/// </summary>
		public int SessionID { get; set; }
		/// <summary>
		/// 报单引用
		/// </summary>
		public string OrderRef { get; set; }
		/// <summary>
		/// 报单操作引用
		/// </summary>
		public string OrderActionRef { get; set; }
		/// <summary>
		/// 交易所代码
		/// </summary>
		public string ExchangeID { get; set; }
		/// <summary>
		/// 合约代码
		/// </summary>
		public string InstrumentID { get; set; }
		/// <summary>
		/// 买卖方向
		/// </summary>
		public char Direction { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] set; }
		/// <summary>
		/// 开平标志
		/// </summary>
		public char OffsetFlag { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] set; }
		/// <summary>
		/// 投机套保标志
		/// </summary>
		public char HedgeType { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] set; }
		/// <summary>
		/// 报单价格
		/// </summary>
		public double OrderPrice { get; set; }
		/// <summary>
		/// 报单数量
		/// </summary>
		public double OrderVolume { get; set; }
		/// <summary>
		/// 报单操作状态
		/// </summary>
		public char OrderActionStatus { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] set; }
		/// <summary>
		/// 报单状态
		/// </summary>
		public char OrderStatus { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] set; }
		/// <summary>
		/// 交易日
		/// </summary>
		public int TradingDay { get; set; }
		/// <summary>
		/// 操作日期
		/// </summary>
		public int ActionDate { get; set; }
		/// <summary>
		/// 操作时间
		/// </summary>
		public int ActionTime { get; set; }
		/// <summary>
		/// 错误信息
		/// </summary>
		public string ErrorMsg { get; set; }
		/// <summary>
		/// 标的合约代码
		/// </summary>
		public string UnderlyingInstrID { get; set; }
		/// <summary>
		/// 报单来源
		/// </summary>
		public char OrderSource { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] set; }
	}
	#endregion
}
