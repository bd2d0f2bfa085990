/*
 * Builds an option T-quote board. Picking an underlying loads its months, and picking a month
 * loads that month's strike rows. It then builds one display row per strike and subscribes each
 * row's call and put codes for live quotes. Three DataGrids show the same Rows collection, so row
 * i is the same strike in the call, strike and put grids. Cell texts come from the Cells table and
 * are set by reflection on properties named by side and column number; OnQuote rewrites one side
 * of a row when a quote for its code arrives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.HQ.Model;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// Option T-quote board in three grids: calls (C1..C9), strikes (CP) and puts (P1..P9), one
    /// row per strike of the chosen month, following live quotes.
    /// </summary>
    public class TQuotesVm : ViewModelBase
    {
        /// <summary>The quote of each cell, C1/P1 to C9/P9, with its heading's string key.</summary>
        private static readonly Tuple<string, Func<RspQryHQSnapshot, string>>[] Cells =
        {
            Tuple.Create<string, Func<RspQryHQSnapshot, string>>("strLatestPrice", s => Price(s, s.LastPx, s.BusinessAmount)),
            Tuple.Create<string, Func<RspQryHQSnapshot, string>>("strChange", s => Price(s, s.PxChange, s.BusinessAmount)),
            Tuple.Create<string, Func<RspQryHQSnapshot, string>>("strHQChangePercent", s => s.PxChangeRate.ToString("F2")),
            Tuple.Create<string, Func<RspQryHQSnapshot, string>>("strHQBid", s => Price(s, s.BuyPx, s.BuyAmount)),
            Tuple.Create<string, Func<RspQryHQSnapshot, string>>("strHQBidVol", s => s.BuyAmount.ToString()),
            Tuple.Create<string, Func<RspQryHQSnapshot, string>>("strHQAsk", s => Price(s, s.SalePx, s.SaleAmount)),
            Tuple.Create<string, Func<RspQryHQSnapshot, string>>("strHQAskVol", s => s.SaleAmount.ToString()),
            Tuple.Create<string, Func<RspQryHQSnapshot, string>>("strTotalAmount", s => s.BusinessAmount.ToString()),
            Tuple.Create<string, Func<RspQryHQSnapshot, string>>("strHQOpenInterest", s => s.HoldAmount.ToString()),
        };

        /// <summary>
        /// One subscriber serves every month shown. SelectedMonth cancels and re-requests its
        /// subscriptions, and its QuoteReceived handler is set once in the constructor.
        /// </summary>
        private readonly QuoteSubscriber subscriber = new QuoteSubscriber() { Subscriber = "TQuotesVm" };

        /// <summary>The strikes of the month shown, in row order.</summary>
        private List<TQuoteStrikeRow> strikes = new List<TQuoteStrikeRow>();

        public TQuotesVm()
        {
            // The handler is attached before SelectedUnderlying is set below, because that setter
            // cascades into SelectedMonth, which already subscribes quotes.
            subscriber.QuoteReceived = OnQuote;
            Rows = new ObservableCollection<DisplayTQuote>();
            Underlyings = PublicDataService.GetInstance().GetUnderlyingCodes();
            // With no underlyings this is null, and the setter then gives Months an empty
            // collection.
            SelectedUnderlying = Underlyings.FirstOrDefault();
        }

        public ObservableCollection<OptionUnderlying> Underlyings
        {
            get { return GetValue(() => Underlyings); }
            set { SetValue(() => Underlyings, value); }
        }

        public OptionUnderlying SelectedUnderlying
        {
            get { return GetValue(() => SelectedUnderlying); }
            set
            {
                SetValue(() => SelectedUnderlying, value);
                // Replacing the underlying replaces the month list and then selects its first
                // month, which rebuilds the rows and resubscribes.
                Months = value == null ? new ObservableCollection<OptionMonth>() : PublicDataService.GetInstance().GetOptionMonth(value.SubjectCode);
                SelectedMonth = Months.FirstOrDefault();
            }
        }

        public ObservableCollection<OptionMonth> Months
        {
            get { return GetValue(() => Months); }
            set { SetValue(() => Months, value); }
        }

        public OptionMonth SelectedMonth
        {
            get { return GetValue(() => SelectedMonth); }
            set
            {
                SetValue(() => SelectedMonth, value);
                // The cancel comes first so the previous month's codes are dropped before the new
                // rows are built. The new codes are subscribed only after Rows is rebuilt, so
                // OnQuote finds rows to update. A strike with only a call or only a put adds just
                // the code it has.
                ClientService.GetInstance().ReqCancelSubHqList(subscriber, null);
                strikes = NTQuotesVm.GetStrikeRows(value);
                Rows = new ObservableCollection<DisplayTQuote>(strikes.Select(BuildRow));
                ClientService.GetInstance().ReqSubHqList(subscriber,
                    strikes.SelectMany(r => new[] { r.Call, r.Put }).Where(s => s != null).ToList());
            }
        }

        public ObservableCollection<DisplayTQuote> Rows
        {
            get { return GetValue(() => Rows); }
            set { SetValue(() => Rows, value); }
        }

        /// <summary>
        /// Gives the call grid the C columns, the strike grid the CP column and the put grid the P
        /// columns, all showing the rows of the board.
        /// </summary>
        public void InitUpDownDatagrid(DataGrid up, DataGrid mid, DataGrid down)
        {
            AddColumns(up, "C");
            mid.AutoGenerateColumns = false;
            mid.Columns.Add(new DataGridTextColumn() { Header = ResourceUtility.LoadString("strExePrice"), Binding = new Binding("CPTxt") });
            // Each grid binds ItemsSource by path to Rows on its own data context, so all three
            // show the same rows in the same order. The strike grid gets only the CP column.
            mid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Rows"));
            AddColumns(down, "P");
        }

        /// <summary>The row of one strike, every cell holding its quote's text.</summary>
        private static DisplayTQuote BuildRow(TQuoteStrikeRow strike)
        {
            var row = new DisplayTQuote();
            RspQryHQSnapshot any = strike.Call ?? strike.Put;
            // The strike text comes from the call if present, else the put, with Digits decimals.
            // For example, ExePrice 2.5 with Digits 3 gives "2.500".
            row.CPTxt = any.ExePrice.ToString("F" + any.Digits);
            SetCells(row, "C", strike.Call);
            SetCells(row, "P", strike.Put);
            return row;
        }

        private static void SetCells(DisplayTQuote row, string side, RspQryHQSnapshot code)
        {
            for (int i = 0; i < Cells.Length; i++)
            {
                // A missing side shows "-" in all nine cells. For example, side "P" with i = 2
                // writes PxChangeRate with two decimals to P3Txt.
                typeof(DisplayTQuote).GetProperty(side + (i + 1) + "Txt").SetValue(row, code == null ? "-" : Cells[i].Item2(code));
                // Headers are written into each row too, from the same string keys the grid
                // columns use.
                typeof(DisplayTQuote).GetProperty(side + (i + 1) + "Header").SetValue(row, ResourceUtility.LoadString(Cells[i].Item1));
            }
        }

        /// <summary>A price shows "-" while nothing stands behind it (no volume).</summary>
        private static string Price(RspQryHQSnapshot code, double price, double amount)
        {
            // Latest price and change depend on BusinessAmount, bid on BuyAmount and ask on
            // SaleAmount. An amount of 0 gives "-", while price 3.5 with Digits 2 and an amount of
            // 10 gives "3.50".
            return amount < 1e-6 ? "-" : price.ToString("F" + code.Digits);
        }

        private void AddColumns(DataGrid grid, string side)
        {
            grid.AutoGenerateColumns = false;
            for (int i = 0; i < Cells.Length; i++)
            {
                grid.Columns.Add(new DataGridTextColumn()
                {
                    Header = ResourceUtility.LoadString(Cells[i].Item1),
                    Binding = new Binding(side + (i + 1) + "Txt")
                });
            }
            grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Rows"));
        }

        private void OnQuote(RspQryHQSnapshot hq)
        {
            // Local references keep the loop on one pair of lists even if SelectedMonth replaces
            // strikes and Rows meanwhile. The loop stops at the shorter of the two because they
            // are reassigned at different moments.
            List<TQuoteStrikeRow> shown = strikes;
            List<DisplayTQuote> rows = Rows.ToList();
            for (int i = 0; i < shown.Count && i < rows.Count; i++)
            {
                // Every row is checked, calls before puts. A matching code rewrites that whole
                // side of the row from the new snapshot.
                if (shown[i].Call != null && shown[i].Call.Code == hq.Code)
                {
                    SetCells(rows[i], "C", hq);
                }
                else if (shown[i].Put != null && shown[i].Put.Code == hq.Code)
                {
                    SetCells(rows[i], "P", hq);
                }
            }
        }
    }
}
