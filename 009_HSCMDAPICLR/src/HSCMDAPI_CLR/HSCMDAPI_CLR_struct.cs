namespace HSCMDAPI_CLR{
    /// <summary>
    /// Login request for a fund account. As a class, every field starts as null or zero, so any
    /// string left unset is sent as null.
    /// </summary>
    public class CSHSReqCmdLoginField{
        public string AccountID;	//资金账户
        public string Password;	//密码
        public string SystemInfo;	//客户端系统硬件信息 
        /// <summary>
        /// This is a separate count beside SystemInfo. Set it together with that string whenever
        /// SystemInfo changes.
        /// </summary>
        public int  SystemInfoLeg;	//客户端系统硬件信息长度
        public string SystemInfoIntegrity;	//客户端系统硬件信息完整性 
        public sbyte AppAbnormalType;	//应用程序异常终止处理方式类型 
        public string AppID;
        public string MTSystemID;	//第三方系统ID 
        public string MTBrokerID;	//第三方系统供应商ID 
        public string SystemType;
    };
    /// <summary>
    /// CSHSRspCmdInsertField carries these same order fields, plus CmdID, account, status and
    /// dates.
    /// </summary>
    public class CSHSReqCmdInsertField{
        public string ExchangeID;	//交易所ID 
        public string InstrumentID;	//交易标的ID
        public sbyte Direction;	//交易方向 
        public sbyte OffsetFlag;	//开平标志 
        public sbyte HedgeType;	//投机套保标志 
        public double OrderPrice;	//申报价格 
        public int OrderVolume;	//申报数量 
        public string TriggerID;	//触发条件 
        /// <summary>
        /// Byte count of the buffer at TriggerExtraParam. The garbage collector does not track the
        /// pointer, so the buffer must stay pinned or unmanaged, and at least this long, while the
        /// request is in use.
        /// </summary>
        public int TriggerExtraParamLen; 		//触发条件扩展参数长度
        public unsafe byte* TriggerExtraParam; 	//触发条件扩展参数，仅风险监控使用，指定自定义风险规则的算法参数，挂单成功后，内容只读不可再进行修改
        public string ExecuteID;	//执行算法 
        /// <summary>
        /// Same rule as the trigger pair: this length and ExecuteExtraParam must describe one live
        /// buffer.
        /// </summary>
        public int ExecuteExtraParamLen; 		//执行算法扩展参数长度
        public unsafe byte* ExecuteExtraParam; 	//执行算法扩展参数字符串，挂单成功后不可修改
        public string StrategyKey;	//监控策略类型码 
        public string ProductID;	//品种类别 
        public string StrategyInfo;		//客户端策略信息
    };
    public class CSHSRspCmdInsertField{
        public string ExchangeID;	//交易所ID 
        public string InstrumentID;	//交易标的ID
        public sbyte Direction;	//交易方向 
        public sbyte OffsetFlag;	//开平标志 
        public sbyte HedgeType;	//投机套保标志 
        public double OrderPrice;	//申报价格 
        public int  OrderVolume;	//申报数量 
        public string CmdID;	//监控指令ID 
        public string AccountID;	//资金账号 
        public string TriggerID;	//触发条件 
        public int TriggerExtraParamLen; 		//触发条件扩展参数长度
        /// <summary>
        /// Responses expose the extension buffers as void*. Cast them to byte* and read no more
        /// than TriggerExtraParamLen bytes.
        /// </summary>
        public unsafe void* TriggerExtraParam; 	//触发条件扩展参数，挂单成功后，内容只读不可再进行修改
        public string ExecuteID;	//执行算法 
        public int ExecuteExtraParamLen; 		//执行算法扩展参数长度
        public unsafe void* ExecuteExtraParam; 	//执行算法扩展参数字符串，仅成功、失败、剩余撤单后有效，由执行适配器决定是否需要返回
        public string Remarks;		//备注 
        public sbyte CmdRunStatus;	//监控指令处理状态 
        public sbyte StrategyStatus;	//监控策略状态 
        public int  OrderDate;	//指令下达日期 
        public int  OrderTime;	//指令下达时间
        public int  TradingDay;	//交易日
        public string ProductID;	//品种类别 
        public string StrategyKey;	//监控策略类型码 
        public string StrategyInfo;	//客户端策略信息 
    };
    public class CSHSReqCmdActionField{
        /// <summary>
        /// CmdID selects the existing monitored order that this action changes.
        /// </summary>
        public string CmdID;	//指令ID 
        public double OrderPrice;	//申报价格 
        public int OrderVolume;	//申报数量 
        public int TriggerExtraParamLen; 		//触发条件参数扩展参数长度
        public unsafe byte* TriggerExtraParam; 	//触发条件扩展参数
        public int ExecuteExtraParamLen; 		//执行算法参数扩展参数长度
        public unsafe byte* ExecuteExtraParam; 	//执行算法扩展参数。请求为中断时、表示执行算法正常退出返回的参数。剩余撤单时、表示执行算法中断前返回参数。MQ执行指令下达失败时、表示MQ的返回信息
        public string Remarks;		//备注
        public string StrategyKey;	//监控策略类型码
        public string StrategyInfo;	//客户端策略信息
    };
    public class CSHSRspCmdActionField{
        public string CmdID;	//指令ID 
        public string AccountID;	//资金账号 
        public double OrderPrice;	//申报价格 
        public int OrderVolume;	//申报数量 
        public int TriggerExtraParamLen; 		//触发条件参数扩展参数长度
        public unsafe void* TriggerExtraParam; 	//触发条件扩展参数
        public int ExecuteExtraParamLen; 		//执行算法参数扩展参数长度
        public unsafe void* ExecuteExtraParam; 	//执行算法扩展参数，请求为中断时、表示执行算法正常退出返回的参数；剩余撤单时、表示执行算法中断前返回参数；MQ执行指令下达失败时、表示MQ的返回信息
        public string Remarks;		//备注 
        public sbyte CmdRunStatus;	//监控指令处理状态 
        public string StrategyKey;	// 监控策略类型码 
        public string StrategyInfo;	//客户端策略信息 
    };
    //监控指令字段结构体
    public class CSHSCmdField{
        public string ExchangeID;	//交易所ID 
        public string InstrumentID;	//交易标的ID
        public sbyte Direction;	//交易方向 
        public sbyte OffsetFlag;	//开平标志 
        public sbyte HedgeType;	//投机套保标志 
        public double OrderPrice;	//申报价格 
        public int OrderVolume;	//申报数量 
        public string CmdID;	//监控指令ID 
        public string AccountID;	//资金账号 
        public string TriggerID;	//触发条件 
        public int TriggerExtraParamLen; 		//触发条件扩展参数长度
        public unsafe void* TriggerExtraParam; 	//触发条件扩展参数
        public string ExecuteID;	//执行算法 
        public int ExecuteExtraParamLen; 		//执行算法扩展参数长度
        public unsafe void* ExecuteExtraParam; 	//执行算法扩展参数
        public string Remarks;		//备注
        public sbyte CmdRunStatus;	//指令运行状态
        public sbyte StrategyStatus;	//策略状态
        public string CmdMessage;		//指令运行或风险消息说明
        public int OrderDate;	//指令下达日期 
        public int OrderTime;	//指令下达时间
        public int TradingDay;	//指令交易日
        public int TradeAmount;	//成交数量
        public int CancelAmount;	//已经撤单数量
        public double TradePrice;	//成交价格
        public int UpdateDate;	//指令更新日期 
        public int UpdateTime;	//指令更新时间
        public string ProductID;	//品种类别 
        public string StrategyKey;	//监控策略类型码 
        public string StrategyInfo;	//客户端策略信息 
        /// <summary>
        /// This length is paired with MessageExtraParam. Read no further than this many bytes, and
        /// treat a null pointer as no message data.
        /// </summary>
        public int  MessageExtraParamLen; 		//消息参数扩展长度
        public unsafe void* MessageExtraParam; 	//消息参数扩展
    };
    //监控指令风控结构
    public class CSHSCmdRiskField{
        public sbyte RiskType; 	//风险类型
        public int RiskID;	//触发的规则ID
        public string RiskContent;	//风险内容
    };
}
