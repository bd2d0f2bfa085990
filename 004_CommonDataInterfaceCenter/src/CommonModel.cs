using System;

namespace CommonDataInterfaceCenter
{
    ///<summary>
    ///成交回报表
    ///</summary>
    public class CommonDealTable
    {
 	    /// <summary>
	    /// 委托日期
	    /// </summary>
	    public int InitDate
	    {
            get;
	        set;
	    }
	    /// <summary>
	    /// 市场
	    /// </summary>
	    public string ExchangeType
	    {
            get;
	        set;
	    }
	    /// <summary>
	    /// 资金账号
	    /// </summary>
	    public string FundAccount
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 期权合约
	    /// </summary>
	    public string OptionCode
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 证券代码
	    /// </summary>
	    public string StockCode
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 买卖方向
	    /// </summary>
	    public char EntrustBs
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 开平标志
	    /// </summary>
	    public char EntrustOc
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 备用标志1
	    /// </summary>
	    public char CoveredFlag
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 成交均价
	    /// </summary>
	    public double OptBusinessPrice
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 合计成交数量
	    /// </summary>
	    public int BusinessAmount
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 合计成交时间
	    /// </summary>
	    public int BusinessTime
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 成交类型
	    /// </summary>
	    public char RealType
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 成交状态
	    /// </summary>
	    public char RealStatus
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 分笔成交序号
	    /// </summary>
	    public int BusinessTimes
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 委托序号
	    /// </summary>
	    public int EntrustNo
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 成交金额
	    /// </summary>
	    public double BusinessBalance
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 证券名称
	    /// </summary>
	    public string OptionName
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 申报号
	    /// </summary>
	    public int ReportNo
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 委托属性
	    /// </summary>
	    public string EntrustProp
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 成交编号
	    /// </summary>
	    public string BusinessId
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 委托时间
	    /// </summary>
	    public int EntrustTime
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 委托均价
	    /// </summary>
	    public double OptEntrustPrice
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 委托数量
	    /// </summary>
	    public int EntrustAmount
	    {
            get;
            set;
	    }

    }
    
    ///<summary>
    ///股票历史分时数据模型
    ///</summary>
    public class StockClosePriceInfo
    {
        public int Index
        {
            set;
            get;
        }

        /// <summary>
        /// Date, Time and DateTime are set separately; nothing here keeps them in step.
        /// </summary>
        public int Date
        { 
            set; 
            get;
        }
        public int Time
        {
            set; get;
        }
        /// <summary>
        /// The close price is a decimal, while FrequencyValue is a double.
        /// </summary>
        public decimal close_price
        {
            set;
            get;
        }

        /// <summary>
        /// DateTime
        /// </summary>
        public DateTime DateTime
        {
            set;
            get;
        }

        /// <summary>
        /// 扩展频域
        /// </summary>
        public double FrequencyValue
        {
            get;set;
        }
    }

    ///<summary>
    ///追踪报价信息
    ///</summary>
    public class CommonTraceInfo
    {
        /// <summary>
        /// 固定点差
        /// </summary>
        public int Tolerability
        {
            set;get;
        }

        /// <summary>
        /// 买卖价位索引
        /// </summary>
        public int PriceIndex
        {
            set; get;
        }

        /// <summary>
        /// 时间间隔索引
        /// </summary>
        public int TimeIndex
        {
            set; get;
        }

        /// <summary>
        /// 追价次数
        /// </summary>
        public int TraceTimes
        {
            set; get;
        }

        /// <summary>
        /// 是否可修改价位
        /// </summary>
        public bool IsEnablePriceIndex
        {
            // These flags are stored alongside PriceIndex and TimeIndex but do not constrain them
            // here.
            set; get;
        }

        /// <summary>
        /// 是否可修改时间
        /// </summary>
        public bool IsEnableTimeIndex
        {
            set; get;
        }

        /// <summary>
        /// 追价类型
        /// </summary>
        public int TracePriceType
        {
            set; get;
        }

    }

 

    ///<summary>
    ///認購行權匹配委托表
    ///</summary>
    public class CommonMergeExerciseEntrustTable
    {
 	    /// <summary>
	    /// 委托号
	    /// </summary>
	    public int EntrustNo
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 批号
	    /// </summary>
	    public int BatchNo
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 营业部代码
	    /// </summary>
	    public int BranchNo
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 资金账号
	    /// </summary>
	    public string FundAccount
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 客户代码
	    /// </summary>
	    public string ClientId
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 资金币种
	    /// </summary>
	    public string MoneyType
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 交易市场
	    /// </summary>
	    public string ExchangeType
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 期权帐号
	    /// </summary>
	    public string OptionAccount
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 申报文件的交易帐户符
	    /// </summary>
	    public string ReportAccount
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 席位代码
	    /// </summary>
	    public string SeatNo
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 第一合约
	    /// </summary>
	    public string FirstOptionCode
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 第一合约名称
	    /// </summary>
	    public string FirstOptionName
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 第一合约类型
	    /// </summary>
	    public char FirstOptionType
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 第一合约数量
	    /// </summary>
	    public int FirstOptamount
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 第二合约
	    /// </summary>
	    public string SecondOptionCode
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 第二合约名称
	    /// </summary>
	    public string SecondOptionName
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 第二合约类型
	    /// </summary>
	    public char SecondOptionType
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 第二合约数量
	    /// </summary>
	    public int SecondOptamount
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 匹配数量
	    /// </summary>
	    public int EntrustAmount
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 申报序号
	    /// </summary>
	    public int ReportNo
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 申报时间
	    /// </summary>
	    public int ReportTime
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 委托类型
	    /// </summary>
	    public char EntrustType
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 委托状态
	    /// </summary>
	    public char EntrustStatus
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 委托时间
	    /// </summary>
	    public int EntrustTime
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 委托日期
	    /// </summary>
	    public int EntrustDate
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 委托属性
	    /// </summary>
	    public string EntrustProp
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 委托来源
	    /// </summary>
	    public char EntrustSrc
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 成交数量
	    /// </summary>
	    public int BusinessAmount
	    {
            get;
            set;
	    }
	    /// <summary>
	    /// 撤单详情
	    /// </summary>
	    public string CancelInfo
	    {
            get;
            set;
	    }

    }

}
