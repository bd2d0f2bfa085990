/*
 * Defines plain data classes with only public fields for the command API: error replies, login
 * replies, command status changes, command and order queries, and order records. They hold no
 * logic, and status and flag codes are kept as single signed bytes.
 */
using System;

namespace HSCMDAPI_CLR
{
	public class CSHSRspInfoField
	{
		public Int32 ErrorID;
		public String ErrorMsg;
	};

	public class CSHSRspCmdLoginField
	{
		public String AccountID;
		public String UserName;
	};

	public class CSHSReqCmdStatusActionField
	{
		public String CmdID;
		public SByte CmdRunStatus;///命令待执行0，执行中1，已完成2
	};

	public class CSHSRspCmdStatusActionField
	{
		public String CmdID;
		public String AccountID;
		public SByte CmdRunStatus;///命令待执行0，执行中1，已完成2
		
	};


	/// <summary>
	/// Carries the same three keys as the order query class below.
	/// </summary>
	public class CSHSReqQryCmdField
	{
	   public String CmdID;
       public String TriggerID;
       public String ExecuteID;
	};

	public class CSHSReqQryCmdOrderField
	{
		public String CmdID;
        public String TriggerID;
        public String ExecuteID;
	};

	/// <summary>
	/// In this order record, the byte fields hold codes from the type tables named in their
	/// comments; prices are doubles and volumes are Int32.
	/// </summary>
	public class CSHSCmdOrderField
	{
	 public String ExchangeID;/// 交易所代码
       public String InstrumentID;/// 合约代码
       public String OrderSysID;/// 交易系统委托编号
       public String BrokerOrderID;/// 内部类比券商订单编号
	   public Int32 	 SessionID;/// 会话编号
	   public String OrderRef;/// 报单引用
       public SByte Direction;/// ＜买卖方向＞,供确认用,详见《买卖方向类型》
	   public SByte OffsetFlag;/// ＜开平组合标志＞,供确认用,详见《开平标志类型》
	   public SByte HedgeType;/// ＜投保类型＞,供确认用,详见《投保类型》
	   public double  OrderPrice;/// 委托价格
	   public Int32 	 OrderVolume;/// 委托数量
	   public SByte OrderStatus;/// ＜委托单状态＞,供确认用,详见《委托单状态类型》
	   public Int32 	 TradeVolume;/// 成交数量
	   public Int32 	 CancelVolume;/// ＜撤消数量＞ 与增加撤单操作分开
	   public double  TradePrice;/// 成交价格
       public Int32 TradingDay; /// 交易日
	   public Int32 	 InsertDate;/// ＜委托日期＞,记录发出委托的系统日期
	   public Int32 	 InsertTime;/// 委托时间
	   public Int32 	 ReportTime;/// ＜回报时间＞,记录交易确认的系统时间
	   public Int32 	 OrderCommand;/// ＜委托指令＞,供确认用,指令类型由接口自定义
	   public Int32 	 MinVolume;/// ＜最小成交量＞,在任一次成交时的数量要求,如不满足该数量,参见下列止损价与成交量的说明。
	   public double  SpringPrice;/// 停止跳价
	   public SByte SwapOrderFlag;
       public SByte ForceCloseReason;// 强平原因
       public string ErrorMsg; // 委托失败原因
       public string UnderlyingInstrID;
       public SByte OrderSource; //订单类来源
	  
		 /// <summary>
		 /// These trailing keys tie the order to a command, child command, account, trigger and
		 /// execution, with the same CmdID, TriggerID and ExecuteID fields as the query classes.
		 /// </summary>
		 public String CmdID;
		 public String ChildCmdID;
	
		 public String AccountID;
         public String TriggerID;
         public String ExecuteID;
	};
}
