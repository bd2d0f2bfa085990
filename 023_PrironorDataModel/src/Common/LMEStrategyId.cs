namespace Prironor.DataModel.Common
{
    /// <summary>
    /// LME的策略ID
    /// </summary>
    public class LMEStrategyId
    {
        #region member variables
        /// <summary>
        /// 市场价差
        /// </summary>
        public static string MarketSpread = "0";

        /// <summary>
        /// 期限价差
        /// </summary>
        public static string CalendarSpread = "1";

        /// <summary>
        /// 跨市价差
        /// </summary>
        public static string CrossArbitrage = "2";
        #endregion
    }
}
