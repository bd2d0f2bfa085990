using System;

namespace SELLAFEN.MultipleCombRiskManager
{
    /// <summary>
    /// Module names under which the data center stores this module's settings (SELLAFENContext.EntrustData.Save/Load).
    /// </summary>
    public static class ModuleId
    {
        public const string MULTIPLE_COMB_RISK_MANAGER = "MultipleCombRiskManager";
    }

    /// <summary>One point of a tracking (spread) series: the series name, the time and the value.</summary>
    public class SpreadsInfo
    {
        public string Name { get; set; }

        public DateTime DateTime { get; set; }

        public double Value { get; set; }
    }
}
