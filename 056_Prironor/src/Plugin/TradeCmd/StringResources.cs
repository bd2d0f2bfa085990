// Resource keys of the command screens: each is the key ResourceUtility.LoadString looks up.
namespace Prironor.Plugin.TradeCmd
{
    /// <summary>
    /// Each value is the same text as its constant name, and lookups use the value, so renaming a
    /// constant is harmless while changing a value needs a matching string-table entry.
    /// </summary>
    internal static class StringResources
    {
        public const string Condition = "Condition";
        public const string EntrustProportion = "EntrustProportion";
        public const string LossProfitOrder = "LossProfitOrder";
        public const string MarketPrice = "MarketPrice";
        public const string OrderBeginTime = "OrderBeginTime";
        public const string OrderEndTime = "OrderEndTime";
        public const string OrderPrice = "OrderPrice";
        public const string PerQuantity = "PerQuantity";
        public const string RejectRetryInterval = "RejectRetryInterval";
        public const string Share = "Share";
        public const string TargetPriceFloatLabel = "TargetPriceFloatLabel";
        public const string TimeCondition = "TimeCondition";
        public const string TimeConditionOrder = "TimeConditionOrder";
        public const string TotalQuantity = "TotalQuantity";
    }

    /// <summary>
    /// A second key class whose name differs from StringResources by one letter; both hold lookup
    /// keys, so a reference must name the right class or it will not compile.
    /// </summary>
    internal static class StringResource
    {
        public const string Comm_EntrustTab = "Comm_EntrustTab";
        public const string Comm_Execute = "Comm_Execute";
        public const string Comm_Removed = "Comm_Removed";
        public const string TradeCmd_Execute = "TradeCmd_Execute";
        public const string TradeCmd_NotserverSuportModify = "TradeCmd_NotserverSuportModify";
        public const string TradeCmd_Operate = "TradeCmd_Operate";
    }
}
