namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 交易指令委托回报状态
    /// </summary>
    public enum StrategyStatus
    {
        /// <summary>
        /// 已报
        /// </summary>
        Reported = '2',
        /// <summary>
        /// 待撤
        /// </summary>
        ReportWaitCancel = '3',
        /// <summary>
        /// 部成待撤
        /// </summary>
        PartBusinWaitCancel = '4',
        /// <summary>
        /// 部成部撤
        /// </summary>
        CanceledWithPartsTraded = '5',
        /// <summary>
        /// 已撤
        /// </summary>
        Canceled = '6',
        /// <summary>
        /// 部成
        /// </summary>
        PartsTraded = '7',
        /// <summary>
        /// 全成
        /// </summary>
        Traded = '8',
        /// <summary>
        /// 废单
        /// </summary>
        Invalid = '9',
        /// <summary>
        /// The trigger states use the letters 'A' and 'B'; the codes '0' and '1' have no member
        /// here.
        /// </summary>
        ST_SS_UnTrigger = 'A',
        ST_SS_Trigger = 'B',
        // Names other callers use; a name that means an existing value shares it.
        Cancel = Canceled,
        Done = 'a',
        Error = 'b',
        Ready = 'c',
        STS_REMAIN_WITHDRAW = 'd',
        STS_TRADE_WITHDRAW = 'e',
    }
}
