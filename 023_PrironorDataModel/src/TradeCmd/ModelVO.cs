/*
 * Plain data carriers for trade commands: one leg's settings, the parameters of a command, the
 * command with its run state and fills, one broker order, and a change to one child order. All
 * members are public fields with no logic, so nothing validates, defaults or keeps related fields
 * in step; the code that fills an object is responsible for its consistency. TradeCmd extends
 * TradeCmdParam, so every command carries its full request parameters beside its status and fill
 * totals.
 */
using System.Xml.Serialization;
using Prironor.DataModel.Common;

namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// Settings for a single leg: the operator, broker and account used for it, the contract, an
    /// amount ratio stored as a double, and the direction, open/close, hedge and order-type flags,
    /// each held as a single character.
    /// </summary>
    public class LegParam
    {
        public string Operator;
        public string BrokerId;
        public char AccessPlatType;
        public string FundAccount;
        public string PassWord;
        public string ExchangeID;
        public string Code;  
        public double AmountRatio;
        public char Direction;
        public char Kp;				                       //1 开仓 2 平仓
        public char HedgeType;
        public char WeaveType;
        /// <summary>
        /// SpeicalLen is kept beside SpeicalParam rather than read from the array. Whoever fills or
        /// replaces the array must set the length to match, because nothing in this class checks
        /// the two against each other.
        /// </summary>
        public int SpeicalLen;
        public byte[] SpeicalParam;
    }

    /// <summary>
    /// 交易指令参数
    /// </summary>
    public class TradeCmdParam
    {   
        /// <summary>
        /// Identity fields come first: the user, the trading interface and its broker, the
        /// operator, and the channel account the order goes through. The order itself is described
        /// from ExchangeType onward.
        /// </summary>
        public string UserID;                       //用户ID
        public string MTSystemID;                   //交易接口标识
        public string MTBrokerID;                   //交易接口下用户账户所属的经纪公司ID
        public string OperatorID;                   //操作人ID（非交易员）
        public string Password;                     //操作人密码(加密)
        public string AccountID;                    //交易通道账户ID,期货账户或股票账户
        public string ProdAccount;                  //通道账户类型
        public string CombiNo;                      //策略编号
        public string TraderId;                     //交易员ID                  
        public string ExchangeType;                 //交易市场                 
        public string EntrustCode;                  //委托合约号                       	    
        public string ProductID;                    //品种代码
        public char EntrustBs;			            //买卖方向   
        public char EntrustKp;				        //开平标志     
        public char HedgeType;			            //投机套保
        public char WeaveType;                      //0表示未知，1表示市价，2表示限价，3表示止损市价，4表示止损限价
        public double EntrustAmount;                //委托量      
        public double EntrustPrice;                 //委托价格     
        public string Remark;
        public string ExecuteID;                    //盯市、执行策略的用户账户UserId
        public int ExtraParamLen;                   //扩展参数长度，表示ExtraParam字节数组的长度
        public byte[] ExtraParam;                   //扩展参数，主要针对组合交易指令的委托参数，需按照特定的格式进行分段处理
        public string TriggerID;                    //触发人，指CupAdapterTrader,TradePlatformTrader等指令发起方
		/// <summary>
		/// Each of the three byte arrays in this class travels with its own length field. The class
		/// never compares a length with its array, so a sender must update both together.
		/// </summary>
		public int TriggerExtraParamLen;            //触发人传递参数长度
        public byte[] TriggerExtraParam;            //触发人传递参数
        public string StrategyKey;                  //策略主键
        public string StrategyInfo;                 //策略描述信息   
        public int MessageExtraParamLen;            //消息传输扩展参数长度
        public byte[] MessageExtraParam;            //消息传输扩展参数
    }

    /// <summary>
    /// 交易指令对象
    /// </summary>
    public class TradeCmd : TradeCmdParam
    {
        /// <summary>
        /// Adds the reply header (RequestID, ErrorNo, ErrorInfo), the command number, the run and
        /// strategy states, and the fill and cancel totals on top of the inherited order
        /// parameters.
        /// </summary>
        public int RequestID;                           //请求编号
        public int ErrorNo;                             //错误码
        public string ErrorInfo;                        //错误信息
        public string CmdId;                            //指令号
        public char RunStatus;                          //客户发送的指令启动状态,1-启动，2-暂停，3-撤销，0-未知
        public bool IsServer;                           //判断是否是服务端策略
        public char StrategyStatus;                     //策略执行状态 0－正常 1－业务逻辑有风险正在暂停、暂停完成之前不启动暂停处理 2－业务逻辑暂停 3－业务逻辑暂停中 4－业务逻辑正在被启动 5－业务逻辑启动完成 6－业务逻辑启动中 255-错误或异常
        public string Message;                          //指令说明（可接收策略发送的消息）
        public int InitDate;                            //初始日期
        public int Sequence;                            //指令流水号（连续，没有重复）
        public int OrderDate;                           //报单日期
        public int OrderTime;                           //报单时间(报单时间取下面4个时间中的任意一个或全部)
        /// <summary>
        /// TradeAmount and CancelAmount are ints while the inherited EntrustAmount is a double, so
        /// comparing fills against the ordered amount mixes the two numeric types.
        /// </summary>
        public int TradeAmount;                         //指令成交量（单位：张/股）
        public double TradePrice;                       //指令成交价
        public int CancelAmount;                        //撤单量
        public int UpdateTime;                          //更新时间
        public string PositionStr;                      //定位串
        public string ContingentInfo;                   //条件单详情 EntrustCode EntrustBs EntrustKp HedgeType EntrustAmount ContingentType ContingentPrice StopLossPrice StopProfitPrice
        public bool Deleted;                            //策略是否被删除
    }

    /// <summary>
    /// 交易指令报单对象
    /// </summary>
    public class TradeCmdOrder
    {
        /// <summary>
        /// One broker order as reported back, with the reply header first. Order and fill volumes
        /// are ints and prices are doubles.
        /// </summary>
        public int RequestID;                           //请求编号
        public int ErrorNo;                             //错误码
        public string ErrorInfo;                        //错误信息   

        public string ExchangeID;			            //交易市场
        public string InstrumentID;   		            //合约号
        public string OrderSysID;			            //持仓方向	           	   
        public string BrokerOrderID;			        //报盘通道编码	           	   
        public int SessionID;			                //流水号	           	   
        public string OrderRef;			                //委托编号	           	   
        public char Direction;			                //买卖方向	           	   
        public char OffsetFlag;			                //开平标志	           	   
        public char HedgeType;			                //投机套期	           	   
        public double OrderPrice;			            //委托价格	           	   
        public int OrderVolume;			                //委托量	           	   
        public char OrderStatus;			            //全部的交易状态	           	   
        public int TradeVolume;			                //成交量	           	   
        public int CancelVolume;			            //撤单量	           	   
        public double TradePrice;			            //成交价格	           	   
        public int TradingDay;			                //交易日期	           	   
        public int InsertDate;			                //委托日期	           	   
        public int InsertTime;			                //委托时间	           	   
        public int ReportTime;			                //报盘时间	           	   
        public int OrderCommand;			            //定单类型	       具体值查看Mt.DataModel.Rsponse.OrderCommand
        public int MinVolume;                           //最小成交量	           	   
        public double SpringPrice;			            //触发价格	           	   
        public char SwapOrderFlag;			            //交易优先	           	   
        public char ForceCloseReason;                   //强平原因	           	   
        public string ErrorMsg;			                //错误信息	           	   
        public string UnderlyingInstrID;                //期权标的物
        public char OrderSource;                        //EXCHANGE=1,           LOCAL=2, RESP=3   <--就是报单来源，有可能是交易所、本地模型、交易所返回
        public string CmdID;                            // 策略号 CmdID+ChildCmdID
        public string ChildCmdID;                       // 策略子号 
        public string AccountID;                        //交易通道账户ID,期货账户或股票账户
        public string TriggerID;                        //触发人，指CupAdapterTrader,TradePlatformTrader等指令发起方
        public string ExecuteID;                        //执行人
    }

    /// <summary>
    /// 修改组合交易指令的子报单(只能是状态为处理中的单子)
    /// </summary>

    public class ModifyCmdLegOrder
    {
        /// <summary>
        /// CmdId, ChildCmdId, SessionNo and EntrustRef together name the child order to change, and
        /// Price and Amount carry its new values.
        /// </summary>
        public string CmdId;                            //指令号,由服务器生成,保证不重复
        public string ChildCmdId;                       //组合单子指令号
        public int SessionNo;                           //子报单的会话编号
        public string EntrustRef;                       //子报单的委托编号
        public double Price;                            //改单的价格
        public double Amount;                           //改单数量
    }
}
