using SELLAFEN.CalculateModule;
using SELLAFEN.DataCenter;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 期权组合交易事件
    /// </summary>
    public enum OptionGroupTradeEventNo
    {
        /// <summary>
        /// 快速下单：市价单
        /// </summary>
        EVENTNO_ENTRUST_PUSH = 1,
        /// <summary>
        /// 委托
        /// </summary>
        EVENTNO_GROUP_ENTRUST,
        /// <summary>
        /// 委托处理完成委托
        /// </summary>
        EVENTNO_ENTRUST_DOWITH,
        /// <summary>
        /// 重新初始化报价
        /// </summary>
        EVENTNO_GROUP_CLEAR,

        /// <summary>
        /// 导出
        /// </summary>
        EVENTNO_GROUP_EXPORT,
        /// <summary>
        /// 自动触发价挂单委托成功
        /// </summary>
        EVENTNO_ENTRUST_AUTO_DOWITH,
        /// <summary>
        /// 推送组合报价
        /// </summary>
        EVENTNO_GROUP_AUTO_ENTRUST,

        /// <summary>
        /// 对冲平仓
        /// </summary>
        EVENTNO_GROUP_REVERSE_DOWITH,
        /// <summary>
        /// 推送对冲平仓组合
        /// </summary>
        EVENTNO_GROUP_REVERSE_ENTRUST


    }
  
}
