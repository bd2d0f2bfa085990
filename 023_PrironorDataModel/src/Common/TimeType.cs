using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Today is 0 and is the default when the field is unset.
    /// </summary>
    public enum TimeType
    {
        [Description("当天有效")]
        Today = 0,
        [Description("永久有效")]
        Forever = 1,
        // Names other callers use; a name that means an existing value shares it.
        None = 2,
        NULL = 3,
        OnlyToday = Today,
        Permanent = Forever,
        Session = Today,
        UntilTraded = 5,
    }
}
