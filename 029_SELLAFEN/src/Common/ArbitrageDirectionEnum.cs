/*
 * Direction of an arbitrage step, with implicit values: Build is 0, Close is 1, and NULL is 2 for
 * no direction.
 */
namespace SELLAFEN.Common
{
    using System.ComponentModel;

    public enum ArbitrageDirectionEnum
    {
        [Description("建仓")]
        Build,
        [Description("平仓")]
        Close,
        [Description("空")]
        NULL
    }
}
