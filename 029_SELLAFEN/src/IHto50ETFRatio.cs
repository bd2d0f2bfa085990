/*
 * Computes a ratio once and caches it in a static property. GetRatio fetches two quote snapshots
 * through the shared quote adapter: one for 510050, and one for the contract that GetFirstStok
 * picks from a sorted 510050 list. The ratio is a fixed multiplier times the contract's last
 * price, divided by the 510050 last price. The small private methods only supply the constant
 * strings and the multiplier for those calls.
 */
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SELLAFEN
{
    /// <summary>
    /// 计算50ETF比例
    /// </summary>
    public static class IHto50ETFRatio
    {
        /// <summary>
        /// 比例
        /// </summary>
        public static double RatioValue
        {
            get;
            private set;
        }

        private static string HSTC()
        {
            return "IH";
        }

        private static string IH01()
        {
            return "IH01";
        }

        private static string SSE()
        {
            return "SZSE";
        }

        private static string C510050()
        {
            return "510050";
        }


        /// <summary>
        /// 获得主力的股票
        /// </summary>
        /// <returns></returns>
        private static string GetFirstStok()
        {
            string MainProdCode = "";
            // Of the entries returned, the first one is kept whose first letters-then-digits run
            // in ProdCode, uppercased, equals IH01. For example, "ih01" passes, while "IH2306"
            // yields "IH2306" and fails.
            var List = IUV.Core.IuvContext.QuoteAdapter.GetSortGroup(null, new List<string>() { C510050() }, IUV.Common.Models.SpecialMarker.CTPOIOutQuoteSample, DateTime.Now.ToShortDateString(), null, 0, 100, IUV.Common.Models.SortType.By24Chg);

            //筛选
            var MainQC = List.FirstOrDefault(p => System.Text.RegularExpressions.Regex.Match(p.ProdCode, @"[A-Za-z]+[0-9]+").ToString().ToUpper() == IH01().ToUpper());

            if (MainQC != null)
            {
                MainProdCode = MainQC.ProdCode;
            }
            // This is an empty string when no entry matches.
            return MainProdCode;
        }

        private static int HSHPrice()
        {
            return 300;
        }

        /// <summary>
        /// 获得比例
        /// </summary>
        /// <returns></returns>
        public static double GetRatio()
        {
            //如果比例不存在计算比例
            if (RatioValue == 0)
            {
                // Zero means the ratio has not been computed yet. Any exception from the lookups
                // or the arithmetic is swallowed and leaves the ratio at 0, so the next call tries
                // again.
                try
                {
                    var QC510050 = IUV.Core.IuvContext.QuoteAdapter.GetSnapshot(C510050().ToUpper(), SSE().ToUpper());


                    var QCIH01 = IUV.Core.IuvContext.QuoteAdapter.GetSnapshot(GetFirstStok().ToUpper(), C510050().ToUpper());


                    // Prices are cast to double first, so a zero 510050 price gives Infinity
                    // instead of an exception, and that nonzero value stays cached. For example,
                    // with a contract price of 3.0 and a 510050 price of 2.5: 300 × 3.0 / 2.5 =
                    // 360.
                    RatioValue = HSHPrice() * (double)QCIH01.LastPrice / (double)QC510050.LastPrice;
                }
                catch (Exception)
                {

                }


                return RatioValue;
            }

            return RatioValue;

        }
    }
}
