namespace SELLAFEN
{
    using System.ComponentModel;

    /// <summary>
    /// Fixed choices whose numbers appear only in the Description text. The enum value is the
    /// member's position from 0 to 8, so Ten is 6 while its text reads 10.
    /// </summary>
    public enum WaitRiskDisgustType
    {
        [Description("0.1")]
        ZeroPointOne,
        [Description("0.5")]
        ZeroPointFive,
        [Description("1")]
        One,
        [Description("2")]
        Two,
        [Description("3")]
        Three,
        [Description("5")]
        Five,
        [Description("10")]
        Ten,
        [Description("20")]
        Twenty,
        [Description("50")]
        Fourty
    }
}
