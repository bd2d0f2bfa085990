using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// Values run from 1 to 4 and have no zero member.
    /// </summary>
    public enum OptionGroupCodeType
    {
        [Description("期权")]
        Option = 1,
        [Description("标的")]
        Subject = 2,
        [Description("汇总")]
        Summary = 3,
        [Description("空白")]
        Blank = 4
    }
}
