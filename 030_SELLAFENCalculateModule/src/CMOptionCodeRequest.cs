using System;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 期权合约行情请求参数
    /// </summary>
    public class CMOptionCodeRequest
    {
        /// <summary>
        /// 期权合约代码
        /// </summary>
        public String OptionCode { get; set; }

        /// <summary>
        /// 标的资产最新价
        /// </summary>
        public  Double UnderlyingLastPrice { get; set; }

        /// <summary>
        /// 标的资产买价
        /// </summary>
        public Double UnderlyingBuyPrice { get; set; }

        /// <summary>
        /// 标的资产卖价
        /// </summary>
        public Double UnderlyingSellPrice { get; set; }

        /// <summary>
        /// 期权合约最新价
        /// </summary>
        public Double LastPrice { get; set; }

        /// <summary>
        /// 期权合约买价
        /// </summary>
        public  Double BuyPrice { get; set; }

        /// <summary>
        /// 期权合约卖价
        /// </summary>
        public Double SellPrice { get; set; }


    }
}
