using System;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 先物交易所的委托属性
    /// </summary>
    public static class EntrustProp
    {
        #region 期货属性
        /// <summary>
        /// 限价
        /// </summary>
        public static String LimitOrder = "F0";

        /// <summary>
        /// 市价
        /// </summary>
        public static String MarketOrder = "F1";

        /// <summary>
        /// 止损
        /// </summary>
        public static String StopLossOrder = "F2";

        /// <summary>
        /// 止盈
        /// </summary>
        public static String StopProfitOrder = "F3";

        /// <summary>
        /// 限价止损
        /// </summary>
        public static String LimitLossOrder = "F4";

        /// <summary>
        /// 限价止盈
        /// </summary>
        public static String LimitProfit = "F5";

        /// <summary>
        /// 市价止损
        /// </summary>
        public static String StopLoss = "F6";

        /// <summary>
        /// 组合委托
        /// </summary>
        public static String CombOrder = "F7";

        /// <summary>
        /// TAS委托
        /// </summary>
        public static String TasOrder = "F9";

        /// <summary>
        /// 品种间套利确认
        /// </summary>
        public static String InterArbitrageConfirm = "FA";

        /// <summary>
        /// 持仓对冲确认
        /// </summary>
        public static String HoldHedgeConfirm = "FB";

        /// <summary>
        /// 请求询价
        /// </summary>
        public static String RequestInquiry = "FC";

        /// <summary>
        /// 期权行权
        /// </summary>
        public static String OptionRightExercise = "FD";

        /// <summary>
        /// 期权放弃
        /// </summary>
        public static String OptionRightGiveUp = "FE";

        /// <summary>
        /// 双边报价
        /// </summary>
        public static String BilateralQuota = "FF";

        /// <summary>
        /// 五档报价
        /// </summary>
        public static String FiveQuote = "FG";

        /// <summary>
        /// 最优价委托
        /// </summary>
        public static String BestPrice = "FH";
        #endregion

        #region 证券属性
        /// <summary>
        /// 普通限价委托
        /// </summary>
        public static String SecuLimitOrder = "0";

        /// <summary>
        /// 对手方最优价格
        /// </summary>
        public static String SecuCounterPartyBestPrice = "Q";

        /// <summary>
        /// 本方最优价格
        /// </summary>
        public static String SecuSelfPartyBestPrice = "S";

        /// <summary>
        /// 最优五档即时成交剩余撤销
        /// </summary>
        public static String SecuBestFivePriceToLimit = "R";

        /// <summary>
        /// 最优五档即时成交剩余转限价
        /// </summary>
        public static String SecuBestFivePriceFAK = "U";

        /// <summary>
        /// 即时成交剩余撤销
        /// </summary>
        public static String SecuMarketFAK = "T";

        /// <summary>
        /// 全部成交或撤销
        /// </summary>
        public static String SecuMarketFOK = "V";
        #endregion
    }
}
