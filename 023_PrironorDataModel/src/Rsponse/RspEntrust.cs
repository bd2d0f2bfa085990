using Prironor.DataModel.BusinessFrame;
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 原请求:RspEntrust
    /// </summary>
    public class RspEntrust
    {

        /// <summary>
        /// Full order reply. Besides EntrustNo it carries NewEntrustNo, OrderId and OrigOrderId.
        /// These are separate fields, and none is derived from another here.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }
        /// <summary>
        /// 0表示成功，错误号
        /// </summary>
        public int ErrorNo
        {
            get;
            set;
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
        }

        public string OperatorNo { get; set; }    //操作员代码
        public string InstructNo { get; set; }    //指令编号
        public string EntrustCode { get; set; }   //证券代码
        public int EntrustNo { get; set; }    //委托编号
        public char EntrustKp { get; set; }   //委托开平
        public char EntrustBs { get; set; }   //委托买卖
        public int EntrustAmount { get; set; }     //委托数量
        public double EntrustPrice { get; set; }  //委托价格
        public int EntrustTime { get; set; }    //委托时间
        public int BatchNo { get; set; }    //批次编号
        public int DirectNo { get; set; }   //递交流水
        public char EntrustStatus { get; set; }   //委托状态
        public string FundAccount { get; set; }   //资金账号
        public string EntrustReference { get; set; }   //委托校验字符
        public string StpOrderRef { get; set; } //OES的StpOrderRef
        public string ExchangeType { get; set; } //交易所类型  目前是0空头 1多头
        public char HedgeType { get; set; }  //投机套保类型
        public string SecondCode { get; set; }
        public string ArbitCode { get; set; }
        public char WeaveType { get; set; }  //委托方式

        public string EntrustOccasion { get; set; } //委托场合
        public char WithdrawReason { get; set; } //撤单原因
        public int NewEntrustNo { get; set; }  //新委托编号

        public string TraderId { get; set; } //交易员ID

        public string ProdAccount { get; set; }//产品账户

        public string BrokerId { get; set; }//券商ID（OES分配）

        public char AccessPlatType { get; set; }//请求接入平台类型

        public int InitDate { get; set; }//初始日期 

        public int SessionNo { get; set; }//会话代码

        public string CombiNo { get; set; } //组合代码

        public int ReportNo { get; set; }//最近处理的回报编号

        public string SeatNo { get; set; }//交易席位

        public string OrderId { get; set; }//产品账户的内部委托序列

        public string OrigOrderId { get; set; }//原产品账户的内部委托序列

        /// <summary>
        /// Stays null unless set, so check for null before reading its fields.
        /// </summary>
        public RiskEntrust RiskEntrust { get; set; }

        /// <summary>
        /// 位置
        /// </summary>
        public string CombPositionID { get; set; }
    }
    /// <summary>
    /// 
    /// </summary>
    public class RiskEntrust
    {
        /// <summary>
        /// Risk-control detail attached to an order. EntrustNo, InitDate, BrokerId, AccessPlatType,
        /// TraderId and ProdAccount repeat fields of RspEntrust but are set separately, so the two
        /// can differ if only one side is updated.
        /// </summary>
        public char PtriskindexKind { get; set; }//风控指标类型

        public string PtriskindexId { get; set; }//风控指标Id

        /// <summary>
        /// The threshold is a double, so exact equality against a computed value is unreliable.
        /// </summary>
        public double PtRisktriggerValue { get; set; }//阀值

        public int ThresholdId { get; set; }//触发委托的阀值序列

        public int EntrustNo { get; set; } //委托编号

        public int InitDate { get; set; }//初始日期

        public char AccountLevel { get; set; }//触发账户索引级别

        public char EntrustType { get; set; }//委托类型

        public string ExchangeType { get; set; }//交易所类型

        public string FutuCode { get; set; }//期货持仓代码

        public char HedgeType { get; set; }//投机套保类型

        public string AccountGroupCode { get; set; }//触发账户分组编码

        public string OperatorNo { get; set; }//操作人员编码

        public string OrganFundaccount { get; set; }//机构资产账户

        public string TradeAccount { get; set; }//股东账户

        public string BrokerId { get; set; }//券商ID（OES分配）

        public char AccessPlatType { get; set; }//请求接入平台类型

        public double EntrustMargin { get; set; }//买入保证金规模

        public char WeaveType { get; set; }//委托方式

        public char EntrustBs { get; set; }//委托买卖

        public string FutucodeType { get; set; }//期货合约类型

        public char FuturesDirection { get; set; }//期货交易方向

        public double FutuEntrustPrice { get; set; }//期货委托价格

        public string PtEntrustProp { get; set; }//委托识别ID
        /// <summary>
        /// 交易员ID
        /// </summary>
        public string TraderId { get; set; }//交易员ID
        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }//产品账户
    }

}
