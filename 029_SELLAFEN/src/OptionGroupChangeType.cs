/*
 * Kind of change to an option group, numbered from 1, so default(OptionGroupChangeType) is 0 and
 * has no name.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    public enum OptionGroupChangeType
    {
        [Description("增加")]
        Add = 1,
        [Description("修改")]
        Modify = 2,
        [Description("删除")]
        Del = 3,
        // Names other SELLAFEN parts use for these values.
        FormatChange = 4,
        AttributeChange = 5,
        Status = 6,
        Business = 7,
        NoChange = 8,
        /// <summary>
        /// Update and Create equal Modify and Add; the members above it hold new values 4 to 8.
        /// </summary>
        Update = Modify,
        Create = Add,
    }
}
