/*
 * Backs the market, option class and expiration selectors of an option combination trading view,
 * plus a quick order dialog for an underlying contract. SetContainer subscribes to the group
 * monitor's lock event, fills the market list from the container's futures and stock option
 * contract codes, and then runs ModifyMarketType on the dispatcher. The selection commands then
 * cascade: market to option classes, class to expirations, and expirations to the distinct
 * underlying subject codes, with each choice pushed to the container's OptionManager. On a real
 * market switch, the current class, months and group rows are saved into LastMonitorInfos under
 * the class name, and LoadGroupMonitorInfo later rebuilds the groups from such a snapshot. Save
 * records the current class name and months, then writes this object as JSON under the entrust
 * account's root path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;

using IUV.Core.IMMessage.MessageBody;

using IUV.Core;

using IUV.Component.Quote;

using IUV.Common.Models;

using IUV.Adapter.Quote;

using SELLAFEN;
using SELLAFEN.Common;
using SELLAFEN.DataCenter;
using SELLAFEN.OptionCombTrade.Themes;

using HSUCF.WPF.Core;
using SELLAFEN.CalculateModule;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// Every method casts Container to OptionGroupTrade, so the container must be that type. Most
    /// members also assume that SetContainer has already run.
    /// </summary>
    public class OTSubjectMonitor : Region
    {
        /// <summary>
        /// 上一个有效的市场类型
        /// </summary>
        private string lastMarketType;

        /// <summary>
        /// Holds one snapshot per option class name, taken when the market changes. A later switch
        /// made while the same class is current overwrites that class's entry instead of adding a
        /// second one.
        /// </summary>
        private Dictionary<string, OTMonitorInfo> lastMonitorInfos;

        /// <summary>
        /// 上一个有效的期权系列名
        /// </summary>
        private List<string> curOptionExpirationNames;

        /// <summary>
        /// Has no JsonIgnore, so the snapshots are part of what Save passes to JsonHelper together
        /// with MarketType, MarketTypeList and the saved class and month names.
        /// </summary>
        public Dictionary<string, OTMonitorInfo> LastMonitorInfos
        {
            get { return lastMonitorInfos; }
            set { lastMonitorInfos = value; }
        }

        /// <summary>
        /// Holds the exchange description string from GetEnumDescription, and every market check
        /// compares it by string equality. The value "--" is treated by MarketTypeSelected as a
        /// non-market entry and is reverted.
        /// </summary>
        public string MarketType
        {
            get { return GetValue(() => MarketType); }
            set { SetValue(() => MarketType, value); }
        }

        /// <summary>
        /// 标的合约
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<OTSubjectCode> SubjectCodeInfos
        {
            get { return GetValue(() => SubjectCodeInfos); }
            set { SetValue(() => SubjectCodeInfos, value); }
        }

        /// <summary>
        /// Replaced on every ModifyMarketType with the classes that OptionManager returns for
        /// MarketType. It can be null when the manager has nothing for that market.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<OTOptionClass> OptionClasss
        {
            get { return GetValue(() => OptionClasss); }
            set { SetValue(() => OptionClasss, value); }
        }

        [Newtonsoft.Json.JsonIgnore]
        public OTOptionClass CurOptionClass
        {
            get { return GetValue(() => CurOptionClass); }
            set { SetValue(() => CurOptionClass, value); }
        }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsEnabledMarket
        {
            get { return GetValue(() => IsEnabledMarket); }
            set { SetValue(() => IsEnabledMarket, value); }
        }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsEnabledOptionClass
        {
            get { return GetValue(() => IsEnabledOptionClass); }
            set { SetValue(() => IsEnabledOptionClass, value); }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<OptionExpiration> OptionExpirations
        {
            get { return GetValue(() => OptionExpirations); }
            set { SetValue(() => OptionExpirations, value); }
        }

        /// <summary>
        /// Holds the selected subset of OptionExpirations. ModifyOptionClass and
        /// LoadGroupMonitorInfo assign a new collection here instead of editing the old one, so the
        /// property setter always fires.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<OptionExpiration> CurOptionExpirations
        {
            get { return GetValue(() => CurOptionExpirations); }
            set { SetValue(() => CurOptionExpirations, value); }
        }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsEnabledOptionExpiration
        {
            get { return GetValue(() => IsEnabledOptionExpiration); }
            set { SetValue(() => IsEnabledOptionExpiration, value); }
        }

        /// <summary>
        /// Entries are added asynchronously on the dispatcher by SetContainer, at most once per
        /// exchange.
        /// </summary>
        public ObservableCollection<MarketTranslate> MarketTypeList
        {
            get { return GetValue(() => MarketTypeList); }
            set { SetValue(() => MarketTypeList, value); }
        }

        /// <summary>
        /// 保存的最后一个期权分类的名称
        /// </summary>
        public string CurOptionClassName
        {
            // Written only by Save. MarketTypeSelected clears it after using it once, while
            // ModifyMarketType reads it without clearing it.
            get { return GetValue(() => CurOptionClassName); }
            set { SetValue(() => CurOptionClassName, value); }
        }

        /// <summary>
        /// Filled by Save with the selected months. ModifyOptionClass uses these names to preselect
        /// expirations and clears the list only after at least one of them matched.
        /// </summary>
        public List<string> CurOptionExpirationNames
        {
            get { return curOptionExpirationNames; }
            set { curOptionExpirationNames = value; }
        }

        /// <summary>
        /// 选择变化
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ICommand MarketTypeSelectedCommand
        {
            // Each read builds a new RelayCommand, so the three selection commands keep no state
            // between invocations.
            get { return new RelayCommand(MarketTypeSelected); }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ICommand OptionClassSelectedCommand
        {
            get { return new RelayCommand(OptionClassSelected); }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ICommand OptionExpirationSelectedCommand
        {
            get { return new RelayCommand(OptionExpirationSelected); }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                    {
                    });
            }
        }

        private void AddCommandFunction()
        {
        }

        private void ModifyCommandFunction(OTSubjectCode code)
        {
        }

        /// <summary>
        /// Handler for the group monitor's OnLockTMonitorUpdate event. Locking disables all three
        /// selectors together and unlocking enables all three, so they can never get out of step
        /// with each other.
        /// </summary>
        private void UpdateMarketMonitorStatus(bool isLocked)
        {
            IsEnabledMarket = !isLocked;
            IsEnabledOptionClass = IsEnabledMarket;
            IsEnabledOptionExpiration = IsEnabledMarket;
        }

        [Newtonsoft.Json.JsonIgnore]
        public ICommand AddCommand
        {
            get { return new RelayCommand(AddCommandFunction); }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ICommand ModifyCommand
        {
            // The command can execute only when the bound subject code is non-null.
            get { return new RelayCommand<OTSubjectCode>(ModifyCommandFunction, (subjectCode) => { return subjectCode != null; }); }
        }

        /// <summary>
        /// Sets up defaults: the CFFEX market, empty collections, all selectors enabled, the
        /// futures panel shown and the stock panel hidden. SetContainer later overrides the market
        /// and the visibilities according to the codes the container actually holds.
        /// </summary>
        public OTSubjectMonitor()
        {
            MarketType = IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.CFFEX);

            OptionExpirations = new ObservableCollection<OptionExpiration>();
            CurOptionExpirations = new ObservableCollection<OptionExpiration>();
            SubjectCodeInfos = new ObservableCollection<OTSubjectCode>();
            CurOptionExpirationNames = new List<string>();

            IsEnabledMarket = true;
            IsEnabledOptionClass = true;
            IsEnabledOptionExpiration = true;

            StockVis = Visibility.Collapsed;
            FutuVis = Visibility.Visible;

            LastMonitorInfos = new Dictionary<string, OTMonitorInfo>();
        }

        [Newtonsoft.Json.JsonIgnore]
        public Visibility StockVis
        {
            get { return GetValue(() => StockVis); }
            set { SetValue(() => StockVis, value); }
        }

        [Newtonsoft.Json.JsonIgnore]
        public Visibility FutuVis
        {
            get { return GetValue(() => FutuVis); }
            set { SetValue(() => FutuVis, value); }
        }

        /// <summary>
        /// Works in two stages. First it makes sure an account and option data exist for the chosen
        /// market family and sets the panel visibility. Then it reloads OptionClasss for MarketType
        /// and picks the current class.
        /// </summary>
        private void ModifyMarketType()
        {
            var groupTrade = (OptionGroupTrade)Container;
            if (MarketType == IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.SSE) ||
                MarketType == IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.SZSE))
            {
                // For SSE or SZSE without a stock account, the container is asked for one, and the
                // account is checked again afterwards to decide whether the stock panel is shown.
                if (Container.GetAccount(OptionGroupAccountType.StockAccount) == null)
                {
                    // MarketType is captured before AccountNeeded and written back after it, so
                    // the selection ends on the stock market that started the request whatever
                    // happens during that call.
                    var market = MarketType;
                    groupTrade.AccountNeeded(OptionGroupAccountType.StockAccount);
                    MarketType = market;
                    if (groupTrade.GetAccount(OptionGroupAccountType.StockAccount) != null)
                    {
                        groupTrade.InitStockOptionInfo(true);
                        StockVis = Visibility.Visible;
                    }
                    else
                    {
                        StockVis = Visibility.Collapsed;
                    }
                }
                else
                {
                    // Stock option data is loaded only when the code list is null or empty, so an
                    // existing list is not reloaded on each switch.
                    if (groupTrade.StockOptionCodes == null || groupTrade.StockOptionCodes.Count == 0)
                    {
                        groupTrade.InitStockOptionInfo(true);
                    }
                    StockVis = Visibility.Visible;
                }
            }
            else
            {
                // The futures branch does the setup only while ContractCodes is null. Once the
                // codes exist, it just shows the futures panel.
                if (groupTrade.ContractCodes == null)
                {
                    // A futures account is requested only when moving from a stock market to a
                    // futures market with no futures account. For example, SSE to DCE without an
                    // account prompts, while CFFEX to DCE or SSE to SSE does not.
                    if (lastMarketType != MarketType &&
                        IUVMarketHelper.GetMarketType(lastMarketType) == ProductClassType.Stock &&
                        IUVMarketHelper.GetMarketType(MarketType) == ProductClassType.Future &&
                        Container.GetAccount(OptionGroupAccountType.FuturesAccount) == null)
                    {
                        groupTrade.AccountNeeded(OptionGroupAccountType.FuturesAccount);
                    }

                    // Checked again after a possible AccountNeeded, so the futures data is
                    // initialised only when an account really exists.
                    if (Container.GetAccount(OptionGroupAccountType.FuturesAccount) != null)
                    {
                        groupTrade.InitFutuOptionInfo();
                        FutuVis = Visibility.Visible;
                    }
                    else
                    {
                        FutuVis = Visibility.Collapsed;
                    }
                }
                else
                {
                    FutuVis = Visibility.Visible;
                }
            }

            // Without an OptionManager, the option class list and the current class stay as they
            // were.
            if (groupTrade.OptionManager == null)
            {
                return;
            }

            //更新期权分类
            OptionClasss = groupTrade.OptionManager.GetOptionClasssByMarket(MarketType);
            // Picks the first class by default, then the one whose Name equals CurOptionClassName
            // if there is one. For example, with classes [A, B], a saved name "B" selects B and a
            // saved name "C" selects A.
            if (MarketType != null && OptionClasss != null && OptionClasss.Count >= 1)
            {
                //默认选择第一个期权分类
                CurOptionClass = OptionClasss.First();

                //若已经加载过，则切换到最后一次查询的期权分类处
                OTOptionClass lastOptionClass = null;
                if (!String.IsNullOrEmpty(CurOptionClassName))
                {
                    lastOptionClass = OptionClasss.FirstOrDefault(m => CurOptionClassName == m.Name);
                }

                if (null == lastOptionClass)
                {
                    lastOptionClass = OptionClasss.FirstOrDefault();
                }

                if (lastOptionClass != null)
                {
                    CurOptionClass = lastOptionClass;
                }
            }
        }

        /// <summary>
        /// Rebuilds OptionExpirations from CurOptionClass and chooses the selected subset. If no
        /// class is set, it instead clears the subject codes, the T-monitor codes and the
        /// selection.
        /// </summary>
        private void ModifyOptionClass()
        {
            if (OptionExpirations != null)
            {
                // OptionExpirations is cleared in place and keeps the same collection instance,
                // unlike CurOptionExpirations, which is replaced further down.
                OptionExpirations.Clear();
            }

            if (CurOptionClass != null)
            {
                ((OptionGroupTrade)Container).OptionManager.ModifySelOptionClass(CurOptionClass);

                // The selected months are first collected in a local collection and published once
                // at the end, so bindings see a single change.
                var curOptionExpirations = new ObservableCollection<OptionExpiration>();
                foreach (var expiration in CurOptionClass.OptionExpirations)
                {
                    // An expiration is preselected when its Month equals any saved name.
                    // FirstOrDefault returns the matching string, and a null or empty result
                    // counts as no match.
                    OptionExpirations.Add(expiration);

                    //若已经加载过
                    if (CurOptionExpirationNames.Count > 0 &&
                        !String.IsNullOrEmpty(CurOptionExpirationNames.FirstOrDefault(p => p == expiration.Month)))
                    {
                        curOptionExpirations.Add(expiration);
                    }
                }

                //若已经加载过
                if (curOptionExpirations.Count == 0)
                {
                    // If nothing matched, the first expiration is selected. For example, with
                    // saved names [M9] and months [M1, M2], M1 is chosen and M9 stays saved.
                    if (OptionExpirations.Count > 0)
                    {
                        curOptionExpirations.Add(OptionExpirations.FirstOrDefault());
                    }
                }
                else
                {
                    // Saved names are cleared only after they matched, so they restore a selection
                    // once and are not applied again to later class changes.
                    CurOptionExpirationNames.Clear();
                }

                CurOptionExpirations = curOptionExpirations;
            }
            else
            {
                // No class is selected, so the subject codes and the T-monitor code rows derived
                // from it are emptied.
                if (SubjectCodeInfos != null)
                {
                    SubjectCodeInfos.Clear();
                    var groupTrade = (OptionGroupTrade)Container;
                    if (groupTrade.OptionTMonitorRegion != null)
                    {
                        groupTrade.OptionTMonitorRegion.OptionTCodeInfos.Clear();
                    }
                }
                CurOptionExpirations.Clear();
            }
        }

        /// <summary>
        /// Sends the sorted selection to OptionManager, then lists the distinct underlyings of the
        /// selected months, adding the class's main subject code if it is not already present.
        /// </summary>
        private void ModifyOptionExpiration()
        {
            var groupTrade = (OptionGroupTrade)Container;

            // ToList copies the bound collection, so sorting it leaves the order shown in the UI
            // unchanged. Sort uses OptionExpiration's default comparison.
            var expirations = CurOptionExpirations.ToList();
            expirations.Sort();
            groupTrade.OptionManager.ModifySelOptionExpiration(expirations);
            if (CurOptionClass != null && expirations.Count > 0)
            {
                ObservableCollection<OTSubjectCode> codeInfos = new ObservableCollection<OTSubjectCode>();
                // Underlyings are deduplicated by SubjectCode. For example, months M1 and M2 on X
                // and M3 on Y give [X, Y].
                foreach (var expiration in expirations)
                {
                    OTSubjectCode code = codeInfos.FirstOrDefault(p => p.SubjectCode == expiration.UnderlyingCode.SubjectCode);
                    if (code == null)
                    {
                        codeInfos.Add(expiration.UnderlyingCode);
                    }
                }
                if (CurOptionClass.MainSubjectCode != null)
                {
                    // Contains uses the element type's equality, not the SubjectCode match used in
                    // the loop above.
                    if (!codeInfos.Contains(CurOptionClass.MainSubjectCode))
                    {
                        codeInfos.Add(CurOptionClass.MainSubjectCode);
                    }
                }

                SubjectCodeInfos = codeInfos;
                
            }
            else
            {
                // With no class or no months selected, the subject list and the T-monitor code
                // rows are emptied.
                SubjectCodeInfos.Clear();
                if (groupTrade.OptionTMonitorRegion != null)
                {
                    groupTrade.OptionTMonitorRegion.OptionTCodeInfos.Clear();
                }
            }
        }

        /// <summary>
        /// Does nothing without a container. Otherwise it copies the current class name and the
        /// selected months into the persisted name fields before serialising.
        /// </summary>
        public void Save()
        {
            if (Container == null) { return; }

            CurOptionClassName = "";
            if (CurOptionClass != null)
            {
                CurOptionClassName = CurOptionClass.Name;
            }

            // The name list is rebuilt from scratch, so months left over from an earlier restore
            // are not kept.
            CurOptionExpirationNames.Clear();
            if (CurOptionExpirations != null)
            {
                CurOptionExpirations.ToList().ForEach(c =>
                {
                    CurOptionExpirationNames.Add(c.Month);
                });
            }

            // Requires an entrust account. The file name is fixed, so each account has one monitor
            // file under its root path.
            var account = Container.GetAccount(OptionGroupAccountType.EntrustAccount).AccountID;
            var path = Path.Combine(Container.GetRootPath(account),
                          "OperationalSubject_Monitor.hsoc");

            JsonHelper.Save(this, path);
        }

        /// <summary>
        /// 联动报单操作
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ICommand DCOperatorCommand
        {
            get
            {
                // Expects a list of exactly two items: an int order type (6, 7 or 8) and the
                // OTSubjectCode to trade. Any other shape returns without doing anything.
                return new RelayCommand<List<object>>((c) =>
                {
                    if (c == null || c.Count != 2) { return; }

                    int nType = (int)c[0];
                    var code = (OTSubjectCode)c[1];//当前合约

                    if (code == null) { return; }

                    try
                    {
                        // The dialog settings are passed as a dynamic object: fixed size, centred
                        // on the screen, titled with the order caption.
                        dynamic dialogArgs = new System.Dynamic.ExpandoObject();
                        dialogArgs.ResizeMode = ResizeMode.NoResize;
                        dialogArgs.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        dialogArgs.WindowTitle = "下单";

                        var container = (OptionGroupTrade)Container;
                        UnderlyingFastEntrustEditor editor = new UnderlyingFastEntrustEditor(code, nType);
                        editor.SetContainer(container);

                        var dlgResult = WindowHelper.ShowDialog(container.WindowType,
                                                editor,
                                                OptionCombTradeThemeKeys.OTUnderlyingFastEntrustRegionTemplateKey,
                                                dialogArgs,
                                                container.Owner);
                        // A false dialog result, from cancel or a failed Validate, places no
                        // order.
                        if (!dlgResult)
                        {
                            return;
                        }

                        if (editor != null)
                        {
                            // Maps the position direction picked in the dialog to an order
                            // direction: None becomes Open, Long becomes Cover, Short becomes
                            // NoCover. Any other value returns without placing an order.
                            switch (editor.UnderlyingEntrustDirection)
                            {
                                case FuturesPositionDirection.None:
                                    editor.EntrustDirection = FuturesDirection.Open;
                                    break;
                                case FuturesPositionDirection.Long:
                                    editor.EntrustDirection = FuturesDirection.Cover;
                                    break;
                                case FuturesPositionDirection.Short:
                                    editor.EntrustDirection = FuturesDirection.NoCover;
                                    break;
                                default:
                                    return;
                            }
                        }
                        else
                        {
                            return;
                        }

                        // The order uses the price, amount, buy/sell side and direction edited in
                        // the dialog, and runs against the group trade container.
                        code.DoPriceEntrust(editor.EntrustPrice,
                                            editor.EntrustAmount,
                                            editor.EntrustBS,
                                            editor.EntrustDirection,
                                            container);

                    }
                    catch (Exception e)
                    {
                        // Failures while showing the dialog or placing the order are logged rather
                        // than rethrown to the command caller.
                        UcfContext.LogException(e, null);
                    }
                });
            }
        }

        /// <summary>
        /// The model of the quick underlying order dialog. The constructor seeds it from the order
        /// type, and Validate guards the OK action.
        /// </summary>
        public class UnderlyingFastEntrustEditor : Editor
        {
            /// <summary>
            /// 标的合约
            /// </summary>
            public OTSubjectCode Subject
            {
                get { return GetValue(() => Subject); }
                set { SetValue(() => Subject, value); }
            }

            /// <summary>
            /// 标的合约名称
            /// </summary>
            public string SubjectName
            {
                get { return GetValue(() => SubjectName); }
                set { SetValue(() => SubjectName, value); }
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

            public EntrustBS EntrustBS
            {
                get { return GetValue(() => EntrustBS); }
                set { SetValue(() => EntrustBS, value); }
            }

            public FuturesDirection EntrustDirection
            {
                get { return GetValue(() => EntrustDirection); }
                set { SetValue(() => EntrustDirection, value); }
            }

            public FuturesPositionDirection UnderlyingEntrustDirection
            {
                get { return GetValue(() => UnderlyingEntrustDirection); }
                set { SetValue(() => UnderlyingEntrustDirection, value); }
            }

            public bool ShortPositionAblity
            {
                get { return GetValue(() => ShortPositionAblity); }
                set { SetValue(() => ShortPositionAblity, value); }
            }

            public double PriceUnit
            {
                get { return GetValue(() => PriceUnit); }
                set { SetValue(() => PriceUnit, value); }
            }

            public int AmountUnit
            {
                get { return GetValue(() => AmountUnit); }
                set { SetValue(() => AmountUnit, value); }
            }

            public UnderlyingFastEntrustEditor(OTSubjectCode code, int nType)
            {
                // Any order type other than 6, 7 or 8, or a null code, leaves only the placeholder
                // name set. Subject then stays null, so Validate always rejects the dialog.
                if (null == code || (nType != 6 && nType != 7 && nType != 8))
                {
                    SubjectName = "无跟踪合约";
                    return;
                }

                this.Subject = code;
                this.SubjectName = code.SubjectCode;
                this.EntrustAmount = 0;
                // Type 7 starts from BuyPriceDisplay with sell, Cover and Long. Type 6 uses
                // LastPriceDisplay and type 8 SellPriceDisplay, both with buy, Open and None. The
                // amount always starts at 0.
                this.EntrustPrice = (double)(nType == 7 ? code.BuyPriceDisplay : (nType == 6 ? code.LastPriceDisplay : code.SellPriceDisplay));
                this.EntrustBS = nType == 7 ? EntrustBS.卖出 : EntrustBS.买入;
                this.EntrustDirection = nType == 7 ? FuturesDirection.Cover : FuturesDirection.Open;
                this.UnderlyingEntrustDirection = nType == 7 ? FuturesPositionDirection.Long : FuturesPositionDirection.None;

                if (code.MarketType == IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.SZSE) ||
                    code.MarketType == IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.SSE))
                {
                    // Only SZSE and SSE underlyings have ShortPositionAblity set.
                    ShortPositionAblity = true;
                }
                else
                {
                    ShortPositionAblity = false;
                }

                // The code property request for the subject's snapshot codes is made before the
                // units are worked out below.
                IuvContext.QuoteAdapter.GetCodeProperty(new List<QuoteCode>() { new QuoteCode(code.SubjectSnap.ProdCode, code.SubjectSnap.MarketCode) });
                if (code.MarketType == IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.SZSE) ||
                    code.MarketType == IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.SSE))
                {
                    // Stock underlyings use a 0.001 price step and a lot size of SharesPerHand
                    // from the quote snapshot, or 100 when no snapshot is available.
                    PriceUnit = 0.001;
                    var snap = IuvContext.QuoteAdapter.GetSnapshot(code.SubjectCode, code.MarketCode);
                    if (snap != null)
                    {
                        AmountUnit = snap.SharesPerHand;
                    }
                    else
                    {
                        AmountUnit = 100;
                    }
                }
                else
                {
                    // Futures trade in lots of 1, with the price step taken from FutureHelper's
                    // ChangedUnit for the contract.
                    AmountUnit = 1;
                    PriceUnit = FutureHelper.GetMultiplierChangedUnit(this.Subject.SubjectCode, this.Subject.MarketCode).ChangedUnit;
                }
            }

            public ICommand CancelCommand
            {
                get
                {
                    return new RelayCommand(() =>
                    {
                        // Setting DialogResult to false closes the dialog, so
                        // WindowHelper.ShowDialog returns false and no order is placed.
                        this.DialogResult = false;
                    });
                }
            }

            /// <summary>
            /// 验证
            /// </summary>
            public override bool Validate()
            {
                // Requires a positive amount, a positive price and a subject. Because the
                // constructor sets the amount to 0, the user must enter an amount before OK is
                // accepted.
                if (EntrustAmount <= 0 || EntrustPrice <= 0 || Subject == null)
                {
                    ((OptionGroupTrade)Container).MessageBox.Show(String.Format("委托数量、委托价格必需大于0, 且属性面板跟踪合约不为空！"));
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Restores the snapshot stored under the current class name: class, selected months, then
        /// every group's rows. All groups are cleared first, so the restore replaces their contents
        /// instead of merging into them. Any exception ends the restore with no log entry.
        /// </summary>
        public void LoadGroupMonitorInfo()
        {
            try
            {
                // When there is no snapshot for this class, nothing changes. CurOptionClass must
                // be non-null, which both callers check first.
                if (LastMonitorInfos.ContainsKey(CurOptionClass.Name))
                {
                    var monitorInfo = new OTMonitorInfo();
                    monitorInfo = LastMonitorInfos[CurOptionClass.Name];

                    //期权分类
                    if (CurOptionClass.Name != monitorInfo.OptionClass)
                    {
                        // The snapshot's class is looked up in the current list. ModifyOptionClass
                        // runs even when it is not found, rebuilding the months for whatever class
                        // is current.
                        var optionClass = OptionClasss.FirstOrDefault(p => p.Name == monitorInfo.OptionClass);
                        if (optionClass != null)
                        {
                            CurOptionClass = optionClass;
                        }
                        ModifyOptionClass();
                    }

                    //期权系列
                    var bindableCollection = new ObservableCollection<OptionExpiration>();
                    // Only months that still exist in OptionExpirations are reselected. For
                    // example, a snapshot of [M1, M5] against months [M1, M2] selects only M1.
                    foreach (var item in monitorInfo.OptionExpirations)
                    {
                        OptionExpiration selectedExpiration = OptionExpirations.FirstOrDefault(p => p.Month == item);
                        if (selectedExpiration != null)
                        {
                            bindableCollection.Add(selectedExpiration);
                        }
                    }
                    CurOptionExpirations = bindableCollection;

                    // 分组监控项
                    var optionManager = ((OptionGroupTrade)Container).OptionManager;
                    var monitorCodeInfos = ((OptionGroupTrade)Container).OptionTMonitorRegion.OptionTCodeInfos;
                    var tMonitor = ((OptionGroupTrade)Container).GroupMonitorRegion;
                    var groupManager = tMonitor.GroupManager;

                    // If no group is selected yet, the groups are initialised from the container
                    // so that one exists to receive rows.
                    var curGroup = groupManager.SelectedGroupItem;
                    if (null == curGroup)
                    {
                        groupManager.InitGroup(Container);
                        curGroup = groupManager.SelectedGroupItem;
                    }

                    if (curGroup != null)
                    {
                        curGroup.OnClear();
                    }

                    // Clears every group, including the selected one cleared just above, so no
                    // rows from before the restore remain.
                    foreach (var item in groupManager.GroupsList)
                    {
                        if (item != null)
                        {
                            item.OnClear();
                        }
                    }

                    foreach (var item in monitorInfo.GroupCodeInfos)
                    {
                        // Rows carry their own GroupID. curGroup follows each row's group, and it
                        // becomes null if that ID is not in GroupsList, in which case the row is skipped.
                        if (curGroup == null || item.GroupID != (int)curGroup.GroupID)
                        {
                            curGroup = groupManager.GroupsList.FirstOrDefault(p => (int)p.GroupID == item.GroupID);
                        }

                        if (curGroup == null)
                        {
                            continue;
                        }

                        // Option rows are resolved through the class that owns the code, and the
                        // OptionCodes lookup uses the upper-cased code. A missing side defaults to
                        // buy and a missing amount to 0.
                        if (OptionGroupCodeType.Option == item.CodeType)
                        {

                            OTOptionClass optionClass = optionManager.GetOptionClassByOptionCode(item.Option.OptionCode);

                            if (optionClass != null)
                            {
                                var option = optionClass.OptionCodes[item.Option.OptionCode.ToUpper()];
                                curGroup.OnAdd(option, item.BSDirection ?? EntrustBS.买入, item.EntrustAmount ?? 0);
                            }

                        }
                        else if (OptionGroupCodeType.Underlyings == item.CodeType)
                        {

                            // Underlying rows are matched by GroupCode against the current subject
                            // list, so underlyings outside the current expirations are skipped.
                            OTSubjectCode subjectCode = SubjectCodeInfos.FirstOrDefault(p => p.SubjectCode == item.GroupCode);
                            if (subjectCode != null)
                            {
                                curGroup.OnAdd(subjectCode, item.BSDirection ?? EntrustBS.买入, item.EntrustAmount ?? 0);
                            }
                        }
                    }

                    // After all rows are added, each group recomputes its summary amount and
                    // queues a SummaryCodeUpdate event for the monitor.
                    foreach (var item in groupManager.GroupsList)
                    {
                        item.UpdateGroupSummaryAmount();
                        tMonitor.EventQueue.AddEvent((int)OTGroupMonitorEvents.SummaryCodeUpdate, item);
                    }

                    // Setting null first means the fresh list is always assigned as a change from
                    // null, even if the manager returns the same instance.
                    tMonitor.AllGroupCodeInfos = null;
                    tMonitor.AllGroupCodeInfos = groupManager.GetAllGroupCodeInfos();
                    // Selects the first code across all groups, or null if there are none.
                    tMonitor.SelectedGroupCode = tMonitor.AllGroupCodeInfos.FirstOrDefault();

                    // Re-selects the option codes of the selected group and then tells the monitor
                    // that the selected group changed.
                    groupManager.SelectedGroupItem.ReSelectOptionCode(groupManager.SelectedGroupItem.GroupCodeInfos, true);
                    tMonitor.OnSelectedGroupChanged();
                }
            }
            catch (Exception) { }
        }

        public override void SetContainer(IContainer container)
        {
            // The base container is set first, because everything below reads Container.
            base.SetContainer(container);

            var groupTrade = (OptionGroupTrade)Container;
            // Removing the handler before adding it keeps exactly one subscription for this
            // instance when SetContainer is called again.
            groupTrade.GroupMonitorRegion.OnLockTMonitorUpdate -= UpdateMarketMonitorStatus;
            groupTrade.GroupMonitorRegion.OnLockTMonitorUpdate += UpdateMarketMonitorStatus;

            //初始化市场类型
            MarketTypeList = new ObservableCollection<MarketTranslate>();
            // When futures contract codes exist, the market defaults to CFFEX. The flags b1 to b4
            // add each exchange at most once, however many contract codes it has.
            if (groupTrade.ContractCodes != null)
            {
                MarketType = IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.CFFEX);
                lastMarketType = MarketType;
                FutuVis = Visibility.Collapsed;
                bool b1 = false, b2 = false, b3 = false, b4 = false;
                foreach (var contractCodeInfo in groupTrade.ContractCodes)
                {
                    if (contractCodeInfo.ExchangeType == 
                        IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.CFFEX) &&
                        !b1)
                    {
                        MarketTranslate marketTranslate = new MarketTranslate();
                        marketTranslate.Value = IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.CFFEX);
                        marketTranslate.Name = "中金所";
                        b1 = true;
                        // A pool thread installs a dispatcher synchronization context for the
                        // application and posts the Add. The Add therefore runs asynchronously on
                        // the UI thread, possibly after SetContainer and ModifyMarketType have
                        // finished.
                        ThreadPool.QueueUserWorkItem(new WaitCallback((object c) =>
                        {
                            SynchronizationContext.SetSynchronizationContext(new System.Windows.Threading.DispatcherSynchronizationContext(System.Windows.Application.Current.Dispatcher));
                            SynchronizationContext.Current.Post(new SendOrPostCallback((p1) =>
                            {
                                MarketTypeList.Add(marketTranslate);
                            }), null);
                        }));
                    }
                    else if (contractCodeInfo.ExchangeType == 
                             IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.DCE) &&
                             !b2)
                    {
                        MarketTranslate marketTranslate = new MarketTranslate();
                        marketTranslate.Value = IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.DCE);
                        marketTranslate.Name = "大商所";
                        b2 = true;
                        ThreadPool.QueueUserWorkItem(new WaitCallback((object c) =>
                        {
                            SynchronizationContext.SetSynchronizationContext(new System.Windows.Threading.DispatcherSynchronizationContext(System.Windows.Application.Current.Dispatcher));
                            SynchronizationContext.Current.Post(new SendOrPostCallback((p1) =>
                            {
                                MarketTypeList.Add(marketTranslate);
                            }), null);
                        }));
                    }
                    else if (contractCodeInfo.ExchangeType == 
                             IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.CZCE) &&
                             !b3)
                    {
                        MarketTranslate marketTranslate = new MarketTranslate();
                        marketTranslate.Value = IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.CZCE);
                        marketTranslate.Name = "郑州所";
                        b3 = true;
                        ThreadPool.QueueUserWorkItem(new WaitCallback((object c) =>
                        {
                            SynchronizationContext.SetSynchronizationContext(new System.Windows.Threading.DispatcherSynchronizationContext(System.Windows.Application.Current.Dispatcher));
                            SynchronizationContext.Current.Post(new SendOrPostCallback((p1) =>
                            {
                                MarketTypeList.Add(marketTranslate);
                            }), null);
                        }));
                    }
                    else if (contractCodeInfo.ExchangeType == 
                             IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.SHFE) &&
                             !b4)
                    {
                        MarketTranslate marketTranslate = new MarketTranslate();
                        marketTranslate.Value = IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.SHFE);
                        marketTranslate.Name = "上期所";
                        b4 = true;
                        ThreadPool.QueueUserWorkItem(new WaitCallback((object c) =>
                        {
                            SynchronizationContext.SetSynchronizationContext(new System.Windows.Threading.DispatcherSynchronizationContext(System.Windows.Application.Current.Dispatcher));
                            SynchronizationContext.Current.Post(new SendOrPostCallback((p1) =>
                            {
                                MarketTypeList.Add(marketTranslate);
                            }), null);
                        }));
                    }
                }
            }

            bool bStockSse = false, bStockSzse = false;
            // When stock option codes exist, the market switches to SSE. This overrides the CFFEX
            // default, so with both kinds of codes the selector starts on SSE.
            if (groupTrade.StockOptionCodes != null)
            {
                MarketType = IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.SSE);
                lastMarketType = MarketType;
                FutuVis = Visibility.Collapsed;
                foreach (var stockCodeInfo in groupTrade.StockOptionCodes)
                {
                    if (stockCodeInfo.ExchangeType == 
                        IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.SSE) &&
                        !bStockSse)
                    {
                        MarketTranslate marketTranslate = new MarketTranslate();
                        marketTranslate.Value = IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.SSE);
                        marketTranslate.Name = "上证";
                        bStockSse = true;
                        ThreadPool.QueueUserWorkItem(new WaitCallback((object c) =>
                        {
                            SynchronizationContext.SetSynchronizationContext(new System.Windows.Threading.DispatcherSynchronizationContext(System.Windows.Application.Current.Dispatcher));
                            SynchronizationContext.Current.Post(new SendOrPostCallback((p1) =>
                            {
                                MarketTypeList.Add(marketTranslate);
                            }), null);
                        }));
                    }
                    // This is a separate check rather than an else branch, but each code carries a
                    // single exchange type, so at most one of the two blocks adds an entry for
                    // that code.
                    if (stockCodeInfo.ExchangeType == 
                        IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.SZSE) &&
                        !bStockSzse)
                    {
                        MarketTranslate marketTranslate = new MarketTranslate();
                        marketTranslate.Value = IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription(QCExchangeType.SZSE);
                        marketTranslate.Name = "深证";
                        bStockSzse = true;
                        ThreadPool.QueueUserWorkItem(new WaitCallback((object c) =>
                        {
                            SynchronizationContext.SetSynchronizationContext(new System.Windows.Threading.DispatcherSynchronizationContext(System.Windows.Application.Current.Dispatcher));
                            SynchronizationContext.Current.Post(new SendOrPostCallback((p1) =>
                            {
                                MarketTypeList.Add(marketTranslate);
                            }), null);
                        }));
                    }
                }
            }

            // Dispatcher.Invoke runs ModifyMarketType synchronously on the UI thread, so the
            // market setup is finished when SetContainer returns, even though the list entries may
            // still be arriving.
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                ModifyMarketType();
            }));
        }

        /// <summary>
        /// Handles three cases: "--" reverts to the last market; a real market change snapshots the
        /// current state and then loads the new market; choosing the same market again only makes
        /// sure a class is chosen before the restore.
        /// </summary>
        private void MarketTypeSelected()
        {
            if (MarketType == null)
            {
                return;
            }

            // "--" is not a market, so the previous valid market is put back and nothing is
            // reloaded.
            if (MarketType == "--")
            {
                MarketType = lastMarketType;
                return;
            }

            if (lastMarketType != MarketType)
            {
                // With no class selected there is nothing to snapshot, so the new market is loaded
                // directly and restored only if a class was found for it.
                if (CurOptionClass == null)
                {
                    ModifyMarketType();
                    lastMarketType = MarketType;
                    if (CurOptionClass != null)
                    {
                        LoadGroupMonitorInfo();
                    }
                    return;
                }

                // The snapshot records the market being left, the class name and the selected
                // months. For example, leaving DCE with class K and months [M1] stores {DCE, K,
                // [M1]} under "K".
                var monitorInfo = new OTMonitorInfo();
                monitorInfo.MarketType = lastMarketType;
                monitorInfo.OptionClass = CurOptionClass.Name;
                foreach (var expiration in CurOptionExpirations)
                {
                    monitorInfo.OptionExpirations.Add(expiration.Month);
                }

                var groupMonitor = ((OptionGroupTrade)Container).GroupMonitorRegion;
                if (groupMonitor.AllGroupCodeInfos != null)
                {
                    // Only Option and Underlyings rows are kept, since these are the two kinds
                    // LoadGroupMonitorInfo re-adds.
                    monitorInfo.GroupCodeInfos = groupMonitor.AllGroupCodeInfos
                        .Where(p => p.CodeType == OptionGroupCodeType.Option || p.CodeType == OptionGroupCodeType.Underlyings)
                        .ToList();
                }

                if (LastMonitorInfos.ContainsKey(CurOptionClass.Name))
                {
                    LastMonitorInfos[CurOptionClass.Name] = monitorInfo;
                }
                else
                {
                    LastMonitorInfos.Add(CurOptionClass.Name, monitorInfo);
                }

                // lastMarketType is updated only after ModifyMarketType. That method compares
                // against it to decide whether a futures account must be requested.
                ModifyMarketType();
                lastMarketType = MarketType;
                LoadGroupMonitorInfo();
                return;
            }

            if (CurOptionClass == null)
            {
                // The same market was chosen again with no class, so a class is resolved here
                // before the restore: first the saved name, then the first class.
                var groupTrade = (OptionGroupTrade)Container;
                if (groupTrade.OptionManager == null)
                {
                    return;
                }

                OptionClasss = groupTrade.OptionManager.GetOptionClasssByMarket(MarketType);
                if (OptionClasss == null)
                {
                    return;
                }

                OTOptionClass optionClass = null;
                if (!String.IsNullOrEmpty(CurOptionClassName))
                {
                    optionClass = OptionClasss.FirstOrDefault(m => CurOptionClassName == m.Name);
                    // The saved name is consumed here and is not used again on later selections.
                    CurOptionClassName = "";
                }

                if (null == optionClass)
                {
                    optionClass = OptionClasss.FirstOrDefault();
                }

                if (null == optionClass)
                {
                    UcfContext.LogDebug("未找到可用的期权分类", null);
                }

                if (optionClass != null)
                {
                    CurOptionClass = optionClass;
                }

                if (CurOptionClass == null)
                {
                    return;
                }
            }

            // Reached when the market is unchanged and a class is set, so the snapshot for that
            // class is restored.
            LoadGroupMonitorInfo();
        }

        private void OptionClassSelected()
        {
            // Failures while changing the class are logged, and the selector keeps whatever state
            // was reached.
            try
            {
                ModifyOptionClass();
            }
            catch (Exception e)
            {
                UcfContext.LogException(e, null);
            }
        }

        private void OptionExpirationSelected()
        {
            // Failures while applying the selected months are logged, not rethrown to the command.
            try
            {
                ModifyOptionExpiration();
            }
            catch (Exception e)
            {
                UcfContext.LogException(e, null);
            }
        }
    }
}
