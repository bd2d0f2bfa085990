namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 各个功能模块枚举，通过引用项目定制某些功能
    ///  Precodition:做市商,极速版等
    /// </summary>
    public enum SysAction
    {
        /// <summary>
        /// Default is 0, the value an unassigned field holds.
        /// </summary>
        Default,
        MarketMaker,
        MarketMakerSpeed,
        // Names other callers use; a name that means an existing value shares it.
        Amount = 3,
        CE_StockReEnter = 4,
        CE_TransRelay = 5,
        FromTimerWith1555 = 6,
        Simulate = 7,
        Startup = 8,
    }
}
