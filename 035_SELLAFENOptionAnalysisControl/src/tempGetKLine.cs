/*
 * Writes one-minute bars for a fixed list of instruments to the console. saveKline calls OneSave
 * once for each instrument with the same end date, and each call asks the quote adapter for bars
 * and prints one comma-separated line per bar: instrument, date, high, open, low, close.
 */
using System;
using IUV.Common.Models;
using IUV.Core;

namespace SELLAFEN.OptionAnalysisControl
{
    public class tempGetKLine
    {
        public static void saveKline()
        {
            OneSave("DCE.i1705", "20140715");
            OneSave("CZCE.TA511", "20140715");
            OneSave("CZCE.ME511", "20140715");
            OneSave("CZCE.MA511", "20140715");
            OneSave("CZCE.FG511", "20140715");
            OneSave("CZCE.CF511", "20140715");
            OneSave("CZCE.AP511", "20140715");
            OneSave("CZCE.TA512", "20140715");
        }

        private static void OneSave(string instrumentId, string endDate)
        {
            // Output goes only to the console; no file is written.
            foreach (var kLineInfo in IuvContext.QuoteAdapter.GetKLineByOffset(
                        instrumentId,
                        endDate,
                        KLinePeriod.Minute1,
                        0,
                        -1,
                        200,
                        SearchDirection.Forward,
                        RightRecoveryMode.ByDate, null))
            {
                // The price columns are in the order high, open, low, close, not open first.
                System.Console.WriteLine(String.Format("{0},{1},{2},{3},{4},{5}", instrumentId, kLineInfo.Date, kLineInfo.HighPrice, kLineInfo.OpenPrice, kLineInfo.LowPrice, kLineInfo.ClosePrice));
            }
        }
    }
}
