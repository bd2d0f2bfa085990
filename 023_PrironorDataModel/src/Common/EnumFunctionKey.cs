namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Some members share values: Hold and AllEnstrust are 602, Entrust and ROEntrust are 603,
    /// RestingOrder and TradeEntrust are 604.
    /// </summary>
    public enum EnumFunctionKey
    {
        /// <summary>
        /// 挂单
        /// </summary>
        RestingOrder = 604,
        /// <summary>
        /// 委托
        /// </summary>
        Entrust = 603,
        /// <summary>
        /// 条件委托
        /// </summary>
        ConditionEntrust = 619,
        /// <summary>
        /// 指令
        /// </summary>
        Instruction = 670,
        /// <summary>
        /// 持仓
        /// </summary>
        Hold = 602,
        /// <summary>
        /// 成交
        /// </summary>
        Trade = 601,
        /// <summary>
        /// 全部委托
        /// </summary>
        AllEnstrust = 602,
        /// <summary>
        /// 挂单委托
        /// </summary>
        ROEntrust = 603,
        /// <summary>
        /// 成交委托
        /// </summary>
        TradeEntrust = 604,
        /// <summary>
        /// 组合委托
        /// </summary>
        CombEntrust = 605,
        /// <summary>
        /// 全部撤单
        /// </summary>
        AllCancel = 606,
        /// <summary>
        /// 成交查询
        /// </summary>
        TradeDetail = 607,
        /// <summary>
        /// 品种小计
        /// </summary>
        CodeSubtotal = 608,
        /// <summary>
        /// 委托小计
        /// </summary>
        EnstructSubtotal = 609,
        /// <summary>
        /// 成交小计
        /// </summary>
        TradeSubtotal = 610,
        /// <summary>
        /// 套保调仓
        /// </summary>
        Hedging = 611,
        /// <summary>
        /// 相关套利调仓
        /// </summary>
        Arbitrage = 612,
        /// <summary>
        /// 组合下单
        /// </summary>
        Order = 613,
        /// <summary>
        /// 复位
        /// </summary>
        Reset = 614,
        /// <summary>
        /// 条件单
        /// </summary>
        ConditionOrder = 615,
        /// <summary>
        /// 损益监控
        /// </summary>
        IncomeOrder = 616,
        /// <summary>
        /// 组合持仓
        /// </summary>
        StrategyHold = 617,
        /// <summary>
        /// 管理资金
        /// </summary>
        Funds = 618,
        // Names other callers use; a name that means an existing value shares it.
        All = 671,
        AllOrders = 672,
        AlreadyTraded = 673,
        ClearAllOrders = 674,
        Contact = 675,
        CTRLBUSINESSQUERY = 676,
        Key299 = 677,
        Key300 = 678,
        Key303 = 679,
        NotTraded = 680,
        OptionOrderView = 681,
        OptionsEntrustmentqueryAll = 682,
        OptionsEntrustmentquerydel = 683,
        OptionsEntrustmentqueryHaveinmit = 684,
        OptionsEntrustmentqueryoncemit = 685,
        OptionsEntrustmentqueryrefresh = 686,
        Others = 687,
        Plugin歷史申報查詢 = 688,
        Plugin歷史申報查詢_價格 = 689,
        Plugin歷史申報查詢_全部 = 690,
        Plugin歷史申報查詢_指令 = 691,
        Plugin歷史申報查詢_期權 = 692,
        Price = 693,
        QueryLocalOrderAll = 694,
        QueryLocalOrderCancelAll = 695,
        Table_CombAssistant = 696,
        TRADEBUSINESSSHOWALL = 697,
        TRADEBUSINESSSHOWBYCONTRACT = 698,
        TRADEBUSINESSSHOWBYENTRUST = 699,
    }
}
