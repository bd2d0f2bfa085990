/*
 * Keeps running volume, outflow and inflow totals for all options of one bread, split into calls
 * and puts, and formats them into a fixed table of display rows. Init loads the option list, seeds
 * each option's cumulative amounts, sums them, and sorts each option's volume into one of five
 * absolute-delta buckets using an IV snapshot. It then subscribes to quotes and starts a 30-second
 * timer. Each published quote for a known option is turned into increments against the stored
 * cumulative amounts, while the timer rebuilds the delta buckets from a fresh IV snapshot. Totals
 * and bucket counts are shared between the quote handler and the timer, and one lock object guards
 * them.
 */
using SELLAFEN.OptionBase;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;

namespace SELLAFEN.OptionAnalysisControl
{
    /// <summary>
    /// The constructor attaches to the shared quote adapter before Init runs, so instances must be
    /// disposed to detach; quotes arriving before Init are dropped because _Infos is still null.
    /// </summary>
    public class OptionStatisticsOptionData : ViewModelBase, IDisposable
    {
        #region #/ Var

        /// <summary>
        /// Row layout used by index elsewhere: row 0 holds the column headings, rows 1 to 5 get
        /// volume, outflow, outflow percent, inflow and inflow percent, and rows 7 to 11 get the
        /// five delta buckets; row 6 is never written.
        /// </summary>
        private ObservableCollection<OptionStatisticsRowData> _DataList;
        public ObservableCollection<OptionStatisticsRowData> DataList
        {
            get { return _DataList; }
            set { _DataList = value; }
        }
        /// <summary>
        /// For each of deal, out and in amounts, Total equals Buy plus Sell, because Init and
        /// UpdateAmount add every option to the total and to exactly one side. Setters raise
        /// nothing; the figures reach the table only as text copied into DataList.
        /// </summary>
        private decimal _TotalDealAmount;
        public decimal TotalDealAmount
        {
            get { return _TotalDealAmount; }
            set { _TotalDealAmount = value; }
        }
        private decimal _BuyTotalDealAmount;

        public decimal BuyTotalDealAmount
        {
            get { return _BuyTotalDealAmount; }
            set { _BuyTotalDealAmount = value; }
        }
        private decimal _SellTotalDealAmount;

        public decimal SellTotalDealAmount
        {
            get { return _SellTotalDealAmount; }
            set { _SellTotalDealAmount = value; }
        }
        private decimal _TotalOutAmount;

        public decimal TotalOutAmount
        {
            get { return _TotalOutAmount; }
            set { _TotalOutAmount = value; }
        }
        private decimal _TotalInAmount;

        public decimal TotalInAmount
        {
            get { return _TotalInAmount; }
            set { _TotalInAmount = value; }
        }
        private decimal _BuyOutAmount;

        public decimal BuyOutAmount
        {
            get { return _BuyOutAmount; }
            set { _BuyOutAmount = value; }
        }
        private decimal _BuyInAmount;

        public decimal BuyInAmount
        {
            get { return _BuyInAmount; }
            set { _BuyInAmount = value; }
        }
        private decimal _SellOutAmount;

        public decimal SellOutAmount
        {
            get { return _SellOutAmount; }
            set { _SellOutAmount = value; }
        }
        private decimal _SellInAmount;

        public decimal SellInAmount
        {
            get { return _SellInAmount; }
            set { _SellInAmount = value; }
        }
        /// <summary>
        /// Name used to select the option set and the IV snapshot; while it is null or empty the
        /// timer refresh does nothing.
        /// </summary>
        private string _Bread;

        private int _CallCount = 0;

        private int _PutCount = 0;

        /// <summary>
        /// Per-option state keyed by ProdCode, holding the last cumulative amounts and delta; null
        /// until Init, and replaced on every Init.
        /// </summary>
        private Dictionary<string, OSOptionSimgleData> _Infos;

        /// <summary>
        /// Five buckets, where the list index is the value returned by GetBelongIndex and maps to
        /// row 7 plus that index.
        /// </summary>
        private List<OSDeltaSection> _DeltaStatistics;

        #endregion #/ Var

        #region #/ LifeCycle

        public OptionStatisticsOptionData()
        {
            // Created first, because every later update of totals and buckets locks on it.
            _objLock = new object();
            DataList = new ObservableCollection<OptionStatisticsRowData>();
            DataList.Add(new OptionStatisticsRowData() { RowName = "日交易量统计", BuyData = "买入日交易量", SellData = "卖出日交易量", TotalData = "总日交易量" });
            DataList.Add(new OptionStatisticsRowData() { RowName = "交易合约数" });
            DataList.Add(new OptionStatisticsRowData() { RowName = "流出资金统计" });
            DataList.Add(new OptionStatisticsRowData() { RowName = "流出资金" });
            DataList.Add(new OptionStatisticsRowData() { RowName = "总平均流出资金" });
            DataList.Add(new OptionStatisticsRowData() { RowName = "流出资金" });
            DataList.Add(new OptionStatisticsRowData() { RowName = "总平均流入资金" });
            DataList.Add(new OptionStatisticsRowData() { RowName = "0.00-0.20" });
            DataList.Add(new OptionStatisticsRowData() { RowName = "0.20-0.40" });
            DataList.Add(new OptionStatisticsRowData() { RowName = "0.40-0.60" });
            DataList.Add(new OptionStatisticsRowData() { RowName = "0.60-0.80" });
            DataList.Add(new OptionStatisticsRowData() { RowName = "0.80-1.00" });
            // Five sections, matching the five bucket rows and the 0 to 4 range of GetBelongIndex.
            _DeltaStatistics = new List<OSDeltaSection>();
            for (int i = 0; i < 5; i++)
            {
                _DeltaStatistics.Add(new OSDeltaSection());
            }
            IuvContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
            _Timer = new Timer();
            _Timer.Elapsed += _Timer_Elapsed;
            // The timer is only configured here; Init starts it after a successful load. AutoReset
            // is left at its default, so it fires every 30 seconds until stopped.
            _Timer.Interval = TimeSpan.FromSeconds(30).TotalMilliseconds;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the refresh and its row
        /// updates run off the thread that called Init.
        /// </summary>
        void _Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            UpdateIndexInfo();
        }

        void QuoteAdapter_OnPublished(object sender, QuoteSnapshot e)
        {
            // The adapter publishes to every listener, so only codes loaded by Init are processed.
            if (_Infos != null && _Infos.ContainsKey(e.ProdCode))
            {
                UpdateAmount(e);
            }
        }

        public void Init(string bread)
        {
            // Stopping first keeps new ticks from starting during the rebuild; if loading fails,
            // the timer stays stopped.
            _Timer.Stop();
            this._Bread = bread;
            // Names are compared after upper-casing both sides; if none matches, info is null and
            // is passed on as is.
            var info = SELLAFENOptionHelper.Instance.GetOptionInfos().FirstOrDefault(item => item.Name.ToUpper() == bread.ToUpper());
            var priceCollection = SELLAFENOptionHelper.Instance.GetOptionListOfBread(info);
            // Reset
            _Infos = new Dictionary<string, OSOptionSimgleData>();
            List<QuoteCode> list = new List<QuoteCode>();
            foreach (var item in priceCollection)
            {
                // The amounts seeded here are cumulative, so later quotes yield only the change
                // since this point. Dictionary.Add throws on a duplicate ProdCode, and this is
                // outside the try, so that exception reaches the caller. CallPut values "C" or "购"
                // mark a call; anything else counts as a put.
                _Infos.Add(item.ProdCode, new OSOptionSimgleData()
                {
                    Code = item.ProdCode,
                    IVCode = IVManager.TopicString_IV + item.ProdCode,
                    IsCall = item.CallPut == "C" || item.CallPut == "购",
                    TotalAmount = item.TotalAmount,
                    InAmount = item.InAmount,
                    OutAmount = item.OutAmount,
                });
                list.Add(new QuoteCode() { ProdCode = "IV_" + item.ProdCode, MarketCode = "IDV" });

            }
            // Each item must be castable to QuoteCode; these option codes are what gets
            // subscribed.
            var codes = priceCollection.Cast<QuoteCode>().ToList();
            // Zeroing before summing keeps a repeated Init from adding onto the previous bread's
            // totals.
            ResetInfo();
            try
            {
                // The IV snapshot is keyed by ProdCode, and each option is looked up by its IV
                // code ("IV" + code). If any option has no IV entry, the indexer throws, and the catch below
                // shows the message. In that case there is no subscription and the timer stays
                // stopped.
                var ivInfo = OptionShotManager.Instance.GetIVSnapShot(_Bread.ToUpper(), this).ToDictionary(item => item.ProdCode);
                lock (_objLock)
                {
                    foreach (var item in _Infos.Values)
                    {
                        TotalDealAmount += (item.TotalAmount);
                        TotalOutAmount += (item.OutAmount);
                        TotalInAmount += (item.InAmount);
                        if (item.IsCall)
                        {
                            BuyTotalDealAmount += (item.TotalAmount);
                            BuyOutAmount += (item.OutAmount);
                            BuyInAmount += (item.InAmount);
                        }
                        else
                        {
                            SellTotalDealAmount += (item.TotalAmount);
                            SellOutAmount += (item.OutAmount);
                            SellInAmount += (item.InAmount);
                        }
                        // The delta stored here is reused by every later UpdateAmount until the
                        // timer refreshes it.
                        item.Delta = (double)ivInfo[item.IVCode].Delta;
                        int belongIndex = GetBelongIndex(item.Delta);
                        // An option whose absolute delta is above 1 gets -1 and still counts in
                        // the totals, but in no bucket.
                        if (belongIndex >= 0 && belongIndex <= 4)
                        {
                            _DeltaStatistics[belongIndex].datas = new Dictionary<string, OSOptionSimgleData>();
                            _DeltaStatistics[belongIndex].Count += item.TotalAmount;
                            if (item.IsCall)
                            {
                                _DeltaStatistics[belongIndex].BuyCount += item.TotalAmount;
                            }
                            else
                            {
                                _DeltaStatistics[belongIndex].SellCount += item.TotalAmount;
                            }
                        }
                    }
                }
                // Rows are filled only after every option is summed; if a lookup throws midway,
                // the partial sums stay and the rows are not refreshed.
                OnSummaryInfoChanged();

                // The subscription uses the option codes themselves, not the IV codes. Quote
                // events are therefore filtered against _Infos by ProdCode.
                IuvContext.QuoteAdapter.Subscribe(codes, this);
                _Timer.Start();
            }
            catch (Exception ex)
            {
                // Reached on any failure in the try, including a missing IV entry, a failed
                // snapshot fetch or a failed subscription.
                System.Windows.MessageBox.Show("初始化合约统计数据失败,请尝试重启");
            }
        }

        private void OnSummaryInfoChanged()
        {
            // Example: with TotalOutAmount 30 and TotalDealAmount 120, row 2 reads 30 and row 3
            // reads "25.00%". The `+ ""` form uses decimal's default formatting, with no fixed
            // number of decimals.
            DataList[1].TotalData = TotalDealAmount + "";
            DataList[2].TotalData = TotalOutAmount + "";
            DataList[3].TotalData = string.Format("{0:N2}%", Percent(TotalOutAmount, TotalDealAmount));
            DataList[4].TotalData = string.Format("{0:N2}", TotalInAmount);
            DataList[5].TotalData = string.Format("{0:N2}%", Percent(TotalInAmount, TotalDealAmount));

            DataList[1].BuyData = BuyTotalDealAmount + "";
            DataList[2].BuyData = BuyOutAmount + "";
            DataList[3].BuyData = string.Format("{0:N2}%", Percent(BuyOutAmount, BuyTotalDealAmount));
            DataList[4].BuyData = string.Format("{0:N2}", BuyInAmount);
            DataList[5].BuyData = string.Format("{0:N2}%", Percent(BuyInAmount, BuyTotalDealAmount));

            DataList[1].SellData = SellTotalDealAmount + "";
            DataList[2].SellData = SellOutAmount + "";
            DataList[3].SellData = string.Format("{0:N2}%", Percent(SellOutAmount, SellTotalDealAmount));
            DataList[4].SellData = string.Format("{0:N2}", SellInAmount);
            DataList[5].SellData = string.Format("{0:N2}%", Percent(SellInAmount, SellTotalDealAmount));

            // Each bucket's share is taken against its own column total, so in the call column it
            // is that bucket's call volume divided by all call volume.
            for (int i = 0; i < 5; i++)
            {
                DataList[7 + i].TotalData = string.Format("{0}({1:N2}%)", _DeltaStatistics[i].Count, Percent(_DeltaStatistics[i].Count, TotalDealAmount));
                DataList[7 + i].BuyData = string.Format("{0}({1:N2}%)", _DeltaStatistics[i].BuyCount, Percent(_DeltaStatistics[i].BuyCount, BuyTotalDealAmount));
                DataList[7 + i].SellData = string.Format("{0}({1:N2}%)", _DeltaStatistics[i].SellCount, Percent(_DeltaStatistics[i].SellCount, SellTotalDealAmount));
            }
        }

        /// <summary>
        /// The share of the total in percent, shown as 0 while the total is not above 0.
        /// </summary>
        private static decimal Percent(decimal part, decimal total)
        {
            // Example: part 30 and total 120 give 30 / 120 * 100 = 25.
            return total <= 0 ? 0 : part / total * 100;
        }

        /// <summary>
        /// Only numbers are cleared; the row text keeps its old values until OnSummaryInfoChanged
        /// rewrites it.
        /// </summary>
        private void ResetInfo()
        {
            TotalDealAmount = 0;
            BuyTotalDealAmount = 0;
            SellTotalDealAmount = 0;
            TotalOutAmount = 0;
            TotalInAmount = 0;
            BuyOutAmount = 0;
            BuyInAmount = 0;
            SellOutAmount = 0;
            SellInAmount = 0;
            foreach (var item in _DeltaStatistics)
            {
                if (item.datas != null)
                {
                    item.datas.Clear();
                }
                item.BuyCount = 0;
                item.SellCount = 0;
                item.Count = 0;
            }
        }
        #endregion LC

        #region #/ Private
        /// <summary>
        /// Quote snapshots carry cumulative amounts, so each one is turned into a difference
        /// against the stored values. Example: a stored TotalAmount of 100 and a snapshot showing
        /// 130 add 30 to the totals. A lower snapshot value gives a negative difference and lowers
        /// the totals.
        /// </summary>
        private void UpdateAmount(QuoteSnapshot e)
        {
            var info = _Infos[e.ProdCode];
            decimal[] currentAmount = new decimal[] { e.OutAmount, e.InAmount ,e.TotalAmount};
            decimal OutAmount = currentAmount[0] - info.OutAmount;
            decimal InAmount = currentAmount[1] - info.InAmount;
            decimal TotalAmount = currentAmount[2] - info.TotalAmount;
            // Storing the new cumulative values means the next quote adds only what changed after
            // this one.
            info.TotalAmount = currentAmount[2];
            info.OutAmount = currentAmount[0];
            info.InAmount = currentAmount[1];
            // The lock covers only the sums; the row text below is written outside it.
            lock (_objLock)
            {
                TotalInAmount += InAmount;
                TotalDealAmount += TotalAmount;
                TotalOutAmount += OutAmount;
            }
            #region TotalValue
            DataList[1].TotalData = TotalDealAmount + "";
            DataList[2].TotalData = TotalOutAmount + "";
            DataList[3].TotalData = string.Format("{0:N2}%", Percent(TotalOutAmount, TotalDealAmount));
            DataList[4].TotalData = string.Format("{0:N2}", TotalInAmount);
            DataList[5].TotalData = string.Format("{0:N2}%", Percent(TotalInAmount, TotalDealAmount));
            #endregion TotalValue
            // Only the side the option belongs to changes, which keeps Total equal to Buy plus
            // Sell.
            if (info.IsCall)
            {
                lock (_objLock)
                {
                    BuyInAmount += InAmount;
                    BuyTotalDealAmount += TotalAmount;
                    BuyOutAmount += OutAmount;
                }
                DataList[1].BuyData = BuyTotalDealAmount + "";
                DataList[2].BuyData = BuyOutAmount + "";
                DataList[3].BuyData = string.Format("{0:N2}%", Percent(BuyOutAmount, BuyTotalDealAmount));
                DataList[4].BuyData = string.Format("{0:N2}", BuyInAmount);
                DataList[5].BuyData = string.Format("{0:N2}%", Percent(BuyInAmount, BuyTotalDealAmount));
            }
            else
            {
                lock (_objLock)
                {
                    SellInAmount += InAmount;
                    SellTotalDealAmount += TotalAmount;
                    SellOutAmount += OutAmount;
                }
                DataList[1].SellData = SellTotalDealAmount + "";
                DataList[2].SellData = SellOutAmount + "";
                DataList[3].SellData = string.Format("{0:N2}%", Percent(SellOutAmount, SellTotalDealAmount));
                DataList[4].SellData = string.Format("{0:N2}", SellInAmount);
                DataList[5].SellData = string.Format("{0:N2}%", Percent(SellInAmount, SellTotalDealAmount));
            }
            // The bucket comes from the delta stored at Init or at the last timer refresh, not
            // from this quote.
            int belongIndex = GetBelongIndex(info.Delta);
            if (belongIndex >= 0 && belongIndex <= 4)
            {
                lock (_objLock)
                {
                    // UpdateDec receives the volume difference and the call flag for the option's
                    // current bucket.
                    _DeltaStatistics[belongIndex].UpdateDec(TotalAmount, info.IsCall);
                }

                DataList[7 + belongIndex].TotalData = string.Format("{0}({1:N2}%)", _DeltaStatistics[belongIndex].Count, Percent(_DeltaStatistics[belongIndex].Count, TotalDealAmount));
                DataList[7 + belongIndex].BuyData = string.Format("{0}({1:N2}%)", _DeltaStatistics[belongIndex].BuyCount, Percent(_DeltaStatistics[belongIndex].BuyCount, BuyTotalDealAmount));
                DataList[7 + belongIndex].SellData = string.Format("{0}({1:N2}%)", _DeltaStatistics[belongIndex].SellCount, Percent(_DeltaStatistics[belongIndex].SellCount, SellTotalDealAmount));
            }
        }

        /// <summary>
        /// 修改合约属性
        /// </summary>
        /// <param name="shot"></param>
        public void UpdateIVAccount(QuoteSnapshot shot)
        {
            // Finds the option by its IV code and compares the bucket of the snapshot's delta with
            // the option's BelongIndex. Only row text is rewritten here; no bucket counts move.
            var value = _Infos.Values.FirstOrDefault(item => item.IVCode == shot.ProdCode);
            int belongIndex = GetBelongIndex((double)shot.Delta);
            // Text is refreshed only when the bucket would change. The new bucket gets its total
            // column, plus its call column for calls, and the old bucket gets its total column.
            if (belongIndex != value.BelongIndex)
            {
                if (belongIndex != -1)
                {
                    DataList[7 + belongIndex].TotalData = string.Format("{0}({1:N2}%)", _DeltaStatistics[belongIndex].Count, Percent(_DeltaStatistics[belongIndex].Count, TotalDealAmount));
                    if (value.IsCall)
                    {
                        DataList[7 + belongIndex].BuyData = string.Format("{0}({1:N2}%)", _DeltaStatistics[belongIndex].BuyCount, Percent(_DeltaStatistics[belongIndex].BuyCount, BuyTotalDealAmount));
                    }
                }
                DataList[7 + value.BelongIndex].TotalData = string.Format("{0}({1:N2}%)", _DeltaStatistics[value.BelongIndex].Count, Percent(_DeltaStatistics[value.BelongIndex].Count, TotalDealAmount));
            }
        }

        /// <summary>
        /// 计算DELTA落入区间
        /// </summary>
        /// <param name="delta"></param>
        /// <returns></returns>
        private int GetBelongIndex(double delta)
        {
            // Buckets are 20 points wide on the absolute delta times 100. Example: delta -0.35
            // gives 35, and 35 / 20 = 1.75 truncates to 1, which is row 8.
            double innerDouble = Math.Abs(delta) * 100f;
            if (innerDouble < 0 || innerDouble > 100)
            {
                return -1;
            }
            // A delta of exactly 1 would give index 5, so it is pulled down to 99 to land in the
            // last bucket, 4.
            if (innerDouble >= 100)
            {
                innerDouble = 99f;
            }
            // Truncation puts a boundary value in the upper bucket: 0.20 gives 20 / 20 = 1, not 0.
            return (int)(innerDouble / 20);
        }
        #endregion Private
        #region #/IV更新计时器
        /// <summary>
        /// Drives UpdateIndexInfo; created in the constructor, started by Init and disposed by
        /// Dispose.
        /// </summary>
        private Timer _Timer;
        #endregion IV更新计时器
        private void UpdateIndexInfo()
        {
            if (string.IsNullOrEmpty(_Bread))
            {
                return;
            }
            try
            {
                var ivInfo = OptionShotManager.Instance.GetIVSnapShot(_Bread.ToUpper(), this).ToDictionary(item => item.ProdCode);
                // Buckets are rebuilt from scratch into local arrays, so the lock is held only
                // while they are copied in. This replaces whatever the incremental quote updates
                // had accumulated; the deal, out and in totals are left untouched.
                decimal[] innerValue = new decimal[_DeltaStatistics.Count];
                decimal[] innerCallValue = new decimal[_DeltaStatistics.Count];
                decimal[] innerPutValue = new decimal[_DeltaStatistics.Count];
                foreach (var item in _Infos.Values)
                {
                    // A missing IV entry throws here; the empty catch drops the whole refresh, and
                    // the buckets keep their previous counts until the next tick.
                    item.Delta = (double)ivInfo[item.IVCode].Delta;
                    int belongIndex = GetBelongIndex(item.Delta);
                    if (belongIndex >= 0 && belongIndex <= 4)
                    {
                        innerValue[belongIndex] += item.TotalAmount;
                        if (item.IsCall)
                        {
                            innerCallValue[belongIndex] += item.TotalAmount;
                        }
                        else
                        {
                            innerPutValue[belongIndex] += item.TotalAmount;
                        }
                    }
                }
                lock (_objLock)
                {
                    for (int i = 0; i < _DeltaStatistics.Count; i++)
                    {
                        _DeltaStatistics[i].Count = innerValue[i];
                        _DeltaStatistics[i].BuyCount = innerCallValue[i];
                        _DeltaStatistics[i].SellCount = innerPutValue[i];
                    }
                }
                OnSummaryInfoChanged();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Guards the totals and bucket counts shared by the quote handler, Init and the timer
        /// refresh; DataList text and per-option fields are updated outside it.
        /// </summary>
        private object _objLock;
        
        #region IDisposable Support
        private bool disposedValue = false; // 要检测冗余调用

        /// <summary>
        /// Runs its cleanup once, tracked by disposedValue, and does the same work whatever the
        /// disposing argument is.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                IuvContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
                // Cancels using this instance as the owner, matching the Subscribe(codes, this)
                // call in Init.
                IuvContext.QuoteAdapter.CancelSubscribe(this);
                _Timer.Dispose();
                disposedValue = true;
            }
        }

        // 添加此代码以正确实现可处置模式。
        public void Dispose()
        {
            // 不要更改此代码。请将清理代码放入以上 Dispose(bool disposing) 中。
            Dispose(true);
        }
        #endregion
    }
}
