namespace SELLAFEN
{
    using System.ComponentModel;

    /// <summary>
    /// Span of days, where each value is the day count minus one; for example TwoDay is 1 and Today
    /// is 0.
    /// </summary>
    public enum TimeSpanMode
    {
        [Description("当日")]
        Today = 0,
        [Description("2日")]
        TwoDay = 1,
        [Description("3日")]
        ThreeDay = 2,
        [Description("4日")]
        FourDay = 3,
        [Description("5日")]
        FiveDay = 4
    }
}
