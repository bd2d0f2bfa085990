/*
 * One constituent of an ETF basket, as held in ETFDetailInfoResponse.Complist: code, name, market,
 * amount, and a replace flag with its ratio and balance, all plainly settable.
 */
using System;
using System.Runtime.CompilerServices;

namespace SELLAFEN
{
    public class EtfComponentInfo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EtfComponentInfo()
        {
        }
        public String ComponentCode { get; set; }
        public String ComponentName { get; set; }
        public Int64 ComponentAmount { get; set; }
        public Char ReplaceFlag { get; set; }
        public Double ReplaceRatio { get; set; }
        public Double ReplaceBalance { get; set; }
        public String ComponentMarket { get; set; }
    }
}
