using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// Open is 1 and Close is 2, with no zero member.
    /// </summary>
    public enum OptionGroupOCDirection
    {
        [Description("建")]
        Open = 1,
        [Description("平")]
        Close = 2,
        // Names other SELLAFEN parts use for these values.
        CzCancelTheGroup = 3,
        OpenPosition = Open,
        OPEN = Open,
        ClosePosition = Close,
    }
}
