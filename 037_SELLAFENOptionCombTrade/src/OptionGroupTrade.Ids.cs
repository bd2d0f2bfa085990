/*
 * Holds the fixed names recorded with this module's orders: module, strategies, trigger kinds, and
 * trigger texts for futures and stock option orders.
 */
namespace SELLAFEN.OptionCombTrade
{
    /// <summary>Names the data center records with this module's orders (TriggerInfos, request ModelID).</summary>
    public partial class OptionGroupTrade
    {
        public const string ModuleId = "期权组合交易";

        public static readonly string[] StrategyIds = { "组合交易", "组合对冲", "自动交易", "标的快速委托", "期货期权委托" };

        public const string StockOptionStrategyId = "股票期权委托";

        public static readonly string[] TriggerIds = { "手动触发", "自动触发" };

        /// <summary>
        /// Ten texts for futures orders. The stock option list has three, its last equal to
        /// StockOptionStrategyId.
        /// </summary>
        public static readonly string[] FutuTriggerInfos = { "组合开仓", "组合平仓", "组合对冲", "自动开仓", "自动平仓", "自动对冲", "撤单重挂", "标的委托", "快速委托", "期货期权委托" };

        public static readonly string[] StockOptionTriggerInfos = { "组合开仓", "组合平仓", "股票期权委托" };
    }
}
