/*
 * Keeps a live, filterable list of quotes for the current user and lets the user cancel them.
 * Query responses and pushed updates arrive through ClientService notifications. Each one is
 * merged into SrcDict under a key built from the quote system ID, broker ID, account and
 * instrument, and the merge is then replayed on the UI dispatcher into DestDict and the bound
 * Quotes collection. Pushes that carry only one side are parked in TmpDict until the other side
 * arrives or a stored quote supplies it. In FILTER_FINISH mode, quotes in a final state are
 * dropped from every store. Cancels are sent through ClientService, and their results are only
 * logged.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;


namespace Prironor.Plugin.Trade.ViewModel
{
    public class QryQuoteVm
    {
        private ObservableCollection<QryQuoteModel> _Quotes;                                                        //action raw 数据【model】
        /// <summary>
        /// Display rows keyed exactly like SrcDict, so a raw quote finds its row; entries are added
        /// and removed by SrcToDest on the dispatcher.
        /// </summary>
        private ConcurrentDictionary<string, QryQuoteModel> DestDict;        //action raw 数据
        public ConcurrentDictionary<string, RspQryQuoteField> SrcDict;       //action raw 数据
        /// <summary>
        /// Holds pushes that so far have a volume on only one side; an entry leaves once both sides
        /// are filled.
        /// </summary>
        public ConcurrentDictionary<string, RspQryQuoteField> TmpDict;     //满足rsp条件的 报价修改 暂存

        /// <summary>
        /// Default view of Quotes; FilterQuotes sets its Filter, and the filter also decides which
        /// rows CacnelAll cancels.
        /// </summary>
        public ICollectionView viewsource { get; set; }     //filter后 action 数据
        public readonly char FILTER_NORMAL = '0';
        public readonly char FILTER_FINISH = '1';
        /// <summary>
        /// Only compared with FILTER_FINISH, so any value other than '1' behaves like FILTER_NORMAL
        /// and keeps final-state quotes.
        /// </summary>
        public char FilterModel = '0';
        private bool IsFirst = true;
        public QryQuoteVm(char filtermodel = '0')
        {
            // The mode is set before InitData so that every later merge sees it.
            FilterModel = filtermodel;
            InitData();
        }


        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string Name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Name));
        }

        public UserBase CurUserBase { get; set; }

        public ObservableCollection<QryQuoteModel> Quotes
        {
            get { return _Quotes; }
            set
            {
                if (_Quotes != value)
                {
                    _Quotes = value;
                    OnPropertyChanged("Quotes");
                }
            }
        }

        /// <summary>
        /// Cancels the quote under the double-clicked grid row; every get returns a new
        /// RelayCommand.
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    ExCommandParameter item = obj as ExCommandParameter;
                    if (item == null)
                        return;

                    RoutedEventArgs e = (RoutedEventArgs)item.EventArgs;
                    DataGridRow _DataGridRow = null;
                    if (e != null)
                        _DataGridRow = DataGridPlus.GetDataGridRowByRoutedEventArgs(e);
                    if (_DataGridRow == null)
                        return;

                    QryQuoteModel dgithem = _DataGridRow.DataContext as QryQuoteModel;

                    // The stored raw quote is what CancelAction sends from; a row without a
                    // matching SrcDict entry is ignored.
                    if (SrcDict.TryGetValue(GetKey(dgithem), out RspQryQuoteField raw))
                    {
                        if (raw.IsFinalState())
                        {
                            NLogger.LogBusiError("当前状态不允许撤单", "");
                            return;
                        }
                        CancelAction(raw);
                    }
                });
            }
        }

        /// <summary>
        /// Re-sends the query for the current user; nothing happens while no user is set.
        /// </summary>
        public ICommand RefreshCommand { get { return new RelayCommand(() => { ReqQryQuote(); }); } }

        private void InitData()
        {
            Quotes = new ObservableCollection<QryQuoteModel>();
            DestDict = new ConcurrentDictionary<string, QryQuoteModel>();
            SrcDict = new ConcurrentDictionary<string, RspQryQuoteField>();
            TmpDict = new ConcurrentDictionary<string, RspQryQuoteField>();
            // Removing before adding keeps this instance's handler subscribed at most once to the
            // shared ClientService.
            ClientService.GetInstance().RspQryQuoteFieldNotify -= RspQryQuoteFieldRecv;
            ClientService.GetInstance().RspQryQuoteFieldNotify += RspQryQuoteFieldRecv;

            ClientService.GetInstance().PushQuoteFieldNotify -= PushQuoteFieldRecv;
            ClientService.GetInstance().PushQuoteFieldNotify += PushQuoteFieldRecv;

            ClientService.GetInstance().RspQuoteActionNotify -= RspQuoteActionRecv;
            ClientService.GetInstance().RspQuoteActionNotify += RspQuoteActionRecv;

            // FilterQuotes needs viewsource, so the view is taken first, and the empty filter then
            // lets every row through.
            viewsource = CollectionViewSource.GetDefaultView(Quotes);
            FilterQuotes("");
        }

        /// <summary>
        /// Empties all four stores and detaches from ClientService, so later notifications no
        /// longer reach this instance.
        /// </summary>
        public void UnLoading()
        {
            Quotes.Clear();
            DestDict.Clear();
            SrcDict.Clear();
            TmpDict.Clear();
            ClientService.GetInstance().RspQryQuoteFieldNotify -= RspQryQuoteFieldRecv;
            ClientService.GetInstance().PushQuoteFieldNotify -= PushQuoteFieldRecv;
            ClientService.GetInstance().RspQuoteActionNotify -= RspQuoteActionRecv;
        }

        /// <summary>
        /// A null user, or the same user by reference, changes nothing; a different user clears
        /// SrcDict, DestDict and Quotes and re-queries, while TmpDict is left as it is.
        /// </summary>
        public void UserChanged(UserBase userBase)
        {
            if (userBase == null)
                return;
            if (userBase != CurUserBase)
            {
                Quotes.Clear();
                DestDict.Clear();
                SrcDict.Clear();
                CurUserBase = userBase;
                ReqQryQuote();
            }
        }
        private void ReqQryQuote()
        {
            if (CurUserBase == null)
                return;
            MtObjectLocator.GetOrDefault<QryQuoteHelper>().ReqQryQuoteInfo(CurUserBase);

        }
        /// <summary>
        /// Merges one full quote into SrcDict; used both for query responses and by
        /// PushQuoteFieldRecv once a push has both sides.
        /// </summary>
        private void RspQryQuoteFieldRecv(RspQryQuoteField rsp)
        {
            if (CurUserBase == null)
                return;
            if (string.IsNullOrWhiteSpace(rsp.InstrumentID) || string.IsNullOrWhiteSpace(rsp.QuoteBrokerID))
                return;
            string key = GetKey(rsp);
            if (SrcDict.TryGetValue(key, out RspQryQuoteField raw))
            {
                // Only a change reported by Update is forwarded to the UI; the queued action reads
                // raw when it runs, so it sees the state at that time.
                if (raw.Update(rsp))
                {
                    UiUpdate(new Action(() =>
                    {
                        SrcToDest(raw);
                    }));
                }
                // In finish mode a final quote leaves SrcDict at once; when an update was queued,
                // SrcToDest also sees the final state and drops the row.
                if (raw.IsFinalState() && FilterModel == FILTER_FINISH)
                {
                    SrcDict.TryRemove(key, out raw);
                    return;
                }
            }
            else
            {
                // A new quote is stored unless it is already final in finish mode, so such quotes
                // never enter either store.
                if (!rsp.IsFinalState() || FilterModel != FILTER_FINISH)
                {
                    SrcDict.TryAdd(key, rsp);
                    UiUpdate(new Action(() =>
                    {
                        SrcToDest(rsp);
                    }));
                }
            }
        }
        /// <summary>
        /// Result of a cancel sent by CancelAction; a non-zero ErrorNo is logged as a failure, and
        /// neither case touches the stores.
        /// </summary>
        private void RspQuoteActionRecv(RspQuoteAction rsp)
        {
            if (rsp.ErrorNo != 0)
            {
                NLogger.LogBusiError($"[报价撤单失败]ErrorNo:{rsp.ErrorNo}, ErrorInfo:{rsp.ErrorInfo}", "");
                return;
            }
            NLogger.LogBusiInfo("[报价撤单成功!]", "");
        }

        private void PushQuoteFieldRecv(PushQuoteField push)
        {
            string key = GetKey(push);
            var quote = new RspQryQuoteField(push);
            // 0.000001 is the zero threshold for the double volumes; a push with both sides
            // present is merged as it is.
            if (quote.AskOrderVolume > 0.000001 && quote.BidOrderVolume > 0.000001)
            {
                RspQryQuoteFieldRecv(quote);
                return;
            }
            // For a known quote, the empty side is copied from the stored copy so the merge does
            // not wipe it; if both sides are empty, only the bid side is copied.
            if (SrcDict.TryGetValue(key, out RspQryQuoteField raw))
            {
                if (quote.BidOrderVolume <= 0.000001)
                {
                    quote.BidBrokerOrderID = raw.BidBrokerOrderID;
                    quote.BidCancelVolume = raw.BidCancelVolume;
                    quote.BidOrderVolume = raw.BidOrderVolume;
                    quote.BidOrderPrice = raw.BidOrderPrice;
                    quote.BidHedgeType = raw.BidHedgeType;
                    quote.BidOffsetFlag = raw.BidOffsetFlag;
                    quote.BidOrderRef = raw.BidOrderRef;
                    quote.BidOrderStatus = raw.BidOrderStatus;
                    quote.BidOrderSysID = raw.BidOrderSysID;
                    quote.BidTradePrice = raw.BidTradePrice;
                    quote.BidTradeVolume = raw.BidTradeVolume;
                }
                else if (quote.AskOrderVolume <= 0.000001)
                {
                    quote.AskBrokerOrderID = raw.AskBrokerOrderID;
                    quote.AskCancelVolume = raw.AskCancelVolume;
                    quote.AskOrderVolume = raw.AskOrderVolume;
                    quote.AskOrderPrice = raw.AskOrderPrice;
                    quote.AskHedgeType = raw.AskHedgeType;
                    quote.AskOffsetFlag = raw.AskOffsetFlag;
                    quote.AskOrderRef = raw.AskOrderRef;
                    quote.AskOrderStatus = raw.AskOrderStatus;
                    quote.AskOrderSysID = raw.AskOrderSysID;
                    quote.AskTradePrice = raw.AskTradePrice;
                    quote.AskTradeVolume = raw.AskTradeVolume;
                }
                RspQryQuoteFieldRecv(quote);
                return;
            }
            // An unknown one-sided push is combined with a parked half. For example, a bid push
            // with BidOrderVolume 10 is parked, then an ask push with AskOrderVolume 5 fills the
            // ask fields, and the pair is stored.
            if (TmpDict.TryGetValue(key, out var parked))
            {
                if (quote.BidOrderVolume > 0.000001)
                {
                    parked.BidBrokerOrderID = quote.BidBrokerOrderID;
                    parked.BidCancelVolume = quote.BidCancelVolume;
                    parked.BidOrderVolume = quote.BidOrderVolume;
                    parked.BidOrderPrice = quote.BidOrderPrice;
                    parked.BidHedgeType = quote.BidHedgeType;
                    parked.BidOffsetFlag = quote.BidOffsetFlag;
                    parked.BidOrderRef = quote.BidOrderRef;
                    parked.BidOrderStatus = quote.BidOrderStatus;
                    parked.BidOrderSysID = quote.BidOrderSysID;
                    parked.BidTradePrice = quote.BidTradePrice;
                    parked.BidTradeVolume = quote.BidTradeVolume;
                }
                else if (quote.AskOrderVolume > 0.000001)
                {
                    parked.AskBrokerOrderID = quote.AskBrokerOrderID;
                    parked.AskCancelVolume = quote.AskCancelVolume;
                    parked.AskOrderVolume = quote.AskOrderVolume;
                    parked.AskOrderPrice = quote.AskOrderPrice;
                    parked.AskHedgeType = quote.AskHedgeType;
                    parked.AskOffsetFlag = quote.AskOffsetFlag;
                    parked.AskOrderRef = quote.AskOrderRef;
                    parked.AskOrderStatus = quote.AskOrderStatus;
                    parked.AskOrderSysID = quote.AskOrderSysID;
                    parked.AskTradePrice = quote.AskTradePrice;
                    parked.AskTradeVolume = quote.AskTradeVolume;
                }
                // If the entry is still one-sided after the copy, it stays parked for the next
                // push.
                if (parked.AskOrderVolume > 0.000001 && parked.BidOrderVolume > 0.000001)
                {
                    // Same finish-mode rule as in RspQryQuoteFieldRecv; either way, the parked
                    // entry is released.
                    if (!parked.IsFinalState() || FilterModel != FILTER_FINISH)
                    {
                        SrcDict.TryAdd(key, parked);
                        UiUpdate(new Action(() =>
                        {
                            SrcToDest(parked);
                        }));
                    }
                    TmpDict.TryRemove(key, out parked);
                    return;
                }
            }
            else
            {
                // First half seen for this key; the whole push object, including its non-side
                // fields, becomes the parked entry.
                TmpDict.TryAdd(key, quote);
            }
        }
        /// <summary>
        /// Cancels by instrument, exchange and QuoteRef under the current user; the outcome arrives
        /// in RspQuoteActionRecv.
        /// </summary>
        private void CancelAction(RspQryQuoteField model)
        {
            var req = new ReqQuoteAction();
            req.InstrumentID = model.InstrumentID;
            req.ExchangeID = model.ExchangeID;
            req.QuoteRef = model.QuoteRef;
            ClientService.GetInstance().ReqQuoteAction(req, CurUserBase);
        }
        public void CacnelAll()
        {
            // Snapshots SrcDict and keeps only quotes whose row passes the current view filter, so
            // the text filter narrows what is cancelled; quotes without a row are skipped.
            foreach (RspQryQuoteField quote in SrcDict.Values.ToList().Where(x => DestDict.TryGetValue(GetKey(x), out var row) && viewsource.Contains(row)).ToList())
            {
                if (quote.IsFinalState())
                    continue;
                CancelAction(quote);
            }
        }
        /// <summary>
        /// Runs on the dispatcher through UiUpdate, since Quotes backs the bound view; it applies
        /// the same finish-mode rule to rows that RspQryQuoteFieldRecv applies to SrcDict.
        /// </summary>
        private void SrcToDest(RspQryQuoteField rsp)
        {
            string key = GetKey(rsp);
            if (DestDict.TryGetValue(key, out var raw))
            {
                raw.UpdateBySrc(rsp);
                if (rsp.IsFinalState() && FilterModel == FILTER_FINISH)
                {
                    DestDict.TryRemove(key, out raw);
                    Quotes.Remove(raw);
                    return;
                }
            }
            else
            {
                if (!rsp.IsFinalState() || FilterModel != FILTER_FINISH)
                {
                    var model = new QryQuoteModel(rsp);
                    DestDict.TryAdd(key, model);
                    Quotes.Add(model);
                }
            }
        }

        private string GetKey(RspQryQuoteField rsp)
        {
            // Plain concatenation with no separator: for example, QuoteSysID "S1", broker "B",
            // account "A" and instrument "I" give "S1BAI". The three overloads must stay identical
            // so that raw, pushed and row data meet under one key.
            return $"{rsp.QuoteSysID ?? ""}{rsp.QuoteBrokerID ?? ""}{rsp.AccountID}{rsp.InstrumentID}";
        }
        private string GetKey(QryQuoteModel rsp)
        {
            return $"{rsp.QuoteSysID ?? ""}{rsp.QuoteBrokerID ?? ""}{rsp.AccountID}{rsp.InstrumentID}";
        }
        private string GetKey(PushQuoteField rsp)
        {
            return $"{rsp.QuoteSysID ?? ""}{rsp.QuoteBrokerID ?? ""}{rsp.AccountID}{rsp.InstrumentID}";
        }

        private void UiUpdate(Action action)
        {
            // BeginInvoke queues the action and returns, so SrcDict is already updated before
            // DestDict and Quotes catch up.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, action);
        }

        public void FilterQuotes(string txt)
        {
            // Null becomes empty, and blank text lets every row pass. Otherwise the upper-cased
            // text must appear in FilterString under a case-sensitive Contains, so "ab" matches
            // only rows containing "AB".
            string filterString = txt?.ToUpper() ?? "";
            // Assigning Filter makes the view re-evaluate its rows; items that are not
            // QryQuoteModel pass.
            viewsource.Filter = new Predicate<object>(obj =>
            {
                var quoteModel = obj as QryQuoteModel;
                if (string.IsNullOrWhiteSpace(filterString))
                    return true;
                return quoteModel?.FilterString.Contains(filterString) ?? true;
            });
        }
    }
}
