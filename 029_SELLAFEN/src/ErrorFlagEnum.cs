/*
 * Exception marker on an order: 0 means normal, 1 means cancelled or rejected.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 异常标识
    /// </summary>
    public enum ErrorFlagEnum
    {
        [Description("正常")]
        Default = 0,
        [Description("撤废")]
        WithiDrawWaste = 1
    }
}
