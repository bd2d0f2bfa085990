namespace SELLAFEN.Common
{
    using System.ComponentModel;

    /// <summary>
    /// 证券报单方向
    /// </summary>
    public enum SecurityBsDirectionEnum
    {
        /// <summary>买入</summary>
        [Description("买入")]
        Buy = 1,

        /// <summary>卖出</summary>
        [Description("卖出")]
        Sell = 2
    }
}
