/*
 * Limit price base: a proportion of market average, previous close or open price.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 基准价类型
    /// </summary>
    public enum LimitPriceType
    {
        [Description("按市均价比例")]
        AveragePrice,
        [Description("按昨收盘比例")]
        PreClosePrice,
        [Description("按开盘价比例")]
        OpenPrice 
    }
}
