/*
 * Builds, for a chosen market type and option class, one entry per expiration month holding that
 * month's call codes with their Greeks, implied volatilities and intrinsic values, and refreshes
 * it on a one-shot timer. Initialize loads the option classes, underlying codes, underlying quotes
 * and option product snapshots on a worker thread. It then turns each snapshot into an OptionTCode
 * held both in a flat list and in a per-market bucket. Each reload copies IV snapshot values onto
 * those objects and rebuilds Data. IsRunning is the shared busy flag that keeps loads from
 * overlapping, and finished loads and timer ticks re-arm the timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SELLAFEN.Common;
using SELLAFEN.OptionBase;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using Newtonsoft.Json;

namespace SELLAFEN.OptionVolatilitySmile
{
    /// <summary>
    /// MarketType selects which option classes are offered; CurrentOptionClass selects which
    /// market's codes get IV updates and appear in Data.
    /// </summary>
    public class OptionVolatilitySmile3DRegion : Region
    {
        #region 變數區
        /// <summary>
        /// Every option class built from the option helper; filtered by market type into
        /// OptionClass and searched by market code when expirations are read.
        /// </summary>
        private List<HSQCOTOptionClass> optionClassList;
        /// <summary>
        /// Holds the same OptionTCode objects as _allOptionCodeList, bucketed by market code; here
        /// only its emptiness is checked.
        /// </summary>
        private Dictionary<string, List<OptionTCode>> _allOptionCodeDict;
        /// <summary>
        /// UpdateOptionIV changes these objects in place, so values set by one refresh stay until a
        /// later refresh overwrites them.
        /// </summary>
        private List<OptionTCode> _allOptionCodeList;
        /// <summary>
        /// Underlying product and market codes, sent as the filter when option products are
        /// requested.
        /// </summary>
        private List<QuoteCode> underlyingQuoteList;
        /// <summary>
        /// Underlying snapshots keyed by upper-cased underlying code; the last price feeds
        /// intrinsic value.
        /// </summary>
        private Dictionary<string, QuoteSnapshot> subjectQuoteDict;
        /// <summary>
        /// Option product snapshots from the quote adapter; the source of every OptionTCode and of
        /// the expiration months.
        /// </summary>
        private IList<QuoteSnapshot> _allOptCodeCollection;
        #endregion 變數區
        /// <summary>
        /// Created lazily by SetTimerPeriod and armed for a single tick at a time.
        /// </summary>
        private Timer _timer;
        
        #region 屬性區
        /// <summary>
        /// Interval choices in seconds, since SetTimerPeriod multiplies the parsed value by 1000.
        /// </summary>
        public ObservableCollection<string> RefreshInterval
        {
            get { return GetValue(() => RefreshInterval); }
            set { SetValue(() => RefreshInterval, value); }
        }

        /// <summary>
        /// If this text does not parse as an integer, SetTimerPeriod leaves the timer as it is.
        /// </summary>
        public string CurrentRefreshInterval
        {
            get { return GetValue(() => CurrentRefreshInterval); }
            set { SetValue(() => CurrentRefreshInterval, value); }
        }

        [JsonIgnore]
        public List<HSQCOTOptionClass> OptionClass
        {
            get { return GetValue(() => OptionClass); }
            set { SetValue(() => OptionClass, value); }
        }

        public HSQCOTOptionClass CurrentOptionClass
        {
            get { return GetValue(() => CurrentOptionClass); }
            set { SetValue(() => CurrentOptionClass, value); }
        }

        public ObservableCollection<MarketTranslate> MarketTypeList
        {
            get { return GetValue(() => MarketTypeList); }
            set { SetValue(() => MarketTypeList, value); }
        }

        public MarketTranslate MarketType
        {
            get { return GetValue(() => MarketType); }
            set { SetValue(() => MarketType, value); }
        }

        /// <summary>
        /// One entry per expiration month of the current option class, each with that month's call
        /// codes.
        /// </summary>
        public ObservableCollection<Option3DModel> Data
        {
            get { return GetValue(() => Data); }
            set { SetValue(() => Data, value); }
        }

        /// <summary>
        /// Set while Initialize or OnOptionClassChanged runs; the timer callback and
        /// OnOptionClassChanged do nothing while it is true.
        /// </summary>
        public bool IsRunning
        {
            get { return GetValue(() => IsRunning); }
            set { SetValue(() => IsRunning, value); }
        }

        /// <summary>
        /// 非讀寫JSON
        /// </summary>
        [JsonIgnore]
        public ICommand MarketTypeSelectedCommand { get; set; }

        /// <summary>
        /// 非讀寫JSON
        /// </summary>
        [JsonIgnore]
        public ICommand OptionClassSelectedCommand { get; set; }
        #endregion 屬性區

        /// <summary>
        /// 啟動計時刷新事件
        /// </summary>
        [JsonIgnore] // 忽略不做序列化
        public ICommand TimingCommand
        {
            // A new RelayCommand is built on every read; running it only arms the timer.
            get
            {
                return new RelayCommand(() => {
                    try
                    {
                        OnTiming();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ConvertToStringMessageAndSetLog("Timing "));
                    }
                });
            }
        }
        /// <summary>
        /// Arms the timer for the current interval without loading data first.
        /// </summary>
        public void OnTiming()
        {
            this.SetTimerPeriod();
        }
        public void StopTimer()
        {
            // Due time and period of -1 disable the timer but keep the object, so a later
            // SetTimerPeriod re-arms it.
            _timer?.Change(-1, -1);
        }


        public OptionVolatilitySmile3DRegion()
        {
            try
            {
                // Initialize is async void, so this try only sees exceptions thrown before its
                // first await.
                Initialize();

                MarketTypeSelectedCommand = new RelayCommand(
                () =>
                {
                    try
                    {
                        // A market type change only refills OptionClass and CurrentOptionClass;
                        // the data reload comes from the option class command.
                        GetOptionClassList(MarketType.Value);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.ConvertToStringMessageAndSetLog("MarketType "));
                    }
                });

                OptionClassSelectedCommand = new RelayCommand(async () =>
                {
                    try
                    {
                        // The reload is skipped when no class is selected or a load is already
                        // running.
                        await OnOptionClassChanged();
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.ConvertToStringMessageAndSetLog("OptionClassChangeEvent "));                        
                    }
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ConvertToStringMessageAndSetLog("Initialize "));
            }
        }

        /// <summary>
        /// 對畫面進行初始設定
        /// </summary>
        public async void Initialize()
        {
            // Raised first so a timer tick or class change cannot start a second load meanwhile.
            this.IsRunning = true;
            try
            {
                // Runs first so SetTimerPeriod can parse an interval in either branch below.
                RefreshIntervalInit();

                MarketTypeList = IUVMarketHelper.GetIuvMarketType();
                // With an empty market list MarketType is null, and reading MarketType.Value below
                // throws.
                MarketType = MarketTypeList.FirstOrDefault();
                // Loading runs on a worker thread; after the await, GetOptionClassList sets the
                // bound properties back on the calling context.
                await Task.Run(InitializeObject);
                GetOptionClassList(MarketType.Value);
            }
            finally
            {
                this.IsRunning = false;
            }

            // This runs after IsRunning is cleared, because OnOptionClassChanged does nothing
            // while IsRunning is true. After a failed load only the timer is armed, and its tick
            // re-runs Initialize.
            if (this.CheckGetDataIsAvaliable())
            {
                await OnOptionClassChanged();
            }
            else
            {
                this.SetTimerPeriod();
            }
        }

        /// <summary>
        /// 初始化資料集合並查詢資料
        /// </summary>
        private void InitializeObject()
        {
            // Exceptions are swallowed here; a failure before InitAllOptionCodeDict leaves
            // _allOptionCodeList empty, which CheckGetDataIsAvaliable reports to the caller.
            try
            {
                // New collections on each call mean a retry rebuilds the codes instead of
                // appending duplicates.
                optionClassList = new List<HSQCOTOptionClass>();
                _allOptionCodeList = new List<OptionTCode>();
                subjectQuoteDict = new Dictionary<string, QuoteSnapshot>();
                _allOptionCodeDict = new Dictionary<string, List<OptionTCode>>();
                // Order matters: underlyingQuoteList must be filled before GetQuoteEvent sends it
                // as the product filter, and InitAllOptionCodeDict reads the snapshots
                // GetQuoteEvent returns.
                GetOptionClassEvent();
                GetSubjectQuoteEvent();
                GetSubjectQuote();
                GetQuoteEvent();
                InitAllOptionCodeDict();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 檢查查詢是否有回傳值
        /// </summary>
        /// <returns>檢查結果</returns>
        private bool CheckGetDataIsAvaliable()
        {
            // Data counts as loaded only when all six collections exist and hold at least one
            // entry; a single empty source, such as no underlying codes, sends the timer back to
            // Initialize.
            if (optionClassList == null ||
                _allOptionCodeDict == null ||
                _allOptionCodeList == null ||
                underlyingQuoteList == null ||
                subjectQuoteDict == null ||
                _allOptCodeCollection == null)
            {
                return false;
            }

            if (optionClassList.Count == 0 ||
                _allOptionCodeDict.Count == 0 ||
                _allOptionCodeList.Count == 0 ||
                underlyingQuoteList.Count == 0 ||
                subjectQuoteDict.Count == 0 ||
                _allOptCodeCollection.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///選單商品事件初始化
        /// </summary>
        private void GetOptionClassEvent()
        {
            // One HSQCOTOptionClass wraps each option info; no market filtering happens here.
            foreach (var optionInfo in SELLAFENOptionHelper.Instance.GetOptionInfos())
            {
                HSQCOTOptionClass o = new HSQCOTOptionClass(optionInfo);
                optionClassList.Add(o);
            }
        }

        /// <summary>
        /// 取得到期月份
        /// </summary>
        /// <param name="optionName">標的名稱</param>
        /// <returns>月份</returns>
        public IEnumerable<SELLAFENOptionExpiration> GetOptionExpiration(string optionName)
        {
            // A null or empty name yields no expirations, which leaves Data empty.
            if (string.IsNullOrEmpty(optionName))
            {
                return Enumerable.Empty<SELLAFENOptionExpiration>();
            }

            var result = new List<SELLAFENOptionExpiration>();


            foreach (var item in this._allOptCodeCollection)
            {
                // Only the first option class with the snapshot's market code is consulted, so its
                // market type and name decide whether the snapshot counts.
                var option = optionClassList
                    .Where(o => o.IUVMarketCode == item.MarketCode)
                    .FirstOrDefault();

                //只取得有下標的交易所，且標的名稱需一致
                if (option != null && option.MarketType == this.MarketType.Value && option.Name.ToUpper() == optionName.ToUpper())
                {
                    // The month key is four characters from index 2 of the expiry text, e.g.
                    // "12345678" gives "3456"; text shorter than six characters makes Substring
                    // throw.
                    string month = item.ExpireDate.ToString().Substring(2, 4);

                    // One entry per month is kept, with the ExpireDate of the first snapshot seen;
                    // OnCallIndexChanged matches groups on that exact date.
                    var isExist = result.Where(e => e.Month == month)
                      .FirstOrDefault() != null;

                    if (!isExist)
                    {
                        var exp = new SELLAFENOptionExpiration();
                        exp.Month = month;
                        exp.ExpireDate = item.ExpireDate;
                        result.Add(exp);
                    }
                    
                }
            }

            // Sorted by the month text, so equal-length digit keys come out in numeric order.
            return result.OrderBy(x => x.Month);
        }

        /// <summary>
        /// 呼叫API拿所有選擇權商品Snapshot
        /// </summary>
        private void GetQuoteEvent()
        {
            // CallPut "A" and a null ExpireDate go with four hard-coded market codes, the same
            // four used in GetSubjectQuoteEvent.
            OptionFilterParam param = new OptionFilterParam()
            {
                CallPut = "A",
                ExpireDate = null,
                MarketCodes = new List<string>() { "CBT", "EUREX", "HKEX", "SGX" },
                RFVValues = new List<RFVValue>() { RFVValue.NotT, RFVValue.RealTime, RFVValue.Closed },
                UnderlyingQuoteModels = this.underlyingQuoteList
            };

            // The returned list is the only source for codes and expirations until the next
            // Initialize.
            _allOptCodeCollection = ((IQuoteBase)IuvContext.QuoteAdapter).GetProductList(param);
        }

        /// <summary>
        /// 回傳轉換的代碼
        /// </summary>
        /// <returns>商品代碼列表</returns>
        public IList<QuoteCode> GetUnderlyingQuoteCode()
        {
            // Each code is copied into a new QuoteCode holding only ProdCode and MarketCode, so
            // changes to the result leave underlyingQuoteList's objects alone.
            List<QuoteCode> Result = new List<QuoteCode>();
            foreach (QuoteCode qodeItem in this.underlyingQuoteList)
            {

                var qc1 = new QuoteCode
                {
                    ProdCode = qodeItem.ProdCode,
                    MarketCode = qodeItem.MarketCode
                };
                Result.Add(qc1);

            }
            return Result;
        }

        /// <summary>
        /// 依市場類別取得選擇權商品
        /// </summary>
        private void GetOptionClassList(string marketType)
        {
            // If no class matches, OptionClass is empty and CurrentOptionClass becomes null, so
            // OnOptionClassChanged skips its load.
            OptionClass = this.optionClassList.Where(o => o.MarketType == marketType).ToList();

            CurrentOptionClass = OptionClass.FirstOrDefault();
        }

        /// <summary>
        /// 選項類別改變的時候
        /// </summary>
        private async Task OnOptionClassChanged()
        {
            // Ticks or selection changes arriving during a load are dropped, not queued.
            if (this.CurrentOptionClass != null && !this.IsRunning)
            {
                this.IsRunning = true;
                try
                {
                    // The IV update runs on a worker thread; Data is rebuilt after the await on
                    // the calling context.
                    await Task.Run(GetIV);
                    OnCallIndexChanged();
                }
                finally
                {
                    this.IsRunning = false;
                    // Re-armed in finally so the refresh cycle continues even when GetIV or
                    // OnCallIndexChanged throws.
                    this.SetTimerPeriod();
                }
            }
        }

        /// <summary>
        /// 取得標的市場
        /// </summary>
        private void GetSubjectQuoteEvent()
        {
            var result = ((IQuoteBase)IuvContext.QuoteAdapter).GetUnderlyingList(new List<string>() { "CBT", "EUREX", "HKEX", "SGX" });

            // A null or empty result is stored as an empty list, which fails
            // CheckGetDataIsAvaliable and leads the timer to retry Initialize.
            if (result == null || result.Count == 0)
            {
                this.underlyingQuoteList = new List<QuoteCode>();
                return;
            }

            this.underlyingQuoteList = result.Select(a => new QuoteCode(a.ProdCode, a.MarketCode)).ToList();
        }

        private void GetSubjectQuote()
        {
            // Replaces the empty dictionary made in InitializeObject; UpdateOptionIV indexes it by
            // upper-cased underlying code.
            this.subjectQuoteDict = SELLAFENOptionHelper.Instance.GetSubjectQuoteDict();
        }
       
        /// <summary>
        /// 初始化選擇權倉位集合
        /// </summary>
        public void InitAllOptionCodeDict()
        {
            // Each snapshot becomes one OptionTCode added to the flat list and its market bucket;
            // a bucket is created the first time its market code appears.
            foreach (var item in this._allOptCodeCollection)
            {
                if (!this._allOptionCodeDict.Keys.Contains(item.MarketCode))
                {
                    this._allOptionCodeDict.Add(item.MarketCode, new List<OptionTCode>());
                }

                var optionCode = new OptionTCode();
                optionCode.OptionCode = item.ProdCode;

                optionCode.IVMarketCode = item.MarketCode;

                // The IV key is the IV topic prefix plus the product code; UpdateOptionIV matches
                // snapshots on it.
                optionCode.IVOptionCode = IVManager.TopicString_IV + item.ProdCode;

                optionCode.MarketCode = item.MarketCode;
                optionCode.OptionName = item.Name;
                optionCode.ExercisePrice = (double)item.ExercisePrice;
                optionCode.ExerciseDate = item.ExerciseDate;
                optionCode.ExpireMonth = item.ExpireDate;//到期日
                optionCode.Volume = item.TotalAmount;//成交量
                optionCode.CallPut = item.CallPut;
                // Mid price is the mean of bid and ask, e.g. 2.0 and 3.0 give 2.5.
                optionCode.MiddleValue = (item.BuyPrice + item.SellPrice) / 2;//中間價
                optionCode.Underlying = item.Underlying;
                //全線商品代碼集合
                this._allOptionCodeList.Add(optionCode);
                //分市場全線商品代碼集合
                this._allOptionCodeDict[item.MarketCode].Add(optionCode);
            }
        }

        /// <summary>
        /// 設定刷新時間
        /// </summary>
        private void RefreshIntervalInit()
        {
            // A non-null list means setup already ran, so the selected interval is kept.
            if (RefreshInterval != null)
            {
                return;
            }

            RefreshInterval = new ObservableCollection<string>();
            RefreshInterval.Add("30");
            RefreshInterval.Add("60");
            RefreshInterval.Add("150");
            RefreshInterval.Add("300");

            if (string.IsNullOrEmpty(CurrentRefreshInterval))
            {
                // Defaults to the second choice, "60", so a tick comes 60 seconds after arming.
                CurrentRefreshInterval = RefreshInterval.ElementAt(1);
            }
        }

        /// <summary>
        /// 根據刷新時間 設定計時器時間
        /// </summary>
        private void SetTimerPeriod()
        {
            int refresh = 0;
            if (!int.TryParse(CurrentRefreshInterval, out refresh))
            {
                return;
            }

            if (this._timer == null)
            {
                // Created with no due time, so it does not fire until the Change call below.
                this._timer = new Timer(this.OnTimerCallback);
            }

            // Period -1 makes each arming fire once: "60" gives one tick after 60000 ms, "0" fires
            // at once, and the callback re-arms it.
            this._timer?.Change(refresh * 1000, -1);
        }

        /// <summary>
        /// 真正執行的刷新動作
        /// </summary>
        /// <param name="state">狀態</param>
        private async void OnTimerCallback(object state)
        {
            // Returning before the try skips the re-arm; the running load re-arms the timer when
            // it ends.
            if (this.IsRunning)
            {
                return;
            }

            try
            {
                if (!this.CheckGetDataIsAvaliable())
                {
                    // Initialize sets bound properties, so it runs on the UI dispatcher; being
                    // async void, it returns at its first await with IsRunning still set, so the
                    // reload below does nothing.
                    await Application.Current.Dispatcher.BeginInvoke(new Action(() => this.Initialize()));
                }

                await this.OnOptionClassChanged();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Re-armed even after an error, so a failed refresh is retried after one interval.
                this.SetTimerPeriod();
            }
        }

        /// <summary>
        /// 取得Snapshot
        /// </summary>
        /// <param name="underlying">標的名稱</param>
        /// <returns>Snapshot集合</returns>
        private IEnumerable<QuoteSnapshot> GetIVSnapShot(string underlying)
        {
            try
            {
                // Snapshots are fetched by the current class's name; any exception gives an empty
                // set, so UpdateOptionIV changes nothing.
                return OptionShotManager.Instance.GetIVSnapShot(this.CurrentOptionClass.Name);
            }
            catch (Exception)
            {
                return Enumerable.Empty<QuoteSnapshot>();
            }
        }

        /// <summary>
        /// 取得IV及各項Greeks並計算內含價值
        /// </summary>
        /// <param name="underlying">標的名稱</param>
        /// <param name="marketCode">交易所代碼</param>
        private void UpdateOptionIV(string underlying, string marketCode)
        {
            var optionShot = this.GetIVSnapShot(underlying);

            //該交易所的選擇權商品代碼
            var optionCodes = this._allOptionCodeList.Where(a => a.MarketCode == marketCode);
            //取得Snapshots
            var dictIVShot = optionShot.ToDictionary(x => x.ProdCode);
            foreach (var optionCode in optionCodes)
            {
                // A code with no snapshot under its IVOptionCode, such as an option of another
                // class on the same market, is skipped.
                if (!dictIVShot.TryGetValue(optionCode.IVOptionCode, out var snapshot))
                {
                    continue;
                }

                // Greeks, theoretical price and time value are copied for every matched code; the
                // IV and intrinsic fields below are split by CallPut.
                optionCode.Detla = snapshot.Delta; //Delta值
                optionCode.Vega = snapshot.Vega;//Vega值
                optionCode.Gamma = snapshot.Gamma; //Gamma值
                optionCode.TheoreticalPrice = snapshot.TheoPrice; //理論價格
                optionCode.Theta = snapshot.Theta; //Theta值
                optionCode.Rho = snapshot.Rho; //Rho值
                optionCode.ExtrinsicValue = snapshot.TimeValue;//IUV提供的時間價格、外在價值

                //如果是Call
                if (snapshot.IVOfferInfos != null && snapshot.IVOfferInfos.Count > 0 && optionCode.CallPut == "C")
                {
                    // Only the first offer level's IV is used; a null or empty list leaves the
                    // previous value.
                    optionCode.CallAskIV = snapshot.IVOfferInfos[0].IV;  //取一檔Offer的IV
                }

                //如果是Call
                if (snapshot.IVBidInfos != null && snapshot.IVBidInfos.Count > 0 && optionCode.CallPut == "C")
                {
                    optionCode.CallBidIV = snapshot.IVBidInfos[0].IV;  //取一檔Bid的IV
                }

                //如果是Call
                if (optionCode.CallPut == "C")
                {
                    optionCode.CallTHIV = snapshot.TheoIV; //理論IV
                    // A missing underlying key makes the indexer throw and ends the update. Call
                    // intrinsic value: underlying 105 and strike 100 give 5; underlying 95 gives
                    // 0.
                    var UnderlyingPrice = (double)this.subjectQuoteDict[optionCode.Underlying.ToUpper()].LastPrice;//標的商品價格
                    //CALL內含價值:S-X  （MAX(0,S-X) 依各家計算方式而不同
                    optionCode.InnerPalue = Math.Max(0, (UnderlyingPrice - optionCode.ExercisePrice));
                }

                //如果是Put
                if (snapshot.IVOfferInfos != null && snapshot.IVOfferInfos.Count > 0 && optionCode.CallPut == "P")
                {
                    optionCode.PutAskIV = snapshot.IVOfferInfos[0].IV;  //取一檔Offer的IV
                }

                //如果是Put
                if (snapshot.IVBidInfos != null && snapshot.IVBidInfos.Count > 0 && optionCode.CallPut == "P")
                {
                    optionCode.PutBidIV = snapshot.IVBidInfos[0].IV;  //取一檔Bid的IV
                }

                //如果是Put
                if (optionCode.CallPut == "P")
                {
                    optionCode.PutTHIV = snapshot.TheoIV; //理論IV
                    // Put intrinsic value: strike 100 and underlying 95 give 5; underlying 105
                    // gives 0. Codes whose CallPut is neither "C" nor "P" get only the Greeks.
                    var UnderlyingPrice = (double)this.subjectQuoteDict[optionCode.Underlying.ToUpper()].LastPrice;//標的商品價格
                    //PUT內含價值:X-S （MAX(0,X-S)
                    optionCode.InnerPalue = Math.Max(0, (optionCode.ExercisePrice - UnderlyingPrice));
                }
            }
        }

        /// <summary>
        /// 取得IV
        /// </summary>
        private void GetIV()
        {
            // The selection is read once, so a change on the UI thread during this worker run
            // cannot swap the class between the null check and its use.
            var optionClass = this.CurrentOptionClass;
            if (optionClass != null)
            {
                this.UpdateOptionIV(optionClass.Name, optionClass.IUVMarketCode);
            }
        }

        /// <summary>
        /// Call選單刷新
        /// </summary>
        public void OnCallIndexChanged()
        {
            var data = new ObservableCollection<Option3DModel>();

            //依照Snapshot的ExpirationDate做資料分類
            var groups = this._allOptionCodeList.Where(a => a.MarketCode == this.CurrentOptionClass.IUVMarketCode && a.CallPut == "C").GroupBy(x => x.ExpireMonth);

            // Only calls on the current class's market are grouped, keyed by ExpireMonth, which
            // holds the snapshot's ExpireDate; each expiration picks the group whose key equals
            // its ExpireDate.
            foreach (var group in this.GetOptionExpiration(this.CurrentOptionClass?.Name))
            {
                Option3DModel option = new Option3DModel();
                option.OptionExpiration = group;
                // Each model gets its own copy of the group's codes.
                option.OptionCodes = new List<OptionTCode>(groups.FirstOrDefault(a => a.Key == group.ExpireDate));//值   
                data.Add(option);
            }

            // Assigned once at the end, so Data is replaced as a whole rather than changed item by
            // item.
            Data = data;
        }
    }

}
