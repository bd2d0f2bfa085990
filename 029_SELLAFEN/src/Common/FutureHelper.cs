/*
 * Reads futures trading hours and contract units from the quote adapter. GetFutureTime and
 * IsTradeTime both take a contract's snapshot and use its market's trade sections: the first
 * copies them into begin/end periods, and the second classifies a moment as inside a section,
 * inside a gap between sections, or neither. GetMultiplierChangedUnit finds a snapshot for the
 * product and combines its lot size with the code property's price step. The only shared state is
 * a static dictionary of sections keyed by contract code, which IsTradeTime checks before it asks
 * for a snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IUV.Common.Models;
using IUV.Core;
using System.Text.RegularExpressions;
namespace SELLAFEN.Common
{
    public static class FutureHelper
    {
        private static Dictionary<String, IList<TradeSection>> _beendeMarketDictionary = new Dictionary<string, IList<TradeSection>>();

        #region 
        /// <summary>
        /// 从QC获取合约交易时间
        /// </summary>
        /// <param name="ContractCode"></param>
        /// <param name="MarketCode"></param>
        /// <returns></returns>
        public static List<TradeTimePeriod> GetFutureTime(string ContractCode, string MarketCode)
        {
            List<TradeTimePeriod> list = new List<TradeTimePeriod>();
            // Exceptions from the snapshot lookup are not caught here, unlike in IsTradeTime;
            // sections are copied in the order the snapshot lists them.
            var snapShot = QuoteHelper.GetSnapshot(ContractCode, MarketCode);
            //交易时间段
            var quoteTime = snapShot.MarketInfo.TradeSections;
            foreach (var time in quoteTime) {
                TradeTimePeriod timePeriod = new TradeTimePeriod();
                timePeriod.BeginTime = time.OpenTime;
                timePeriod.EndTime = time.CloseTime;
                list.Add(timePeriod);
            }

            return list;
        }

        /// <summary>
        /// 从QC获取合约交易时间段
        /// </summary>
        /// <param name="ContractCode">合约号</param>
        /// <param name="MarketCode">市场代码</param>
        /// <param name="dateTime">日期</param>
        /// <returns>
        /// true:该日期在交易时间内
        /// false:不在交易时间内
        /// null:未维护该市场
        /// </returns>
        public static bool? IsTradeTime(string ContractCode, string MarketCode, DateTime dateTime)
        {
            IList<TradeSection> list = null;
            // Only the contract code is the key, so one entry serves that code under any market
            // code.
            if (_beendeMarketDictionary.ContainsKey(ContractCode)) {
                list = _beendeMarketDictionary[ContractCode];
            } else {
                // Any exception from fetching the snapshot or reading its sections, including a
                // missing MarketInfo, yields null, the "market not maintained" result.
                try {
                    var snapShot = QuoteHelper.GetSnapshot(ContractCode, MarketCode);
                    //交易时间段
                    list = snapShot.MarketInfo.TradeSections;
                }
                catch (Exception) {

                    return null;
                }

            }
            List<TradeSection> isTradeSection = new List<TradeSection>();
            List<TradeSection> unTradeSection = new List<TradeSection>();

            var length = list.Count();
            // Every section is copied into the trading list, and from the second section on, the
            // gap from the previous close to this open goes into the non-trading list; for
            // sections 540–690 and 810–900 that gives the gap 690–810.
            for (int i = 0; i < length; i++) {
                if (i == 0) {
                    TradeSection temp = new TradeSection();
                    temp.OpenMinutes = list[i].OpenMinutes;
                    temp.CloseMinutes = list[i].CloseMinutes;
                    isTradeSection.Add(temp);
                } else {
                    TradeSection temp = new TradeSection();
                    temp.OpenMinutes = list[i].OpenMinutes;
                    temp.CloseMinutes = list[i].CloseMinutes;
                    isTradeSection.Add(temp);

                    TradeSection temp1 = new TradeSection();
                    temp1.OpenMinutes = list[i - 1].CloseMinutes;
                    temp1.CloseMinutes = list[i].OpenMinutes;
                    unTradeSection.Add(temp1);
                }
            }


            // This count is compared with the sections' minute values, so it must be on the same
            // scale.
            var zeroTime = DateTimeHelper.GetZeroTimeCount(dateTime);

            foreach (var item in isTradeSection) {
                // Bounds are strict. With the sections above, 600 returns true and 700 falls in
                // the gap and returns false. Exactly 540 or 690, anything before the first open or
                // after the last close, and an empty section list all reach the final null.
                if (zeroTime > item.OpenMinutes && zeroTime < item.CloseMinutes) {
                    return true;
                }
            }
            foreach (var item in unTradeSection) {
                if (zeroTime > item.OpenMinutes && zeroTime < item.CloseMinutes) {
                    return false;
                }
            }

            return null;

        }
        
        public static MultiplierChangedUnit GetMultiplierChangedUnit(string ContractCode, string MarketCode)
        {
            MultiplierChangedUnit result = new MultiplierChangedUnit();
            List<TradeTimePeriod> list = new List<TradeTimePeriod>();
            // Takes the first 100 products of the market ordered by contract multiplier and
            // matches on the leading letter group of the code, compared case-insensitively. For
            // example, "rb2405" matches any product whose letters are "RB". When none of them
            // matches, the contract's own snapshot is used.
            var quoteSnap = ((IUV.Adapter.Quote.IQuoteBase)IuvContext.QuoteAdapter).GetSortGroup(null, new List<string>() { MarketCode },
                           IUV.Common.Models.SpecialMarker.HasSharePerHand, "ContractMultiplier", null, 0, 100, IUV.Common.Models.SortType.Descending,
                           null).FirstOrDefault(qs => Regex.Match(qs.ProdCode, "[a-zA-Z]+").ToString().ToUpper() == Regex.Match(ContractCode, "[a-zA-Z]+").ToString().ToUpper().ToUpper())
                           ?? IuvContext.QuoteAdapter.GetSnapshot(ContractCode, MarketCode);
            // When the match came from the sorted group, these units belong to that product's
            // snapshot rather than to ContractCode itself.
            result.ContractMultiplier = quoteSnap.SharesPerHand;
            var codeProperty = ((IUV.Adapter.Quote.IQuoteBase)IuvContext.QuoteAdapter).GetCodeProperty(new List<QuoteCode>() {
                  new QuoteCode(quoteSnap.ProdCode,quoteSnap.MarketCode)
             });
            // For a MinMove of 1 and a PriceScaleUnit of "10", the changed unit is 10. First
            // throws if no code property comes back, and double.Parse uses the current culture and
            // throws on text that is not a number.
            result.ChangedUnit = codeProperty.First().MinMove * Double.Parse(codeProperty.First().PriceScaleUnit);
            return result;
        }
        #endregion
    }
}
