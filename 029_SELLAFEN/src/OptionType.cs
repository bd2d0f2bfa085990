using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// Call is 0 and Put is 1.
    /// </summary>
    public enum OptionType
    {
        [Description("看涨")]
        CALL,
        [Description("看跌")]
        PUT,
        // Names other SELLAFEN parts use for these values.
        Call = CALL,
        C = CALL,
        认购 = CALL,
        Put = PUT,
    }
}
