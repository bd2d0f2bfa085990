namespace SELLAFEN
{
    using System.ComponentModel;

    /// <summary>
    /// Price that a stop loss refers to: own best, opposite best, last or middle price, with
    /// implicit values 0 to 3.
    /// </summary>
    public enum StopLossMode
    {
        [Description("本方1")]
        OwnPrice,
        [Description("对手1")]
        OpponentPrice,
        [Description("最新价")]
        LastPrice,
        [Description("中间价")]
        MiddlePrice
    }
}
