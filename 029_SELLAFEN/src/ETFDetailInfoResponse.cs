/*
 * An ETF detail record carried as a Response: fund-level fields such as codes, trading days, cash
 * balances, net values and maximums, plus Complist with one EtfComponentInfo per constituent. All
 * members are plain auto-properties with no validation or derived values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace SELLAFEN
{
    public class ETFDetailInfoResponse : Response
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ETFDetailInfoResponse()
        {
        }
        public String ETFCode { get; set; }
        public String ETFCode1 { get; set; }
        public String ETFCode2 { get; set; }
        public String ETFCode3 { get; set; }
        public String ETFCode4 { get; set; }
        public Double MaxCashRatio { get; set; }
        public String ETFName { get; set; }
        public String ETFComName { get; set; }
        public Int32 TradingDay { get; set; }
        public Int32 PreTradingDay { get; set; }
        public Double PreCashBalance { get; set; }
        public Double NavperCu { get; set; }
        public Double Nav { get; set; }
        public Double CashBalance { get; set; }
        public Char Status { get; set; }
        public Double AllotMax { get; set; }
        public Double ReedemMax { get; set; }
        public Int32 MintradeUnit { get; set; }
        public bool Publish { get; set; }

        /// <summary>
        /// Null on a new instance until a caller assigns a list, so readers must check before
        /// iterating.
        /// </summary>
        public List<EtfComponentInfo> Complist { get; set; }
    }
}
