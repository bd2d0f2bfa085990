using SELLAFEN.CalculateModule;
using SELLAFEN.DataCenter;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 改变选中期权类型的时候触发的事件
    /// </summary>
    public delegate void OnOptionClassChangeEventHandler(object sender, OTOptionClass optionClass);

}
