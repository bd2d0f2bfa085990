namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 价格模型 
    /// </summary>
    public enum PriceModel
    {
        /// <summary>
        /// 简易模式 卖价  (买权卖价 -卖权买价) 买价 （买权卖价 -卖权买价）
        /// </summary>
        Simple_Mode = 1,

        /// <summary>
        /// 正规模式
        /// 买价 = max（买权买价）-min（卖权卖价）
        /// 卖价 = min(买权卖价）-max（卖权买价）
        /// </summary>

        Normal_Mode=2
    }
}
