/*
 * Defines the option enums for the combo order panels. The two Flags enums use distinct bits and
 * have no zero member, so a default value matches no named option.
 */
namespace Prironor.Plugin.UserComb.Data
{
    using System;

    class Enums
    {
    }

    /// <summary>
    /// 高级下单面板追单枚举
    /// </summary>
    [Flags]
    public enum AfterSingleEnum : byte
    {
        从不追单 = 0x01,
        积极追单 = 0x02,
        伺机追单 = 0x04
    }

    /// <summary>
    /// 高级下单面板报价枚举
    /// </summary>
    [Flags]
    public enum AfterPriceEnum : byte
    {
        超价 = 0x01,
        对手价 = 0x02,
        涨跌停价 = 0x04,
        排队价 = 0x08
    }

    /// <summary>
    /// 下单窗口模式
    /// </summary>
    public enum ComboWindowMode
    {
        Simple = 0,
        Advanced = 1
    }

}
