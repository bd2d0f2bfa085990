/*
 * Shows an option T-quote board that follows live quotes. The constructor picks the first
 * underlying, and a chain of setters runs from there: the underlying's setter loads its months and
 * picks the first, and the month's setter calls LoadRows. LoadRows pairs calls and puts by strike
 * into rows and gives each row the underlying's last price. It then subscribes the shown contracts
 * and the underlying through the one subscriber kept for the view's lifetime. OnQuote is that
 * subscriber's callback and routes each pushed quote to the rows it belongs to.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.HQ.Model;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// Option T-quote board: choose an underlying and a month; one row per strike with the call on
    /// the left and the put on the right, following live quotes.
    /// </summary>
    public class NTQuotesVm : ViewModelBase
    {
        private readonly QuoteSubscriber subscriber = new QuoteSubscriber() { Subscriber = "NTQuotesVm" };

        public NTQuotesVm()
        {
            TQuoteIndex = TQuoteIndex.INDEX_QUOTE;
            // The callback is set before the first underlying is picked below, so quotes
            // subscribed by that first load already reach OnQuote.
            subscriber.QuoteReceived = OnQuote;
            Rows = new ObservableCollection<TQuoteDisplayInfo>();
            Underlyings = PublicDataService.GetInstance().GetUnderlyingCodes();
            SelectedUnderlying = Underlyings.FirstOrDefault();
        }

        /// <summary>The page of columns shown (quote, index, risk, contract data, custom).</summary>
        public TQuoteIndex TQuoteIndex
        {
            get { return GetValue(() => TQuoteIndex); }
            set { SetValue(() => TQuoteIndex, value); }
        }

        public ObservableCollection<OptionUnderlying> Underlyings
        {
            get { return GetValue(() => Underlyings); }
            set { SetValue(() => Underlyings, value); }
        }

        /// <summary>Choosing an underlying lists its months and shows the nearest.</summary>
        public OptionUnderlying SelectedUnderlying
        {
            get { return GetValue(() => SelectedUnderlying); }
            set
            {
                SetValue(() => SelectedUnderlying, value);
                // A null underlying gives an empty month list, so SelectedMonth becomes null and
                // LoadRows empties the board.
                Months = value == null ? new ObservableCollection<OptionMonth>() : PublicDataService.GetInstance().GetOptionMonth(value.SubjectCode);
                SelectedMonth = Months.FirstOrDefault();
            }
        }

        public ObservableCollection<OptionMonth> Months
        {
            get { return GetValue(() => Months); }
            set { SetValue(() => Months, value); }
        }

        /// <summary>Choosing a month shows its strikes.</summary>
        public OptionMonth SelectedMonth
        {
            get { return GetValue(() => SelectedMonth); }
            set
            {
                SetValue(() => SelectedMonth, value);
                // LoadRows runs on every set, even when the same month is set again, so rows and
                // subscriptions are rebuilt each time.
                LoadRows(value);
            }
        }

        /// <summary>Rows of the board, lowest strike first.</summary>
        public ObservableCollection<TQuoteDisplayInfo> Rows
        {
            get { return GetValue(() => Rows); }
            set { SetValue(() => Rows, value); }
        }

        /// <summary>Calls and puts of a month paired by strike.</summary>
        public static List<TQuoteStrikeRow> GetStrikeRows(OptionMonth month)
        {
            if (month == null)
            {
                return new List<TQuoteStrikeRow>();
            }
            var service = PublicDataService.GetInstance();
            return TQuoteStrikeRow.Pair(service.GetOneMUpOption(month), service.GetOneMDownOption(month));
        }

        private void LoadRows(OptionMonth month)
        {
            // Cancels through the same subscriber before the new month's codes are subscribed at
            // the end of the method.
            ClientService.GetInstance().ReqCancelSubHqList(subscriber, null);

            // Null when there is no month or no snapshot is found; rows then get no underlying
            // price and the underlying is not subscribed.
            RspQryHQSnapshot underlying = month == null ? null : PublicDataService.GetInstance().GetLastHQ(month.InstrumentID, "");
            var rows = new ObservableCollection<TQuoteDisplayInfo>();
            var codes = new List<RspQryHQSnapshot>();
            foreach (TQuoteStrikeRow strike in GetStrikeRows(month))
            {
                var row = new TQuoteDisplayInfo();
                row.ExePriceNum = strike.ExePrice;
                // The month is never null here: a null month gives no strike rows, so the loop
                // body never runs.
                row.CurrMonth = month.month;
                row.UnderlyingCode = month.InstrumentID;
                // A strike may have only one side; the other half of the row stays unset and only
                // the present contracts are subscribed.
                if (strike.Call != null)
                {
                    row.SetCall(strike.Call);
                    codes.Add(strike.Call);
                }
                if (strike.Put != null)
                {
                    row.SetPut(strike.Put);
                    codes.Add(strike.Put);
                }
                if (underlying != null)
                {
                    row.UnderlyingLastPrice = underlying.LastPx;
                    row.UpdateUnderlyingPrice(underlying.LastPx);
                }
                rows.Add(row);
            }
            Rows = rows;

            if (underlying != null)
            {
                codes.Add(underlying);
            }
            ClientService.GetInstance().ReqSubHqList(subscriber, codes);
        }

        /// <summary>A quote of a shown contract refreshes its side of the row; the underlying's
        /// quote refreshes the in/out of the money shading of every row.</summary>
        private void OnQuote(RspQryHQSnapshot hq)
        {
            // ToList walks a copy, so the loop is not affected if Rows is replaced meanwhile. A
            // code that matches a row's call skips the put and underlying checks. The underlying
            // branch hits every row, since all rows share the month's UnderlyingCode: with 20
            // strikes, one underlying push updates 20 rows.
            foreach (TQuoteDisplayInfo row in Rows.ToList())
            {
                if (row.CallCode == hq.Code)
                {
                    row.SetCall(hq);
                }
                else if (row.PutCode == hq.Code)
                {
                    row.SetPut(hq);
                }
                else if (row.UnderlyingCode == hq.Code)
                {
                    row.UnderlyingLastPrice = hq.LastPx;
                    row.UpdateUnderlyingPrice(hq.LastPx);
                }
            }
        }
    }
}
