using SELLAFEN.CalculateModule;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 期权计算完成委托
    /// </summary>
    public delegate void OnOptionCalcFinishedEventHandler();
}
