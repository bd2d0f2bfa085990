using SELLAFEN.CalculateModule;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 当组合策略波动率变化的时候触发的事件
    /// </summary>
    public delegate void OnGroupVolatilityChangedEventHandler(object sender, double openIV, double closeIV);

}
