using SELLAFEN.CalculateModule;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 当组合策略收益变化的时候触发的事件
    /// </summary>
    public delegate void OnGroupPayOffChangedEventHandler(object sender, double openPayOff, double closePayOff);
}
