using System.Collections.Generic;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    ///  保值反向计算计算参数
    /// </summary>
    public class CheckParam
    {
        /// <summary>
        /// 开仓波动率
        /// </summary>
        public double OpenIV { get; set; }

        /// <summary>
        /// 平仓波动率
        /// </summary>
        public double CloseIV { get; set; }

        /// <summary>
        /// 最新波动率
        /// </summary>
        public double LastIV { get; set; }

        /// <summary>
        /// 开仓获利/亏损
        /// </summary>
        public double OpenPayoffs { get; set; }

        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double ClosePayoffs { get; set; }

        /// <summary>
        /// 最新盈亏
        /// </summary>
        public double LastPayoffs { get; set; }

        /// <summary>
        /// 开仓价差
        /// </summary>
        public double OpenPriceSpread { get; set; }

        /// <summary>
        /// 平仓价差
        /// </summary>
        public double ClosePriceSpread { get; set; }

        /// <summary>
        /// 最新价差
        /// </summary>
        public double LastPriceSpread { get; set; }

        /// <summary>
        /// 策略的条款评审组合
        /// </summary>
        public List<OTGroupCode> GroupCodes { get; set; }
    }
}
