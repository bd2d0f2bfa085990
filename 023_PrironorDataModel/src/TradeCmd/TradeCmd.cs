/*
 * Message and view-model types for trade commands. They cover requests and replies for placing or
 * changing a command, for querying commands and their orders, and for changing a command's run
 * state, plus condition-order parameters, position queries, and observable rows for a command's
 * orders, fills and positions. The request and reply classes are bare public fields with no logic.
 * CmdEntrustInfo, CmdFillInfo and CmdPosition implement INotifyPropertyChanged: each setter
 * compares the new value with the stored one and, only when they differ, writes it and then raises
 * PropertyChanged with the property's name, so a bound view refreshes once per real change.
 * CmdLegEntrustInfo reuses RspQryOrder unchanged under a command-specific name.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 委托指令响应对象
    /// </summary>
    public class ReqActionTradeCmdFeild
    {
        /// <summary>
        /// A place-or-modify request carries the same user, interface, broker, operator and account
        /// identity as TradeCmdParam. It is followed by the command number and by the volume and
        /// price that apply in both the place and modify cases.
        /// </summary>
        public string UserID;                           //用户ID
        public string MTSystemID;                       //交易接口标识
        public string MTBrokerID;                       //交易接口下用户账户所属的经纪公司ID
        public string OperatorID;                       //操作人ID（非交易员）
        public string Password;                         //操作人密码(加密)
        public string AccountID;                        //交易通道账户ID,期货账户或股票账户
        public string ExecuteID;                        //执行人
        public string CmdID;                            //指令号
        /// <summary>
        /// 报单时表示委托量，改单时也表示委托量(可以作为新的委托量)
        /// </summary>
        public double OrderVolume;                      //改单时也表示委托量（因为考虑分拆按比例导致的小数需求）
        /// <summary>
        /// 报单时表示委托价，改单时也表示委托价(可以作为新的委托价)
        /// </summary>
        public double OrderPrice;                       //改单时也表示委托价
        /// <summary>
        /// As in TradeCmdParam, each byte array here has a separate length field that the class
        /// never checks against the array, so both must be set together.
        /// </summary>
        public int ExtraParamLen;                       //扩展参数长度，表示ExtraParam字节数组的长度
        public byte[] ExtraParam;                       //扩展参数，主要针对组合交易指令的委托参数，需按照特定的格式进行分段处理
        public int TriggerExtraParamLen;                //触发人传递参数长度
        public byte[] TriggerExtraParam;                //触发人传递参数
        public string Remark;
        public string StrategyKey;                      //策略主键
        public string StrategyInfo;                     //策略描述信息  
    }

    /// <summary>
    /// 委托指令响应对象
    /// </summary>
    public class RspActionTradeCmdFeild
    {
        /// <summary>
        /// The reply echoes the request's identity, command number, volume, price and parameter
        /// blocks. It adds the request header, TriggerID and the command's run and strategy states,
        /// and leaves out the Password field that the request carries.
        /// </summary>
        public int RequestID;                           //请求编号
        public int ErrorNo;                             //错误码
        public string ErrorInfo;                        //错误信息
        public string UserID;                           //用户ID
        public string MTSystemID;                       //交易接口标识
        public string MTBrokerID;                       //交易接口下用户账户所属的经纪公司ID
        public string OperatorID;                       //操作人ID（非交易员）
        public string AccountID;                        //交易通道账户ID,期货账户或股票账户
        public string CmdID;                            //指令号
        public double OrderVolume;                      //报单时表示委托量，改单时也表示委托量
        public double OrderPrice;                       //报单时表示委托价，改单时也表示委托价
        public string ExecuteID;                        //执行人
        public int ExtraParamLen;                       //扩展参数长度，表示ExtraParam字节数组的长度
        public byte[] ExtraParam;                       //扩展参数，主要针对组合交易指令的委托参数，需按照特定的格式进行分段处理
        public string TriggerID;                        //触发人，指CupAdapterTrader,TradePlatformTrader等指令发起方
        public int TriggerExtraParamLen;                //触发人传递参数长度
        public byte[] TriggerExtraParam;                //触发人传递参数
        public char CmdRunStatus;                       //客户发送的指令启动状态,1-启动，2-暂停，3-撤销，0-未知
        public char StrategyStatus;                     //策略执行状态 0－正常 1－业务逻辑有风险正在暂停、暂停完成之前不启动暂停处理 2－业务逻辑暂停 3－业务逻辑暂停中 4－业务逻辑正在被启动 5－业务逻辑启动完成 6－业务逻辑启动中 255-错误或异常
        public string Remark;
        public string StrategyKey;                      //策略主键
        public string StrategyInfo;                     //策略描述信息
    }

    /// <summary>
    /// 指令查询对象
    /// </summary>
    public class ReqQryTradeCmdFeild
    {   
        /// <summary>
        /// ReqNum is the number of commands asked for and PositionStr is the locator string. The
        /// class passes both through without checks, so zero or negative counts are not rejected
        /// here. ErrorNo and ErrorInfo also sit in the request itself.
        /// </summary>
        public string UserID;                       //用户ID
        public string Operator;                     //操作人ID（非交易员）
        public string BrokerId;                     //交易员所属的经济公司
        public char AccessPlatType;                 //进入系统的系统类型
        public string FundAccount;                  //资金账号
        public string PassWord;                     //用户密码
        public string ExecuteID;                    //证券子类
        public string CmdID;                        //指令号
        public int ReqNum;                          //要查询得到的指令数
        public string PositionStr;                  //定位串
        public int ErrorNo;                         //错误号
        public string ErrorInfo;                    //错误信息
    }

    /// <summary>
    /// 指令查询对象
    /// </summary>
    public class ReqQryTradeCmdOrderFeild
    {   
        /// <summary>
        /// Has the same fields in the same order as ReqQryTradeCmdFeild, so one can be filled from
        /// the other field by field. The two are still distinct types and cannot be assigned to
        /// each other.
        /// </summary>
        public string UserID;                       //用户ID
        public string Operator;                     //操作人ID（非交易员）
        public string BrokerId;                     //交易员所属的经济公司
        public char AccessPlatType;                 //进入系统的系统类型
        public string FundAccount;                  //资金账号
        public string PassWord;                     //用户密码
        public string ExecuteID;                    //证券子类
        public string CmdID;                        //指令号
        public int ReqNum;                          //要查询得到的指令数
        public string PositionStr;                  //定位串
        public int ErrorNo;                         //错误号
        public string ErrorInfo;                    //错误信息
    }

    /// <summary>
    /// 指令状态变更请求
    /// </summary>
    public class ReqCmdStatusActionField
    {
        /// <summary>
        /// CmdRunStatus carries the client's requested state and StrategyStatus carries the
        /// strategy's execution state. Both are chars whose codes are listed beside them, so
        /// compare them with character literals: '1' is code 49, and a test such as CmdRunStatus ==
        /// 1 would look for character code 1 instead.
        /// </summary>
        public string UserID;                       //用户ID
        public string Operator;                     //操作人ID（非交易员）
        public string BrokerId;                     //交易员所属的经济公司
        public char AccessPlatType;                 //进入系统的系统类型
        public string FundAccount;                  //资金账号
        public string CmdID;                        //指令号
        public char CmdRunStatus;                   //客户发送的指令启动状态,1-启动，2-暂停，3-撤销，0-未知
        public char StrategyStatus;                 //策略执行状态 0－正常 1－业务逻辑有风险正在暂停、暂停完成之前不启动暂停处理 2－业务逻辑暂停 3－业务逻辑暂停中 4－业务逻辑正在被启动 5－业务逻辑启动完成 6－业务逻辑启动中 255-错误或异常
        public int ErrorNo;                         //数据库错误码
        public string ErrorInfo;                    //错误信息
    }

    /// <summary>
    /// 指令状态变更响应
    /// </summary>
    public class RspCmdStatusActionField
    {
        /// <summary>
        /// Has the same fields as ReqCmdStatusActionField, so a reply can be built by copying the
        /// request and then setting ErrorNo and ErrorInfo.
        /// </summary>
        public string UserID;                       //用户ID
        public string Operator;                     //操作人ID（非交易员）
        public string BrokerId;                     //交易员所属的经济公司
        public char AccessPlatType;                 //进入系统的系统类型
        public string FundAccount;                  //资金账号
        public string CmdID;                        //指令号
        public char CmdRunStatus;                   //客户发送的指令启动状态,1-启动，2-暂停，3-撤销，0-未知
        public char StrategyStatus;                 //策略执行状态 0－正常 1－业务逻辑有风险正在暂停、暂停完成之前不启动暂停处理 2－业务逻辑暂停 3－业务逻辑暂停中 4－业务逻辑正在被启动 5－业务逻辑启动完成 6－业务逻辑启动中 255-错误或异常
        public int ErrorNo;                         //错误码
        public string ErrorInfo;                    //错误信息
    }

    /// <summary>
    /// 组合指令条件撤销参数
    /// </summary>
    public class CmdConditionInfo
    {        
        /// <summary>
        /// Parameters of one conditional order: the order itself (contract, direction, open/close,
        /// hedge, amount, price), then the condition type, the trigger price, and the stop-loss and
        /// take-profit prices. ContingentType is a string, unlike the char flags above it.
        /// </summary>
        public string UserID;		                       //用户登录ID
        public string ProdAccount;			               //账户类型
        public string CombiNo;				               //策略编号
        public string ExchangeType;		                   //交易市场                	   
        public string EntrustCode;		                   //委托合约号   
        public char EntrustBs;			                   //买卖方向   
        public char EntrustKp;				               //开平标志     
        public char HedgeType;			                   //投机套保    
        public double EntrustAmount;		               //委托量       
        public double EntrustPrice;		                   //委托价格   
        public string ContingentType;		               //条件单类型    
        public double ContingentPrice;		               //条件触发价格    
        public double StopLossPrice;		               //条件触发后的止损价格    
        public double StopProfitPrice;		               //条件触发后的止盈价格    
        public UserBase User;                              //客户端添加，服务端不要再修改
    }

    /// <summary>
    /// 指令详细报单信息
    /// </summary>
    public class CmdEntrustInfo:INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields. Those declared public (childCmdId, fundAccount, code, entrustBs,
        /// entrustStatus, the price and amounts, entrustTime) can be written directly, which
        /// changes the value without raising PropertyChanged. Bound views only see writes made
        /// through the properties below.
        /// </summary>
        private string cmdId;
        public string childCmdId;
        private int sessionNo;
        private string entrustReference;
        private int entrustNo;
        public string fundAccount;
        private string exchType;
        public string code;
        public char entrustBs;
        public char entrustStatus;
        public double entrustPrice;
        public double entrustAmount;
        public double businessAmount;
        public double withdrawAmount;
        private string confirmId;
        private int initDate;
        public int entrustTime;
        private string positionStr;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged synchronously on the calling thread, and does nothing when there
        /// are no subscribers because of the null-conditional call. Called without an argument it
        /// sends a null name, which PropertyChanged listeners take to mean that all properties
        /// changed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Every property here follows the same pattern. String != compares by content, so
        /// assigning an equal string raises nothing. The name passed to OnPropertyChanged is a
        /// literal and must be edited along with any rename of the property.
        /// </summary>
        public string CmdId
        {
            get { return cmdId; }
            set
            {
                if (value != cmdId)
                {
                    cmdId = value;
                    // The event fires only after the field is updated, so a handler that reads
                    // CmdId sees the new value.
                    OnPropertyChanged("CmdId");
                }
            }
        }
        public string ChildCmdId
        {
            get { return childCmdId; }
            set
            {
                if (value != childCmdId)
                {
                    childCmdId = value;
                    OnPropertyChanged("ChildCmdId");
                }
            }
        }
        public int SessionNo
        {
            get { return sessionNo; }
            set
            {
                if (value != sessionNo)
                {
                    sessionNo = value;
                    OnPropertyChanged("SessionNo");
                }
            }
        }
        public string EntrustReference
        {
            get { return entrustReference; }
            set
            {
                if (value != entrustReference)
                {
                    entrustReference = value;
                    OnPropertyChanged("EntrustReference");
                }
            }
        }
        public int EntrustNo
        {
            get { return entrustNo; }
            set
            {
                if (value != entrustNo)
                {
                    entrustNo = value;
                    OnPropertyChanged("EntrustNo");
                }
            }
        }
        public string FundAccount
        {
            get { return fundAccount; }
            set
            {
                if (value != fundAccount)
                {
                    fundAccount = value;
                    OnPropertyChanged("FundAccount");
                }
            }
        }
        public string ExchType
        {
            get { return exchType; }
            set
            {
                if (value != exchType)
                {
                    exchType = value;
                    OnPropertyChanged("ExchType");
                }
            }
        }
        public string Code
        {
            get { return code; }
            set
            {
                if (value != code)
                {
                    code = value;
                    OnPropertyChanged("Code");
                }
            }
        }
        public char EntrustBs
        {
            get { return entrustBs; }
            set
            {
                if (value != entrustBs)
                {
                    entrustBs = value;
                    OnPropertyChanged("EntrustBs");
                }
            }
        }
        public char EntrustStatus
        {
            get { return entrustStatus; }
            set
            {
                if (value != entrustStatus)
                {
                    entrustStatus = value;
                    OnPropertyChanged("EntrustStatus");
                }
            }
        }
        /// <summary>
        /// For doubles the != check uses IEEE comparison. Setting 0.0 over -0.0 raises nothing
        /// because they compare equal, while setting NaN raises on every assignment because NaN !=
        /// NaN is true.
        /// </summary>
        public double EntrustPrice
        {
            get { return entrustPrice; }
            set
            {
                if (value != entrustPrice)
                {
                    entrustPrice = value;
                    OnPropertyChanged("EntrustPrice");
                }
            }
        }
        public double EntrustAmount
        {
            get { return entrustAmount; }
            set
            {
                if (value != entrustAmount)
                {
                    entrustAmount = value;
                    OnPropertyChanged("EntrustAmount");
                }
            }
        }
        /// <summary>
        /// BusinessAmount and WithdrawAmount are set independently of EntrustAmount, and nothing
        /// here keeps them within the ordered amount.
        /// </summary>
        public double BusinessAmount
        {
            get { return businessAmount; }
            set
            {
                if (value != businessAmount)
                {
                    businessAmount = value;
                    OnPropertyChanged("BusinessAmount");
                }
            }
        }
        public double WithdrawAmount
        {
            get { return withdrawAmount; }
            set
            {
                if (value != withdrawAmount)
                {
                    withdrawAmount = value;
                    OnPropertyChanged("WithdrawAmount");
                }
            }
        }
        public string ConfirmId
        {
            get { return confirmId; }
            set
            {
                if (value != confirmId)
                {
                    confirmId = value;
                    OnPropertyChanged("ConfirmId");
                }
            }
        }
        public int InitDate
        {
            get { return initDate; }
            set
            {
                if (value != initDate)
                {
                    initDate = value;
                    OnPropertyChanged("InitDate");
                }
            }
        }
        public int EntrustTime
        {
            get { return entrustTime; }
            set
            {
                if (value != entrustTime)
                {
                    entrustTime = value;
                    OnPropertyChanged("EntrustTime");
                }
            }
        }
        public string PositionStr
        {
            get { return positionStr; }
            set
            {
                if (value != positionStr)
                {
                    positionStr = value;
                    OnPropertyChanged("PositionStr");
                }
            }
        }    
    }

    /// <summary>
    /// 指令对应的子报单详情
    /// </summary>
    public class CmdLegEntrustInfo : RspQryOrder
    {

    }

    /// <summary>
    /// 指令详细成交信息
    /// </summary>
    public class CmdFillInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Every backing field here is public, so any value can be changed without notification.
        /// Only writes through the properties update bound views.
        /// </summary>
        public string fundAccount;
        public string code;
        public char entrustBs;
        public double businessAmount;
        public double businessPrice;
        public int businessTime;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Behaves like CmdEntrustInfo.OnPropertyChanged: it runs synchronously and does nothing
        /// without subscribers.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public string FundAccount
        {
            get { return fundAccount; }
            set
            {
                if (value != fundAccount)
                {
                    fundAccount = value;
                    OnPropertyChanged("FundAccount");
                }
            }
        }
        public string Code
        {
            get { return code; }
            set
            {
                if (value != code)
                {
                    code = value;
                    OnPropertyChanged("Code");
                }
            }
        }
        public char EntrustBs
        {
            get { return entrustBs; }
            set
            {
                if (value != entrustBs)
                {
                    entrustBs = value;
                    OnPropertyChanged("EntrustBs");
                }
            }
        }
        public double BusinessAmount
        {
            get { return businessAmount; }
            set
            {
                if (value != businessAmount)
                {
                    businessAmount = value;
                    OnPropertyChanged("BusinessAmount");
                }
            }
        }
        public double BusinessPrice
        {
            get { return businessPrice; }
            set
            {
                if (value != businessPrice)
                {
                    businessPrice = value;
                    OnPropertyChanged("BusinessPrice");
                }
            }
        }
        /// <summary>
        /// BusinessTime is a plain int like the other times in these types, and no format or range
        /// check is applied on assignment.
        /// </summary>
        public int BusinessTime
        {
            get { return businessTime; }
            set
            {
                if (value != businessTime)
                {
                    businessTime = value;
                    OnPropertyChanged("BusinessTime");
                }
            }
        }
        
    }

    /// <summary>
    /// 指令持仓查询参数
    /// </summary>
    public class ReqCmdPosition
    {
        /// <summary>
        /// The date range for the position query is two ints, and nothing here orders or checks the
        /// two bounds.
        /// </summary>
        public int BeginDate;                   //数据初始日期开始日期
        public int EndDate;                     //数据初始日期结束日期    
    } 
        
    /// <summary>
    /// Observable position row for one strategy, market, contract and direction. Its volumes and
    /// profit figures raise PropertyChanged when they change.
    /// </summary>
    public class CmdPosition:INotifyPropertyChanged
    {
        private string _StrategyID;						     //策略代码
        private string _ExchangeID;						     //交易市场
        private string _InstrumentID;						 //合约号
        private char _Direction;						     //持仓方向 1：多 2：空
        private int _PositionVolume;   	                     //持仓量
        private int _CloseVolume;	   	                     //可平量
        private double _PositionPrice;	   	                 //持仓均价
        private double _PositionProfit;	   	                 //持仓盈亏
        private double _CloseProfit;	   	                 //平仓盈亏
        /// <summary>
        /// Profit is stored like the other figures and is not computed from them. Setting
        /// PositionProfit or CloseProfit leaves Profit and its notification untouched.
        /// </summary>
        private double _Profit;	   	                         //总盈亏

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        
        #region 参数
        public string StrategyID
        {            
            get { return _StrategyID; }
            set
            {
                if (value != _StrategyID)
                {
                    _StrategyID = value;
                    OnPropertyChanged("StrategyID");
                }
            }

        }
        public string ExchangeID
        {            
            get { return _ExchangeID; }
            set
            {
                if (value != _ExchangeID)
                {
                    _ExchangeID = value;
                    OnPropertyChanged("ExchangeID");
                }
            }

        }
        public string InstrumentID
        {            
            get { return _InstrumentID; }
            set
            {
                if (value != _InstrumentID)
                {
                    _InstrumentID = value;
                    OnPropertyChanged("InstrumentID");
                }
            }

        }
        public char Direction
        {            
            get { return _Direction; }
            set
            {
                if (value != _Direction)
                {
                    _Direction = value;
                    OnPropertyChanged("Direction");
                }
            }

        }
        /// <summary>
        /// Ints compare by value. Setting PositionVolume from 10 to 10 raises nothing, while
        /// setting it from 10 to 12 raises one PropertyChanged("PositionVolume").
        /// </summary>
        public int PositionVolume
        {            
            get { return _PositionVolume; }
            set
            {
                if (value != _PositionVolume)
                {
                    _PositionVolume = value;
                    OnPropertyChanged("PositionVolume");
                }
            }

        }
        public int CloseVolume
        {            
            get { return _CloseVolume; }
            set
            {
                if (value != _CloseVolume)
                {
                    _CloseVolume = value;
                    OnPropertyChanged("CloseVolume");
                }
            }

        }
        public double PositionPrice
        {            
            get { return _PositionPrice; }
            set
            {
                if (value != _PositionPrice)
                {
                    _PositionPrice = value;
                    OnPropertyChanged("PositionPrice");
                }
            }

        }
        public double PositionProfit
        {            
            get { return _PositionProfit; }
            set
            {
                if (value != _PositionProfit)
                {
                    _PositionProfit = value;
                    OnPropertyChanged("PositionProfit");
                }
            }

        }
        public double CloseProfit
        {            
            get { return _CloseProfit; }
            set
            {
                if (value != _CloseProfit)
                {
                    _CloseProfit = value;
                    OnPropertyChanged("CloseProfit");
                }
            }

        }
        public double Profit
        {            
            get { return _Profit; }
            set
            {
                if (value != _Profit)
                {
                    _Profit = value;
                    OnPropertyChanged("Profit");
                }
            }

        }
        #endregion
    }

    /// <summary>
    /// 指令历史持仓查询参数
    /// </summary>
    public class ReqCmdPositionDetail
    {
        /// <summary>
        /// Narrows the history query to one strategy, market and contract, within the same two-int
        /// date range that ReqCmdPosition uses.
        /// </summary>
        public string StrategyID;               //策略代码
        public string ExchangeID;               //交易市场
        public string InstrumentID;             //合约号
        public int BeginDate;                   //数据初始日期开始日期
        public int EndDate;                     //数据初始日期结束日期    
    } 
}
