namespace Prironor.Plugin.RiskMonitor.Model
{
    /// <summary>
    /// The kinds of target the risk monitor classifies its rows by (DisplayItem.ValueInfo).
    /// </summary>
    public static class TargetType
    {
        /// <summary>Option underlyings.</summary>
        public const string Option = "Option";
    }
}
