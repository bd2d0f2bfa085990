using System.Windows;
using SELLAFEN.CalculateModule;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 自动挂单报价
    /// </summary>
    public enum OptionAutoTradeEventNo
    {
        /// <summary>
        /// 自动推送组合报价
        /// </summary>
        EVENTNO_GROUP_ENTRUST,

        /// <summary>
        /// 委托处理完成委托
        /// </summary>
        EVENTNO_ENTRUST_DOWITH

    }

}
