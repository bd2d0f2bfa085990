using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// Values start at 1, matching the group numbers in the labels.
    /// </summary>
    public enum OptionGroupID
    {
        [Description("组合1")]
        OptionGroup1 = 1,
        [Description("组合2")]
        OptionGroup2 = 2,
        // Names other SELLAFEN parts use for these values.
        Group1 = OptionGroup1,
        COMB_ZERO = OptionGroup1,
        COMB_ONE = OptionGroup2,
    }
}
