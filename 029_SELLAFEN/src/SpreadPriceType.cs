/*
 * Price basis for a spread: middle, own side or opposite side, with explicit values 0 to 2.
 */
namespace SELLAFEN
{
    using System.ComponentModel;

    public enum SpreadPriceType
    {
        [Description("中间价")]
        Average = 0,
        [Description("本方价")]
        Local = 1,
        [Description("对手价")]
        Rival = 2
    }
}
