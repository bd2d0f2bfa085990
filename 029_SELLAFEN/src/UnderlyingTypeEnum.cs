namespace SELLAFEN
{
    using System.ComponentModel;

    /// <summary>
    /// Values are fixed explicitly, so stored codes for each instrument kind stay stable if members
    /// move.
    /// </summary>
    public enum UnderlyingTypeEnum
    {
        [Description("股票")]
        Stock = 0,
        [Description("期货")]
        Futures = 1,
        [Description("期权")]
        Options = 2,
        [Description("基金")]
        Fund = 3,
        [Description("债券")]
        Bond = 4
    }
}
