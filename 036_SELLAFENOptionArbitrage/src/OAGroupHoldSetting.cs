/*
 * Runs a dialog editor where the user picks a market, option class and expiry, then ticks buy or
 * sell on rows of a T-shaped quote table to build a put-call parity group (call, put and
 * underlying) or a box spread group (four option legs). SetContainer starts a cascade: choosing
 * the market fills OptionClasss, choosing the class fills OptionExpirations, and choosing the
 * month fills OptionTCodes and clears every leg and tick. The tick handlers add or remove
 * OAGroupCode legs in GroupCodeInfos and recompute each leg's LessAmount from TargetAmount.
 * Validate then calls CreatePutCallParityRecord or CreateBoxSpreadRecord. Each one finds or
 * creates a strategy template keyed by class and month, and registers a new OAGroupTradeManager
 * with signed hold amounts. Index 0 of TradeManagers is a placeholder that means no existing hold
 * is selected.
 */
namespace SELLAFEN.OptionArbitrage
{
    using SELLAFEN.CalculateModule;
    using HSUCF.WPF.Core;
    using IUV.Common.Controls;
    using IUV.Common.Models;
    using IUV.Common.Services;
    using IUV.Core;
    using IUV.Core.Data;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;

    /// <summary>
    /// Inherits GetValue/SetValue change-notifying storage, Container and DialogResult from Editor;
    /// JSON serialization skips the list and command members marked JsonIgnore.
    /// </summary>
    public class OAGroupHoldSetting : Editor
    {
        /// <summary>
        /// While false, both tick handlers return at once, so resetting every SelectBuy/SelectSell
        /// in OnMonthSelected and OnGroupSelectedCommand cannot add or remove legs.
        /// </summary>
        private bool isSetCheck = true;
        /// <summary>
        /// Plain field, not a notifying property; OnMarketTypeSelected uses it once to preselect a
        /// class by name, then clears it to an empty string.
        /// </summary>
        private string curOptionClassName;
        /// <summary>
        /// SetContainer removes entries from this list for markets whose account is missing.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<MarketTranslate> MarketTypeList { get => GetValue(() => MarketTypeList); set => SetValue(() => MarketTypeList, value); }

        /// <summary>
        /// Compared as raw strings: "stock", "fund", "spot comdty", "comdty", "future" and "index".
        /// The constructor sets "comdty" as the default.
        /// </summary>
        public string MarketType { get => GetValue(() => MarketType); set => SetValue(() => MarketType, value); }

        /// <summary>
        /// Replaced by OnMarketTypeSelected with the classes that OptionManager returns for
        /// MarketType.
        /// </summary>
        public List<OAOptionClass> OptionClasss { get => GetValue(() => OptionClasss); set => SetValue(() => OptionClasss, value); }

        /// <summary>
        /// Read by OnOptionClassSelected to fill the expirations, and by the record builders to
        /// name and register templates.
        /// </summary>
        public OAOptionClass CurOptionClass { get => GetValue(() => CurOptionClass); set => SetValue(() => CurOptionClass, value); }

        /// <summary>
        /// Bypasses change notification, so setting it has no effect on the view until the next
        /// market selection reads it.
        /// </summary>
        public string CurOptionClassName { get => curOptionClassName; set => curOptionClassName = value; }

        /// <summary>
        /// 期权到期
        /// </summary>
        public ObservableCollection<OAOptionExpiration> OptionExpirations { get => GetValue(() => OptionExpirations); set => SetValue(() => OptionExpirations, value); }

        /// <summary>
        /// OnMonthSelected copies this expiry's T codes into OptionTCodes.
        /// </summary>
        public OAOptionExpiration SelectedExpiration { get => GetValue(() => SelectedExpiration); set => SetValue(() => SelectedExpiration, value); }

        /// <summary>
        /// 所选到期月期权T型报价
        /// </summary>
        public ObservableCollection<OAOptionTCode> OptionTCodes { get => GetValue(() => OptionTCodes); set => SetValue(() => OptionTCodes, value); }

        /// <summary>
        /// Set to the first row each time a month is selected.
        /// </summary>
        public OAOptionTCode SelOptionTCode { get => GetValue(() => SelOptionTCode); set => SetValue(() => SelOptionTCode, value); }

        /// <summary>
        /// Index 0 is the placeholder inserted by the constructor; comparing CurTradeManager with
        /// TradeManagers.FirstOrDefault() is how the class tells whether an existing hold is
        /// selected.
        /// </summary>
        public ObservableCollection<OAGroupTradeManager> TradeManagers { get => GetValue(() => TradeManagers); set => SetValue(() => TradeManagers, value); }

        /// <summary>
        /// When this is the placeholder, the record builders create or reuse a template; any other
        /// entry supplies its own Template and OptionTCodes.
        /// </summary>
        public OAGroupTradeManager CurTradeManager { get => GetValue(() => CurTradeManager); set => SetValue(() => CurTradeManager, value); }

        /// <summary>
        /// Legs of the group under construction. Validate expects 3 for parity (call, put and a
        /// Subject leg) and 4 for a box.
        /// </summary>
        public ObservableCollection<OAGroupCode> GroupCodeInfos { get => GetValue(() => GroupCodeInfos); set => SetValue(() => GroupCodeInfos, value); }

        /// <summary>
        /// Group multiplier, 1 by default; it scales LessAmount and every signed hold amount on the
        /// created manager.
        /// </summary>
        public int TargetAmount { get => GetValue(() => TargetAmount); set => SetValue(() => TargetAmount, value); }

        /// <summary>
        /// Read by OnStrategyCheckCommand; if it and IsParityChecked are both true, the box branch
        /// runs second and its strategy wins.
        /// </summary>
        public bool IsBoxChecked { get => GetValue(() => IsBoxChecked); set => SetValue(() => IsBoxChecked, value); }

        public bool IsParityChecked { get => GetValue(() => IsParityChecked); set => SetValue(() => IsParityChecked, value); }

        /// <summary>
        /// Compared by reference with the PutCallParityStrategy and BoxSpreadStrategy instances to
        /// decide how legs are added and validated.
        /// </summary>
        public OAStrategyBase CurStrategy { get => GetValue(() => CurStrategy); set => SetValue(() => CurStrategy, value); }

        public OAPutCallParityStrategy PutCallParityStrategy { get; set; }

        public OABoxSpreadStrategy BoxSpreadStrategy { get; set; }

        /// <summary>
        /// Each property read builds a new RelayCommand around the handler.
        /// </summary>
        [JsonIgnore]
        public ICommand MarketTypeSelectedCommand => new RelayCommand(OnMarketTypeSelected);

        [JsonIgnore]
        public ICommand OptionClassSelectedCommand => new RelayCommand(OnOptionClassSelected);

        [JsonIgnore]
        public ICommand MonthSelectedCommand => new RelayCommand(OnMonthSelected);

        [JsonIgnore]
        public ICommand StrategyCheckCommand => new RelayCommand(OnStrategyCheckCommand);

        [JsonIgnore]
        public ICommand CancelCommand => new RelayCommand(OnCancel);

        [JsonIgnore]
        public ICommand GroupSelectedCommand => new RelayCommand(OnGroupSelectedCommand);

        [JsonIgnore]
        public ICommand SetTargetCommand => new RelayCommand(OnSetTargetCommand);

        /// <summary>
        /// The view passes the OAOptionCode of the clicked call or put cell.
        /// </summary>
        [JsonIgnore]
        public ICommand OTOptionTBuyCheckCommand => new RelayCommand<OAOptionCode>(OTOptionTBuyCheckCommandMethod);

        [JsonIgnore]
        public ICommand OTOptionTSellCheckCommand => new RelayCommand<OAOptionCode>(OTOptionTSellCheckCommandMethod);

        /// <summary>
        /// Makes sure option data is loaded for the chosen market, then replaces OptionClasss and
        /// selects a class: the pending CurOptionClassName if it matches, otherwise the first
        /// class.
        /// </summary>
        private void OnMarketTypeSelected()
        {
            var oa = (OptionArbitrage)Container;

            // Stock, fund and spot commodity options are loaded the first time they are needed.
            // With no stock account, the market falls back to "comdty", and the futures branch
            // below then handles it.
            if (MarketType == "stock" || MarketType == "fund" || MarketType == "spot comdty")
            {
                if (oa.OptionCodes == null)
                {
                    if (((QCControl)Container).GetAccount(OptionGroupAccountType.Stock) != null)
                    {
                        oa.InitStockOptionInfo();
                    }
                    else
                    {
                        MarketType = "comdty";
                    }
                }
                else
                {
                    var count = oa.OptionCodes.Count();
                }
            }

            // Any market other than stock or fund (spot comdty and the comdty fallback included)
            // loads futures option info once, and only when a futures account exists.
            if (MarketType != "stock" && MarketType != "fund" && oa.ContractCodes == null && ((QCControl)Container).GetAccount(OptionGroupAccountType.Futures) != null)
            {
                oa.InitFutuOptionInfo();
            }

            // Without an OptionManager nothing is loaded, and the current tables stay as they are.
            if (oa.OptionManager == null) { return; }

            // Clears the previous market's strikes before the class list is replaced.
            OptionTCodes.Clear();

            OptionClasss = oa.OptionManager.GetOptionClasssByMarket(MarketType);
            if (OptionClasss == null) { return; }
            // Stops without choosing a class when there are no classes or the first class of this
            // market has no option codes.
            if (OptionClasss.Count() == 0 || OptionClasss.Where(r => r.MarketType == MarketType).First().OptionCodes.Count() == 0) { return; }

            OAOptionClass curC = null;
            OptionClasss = oa.OptionManager.GetOptionClasssByMarket(MarketType);
            // A pending class name takes priority and is used only once; if it matches no class,
            // the first class is used.
            if (!string.IsNullOrEmpty(CurOptionClassName))
            {
                curC = OptionClasss.FirstOrDefault(r => CurOptionClassName == r.ClassName);
                CurOptionClassName = "";
            }

            if (curC == null)
            {
                curC = OptionClasss.FirstOrDefault();
            }

            // This method only stores the class; SetContainer calls OnOptionClassSelected right
            // after it to fill the expirations.
            CurOptionClass = curC;
        }

        /// <summary>
        /// Refills OptionExpirations in place, creating the collection only when it is null so
        /// bound views keep the same instance, and reports the selected class to OptionManager. It
        /// then selects the first expiry, or null when the class is null or has none.
        /// </summary>
        private void OnOptionClassSelected()
        {
            if (OptionExpirations == null)
            {
                OptionExpirations = new ObservableCollection<OAOptionExpiration>();
            }

            OptionExpirations.Clear();

            if (CurOptionClass != null)
            {
                ((OptionArbitrage)Container).OptionManager.ModifySelOptionClass(CurOptionClass);
                foreach (var exp in CurOptionClass.OptionExpirations)
                {
                    OptionExpirations.Add(exp);
                }
            }

            SelectedExpiration = OptionExpirations?.FirstOrDefault();
        }

        /// <summary>
        /// Does nothing without a selected expiry. Otherwise it builds a new T-code collection,
        /// drops the legs chosen so far, returns the trade manager to the placeholder and clears
        /// every tick with isSetCheck off.
        /// </summary>
        private void OnMonthSelected()
        {
            if (SelectedExpiration != null)
            {
                OptionTCodes = new ObservableCollection<OAOptionTCode>(SelectedExpiration.OptionTCodes);
                SelOptionTCode = OptionTCodes.FirstOrDefault();
                GroupCodeInfos.Clear();

                CurTradeManager = TradeManagers.FirstOrDefault();
                this.isSetCheck = false;
                foreach (var t in OptionTCodes)
                {
                    t.COptionCode.SelectBuy = false;
                    t.POptionCode.SelectBuy = false;
                    t.COptionCode.SelectSell = false;
                    t.POptionCode.SelectSell = false;
                }
                this.isSetCheck = true;
            }
        }

        /// <summary>
        /// Closes the dialog as cancelled; nothing is created.
        /// </summary>
        private void OnCancel()
        {
            DialogResult = false;
        }

        /// <summary>
        /// Switches the active strategy to match the checkboxes and adjusts the legs. Parity adds a
        /// missing underlying leg based on the first leg. Box removes the first underlying leg,
        /// since a box uses only option legs.
        /// </summary>
        private void OnStrategyCheckCommand()
        {
            if (IsParityChecked == true)
            {
                CurStrategy = PutCallParityStrategy;

                // Runs only when legs exist but none is a Subject leg; the first leg decides the
                // direction of the underlying.
                if (GroupCodeInfos.Where(q => q.CodeType == OptionGroupCodeType.Subject).FirstOrDefault() == null && GroupCodeInfos.Count > 0)
                {
                    var entry = GroupCodeInfos.FirstOrDefault();

                    // Example: a bought call adds a sold underlying, a bought put adds a bought
                    // underlying, a sold call adds a bought underlying and a sold put adds a sold
                    // underlying.
                    if (entry.BSDirection == EntrustBS.Buy)
                    {
                        GroupCodeInfos.Add(CurStrategy.SubjectCode2GroupCode(entry.Option.Underlying, entry.ContractType == OptionType.Call ? EntrustBS.Sell : EntrustBS.Buy));
                    }
                    else
                    {
                        GroupCodeInfos.Add(CurStrategy.SubjectCode2GroupCode(entry.Option.Underlying, entry.ContractType == OptionType.Call ? EntrustBS.Buy : EntrustBS.Sell));
                    }
                }
            }

            if (IsBoxChecked == true)
            {
                CurStrategy = BoxSpreadStrategy;

                var entry = GroupCodeInfos.Where(q => q.CodeType == OptionGroupCodeType.Subject).FirstOrDefault();
                if (entry != null)
                {
                    GroupCodeInfos.Remove(entry);
                }
            }
        }

        /// <summary>
        /// Loads the legs of an existing hold into the editor. The placeholder, whose GroupCodes is
        /// empty, simply clears the legs.
        /// </summary>
        private void OnGroupSelectedCommand()
        {
            if (CurTradeManager != null)
            {
                if (CurTradeManager.GroupCodes == null || CurTradeManager.GroupCodes.Count < 1)
                {
                    GroupCodeInfos.Clear();
                }
                else
                {
                    // Refreshes the manager's own OAGroupCode objects from live holdings before
                    // copying them, so the new GroupCodeInfos shares those objects.
                    UpdateHolds(CurTradeManager.GroupCodes);
                    GroupCodeInfos = new ObservableCollection<OAGroupCode>(CurTradeManager.GroupCodes);
                    // Must run after the assignment above, because it iterates GroupCodeInfos.
                    OnSetTargetCommand();

                    // Ticks are cleared because the loaded legs come from the manager, not from
                    // the quote table.
                    this.isSetCheck = false;
                    foreach (var t in OptionTCodes)
                    {
                        t.COptionCode.SelectBuy = false;
                        t.POptionCode.SelectBuy = false;
                        t.COptionCode.SelectSell = false;
                        t.POptionCode.SelectSell = false;
                    }
                    this.isSetCheck = true;
                }
            }
        }

        /// <summary>
        /// Runs after the buy tick of a cell changes. Ticking adds a Buy leg, and for a parity put
        /// also a Buy underlying if none exists. Unticking removes the leg, and removes the
        /// underlying once no put leg remains. Any tick switches back to the placeholder manager,
        /// so a new group replaces the loaded hold.
        /// </summary>
        private void OTOptionTBuyCheckCommandMethod(OAOptionCode code)
        {
            if (code == null) { return; }
            if (!isSetCheck) { return; }
            if (code.SelectBuy)
            {
                // A cell cannot be both bought and sold: the sell tick is cleared, and the sell
                // handler, now seeing SelectSell false, removes the sell leg before the buy leg is
                // added.
                if (code.SelectSell == true)
                {
                    code.SelectSell = false;
                    OTOptionTSellCheckCommandMethod(code);
                }

                if (CurTradeManager != TradeManagers.FirstOrDefault())
                {
                    CurTradeManager = TradeManagers.FirstOrDefault();
                }

                GroupCodeInfos.Add(CurStrategy.OptionCode2GroupCode(code, EntrustBS.Buy));

                // Example: under parity, buying a put adds a bought underlying, which matches the
                // direction rule in OnStrategyCheckCommand.
                if (CurStrategy == PutCallParityStrategy && code.Type == OptionType.Put)
                {
                    if (!GroupCodeInfos.Any(q => q.CodeType == OptionGroupCodeType.Subject))
                    {
                        GroupCodeInfos.Add(CurStrategy.SubjectCode2GroupCode(code.Underlying, EntrustBS.Buy));
                    }
                }

                OnSetTargetCommand();
            }
            else
            {
                // Matches the leg's GroupCode against the cell's OptionCode and removes only the
                // first match.
                var f = GroupCodeInfos.FirstOrDefault(q => q.GroupCode == code.OptionCode);

                if (f != null)
                {
                    GroupCodeInfos.Remove(f);
                }

                if (CurStrategy == PutCallParityStrategy && code.Type == OptionType.Put)
                {
                    // The underlying leg stays as long as any put contract leg is left.
                    if (!GroupCodeInfos.Any(q => q.CodeType == OptionGroupCodeType.Contract && q.ContractType == OptionType.Put))
                    {
                        var f1 = GroupCodeInfos.FirstOrDefault(q => q.CodeType == OptionGroupCodeType.Subject);
                        if (f1 != null)
                        {
                            GroupCodeInfos.Remove(f1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of the buy handler with the directions swapped: selling a parity put adds a sold
        /// underlying.
        /// </summary>
        private void OTOptionTSellCheckCommandMethod(OAOptionCode code)
        {
            if (code == null) { return; }
            if (!isSetCheck) { return; }
            if (code.SelectSell)
            {
                if (code.SelectBuy == true)
                {
                    code.SelectBuy = false;
                    OTOptionTBuyCheckCommandMethod(code);
                }

                if (CurTradeManager != TradeManagers.FirstOrDefault())
                {
                    CurTradeManager = TradeManagers.FirstOrDefault();
                }

                GroupCodeInfos.Add(CurStrategy.OptionCode2GroupCode(code, EntrustBS.Sell));

                if (CurStrategy == PutCallParityStrategy && code.Type == OptionType.Put)
                {
                    if (!GroupCodeInfos.Any(q => q.CodeType == OptionGroupCodeType.Subject))
                    {
                        GroupCodeInfos.Add(CurStrategy.SubjectCode2GroupCode(code.Underlying, EntrustBS.Sell));
                    }
                }

                OnSetTargetCommand();
            }
            else
            {
                var f = GroupCodeInfos.FirstOrDefault(q => q.GroupCode == code.OptionCode);

                if (f != null)
                {
                    GroupCodeInfos.Remove(f);
                }

                if (CurStrategy == PutCallParityStrategy && code.Type == OptionType.Put)
                {
                    if (!GroupCodeInfos.Any(q => q.CodeType == OptionGroupCodeType.Contract && q.ContractType == OptionType.Put))
                    {
                        var f1 = GroupCodeInfos.FirstOrDefault(q => q.CodeType == OptionGroupCodeType.Subject);
                        if (f1 != null)
                        {
                            GroupCodeInfos.Remove(f1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets each leg's LessAmount to max(0, TargetAmount × EntrustAmount − hold on the leg's
        /// side). Example: target 3, EntrustAmount 100 and BuyHoldAmount 120 on a Buy leg give 180;
        /// a hold of 400 gives 0; a null EntrustAmount gives 0.
        /// </summary>
        private void OnSetTargetCommand()
        {
            foreach (var gc in GroupCodeInfos)
            {
                if (gc.BSDirection == EntrustBS.Buy)
                {
                    gc.LessAmount = Math.Max(0, TargetAmount * gc.EntrustAmount.GetValueOrDefault() - gc.BuyHoldAmount);
                }
                else
                {
                    gc.LessAmount = Math.Max(0, TargetAmount * gc.EntrustAmount.GetValueOrDefault() - gc.SellHoldAmount);
                }
            }
        }

        /// <summary>
        /// Prunes the market list to the accounts that exist and picks a fallback market. It then
        /// runs the market, class and month selections in order, since each step reads what the one
        /// before it set.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);

            MarketTranslate tempMarketTranslate = null;

            // These removals match a newly built MarketTranslate against the list entries, so they
            // depend on how MarketTranslate compares for equality.
            if (((QCControl)Container).GetAccount(OptionGroupAccountType.Stock) == null)
            {
                tempMarketTranslate = new MarketTranslate();
                tempMarketTranslate.Value = "stock";
                tempMarketTranslate.Name = "stock";
                MarketTypeList.Remove(tempMarketTranslate);

                tempMarketTranslate = new MarketTranslate();
                tempMarketTranslate.Value = "fund";
                tempMarketTranslate.Name = "fund";
                MarketTypeList.Remove(tempMarketTranslate);

                // With no stock account the market becomes "future"; if the futures account is
                // missing too, the "stock" assignment below wins.
                MarketType = "future";
            }

            if (((QCControl)Container).GetAccount(OptionGroupAccountType.Futures) == null)
            {
                tempMarketTranslate = new MarketTranslate();
                tempMarketTranslate.Value = "future";
                tempMarketTranslate.Name = "future";
                MarketTypeList.Remove(tempMarketTranslate);

                tempMarketTranslate = new MarketTranslate();
                tempMarketTranslate.Value = "comdty";
                tempMarketTranslate.Name = "comdty";
                MarketTypeList.Remove(tempMarketTranslate);

                tempMarketTranslate = new MarketTranslate();
                tempMarketTranslate.Value = "index";
                tempMarketTranslate.Name = "index";
                MarketTypeList.Remove(tempMarketTranslate);

                tempMarketTranslate = new MarketTranslate();
                tempMarketTranslate.Value = "spot comdty";
                tempMarketTranslate.Name = "spot comdty";
                MarketTypeList.Remove(tempMarketTranslate);


                MarketType = "stock";
            }

            // Dispatcher.Invoke runs the delegate on the UI thread and waits for it to finish, so
            // OnMonthSelected below sees the chosen class and expiry.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
             {
                 OnMarketTypeSelected();
                 OnOptionClassSelected();
             }));

            OnMonthSelected();
        }

        /// <summary>
        /// Shows the stock or futures settings panel for the chosen market, then creates a record.
        /// On success it returns true; otherwise it shows a warning box and returns false.
        /// </summary>
        public override bool Validate()
        {
            var view = Container as QCControl;
            if (view == null) { return false; }

            if (MarketType == "stock" || MarketType == "fund")
            {
                (Container as OptionArbitrage).StrategySettingRegion.StockVis = System.Windows.Visibility.Visible;
            }
            else
            {
                (Container as OptionArbitrage).StrategySettingRegion.FutuVis = System.Windows.Visibility.Visible;
            }

            // Parity is chosen when the parity strategy has exactly 3 legs, or when a
            // non-placeholder hold uses a strategy named like the parity one. The placeholder
            // check short-circuits before CurrentStrategy is read.
            if ((CurStrategy == PutCallParityStrategy && GroupCodeInfos.Count() == 3) || (CurTradeManager != TradeManagers.FirstOrDefault() && CurTradeManager.CurrentStrategy.StrategyName == PutCallParityStrategy.StrategyName))
            {
                if (CreatePutCallParityRecord())
                {
                    return true;
                }
            }
            else if ((CurStrategy == BoxSpreadStrategy && GroupCodeInfos.Count() == 4) || (CurTradeManager != TradeManagers.FirstOrDefault() && CurTradeManager.CurrentStrategy.StrategyName == BoxSpreadStrategy.StrategyName))
            {
                if (CreateBoxSpreadRecord())
                {
                    return true;
                }
            }

            view.MessageBox.Show("请关注提示。", "警告", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);

            return false;
        }

        /// <summary>
        /// Sorts the legs into underlying (Subject), call and put, keeping the last leg of each
        /// kind. All three must exist, the call must face the opposite way from both the underlying
        /// and the put, and the call and put strikes must match. Example: buy underlying, sell call
        /// 2.5 and buy put 2.5 pass.
        /// </summary>
        public bool CreatePutCallParityRecord()
        {
            OAGroupCode cOption = null;

            if (!(Container is OptionArbitrage))
            {
                return false;
            }

            cOption = null;
            OAGroupCode pOption = null;
            OAGroupCode underlying = null;
            foreach (var gc in GroupCodeInfos)
            {
                if (gc.CodeType == OptionGroupCodeType.Subject)
                {
                    underlying = gc;
                }
                else if (gc.ContractType == OptionType.Call)
                {
                    cOption = gc;
                }
                else
                {
                    pOption = gc;
                }
            }

            if (cOption == null || pOption == null || underlying == null)
            {
                return false;
            }
            else if (cOption.BSDirection == underlying.BSDirection || cOption.BSDirection == pOption.BSDirection || cOption.StrikePrice != pOption.StrikePrice)
            {
                return false;
            }

            OAStrategyTemplate template = null;
            List<OAOptionTCode> optionTCodes = null;

            // A selected existing hold reuses its template and T-code rows instead of building new
            // ones.
            if (CurTradeManager != TradeManagers.FirstOrDefault())
            {
                template = CurTradeManager.Template;
                optionTCodes = CurTradeManager.OptionTCodes;
            }

            // Template name is the class prefix from GetClassName plus the uppercased month; it is
            // looked up in the settings region's dictionary, and a new template is created when
            // the name is missing.
            if (template == null || optionTCodes == null)
            {
                // Uses only the T-code row whose call code matches the chosen call leg.
                optionTCodes = OptionTCodes.Where(q => q.COptionCode.OptionCode == cOption.GroupCode).ToList();
                string templateName = GetClassName(CurOptionClass, SelectedExpiration) + SelectedExpiration.Month.ToUpper();
                var strategyTemplatesDict = ((OptionArbitrage)Container).StrategySettingRegion.StrategyTemplatesDict;
                if (!strategyTemplatesDict.ContainsKey(templateName))
                {
                    template = new OAStrategyTemplate()
                    {
                        TemplateName = templateName,
                        ClassName = CurOptionClass.ClassName,
                        MarketType = CurOptionClass.MarketType,
                        TradeSections = CurOptionClass.TradeSections,
                        OptionTCodes = optionTCodes
                    };

                    strategyTemplatesDict.Add(templateName, template);
                    template.SetContainer(Container);

                    if (!CurOptionClass.StrategyTemplatesDict.ContainsKey(templateName))
                    {
                        CurOptionClass.StrategyTemplatesDict.Add(templateName, template);
                    }

                    ((OptionArbitrage)Container).OAStrategyMonitorRegion.UpdateStrategyTemplates();
                }
                else
                {
                    template = strategyTemplatesDict[templateName];

                    // An existing template gains any rows it lacks; Contains uses OAOptionTCode
                    // equality.
                    foreach (var ot in optionTCodes)
                    {
                        if (!template.OptionTCodes.Contains(ot))
                        {
                            template.OptionTCodes.Add(ot);
                        }
                    }
                }

                ((OptionArbitrage)Container).StrategySettingRegion.AddStrategyTemplate(MarketType, CurOptionClass, SelectedExpiration, optionTCodes, true);
                // The dictionary entry is the same template object, so this passes its merged row
                // list.
                template.UpdateTemplate(strategyTemplatesDict[templateName].OptionTCodes);
                template.PutCallParityStrategy.IsChecked = true;
            }

            if (template == null || optionTCodes == null)
            {
                return false;
            }

            // n is 1 only when the underlying is bought, otherwise -1; it signs all hold amounts
            // below.
            var dir = underlying.BSDirection.GetValueOrDefault();
            int n = dir == EntrustBS.Buy ? 1 : -1;
            // Example with strike 2.5: str1 is "PCP-2.5-" plus the strategy name, and managerK
            // adds another "PCP-" prefix and the direction name, e.g. "-Buy".
            string str1 = string.Format("PCP-{0}-{1}", cOption.StrikePrice, template.PutCallParityStrategy.StrategyName);
            string managerK = string.Format("PCP-{0}-{1}", str1, dir);

            // Keeps one manager per key: a second record with the same strike, strategy and
            // direction replaces the earlier one.
            if (template.TradeManagerDict.ContainsKey(managerK))
            {
                template.DeleteGroupTradeManager(template.TradeManagerDict[managerK]);
            }

            var manager = new OAGroupTradeManager()
            {
                ManagerKey = managerK,
                ManagerName =
                    string.Format("PCP-{0}-{1}", template.TemplateName, str1),
                CurrentStrategy = template.PutCallParityStrategy,
                OptionTCodes = optionTCodes,
                GroupCodes = new List<OAGroupCode>() { underlying, cOption, pOption },
                Status = OAStatus.Stopped,
                Template = template,
                BSDirection = dir,
                GroupHoldAmount = TargetAmount,
                CloseEntrustAmount = 0,
            };

            manager.SetContainer(Container);

            // Example: n = 1, target 2 and underlying EntrustAmount 100 give call −2, put 2 and
            // underlying 200.
            manager.CallHoldAmount = -n * TargetAmount;
            manager.PutHoldAmount = n * TargetAmount;
            manager.UnderlyingHoldAmount = n * TargetAmount * underlying.EntrustAmount.GetValueOrDefault();
            manager.CallHoldStr = manager.CallHoldAmount.ToString();
            manager.PutHoldStr = manager.PutHoldAmount.ToString();

            // The monitor handler is attached before the manager is added, so the monitor region
            // receives the trade sums it reports.
            manager.OnAddGroupTradeSum += ((OptionArbitrage)Container).OAStrategyMonitorRegion.UpdateTradeSumGroup;
            template.AddTradeManager(managerK, manager);
            ((OptionArbitrage)Container).OAStrategyMonitorRegion.OnExpirationChanged();
            return true;
        }

        /// <summary>
        /// Builds a box from the lowest (ks) and highest (kb) strikes among the legs; legs at other
        /// strikes are ignored. With a single strike nothing lands in kb and the method returns
        /// false. Each strike's call and put must face opposite ways, and the two calls must too.
        /// </summary>
        public bool CreateBoxSpreadRecord()
        {
            OAGroupCode ksCOption = null;
            OAGroupCode ksPOption = null;
            OAGroupCode kbCOption = null;
            OAGroupCode kbPOption = null;

            if (!(Container is OptionArbitrage))
            {
                return false;
            }

            // Example: legs at strikes 2.5 and 3.0 give ks 2.5 and kb 3.0.
            double ksPrice = GroupCodeInfos.Min(q => q.Option.StrikePrice);
            double kbPrice = GroupCodeInfos.Max(q => q.Option.StrikePrice);

            foreach (var gc in GroupCodeInfos)
            {
                if (gc.ContractType == OptionType.Call)
                {
                    if (gc.Option.StrikePrice == ksPrice)
                    {
                        ksCOption = gc;
                    }
                    else if (gc.Option.StrikePrice == kbPrice)
                    {
                        kbCOption = gc;
                    }
                }
                else
                {
                    if (gc.Option.StrikePrice == ksPrice)
                    {
                        ksPOption = gc;
                    }
                    else if (gc.Option.StrikePrice == kbPrice)
                    {
                        kbPOption = gc;
                    }
                }
            }

            if (ksCOption == null || ksPOption == null || kbCOption == null || kbPOption == null)
            {
                return false;
            }
            else if (ksCOption.BSDirection == ksPOption.BSDirection || kbCOption.BSDirection == kbPOption.BSDirection || ksCOption.BSDirection == kbCOption.BSDirection)
            {
                return false;
            }

            OAStrategyTemplate template = null;
            List<OAOptionTCode> optionTCodes = null;

            if (CurTradeManager != TradeManagers.FirstOrDefault())
            {
                template = CurTradeManager.Template;
                optionTCodes = CurTradeManager.OptionTCodes;
            }

            if (template == null || optionTCodes == null)
            {
                // Keeps the two rows whose call codes are the ks and kb calls, sorted by exercise
                // price.
                optionTCodes = OptionTCodes.Where(q => q.COptionCode.OptionCode == ksCOption.GroupCode || q.COptionCode.OptionCode == kbCOption.GroupCode)
                    .OrderBy(q => q.ExercisePrice).ToList();

                string templateName = GetClassName(CurOptionClass, SelectedExpiration) + SelectedExpiration.Month.ToUpper();
                var strategyTemplatesDict = ((OptionArbitrage)Container).StrategySettingRegion.StrategyTemplatesDict;

                if (!strategyTemplatesDict.ContainsKey(templateName))
                {
                    template = new OAStrategyTemplate()
                    {
                        TemplateName = templateName,
                        ClassName = CurOptionClass.ClassName,
                        MarketType = CurOptionClass.MarketType,
                        TradeSections = CurOptionClass.TradeSections,
                        OptionTCodes = optionTCodes
                    };

                    strategyTemplatesDict.Add(templateName, template);
                    template.SetContainer(Container);

                    if (!CurOptionClass.StrategyTemplatesDict.ContainsKey(templateName))
                    {
                        CurOptionClass.StrategyTemplatesDict.Add(templateName, template);
                    }
                    ((OptionArbitrage)Container).OAStrategyMonitorRegion.UpdateStrategyTemplates();
                }
                else
                {
                    template = strategyTemplatesDict[templateName];
                    foreach (var ot in optionTCodes)
                    {
                        if (!template.OptionTCodes.Contains(ot))
                        {
                            template.OptionTCodes.Add(ot);
                        }
                    }
                }

                ((OptionArbitrage)Container).StrategySettingRegion.AddStrategyTemplate(MarketType, CurOptionClass, SelectedExpiration, optionTCodes, false);
                template.UpdateTemplate(template.OptionTCodes);
                template.BoxSpreadStrategy.IsChecked = true;
            }

            if (template == null || optionTCodes == null)
            {
                return false;
            }

            // The low-strike call sets the direction: buying it gives n = 1.
            var dir = ksCOption.BSDirection.GetValueOrDefault();
            int n = dir == EntrustBS.Buy ? 1 : -1;
            string str1 = string.Format("Box-{0}-{1}-{2}", ksCOption.StrikePrice, kbCOption.StrikePrice, template.BoxSpreadStrategy.StrategyName);
            // The key starts with "PCP-" like parity keys, but str1 begins with "Box-" and carries
            // both strikes, so box keys differ from parity keys.
            string managerK = string.Format("PCP-{0}-{1}", str1, dir);

            if (template.TradeManagerDict.ContainsKey(managerK))
            {
                template.DeleteGroupTradeManager(template.TradeManagerDict[managerK]);
            }

            var manager = new OAGroupTradeManager()
            {
                ManagerKey = managerK,
                ManagerName = string.Format("PCP-{0}-{1}", template.TemplateName, str1),
                CurrentStrategy = template.BoxSpreadStrategy,
                OptionTCodes = optionTCodes,
                GroupCodes = new List<OAGroupCode>() { ksCOption, ksPOption, kbCOption, kbPOption },
                Status = OAStatus.Stopped,
                Template = template,
                BSDirection = dir,
                GroupHoldAmount = TargetAmount,
                CloseEntrustAmount = 0,
            };

            manager.SetContainer(Container);

            // Example: n = 1 and target 2 give ks call 2, ks put −2, kb call −2 and kb put 2, so
            // CallHoldStr is "2--2" and PutHoldStr is "-2-2".
            manager.KsCallHoldAmount = n * TargetAmount;
            manager.KsPutHoldAmount = -n * TargetAmount;
            manager.KbCallHoldAmount = -n * TargetAmount;
            manager.KbPutHoldAmount = n * TargetAmount;
            manager.CallHoldStr = $"{n * TargetAmount}-{-n * TargetAmount}";
            manager.PutHoldStr = $"{-n * TargetAmount}-{n * TargetAmount}";

            manager.OnAddGroupTradeSum += ((OptionArbitrage)Container).OAStrategyMonitorRegion.UpdateTradeSumGroup;
            template.AddTradeManager(managerK, manager);
            ((OptionArbitrage)Container).OAStrategyMonitorRegion.OnExpirationChanged();
            return true;
        }

        /// <summary>
        /// Copies the given managers into a new collection, puts the placeholder at index 0, and
        /// sets the defaults: comdty market, parity strategy and target 1.
        /// </summary>
        public OAGroupHoldSetting(List<OAGroupTradeManager> tradeManagers)
        {
            MarketTypeList = IUVMarketHelper.GetIuvMarketType();

            MarketType = "comdty";
            OptionTCodes = new ObservableCollection<OAOptionTCode>();
            TradeManagers = new ObservableCollection<OAGroupTradeManager>(tradeManagers);
            // Its empty GroupCodes list makes selecting the placeholder clear the legs instead of
            // loading any.
            TradeManagers.Insert(0, new OAGroupTradeManager() { ManagerName = "请选择驻仓状态", GroupCodes = new List<OAGroupCode>() });
            CurTradeManager = TradeManagers.FirstOrDefault();
            IsParityChecked = true;
            IsBoxChecked = false;

            PutCallParityStrategy = new OAPutCallParityStrategy() { StrategyName = "平价" };
            BoxSpreadStrategy = new OABoxSpreadStrategy() { StrategyName = "牛市价差/熊市价差" };
            CurStrategy = PutCallParityStrategy;

            GroupCodeInfos = new ObservableCollection<OAGroupCode>();

            TargetAmount = 1;
        }

        /// <summary>
        /// Copies the current holdings into each leg. Subject legs read the underlying's holds cast
        /// to int, which drops any fractional part; Contract legs read the option's holds; other
        /// code types are left unchanged.
        /// </summary>
        public void UpdateHolds(List<OAGroupCode> groupCodes)
        {
            foreach (var gc in groupCodes)
            {
                if (gc.CodeType == OptionGroupCodeType.Subject)
                {
                    gc.SellHoldAmount = (int)gc.Option.Underlying.SellHoldAmount;
                    gc.BuyHoldAmount = (int)gc.Option.Underlying.BuyHoldAmount;
                }
                else if (gc.CodeType == OptionGroupCodeType.Contract)
                {
                    gc.SellHoldAmount = gc.Option.SellHoldAmount;
                    gc.BuyHoldAmount = gc.Option.BuyHoldAmount;
                }
            }
        }

        /// <summary>
        /// Returns the uppercased class name unless the month already contains it (ignoring case),
        /// and returns empty for null inputs. Example: class "ab" with month "ab3" gives "", so the
        /// template name is "AB3"; with month "3" it gives "AB", also making "AB3".
        /// </summary>
        private string GetClassName(OAOptionClass oOptionClass, OAOptionExpiration oOptionExpiration)
        {
            if (oOptionClass == null || oOptionExpiration == null)
            {
                return "";
            }

            string clsName = "";
            if (!oOptionExpiration.Month.ToUpper().Contains(oOptionClass.ClassName.ToUpper()))
            {
                clsName = oOptionClass.ClassName.ToUpper();
            }

            return clsName;
        }
    }
}
