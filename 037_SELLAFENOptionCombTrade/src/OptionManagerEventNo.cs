using SELLAFEN.DataCenter;
using SELLAFEN.CalculateModule;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 期权组合事件
    /// </summary>
    public enum OptionManagerEventNo
    {
        /// <summary>
        /// 期权组合快照事件
        /// </summary>
        EVENTNO_OPTIONMANAGER_SNAPSHOT = 1,
        /// <summary>
        /// 持仓
        /// </summary>
        EVENTNO_OPTIONMANAGER_HOLD,
    }
   
}
