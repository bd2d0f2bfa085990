using SELLAFEN.CalculateModule;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 期权标的Delta对冲事件
    /// </summary>
    public enum OptionHedgingEventNo
    {
        /// <summary>
        /// 标的最新行情快照信息变化委托
        /// </summary>
        EVENTNO_SNAPSHOT_DELTA = 1,
        /// <summary>
        /// 有新委托推送事件
        /// </summary>
        EVENTNO_ENTRUST_PUSH,
        /// <summary>
        /// 委托处理完成委托
        /// </summary>
        EVENTNO_ENTRUST_DOWITH,
        /// <summary>
        /// 重置Hedging
        /// </summary>
        EVENTNO_HEDGING_CLEAR

    }

    /// <summary>
    /// 期权标的Delta对冲_操作者
    /// </summary>
    public enum OptioTradeType
    {
        /// <summary>
        /// 组合交易时触发
        /// </summary>
        GroupTrade = 1,
        /// <summary>
        /// 标的对冲时触发（点击交易平台触发）
        /// </summary>
        HedgingTrade
    }
}
