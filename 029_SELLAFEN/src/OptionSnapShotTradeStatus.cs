/*
 * Trading phase in a contract snapshot, from pre-open through call auction, continuous trading,
 * break and close, plus interruptions.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    public enum OptionSnapShotTradeStatus
    {
        [Description("启动(开市前)时段")]
        BeforeOpening,
        [Description("集合竞价时段")]
        CallAuction,
        [Description("连续交易时段")]
        ContinuousTrading,
        [Description("休市时段")]
        Rest,
        [Description("闭市时段")]
        Closed,
        [Description("波动性中断")]
        VolatilityInterruption,
        [Description("临时停牌")]
        TemporarySuspension,
        [Description("收盘集合竞价")]
        ClosedCallAuction,
        /// <summary>
        /// The last two members separate a circuit breaker that resumes through an intraday auction
        /// from one that halts trading until close.
        /// </summary>
        [Description("客户服务交易的熔断（盘中集合竞价）")]
        RestoreFusing,
        [Description("不可恢复交易的熔断（暂停交易至闭市）")]
        NotRestoreFusing
    }
}
