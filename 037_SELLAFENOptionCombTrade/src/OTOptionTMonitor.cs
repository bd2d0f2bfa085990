/*
 * Shows the option chain as a T-shaped table of call and put rows for the expiries chosen in the
 * parent trading screen, and turns row actions and preset strategy buttons into leg selections and
 * orders. The parent's option manager raises class and expiration events, and those events rebuild
 * or clear the rows. Each strategy method takes its legs from rows of the first listed expiry and
 * checks the group monitor for a leg already held in the same direction. If none is found it
 * clears the monitor, marks the legs and reports them to the option manager. Covered-call open and
 * close show a modal editor and send the order only when the dialog returns true. The column
 * layout is the part kept in the saved JSON file, and SetContainer must run before any command is
 * used because every path casts Container to the parent screen.
 */
using SELLAFEN.OptionCombTrade.Themes;
using HSUCF.WPF.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// A region bound to the T-quote view. Container is cast to OptionGroupTrade or QCControl
    /// throughout, so this type only works inside that parent screen.
    /// </summary>
    public class OTOptionTMonitor : Region
    {
        readonly object _lock = new object();

        /// <summary>
        /// Starts with an empty row collection and selection enabled. The lock event later toggles
        /// IsEnabledSelect.
        /// </summary>
        public OTOptionTMonitor()
        {
            this.OptionTCodeInfos = new ObservableCollection<OTOptionTCode>();
            this.IsEnabledSelect = true;
            this.CurExpireDay = "2022年6月";
        }

        /// <summary>
        /// Rows of the chain, each holding a call leg (COptionCode) and a put leg (POptionCode).
        /// The expiration handler replaces the whole collection instead of editing it in place.
        /// LevelMonth on each row gives the index of its expiry in the event's list.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<OTOptionTCode> OptionTCodeInfos
        {
            get { return GetValue(() => OptionTCodeInfos); }
            set { SetValue(() => OptionTCodeInfos, value); }
        }

        /// <summary>
        /// Current row. The expiration handler resets it to the first row, the class handler clears
        /// it, and the covered-call commands act on its call leg.
        /// </summary>
        [JsonIgnore]
        public OTOptionTCode SelOptionTCode
        {
            get { return GetValue(() => SelOptionTCode); }
            set { SetValue(() => SelOptionTCode, value); }
        }

        /// <summary>
        /// Display text taken from the ExpireDay of the first expiry in the latest expiration
        /// event.
        /// </summary>
        [JsonIgnore]
        public string CurExpireDay
        {
            get { return GetValue(() => CurExpireDay); }
            set { SetValue(() => CurExpireDay, value); }
        }

        /// <summary>
        /// Negated value of the group monitor's lock flag, so while the monitor is locked the view
        /// can disable row selection.
        /// </summary>
        [JsonIgnore]
        public bool IsEnabledSelect
        {
            get { return GetValue(() => IsEnabledSelect); }
            set { SetValue(() => IsEnabledSelect, value); }
        }

        /// <summary>
        /// Column layout for the T table. It has no JsonIgnore mark, so Save writes it and a later
        /// load can restore it before SetContainer checks it.
        /// </summary>
        public ObservableCollection<OptionTColumn> OptionTMenus
        {
            get { return GetValue(() => OptionTMenus); }
            set { SetValue(() => OptionTMenus, value); }
        }

        /// <summary>
        /// Registry of codes whose quote monitor window is open, keyed by OptionCode. It is created
        /// on first use and shared with each opened code.
        /// </summary>
        [JsonIgnore]
        private Dictionary<string, OTOptionCode> QuoteMoniterCodes { get; set; }

        #region 命令
        /// <summary>
        /// Each command getter builds a new RelayCommand on every read. The strategy commands below
        /// can run only while there is at least one row.
        /// </summary>
        [JsonIgnore]
        public ICommand SetColsCommand
        {
            get
            {
                return new RelayCommand(DoSetCols);
            }
        }

        [JsonIgnore]
        public ICommand OTOptionTBuyCheckCommand
        {
            // The lambda binds the side, so one handler serves both the buy and the sell check
            // boxes of a leg.
            get { return new RelayCommand<OTOptionCode>((c) => this.DoOptionCodeBsCheck(c, EntrustBS.Buy)); }
        }

        [JsonIgnore]
        public ICommand OTOptionTSellCheckCommand
        {
            get { return new RelayCommand<OTOptionCode>((c) => this.DoOptionCodeBsCheck(c, EntrustBS.Sell)); }
        }

        [JsonIgnore]
        public ICommand OTOptionTOpenQuoteMoniterCommand
        {
            get { return new RelayCommand<OTOptionCode>((c) => this.ShowOptionQuoteMoniter(c)); }
        }

        [JsonIgnore]
        public ICommand DCOperatorCommand
        {
            // The parameter list must hold exactly two items, a side as int and a row. DCOperate
            // ignores any other shape.
            get { return new RelayCommand<List<object>>((c) => DCOperate(c)); }
        }

        public ICommand CoveredCallOpenCommand
        {
            // Enabled only while a row is selected. OpenCoveredCall checks this again because the
            // command can also be run directly.
            get { return new RelayCommand(OpenCoveredCall, () => { return this.SelOptionTCode != null; }); }
        }

        public ICommand CoveredCallCloseCommand
        {
            get { return new RelayCommand<OTOptionCode>(CloseCoveredCall); }
        }

        public ICommand AddCallBullGroupCommand
        {
            get { return new RelayCommand(AddCallBullGroup, () => { return this.OptionTCodeInfos != null && this.OptionTCodeInfos.Count > 0; }); }
        }

        public ICommand AddPutBullGroupCommand
        {
            get { return new RelayCommand(AddPutBullGroup, () => { return this.OptionTCodeInfos != null && this.OptionTCodeInfos.Count > 0; }); }
        }

        public ICommand AddBearCallGroupCommand
        {
            get { return new RelayCommand(AddCallBearGroup, () => { return this.OptionTCodeInfos != null && this.OptionTCodeInfos.Count > 0; }); }
        }

        public ICommand AddBearPutGroupCommand
        {
            get { return new RelayCommand(AddPutBearGroup, () => { return this.OptionTCodeInfos != null && this.OptionTCodeInfos.Count > 0; }); }
        }

        public ICommand AddOriginBreakThroughGroupCommand
        {
            get { return new RelayCommand(AddOriginBreakThroughGroup, () => { return this.OptionTCodeInfos != null && this.OptionTCodeInfos.Count > 0; }); }
        }

        public ICommand AddIntervalBreakThroughGroupCommand
        {
            get { return new RelayCommand(AddIntervalBreakThroughGroup, () => { return this.OptionTCodeInfos != null && this.OptionTCodeInfos.Count > 0; }); }
        }

        public ICommand AddOriginConsolidationGroupCommand
        {
            get { return new RelayCommand(AddOriginConsolidationGroup, () => { return this.OptionTCodeInfos != null && this.OptionTCodeInfos.Count > 0; }); }
        }

        public ICommand AddIntervalConsolidationGroupCommand
        {
            get { return new RelayCommand(AddIntervalConsolidationGroup, () => { return this.OptionTCodeInfos != null && this.OptionTCodeInfos.Count > 0; }); }
        }

        public ICommand AddButterflyCallBreakThroughGroupCommand
        {
            get { return new RelayCommand(AddButterflyCallBreakThroughGroup, () => { return this.OptionTCodeInfos != null && this.OptionTCodeInfos.Count > 0; }); }
        }

        public ICommand AddButterflyPutBreakThroughGroupCommand
        {
            get { return new RelayCommand(AddButterflyPutBreakThroughGroup, () => { return this.OptionTCodeInfos != null && this.OptionTCodeInfos.Count > 0; }); }
        }

        public ICommand AddButterflyCallConsolidationGroupCommand
        {
            get { return new RelayCommand(AddButterflyCallConsolidationGroup, () => { return this.OptionTCodeInfos != null && this.OptionTCodeInfos.Count > 0; }); }
        }

        public ICommand AddButterflyPutConsolidationGroupCommand
        {
            get { return new RelayCommand(AddButterflyPutConsolidationGroup, () => { return this.OptionTCodeInfos != null && this.OptionTCodeInfos.Count > 0; }); }
        }

        public ICommand AddRiskCallGroupCommand
        {
            get { return new RelayCommand(AddRiskCallGroup, () => { return this.OptionTCodeInfos != null && this.OptionTCodeInfos.Count > 0; }); }
        }
        #endregion

        /// <summary>
        /// 设置列
        /// </summary>
        void DoSetCols()
        {
        }

        /// <summary>
        /// Opens a covered-call sell-to-open order for the selected row's call leg. It returns
        /// without an order when the market type is neither of the two ETF option types named in
        /// the check, or when the dialog is not confirmed.
        /// </summary>
        void OpenCoveredCall()
        {
            try
            {
                if (SelOptionTCode == null)
                    return;

                if (SelOptionTCode.COptionCode.MarketType != "ETF期权" && SelOptionTCode.COptionCode.MarketType != "300ETF期权")
                    return;

                // Window settings go through an ExpandoObject, so WindowHelper reads them by name
                // at run time.
                dynamic settings = new ExpandoObject();
                settings.ResizeMode = ResizeMode.NoResize;
                settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                settings.Title = "备兑开仓";

                OptionGroupTrade parent = (OptionGroupTrade)this.Container;
                // The editor gets a new OTOptionCode that holds only the name and last price, so
                // its edits never touch the live code. The order itself is sent on the real code.
                var editor = new CoveredCallEditor(new OTOptionCode { OptionName = SelOptionTCode.COptionCode.OptionName, LastPriceDisplay = SelOptionTCode.COptionCode.LastPriceDisplay }, EntrustBS.Sell);
                editor.SetContainer(parent);
                // A false result, meaning the user cancelled or the editor's Validate failed, ends
                // the method before anything is sent.
                var view = WindowHelper.Show(parent.WindowType, editor, OptionCombTradeThemeKeys.OTCoveredCallTradeRegionTemplateKey, settings, parent.Owner);
                if (!view)
                    return;

                // Price and amount come from the editor after the dialog closes. Sell and Open
                // with CoveredDirection.Cover form the opening side.
                SelOptionTCode.COptionCode.DoStockOptionCoveredCallEntrust(parent, EntrustBS.Sell, FuturesDirection.Open, editor.EntrustPrice, editor.EntrustAmount, CoveredDirection.Cover);
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp);
            }
        }

        /// <summary>
        /// Mirror of OpenCoveredCall for the closing side. It builds the editor with Buy and sends
        /// Buy with CloseYDNew and CoveredDirection.Covered. The command argument c is not read;
        /// the selected row decides the code.
        /// </summary>
        void CloseCoveredCall(OTOptionCode c)
        {
            try
            {
                if (SelOptionTCode == null)
                    return;

                if (SelOptionTCode.COptionCode.MarketType != "ETF期权" && SelOptionTCode.COptionCode.MarketType != "300ETF期权")
                    return;

                dynamic settings = new ExpandoObject();
                settings.ResizeMode = ResizeMode.NoResize;
                settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                settings.Title = "备兑开仓";

                OptionGroupTrade parent = (OptionGroupTrade)this.Container;
                var editor = new CoveredCallEditor(new OTOptionCode { OptionName = SelOptionTCode.COptionCode.OptionName, LastPriceDisplay = SelOptionTCode.COptionCode.LastPriceDisplay }, EntrustBS.Buy);
                editor.SetContainer(parent);
                var view = WindowHelper.Show(parent.WindowType, editor, OptionCombTradeThemeKeys.OTCoveredCallTradeRegionTemplateKey, settings, parent.Owner);
                if (!view)
                    return;

                SelOptionTCode.COptionCode.DoStockOptionCoveredCallEntrust(parent, EntrustBS.Buy, FuturesDirection.CloseYDNew, editor.EntrustPrice, editor.EntrustAmount, CoveredDirection.Covered);
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp);
            }
        }

        /// <summary>
        /// Buys the last first-expiry call whose OptionProperty is 2 and sells the first
        /// first-expiry call whose OptionProperty is 0, both picked by list order. Say first-expiry
        /// call properties are [0,0,1,2,2]: the buy leg comes from row 4 and the sell leg from row
        /// 0. Both legs come from COptionCode, even the one held in pCode.
        /// </summary>
        void AddCallBullGroup()
        {
            try
            {
                OptionGroupTrade parent = (OptionGroupTrade)this.Container;
                if (parent == null)
                    return;

                // LevelMonth 0 keeps only rows of the first expiry in the last expiration event.
                // The query is lazy, so each later First/Last call scans the current rows again.
                var codeList = OptionTCodeInfos.Where(c => c.LevelMonth == 0);
                OTOptionCode cCode = codeList.LastOrDefault(c => c.COptionCode.OptionProperty == 2).COptionCode;
                OTOptionCode pCode = codeList.FirstOrDefault(c => c.COptionCode.OptionProperty == 0).COptionCode;

                // An existing leg on either side stops the group with the shared warning, so no
                // leg is marked and nothing is cleared.
                if (parent.GroupMonitorRegion.CheckExistOption(cCode, EntrustBS.Buy) || parent.GroupMonitorRegion.CheckExistOption(pCode, EntrustBS.Sell))
                {
                    ((QCControl)this.Container).MessageBox.Show(string.Format("看涨牛市价差和穿入期货边界，不能重复操作，是否需要删除以前操作"));
                    return;
                }

                // The monitor is cleared before the new legs are marked, so this group replaces
                // any earlier selection instead of adding to it.
                if (parent.OptionManager != null)
                    parent.GroupMonitorRegion.OnClear();

                // The flags are set before DoOptionCodeBsCheck runs because that method passes the
                // current SelectBuy/SelectSell value to the option manager.
                codeList.LastOrDefault(c => c.COptionCode.OptionProperty == 2).COptionCode.SelectBuy = true;
                codeList.FirstOrDefault(c => c.COptionCode.OptionProperty == 0).COptionCode.SelectSell = true;

                DoOptionCodeBsCheck(cCode, EntrustBS.Buy);
                DoOptionCodeBsCheck(pCode, EntrustBS.Sell);
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp);
            }
        }

        /// <summary>
        /// Put-side counterpart of AddCallBullGroup. It buys the last first-expiry put with
        /// OptionProperty 0 and sells the first with OptionProperty 2, both from POptionCode. The
        /// variable cCode here holds a put leg.
        /// </summary>
        void AddPutBullGroup()
        {
            try
            {
                OptionGroupTrade parent = (OptionGroupTrade)this.Container;
                if (parent == null)
                    return;

                var codeList = OptionTCodeInfos.Where(c => c.LevelMonth == 0);
                OTOptionCode pCode = codeList.LastOrDefault(c => c.POptionCode.OptionProperty == 0).POptionCode;
                OTOptionCode cCode = codeList.FirstOrDefault(c => c.POptionCode.OptionProperty == 2).POptionCode;

                if (parent.GroupMonitorRegion.CheckExistOption(pCode, EntrustBS.Buy) || parent.GroupMonitorRegion.CheckExistOption(cCode, EntrustBS.Sell))
                {
                    ((QCControl)this.Container).MessageBox.Show(string.Format("看涨牛市价差和穿入期货边界，不能重复操作，是否需要删除以前操作"));
                    return;
                }

                if (parent.OptionManager != null)
                    parent.GroupMonitorRegion.OnClear();

                codeList.LastOrDefault(c => c.POptionCode.OptionProperty == 0).POptionCode.SelectBuy = true;
                codeList.FirstOrDefault(c => c.POptionCode.OptionProperty == 2).POptionCode.SelectSell = true;

                DoOptionCodeBsCheck(pCode, EntrustBS.Buy);
                DoOptionCodeBsCheck(cCode, EntrustBS.Sell);
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp);
            }
        }

        /// <summary>
        /// Same legs as AddCallBullGroup with the sides swapped: the property-2 call is sold and
        /// the property-0 call is bought. The existence check tests pCode for Buy and cCode for
        /// Sell.
        /// </summary>
        void AddCallBearGroup()
        {
            try
            {
                OptionGroupTrade parent = (OptionGroupTrade)this.Container;
                if (parent == null)
                    return;

                var codeList = OptionTCodeInfos.Where(c => c.LevelMonth == 0);
                OTOptionCode cCode = codeList.LastOrDefault(c => c.COptionCode.OptionProperty == 2).COptionCode;
                OTOptionCode pCode = codeList.FirstOrDefault(c => c.COptionCode.OptionProperty == 0).COptionCode;

                if (parent.GroupMonitorRegion.CheckExistOption(pCode, EntrustBS.Buy) || parent.GroupMonitorRegion.CheckExistOption(cCode, EntrustBS.Sell))
                {
                    ((QCControl)this.Container).MessageBox.Show(string.Format("看涨牛市价差和穿入期货边界，不能重复操作，是否需要删除以前操作"));
                    return;
                }

                if (parent.OptionManager != null)
                    parent.GroupMonitorRegion.OnClear();

                codeList.LastOrDefault(c => c.COptionCode.OptionProperty == 2).COptionCode.SelectSell = true;
                codeList.FirstOrDefault(c => c.COptionCode.OptionProperty == 0).COptionCode.SelectBuy = true;

                DoOptionCodeBsCheck(cCode, EntrustBS.Sell);
                DoOptionCodeBsCheck(pCode, EntrustBS.Buy);
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp);
            }
        }

        /// <summary>
        /// Same legs as AddPutBullGroup with the sides swapped: the property-0 put is sold and the
        /// property-2 put is bought.
        /// </summary>
        void AddPutBearGroup()
        {
            try
            {
                OptionGroupTrade parent = (OptionGroupTrade)this.Container;
                if (parent == null)
                    return;

                var codeList = OptionTCodeInfos.Where(c => c.LevelMonth == 0);
                OTOptionCode pCode = codeList.LastOrDefault(c => c.POptionCode.OptionProperty == 0).POptionCode;
                OTOptionCode cCode = codeList.FirstOrDefault(c => c.POptionCode.OptionProperty == 2).POptionCode;

                if (parent.GroupMonitorRegion.CheckExistOption(cCode, EntrustBS.Buy) || parent.GroupMonitorRegion.CheckExistOption(pCode, EntrustBS.Sell))
                {
                    ((QCControl)this.Container).MessageBox.Show(string.Format("看涨牛市价差和穿入期货边界，不能重复操作，是否需要删除以前操作"));
                    return;
                }

                if (parent.OptionManager != null)
                    parent.GroupMonitorRegion.OnClear();

                codeList.LastOrDefault(c => c.POptionCode.OptionProperty == 0).POptionCode.SelectSell = true;
                codeList.FirstOrDefault(c => c.POptionCode.OptionProperty == 2).POptionCode.SelectBuy = true;

                DoOptionCodeBsCheck(pCode, EntrustBS.Sell);
                DoOptionCodeBsCheck(cCode, EntrustBS.Buy);
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp);
            }
        }

        /// <summary>
        /// Buys both the call and the put of the first first-expiry row whose leg has
        /// OptionProperty 1. The call and put filters run on their own, so the two legs can come
        /// from different rows.
        /// </summary>
        void AddOriginBreakThroughGroup()
        {
            try
            {
                OptionGroupTrade parent = (OptionGroupTrade)this.Container;
                if (parent == null)
                    return;

                // Each filter tests only its own side's OptionProperty, so a row qualifies for one
                // list even when its other leg has a different value.
                var codeListC = OptionTCodeInfos.Where(c => c.LevelMonth == 0 && c.COptionCode.OptionProperty == 1);
                var codeListP = OptionTCodeInfos.Where(c => c.LevelMonth == 0 && c.POptionCode.OptionProperty == 1);

                OTOptionCode cCode = codeListC.FirstOrDefault().COptionCode;
                OTOptionCode pCode = codeListP.FirstOrDefault().POptionCode;

                if (parent.GroupMonitorRegion.CheckExistOption(cCode, EntrustBS.Buy) || parent.GroupMonitorRegion.CheckExistOption(pCode, EntrustBS.Buy))
                {
                    ((QCControl)this.Container).MessageBox.Show(string.Format("看涨牛市价差和穿入期货边界，不能重复操作，是否需要删除以前操作"));
                    return;
                }

                if (parent.OptionManager != null)
                    parent.GroupMonitorRegion.OnClear();

                codeListC.FirstOrDefault().COptionCode.SelectBuy = true;
                codeListP.FirstOrDefault().POptionCode.SelectBuy = true;

                DoOptionCodeBsCheck(cCode, EntrustBS.Buy);
                DoOptionCodeBsCheck(pCode, EntrustBS.Buy);
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp);
            }
        }

        /// <summary>
        /// Buys the first first-expiry call with OptionProperty 0 and the last first-expiry put
        /// with OptionProperty 0, by list order.
        /// </summary>
        void AddIntervalBreakThroughGroup()
        {
            try
            {
                OptionGroupTrade parent = (OptionGroupTrade)this.Container;
                if (parent == null)
                    return;

                var delta25CallListC = OptionTCodeInfos.Where(c => c.LevelMonth == 0)
                    .Where(c => c.COptionCode.OptionProperty == 0);
                var delta25Put = OptionTCodeInfos.Where(c => c.LevelMonth == 0)
                    .Where(c => c.POptionCode.OptionProperty == 0);

                OTOptionCode cCode = delta25CallListC.FirstOrDefault().COptionCode;
                OTOptionCode pCode = delta25Put.LastOrDefault().POptionCode;

                if (parent.GroupMonitorRegion.CheckExistOption(cCode, EntrustBS.Buy) || parent.GroupMonitorRegion.CheckExistOption(pCode, EntrustBS.Buy))
                {
                    ((QCControl)this.Container).MessageBox.Show(string.Format("看涨牛市价差和穿入期货边界，不能重复操作，是否需要删除以前操作"));
                    return;
                }

                if (parent.OptionManager != null)
                    parent.GroupMonitorRegion.OnClear();

                delta25CallListC.FirstOrDefault().COptionCode.SelectBuy = true;
                delta25Put.LastOrDefault().POptionCode.SelectBuy = true;

                DoOptionCodeBsCheck(cCode, EntrustBS.Buy);
                DoOptionCodeBsCheck(pCode, EntrustBS.Buy);
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp);
            }
        }

        /// <summary>
        /// Sells the first first-expiry call and the first first-expiry put whose OptionProperty is
        /// 1. It is the selling counterpart of AddOriginBreakThroughGroup.
        /// </summary>
        void AddOriginConsolidationGroup()
        {
            try
            {
                OptionGroupTrade parent = (OptionGroupTrade)this.Container;
                if (parent == null)
                    return;

                //卖出看涨期权
                var delta25CallList = OptionTCodeInfos.Where(c => c.LevelMonth == 0)
                    .Where(c => c.COptionCode.OptionProperty == 1);
                OTOptionCode cCode = delta25CallList.FirstOrDefault().COptionCode;

                //卖出看跌期权
                var delta25CallListP = OptionTCodeInfos.Where(c => c.LevelMonth == 0)
                    .Where(c => c.POptionCode.OptionProperty == 1);

                OTOptionCode pCode = delta25CallListP.FirstOrDefault().POptionCode;

                if (parent.GroupMonitorRegion.CheckExistOption(cCode, EntrustBS.Sell) || parent.GroupMonitorRegion.CheckExistOption(pCode, EntrustBS.Sell))
                {
                    ((QCControl)this.Container).MessageBox.Show(string.Format("看涨牛市价差和穿入期货边界，不能重复操作，是否需要删除以前操作"));
                    return;
                }

                if (parent.OptionManager != null)
                    parent.GroupMonitorRegion.OnClear();

                //卖出看涨期权
                delta25CallList.FirstOrDefault().COptionCode.SelectSell = true;
                //卖出看跌期权
                delta25CallListP.FirstOrDefault().POptionCode.SelectSell = true;

                DoOptionCodeBsCheck(cCode, EntrustBS.Sell);
                DoOptionCodeBsCheck(pCode, EntrustBS.Sell);
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp);
            }
        }

        /// <summary>
        /// Sells the first property-0 call and the last property-0 put of the first expiry. It is
        /// the selling counterpart of AddIntervalBreakThroughGroup.
        /// </summary>
        void AddIntervalConsolidationGroup()
        {
            try
            {
                OptionGroupTrade parent = (OptionGroupTrade)this.Container;
                if (parent == null)
                    return;

                //卖出看涨期权
                var delta25CallList = OptionTCodeInfos.Where(c => c.LevelMonth == 0)
                    .Where(c => c.COptionCode.OptionProperty == 0);
                OTOptionCode cCode = delta25CallList.FirstOrDefault().COptionCode;

                //卖出看跌期权
                var delta25CallListP = OptionTCodeInfos.Where(c => c.LevelMonth == 0)
                    .Where(c => c.POptionCode.OptionProperty == 0);

                OTOptionCode pCode = delta25CallListP.LastOrDefault().POptionCode;

                if (parent.GroupMonitorRegion.CheckExistOption(cCode, EntrustBS.Sell) || parent.GroupMonitorRegion.CheckExistOption(pCode, EntrustBS.Sell))
                {
                    ((QCControl)this.Container).MessageBox.Show(string.Format("看涨牛市价差和穿入期货边界，不能重复操作，是否需要删除以前操作"));
                    return;
                }

                if (parent.OptionManager != null)
                    parent.GroupMonitorRegion.OnClear();

                //卖出看涨期权
                delta25CallList.FirstOrDefault().COptionCode.SelectSell = true;
                //卖出看跌期权
                delta25CallListP.LastOrDefault().POptionCode.SelectSell = true;

                DoOptionCodeBsCheck(cCode, EntrustBS.Sell);
                DoOptionCodeBsCheck(pCode, EntrustBS.Sell);
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp);
            }
        }

        /// <summary>
        /// Three call legs from the first expiry: sell the last property-2 call, sell the first
        /// property-0 call, and buy the first property-1 call. The bought leg goes to the option
        /// manager with mode 2; the two sold legs go through DoOptionCodeBsCheck, which uses mode
        /// 1.
        /// </summary>
        void AddButterflyCallBreakThroughGroup()
        {
            try
            {
                OptionGroupTrade parent = (OptionGroupTrade)this.Container;
                if (parent == null)
                    return;

                // All three lists read COptionCode, despite names such as monthPutList.
                var oneMonthSellList = OptionTCodeInfos.Where(c => c.LevelMonth == 0).Where(c => c.COptionCode.OptionProperty == 2);
                OTOptionCode cCode = oneMonthSellList.LastOrDefault().COptionCode;

                var monthPutList = OptionTCodeInfos.Where(c => c.LevelMonth == 0).Where(c => c.COptionCode.OptionProperty == 0);
                OTOptionCode pCode = monthPutList.FirstOrDefault().COptionCode;

                var monthCalllList = OptionTCodeInfos.Where(c => c.LevelMonth == 0).Where(c => c.COptionCode.OptionProperty == 1);
                OTOptionCode cCode2 = monthCalllList.FirstOrDefault().COptionCode;

                if (parent.GroupMonitorRegion.CheckExistOption(pCode, EntrustBS.Sell) || parent.GroupMonitorRegion.CheckExistOption(cCode, EntrustBS.Sell) || parent.GroupMonitorRegion.CheckExistOption(cCode2, EntrustBS.Buy))
                {
                    ((QCControl)this.Container).MessageBox.Show(string.Format("看涨牛市价差和穿入期货边界，不能重复操作，是否需要删除以前操作"));
                    return;
                }

                if (parent.OptionManager != null)
                    parent.GroupMonitorRegion.OnClear();

                monthPutList.FirstOrDefault().COptionCode.SelectSell = true;
                monthCalllList.FirstOrDefault().COptionCode.SelectBuy = true;
                oneMonthSellList.LastOrDefault().COptionCode.SelectSell = true;

                // The middle leg's flag is set just above, so SelectBuy here is true when it
                // reaches the manager.
                if (parent.OptionManager != null)
                    parent.OptionManager.CheckOptionCode(cCode2, EntrustBS.Buy, cCode2.SelectBuy, 2);

                DoOptionCodeBsCheck(pCode, EntrustBS.Sell);
                DoOptionCodeBsCheck(cCode, EntrustBS.Sell);
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp);
            }
        }

        /// <summary>
        /// Put version of AddButterflyCallBreakThroughGroup. From POptionCode it sells the last
        /// property-0 put and the first property-2 put, and buys the first property-1 put with mode
        /// 2.
        /// </summary>
        void AddButterflyPutBreakThroughGroup()
        {
            try
            {
                OptionGroupTrade parent = (OptionGroupTrade)this.Container;
                if (parent == null)
                    return;

                var oneMonthSellList = OptionTCodeInfos.Where(c => c.LevelMonth == 0).Where(c => c.POptionCode.OptionProperty == 0);
                OTOptionCode cCode = oneMonthSellList.LastOrDefault().POptionCode;

                var monthPutList = OptionTCodeInfos.Where(c => c.LevelMonth == 0).Where(c => c.POptionCode.OptionProperty == 2);
                OTOptionCode pCode = monthPutList.FirstOrDefault().POptionCode;

                var monthCalllList = OptionTCodeInfos.Where(c => c.LevelMonth == 0).Where(c => c.POptionCode.OptionProperty == 1);
                OTOptionCode cCode2 = monthCalllList.FirstOrDefault().POptionCode;

                if (parent.GroupMonitorRegion.CheckExistOption(pCode, EntrustBS.Sell) || parent.GroupMonitorRegion.CheckExistOption(cCode, EntrustBS.Sell) || parent.GroupMonitorRegion.CheckExistOption(cCode2, EntrustBS.Buy))
                {
                    ((QCControl)this.Container).MessageBox.Show(string.Format("看涨牛市价差和穿入期货边界，不能重复操作，是否需要删除以前操作"));
                    return;
                }

                if (parent.OptionManager != null)
                    parent.GroupMonitorRegion.OnClear();

                monthPutList.FirstOrDefault().POptionCode.SelectSell = true;
                monthCalllList.FirstOrDefault().POptionCode.SelectBuy = true;
                oneMonthSellList.LastOrDefault().POptionCode.SelectSell = true;

                if (parent.OptionManager != null)
                    parent.OptionManager.CheckOptionCode(cCode2, EntrustBS.Buy, cCode2.SelectBuy, 2);

                DoOptionCodeBsCheck(pCode, EntrustBS.Sell);
                DoOptionCodeBsCheck(cCode, EntrustBS.Sell);
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp);
            }
        }

        /// <summary>
        /// Three call legs from the first expiry: buy the first property-0 call, buy the last
        /// property-2 call, and sell the first property-1 call. The sold leg is reported with mode
        /// 2 and the two bought legs with mode 1.
        /// </summary>
        void AddButterflyCallConsolidationGroup()
        {
            try
            {
                OptionGroupTrade parent = (OptionGroupTrade)this.Container;
                if (parent == null)
                    return;

                var monthCalllList = OptionTCodeInfos.Where(c => c.LevelMonth == 0).Where(c => c.COptionCode.OptionProperty == 0);

                OTOptionCode cCode = monthCalllList.FirstOrDefault().COptionCode;

                var monthPutList = OptionTCodeInfos.Where(c => c.LevelMonth == 0).Where(c => c.COptionCode.OptionProperty == 1);
                OTOptionCode pCode = monthPutList.FirstOrDefault().COptionCode;

                var monthCalllList2 = OptionTCodeInfos.Where(c => c.LevelMonth == 0).Where(c => c.COptionCode.OptionProperty == 2);
                OTOptionCode cCode2 = monthCalllList2.LastOrDefault().COptionCode;

                if (parent.GroupMonitorRegion.CheckExistOption(cCode, EntrustBS.Buy) || parent.GroupMonitorRegion.CheckExistOption(cCode2, EntrustBS.Buy) || parent.GroupMonitorRegion.CheckExistOption(pCode, EntrustBS.Sell))
                {
                    ((QCControl)this.Container).MessageBox.Show(string.Format("看涨牛市价差和穿入期货边界，不能重复操作，是否需要删除以前操作"));
                    return;
                }

                if (parent.OptionManager != null)
                    parent.GroupMonitorRegion.OnClear();

                monthCalllList.FirstOrDefault().COptionCode.SelectBuy = true;
                monthPutList.FirstOrDefault().COptionCode.SelectSell = true;
                monthCalllList2.LastOrDefault().COptionCode.SelectBuy = true;

                // The sold middle leg goes straight to the manager with mode 2 and is not passed
                // to DoOptionCodeBsCheck.
                if (parent.OptionManager!=null)
                    parent.OptionManager.CheckOptionCode(pCode, EntrustBS.Sell, pCode.SelectSell, 2);

                DoOptionCodeBsCheck(cCode, EntrustBS.Buy);
                DoOptionCodeBsCheck(cCode2, EntrustBS.Buy);
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp);
            }
        }

        /// <summary>
        /// Put version of AddButterflyCallConsolidationGroup. It buys the first property-2 put and
        /// the last property-0 put, and sells the first property-1 put with mode 2.
        /// </summary>
        void AddButterflyPutConsolidationGroup()
        {
            try
            {
                OptionGroupTrade parent = (OptionGroupTrade)this.Container;
                if (parent == null)
                    return;

                var monthCalllList = OptionTCodeInfos.Where(c => c.LevelMonth == 0).Where(c => c.POptionCode.OptionProperty == 2);

                OTOptionCode cCode = monthCalllList.FirstOrDefault().POptionCode;

                var monthPutList = OptionTCodeInfos.Where(c => c.LevelMonth == 0).Where(c => c.POptionCode.OptionProperty == 1);
                OTOptionCode pCode = monthPutList.FirstOrDefault().POptionCode;

                var monthCalllList2 = OptionTCodeInfos.Where(c => c.LevelMonth == 0).Where(c => c.POptionCode.OptionProperty == 0);
                OTOptionCode cCode2 = monthCalllList2.LastOrDefault().POptionCode;

                if (parent.GroupMonitorRegion.CheckExistOption(cCode, EntrustBS.Buy) || parent.GroupMonitorRegion.CheckExistOption(cCode2, EntrustBS.Buy) || parent.GroupMonitorRegion.CheckExistOption(pCode, EntrustBS.Sell))
                {
                    ((QCControl)this.Container).MessageBox.Show(string.Format("看涨牛市价差和穿入期货边界，不能重复操作，是否需要删除以前操作"));
                    return;
                }

                if (parent.OptionManager != null)
                    parent.GroupMonitorRegion.OnClear();

                monthCalllList.FirstOrDefault().POptionCode.SelectBuy = true;
                monthPutList.FirstOrDefault().POptionCode.SelectSell = true;
                monthCalllList2.LastOrDefault().POptionCode.SelectBuy = true;

                if (parent.OptionManager != null)
                    parent.OptionManager.CheckOptionCode(pCode, EntrustBS.Sell, pCode.SelectSell, 2);

                DoOptionCodeBsCheck(cCode, EntrustBS.Buy);
                DoOptionCodeBsCheck(cCode2, EntrustBS.Buy);
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp);
            }
        }

        /// <summary>
        /// Chooses legs by Delta instead of OptionProperty: it buys the first-expiry call whose
        /// Delta is nearest 0.25 and sells the first-expiry put whose Delta is nearest -0.25.
        /// </summary>
        void AddRiskCallGroup()
        {
            try
            {
                OptionGroupTrade parent = (OptionGroupTrade)this.Container;
                if (parent == null)
                    return;

                var selectCodes = OptionTCodeInfos.Where(c => c.LevelMonth == 0);
                // Sorting is by distance from the target. With call deltas 0.40, 0.27 and 0.10 the
                // distances are 0.15, 0.02 and 0.15, so the 0.27 row comes first. OrderBy is
                // stable, so ties keep list order.
                var callCodes = selectCodes.OrderBy(c => Math.Abs(c.COptionCode.Delta - 0.25));
                // Put deltas are negative, so the target is -0.25. A put at -0.30 is 0.05 away and
                // one at -0.18 is 0.07 away.
                var putCodes = selectCodes.OrderBy(c => Math.Abs(c.POptionCode.Delta - (-0.25)));

                OTOptionCode cCodePureTime = callCodes.FirstOrDefault().COptionCode;
                OTOptionCode cCodePureNamaked = putCodes.FirstOrDefault().POptionCode;

                if (parent.GroupMonitorRegion.CheckExistOption(cCodePureTime, EntrustBS.Buy) || parent.GroupMonitorRegion.CheckExistOption(cCodePureNamaked, EntrustBS.Sell))
                {
                    ((QCControl)this.Container).MessageBox.Show(string.Format("看涨牛市价差和穿入期货边界，不能重复操作，是否需要删除以前操作"));
                    return;
                }

                if (parent.OptionManager != null)
                    parent.GroupMonitorRegion.OnClear();

                callCodes.FirstOrDefault().COptionCode.SelectBuy = true;
                putCodes.FirstOrDefault().POptionCode.SelectSell = true;

                DoOptionCodeBsCheck(cCodePureTime, EntrustBS.Buy);
                DoOptionCodeBsCheck(cCodePureNamaked, EntrustBS.Sell);
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp);
            }
        }

        /// <summary>
        /// Reports one leg to the option manager with mode 1 and the leg's current flag for the
        /// given side. A Buy check sends SelectBuy and a Sell check sends SelectSell. Nothing is
        /// sent when the parent has no option manager.
        /// </summary>
        void DoOptionCodeBsCheck(OTOptionCode c, EntrustBS bs)
        {
            OptionGroupTrade parent = (OptionGroupTrade)this.Container;
            if (parent.OptionManager != null)
                parent.OptionManager.CheckOptionCode(c, bs, bs == EntrustBS.Buy ? c.SelectBuy : c.SelectSell, 1);
        }

        /// <summary>
        /// Opens the quote monitor for a code and records it, so the class-change handler can close
        /// every open monitor later. A null code is ignored.
        /// </summary>
        void ShowOptionQuoteMoniter(OTOptionCode c)
        {
            if (c != null)
            {
                if (this.QuoteMoniterCodes == null)
                    this.QuoteMoniterCodes = new Dictionary<string, OTOptionCode>();

                // Every opened code gets the same dictionary object, so all monitors share one
                // registry.
                c.QuoteMoniterCodes = this.QuoteMoniterCodes;
                OptionGroupTrade parent = (this.Container as OptionGroupTrade);
                c.OpenQuoteMonitor(parent);
                // A code opened twice keeps its first entry and never adds a second one.
                if (!this.QuoteMoniterCodes.ContainsKey(c.OptionCode))
                    this.QuoteMoniterCodes.Add(c.OptionCode, c);
            }
        }

        /// <summary>
        /// Sends an order from a row button. entrustParm[0] is unboxed as int and entrustParm[1] is
        /// cast to OTOptionTCode. A list that is not exactly two items long, or a null row, does
        /// nothing.
        /// </summary>
        void DCOperate(List<object> entrustParm)
        {
            if (entrustParm == null || 2 != entrustParm.Count)
                return;

            int buysell = (int)entrustParm[0];
            var select = (OTOptionTCode)entrustParm[1];
            if (select == null)
                return;

            // Only the Buy and Sell values go to the call leg; every other side value is sent on
            // the put leg. DoEntrust receives the raw int in both cases.
            if (buysell == (int)(EntrustBS.Buy) || (int)(EntrustBS.Sell) == buysell)
                select.COptionCode.DoEntrust(buysell, (OptionGroupTrade)this.Container);
            else
                select.POptionCode.DoEntrust(buysell, (OptionGroupTrade)this.Container);
        }
        #region 函数
        /// <summary>
        /// On an option-class change, every open quote monitor is closed and the registry emptied
        /// first. The rows are cleared only when the new class is null or has no expirations, and
        /// in that case the selection is dropped too.
        /// </summary>
        private void OptionCodeInfos_OnOptionClassChange(object sender, OTOptionClass obj)
        {
            if (QuoteMoniterCodes != null)
            {
                foreach (var code in QuoteMoniterCodes.Values)
                    code.CloseQuoteMonitor();

                QuoteMoniterCodes.Clear();
            }

            if (obj == null || obj.OptionExpirations == null || obj.OptionExpirations.Count == 0)
            {
                OptionTCodeInfos.Clear();
                this.SelOptionTCode = null;
            }
        }

        /// <summary>
        /// Rebuilds the rows from the selected expirations. A null or empty list clears the rows
        /// and returns without touching CurExpireDay or the selection.
        /// </summary>
        private void OptionCodeInfos_OnOptionExpirationChange(object sender, List<OptionExpiration> key)
        {
            var parent = (OptionGroupTrade)this.Container;

            if (key == null || key.Count == 0)
            {
                OptionTCodeInfos.Clear();
                return;
            }

            // The new rows are built in a separate collection and swapped in as a whole, so
            // bindings see one replacement instead of a string of Add notifications.
            ObservableCollection<OTOptionTCode> tmpCode = new ObservableCollection<OTOptionTCode>();
            for (int i = 0; i < key.Count; ++i)
            {
                // ForEach runs at once, so each row gets the loop's current i. With two
                // expirations of five rows each, the first five rows get LevelMonth 0 and the next
                // five get 1.
                key[i].OptionTCodes.ForEach((p) => { tmpCode.Add(p); p.LevelMonth = i; });
            }

            // key is non-empty here, so First() cannot throw.
            this.CurExpireDay = key.First().ExpireDay;
            // 1. Clear all  
            OptionTCodeInfos = null;
            OptionTCodeInfos = tmpCode;
            // When the expirations hold no rows, the selection becomes null.
            this.SelOptionTCode = OptionTCodeInfos.FirstOrDefault();

            // Each leg gets the parent as its container, so its later entrust and quote-monitor
            // calls can reach the trading screen. When the parent is null, the legs keep their
            // earlier containers.
            foreach (var t in OptionTCodeInfos)
            {
                if (parent != null)
                {
                    t.COptionCode.SetContainer(parent);
                    t.POptionCode.SetContainer(parent);
                }
            }
        }

        /// <summary>
        /// Handler for the group monitor's lock event: while the monitor is locked, selection in
        /// this view is turned off.
        /// </summary>
        void OnLockTMonitorUpdate(bool flag)
        {
            IsEnabledSelect = !flag;
        }

        /// <summary>
        /// Writes this region as JSON to T2.ctf in the root folder of the OptionGroupAll account.
        /// Properties marked JsonIgnore, such as the rows, the selection, the expiry text and the
        /// lock flag, are left out.
        /// </summary>
        public void Save()
        {
            string accountID = ((QCControl)this.Container).GetAccount(OptionGroupAccountType.OptionGroupAll).AccountID;
            string fileName = Path.Combine(((QCControl)this.Container).GetRootPath(accountID), "T2.ctf");
            JsonHelper.Save(this, fileName);
        }

        /// <summary>
        /// Hooks this region into its parent screen, sets up the column layout and loads the
        /// current expirations. Each event is removed before it is added, so calling this again
        /// does not subscribe a handler twice. The parent must be an OptionGroupTrade with a
        /// GroupMonitorRegion.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            var parent = (OptionGroupTrade)this.Container;
            if (parent.OptionManager != null)
            {
                // Removing a handler that was never added does nothing, so this is harmless on the
                // first call.
                parent.OptionManager.OnOptionClassChange -= new OnOptionClassChangeEventHandler(OptionCodeInfos_OnOptionClassChange);
                parent.OptionManager.OnOptionExpirationChange -= new OnOptionExpirationChangeEventHandler(OptionCodeInfos_OnOptionExpirationChange);
                parent.OptionManager.OnOptionClassChange += new OnOptionClassChangeEventHandler(OptionCodeInfos_OnOptionClassChange);
                parent.OptionManager.OnOptionExpirationChange += new OnOptionExpirationChangeEventHandler(OptionCodeInfos_OnOptionExpirationChange);
            }

            (this.Container as OptionGroupTrade).GroupMonitorRegion.OnLockTMonitorUpdate -= OnLockTMonitorUpdate;
            (this.Container as OptionGroupTrade).GroupMonitorRegion.OnLockTMonitorUpdate += OnLockTMonitorUpdate;

            // 支持外部配置的列
            if (OptionTMenus == null || OptionTMenus.Count == 0 || 23 == OptionTMenus.Count)
            {
                // The default layout has 24 columns. An empty or missing list, or a stored list of
                // exactly 23 columns, is replaced with it; any other stored layout is kept as
                // loaded.
                OptionTMenus = new ObservableCollection<OptionTColumn>()
                {
                    new OptionTColumn() { Name = "购", Key = "Buttonleft" },
                    new OptionTColumn() { Name = "问撤", Key = "LowerAskButtonleft" },
                    new OptionTColumn() { Name = "现状", Key = "BidStatus" },
                    new OptionTColumn() { Name = "卖二", Key = "SellPriceL2" },
                    new OptionTColumn() { Name = "卖一", Key = "SellPriceL1" },
                    new OptionTColumn() { Name = "买一", Key = "BuyPriceL1" },
                    new OptionTColumn() { Name = "买二", Key = "BuyPriceL2" },
                    new OptionTColumn() { Name = "答撤", Key = "LowerAskButtonRight" },
                    new OptionTColumn() { Name = "卖", Key = "ButtonRight" },
                    new OptionTColumn() { Name = "仓位", Key = "Position" },
                    new OptionTColumn() { Name = "LastPrice", Key = "LastPrice" },
                    new OptionTColumn() { Name = "LastXD", Key = "LastXD" },
                    new OptionTColumn() { Name = "COptionCode.IV", Key = "COptionCode.IV" },
                    new OptionTColumn() { Name = "COptionCode.Delta", Key = "COptionCode.Delta" },
                    new OptionTColumn() { Name = "COptionCode.Gamma", Key = "COptionCode.Gamma" },
                    new OptionTColumn() { Name = "COptionCode.Theta", Key = "COptionCode.Theta" },
                    new OptionTColumn() { Name = "COptionCode.Null", Key = "COptionCode.Null" },
                    new OptionTColumn() { Name = "PNUll1", Key = "PNUll1" },
                    new OptionTColumn() { Name = "PotionCode.OptionName", Key = "PotionCode.OptionName" },
                    new OptionTColumn() { Name = "POptionCode.OptionCode", Key = "POptionCode.OptionCode" },
                    new OptionTColumn() { Name = "StrikePrice", Key = "StrikePrice" },
                    new OptionTColumn() { Name = "PC", Key = "PC" },
                    new OptionTColumn() { Name = "DELTA", Key = "POptionCode.Delta" },
                    new OptionTColumn() { Name = "GAMMA", Key = "POptionCode.Gamma" }
                };
            }

            // BeginInvoke queues the first row load on the UI dispatcher, so it runs after
            // SetContainer returns and uses the manager's current SelOptionExpirations.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Without an option manager there are no expiries to build from, as in the
                // subscription step above.
                if (parent.OptionManager != null)
                    OptionCodeInfos_OnOptionExpirationChange(parent.OptionManager, parent.OptionManager.SelOptionExpirations);
            }));
        }
        #endregion

        /// <summary>
        /// Dialog model for the covered-call quantity and price. OpenCoveredCall and
        /// CloseCoveredCall read EntrustPrice and EntrustAmount only after the dialog returns true.
        /// </summary>
        public class CoveredCallEditor : Editor
        {
            public OTOptionCode OptionCode
            {
                get { return GetValue(() => OptionCode); }
                set { SetValue(() => OptionCode, value); }
            }

            public string OptionName
            {
                get { return GetValue(() => OptionName); }
                set { SetValue(() => OptionName, value); }
            }

            public double EntrustPrice
            {
                get { return GetValue(() => EntrustPrice); }
                set { SetValue(() => EntrustPrice, value); }
            }

            public int EntrustAmount
            {
                get { return GetValue(() => EntrustAmount); }
                set { SetValue(() => EntrustAmount, value); }
            }

            public EntrustBS EntrustDirec
            {
                get { return GetValue(() => EntrustDirec); }
                set { SetValue(() => EntrustDirec, value); }
            }

            public string EntrustDirection
            {
                get { return GetValue(() => EntrustDirection); }
                set { SetValue(() => EntrustDirection, value); }
            }

            /// <summary>
            /// With a null option, only the placeholder name and zero price and amount are set.
            /// OptionCode stays null, so Validate refuses every confirm.
            /// </summary>
            public CoveredCallEditor(OTOptionCode option, EntrustBS bs)
            {
                if (option == null)
                {
                    OptionName = "No Option Code";
                    EntrustPrice = 0;
                    EntrustAmount = 0;
                }
                else
                {
                    OptionCode = option;
                    OptionName = option.OptionName;
                    // The start price is the leg's last displayed price, and the amount defaults
                    // to one.
                    EntrustPrice = (double)(option.LastPriceDisplay);
                    EntrustAmount = 1;
                    EntrustDirec = bs;
                    EntrustDirection = bs.ToString();
                }
            }

            /// <summary>
            /// Closing the dialog with false makes WindowHelper.Show return false, so the caller
            /// sends no order.
            /// </summary>
            public ICommand CancelCommand
            {
                get { return new RelayCommand(() => { this.DialogResult = false; }); }
            }

            /// <summary>
            /// Confirmation needs an amount above zero, a price above zero and an option. Otherwise
            /// the parent's message box shows the empty-parameter notice and the dialog stays open.
            /// </summary>
            public override bool Validate()
            {
                if (EntrustAmount <= 0 || EntrustPrice <= 0 || OptionCode == null)
                {
                    ((QCControl)this.Container).MessageBox.Show(string.Format("参数不能为空。"));
                    return false;
                }
                return true;
            }

        }
    }
}
