/*
 * Implements an editor dialog for assembling an option combination. Init cascades market, then
 * option class, then expiry months, then a strike table in which each row pairs a call with a put.
 * Checking buy or sell on a leg, or adding the underlying through a popup, toggles entries in
 * CompositeBuildOptionInfos, which Validate checks before OnOK sets DialogResult. lastMonthInfo
 * and bufferOptionRelationShipTable persist between refreshes, so Update_OptionTCodeInfos adds or
 * removes rows only for months whose selection changed. While isThrowException is set, selection
 * handlers rethrow instead of showing a message box.
 */
namespace SELLAFEN.OptionCompositeBuildMonitor
{
    using SELLAFEN.Common;
    using SELLAFEN.OptionBase;
    using HSUCF.WPF.Controls;
    using HSUCF.WPF.Core;
    using IUV.Common.Models;
    using IUV.Core;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Input;

    /// <summary>
    /// OptionCompositeBuildSettingRegion
    /// </summary>
    public class OptionCompositeBuildSettingRegion : Editor
    {
        #region 变量申明

        /// <summary>
        /// Set only for the duration of Init; while true, the three selection handlers rethrow
        /// errors instead of reporting them with HsMessageBox.
        /// </summary>
        private bool isThrowException = false;
        /// <summary>
        /// Maps each expiry month whose rows were added to OptionTCodeInfos to the snapshot set
        /// those rows came from, so deselecting the month can find and remove exactly those rows.
        /// Both keys and lookups are fresh copies made with the BreadMonthInfoViewModel copy
        /// constructor.
        /// </summary>
        private ConcurrentDictionary<BreadMonthInfoViewModel, IEnumerable<QuoteSnapshot>> bufferOptionRelationShipTable;
        /// <summary>
        /// Copy of CurrOptionExpirations taken at the end of each successful
        /// Update_OptionTCodeInfos; the next call diffs the new selection against it.
        /// </summary>
        private List<BreadMonthInfoViewModel> lastMonthInfo;

        /// <summary>
        /// Underlying leg prepared by AddUnderlying and consumed, then reset to null, by
        /// AddBuyUnderlying or AddSellUnderlying.
        /// </summary>
        private OTOptionCodeViewModel TCodeModel;

        #endregion 变量申明

        #region 构造

        /// <summary>
        /// init
        /// </summary>
        public OptionCompositeBuildSettingRegion()
        {
            this.bufferOptionRelationShipTable = new ConcurrentDictionary<BreadMonthInfoViewModel, IEnumerable<QuoteSnapshot>>();
            this.lastMonthInfo = new List<BreadMonthInfoViewModel>();
        }

        #endregion 构造

        #region 公共方法

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            try
            {
                // Raised first so that any handler running during the cascade rethrows into the
                // catch below rather than showing its own message box.
                this.isThrowException = true;
                // The steps below must run in this order, because each Update method reads the
                // selection set by the previous one: market, then CurrOptionClass, then
                // CurrOptionExpirations, then the strike rows.
                var items = IUVMarketHelper.GetIuvMarketType();
                this.MarketTypeList = items;
                this.CurrMarketTypeItem = items.FirstOrDefault();
                this.Update_OptionClassList();
                this.Update_OptionExpirations();
                this.Update_OptionTCodeInfos();
                this.ShowAddUnderlyingPopup = false;
                this.isThrowException = false;
            }
            catch (Exception ex)
            {
                // A failed initialisation marks the dialog as cancelled before the exception is
                // passed on to the caller.
                this.DialogResult = false;
                throw ex;
            }
        }

        #endregion 公共方法

        #region 界面数据及操作

        /// <summary>
        /// ShowAddUnderlyingPopup
        /// </summary>
        public bool ShowAddUnderlyingPopup
        {
            get { return GetValue(() => ShowAddUnderlyingPopup); }
            set { SetValue(() => ShowAddUnderlyingPopup, value); }
        }

        /// <summary>
        /// 市场选项
        /// </summary>
        public ObservableCollection<MarketTranslate> MarketTypeList
        {
            get { return GetValue(() => MarketTypeList); }
            set { SetValue(() => MarketTypeList, value); }
        }

        /// <summary>
        /// 当前市场选项
        /// </summary>
        public MarketTranslate CurrMarketTypeItem
        {
            get { return GetValue(() => CurrMarketTypeItem); }
            set { SetValue(() => CurrMarketTypeItem, value); }
        }

        /// <summary>
        /// Keeps the command out of JSON serialisation of this editor.
        /// </summary>
        [JsonIgnore]
        public ICommand MarketTypeSelectedCommand
        {
            // Each read of the property builds a new RelayCommand around the handler.
            get { return new RelayCommand(() => MarketTypeSelected()); }
        }

        /// <summary>
        /// Refreshes only the option class list, which also preselects its first class; expirations
        /// and strike rows are left as they were. A null market selection is ignored.
        /// </summary>
        private void MarketTypeSelected()
        {
            try
            {
                if (this.CurrMarketTypeItem == null)
                {
                    return;
                }

                this.Update_OptionClassList();
            }
            catch (Exception ex)
            {
                if (this.isThrowException)
                {
                    throw ex;
                }

                HsMessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "市场类型选择错误"));
            }
        }

        /// <summary>
        /// Keeps only option classes whose UnderlyingMarketCode equals the selected market's Value,
        /// wraps each one, replaces OptionClassList and preselects the first class (null when none
        /// match). CurrMarketTypeItem is dereferenced for every class, so it must be set whenever
        /// any class exists.
        /// </summary>
        private void Update_OptionClassList()
        {
            try
            {
                List<OptionClassInfo> optionClassInfos = SELLAFENOptionHelper.Instance.GetOptionInfos();
                ObservableCollection<HSQCOTOptionClass> itemSource = new ObservableCollection<HSQCOTOptionClass>();
                foreach (OptionClassInfo item in optionClassInfos.Where(e => e.UnderlyingMarketCode == this.CurrMarketTypeItem.Value))
                {
                    itemSource.Add(new HSQCOTOptionClass(item));
                }

                this.OptionClassList = itemSource;
                this.CurrOptionClass = itemSource.FirstOrDefault();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// OptionClass列表
        /// </summary>
        public ObservableCollection<HSQCOTOptionClass> OptionClassList
        {
            get { return GetValue(() => OptionClassList); }
            set { SetValue(() => OptionClassList, value); }
        }

        /// <summary>
        /// 当前OptionClass选项
        /// </summary>
        public HSQCOTOptionClass CurrOptionClass
        {
            get { return GetValue(() => CurrOptionClass); }
            set { SetValue(() => CurrOptionClass, value); }
        }

        public ICommand OptionClassSelectedCommand
        {
            get { return new RelayCommand(() => OptionClassSelected()); }
        }

        /// <summary>
        /// Reloads the expiry months for the newly chosen class; a null selection is ignored.
        /// </summary>
        private void OptionClassSelected()
        {
            try
            {
                if (this.CurrOptionClass == null)
                {
                    return;
                }

                this.Update_OptionExpirations();
            }
            catch (Exception ex)
            {
                if (this.isThrowException)
                {
                    throw ex;
                }

                HsMessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "选项类型错误"));
            }
        }

        /// <summary>
        /// Loads the months for CurrOptionClass.Name and replaces OptionExpirations. When at least
        /// one month exists, the first becomes the only selected month; an empty result keeps the
        /// previous CurrOptionExpirations. CurrOptionClass must be non-null.
        /// </summary>
        private void Update_OptionExpirations()
        {
            try
            {
                List<OptionBreadMonthInfo> results = OptionShotManager.Instance.GetMonthsInfos(this.CurrOptionClass.Name);
                ObservableCollection<BreadMonthInfoViewModel> backValue = new ObservableCollection<BreadMonthInfoViewModel>();
                foreach (OptionBreadMonthInfo item in results)
                {
                    backValue.Add(new BreadMonthInfoViewModel(item));
                }

                this.OptionExpirations = backValue;
                if (backValue != null && backValue.Count() > 0)
                {
                    // The selection is a collection so the view can hold several months; it is
                    // replaced with a one-element collection rather than appended to.
                    this.CurrOptionExpirations = new ObservableCollection<BreadMonthInfoViewModel>() { backValue.FirstOrDefault() };
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 选项合约日期列表
        /// </summary>
        public ObservableCollection<BreadMonthInfoViewModel> OptionExpirations
        {
            get { return GetValue(() => OptionExpirations); }
            set { SetValue(() => OptionExpirations, value); }
        }

        /// <summary>
        /// 当前选择的OptionExpirations合约
        /// </summary>
        public ObservableCollection<BreadMonthInfoViewModel> CurrOptionExpirations
        {
            get { return GetValue(() => CurrOptionExpirations); }
            set { SetValue(() => CurrOptionExpirations, value); }
        }

        public ICommand OptionExpirationSelectedCommand
        {
            get { return new RelayCommand(() => OptionExpirationSelected()); }
        }

        /// <summary>
        /// Performs no null check of its own; Update_OptionTCodeInfos treats a null or empty
        /// selection as "nothing selected".
        /// </summary>
        private void OptionExpirationSelected()
        {
            try
            {
                this.Update_OptionTCodeInfos();
            }
            catch (Exception ex)
            {
                if (this.isThrowException)
                {
                    throw ex;
                }

                HsMessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "选项类型错误"));
            }
        }

        /// <summary>
        /// Diffs the selected months against lastMonthInfo, keyed on ExpireMonth plus
        /// UnderlyingCode. Rows for months no longer selected are removed, and rows for newly
        /// selected months are built and appended. For example, with last {2403, 2406} and current
        /// {2406, 2409}, rows for 2403 are dropped, rows for 2409 are added, and rows for 2406 are
        /// left untouched. CurrOptionClass must be non-null once anything is to be added.
        /// </summary>
        private void Update_OptionTCodeInfos()
        {
            try
            {
                List<BreadMonthInfoViewModel> defineoveredInfo = new List<BreadMonthInfoViewModel>();
                List<BreadMonthInfoViewModel> defineNewInfo = new List<BreadMonthInfoViewModel>();
                // Nothing shown before: every selected month is new. If nothing is selected
                // either, the method returns without touching lastMonthInfo.
                if (this.lastMonthInfo == null || this.lastMonthInfo.Count() == 0)
                {
                    if (this.CurrOptionExpirations == null || this.CurrOptionExpirations.Count() == 0)
                    {
                        return;
                    }

                    foreach (BreadMonthInfoViewModel item in this.CurrOptionExpirations)
                    {
                        defineNewInfo.Add(new BreadMonthInfoViewModel(item));
                    }
                }
                else
                {
                    // Nothing selected now: every previously shown month is removed and none is
                    // added.
                    if (this.CurrOptionExpirations == null || this.CurrOptionExpirations.Count() == 0)
                    {
                        foreach (BreadMonthInfoViewModel item in this.lastMonthInfo)
                        {
                            defineoveredInfo.Add(new BreadMonthInfoViewModel(item));
                        }
                    }
                    else
                    {
                        foreach (BreadMonthInfoViewModel item in this.CurrOptionExpirations)
                        {
                            if (!this.lastMonthInfo.Exists(e => e.ExpireMonth == item.ExpireMonth && e.UnderlyingCode == item.UnderlyingCode))
                            {
                                defineNewInfo.Add(new BreadMonthInfoViewModel(item));
                            }
                        }

                        foreach (BreadMonthInfoViewModel item in this.lastMonthInfo)
                        {
                            if (!this.CurrOptionExpirations.Any(e => e.ExpireMonth == item.ExpireMonth && e.UnderlyingCode == item.UnderlyingCode))
                            {
                                defineoveredInfo.Add(new BreadMonthInfoViewModel(item));
                            }
                        }
                    }
                }

                // Removal finds each removed month in the buffer and deletes the row that matches
                // each of its snapshots on expiry date, strike and underlying. A row holds both
                // the call and the put, so the second snapshot of a pair finds nothing left to
                // remove. Months that were never buffered are skipped.
                if (defineoveredInfo.Count() > 0)
                {
                    foreach (BreadMonthInfoViewModel item in defineoveredInfo)
                    {
                        BreadMonthInfoViewModel temp = new BreadMonthInfoViewModel(item);
                        if (this.bufferOptionRelationShipTable.ContainsKey(temp))
                        {
                            IEnumerable<QuoteSnapshot> infos = null;
                            this.bufferOptionRelationShipTable.TryRemove(temp, out infos);
                            foreach (QuoteSnapshot optionInfo in infos)
                            {
                                OTOptionTCodeViewModel removeObj = this.OptionTCodeInfos.FirstOrDefault(o => o.ExpireDate == optionInfo.ExpireDate && o.ExercisePrice == (double)optionInfo.ExercisePrice && o.Underlying == optionInfo.Underlying);
                                if (removeObj != null)
                                {
                                    this.OptionTCodeInfos.Remove(removeObj);
                                }
                            }
                        }
                    }
                }

                // The full option list for the current class is fetched once per refresh, by
                // copying the class fields into a new OptionClassInfo. Each new month then filters
                // this list.
                List<QuoteSnapshot> source = SELLAFENOptionHelper.Instance.GetOptionListOfBread(new OptionClassInfo()
                {
                    CTPMarketCode = this.CurrOptionClass.CTPMarketCode,
                    IUVMarketCode = this.CurrOptionClass.IUVMarketCode,
                    MainMarketCode = this.CurrOptionClass.MainMarketCode,
                    MainMarketType = this.CurrOptionClass.MainMarketType,
                    Name = this.CurrOptionClass.Name,
                    MarketCode = this.CurrOptionClass.MarketCode,
                    MarketType = this.CurrOptionClass.MarketType,
                    UnderlyingMarketCode = this.CurrOptionClass.UnderlyingMarketCode,
                    UnderlyingMarketType = this.CurrOptionClass.UnderlyingMarketType
                });
                if (defineNewInfo.Count() > 0)
                {
                    foreach (BreadMonthInfoViewModel monthItem in defineNewInfo)
                    {
                        IEnumerable<QuoteSnapshot> infos = null;
                        // For underlying market codes "5", "7" and "10", snapshots are matched on
                        // Bread instead of UnderlyingCode. AddUnderlying switches ProdCode on the
                        // same three codes.
                        if (monthItem.UnderlyingMarketCode == "5" || monthItem.UnderlyingMarketCode == "7" || monthItem.UnderlyingMarketCode == "10")
                        {
                            // Where is deferred, so the buffered value is a query over the local
                            // source list; it is enumerated again by DeconstructionSnapshots and
                            // again later when the month is removed.
                            infos = source.Where(e => e.ExpireDate == monthItem.ExpireDate && e.Underlying == monthItem.Bread);
                        }
                        else
                        {
                            infos = source.Where(e => e.ExpireDate == monthItem.ExpireDate && e.Underlying == monthItem.UnderlyingCode);
                        }

                        // The month is buffered even when DeconstructionSnapshots returns null.
                        // TryAdd leaves any existing entry for an equal key unchanged.
                        this.bufferOptionRelationShipTable.TryAdd(new BreadMonthInfoViewModel(monthItem), infos);
                        var tinfo = this.DeconstructionSnapshots(infos);
                        if (tinfo != null)
                        {
                            if (this.OptionTCodeInfos == null)
                            {
                                this.OptionTCodeInfos = new ObservableCollection<OTOptionTCodeViewModel>();
                            }

                            // Before each row is added, its call and put check flags are restored
                            // from existing CompositeBuildOptionInfos entries with the same
                            // ProdCode and MarketCode. This keeps earlier picks visible when a
                            // month is shown again. A Buy entry sets SelectBuy and any other
                            // signal sets SelectSell.
                            foreach (OTOptionTCodeViewModel tCodeItem in tinfo)
                            {
                                if (this.CompositeBuildOptionInfos != null)
                                {
                                    IEnumerable<CompositeBuildOptionInfoViewModel> cinfos = this.CompositeBuildOptionInfos.Where(e => e.ProdCode == tCodeItem.COptionCode.ProdCode && e.MarketCode == tCodeItem.COptionCode.MarketCode);
                                    if (cinfos != null)
                                    {
                                        foreach (CompositeBuildOptionInfoViewModel item in cinfos)
                                        {
                                            if (item.Signal == OptionCompositeBuildMonitorSignalType.Buy)
                                            {
                                                tCodeItem.COptionCode.SelectBuy = true;
                                            }
                                            else
                                            {
                                                tCodeItem.COptionCode.SelectSell = true;
                                            }
                                        }
                                    }

                                    IEnumerable<CompositeBuildOptionInfoViewModel> pinfos = this.CompositeBuildOptionInfos.Where(e => e.ProdCode == tCodeItem.POptionCode.ProdCode && e.MarketCode == tCodeItem.POptionCode.MarketCode);
                                    if (pinfos != null)
                                    {
                                        foreach (CompositeBuildOptionInfoViewModel item in pinfos)
                                        {
                                            if (item.Signal == OptionCompositeBuildMonitorSignalType.Buy)
                                            {
                                                tCodeItem.POptionCode.SelectBuy = true;
                                            }
                                            else
                                            {
                                                tCodeItem.POptionCode.SelectSell = true;
                                            }
                                        }
                                    }
                                }

                                this.OptionTCodeInfos.Add(tCodeItem);
                            }
                        }
                    }
                }

                // Records the current selection for the next diff. It is reached only when every
                // step above succeeded.
                this.lastMonthInfo.Clear();
                if (this.CurrOptionExpirations != null)
                {
                    foreach (BreadMonthInfoViewModel item in this.CurrOptionExpirations)
                    {
                        this.lastMonthInfo.Add(new BreadMonthInfoViewModel(item));
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns null for null, empty or odd-count input, since rows pair a call with a put.
        /// Otherwise it requests fresh snapshots for the same codes from IuvContext.QuoteAdapter
        /// and walks them by ascending ExercisePrice. It builds one row per (expiry date, strike,
        /// underlying), filling the row's call side or put side from each snapshot.
        /// </summary>
        private ObservableCollection<OTOptionTCodeViewModel> DeconstructionSnapshots(IEnumerable<QuoteSnapshot> obsInfos)
        {
            if (obsInfos == null || obsInfos.Count() == 0 || obsInfos.Count() % 2 != 0)
            {
                return null;
            }

            ObservableCollection<OTOptionTCodeViewModel> backValue = new ObservableCollection<OTOptionTCodeViewModel>();

            IList<QuoteSnapshot> infos = null;
            try
            {
                // Each QuoteSnapshot is cast to QuoteCode so that the same instruments can be
                // requested again.
                infos = IuvContext.QuoteAdapter.GetSnapshot(obsInfos.Cast<QuoteCode>().ToList<QuoteCode>(), null, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            foreach (QuoteSnapshot item in infos.OrderBy(e => e.ExercisePrice))
            {
                // Snapshots with an ExpireDate of 0 are skipped, so they produce no row.
                if (item.ExpireDate != 0)
                {
                    int date = item.ExpireDate;
                    // Searching the rows built so far lets the call and the put at the same strike
                    // land in the same row.
                    OTOptionTCodeViewModel obj = backValue.FirstOrDefault(o => o.ExpireDate == date && o.ExercisePrice == (double)item.ExercisePrice && o.Underlying == item.Underlying);
                    OTOptionTCodeViewModel model = null;
                    if (obj == null)
                    {
                        model = new OTOptionTCodeViewModel()
                        {
                            ExercisePrice = (double)item.ExercisePrice,
                            Underlying = item.Underlying,
                            ExpireDate = date,
                            ExpireMonth = date / 100
                        };

                        backValue.Add(model);
                    }
                    else
                    {
                        model = obj;
                    }

                    // Any CallPut value other than "call" is stored as the put leg.
                    if (item.CallPut == "call")
                    {
                        // CovType is 1 for the call leg and 2 for the put leg.
                        model.COptionCode.CovType = 1;
                        model.COptionCode.ProdCode = item.ProdCode;
                        model.COptionCode.MarketCode = item.MarketCode;
                        model.COptionCode.ExpireDate = item.ExpireDate;
                        // The leg's ExpireMonth takes four digits starting at index 2 of the date
                        // text: 20240628 gives "2406", which yields 2406, unlike the row's 202406.
                        // The date must have at least six digits or Substring throws.
                        model.COptionCode.ExpireMonth = int.Parse(item.ExpireDate.ToString().Substring(2, 4));
                        model.COptionCode.Multiplier = item.SharesPerHand;
                    }
                    else
                    {
                        model.POptionCode.CovType = 2;
                        model.POptionCode.ProdCode = item.ProdCode;
                        model.POptionCode.ExpireDate = item.ExpireDate;
                        model.POptionCode.MarketCode = item.MarketCode;
                        model.POptionCode.ExpireMonth = int.Parse(item.ExpireDate.ToString().Substring(2, 4));
                        model.POptionCode.Multiplier = item.SharesPerHand;
                    }
                }
            }

            return backValue;
        }

        [JsonIgnore]
        public ICommand OTOptionTSellCheckCommand
        {
            get { return new RelayCommand<OTOptionCodeViewModel>((e) => OTOptionTSelectedSell(e)); }
        }

        private void OTOptionTSelectedSell(OTOptionCodeViewModel e)
        {
            this.OptionSelected(e, OptionCompositeBuildMonitorSignalType.Sell, false);
        }

        /// <summary>
        /// Toggles one entry. If an entry with the same ProdCode, MarketCode and signal exists it
        /// is removed, otherwise one is added, so a second click undoes the first. Every entry must
        /// share one breed code: the first entry fixes it and later mismatches are rejected with a
        /// message.
        /// </summary>
        private void OptionSelected(OTOptionCodeViewModel e, OptionCompositeBuildMonitorSignalType signal, bool isSingleUnderlying)
        {
            if (this.CompositeBuildOptionInfos == null)
            {
                this.CompositeBuildOptionInfos = new ObservableCollection<CompositeBuildOptionInfoViewModel>();
            }

            string breedCode = string.Empty;
            if (!isSingleUnderlying)
            {
                // For option legs the breed code comes from the first listed expiration, not from
                // the clicked row, and an empty code blocks the selection.
                breedCode = this.OptionExpirations.FirstOrDefault().Bread;
                if (string.IsNullOrWhiteSpace(breedCode))
                {
                    HsMessageBox.Show("所选中选项无品种编码");
                    return;
                }
            }
            else
            {
                breedCode = e.BreedCode;
            }

            // The breed check applies only when the list already holds entries.
            if (this.CompositeBuildOptionInfos.Count() > 0 && !this.CompositeBuildOptionInfos.Any(o => o.BreedCode == breedCode))
            {
                if (isSingleUnderlying)
                {
                    HsMessageBox.Show("期权品种与Underlying不一致，无法添加");
                    return;
                }
                else
                {
                    HsMessageBox.Show("期权以定期权列表不为空，不允许选择不同月份不同品种的合约");
                    // Clears the flag on e that matches the rejected signal, so the leg does not
                    // stay checked. Underlying rejections have no flag to reset.
                    switch (signal)
                    {
                        case OptionCompositeBuildMonitorSignalType.Sell:
                            e.SelectSell = false;
                            break;

                        case OptionCompositeBuildMonitorSignalType.Buy:
                            e.SelectBuy = false;
                            break;
                    }

                    return;
                }
            }

            // Buy and Sell on the same code are separate entries; toggling one leaves the other in
            // place.
            var result = this.CompositeBuildOptionInfos.FirstOrDefault(item => item.ProdCode == e.ProdCode && item.MarketCode == e.MarketCode && item.Signal == signal);
            if (result != null)
            {
                this.CompositeBuildOptionInfos.Remove(result);
            }
            else
            {
                this.CompositeBuildOptionInfos.Add(new CompositeBuildOptionInfoViewModel(e, signal, breedCode, isSingleUnderlying));
            }
        }

        public ICommand OTOptionTBuyCheckCommand
        {
            get { return new RelayCommand<OTOptionCodeViewModel>((e) => OTOptionTSelectedBuy(e)); }
        }

        private void OTOptionTSelectedBuy(OTOptionCodeViewModel e)
        {
            this.OptionSelected(e, OptionCompositeBuildMonitorSignalType.Buy, false);
        }

        /// <summary>
        /// 期权组合创建源数据列表
        /// </summary>
        public ObservableCollection<OTOptionTCodeViewModel> OptionTCodeInfos
        {
            get { return GetValue(() => OptionTCodeInfos); }
            set { SetValue(() => OptionTCodeInfos, value); }
        }

        /// <summary>
        /// 期权组合创建情况
        /// </summary>
        public ObservableCollection<CompositeBuildOptionInfoViewModel> CompositeBuildOptionInfos
        {
            get { return GetValue(() => CompositeBuildOptionInfos); }
            set { SetValue(() => CompositeBuildOptionInfos, value); }
        }

        #endregion 界面数据及操作

        #region 按钮选择

        /// <summary>
        /// DialogResult becomes true only when Validate passes. Any exception is swallowed and the
        /// dialog stays open.
        /// </summary>
        protected override void OnOK()
        {
            try
            {
                if (this.Validate())
                {
                    this.DialogResult = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 验证
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // Requires a non-empty list that holds at least one entry that is not the underlying,
            // and a NumberOfHands for every entry that parses as an integer above 0. "3" passes,
            // while "0", "-2", "1.5" and "abc" fail. The check stops at the first bad entry and
            // shows a single message.
            bool retValue = true;
            if (this.CompositeBuildOptionInfos == null || this.CompositeBuildOptionInfos.Count() == 0)
            {
                retValue = false;
                HsMessageBox.Show("当前期权组合创建情况表为空，请添加所需的期权选项");
            }
            else if (this.CompositeBuildOptionInfos.All(e => e.IsUnderlying))
            {
                retValue = false;
                HsMessageBox.Show("当前期权组合创建情况表为空，请至少添加一个期权选项");
            }
            else
            {
                foreach (CompositeBuildOptionInfoViewModel item in this.CompositeBuildOptionInfos)
                {
                    int n = -1;
                    if (int.TryParse(item.NumberOfHands, out n))
                    {
                        if (n <= 0)
                        {
                            retValue = false;
                            HsMessageBox.Show("手数为大于0的整数");
                            break;
                        }
                    }
                    else
                    {
                        retValue = false;
                        HsMessageBox.Show("手数为大于0的整数");
                        break;
                    }
                }
            }

            return retValue;
        }

        public ICommand CancelSubmitCommand
        {
            get { return new RelayCommand(() => CancelSubmit()); }
        }

        private void CancelSubmit()
        {
            // Sets DialogResult to false without checking or clearing the current entries.
            this.DialogResult = false;
        }

        public ICommand ClearSubmitCommand
        {
            get { return new RelayCommand(() => ClearSubmit()); }
        }

        /// <summary>
        /// Resets the buy and sell flags on every row leg that matches an entry by ProdCode and
        /// MarketCode, then empties the entry list. Nothing happens if either collection is null.
        /// </summary>
        private void ClearSubmit()
        {
            if (this.OptionTCodeInfos == null || this.CompositeBuildOptionInfos == null)
            {
                return;
            }

            foreach (OTOptionTCodeViewModel item in this.OptionTCodeInfos)
            {
                var informations = this.CompositeBuildOptionInfos.Where(e => e.ProdCode == item.COptionCode.ProdCode && e.MarketCode == item.COptionCode.MarketCode);
                if (informations != null)
                {
                    foreach (CompositeBuildOptionInfoViewModel i in informations)
                    {
                        if (i.Signal == OptionCompositeBuildMonitorSignalType.Buy)
                        {
                            item.COptionCode.SelectBuy = false;
                        }
                        else
                        {
                            item.COptionCode.SelectSell = false;
                        }
                    }
                }

                var pinformations = this.CompositeBuildOptionInfos.Where(e => e.ProdCode == item.POptionCode.ProdCode && e.MarketCode == item.POptionCode.MarketCode);
                if (pinformations != null)
                {
                    foreach (CompositeBuildOptionInfoViewModel i in pinformations)
                    {
                        if (i.Signal == OptionCompositeBuildMonitorSignalType.Buy)
                        {
                            item.POptionCode.SelectBuy = false;
                        }
                        else
                        {
                            item.POptionCode.SelectSell = false;
                        }
                    }
                }
            }

            this.CompositeBuildOptionInfos.Clear();
        }

        /// <summary>
        /// 添加Underlying到期权组合创建情况
        /// </summary>
        public ICommand AddUnderlyingCommand
        {
            get { return new RelayCommand(() => AddUnderlying()); }
        }

        /// <summary>
        /// Builds TCodeModel from the first selected month: underlying code and market, multiplier
        /// 1 and the month's Bread as breed code. The buy or sell command then completes the
        /// addition from the popup shown at the end.
        /// </summary>
        private void AddUnderlying()
        {
            if (this.CurrOptionExpirations == null || this.CurrOptionExpirations.Count() == 0)
            {
                HsMessageBox.Show("请至少选择一个选项合约");
                return;
            }

            BreadMonthInfoViewModel info = this.CurrOptionExpirations.First();
            this.TCodeModel = new OTOptionCodeViewModel() { ProdCode = info.UnderlyingCode, MarketCode = info.UnderlyingMarketCode, Multiplier = 1, BreedCode = info.Bread };
            // For these three market codes the Bread value is used as ProdCode, matching how
            // Update_OptionTCodeInfos picks snapshots for them.
            if (info.UnderlyingMarketCode == "10" || info.UnderlyingMarketCode == "7" || info.UnderlyingMarketCode == "5")
            {
                this.TCodeModel.ProdCode = info.Bread;
            }

            this.ShowAddUnderlyingPopup = true;
        }

        /// <summary>
        /// Add买Underlying到期权组合创建情况
        /// </summary>
        public ICommand AddBuyUnderlyingCommand
        {
            get { return new RelayCommand(() => AddBuyUnderlying()); }
        }

        /// <summary>
        /// Requires AddUnderlying to have run first. The model is sent as an underlying leg, so its
        /// own BreedCode is used. Afterwards it is discarded and the popup is hidden whether or not
        /// the entry was accepted.
        /// </summary>
        private void AddBuyUnderlying()
        {
            if (this.TCodeModel == null)
            {
                HsMessageBox.Show("添加Underlying错误");
                return;
            }

            this.OptionSelected(this.TCodeModel, OptionCompositeBuildMonitorSignalType.Buy, true);
            this.TCodeModel = null;
            this.ShowAddUnderlyingPopup = false;
        }

        /// <summary>
        /// Add卖Underlying到期权组合创建情况
        /// </summary>
        public ICommand AddSellUnderlyingCommand
        {
            get { return new RelayCommand(() => AddSellUnderlying()); }
        }

        /// <summary>
        /// Same as AddBuyUnderlying but with the Sell signal; toggling an existing Sell entry for
        /// the underlying removes it.
        /// </summary>
        private void AddSellUnderlying()
        {
            if (this.TCodeModel == null)
            {
                HsMessageBox.Show("添加Underlying错误");
                return;
            }

            this.OptionSelected(this.TCodeModel, OptionCompositeBuildMonitorSignalType.Sell, true);
            this.TCodeModel = null;
            this.ShowAddUnderlyingPopup = false;
        }

        #endregion 按钮选择
    }
}
