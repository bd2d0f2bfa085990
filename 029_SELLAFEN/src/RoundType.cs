using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// Ceiling, floor or rounding to nearest.
    /// </summary>
    public enum RoundType
    {
        [Description("向上取整")]
        Ceil,
        [Description("向下取整")]
        Floor,
        [Description("四舍五入")]
        Round,
        // Names other SELLAFEN parts use for these values.
        Two = 3,
    }
}
