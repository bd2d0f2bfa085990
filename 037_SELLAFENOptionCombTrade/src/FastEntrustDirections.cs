using System.ComponentModel;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 快捷下单方式
    /// </summary>
    public enum FastEntrustDirections
    {
        /// <summary>
        /// 对手价快捷下单
        /// </summary>
        [Description("对手价快捷下单")]
        PriceEntrust = 0,

        /// <summary>
        /// 本方价挂单
        /// </summary>
        [Description("本方价挂单")]
        PriceList = 1
    }
}
