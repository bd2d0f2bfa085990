/*
 * Operator for merging two prices: each value is its operator character, and Description holds the
 * display symbol.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 价格做结合时的运算符
    /// </summary>
    public enum PriceMergeModes
    {
        [Description("÷")]
        Division = '/',
        [Description("－")]
        Subtraction = '-'
    }
}
