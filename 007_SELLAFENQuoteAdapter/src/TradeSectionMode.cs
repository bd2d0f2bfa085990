namespace SELLAFEN.QuoteAdapter
{
    /// <summary>
    /// 交易时段类型
    /// </summary>
    public enum TradeSectionMode
    {
        /// <summary>
        /// 日盘
        /// </summary>
        DaytimePlate,
        /// <summary>
        /// 夜盘
        /// </summary>
        NightPlate,
        /// <summary>
        /// 跨日夜盘
        /// </summary>
        NightPlateAcrossTheDay
    }
}
