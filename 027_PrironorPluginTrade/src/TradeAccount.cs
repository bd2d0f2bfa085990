using System.Diagnostics.CodeAnalysis;
using HSUCF.WPF.Core;
using HSConstant = IUV.Common.Keys.HSConstant;

#region 类属性字段

/// <summary>
/// Plain holder with auto-properties, so it raises no change notifications; a list of these only
/// offers accounts to choose from.
/// </summary>
public class TradeAcc
{
    public string Label { get; set; }
    /// <summary>
    /// Account and InvestAccount are kept as two separate strings; neither is derived from the
    /// other here.
    /// </summary>
    public string Account { get; set; }
    public string InvestAccount { get; set; }
}

//条件单报价方式
public class PriceType
{
    public string TypeInfo { get; set; }
}

//触发后下单类型
public class SendCondition
{
    public string SendInfo { get; set; }
    /// <summary>
    /// Pairs a display text with a number so a selected entry can be mapped back to a numeric code.
    /// </summary>
    public int Sendnum { get; set; }
}

//可用合约
public class Symbol
{
    public string SymbolInfo { get; set; }
    public int Symbolnum { get; set; }
}
/// <summary>
/// Only sType and Status go through GetValue/SetValue and so notify the screen; every other
/// property is a plain auto-property, and changing it after binding will not refresh the view.
/// </summary>
public class ConditionItem : ViewModelBase
{
    /// <summary>
    /// 条件单类型,1=自动委托，2=条件委托。
    /// </summary>
    public char iType { get; set; }

    /// <summary>
    /// 条件单类型,1=自动委托，2=条件委托。
    /// </summary>
    public string sType
    {
        // The lambda names the property, so the stored value is keyed by "sType"; renaming the
        // property changes that key.
        get { return GetValue(() => sType); }
        set { SetValue(() => sType, value); }
    }

    /// <summary>
    /// 委托ID
    /// </summary>
    public int ItemId { get; set; }

    /// <summary>
    /// 开始时间(HHmmss)
    /// </summary>
    public string dStartTime { get; set; }

    /// <summary>
    /// 发送时间(HHmmss)
    /// </summary>
    public string dSendTime { get; set; }

    /// <summary>
    /// 条件单状态
    /// </summary>
    public char Status
    {
        // Status is routed through the base class so a status update from elsewhere shows on
        // screen without rebinding.
        get { return GetValue(() => Status); }
        set { SetValue(() => Status, value); }
    }

    /// <summary>
    /// 原交易所委托号
    /// </summary>
    public int OldEntrustNo { get; set; }

    /// <summary>
    /// 委托代码:
    /// </summary>
    public string EntrustCode { get; set; }

    /// <summary>
    /// 买卖方向
    /// </summary>
    public char EntrustBS { get; set; }

    /// <summary>
    /// 开平标志
    /// </summary>
    public char EntrustKP { get; set; }

    /// <summary>
    /// 委托价格类型:1=明...7=暗
    /// </summary>
    public string EntrustPriceType { get; set; }

    /// <summary>
    /// 委托价格类型:1=明...7=暗
    /// </summary>
    public int iEntrustPriceType { get; set; }

    /// <summary>
    /// 委托价格，百位整数，该字段负数表示*10000
    /// </summary>
    public double EntrustPrice { get; set; }

    /// <summary>
    /// 浮动补偿
    /// </summary>
    public double EntrustFloatPrice { get; set; }

    /// <summary>
    /// 委托数量:
    /// </summary>
    public int EntrustAmount { get; set; }

    /// <summary>
    /// 投机套保标志
    /// </summary>
    public char EntrustHedge { get; set; }

    /// <summary>
    /// 委托交易所类型
    /// </summary>
    public string FutuExchType { get; set; }

    /// <summary>
    /// 一户通账号
    /// </summary>
    public string FutuAccount { get; set; }

    /// <summary>
    /// 涨停价格，百位整数，该字段负数表示*10000
    /// </summary>
    public string UpLimitPrice { get; set; }

    /// <summary>
    /// 跌停价格,百位整数，该字段负数表示*10000
    /// </summary>
    public string DownLimitPrice { get; set; }

    /// <summary>
    /// 交易所委托号
    /// </summary>
    public int EntrustNo { get; set; }

    /// <summary>
    /// 价格比较方式:1=等于...12=小于等于
    /// </summary>
    public string ConditionPriceType { get; set; }

    /// <summary>
    /// 触发条件下单类型(>)
    /// </summary>
    public int iConditionPriceType { get; set; }

    /// <summary>
    /// 触发条件下单类型(>=)
    /// </summary>
    public string EqualType { get; set; }

    /// <summary>
    /// 触发条件下单类型(>=)
    /// </summary>
    public int iEqualType { get; set; }
    /// <summary>
    /// 条件触发价，该字段为负数时为浮动价格。
    /// </summary>
    public double ConditionPrice { get; set; }

    /// <summary>
    /// 触价次数
    /// </summary>
    public int TouchCount { get; set; }

    /// <summary>
    /// 已触次数
    /// </summary>
    public int AlreadyTouchCount { get; set; }

    /// <summary>
    /// 最近触价 放大100000倍
    /// </summary>
    public double LastTouchPrice { get; set; }

    /// <summary>
    /// 当条件触发价为浮动价格时该字段被初始化为服务器行情。
    /// </summary>
    public double ConditionFloatPrice { get; set; }

    /// <summary>
    /// 最近触价时筛选到的最新价，百位整数。
    /// </summary>
    public double LastBaseFloatPrice { get; set; }

    /// <summary>
    /// 上游ID记录
    /// </summary>
    public int ConnectID { get; set; }
};

#endregion
