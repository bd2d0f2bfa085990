using System.Collections.Generic;

namespace Prironor.Plugin.TradeCmd.ViewModel
{
    /// <summary>
    /// The command class (by name, as TradeCmdViewModel indexes them) a command is listed as: 017's
    /// commands carry the class name as their strategy key; 045's algorithmic orders carry keys of
    /// their own, and its snipe and loop orders none, so their trigger tells them apart; its
    /// iceberg, whose key is hidden, is told by its execute id.
    /// </summary>
    public static class CmdTypeNames
    {
        private static readonly Dictionary<string, string> AlgoOrderKeys = new Dictionary<string, string>
        {
            { "TwapOrder", "TWAPCmd" },
            { "RiskOrder.Official.Grid.StandardGrid", "GridCmd" },
            { "AlgoOrder", "ComboGridCmd" },
            { "ORD", "BatchCmd" },
            { "N_CONDITION", "PriceConditionCmd" },
            { "Custom", "OpenConditionCmd" },
            { "创建条件单", "TimeConditionCmd" },
        };

        private static readonly Dictionary<string, string> KeylessTriggers = new Dictionary<string, string>
        {
            { "TOP", "SnipeCmd" },
            { "10", "LoopCmd" },
        };

        /// <summary>The class name for the command; "DefaultStrategyKey" (the list's name for none) when it has no key and no known trigger.</summary>
        public static string Of(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd)
        {
            string name;
            if (tradeCmd.ExecuteID == "FIXEDLIMIT")
            {
                return "IcebergCmd";
            }
            if (string.IsNullOrEmpty(tradeCmd.StrategyKey))
            {
                return KeylessTriggers.TryGetValue(tradeCmd.TriggerID ?? "", out name) ? name : "DefaultStrategyKey";
            }
            return AlgoOrderKeys.TryGetValue(tradeCmd.StrategyKey, out name) ? name : tradeCmd.StrategyKey;
        }
    }
}
