/*
 * Holds plain data for option calculations. One class keeps a single option contract's settings,
 * and an event-args class carries a key with a list of aggregated calculation responses to event
 * subscribers.
 */
using IUV.Adapter.Quote;
using IUV.Core;
using IUV.Models.Quote;
using System;
using System.Collections.Generic;

namespace SELLAFEN.CalculateModule
{
    public class CMOptionContractInfo
    {
        public string OptionCode { get; set; }

        /// <summary>
        ///     标的代码
        /// </summary>
        public string UnderlyingCode { get; set; }

        /// <summary>
        /// 期权交易所代码
        /// </summary>
        public string OptionMarketCode { get; set; }
        /// <summary>
        /// 标的交易所代码
        /// </summary>
        public string UnderlyingMarketCode { get; set; }

        /// <summary>
        ///     交易单位
        /// </summary>
        public int Multiplier { get; set; }

        public double RiskFreeRate { get; set; }

        public double StrikePrice { get; set; }

        public int CalendarDaysRemaining { get; set; }

        public OptionType Type { get; set; }

        public OptionStyle Style { get; set; }

        public double ImpliedDividend { get; set; }

        public double PriceTick { get; set; }
    }

    public class CMOptionEventArgs : EventArgs
    {
        /// <summary>
        /// Sets key to an empty string and the result list to an empty list, so a new instance has
        /// no null members; both setters stay public and can replace them later.
        /// </summary>
        public CMOptionEventArgs()
        {
            key = "";
            OptionCalcRes = new List<CMOptionAggregationCalcResponse>();
        }

        public string key { get; set; }
        public List<CMOptionAggregationCalcResponse> OptionCalcRes { get; set; }
    }
}
