/*
 * Builds one option/stock strategy from a client's holdings, or rebuilds a saved one for editing,
 * and writes it back as a strategy row plus one record per leg. LoadedCommand subscribes to quote
 * feeds, fills CurrentOpenInterestModels with holdings whose free amount already excludes
 * quantities committed to saved strategies, and, in edit mode, fills ChosenOpenInterestModels from
 * stored records. AddOneStrategy, DeleteOneStrategy and the spin, focus and theory commands move
 * quantity between a holding row and its chosen leg, rescale the leg's Greeks from per-unit values
 * and refresh the totals in StrategicSummary[0]. Option legs step by 1 and stock legs by 100. The
 * holding-row selection, the chosen-leg selection and several flags that keep spin and focus
 * events from recalculating twice are shared across these commands. Submit validates the header
 * and persists the chosen legs in their displayed order.
 */
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// Two grids share this view model: holding rows on one side and chosen strategy legs on the
    /// other. A holding and its leg are paired by FuturesContractCode plus DirectionType. Quantity
    /// taken into a leg is subtracted from that holding's FreeHoldAmount, and it is given back when
    /// the leg is removed or reduced.
    /// </summary>
    public class AddStrategyViewModel : ViewModelBase
    {
        /// <summary>
        /// Used as the event-aggregator subscription id, as the prefix of the securities quote
        /// filter id, and as the key passed to GetStockTradeHoldList.
        /// </summary>
        public static readonly string currentHandleId = "AddStrategyViewModel";
        /// <summary>
        /// Owner window for the validation and error messages shown through HsMessage.Show. It
        /// starts null and is assigned from outside this class.
        /// </summary>
        public HsWindow currentHsWindow = null;
        /// <summary>
        /// Button text of a holding row that is not yet in the strategy. AddOneStrategy compares
        /// the row's OperatorButtonText with this constant, so the text itself records whether the
        /// row has been taken.
        /// </summary>
        private static readonly string SELECTED_TEXT = "选入";
        /// <summary>
        /// Button text of a holding row that already has a chosen leg. AddOneStrategy treats a
        /// click on such a row as a request to delete that leg.
        /// </summary>
        private static readonly string CANCEL_SELECTED_TEXT = "取消选入";
        /// <summary>
        /// AddOneStrategy clears this flag before it publishes a new selected index. The first
        /// NewStrategyHoldAmountSelectionChanged event that follows is then ignored, and that
        /// handler sets the flag back to true.
        /// </summary>
        private bool triggerNewStrategyHoldAmountSelectionChanged = true;
        /// <summary>
        /// Cleared at the start of each quantity-editing command and set again when its
        /// recalculation finishes, so it brackets the window in which leg values and totals are
        /// being rewritten.
        /// </summary>
        private bool dynamicUpdateData = true;
        /// <summary>
        /// Option type codes fetched once when the object is constructed. DeleteOneStrategy walks
        /// these codes as category keys to decide whether removing an option leg would orphan a
        /// chosen stock leg.
        /// </summary>
        private string[] etfTypes = TradeUtility.getInstance().GetOptionType().ToArray();
        /// <summary>
        /// Maps a leg's UniqueIdentification to its yyyyMMdd expiry string. The smallest value
        /// becomes StrategicExpireDate. It stays null until LoadedCommand creates it, and
        /// Dictionary.Add throws if the same identification is added twice.
        /// </summary>
        private Dictionary<string, string> OptionMonths = null;
        /// <summary>
        /// Option-leg amount captured on focus or on an update notification. -1 means nothing has
        /// been captured yet, and ChooseHoldAmountLostFocus1 returns at once in that case.
        /// </summary>
        private int beforeChangedVal = -1;
        /// <summary>
        /// Stock-leg counterpart of beforeChangedVal, used by the commands whose names end in 2.
        /// </summary>
        private int StockBeforeChangedVal = -1;
        /// <summary>
        /// Set by the option spin commands so that the following focus events neither recapture
        /// beforeChangedVal nor recompute what the spin handler has already recomputed.
        /// </summary>
        private bool IsValueIncremented = false;
        /// <summary>
        /// Read from the dFloatTop configuration key and passed, together with _FloatFloor, to
        /// InverseVolCall and InverseVolPut when edit mode prices stored option legs.
        /// </summary>
        private double _FloatTop = ObvaVelUtils.StringToDouble(CommonFields.ReadConfig("dFloatTop"));
        private double _FloatFloor = ObvaVelUtils.StringToDouble(CommonFields.ReadConfig("dFloatFloor"));
        /// <summary>
        /// Holding row currently selected in CurrentOpenInterestModels. LoadedCommand sets it to an
        /// empty model so that AddOneStrategy has an object to inspect before the user selects
        /// anything.
        /// </summary>
        private OpenInterestModel currentSelectedOpenInterestModels = null;
        /// <summary>
        /// Chosen leg that DeleteStrategy, UpStrategy and DownStrategy act on. The index below is
        /// what gets published to the view so it can highlight that row.
        /// </summary>
        private OpenInterestModel selectedNewOpenInterestModel = null;
        private int selectedNewOpenInterestModelIndex = 0;

        /// <summary>
        /// Holding rows: stock holdings from the securities account first, then option holdings.
        /// Each row's UniqueIdentification is its code plus direction, and its FreeHoldAmount is
        /// the quantity not yet committed to any strategy.
        /// </summary>
        public ObservableCollection<OpenInterestModel> CurrentOpenInterestModels
        {
            get { return GetValue(() => CurrentOpenInterestModels); }
            set { SetValue(() => CurrentOpenInterestModels, value); }
        }

        /// <summary>
        /// Legs of the strategy being built. Their order is saved as each record's sort value,
        /// which is why UpStrategy and DownStrategy reorder this collection.
        /// </summary>
        public ObservableCollection<OpenInterestModel> ChosenOpenInterestModels
        {
            get { return GetValue(() => ChosenOpenInterestModels); }
            set { SetValue(() => ChosenOpenInterestModels, value); }
        }

        /// <summary>
        /// Enabled once a leg has been added or selected. It is disabled only when deleting the
        /// last leg of a new, not yet saved strategy.
        /// </summary>
        public bool OperateButtonIsEnabled
        {
            get { return GetValue(() => OperateButtonIsEnabled); }
            set { SetValue(() => OperateButtonIsEnabled, value); }
        }

        /// <summary>
        /// Header of the strategy: name, number, expiry date, account numbers and time stamp.
        /// Submit reads StrategyName, StrategyNo and StrategicExpireDate from here.
        /// </summary>
        public StrategicSummaryModel StrategicSummaryModel
        {
            get { return GetValue(() => StrategicSummaryModel); }
            set { SetValue(() => StrategicSummaryModel, value); }
        }

        /// <summary>
        /// Plain property with no change notification. In edit mode it must be set before
        /// LoadedCommand runs, because InitNewOpenInterestModels reads StrategicNo and the pricing
        /// parameters d_expirationTime, d_riskFreeRate and d_dividend from it.
        /// </summary>
        public StrategicModel SelectedStrategicModel { get; set; }
        /// <summary>
        /// Holds exactly one element, created in LoadedCommand. Every total (counts, buy and sell
        /// counts, stock amount and the four Greek sums) is read and written through index 0.
        /// </summary>
        public ObservableCollection<StrategicSummaryModel> StrategicSummary
        {
            get { return GetValue(() => StrategicSummary); }
            set { SetValue(() => StrategicSummary, value); }
        }
        /// <summary>
        /// Selects the edit path in InitNewOpenInterestModels and Submit. It also stops
        /// DeleteOneStrategy from clearing the header when the last leg is removed.
        /// </summary>
        public bool IsEditOperate
        {
            get { return GetValue(() => IsEditOperate); }
            set { SetValue(() => IsEditOperate, value); }
        }
        /// <summary>
        /// Set in InitNewOpenInterestModels to the new-strategy title, or replaced by the edit
        /// title in edit mode.
        /// </summary>
        public string WindowTitle
        {
            get { return GetValue(() => WindowTitle); }
            set { SetValue(() => WindowTitle, value); }
        }
        /// <summary>
        /// 1271 for a new strategy and 1391 in edit mode. Both values are assigned in
        /// InitNewOpenInterestModels.
        /// </summary>
        public int NewStrategyWindowWidth
        {
            get { return GetValue(() => NewStrategyWindowWidth); }
            set { SetValue(() => NewStrategyWindowWidth, value); }
        }
        /// <summary>
        /// Label shown beside the strategy name box, switched between the new and the edit wording
        /// in InitNewOpenInterestModels.
        /// </summary>
        public string StrategyNameLabel
        {
            get { return GetValue(() => StrategyNameLabel); }
            set { SetValue(() => StrategyNameLabel, value); }
        }

        /// <summary>
        /// Label shown beside the time stamp, switched between the creation and the modification
        /// wording in InitNewOpenInterestModels.
        /// </summary>
        public string DateLabel
        {
            get { return GetValue(() => DateLabel); }
            set { SetValue(() => DateLabel, value); }
        }        

        /// <summary>
        /// Distinct CategoryCode values of the chosen option legs. A stock holding can be added
        /// only while this collection is non-empty. In edit mode a leg whose code appears here is
        /// displayed as a stock leg.
        /// </summary>
        public ObservableCollection<OptionCategoryModel> OptionCategoryModels
        {
            get { return GetValue(() => OptionCategoryModels); }
            set { SetValue(() => OptionCategoryModels, value); }
        }

        /// <summary>
        /// Every read of this property builds a new RelayCommand. Its body recreates all working
        /// state before loading data. InitCurrentOpenInterestModels must run before
        /// InitNewOpenInterestModels, because edit mode looks up each stored leg's holding row in
        /// CurrentOpenInterestModels and copies its free amount.
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Registers this instance under currentHandleId so that messages published for
                    // that handler reach it.
                    UcfContext.EventAggregator.Subscribe(this, currentHandleId);
                    //添加股票到最新数据推送过滤条件列表中
                    var secFilter = new CommonSecOptionMarketFilter() { Id = currentHandleId + "_Sec" };
                    // Removing the handler before adding it leaves UpdateSecTickData attached at
                    // most once to this event.
                    secFilter.EventName -= UpdateSecTickData;
                    secFilter.EventName += UpdateSecTickData;
                    // Registers the filter with the market source. Later stock ticks reach
                    // UpdateSecTickData through the filter's event.
                    TradeUtility.getInstance().GetAllSecMarket(secFilter);

                    // Reset before the Init methods run, because those methods write into
                    // StrategicSummaryModel, StrategicSummary[0], OptionCategoryModels and
                    // OptionMonths.
                    currentSelectedOpenInterestModels = new OpenInterestModel();
                    StrategicSummaryModel = new StrategicSummaryModel();                    
                    OptionCategoryModels = new ObservableCollection<OptionCategoryModel>();
                    // The single summary element that every total in this class is accumulated
                    // into.
                    StrategicSummary = new ObservableCollection<StrategicSummaryModel>() { new StrategicSummaryModel() };
                    OptionMonths = new Dictionary<string, string>();
                    // Must come first: it fills the holdings and subscribes to option quotes for
                    // their codes.
                    InitCurrentOpenInterestModels();
                    // Reads the holding rows just built to give each stored leg its free amount
                    // and its selection state.
                    InitNewOpenInterestModels();
                });
            }
        }

        /// <summary>
        /// 更新股票ETF的最新成交价格
        /// </summary>
        /// <param name="value"></param>
        private void UpdateSecTickData(CommonSecMarketInfo value)
        {
            // Stock tick handler: it updates NewPrice on matching chosen legs and nothing else. It
            // returns immediately while no legs are chosen.
            if (ChosenOpenInterestModels == null || ChosenOpenInterestModels.Count <= 0) return;
            // Only legs with CollapsedTextBlock set are matched. AddStock and the edit-mode pass
            // set that flag on stock legs, so option legs are priced by UpdateData instead. The
            // first matching code wins.
            OpenInterestModel model = ChosenOpenInterestModels.Where(item => item.CollapsedTextBlock && item.FuturesContractCode.Equals(value.stock_code)).FirstOrDefault();
            if (model != null)
            {
                // The last price string is parsed and then reformatted to four decimal places, for
                // example "3.1" becomes "3.1000".
                model.NewPrice = ObvaVelUtils.StringToDouble(value.last_price).ToString("0.0000");
            }
        }

        /// <summary>
        /// 客户持仓
        /// </summary>
        public ICommand ClientHoldAmountSelectionChanged
        {
            get 
            {
                // The grid reports the selected row index. Any index of zero or more is used
                // directly as a position in CurrentOpenInterestModels, with no upper bound check.
                return new RelayCommand<int>((index) =>
                {
                    // An index of -1 (no selection) falls back to the first row when the list has
                    // one.
                    if(index > -1)
                        this.currentSelectedOpenInterestModels = CurrentOpenInterestModels[index];
                    else if (CurrentOpenInterestModels.Count > 0)
                        this.currentSelectedOpenInterestModels = CurrentOpenInterestModels[0];
                });
            }
        }

        /// <summary>
        /// One button serves both add and remove for the selected holding row. A row showing
        /// SELECTED_TEXT is added as a leg of quantity 1, or handed to AddStock when it is a stock.
        /// A row showing CANCEL_SELECTED_TEXT has its leg deleted.
        /// </summary>
        public ICommand AddOneStrategy
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Makes the view's reaction to the index published at the end of this command
                    // be ignored once by NewStrategyHoldAmountSelectionChanged.
                    triggerNewStrategyHoldAmountSelectionChanged = false;

                    // Add path. The checks below return early without changing any state.
                    if (SELECTED_TEXT.Equals(currentSelectedOpenInterestModels.OperatorButtonText))
                    {
                        // Builds the message prefix from the contract code and a buy or sell word.
                        // DirectionType "1" is buy, and any other value is shown as sell.
                        String directionStr = currentSelectedOpenInterestModels.FuturesContractCode + ("1".Equals(currentSelectedOpenInterestModels.DirectionType) ? "买" : "卖") + "方向合约";
                        // A row with no free quantity cannot be added, including rows whose whole
                        // holding is already committed to saved strategies.
                        if (currentSelectedOpenInterestModels.FreeHoldAmount <= 0)
                        {
                            HsMessage.Show(currentHsWindow, directionStr + "自由量为0，不能选入", MessageTypes.Error);
                            return;
                        }
                        else if (currentSelectedOpenInterestModels.CategoryCode != currentSelectedOpenInterestModels.FuturesContractCode)
                        {
                            // Both values are eight-digit yyyyMMdd numbers, so integer order
                            // matches date order and any option past its exercise date is refused.
                            // int.Parse throws if OptionMonth is not numeric.
                            if (int.Parse(currentSelectedOpenInterestModels.OptionMonth) < int.Parse(DateTime.Now.ToString("yyyyMMdd")))
                            {
                                HsMessage.Show(currentHsWindow, directionStr + "已过到期日，不能选入", MessageTypes.Error);
                                return;
                            }
                        }
                        else
                        {
                            // A stock can be added only after at least one option category has
                            // been chosen.
                            if (OptionCategoryModels.Count <= 0)
                            {
                                HsMessage.Show(currentHsWindow, "请先选入期权！", MessageTypes.Error);
                                return;
                            }
                            // Stock legs start at 100 shares and keep their own totals, so
                            // AddStock does the whole add and the option path below is skipped.
                            AddStock(currentSelectedOpenInterestModels);
                            return;
                        }
                    }
                    else if (
                        CANCEL_SELECTED_TEXT.Equals(currentSelectedOpenInterestModels.OperatorButtonText) && ChosenOpenInterestModels.Count > 0)
                    {
                        OpenInterestModel deletedOpenInterestModel = ChosenOpenInterestModels.Where(item => item.FuturesContractCode == currentSelectedOpenInterestModels.FuturesContractCode && item.DirectionType == currentSelectedOpenInterestModels.DirectionType).FirstOrDefault();
                        if (deletedOpenInterestModel != null)
                        {
                            DeleteOneStrategy(deletedOpenInterestModel);
                            return;
                        }
                    }

                    // Sign applied to market Greeks: +1 for buy, -1 for sell, 0 for any other
                    // code. For example, a sell leg with Delta "0.5230" is stored as "-0.5230".
                    int directionFlag = 0;
                    switch (currentSelectedOpenInterestModels.DirectionType)
                    {
                        case "1":
                            directionFlag = 1;
                            break;
                        case "2":
                            directionFlag = -1;
                            break;
                    }

                    // The new leg starts at quantity 1, so Delta, PrevDelta and SingleDelta all
                    // hold the same signed per-unit value. MaxChooseHoldAmount is the holding's
                    // free amount before the add and FreeHoldAmount is one less; for example, free
                    // 5 gives max 5 and free 4.
                    OpenInterestModel realOpenInterestModel = new OpenInterestModel()
                    {
                        RecordId = currentSelectedOpenInterestModels.RecordId,
                        UniqueIdentification = currentSelectedOpenInterestModels.UniqueIdentification,
                        CategoryCode = currentSelectedOpenInterestModels.CategoryCode,
                        FuturesContractCode = currentSelectedOpenInterestModels.FuturesContractCode,
                        OptionMonth = currentSelectedOpenInterestModels.OptionMonth,
                        DirectionType = currentSelectedOpenInterestModels.DirectionType,
                        IsTotalRow = currentSelectedOpenInterestModels.IsTotalRow,
                        NotTotalRow = currentSelectedOpenInterestModels.NotTotalRow,
                        TheoryHoldAmount = 1,
                        ChooseHoldAmount = 1,
                        IsPriority = false,
                        PrevChooseHoldAmount = 1,
                        AvailableAmount = currentSelectedOpenInterestModels.AvailableAmount,
                        TotalHoldAmount = currentSelectedOpenInterestModels.TotalHoldAmount,
                        MinChooseHoldAmount = 0,
                        MaxChooseHoldAmount = currentSelectedOpenInterestModels.FreeHoldAmount,
                        FreeHoldAmount = currentSelectedOpenInterestModels.FreeHoldAmount - 1,
                        StrategyName = currentSelectedOpenInterestModels.StrategyName,
                        CollapsedTextBlock = currentSelectedOpenInterestModels.CollapsedTextBlock,
                        CollapsedComboBox = currentSelectedOpenInterestModels.CollapsedComboBox,
                        OptPriceStep = currentSelectedOpenInterestModels.OptPriceStep,
                        FuturesContractName = currentSelectedOpenInterestModels.FuturesContractName,
                        FloatingProfitAndLoss = currentSelectedOpenInterestModels.FloatingProfitAndLoss,
                        Delta = (ObvaVelUtils.StringToDouble(currentSelectedOpenInterestModels.Delta) * directionFlag).ToString("0.0000"),
                        Gamma = (ObvaVelUtils.StringToDouble(currentSelectedOpenInterestModels.Gamma) * directionFlag).ToString("0.0000"),
                        Theta = (ObvaVelUtils.StringToDouble(currentSelectedOpenInterestModels.Theta) * directionFlag).ToString("0.0000"),
                        Vega = (ObvaVelUtils.StringToDouble(currentSelectedOpenInterestModels.Vega) * directionFlag).ToString("0.0000"),
                        PrevDelta = (ObvaVelUtils.StringToDouble(currentSelectedOpenInterestModels.Delta) * directionFlag).ToString("0.0000"),
                        PrevGamma = (ObvaVelUtils.StringToDouble(currentSelectedOpenInterestModels.Gamma) * directionFlag).ToString("0.0000"),
                        PrevTheta = (ObvaVelUtils.StringToDouble(currentSelectedOpenInterestModels.Theta) * directionFlag).ToString("0.0000"),
                        PrevVega = (ObvaVelUtils.StringToDouble(currentSelectedOpenInterestModels.Vega) * directionFlag).ToString("0.0000"),
                        SingleDelta = (ObvaVelUtils.StringToDouble(currentSelectedOpenInterestModels.Delta) * directionFlag).ToString("0.0000"),
                        SingleGamma = (ObvaVelUtils.StringToDouble(currentSelectedOpenInterestModels.Gamma) * directionFlag).ToString("0.0000"),
                        SingleVega = (ObvaVelUtils.StringToDouble(currentSelectedOpenInterestModels.Vega) * directionFlag).ToString("0.0000"),
                        SingleTheta = (ObvaVelUtils.StringToDouble(currentSelectedOpenInterestModels.Theta) * directionFlag).ToString("0.0000"),
                        NewPrice = currentSelectedOpenInterestModels.NewPrice,
                        Volatility = currentSelectedOpenInterestModels.Volatility,
                        SelectedOptionCategoryModel = currentSelectedOpenInterestModels.SelectedOptionCategoryModel,
                        OpenPositionAveragePrice = currentSelectedOpenInterestModels.OpenPositionAveragePrice
                    };
                    // The leg is appended, and the holding row switches to the cancel text and
                    // loses one free unit, which keeps the two free amounts equal.
                    ChosenOpenInterestModels.Add(realOpenInterestModel);
                    currentSelectedOpenInterestModels.OperatorButtonText = CANCEL_SELECTED_TEXT;
                    currentSelectedOpenInterestModels.FreeHoldAmount -= 1;
                    // TotalCash counts option units across all legs. Stock shares are counted
                    // separately in StockTotalCash.
                    StrategicSummary[0].TotalCash += 1;
                    // Adds the leg's signed Greeks to the running totals. Each value is parsed
                    // from and written back as a four-decimal string.
                    StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, realOpenInterestModel.Delta);
                    StrategicSummary[0].GammaTotal = CalculateTotalVal(StrategicSummary[0].GammaTotal, realOpenInterestModel.Gamma);
                    StrategicSummary[0].VegaTotal = CalculateTotalVal(StrategicSummary[0].VegaTotal, realOpenInterestModel.Vega);
                    StrategicSummary[0].ThetaTotal = CalculateTotalVal(StrategicSummary[0].ThetaTotal, realOpenInterestModel.Theta);
                    // Buy and sell unit counts are kept per direction. A direction code other than
                    // "1" or "2" adds to neither.
                    switch (realOpenInterestModel.DirectionType)
                    {
                        case "1":
                            StrategicSummary[0].BuyTotalCash += 1;
                            break;
                        case "2":
                            StrategicSummary[0].SaleTotalCash += 1;
                            break;
                    }
                    OperateButtonIsEnabled = true;

                    // Records the leg's category once. Both branches add only a code that is not
                    // yet present, which keeps OptionCategoryModels distinct.
                    if (OptionCategoryModels != null)
                    {
                        if (OptionCategoryModels.Count == 0)
                        {
                            OptionCategoryModels.Add(new OptionCategoryModel()
                            {
                                CategoryCode = realOpenInterestModel.CategoryCode
                            });
                        }
                        else if (!OptionCategoryModels.Select(item => item.CategoryCode).ToList().Contains(realOpenInterestModel.CategoryCode))
                        {
                            OptionCategoryModels.Add(new OptionCategoryModel()
                            {
                                CategoryCode = realOpenInterestModel.CategoryCode
                            });
                        }
                    }

                    // Only months that parse to a positive number take part in the expiry. Add
                    // throws if this UniqueIdentification is already a key.
                    if (OptionMonths != null && ObvaVelUtils.StringToDouble(realOpenInterestModel.OptionMonth) > 0)
                    {
                        OptionMonths.Add(realOpenInterestModel.UniqueIdentification, realOpenInterestModel.OptionMonth);
                        // yyyyMMdd strings sort in date order, so the first element after Sort is
                        // the earliest expiry. It is reformatted as yyyy-MM-dd and requires at
                        // least eight characters.
                        List<string> endDateList = OptionMonths.Values.ToList<string>();
                        endDateList.Sort();
                        this.StrategicSummaryModel.StrategicExpireDate = endDateList[0].Substring(0, 4) + "-" + endDateList[0].Substring(4, 2) + "-" + endDateList[0].Substring(6, 2);
                    }
                    // Selects the new last leg and publishes its index to the view, which then
                    // raises the selection event that is ignored because of the flag cleared
                    // above.
                    selectedNewOpenInterestModelIndex = ChosenOpenInterestModels.Count - 1;
                    selectedNewOpenInterestModel = ChosenOpenInterestModels[selectedNewOpenInterestModelIndex];
                    UcfContext.EventAggregator.Publish<int>(selectedNewOpenInterestModelIndex, handlerId: AddStrategyView.currentHandleId);
                });
            }
        }
        /// <summary>
        /// 买卖方向下拉框手动
        /// </summary>
        public ICommand NewStrategyHoldAmountSelectionChanged
        {
            get
            {
                // Index -1 (no selection) is ignored. A real index selects that chosen leg unless
                // the flag is cleared, and the flag is set again in every case.
                return new RelayCommand<int>((index) =>
                {
                    if (index > -1 && triggerNewStrategyHoldAmountSelectionChanged)
                    {
                        selectedNewOpenInterestModel = ChosenOpenInterestModels[index];
                        OperateButtonIsEnabled = true;
                    }
                    triggerNewStrategyHoldAmountSelectionChanged = true;
                });
            }
        }

        /// <summary>
        /// Deletes the currently selected chosen leg. It does nothing when that object is no longer
        /// in the list, for example after the list has been rebuilt.
        /// </summary>
        public ICommand DeleteStrategy
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if (!ChosenOpenInterestModels.Contains(selectedNewOpenInterestModel)) return;
                    DeleteOneStrategy(selectedNewOpenInterestModel);
                });
            }
        }

        /// <summary>
        /// Order of steps: refuse or prune the category, subtract the leg from the totals, return
        /// its quantity to the holding row, recompute the expiry, then remove the row and pick a
        /// neighbouring selection.
        /// </summary>
        private void DeleteOneStrategy(OpenInterestModel deletedOpenInterestModel)
        {
            // Codes of every chosen leg. A category code appearing here means the underlying stock
            // itself is a chosen leg.
            List<string> OptionCodeList = ChosenOpenInterestModels.Select(item => item.FuturesContractCode).ToList();
            foreach (string etfType in etfTypes)
            {
                // An option leg cannot be removed while its underlying stock is chosen if it is
                // the last option of that category. For example, with one option on X and the
                // stock X both chosen, deleting the option shows an error.
                if (OptionCodeList.Contains(etfType) && deletedOpenInterestModel.CategoryCode != deletedOpenInterestModel.FuturesContractCode)
                {
                    List<OpenInterestModel> tempOpenInterestModels = ChosenOpenInterestModels.Where(item => item.CategoryCode == etfType && !item.FuturesContractCode.Equals(etfType)).ToList();
                    if (tempOpenInterestModels.Count == 1 && tempOpenInterestModels[0].FuturesContractCode.Equals(deletedOpenInterestModel.FuturesContractCode))
                    {
                        HsMessage.Show(currentHsWindow, "请先删除所属品种合约！", MessageTypes.Error);
                        // Returning here happens before any total, row or expiry is changed, so a
                        // refused delete leaves everything as it was.
                        return;
                    }
                }
                else
                {
                    // Otherwise, removing the last option of a category also removes that category
                    // from OptionCategoryModels.
                    List<OpenInterestModel> tempOpenInterestModels = ChosenOpenInterestModels.Where(item => item.CategoryCode == etfType && !item.FuturesContractCode.Equals(etfType)).ToList();
                    if (tempOpenInterestModels.Count == 1 && tempOpenInterestModels[0].FuturesContractCode.Equals(deletedOpenInterestModel.FuturesContractCode))
                    {
                        OptionCategoryModel tempOptionCategoryModel = OptionCategoryModels.Where(item => etfType.Equals(item.CategoryCode)).FirstOrDefault();
                        OptionCategoryModels.Remove(tempOptionCategoryModel);
                    }
                }
            }
            // CollapsedComboBox false marks stock legs. Their removal changes StockTotalCash and
            // DeltaTotal, while option legs also change the count, direction and other Greek
            // totals.
            if (!deletedOpenInterestModel.CollapsedComboBox)
            {
                StrategicSummary[0].StockTotalCash -= deletedOpenInterestModel.ChooseHoldAmount;
                // Type -1 makes CalculateTotalVal subtract the leg's current Greek value rather
                // than add it.
                StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, deletedOpenInterestModel.Delta, -1);
            }
            else
            {
                StrategicSummary[0].TotalCash -= deletedOpenInterestModel.ChooseHoldAmount;
                StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, deletedOpenInterestModel.Delta, -1);
                StrategicSummary[0].GammaTotal = CalculateTotalVal(StrategicSummary[0].GammaTotal, deletedOpenInterestModel.Gamma, -1);
                StrategicSummary[0].VegaTotal = CalculateTotalVal(StrategicSummary[0].VegaTotal, deletedOpenInterestModel.Vega, -1);
                StrategicSummary[0].ThetaTotal = CalculateTotalVal(StrategicSummary[0].ThetaTotal, deletedOpenInterestModel.Theta, -1);
                switch (deletedOpenInterestModel.DirectionType)
                {
                    case "1":
                        StrategicSummary[0].BuyTotalCash -= deletedOpenInterestModel.ChooseHoldAmount;
                        break;
                    case "2":
                        StrategicSummary[0].SaleTotalCash -= deletedOpenInterestModel.ChooseHoldAmount;
                        break;
                }
            }
            // Gives the leg's quantity back to its holding row and re-enables adding it. For
            // example, free 3 plus chosen 2 becomes free 5. A leg with no holding row skips this
            // step.
            OpenInterestModel realOpenInterestModel = CurrentOpenInterestModels.Where(item => item.FuturesContractCode == deletedOpenInterestModel.FuturesContractCode && item.DirectionType == deletedOpenInterestModel.DirectionType).FirstOrDefault();
            if (realOpenInterestModel != null)
            {
                realOpenInterestModel.OperatorButtonText = SELECTED_TEXT;
                realOpenInterestModel.FreeHoldAmount += deletedOpenInterestModel.ChooseHoldAmount;
            }

            // Recomputes the earliest expiry without this leg. Removing a key that is absent has
            // no effect.
            if (OptionMonths != null && OptionMonths.Count > 0)
            {
                OptionMonths.Remove(deletedOpenInterestModel.UniqueIdentification);
                if (OptionMonths.Count > 0)
                {
                    List<string> endDateList = OptionMonths.Values.ToList<string>();
                    endDateList.Sort();
                    String tempExpireDate = endDateList[0];
                    if (!String.IsNullOrEmpty(tempExpireDate))
                    {
                        this.StrategicSummaryModel.StrategicExpireDate = tempExpireDate.Substring(0, 4) + "-" + tempExpireDate.Substring(4, 2) + "-" + tempExpireDate.Substring(6, 2);
                    }
                }
                else
                {
                    // With no expiring legs left, the expiry falls back to today's date.
                    this.StrategicSummaryModel.StrategicExpireDate = DateTime.Now.ToString("yyyy-MM-dd");
                }
            }

            // The row is located by UniqueIdentification rather than by reference, because callers
            // may pass a different object with the same identity.
            OpenInterestModel modelItem = ChosenOpenInterestModels.Where(item => item.UniqueIdentification.Equals(deletedOpenInterestModel.UniqueIdentification)).FirstOrDefault();
            int index = ChosenOpenInterestModels.IndexOf(modelItem);
            ChosenOpenInterestModels.RemoveAt(index);
            // Selects the row above the removed one, or the new first row. For example, removing
            // index 3 selects 2, and removing index 0 selects the row that moved up to 0.
            selectedNewOpenInterestModelIndex = (index == 0 ? 0 : index - 1);
            if (ChosenOpenInterestModels.Count > 0)
            {
                selectedNewOpenInterestModel = ChosenOpenInterestModels[selectedNewOpenInterestModelIndex];
                UcfContext.EventAggregator.Publish<int>(selectedNewOpenInterestModelIndex, handlerId: AddStrategyView.currentHandleId);
            }
            else
            {
                // A new strategy with no legs gets a fresh header and summary and its buttons
                // disabled. In edit mode the loaded header is kept.
                if (IsEditOperate == false)
                {
                    this.StrategicSummaryModel = new StrategicSummaryModel();
                    this.StrategicSummary[0] = new StrategicSummaryModel();
                    OperateButtonIsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Swaps the selected leg with the one above it, since list order becomes each record's
        /// sort value. At index 0 it does nothing.
        /// </summary>
        public ICommand UpStrategy
        {
            get
            {
                return new RelayCommand(() =>
                {
                    int currentIndex = ChosenOpenInterestModels.IndexOf(selectedNewOpenInterestModel);
                    if (currentIndex == 0) return;
                    ChosenOpenInterestModels.RemoveAt(currentIndex);
                    currentIndex -= 1;
                    ChosenOpenInterestModels.Insert(currentIndex, selectedNewOpenInterestModel);
                    selectedNewOpenInterestModelIndex = currentIndex;
                    UcfContext.EventAggregator.Publish<int>(selectedNewOpenInterestModelIndex, handlerId: AddStrategyView.currentHandleId);
                });
            }
        }

        /// <summary>
        /// Swaps the selected leg with the one below it. On the last row it does nothing.
        /// </summary>
        public ICommand DownStrategy
        {
            get
            {
                return new RelayCommand(() =>
                {
                    int currentIndex = ChosenOpenInterestModels.IndexOf(selectedNewOpenInterestModel);
                    if (currentIndex == ChosenOpenInterestModels.Count - 1) return;
                    ChosenOpenInterestModels.RemoveAt(currentIndex);
                    currentIndex += 1;
                    ChosenOpenInterestModels.Insert(currentIndex, selectedNewOpenInterestModel);
                    selectedNewOpenInterestModelIndex = currentIndex;
                    UcfContext.EventAggregator.Publish<int>(selectedNewOpenInterestModelIndex, handlerId: AddStrategyView.currentHandleId);
                });
            }
        }

        /// <summary>
        /// Adds a stock leg of 100 shares. Delta per share is 0.0001, so 100 shares give 0.0100,
        /// and the other Greeks are zero. MaxChooseHoldAmount is the free amount before the add;
        /// for example, free 1000 gives max 1000 and leg free 900.
        /// </summary>
        private void AddStock(OpenInterestModel currentSelectedOpenInterestModel)
        {
            int strategicAmount = currentSelectedOpenInterestModel.FreeHoldAmount;
            OpenInterestModel strategyModel = new OpenInterestModel()
            {
                FuturesContractCode = currentSelectedOpenInterestModel.FuturesContractCode,
                FuturesContractName = currentSelectedOpenInterestModel.FuturesContractName,
                CategoryCode = currentSelectedOpenInterestModel.CategoryCode,
                AvailableAmount = currentSelectedOpenInterestModel.AvailableAmount,
                TotalHoldAmount = currentSelectedOpenInterestModel.TotalHoldAmount,
                FreeHoldAmount = currentSelectedOpenInterestModel.FreeHoldAmount - 100,
                SelectedOptionCategoryModel = currentSelectedOpenInterestModel.SelectedOptionCategoryModel,
                DirectionType = "1",
                Delta = "0.0100",
                Volatility = "0.0000",
                Gamma = "0.0000",
                Vega = "0.0000",
                Theta = "0.0000",
                OptPriceStep = 0.0001,
                CollapsedTextBlock = true,
                CollapsedComboBox = false,
                OpenPositionAveragePrice = currentSelectedOpenInterestModel.OpenPositionAveragePrice,
                MinChooseHoldAmount = 0,
                MaxChooseHoldAmount = strategicAmount,
                ChooseHoldAmount = 100,
                TheoryHoldAmount = 100,
                PrevChooseHoldAmount = 100,
                PrevDelta = "0.0100",
                SingleDelta = "0.0001"
            };
            // Takes the latest price from the securities quote snapshot when the code is present
            // in it. Otherwise NewPrice stays unset until the first tick arrives.
            Dictionary<string, CommonSecMarketInfo> stockDics = TradeUtility.getInstance().GetMarketSecData();
            if (stockDics.Count > 0 && stockDics.ContainsKey(strategyModel.FuturesContractCode))
            {
                CommonSecMarketInfo cmi = stockDics[strategyModel.FuturesContractCode];
                strategyModel.NewPrice = ObvaVelUtils.StringToDouble(cmi.last_price).ToString("0.0000");
            }

            // Same identity scheme as holding rows: the code followed by "1", because stock legs
            // are always buy.
            strategyModel.UniqueIdentification = strategyModel.FuturesContractCode + strategyModel.DirectionType;
            ChosenOpenInterestModels.Add(strategyModel);

            // Only DeltaTotal and StockTotalCash change. Option counts and the other Greek totals
            // are untouched.
            StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, strategyModel.Delta);
            StrategicSummary[0].StockTotalCash += 100;
            selectedNewOpenInterestModel = strategyModel;

            // Marks the holding row as taken and lowers its free amount by the 100 shares just
            // committed.
            currentSelectedOpenInterestModels.OperatorButtonText = CANCEL_SELECTED_TEXT;
            currentSelectedOpenInterestModels.FreeHoldAmount -= 100;
            UcfContext.EventAggregator.Publish<int>(ChosenOpenInterestModels.Count - 1, handlerId: AddStrategyView.currentHandleId);
        }

        /// <summary>
        /// Option spin-up: the new amount is the stored amount plus 1. FreeHoldAmount becomes Max
        /// minus the new amount on both the leg and its holding row, and the leg's Greeks become
        /// per-unit value times the new amount.
        /// </summary>
        public ICommand ChooseHoldAmountValueIncremented1
        {
            get
            {
                return new RelayCommand<string>((UniqueIdentification) =>
                {
                    // Tells the focus handlers that this change has already been handled.
                    IsValueIncremented = true;
                    dynamicUpdateData = false;

                    selectedNewOpenInterestModel = ChosenOpenInterestModels.Where(item => item.UniqueIdentification == UniqueIdentification).FirstOrDefault();

                    int newChooseHoldAmount = selectedNewOpenInterestModel.ChooseHoldAmount + 1;
                    selectedNewOpenInterestModel.FreeHoldAmount = (int)selectedNewOpenInterestModel.MaxChooseHoldAmount - newChooseHoldAmount;

                    OpenInterestModel realOpenInterestModel = CurrentOpenInterestModels.Where(item_ => item_.FuturesContractCode == selectedNewOpenInterestModel.FuturesContractCode && item_.DirectionType == selectedNewOpenInterestModel.DirectionType).FirstOrDefault();
                    if (realOpenInterestModel != null)
                        realOpenInterestModel.FreeHoldAmount = selectedNewOpenInterestModel.FreeHoldAmount;

                    int multiple = newChooseHoldAmount;
                    // For example, SingleDelta -0.5230 at a new amount of 3 gives Delta -1.5690.
                    selectedNewOpenInterestModel.Delta = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleDelta) * multiple).ToString("0.0000");
                    selectedNewOpenInterestModel.Gamma = (multiple * ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleGamma)).ToString("0.0000");
                    selectedNewOpenInterestModel.Vega = (multiple * ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleVega)).ToString("0.0000");
                    selectedNewOpenInterestModel.Theta = (multiple * ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleTheta)).ToString("0.0000");

                    // Counts and Greek totals are rebuilt from scratch over every chosen leg
                    // instead of being adjusted, so earlier drift cannot accumulate.
                    // StockTotalCash is left as it is.
                    StrategicSummary[0].BuyTotalCash = StrategicSummary[0].SaleTotalCash = StrategicSummary[0].TotalCash = 0;
                    StrategicSummary[0].DeltaTotal = StrategicSummary[0].GammaTotal = StrategicSummary[0].VegaTotal = StrategicSummary[0].ThetaTotal = "0";
                    foreach (OpenInterestModel model in ChosenOpenInterestModels)
                    {
                        // The edited leg contributes the new amount, and every other leg
                        // contributes its stored ChooseHoldAmount.
                        int multiple_ = selectedNewOpenInterestModel.UniqueIdentification.Equals(model.UniqueIdentification) ? newChooseHoldAmount : model.ChooseHoldAmount;

                        StrategicSummary[0].TotalCash = StrategicSummary[0].TotalCash + multiple_;
                        switch (model.DirectionType)
                        {
                            case "1":
                                StrategicSummary[0].BuyTotalCash = StrategicSummary[0].BuyTotalCash + multiple_;
                                break;
                            case "2":
                                StrategicSummary[0].SaleTotalCash = StrategicSummary[0].SaleTotalCash + multiple_;
                                break;
                        }

                        StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, model.Delta);
                        StrategicSummary[0].GammaTotal = CalculateTotalVal(StrategicSummary[0].GammaTotal, model.Gamma);
                        StrategicSummary[0].VegaTotal = CalculateTotalVal(StrategicSummary[0].VegaTotal, model.Vega);
                        StrategicSummary[0].ThetaTotal = CalculateTotalVal(StrategicSummary[0].ThetaTotal, model.Theta);
                    }
                    // The theory amount never stays below the chosen amount. For example, theory 2
                    // with new amount 3 becomes 3.
                    if (selectedNewOpenInterestModel.TheoryHoldAmount < newChooseHoldAmount) selectedNewOpenInterestModel.TheoryHoldAmount = newChooseHoldAmount;
                    dynamicUpdateData = true;
                });
            }
        }

        /// <summary>
        /// Option spin-down: the mirror of ChooseHoldAmountValueIncremented1 with a step of -1.
        /// Free amounts grow by one, Greeks are rescaled and totals rebuilt, and the theory amount
        /// is not touched.
        /// </summary>
        public ICommand ChooseHoldAmountValueDecremented1
        {
            get
            {
                return new RelayCommand<string>((UniqueIdentification) =>
                {
                    // Set here too, so that the next focus event neither recaptures the starting
                    // value nor recalculates.
                    IsValueIncremented = true;
                    dynamicUpdateData = false;

                    selectedNewOpenInterestModel = ChosenOpenInterestModels.Where(item => item.UniqueIdentification == UniqueIdentification).FirstOrDefault();

                    // For example, stored 3 with max 5 gives a new amount of 2 and a free amount
                    // of 3.
                    int newChooseHoldAmount = selectedNewOpenInterestModel.ChooseHoldAmount - 1;
                    selectedNewOpenInterestModel.FreeHoldAmount = (int)selectedNewOpenInterestModel.MaxChooseHoldAmount - newChooseHoldAmount;

                    OpenInterestModel realOpenInterestModel = CurrentOpenInterestModels.Where(item_ => item_.FuturesContractCode == selectedNewOpenInterestModel.FuturesContractCode && item_.DirectionType == selectedNewOpenInterestModel.DirectionType).FirstOrDefault();
                    if (realOpenInterestModel != null)
                        realOpenInterestModel.FreeHoldAmount = selectedNewOpenInterestModel.FreeHoldAmount;

                    int multiple = newChooseHoldAmount;
                    selectedNewOpenInterestModel.Delta = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleDelta) * multiple).ToString("0.0000");
                    selectedNewOpenInterestModel.Gamma = (multiple * ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleGamma)).ToString("0.0000");
                    selectedNewOpenInterestModel.Vega = (multiple * ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleVega)).ToString("0.0000");
                    selectedNewOpenInterestModel.Theta = (multiple * ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleTheta)).ToString("0.0000");

                    StrategicSummary[0].BuyTotalCash = StrategicSummary[0].SaleTotalCash = StrategicSummary[0].TotalCash = 0;
                    StrategicSummary[0].DeltaTotal = StrategicSummary[0].GammaTotal = StrategicSummary[0].VegaTotal = StrategicSummary[0].ThetaTotal = "0";
                    foreach (OpenInterestModel model in ChosenOpenInterestModels)
                    {
                        int multiple_ = selectedNewOpenInterestModel.UniqueIdentification.Equals(model.UniqueIdentification) ? newChooseHoldAmount : model.ChooseHoldAmount;

                        StrategicSummary[0].TotalCash = StrategicSummary[0].TotalCash + multiple_;
                        switch (model.DirectionType)
                        {
                            case "1":
                                StrategicSummary[0].BuyTotalCash = StrategicSummary[0].BuyTotalCash + multiple_;
                                break;
                            case "2":
                                StrategicSummary[0].SaleTotalCash = StrategicSummary[0].SaleTotalCash + multiple_;
                                break;
                        }

                        StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, model.Delta);
                        StrategicSummary[0].GammaTotal = CalculateTotalVal(StrategicSummary[0].GammaTotal, model.Gamma);
                        StrategicSummary[0].VegaTotal = CalculateTotalVal(StrategicSummary[0].VegaTotal, model.Vega);
                        StrategicSummary[0].ThetaTotal = CalculateTotalVal(StrategicSummary[0].ThetaTotal, model.Theta);
                    }                    
                    dynamicUpdateData = true;
                });
            }
        }

        /// <summary>
        /// Captures the amount before the user types, unless a spin has just run, and then clears
        /// the spin flag.
        /// </summary>
        public ICommand ChooseHoldAmountGotFocus1
        {
            get
            {
                return new RelayCommand<string>((UniqueIdentification) =>
                {
                    selectedNewOpenInterestModel = ChosenOpenInterestModels.Where(item => item.UniqueIdentification == UniqueIdentification).FirstOrDefault();
                    if (!IsValueIncremented) beforeChangedVal = selectedNewOpenInterestModel.ChooseHoldAmount;
                    IsValueIncremented = false;
                });
            }
        }
        /// <summary>
        /// Commits a typed option amount when the box loses focus. It returns early when no
        /// starting value was captured, when the value is unchanged, or when a spin already
        /// recalculated. Otherwise it rescales the Greeks, rebuilds the totals and syncs the free
        /// amounts.
        /// </summary>
        public ICommand ChooseHoldAmountLostFocus1
        {
            get
            {
                return new RelayCommand<string>((UniqueIdentification) =>
                {
                    dynamicUpdateData = false;
                    if (beforeChangedVal == -1) return;
                    selectedNewOpenInterestModel = ChosenOpenInterestModels.Where(item => item.UniqueIdentification == UniqueIdentification).FirstOrDefault();
                    int currentChooseHoldAmount = selectedNewOpenInterestModel.ChooseHoldAmount;
                    // PrevChooseHoldAmount is refreshed before the early returns, so
                    // ChooseHoldAmountUpdated1 later starts from the latest value.
                    selectedNewOpenInterestModel.PrevChooseHoldAmount = selectedNewOpenInterestModel.ChooseHoldAmount;
                    if (beforeChangedVal == currentChooseHoldAmount) return;
                    if (IsValueIncremented)
                    {
                        IsValueIncremented = false;
                        return;
                    }

                    selectedNewOpenInterestModel.Delta = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleDelta) * currentChooseHoldAmount).ToString("0.0000");
                    selectedNewOpenInterestModel.Gamma = (currentChooseHoldAmount * ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleGamma)).ToString("0.0000");
                    selectedNewOpenInterestModel.Vega = (currentChooseHoldAmount * ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleVega)).ToString("0.0000");
                    selectedNewOpenInterestModel.Theta = (currentChooseHoldAmount * ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleTheta)).ToString("0.0000");

                    StrategicSummary[0].BuyTotalCash = StrategicSummary[0].SaleTotalCash = StrategicSummary[0].TotalCash = 0;
                    StrategicSummary[0].DeltaTotal = StrategicSummary[0].GammaTotal = StrategicSummary[0].VegaTotal = StrategicSummary[0].ThetaTotal = "0";
                    foreach (OpenInterestModel model in ChosenOpenInterestModels)
                    {
                        // Both branches read model.ChooseHoldAmount, so every leg, the edited one
                        // included, contributes its stored amount.
                        int multiple_ =
                            selectedNewOpenInterestModel.UniqueIdentification.Equals(model.UniqueIdentification) ? model.ChooseHoldAmount : model.ChooseHoldAmount;

                        StrategicSummary[0].TotalCash = StrategicSummary[0].TotalCash + multiple_;
                        switch (model.DirectionType)
                        {
                            case "1":
                                StrategicSummary[0].BuyTotalCash = StrategicSummary[0].BuyTotalCash + multiple_;
                                break;
                            case "2":
                                StrategicSummary[0].SaleTotalCash = StrategicSummary[0].SaleTotalCash + multiple_;
                                break;
                        }

                        StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, model.Delta);
                        StrategicSummary[0].GammaTotal = CalculateTotalVal(StrategicSummary[0].GammaTotal, model.Gamma);
                        StrategicSummary[0].VegaTotal = CalculateTotalVal(StrategicSummary[0].VegaTotal, model.Vega);
                        StrategicSummary[0].ThetaTotal = CalculateTotalVal(StrategicSummary[0].ThetaTotal, model.Theta);
                    }

                    // For example, max 5 and a typed 3 give free 2, which is copied to the holding
                    // row so both sides agree.
                    selectedNewOpenInterestModel.FreeHoldAmount = (int)selectedNewOpenInterestModel.MaxChooseHoldAmount - currentChooseHoldAmount;
                    OpenInterestModel realOpenInterestModel = CurrentOpenInterestModels.Where(item_ => item_.FuturesContractCode == selectedNewOpenInterestModel.FuturesContractCode && item_.DirectionType == selectedNewOpenInterestModel.DirectionType).FirstOrDefault();
                    if (realOpenInterestModel != null)
                        realOpenInterestModel.FreeHoldAmount = selectedNewOpenInterestModel.FreeHoldAmount;
                    // Raises the theory amount to the typed amount when the typed amount is
                    // higher.
                    if (selectedNewOpenInterestModel.TheoryHoldAmount < selectedNewOpenInterestModel.ChooseHoldAmount)
                        selectedNewOpenInterestModel.TheoryHoldAmount = selectedNewOpenInterestModel.ChooseHoldAmount;

                    dynamicUpdateData = true;
                });
            }
        }

        /// <summary>
        /// Stores the leg's previous amount as the starting value, so the next lost-focus compares
        /// against it.
        /// </summary>
        public ICommand ChooseHoldAmountUpdated1
        {
            get
            {
                return new RelayCommand<string>((UniqueIdentification) =>
                {
                    selectedNewOpenInterestModel = ChosenOpenInterestModels.Where(item => item.UniqueIdentification == UniqueIdentification).FirstOrDefault();
                    beforeChangedVal = selectedNewOpenInterestModel.PrevChooseHoldAmount;
                });
            }
        }

        /// <summary>
        /// Applies only to option legs (CollapsedComboBox true). The theory amount drops by one; if
        /// it falls below the chosen amount, the chosen amount is clamped to it. For example,
        /// theory 4 to 3 with chosen 4 gives chosen 3, while chosen 2 is left alone.
        /// </summary>
        public ICommand ChooseTheoryAmountValueDecremented1
        {
            get
            {
                return new RelayCommand<string>((UniqueIdentification) =>
                {
                    dynamicUpdateData = false;

                    selectedNewOpenInterestModel = ChosenOpenInterestModels.Where(item => item.UniqueIdentification == UniqueIdentification).FirstOrDefault();
                    if (selectedNewOpenInterestModel.CollapsedComboBox)
                    {
                        int newTheoryHoldAmount = selectedNewOpenInterestModel.TheoryHoldAmount - 1;
                        if (newTheoryHoldAmount < selectedNewOpenInterestModel.ChooseHoldAmount)
                        {
                            // The clamp also resets PrevChooseHoldAmount, so a later focus
                            // comparison starts from the clamped value.
                            selectedNewOpenInterestModel.ChooseHoldAmount = newTheoryHoldAmount;
                            selectedNewOpenInterestModel.PrevChooseHoldAmount = selectedNewOpenInterestModel.ChooseHoldAmount;
                            selectedNewOpenInterestModel.FreeHoldAmount = (int)selectedNewOpenInterestModel.MaxChooseHoldAmount - selectedNewOpenInterestModel.ChooseHoldAmount;
                            OpenInterestModel realOpenInterestModel = CurrentOpenInterestModels.Where(item_ => item_.FuturesContractCode == selectedNewOpenInterestModel.FuturesContractCode && item_.DirectionType == selectedNewOpenInterestModel.DirectionType).FirstOrDefault();
                            if (realOpenInterestModel != null)
                                realOpenInterestModel.FreeHoldAmount = selectedNewOpenInterestModel.FreeHoldAmount;
                            selectedNewOpenInterestModel.Delta = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleDelta) * selectedNewOpenInterestModel.ChooseHoldAmount).ToString("0.0000");
                            selectedNewOpenInterestModel.Gamma = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleGamma) * selectedNewOpenInterestModel.ChooseHoldAmount).ToString("0.0000");
                            selectedNewOpenInterestModel.Vega = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleVega) * selectedNewOpenInterestModel.ChooseHoldAmount).ToString("0.0000");
                            selectedNewOpenInterestModel.Theta = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleTheta) * selectedNewOpenInterestModel.ChooseHoldAmount).ToString("0.0000");

                            StrategicSummary[0].BuyTotalCash = StrategicSummary[0].SaleTotalCash = StrategicSummary[0].TotalCash = 0;
                            StrategicSummary[0].DeltaTotal = StrategicSummary[0].GammaTotal = StrategicSummary[0].VegaTotal = StrategicSummary[0].ThetaTotal = "0";
                            foreach (OpenInterestModel model in ChosenOpenInterestModels)
                            {
                                int multiple_ = selectedNewOpenInterestModel.UniqueIdentification.Equals(model.UniqueIdentification) ?
                                    selectedNewOpenInterestModel.ChooseHoldAmount : model.ChooseHoldAmount;

                                StrategicSummary[0].TotalCash = StrategicSummary[0].TotalCash + multiple_;
                                switch (model.DirectionType)
                                {
                                    case "1":
                                        StrategicSummary[0].BuyTotalCash = StrategicSummary[0].BuyTotalCash + multiple_;
                                        break;
                                    case "2":
                                        StrategicSummary[0].SaleTotalCash = StrategicSummary[0].SaleTotalCash + multiple_;
                                        break;
                                }

                                StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, model.Delta);
                                StrategicSummary[0].GammaTotal = CalculateTotalVal(StrategicSummary[0].GammaTotal, model.Gamma);
                                StrategicSummary[0].VegaTotal = CalculateTotalVal(StrategicSummary[0].VegaTotal, model.Vega);
                                StrategicSummary[0].ThetaTotal = CalculateTotalVal(StrategicSummary[0].ThetaTotal, model.Theta);
                            }
                        }
                    }

                    dynamicUpdateData = true;
                });
            }
        }

        /// <summary>
        /// Same clamp as ChooseTheoryAmountValueDecremented1, but it reads the TheoryHoldAmount
        /// already stored on the leg instead of subtracting one.
        /// </summary>
        public ICommand TheoryHoldAmountUpdated1
        {
            get
            {
                return new RelayCommand<string>((UniqueIdentification) =>
                {
                    dynamicUpdateData = false;

                    selectedNewOpenInterestModel = ChosenOpenInterestModels.Where(item => item.UniqueIdentification == UniqueIdentification).FirstOrDefault();
                    if (selectedNewOpenInterestModel.CollapsedComboBox)
                    {
                        int newTheoryHoldAmount = selectedNewOpenInterestModel.TheoryHoldAmount;
                        // Nothing changes when the theory amount is still at least the chosen
                        // amount.
                        if (newTheoryHoldAmount < selectedNewOpenInterestModel.ChooseHoldAmount)
                        {
                            selectedNewOpenInterestModel.ChooseHoldAmount = newTheoryHoldAmount;
                            selectedNewOpenInterestModel.PrevChooseHoldAmount = selectedNewOpenInterestModel.ChooseHoldAmount;
                            selectedNewOpenInterestModel.FreeHoldAmount = (int)selectedNewOpenInterestModel.MaxChooseHoldAmount - selectedNewOpenInterestModel.ChooseHoldAmount;
                            OpenInterestModel realOpenInterestModel = CurrentOpenInterestModels.Where(item_ => item_.FuturesContractCode == selectedNewOpenInterestModel.FuturesContractCode && item_.DirectionType == selectedNewOpenInterestModel.DirectionType).FirstOrDefault();
                            if (realOpenInterestModel != null)
                                realOpenInterestModel.FreeHoldAmount = selectedNewOpenInterestModel.FreeHoldAmount;
                            selectedNewOpenInterestModel.Delta = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleDelta) * selectedNewOpenInterestModel.ChooseHoldAmount).ToString("0.0000");
                            selectedNewOpenInterestModel.Gamma = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleGamma) * selectedNewOpenInterestModel.ChooseHoldAmount).ToString("0.0000");
                            selectedNewOpenInterestModel.Vega = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleVega) * selectedNewOpenInterestModel.ChooseHoldAmount).ToString("0.0000");
                            selectedNewOpenInterestModel.Theta = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleTheta) * selectedNewOpenInterestModel.ChooseHoldAmount).ToString("0.0000");

                            StrategicSummary[0].BuyTotalCash = StrategicSummary[0].SaleTotalCash = StrategicSummary[0].TotalCash = 0;
                            StrategicSummary[0].DeltaTotal = StrategicSummary[0].GammaTotal = StrategicSummary[0].VegaTotal = StrategicSummary[0].ThetaTotal = "0";
                            foreach (OpenInterestModel model in ChosenOpenInterestModels)
                            {
                                int multiple_ = selectedNewOpenInterestModel.UniqueIdentification.Equals(model.UniqueIdentification) ?
                                    selectedNewOpenInterestModel.ChooseHoldAmount : model.ChooseHoldAmount;

                                StrategicSummary[0].TotalCash = StrategicSummary[0].TotalCash + multiple_;
                                switch (model.DirectionType)
                                {
                                    case "1":
                                        StrategicSummary[0].BuyTotalCash = StrategicSummary[0].BuyTotalCash + multiple_;
                                        break;
                                    case "2":
                                        StrategicSummary[0].SaleTotalCash = StrategicSummary[0].SaleTotalCash + multiple_;
                                        break;
                                }

                                StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, model.Delta);
                                StrategicSummary[0].GammaTotal = CalculateTotalVal(StrategicSummary[0].GammaTotal, model.Gamma);
                                StrategicSummary[0].VegaTotal = CalculateTotalVal(StrategicSummary[0].VegaTotal, model.Vega);
                                StrategicSummary[0].ThetaTotal = CalculateTotalVal(StrategicSummary[0].ThetaTotal, model.Theta);
                            }
                        }
                    }
                    dynamicUpdateData = true;
                });
            }
        }

        /// <summary>
        /// Stock spin-up in steps of 100 shares. Delta becomes 0.0001 times the amount, so going
        /// from 300 to 400 gives 0.0400. Free amounts are synced, then StockTotalCash and
        /// DeltaTotal are rebuilt.
        /// </summary>
        public ICommand ChooseHoldAmountValueIncremented2
        {
            get
            {
                return new RelayCommand<string>((UniqueIdentification) =>
                {
                    dynamicUpdateData = false;
                    // Stock counterpart of the spin flag, checked by ChooseHoldAmountGotFocus2 and
                    // ChooseHoldAmountLostFocus2.
                    StockIsValueIncremented = true;

                    selectedNewOpenInterestModel = ChosenOpenInterestModels.Where(item => item.UniqueIdentification == UniqueIdentification).FirstOrDefault();

                    int newChooseHoldAmount = selectedNewOpenInterestModel.ChooseHoldAmount + 100;
                    selectedNewOpenInterestModel.FreeHoldAmount = (int)selectedNewOpenInterestModel.MaxChooseHoldAmount - newChooseHoldAmount;

                    OpenInterestModel realOpenInterestModel = CurrentOpenInterestModels.Where(item_ => item_.FuturesContractCode == selectedNewOpenInterestModel.FuturesContractCode && item_.DirectionType == selectedNewOpenInterestModel.DirectionType).FirstOrDefault();
                    if (realOpenInterestModel != null)
                        realOpenInterestModel.FreeHoldAmount = selectedNewOpenInterestModel.FreeHoldAmount;

                    int multiple = newChooseHoldAmount;
                    selectedNewOpenInterestModel.Delta = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleDelta) * multiple).ToString("0.0000");

                    // Only stock totals and DeltaTotal are rebuilt. Option counts and the Gamma,
                    // Vega and Theta totals are left unchanged, because stock legs contribute
                    // nothing to them.
                    StrategicSummary[0].StockTotalCash = 0;
                    StrategicSummary[0].DeltaTotal = "0";
                    foreach (OpenInterestModel model in ChosenOpenInterestModels)
                    {
                        int chooseHoldAmount = selectedNewOpenInterestModel.UniqueIdentification.Equals(model.UniqueIdentification) ? newChooseHoldAmount : model.ChooseHoldAmount;

                        // Only stock legs add to StockTotalCash, but every leg's Delta goes into
                        // DeltaTotal.
                        if (!model.CollapsedComboBox)
                        {
                            StrategicSummary[0].StockTotalCash = StrategicSummary[0].StockTotalCash + chooseHoldAmount;
                        }

                        StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, model.Delta);

                    }
                    // Raises the stock leg's theory amount to at least the new amount.
                    if (selectedNewOpenInterestModel.TheoryHoldAmount < newChooseHoldAmount) selectedNewOpenInterestModel.TheoryHoldAmount = newChooseHoldAmount;
                    dynamicUpdateData = true;
                });
            }
        }

        /// <summary>
        /// Stock spin-down by 100 shares. For example, 300 becomes 200 with Delta 0.0200, and the
        /// free amount grows by 100 on both the leg and its holding row.
        /// </summary>
        public ICommand ChooseHoldAmountValueDecremented2
        {
            get
            {
                return new RelayCommand<string>((UniqueIdentification) =>
                {
                    StockIsValueIncremented = true;
                    dynamicUpdateData = false;

                    selectedNewOpenInterestModel = ChosenOpenInterestModels.Where(item => item.UniqueIdentification == UniqueIdentification).FirstOrDefault();

                    int newChooseHoldAmount = selectedNewOpenInterestModel.ChooseHoldAmount - 100;
                    selectedNewOpenInterestModel.FreeHoldAmount = (int)selectedNewOpenInterestModel.MaxChooseHoldAmount - newChooseHoldAmount;

                    OpenInterestModel realOpenInterestModel = CurrentOpenInterestModels.Where(item_ => item_.FuturesContractCode == selectedNewOpenInterestModel.FuturesContractCode && item_.DirectionType == selectedNewOpenInterestModel.DirectionType).FirstOrDefault();
                    if (realOpenInterestModel != null)
                        realOpenInterestModel.FreeHoldAmount = selectedNewOpenInterestModel.FreeHoldAmount;

                    int multiple = newChooseHoldAmount;
                    selectedNewOpenInterestModel.Delta = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleDelta) * multiple).ToString("0.0000");

                    StrategicSummary[0].StockTotalCash = 0;
                    StrategicSummary[0].DeltaTotal = "0";
                    foreach (OpenInterestModel model in ChosenOpenInterestModels)
                    {
                        int chooseHoldAmount = selectedNewOpenInterestModel.UniqueIdentification.Equals(model.UniqueIdentification) ? newChooseHoldAmount : model.ChooseHoldAmount;

                        if (!model.CollapsedComboBox)
                        {
                            StrategicSummary[0].StockTotalCash = StrategicSummary[0].StockTotalCash + chooseHoldAmount;
                        }

                        StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, model.Delta);
                    }
                    dynamicUpdateData = true;
                });
            }
        }

        /// <summary>
        /// Captures the stock amount before typing unless a stock spin has just run, then clears
        /// that flag.
        /// </summary>
        public ICommand ChooseHoldAmountGotFocus2
        {
            get
            {
                return new RelayCommand<string>((UniqueIdentification) =>
                {
                    selectedNewOpenInterestModel = ChosenOpenInterestModels.Where(item => item.UniqueIdentification == UniqueIdentification).FirstOrDefault();
                    if (!StockIsValueIncremented) StockBeforeChangedVal = selectedNewOpenInterestModel.ChooseHoldAmount;
                    StockIsValueIncremented = false;
                });
            }
        }
        /// <summary>
        /// Commits a typed stock amount with the same early returns as the option version. It
        /// rescales only Delta, then rebuilds StockTotalCash and DeltaTotal and syncs the free
        /// amounts.
        /// </summary>
        public ICommand ChooseHoldAmountLostFocus2
        {
            get
            {
                return new RelayCommand<string>((UniqueIdentification) =>
                {
                    dynamicUpdateData = false;
                    if (StockBeforeChangedVal == -1) return;
                    selectedNewOpenInterestModel = ChosenOpenInterestModels.Where(item => item.UniqueIdentification == UniqueIdentification).FirstOrDefault();
                    int currentChooseHoldAmount = selectedNewOpenInterestModel.ChooseHoldAmount;
                    selectedNewOpenInterestModel.PrevChooseHoldAmount = selectedNewOpenInterestModel.ChooseHoldAmount;
                    if (StockBeforeChangedVal == currentChooseHoldAmount) return;
                    if (StockIsValueIncremented)
                    {
                        StockIsValueIncremented = false;
                        return;
                    }

                    int lots = currentChooseHoldAmount;

                    selectedNewOpenInterestModel.Delta = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleDelta) * lots).ToString("0.0000");
                    StrategicSummary[0].StockTotalCash = 0;
                    StrategicSummary[0].DeltaTotal = "0";
                    foreach (OpenInterestModel model in ChosenOpenInterestModels)
                    {
                        // Both branches take the stored ChooseHoldAmount, so the typed value
                        // already on the leg is what gets summed.
                        int multiple_ =
                            selectedNewOpenInterestModel.UniqueIdentification.Equals(model.UniqueIdentification) ? model.ChooseHoldAmount : model.ChooseHoldAmount;
                        if (!model.CollapsedComboBox)
                        {
                            StrategicSummary[0].StockTotalCash = StrategicSummary[0].StockTotalCash + multiple_;
                        }

                        StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, model.Delta);
                    }

                    // For example, max 1000 and a typed 600 give free 400 on the leg and on its
                    // holding row.
                    selectedNewOpenInterestModel.FreeHoldAmount = (int)selectedNewOpenInterestModel.MaxChooseHoldAmount - currentChooseHoldAmount;
                    OpenInterestModel realOpenInterestModel = CurrentOpenInterestModels.Where(item_ => item_.FuturesContractCode == selectedNewOpenInterestModel.FuturesContractCode && item_.DirectionType == selectedNewOpenInterestModel.DirectionType).FirstOrDefault();
                    if (realOpenInterestModel != null)
                        realOpenInterestModel.FreeHoldAmount = selectedNewOpenInterestModel.FreeHoldAmount;
                    if (selectedNewOpenInterestModel.TheoryHoldAmount < selectedNewOpenInterestModel.ChooseHoldAmount)
                        selectedNewOpenInterestModel.TheoryHoldAmount = selectedNewOpenInterestModel.ChooseHoldAmount;

                    dynamicUpdateData = true;
                });
            }
        }

        /// <summary>
        /// Stores the stock leg's previous amount as the starting value for the next lost-focus
        /// comparison.
        /// </summary>
        public ICommand ChooseHoldAmountUpdated2
        {
            get
            {
                return new RelayCommand<string>((UniqueIdentification) =>
                {
                    selectedNewOpenInterestModel = ChosenOpenInterestModels.Where(item => item.UniqueIdentification == UniqueIdentification).FirstOrDefault();
                    StockBeforeChangedVal = selectedNewOpenInterestModel.PrevChooseHoldAmount;
                });
            }
        }

        /// <summary>
        /// Applies only to stock legs. The theory amount drops by 100; if it falls below the chosen
        /// amount, the chosen amount is clamped to it, then Delta, free amounts, StockTotalCash and
        /// DeltaTotal follow.
        /// </summary>
        public ICommand ChooseTheoryAmountValueDecremented2
        {
            get
            {
                return new RelayCommand<string>((UniqueIdentification) =>
                {
                    dynamicUpdateData = false;

                    selectedNewOpenInterestModel = ChosenOpenInterestModels.Where(item => item.UniqueIdentification == UniqueIdentification).FirstOrDefault();
                    if (!selectedNewOpenInterestModel.CollapsedComboBox)
                    {
                        // For example, theory 500 becomes 400; with chosen 500 the chosen amount
                        // becomes 400, and with chosen 300 nothing else changes.
                        int newTheoryHoldAmount = selectedNewOpenInterestModel.TheoryHoldAmount - 100;
                        if (newTheoryHoldAmount < selectedNewOpenInterestModel.ChooseHoldAmount)
                        {
                            selectedNewOpenInterestModel.ChooseHoldAmount = newTheoryHoldAmount;
                            selectedNewOpenInterestModel.PrevChooseHoldAmount = selectedNewOpenInterestModel.ChooseHoldAmount;
                            selectedNewOpenInterestModel.FreeHoldAmount = (int)selectedNewOpenInterestModel.MaxChooseHoldAmount - selectedNewOpenInterestModel.ChooseHoldAmount;
                            OpenInterestModel realOpenInterestModel = CurrentOpenInterestModels.Where(item_ => item_.FuturesContractCode == selectedNewOpenInterestModel.FuturesContractCode && item_.DirectionType == selectedNewOpenInterestModel.DirectionType).FirstOrDefault();
                            if (realOpenInterestModel != null)
                                realOpenInterestModel.FreeHoldAmount = selectedNewOpenInterestModel.FreeHoldAmount;
                            selectedNewOpenInterestModel.Delta = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleDelta) * selectedNewOpenInterestModel.ChooseHoldAmount).ToString("0.0000");

                            StrategicSummary[0].StockTotalCash = 0;
                            StrategicSummary[0].DeltaTotal = "0";
                            foreach (OpenInterestModel model in ChosenOpenInterestModels)
                            {
                                int multiple_ = selectedNewOpenInterestModel.UniqueIdentification.Equals(model.UniqueIdentification) ?
                                    selectedNewOpenInterestModel.ChooseHoldAmount : model.ChooseHoldAmount;
                                if (!model.CollapsedComboBox)
                                {
                                    StrategicSummary[0].StockTotalCash = StrategicSummary[0].StockTotalCash + multiple_;
                                }

                                StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, model.Delta);
                            }
                        }
                    }

                    dynamicUpdateData = true;
                });
            }
        }

        /// <summary>
        /// Stock version of the theory clamp, reading the TheoryHoldAmount already stored on the
        /// leg.
        /// </summary>
        public ICommand TheoryHoldAmountUpdated2
        {
            get
            {
                return new RelayCommand<string>((UniqueIdentification) =>
                {
                    dynamicUpdateData = false;

                    selectedNewOpenInterestModel = ChosenOpenInterestModels.Where(item => item.UniqueIdentification == UniqueIdentification).FirstOrDefault();
                    if (!selectedNewOpenInterestModel.CollapsedComboBox)
                    {
                        int newTheoryHoldAmount = selectedNewOpenInterestModel.TheoryHoldAmount;
                        if (newTheoryHoldAmount < selectedNewOpenInterestModel.ChooseHoldAmount)
                        {
                            selectedNewOpenInterestModel.ChooseHoldAmount = newTheoryHoldAmount;
                            selectedNewOpenInterestModel.PrevChooseHoldAmount = selectedNewOpenInterestModel.ChooseHoldAmount;
                            selectedNewOpenInterestModel.FreeHoldAmount = (int)selectedNewOpenInterestModel.MaxChooseHoldAmount - selectedNewOpenInterestModel.ChooseHoldAmount;
                            OpenInterestModel realOpenInterestModel = CurrentOpenInterestModels.Where(item_ => item_.FuturesContractCode == selectedNewOpenInterestModel.FuturesContractCode && item_.DirectionType == selectedNewOpenInterestModel.DirectionType).FirstOrDefault();
                            if (realOpenInterestModel != null)
                                realOpenInterestModel.FreeHoldAmount = selectedNewOpenInterestModel.FreeHoldAmount;
                            selectedNewOpenInterestModel.Delta = (ObvaVelUtils.StringToDouble(selectedNewOpenInterestModel.SingleDelta) * selectedNewOpenInterestModel.ChooseHoldAmount).ToString("0.0000");

                            StrategicSummary[0].StockTotalCash = 0;
                            StrategicSummary[0].DeltaTotal = "0";
                            foreach (OpenInterestModel model in ChosenOpenInterestModels)
                            {
                                int multiple_ = selectedNewOpenInterestModel.UniqueIdentification.Equals(model.UniqueIdentification) ?
                                    selectedNewOpenInterestModel.ChooseHoldAmount : model.ChooseHoldAmount;
                                if (!model.CollapsedComboBox)
                                {
                                    StrategicSummary[0].StockTotalCash = StrategicSummary[0].StockTotalCash + multiple_;
                                }

                                StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, model.Delta);
                            }
                        }
                    }
                    dynamicUpdateData = true;
                });
            }
        }

        /// <summary>
        /// Recomputes each leg's Greeks from its holding row's latest per-unit values times the
        /// signed chosen amount, then rebuilds only the four Greek totals. Unit and share counts
        /// are not touched.
        /// </summary>
        public ICommand RefreshGreek
        {
            get
            {
                return new RelayCommand(() =>
                {
                    StrategicSummary[0].VegaTotal = StrategicSummary[0].ThetaTotal = StrategicSummary[0].GammaTotal = StrategicSummary[0].DeltaTotal = "0";
                    foreach (OpenInterestModel model in ChosenOpenInterestModels)
                    {
                        // Buy is +amount and sell is -amount. Any other direction code leaves 0,
                        // which zeroes that leg's Greeks when a holding row exists.
                        int multiple = 0;
                        switch (model.DirectionType)
                        {
                            case "1":
                                multiple = model.ChooseHoldAmount;
                                break;
                            case "2":
                                multiple = -model.ChooseHoldAmount;
                                break;
                        }

                        // A chosen leg with no matching current-holdings row keeps its existing
                        // Greeks.
                        OpenInterestModel oneRecord = CurrentOpenInterestModels.Where(item_ => item_.UniqueIdentification == model.UniqueIdentification).FirstOrDefault();
                        if (oneRecord != null)
                        {
                            // "f4" gives four fixed decimals. For example, SingleDelta 0.5000 on a
                            // sell leg of 2 gives "-1.0000".
                            model.Delta = (ObvaVelUtils.StringToDouble(oneRecord.SingleDelta) * multiple).ToString("f4");
                            model.Gamma = (ObvaVelUtils.StringToDouble(oneRecord.SingleGamma) * multiple).ToString("f4");
                            model.Vega = (ObvaVelUtils.StringToDouble(oneRecord.SingleVega) * multiple).ToString("f4");
                            model.Theta = (ObvaVelUtils.StringToDouble(oneRecord.SingleTheta) * multiple).ToString("f4");
                        }

                        StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, model.Delta);
                        StrategicSummary[0].GammaTotal = CalculateTotalVal(StrategicSummary[0].GammaTotal, model.Gamma);
                        StrategicSummary[0].VegaTotal = CalculateTotalVal(StrategicSummary[0].VegaTotal, model.Vega);
                        StrategicSummary[0].ThetaTotal = CalculateTotalVal(StrategicSummary[0].ThetaTotal, model.Theta);
                    }
                });
            }
        }

        /// <summary>
        /// Refuses to save without a name or without at least one leg. Edit mode writes a fresh
        /// strategy and records and then deletes the old strategy. New mode writes a strategy with
        /// default order settings. Both notify the view and the management view model afterwards.
        /// </summary>
        public ICommand Submit
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // A null or empty name is refused. A name made only of spaces passes this
                    // check.
                    if (this.StrategicSummaryModel.StrategyName == null || "".Equals(this.StrategicSummaryModel.StrategyName))
                    {
                        HsMessage.Show(currentHsWindow, "策略名称不能为空！", MessageTypes.Error);
                        return;
                    }
                    if (ChosenOpenInterestModels.Count == 0)
                    {
                        HsMessage.Show(currentHsWindow, "请选择至少一条合约！", MessageTypes.Error);
                        return;
                    }

                    if (IsEditOperate)
                    {
                        // The stored strategy supplies the fields that this window does not edit:
                        // accounts, order settings, sort, creation time and pricing parameters.
                        Strategy strategy = ClientStrategyCRUD.SelectStrategyByStrategyId(this.StrategicSummaryModel.StrategyNo);
                        Strategy newStrategy = new Strategy()
                        {
                            client_id = strategy.client_id,
                            stock_client_id = strategy.stock_client_id,
                            strategy_name = this.StrategicSummaryModel.StrategyName,
                            strategic_expire_date = DateTime.Parse(this.StrategicSummaryModel.StrategicExpireDate).Date,
                            entrust_price_type = strategy.entrust_price_type,
                            entrust_oc = strategy.entrust_oc,
                            order_quantity = strategy.order_quantity,
                            sort = strategy.sort,
                            create_time = strategy.create_time,
                            update_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                            d_dividend = strategy.d_dividend,
                            d_expirationTime = strategy.d_expirationTime,
                            d_riskFreeRate = strategy.d_riskFreeRate
                        };

                        // A strategy with any stock leg (category equal to its code) is tied to
                        // the current securities operator. Otherwise the stock account is cleared.
                        if (ChosenOpenInterestModels.ToList().Find(item => !String.IsNullOrEmpty(item.CategoryCode) && item.CategoryCode.Equals(item.FuturesContractCode)) != null)
                        {
                            newStrategy.stock_client_id = CommonFields.currentSecTradeLoginOperator().OperatorNo;
                        }
                        else
                        {
                            newStrategy.stock_client_id = null;
                        }

                        // The returned id becomes strategy_id on every record written below.
                        int id = ClientStrategyCRUD.saveStrategy(newStrategy);
                        // One record per leg, with sort equal to the leg's position, so the order
                        // set with UpStrategy and DownStrategy is what gets stored.
                        for (int i = 0; i < ChosenOpenInterestModels.Count; i++)
                        {
                            StrategyRecord strategyRecord = new StrategyRecord();
                            strategyRecord.sort = i;
                            strategyRecord.strategy_id = id;
                            strategyRecord.strategy_name = newStrategy.strategy_name;
                            // DirectionType must be "1" or "2" text here; int.Parse throws on null
                            // or non-numeric values.
                            strategyRecord.entrust_bs = int.Parse(this.ChosenOpenInterestModels[i].DirectionType);
                            strategyRecord.category_code = this.ChosenOpenInterestModels[i].CategoryCode;
                            strategyRecord.category_name = this.ChosenOpenInterestModels[i].CategoryName;
                            strategyRecord.entrust_token = this.ChosenOpenInterestModels[i].EntrustToken;
                            strategyRecord.option_code = this.ChosenOpenInterestModels[i].FuturesContractCode;
                            strategyRecord.option_name = this.ChosenOpenInterestModels[i].FuturesContractName;
                            strategyRecord.entrust_price_type = newStrategy.entrust_price_type;
                            strategyRecord.order_quantity = newStrategy.order_quantity;
                            strategyRecord.is_priority = 0;
                            if (this.ChosenOpenInterestModels[i].IsPriority)
                            {
                                strategyRecord.is_priority = 1;
                            }

                            // In edit mode every record takes the strategy's expiry date as
                            // option_month, while new mode stores each leg's own OptionMonth.
                            strategyRecord.option_month = newStrategy.strategic_expire_date.ToString("yyyyMMdd");
                            strategyRecord.theory_hold_amount = this.ChosenOpenInterestModels[i].TheoryHoldAmount;
                            strategyRecord.choose_hold_amount = this.ChosenOpenInterestModels[i].ChooseHoldAmount;
                            // A cost price of "--" is stored as 0. Any other text, null included,
                            // goes through StringToDouble.
                            double optCostPrice = (this.ChosenOpenInterestModels[i].OpenPositionAveragePrice != null && "--".Equals(this.ChosenOpenInterestModels[i].OpenPositionAveragePrice)) ? 0.0d : ObvaVelUtils.StringToDouble(this.ChosenOpenInterestModels[i].OpenPositionAveragePrice);

                            strategyRecord.opt_cost_price = optCostPrice;

                            ClientStrategyCRUD.saveStrategyRecord(strategyRecord);
                        }

                        // The old strategy is deleted only after the new strategy and all its
                        // records have been written, so an edit yields a new strategy_id.
                        ClientStrategyCRUD.deleteStrategy(strategy.strategy_id);
                        UcfContext.EventAggregator.Publish<string>(handlerId: AddStrategyView.currentHandleId);
                        // Publishes "-1" with ackType StrategyOneKeyOrder to the management view
                        // model's handler id.
                        UcfContext.EventAggregator.Publish("-1", ackReceived: true, ackType: "StrategyOneKeyOrder", handlerId: StrategicManagementViewModel.currentHandleId);
                        HsMessage.Show(CommonFields.currentMainWindow(), "更新成功！", MessageTypes.Error);
                    }
                    else
                    {
                        Strategy strategy = new Strategy();
                        // The new sort value is the first listed strategy's sort plus one, or 1
                        // when the list is empty. For example, a first sort of 7 gives 8.
                        var list = ClientStrategyCRUD.LoadStrategyList(CommonFields.currentTradeLoginOperator().OperatorNo);
                        strategy.sort = list.Count > 0 ? (list[0].sort + 1) : 1;
                        strategy.client_id = CommonFields.currentTradeLoginOperator().OperatorNo;
                        strategy.strategy_name = this.StrategicSummaryModel.StrategyName;
                        // Parsed the same way as in edit mode; invalid header text throws before
                        // anything is saved.
                        strategy.strategic_expire_date = DateTime.Parse(this.StrategicSummaryModel.StrategicExpireDate).Date;
                        strategy.entrust_price_type = 0;
                        strategy.entrust_oc = 1;
                        strategy.order_quantity = 1;// 这里要和委托模块与策略模块组合下单模块的委托数量保持一致
                        strategy.create_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        strategy.update_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        // Pricing parameters are taken from configuration when the strategy is
                        // created and copied unchanged on later edits.
                        strategy.d_dividend = ObvaVelUtils.StringToDouble(CommonFields.ReadConfig("dDividend"));
                        strategy.d_expirationTime = ObvaVelUtils.StringToInt(CommonFields.ReadConfig("dExpirationTime"));
                        strategy.d_riskFreeRate = ObvaVelUtils.StringToDouble(CommonFields.ReadConfig("dRiskFreeRate"));

                        // A securities account is recorded only when a stock leg exists. Otherwise
                        // stock_client_id keeps the value of a new Strategy.
                        if (ChosenOpenInterestModels.ToList().Find(item => !String.IsNullOrEmpty(item.CategoryCode) && item.CategoryCode.Equals(item.FuturesContractCode)) != null)
                        {
                            strategy.stock_client_id = CommonFields.currentSecTradeLoginOperator().OperatorNo;
                        }

                        int id = ClientStrategyCRUD.saveStrategy(strategy);

                        for (int i = 0; i < ChosenOpenInterestModels.Count; i++)
                        {
                            StrategyRecord strategyRecord = new StrategyRecord();
                            strategyRecord.sort = i;
                            strategyRecord.strategy_id = id;
                            strategyRecord.strategy_name = strategy.strategy_name;
                            strategyRecord.entrust_bs = int.Parse(this.ChosenOpenInterestModels[i].DirectionType);
                            strategyRecord.category_code = this.ChosenOpenInterestModels[i].CategoryCode;
                            strategyRecord.option_code = this.ChosenOpenInterestModels[i].FuturesContractCode;
                            strategyRecord.option_name = this.ChosenOpenInterestModels[i].FuturesContractName;
                            // Each leg's own expiry string is stored. Unlike edit mode, the theory
                            // amount below is stored equal to the chosen amount.
                            strategyRecord.option_month = this.ChosenOpenInterestModels[i].OptionMonth;
                            strategyRecord.theory_hold_amount = this.ChosenOpenInterestModels[i].ChooseHoldAmount;
                            strategyRecord.choose_hold_amount = this.ChosenOpenInterestModels[i].ChooseHoldAmount;
                            strategyRecord.is_priority = 0;
                            if (this.ChosenOpenInterestModels[i].IsPriority)
                            {
                                strategyRecord.is_priority = 1;
                            }

                            double optCostPrice = (this.ChosenOpenInterestModels[i].OpenPositionAveragePrice != null && "--".Equals(this.ChosenOpenInterestModels[i].OpenPositionAveragePrice)) ? 0.0d : ObvaVelUtils.StringToDouble(this.ChosenOpenInterestModels[i].OpenPositionAveragePrice);

                            strategyRecord.opt_cost_price = optCostPrice;
                            strategyRecord.entrust_price_type = 0;
                            strategyRecord.order_quantity = 1;
                            ClientStrategyCRUD.saveStrategyRecord(strategyRecord);
                        }
                        // Confirms the save on the main window, then notifies the view and the
                        // management view model with the same messages as the edit path.
                        HsMessage.Show(CommonFields.currentMainWindow(), "添加成功！", MessageTypes.Error);
                        UcfContext.EventAggregator.Publish<string>(handlerId: AddStrategyView.currentHandleId);
                        UcfContext.EventAggregator.Publish("-1", ackReceived: true, ackType: "StrategyOneKeyOrder", handlerId: StrategicManagementViewModel.currentHandleId);
                    }
                });
            }
        }

        /// <summary>
        /// Builds the holding rows in two passes, stocks from the securities account and then
        /// options. For each row it subtracts quantity already committed in saved strategies and
        /// lists those strategies by name. Finally it subscribes option quotes for every listed
        /// code.
        /// </summary>
        private void InitCurrentOpenInterestModels()
        {
            if (CurrentOpenInterestModels == null) CurrentOpenInterestModels = new ObservableCollection<OpenInterestModel>();
            // Cleared so that a second load does not duplicate rows.
            CurrentOpenInterestModels.Clear();
            // Codes for the option quote subscription. It is filled only inside the
            // option-holdings pass, so with no option holdings nothing is subscribed.
            List<String> model_codes = new List<string>();

            // Stock holdings are read only when a securities operator is logged in.
            if (CommonFields.currentSecTradeLoginOperator() != null)
            {
                CommonOptionHoldTableFilter secOptionHoldTableFilter = TradeUtility.getStockInstance().GetStockTradeHoldList(currentHandleId);
                if (secOptionHoldTableFilter.HoldTables != null && secOptionHoldTableFilter.HoldTables.Count > 0)
                {
                    Dictionary<String, CommonSecMarketInfo> marketSecDictionary = TradeUtility.getInstance().GetMarketSecData();
                    #region 股票
                    foreach (CommonHoldTable holdTable in secOptionHoldTableFilter.HoldTables)
                    {
                        // A stock holding row starts with all held shares free. Its CategoryCode
                        // is overwritten below.
                        OpenInterestModel model = new OpenInterestModel()
                        {
                            FuturesContractCode = holdTable.OptionCode,
                            FuturesContractName = holdTable.OptionName,
                            CategoryCode = holdTable.StockCode,
                            OptionMonth = holdTable.ExerciseDate.ToString(),
                            TotalHoldAmount = holdTable.HoldAmount,
                            FreeHoldAmount = holdTable.HoldAmount,
                            OpenPositionAveragePrice = holdTable.OptCostPrice.ToString("0.0000"),
                            NewPrice = holdTable.LastPrice.ToString("0.0000"),
                            CollapsedComboBox = false,
                            CollapsedTextBlock = true,
                            OperatorButtonText = SELECTED_TEXT,
                            StrategyName = "无"
                        };
                        // Greeks are filled only when a securities quote exists. Delta is 0.0001
                        // per enabled share, so 5000 shares give 0.5000.
                        if (marketSecDictionary.Count > 0 && marketSecDictionary.ContainsKey(model.FuturesContractCode))
                        {
                            CommonSecMarketInfo cmi = marketSecDictionary[model.FuturesContractCode];
                            //最新价
                            model.NewPrice = ObvaVelUtils.StringToDouble(cmi.last_price).ToString("0.0000");
                            //波动率  (暂时设为"0.0000")
                            model.Volatility = "0.0000";
                            //计算希腊字母
                            model.Delta = (holdTable.EnableAmount * 0.0001).ToString("0.0000");
                            // Stock Gamma, Vega and Theta are always zero.
                            model.Gamma = "0.0000";
                            model.Vega = "0.0000";
                            model.Theta = "0.0000";
                            model.SingleDelta = "0.0001";
                            model.SingleGamma = "0.0000";
                            model.SingleVega = "0.0000";
                            model.SingleTheta = "0.0000";
                        }
                        // Setting the category to the row's own code is what marks it as a stock
                        // row everywhere else in this class.
                        model.CategoryCode = holdTable.OptionCode;
                        model.OptPriceStep = 0.0001;
                        // Stock holdings are always treated as buy positions.
                        model.DirectionType = "1";
                        model.UniqueIdentification = model.FuturesContractCode + model.DirectionType;
                        CurrentOpenInterestModels.Add(model);
                    }
                    // Strategies linked to the securities account determine how many shares are
                    // already committed.
                    List<Strategy> strategyList = ClientStrategyCRUD.LoadStrategyListByStockId(CommonFields.currentSecTradeLoginOperator().OperatorNo);
                    if (strategyList != null && strategyList.Count > 0)
                    {
                        Dictionary<String, List<StrategyRecord>> strategyRecordDictionary = new Dictionary<string, List<StrategyRecord>>();
                        Dictionary<String, List<StrategyRecordHedge>> strategyRecordHedgeDictionary = new Dictionary<string, List<StrategyRecordHedge>>();
                        // Records and hedge records are cached per strategy id, and Add throws if
                        // the same id appears twice in the list.
                        foreach (Strategy strategy in strategyList)
                        {
                            var tempStrategyRecordList = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(strategy.strategy_id);
                            var tempStrategyRecordHedgeList = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(strategy.strategy_id);
                            strategyRecordDictionary.Add(strategy.strategy_id.ToString(), tempStrategyRecordList);
                            strategyRecordHedgeDictionary.Add(strategy.strategy_id.ToString(), tempStrategyRecordHedgeList);
                        }
                        // For each holding row, every saved strategy is checked for a record with
                        // the same code, the same direction and a positive chosen amount.
                        foreach (OpenInterestModel openInterestModel in CurrentOpenInterestModels)
                        {
                            StringBuilder sb = new StringBuilder();
                            int buyChooseHoldAmount = 0;
                            int saleChooseHoldAmount = 0;
                            foreach (KeyValuePair<string, List<StrategyRecord>> item in strategyRecordDictionary)
                            {
                                if (item.Value.Where(item_ => item_.option_code == openInterestModel.FuturesContractCode && item_.entrust_bs == int.Parse(openInterestModel.DirectionType) && item_.choose_hold_amount > 0).FirstOrDefault() != null)
                                {
                                    int tempNormalChooseHoldAmount = 0;
                                    // A hedge is a record for the same code in the opposite
                                    // direction. The committed amount is record minus hedge,
                                    // credited to the record's direction. For example, buy 5 with
                                    // a sell hedge of 2 commits 3 to buy.
                                    var tempRecordHedge = (strategyRecordHedgeDictionary[item.Key] == null ? null : strategyRecordHedgeDictionary[item.Key].Where(item_ => item_.option_code == openInterestModel.FuturesContractCode && item_.entrust_bs != int.Parse(openInterestModel.DirectionType) && item_.choose_hold_amount > 0).FirstOrDefault());
                                    if (tempRecordHedge != null)
                                    {
                                        var tempRecord = item.Value.Where(item_ => item_.option_code == openInterestModel.FuturesContractCode && item_.entrust_bs == int.Parse(openInterestModel.DirectionType) && item_.choose_hold_amount > 0).FirstOrDefault();
                                        tempNormalChooseHoldAmount = tempRecord.choose_hold_amount - tempRecordHedge.choose_hold_amount;
                                        switch (tempRecordHedge.entrust_bs)
                                        {
                                            case 2:
                                                buyChooseHoldAmount += tempNormalChooseHoldAmount;
                                                break;
                                            case 1:
                                                saleChooseHoldAmount += tempNormalChooseHoldAmount;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // Without a hedge, the record's whole chosen amount counts
                                        // toward its direction.
                                        tempNormalChooseHoldAmount = item.Value.Where(item_ => item_.option_code == openInterestModel.FuturesContractCode && item_.entrust_bs == int.Parse(openInterestModel.DirectionType) && item_.choose_hold_amount > 0).FirstOrDefault().choose_hold_amount;
                                        switch (item.Value.Where(item_ => item_.option_code == openInterestModel.FuturesContractCode && item_.entrust_bs == int.Parse(openInterestModel.DirectionType) && item_.choose_hold_amount > 0).FirstOrDefault().entrust_bs)
                                        {
                                            case 1:
                                                buyChooseHoldAmount += tempNormalChooseHoldAmount;
                                                break;
                                            case 2:
                                                saleChooseHoldAmount += tempNormalChooseHoldAmount;
                                                break;
                                        }
                                    }
                                    // Adds the strategy name and the committed amount followed by
                                    // a separator. The trailing separator is removed below.
                                    sb.Append(item.Value.Where(item_ => item_.option_code == openInterestModel.FuturesContractCode && item_.entrust_bs == int.Parse(openInterestModel.DirectionType) && item_.choose_hold_amount > 0).FirstOrDefault().strategy_name + " " + tempNormalChooseHoldAmount.ToString() + "手，");
                                }
                            }
                            String tempStr = sb.ToString();
                            if (tempStr.Length > 0)
                            {
                                // The free amount becomes the total minus what saved strategies
                                // committed in this row's direction.
                                switch (int.Parse(openInterestModel.DirectionType))
                                {
                                    case 1:
                                        openInterestModel.FreeHoldAmount = openInterestModel.TotalHoldAmount - buyChooseHoldAmount;
                                        break;
                                    case 2:
                                        openInterestModel.FreeHoldAmount = openInterestModel.TotalHoldAmount - saleChooseHoldAmount;
                                        break;
                                }
                                // Replaces the default name with the list of strategies using this
                                // row.
                                openInterestModel.StrategyName = tempStr.Substring(0, tempStr.Length - 1);
                            }
                            // Clamps the free amount at the total, for example when a hedge larger
                            // than its record produced a negative commitment: total 10 with
                            // commitment -2 gives 12, clamped to 10.
                            if (openInterestModel.FreeHoldAmount > openInterestModel.TotalHoldAmount) openInterestModel.FreeHoldAmount = openInterestModel.TotalHoldAmount;
                        }
                    }
                    #endregion
                }
            }

            // Option holdings are added after the stock rows.
            List<CommonHoldInfo> inputOptionHoldInfo = TradeUtility.getInstance().GetOptionHold();
            if (inputOptionHoldInfo != null && inputOptionHoldInfo.Count > 0)
            {
                Dictionary<String, CommonMarketInfo> marketDictionary = TradeUtility.getInstance().GetMarketData();
                Dictionary<String, CommonSecMarketInfo> marketSecDictionary = TradeUtility.getInstance().GetMarketSecData();
                foreach (CommonHoldInfo holdTable in inputOptionHoldInfo)
                {
                    // Skips only positions whose held and enabled amounts are both zero.
                    if (holdTable.HoldAmount != holdTable.EnableAmount || holdTable.EnableAmount != 0)
                    {
                        // Option rows use EnableAmount as both total and free, and
                        // CollapsedComboBox true marks them as option rows.
                        OpenInterestModel model = new OpenInterestModel()
                        {
                            FuturesContractCode = holdTable.OptionCode,
                            FuturesContractName = holdTable.OptionName,
                            CategoryCode = holdTable.StockCode,
                            OptionMonth = holdTable.ExerciseDate.ToString(),
                            TotalHoldAmount = holdTable.EnableAmount,
                            FreeHoldAmount = holdTable.EnableAmount,
                            OpenPositionAveragePrice = holdTable.OptCostPrice.ToString("0.0000"),
                            NewPrice = holdTable.LastPrice.ToString("0.0000"),
                            CollapsedComboBox = true,
                            CollapsedTextBlock = false,
                            OperatorButtonText = SELECTED_TEXT,
                            StrategyName = "无"
                        };
                        // Quote Greeks seed both the row values and the per-unit Single values.
                        // Missing quote fields become 0.0000.
                        if (marketDictionary.Count > 0 && marketDictionary.ContainsKey(model.FuturesContractCode))
                        {
                            CommonMarketInfo cmi = marketDictionary[model.FuturesContractCode];
                            //最新价
                            model.NewPrice = cmi.LastPrice.ToString("0.0000");
                            //波动率
                            model.Volatility = cmi.yinBo == null ? "0.0000" : ObvaVelUtils.StringToDouble(cmi.yinBo).ToString("0.0000");
                            //计算希腊字母
                            model.Delta = cmi.delta == null ? "0.0000" : ObvaVelUtils.StringToDouble(cmi.delta).ToString("0.0000");
                            model.Gamma = cmi.gamma == null ? "0.0000" : ObvaVelUtils.StringToDouble(cmi.gamma).ToString("0.0000");
                            model.Vega = cmi.vega == null ? "0.0000" : ObvaVelUtils.StringToDouble(cmi.vega).ToString("0.0000");
                            model.Theta = cmi.theta == null ? "0.0000" : ObvaVelUtils.StringToDouble(cmi.theta).ToString("0.0000");
                            model.SingleDelta = model.Delta;
                            model.SingleGamma = model.Gamma;
                            model.SingleVega = model.Vega;
                            model.SingleTheta = model.Theta;
                            model.PrevDelta = model.Delta;
                        }
                        // Price step of each option, looked up from its contract information.
                        string tempOptPriceStep = TradeUtility.getInstance().GetSingleOptionInfo(holdTable.OptionCode).opt_price_step;
                        model.OptPriceStep = ObvaVelUtils.StringToDouble(tempOptPriceStep);

                        // Position type '0' is buy. Types '1' and '2' are both sell. Any other
                        // type leaves DirectionType unset.
                        switch (holdTable.OptholdType)
                        {
                            case '0':
                                model.DirectionType = "1";
                                break;
                            case '1':
                            case '2':
                                model.DirectionType = "2";
                                break;
                        }

                        // The identity built from code and direction must match the scheme used
                        // for chosen legs, which the add, delete and refresh lookups rely on.
                        model.UniqueIdentification = model.FuturesContractCode + model.DirectionType;
                        CurrentOpenInterestModels.Add(model);
                    }
                }

                // Strategies under the option trading operator determine option commitments, using
                // the same record and hedge rules as the stock pass.
                List<Strategy> strategyList = ClientStrategyCRUD.LoadStrategyList(CommonFields.currentTradeLoginOperator().OperatorNo);
                if (strategyList != null && strategyList.Count > 0)
                {
                    Dictionary<String, List<StrategyRecord>> strategyRecordDictionary = new Dictionary<string, List<StrategyRecord>>();
                    Dictionary<String, List<StrategyRecordHedge>> strategyRecordHedgeDictionary = new Dictionary<string, List<StrategyRecordHedge>>();
                    foreach (Strategy strategy in strategyList)
                    {
                        var tempStrategyRecordList = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(strategy.strategy_id);
                        var tempStrategyRecordHedgeList = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(strategy.strategy_id);
                        strategyRecordDictionary.Add(strategy.strategy_id.ToString(), tempStrategyRecordList);
                        strategyRecordHedgeDictionary.Add(strategy.strategy_id.ToString(), tempStrategyRecordHedgeList);
                    }
                    foreach (OpenInterestModel openInterestModel in CurrentOpenInterestModels)
                    {
                        // Stock rows are skipped here because their commitments were already taken
                        // from the securities-account strategies.
                        if (!(openInterestModel.CategoryCode == openInterestModel.FuturesContractCode))
                        {
                            StringBuilder sb = new StringBuilder();
                            int buyChooseHoldAmount = 0;
                            int saleChooseHoldAmount = 0;
                            foreach (KeyValuePair<string, List<StrategyRecord>> item in strategyRecordDictionary)
                            {
                                if (item.Value.Where(item_ => item_.option_code == openInterestModel.FuturesContractCode && item_.entrust_bs == int.Parse(openInterestModel.DirectionType) && item_.choose_hold_amount > 0).FirstOrDefault() != null)
                                {
                                    int tempNormalChooseHoldAmount = 0;
                                    var tempRecordHedge = (strategyRecordHedgeDictionary[item.Key] == null ? null : strategyRecordHedgeDictionary[item.Key].Where(item_ => item_.option_code == openInterestModel.FuturesContractCode && item_.entrust_bs != int.Parse(openInterestModel.DirectionType) && item_.choose_hold_amount > 0).FirstOrDefault());
                                    if (tempRecordHedge != null)
                                    {
                                        var tempRecord = item.Value.Where(item_ => item_.option_code == openInterestModel.FuturesContractCode && item_.entrust_bs == int.Parse(openInterestModel.DirectionType) && item_.choose_hold_amount > 0).FirstOrDefault();
                                        tempNormalChooseHoldAmount = tempRecord.choose_hold_amount - tempRecordHedge.choose_hold_amount;
                                        switch (tempRecordHedge.entrust_bs)
                                        {
                                            case 2:
                                                buyChooseHoldAmount += tempNormalChooseHoldAmount;
                                                break;
                                            case 1:
                                                saleChooseHoldAmount += tempNormalChooseHoldAmount;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        tempNormalChooseHoldAmount = item.Value.Where(item_ => item_.option_code == openInterestModel.FuturesContractCode && item_.entrust_bs == int.Parse(openInterestModel.DirectionType) && item_.choose_hold_amount > 0).FirstOrDefault().choose_hold_amount;
                                        switch (item.Value.Where(item_ => item_.option_code == openInterestModel.FuturesContractCode && item_.entrust_bs == int.Parse(openInterestModel.DirectionType) && item_.choose_hold_amount > 0).FirstOrDefault().entrust_bs)
                                        {
                                            case 1:
                                                buyChooseHoldAmount += tempNormalChooseHoldAmount;
                                                break;
                                            case 2:
                                                saleChooseHoldAmount += tempNormalChooseHoldAmount;
                                                break;
                                        }
                                    }
                                    sb.Append(item.Value.Where(item_ => item_.option_code == openInterestModel.FuturesContractCode && item_.entrust_bs == int.Parse(openInterestModel.DirectionType) && item_.choose_hold_amount > 0).FirstOrDefault().strategy_name + " " + tempNormalChooseHoldAmount.ToString() + "手，");
                                }
                            }
                            String tempStr = sb.ToString();
                            if (tempStr.Length > 0)
                            {
                                switch (int.Parse(openInterestModel.DirectionType))
                                {
                                    case 1:
                                        openInterestModel.FreeHoldAmount = openInterestModel.TotalHoldAmount - buyChooseHoldAmount;
                                        break;
                                    case 2:
                                        openInterestModel.FreeHoldAmount = openInterestModel.TotalHoldAmount - saleChooseHoldAmount;
                                        break;
                                }
                                openInterestModel.StrategyName = tempStr.Substring(0, tempStr.Length - 1);
                            }
                            if (openInterestModel.FreeHoldAmount > openInterestModel.TotalHoldAmount) openInterestModel.FreeHoldAmount = openInterestModel.TotalHoldAmount;
                        }
                    }
                }
                // Every current row is included, stock rows too, so their codes are part of the
                // option quote filter.
                foreach (OpenInterestModel oneOpenInterestModel in CurrentOpenInterestModels)
                {
                    model_codes.Add(oneOpenInterestModel.FuturesContractCode);
                }
            }
            if (model_codes.Count > 0)
            {
                //本来想用二个过滤字段的，后来发现组合查询时，数据补推不全，因此修正为一个字段的过滤
                var Optionfilter = new CommonOptionMarketFilter() { Id = "AddStrategic", Optionlist = model_codes };
                // Removing before adding keeps UpdateData attached at most once to this filter's
                // event.
                Optionfilter.EventName -= UpdateData;
                Optionfilter.EventName += UpdateData;
                TradeUtility.getInstance().GetAllOptionMarketByFilter(Optionfilter);
            }
        }

        /// <summary>
        /// 编写组合策略下方的列表数据
        /// </summary>
        private void InitNewOpenInterestModels()
        {
            // Resets the chosen list and sets the new-strategy labels and accounts. In edit mode
            // it then rebuilds each stored record as a leg: netted amount, holding link, freshly
            // priced Greeks and totals.
            if (ChosenOpenInterestModels == null) ChosenOpenInterestModels = new ObservableCollection<OpenInterestModel>();
            ChosenOpenInterestModels.Clear();
            WindowTitle = "新增策略";
            StrategyNameLabel = "新策略命名：";
            DateLabel = "创建时间：";
            this.StrategicSummaryModel.OptionAccount = CommonFields.currentTradeLoginOperator().OperatorNo;
            // The stock account is left empty when no securities operator is logged in.
            this.StrategicSummaryModel.StockAccount = (CommonFields.currentSecTradeLoginOperator() == null) ? "" : CommonFields.currentSecTradeLoginOperator().OperatorNo;
            this.StrategicSummaryModel.CreateOrUpdateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            NewStrategyWindowWidth = 1271;
            // The edit path reads the header and records of SelectedStrategicModel.StrategicNo and
            // overrides the labels and width.
            if (IsEditOperate)
            {
                WindowTitle = "修改策略";
                StrategyNameLabel = "策略命名：";
                DateLabel = "修改时间：";
                NewStrategyWindowWidth = 1391;
                Strategy strategy = ClientStrategyCRUD.SelectStrategyByStrategyId(SelectedStrategicModel.StrategicNo);
                List<StrategyRecord> strategyRecords = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(SelectedStrategicModel.StrategicNo);
                this.StrategicSummaryModel.StrategyName = strategy.strategy_name;
                this.StrategicSummaryModel.StrategyNo = strategy.strategy_id;
                this.StrategicSummaryModel.StrategicExpireDate = strategy.strategic_expire_date.ToString("yyyy-MM-dd");
                this.StrategicSummaryModel.CreateOrUpdateTime = strategy.create_time;
                Dictionary<String, CommonMarketInfo> marketDictionary = TradeUtility.getInstance().GetMarketData();
                Dictionary<String, CommonSecMarketInfo> marketSecDictionary = TradeUtility.getInstance().GetMarketSecData();
                // Hedge records are keyed as strategy id, code and direction joined by "-". Add
                // throws on a repeated key.
                var tempStrategyRecordHedgeList = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(SelectedStrategicModel.StrategicNo);
                Dictionary<String, StrategyRecordHedge> tempRecordHedgeDic = new Dictionary<string, StrategyRecordHedge>();
                foreach (var item in tempStrategyRecordHedgeList)
                {
                    tempRecordHedgeDic.Add(item.strategy_id.ToString() + "-" + item.option_code + "-" + item.entrust_bs.ToString(), item);
                }
                foreach (StrategyRecord strategyRecord in strategyRecords)
                {
                    OpenInterestModel openInterestModel = new OpenInterestModel();
                    openInterestModel.RecordId = strategyRecord.record_id;
                    openInterestModel.FuturesContractCode = strategyRecord.option_code;
                    openInterestModel.FuturesContractName = strategyRecord.option_name;
                    openInterestModel.EntrustToken = strategyRecord.entrust_token;
                    openInterestModel.CategoryName = strategyRecord.category_name;
                    openInterestModel.CategoryCode = strategyRecord.category_code;
                    openInterestModel.DirectionType = strategyRecord.entrust_bs.ToString();
                    openInterestModel.UniqueIdentification = openInterestModel.FuturesContractCode + openInterestModel.DirectionType;
                    openInterestModel.TheoryHoldAmount = strategyRecord.theory_hold_amount;
                    openInterestModel.ChooseHoldAmount = strategyRecord.choose_hold_amount;
                    openInterestModel.IsPriority = (strategyRecord.is_priority == 1);
                    openInterestModel.OpenPositionAveragePrice = strategyRecord.opt_cost_price.ToString("0.0000");
                    // Opposite direction used to find a hedge: 1 maps to 2, and any other value
                    // maps to 1.
                    int reverseEntrustBs = 1;
                    if (strategyRecord.entrust_bs == 1)
                    {
                        reverseEntrustBs = 2;
                    }
                    // A hedge on the opposite side reduces the displayed amount. For example,
                    // stored 5 with a hedge of 2 shows 3.
                    if (tempRecordHedgeDic.ContainsKey(strategyRecord.strategy_id.ToString() + "-" + strategyRecord.option_code + "-" + reverseEntrustBs.ToString()))
                    {
                        openInterestModel.ChooseHoldAmount = openInterestModel.ChooseHoldAmount - tempRecordHedgeDic[strategyRecord.strategy_id.ToString() + "-" + strategyRecord.option_code + "-" + reverseEntrustBs.ToString()].choose_hold_amount;
                    }
                    // The Greeks multiplier uses the stored, un-netted choose_hold_amount, signed
                    // by direction: buy is positive and sell is negative. Any other direction code
                    // leaves it at 0, which zeroes every Greek for the row. The per-unit Greeks
                    // take the same sign.
                    var tempMultiple = 0;
                    // +1 for buy and -1 for sell, applied to the per-unit Greeks.
                    var tempDirectionFlag = 0;
                    switch (strategyRecord.entrust_bs.ToString())
                    {
                        case "1":
                            tempDirectionFlag = 1;
                            tempMultiple = strategyRecord.choose_hold_amount;
                            break;
                        case "2":
                            tempDirectionFlag = -1;
                            tempMultiple = -strategyRecord.choose_hold_amount;
                            break;
                    }
                    // Links the stored leg to its holding row by code and direction, so the row
                    // shows the cancel text and the two free amounts stay paired.
                    OpenInterestModel realOpenInterestModel = CurrentOpenInterestModels.Where(item => item.FuturesContractCode == strategyRecord.option_code && item.DirectionType == strategyRecord.entrust_bs.ToString()).FirstOrDefault();
                    if (realOpenInterestModel != null)
                    {
                        realOpenInterestModel.OperatorButtonText = CANCEL_SELECTED_TEXT;
                        if (OptionMonths != null)
                            OptionMonths.Add(openInterestModel.UniqueIdentification, strategyRecord.option_month);
                        // The holding's free amount already excludes this strategy's own
                        // commitment.
                        openInterestModel.FreeHoldAmount = realOpenInterestModel.FreeHoldAmount;
                        if (strategyRecord.choose_hold_amount > 0)
                        {
                            openInterestModel.NewPrice = realOpenInterestModel.NewPrice;
                            openInterestModel.Volatility = realOpenInterestModel.Volatility;
                            openInterestModel.MinChooseHoldAmount = 0;
                            // Max adds the leg's netted amount back to the holding's free amount,
                            // so the leg can be edited up to the whole uncommitted quantity. For
                            // example, free 2 and chosen 3 give max 5.
                            openInterestModel.MaxChooseHoldAmount = realOpenInterestModel.FreeHoldAmount + openInterestModel.ChooseHoldAmount;
                            openInterestModel.OptPriceStep = realOpenInterestModel.OptPriceStep;
                        }
                        else
                        {
                            // A leg with zero chosen amount can grow only into the free amount,
                            // and only when an option quote exists.
                            if (marketDictionary.Count > 0 && marketDictionary.ContainsKey(openInterestModel.FuturesContractCode))
                            {
                                openInterestModel.MinChooseHoldAmount = 0;
                                openInterestModel.MaxChooseHoldAmount = realOpenInterestModel.FreeHoldAmount;
                                CommonMarketInfo cmi = marketDictionary[openInterestModel.FuturesContractCode];
                                //开仓均价
                                openInterestModel.OpenPositionAveragePrice = strategyRecord.opt_cost_price.ToString("0.0000");
                                //最新价
                                openInterestModel.NewPrice = cmi.LastPrice.ToString();
                                //波动率
                                openInterestModel.Volatility = cmi.yinBo;
                                string tempOptPriceStep = TradeUtility.getInstance().GetSingleOptionInfo(openInterestModel.FuturesContractCode).opt_price_step;
                                openInterestModel.OptPriceStep = ObvaVelUtils.StringToDouble(tempOptPriceStep);
                            }
                        }
                        // Option legs with a quote are repriced: implied volatility is solved from
                        // the last price, then Greeks are computed from it.
                        if (openInterestModel.FuturesContractCode != openInterestModel.CategoryCode && marketDictionary.ContainsKey(openInterestModel.FuturesContractCode))
                        {
                            // Only reached once the contract has a quote in the option quote
                            // dictionary.
                            CommonMarketInfo tempMarket = marketDictionary[openInterestModel.FuturesContractCode];
                            // The underlying price comes from the securities quote of the record's
                            // category code.
                            double tempCategoryValue = ObvaVelUtils.StringToDouble(TradeUtility.getInstance().GetSingleSecMarketInfo(strategyRecord.category_code).last_price);
                            int tempEndDate = tempMarket.ExeEndDate;
                            DateTime tempNowDate = DateTime.Now.Date;
                            // Year fraction: days to exercise end, minus d_expirationTime, plus
                            // one, divided by 365. For example, 30 days with d_expirationTime 1
                            // gives 30/365, about 0.0822.
                            double out_day = ((DateTime.ParseExact(tempEndDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture) - tempNowDate).Days - SelectedStrategicModel.d_expirationTime + 1) / 365.0;
                            // 'C' uses the call formulas. Every other option type uses the put
                            // formulas.
                            if (tempMarket.OptionType == 'C')
                            {
                                double impliedVolatility = TradeUtility.getInstance().InverseVolCall(tempCategoryValue, tempMarket.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, out_day, tempMarket.LastPrice, _FloatTop, _FloatFloor, SelectedStrategicModel.d_dividend);
                                double delta = TradeUtility.getInstance().CalcDeltaCall(tempCategoryValue, tempMarket.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend);
                                double gamma = TradeUtility.getInstance().CalcGamMaCall(tempCategoryValue, tempMarket.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend);
                                double vega = TradeUtility.getInstance().CalcVegaCall(tempCategoryValue, tempMarket.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend);
                                double theta = TradeUtility.getInstance().CalcThetaCall(tempCategoryValue, tempMarket.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend);
                                // Single values keep only the direction sign, while the totals
                                // below multiply by the signed stored amount.
                                openInterestModel.SingleDelta = (delta * tempDirectionFlag).ToString("f4");
                                openInterestModel.SingleGamma = (gamma * tempDirectionFlag).ToString("f4");
                                openInterestModel.SingleVega = (vega * tempDirectionFlag).ToString("f4");
                                openInterestModel.SingleTheta = (theta * tempDirectionFlag).ToString("f4");
                                openInterestModel.Delta = (delta * tempMultiple).ToString("f4");
                                openInterestModel.Gamma = (gamma * tempMultiple).ToString("f4");
                                openInterestModel.Theta = (theta * tempMultiple).ToString("f4");
                                openInterestModel.Vega = (vega * tempMultiple).ToString("f4");
                            }
                            else
                            {
                                double impliedVolatility = TradeUtility.getInstance().InverseVolPut(tempCategoryValue, tempMarket.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, out_day, tempMarket.LastPrice, _FloatTop, _FloatFloor, SelectedStrategicModel.d_dividend);
                                double delta = TradeUtility.getInstance().CalcDeltaPut(tempCategoryValue, tempMarket.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend);
                                double gamma = TradeUtility.getInstance().CalcGamMaPut(tempCategoryValue, tempMarket.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend);
                                double vega = TradeUtility.getInstance().CalcVegaPut(tempCategoryValue, tempMarket.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend);
                                double theta = TradeUtility.getInstance().CalcThetaPut(tempCategoryValue, tempMarket.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend);
                                openInterestModel.SingleDelta = (delta * tempDirectionFlag).ToString("f4");
                                openInterestModel.SingleGamma = (gamma * tempDirectionFlag).ToString("f4");
                                openInterestModel.SingleVega = (vega * tempDirectionFlag).ToString("f4");
                                openInterestModel.SingleTheta = (theta * tempDirectionFlag).ToString("f4");
                                openInterestModel.Delta = (delta * tempMultiple).ToString("f4");
                                openInterestModel.Gamma = (gamma * tempMultiple).ToString("f4");
                                openInterestModel.Theta = (theta * tempMultiple).ToString("f4");
                                openInterestModel.Vega = (vega * tempMultiple).ToString("f4");
                            }
                        }
                        else if (openInterestModel.FuturesContractCode == openInterestModel.CategoryCode)
                        {
                            // A stock leg needs a securities quote for its code, because the
                            // dictionary indexer throws when the key is absent.
                            CommonSecMarketInfo cmi = marketSecDictionary[openInterestModel.FuturesContractCode];
                            //最新价
                            openInterestModel.NewPrice = cmi.last_price;
                            //波动率  (暂时设为"0.0000")
                            openInterestModel.Volatility = "0";
                            //计算希腊字母
                            openInterestModel.Delta = (openInterestModel.ChooseHoldAmount * 0.0001).ToString("0.0000");
                            openInterestModel.Gamma = "0";
                            openInterestModel.Vega = "0";
                            openInterestModel.Theta = "0";
                            openInterestModel.SingleDelta = "0.0001";
                            openInterestModel.SingleGamma = "0";
                            openInterestModel.SingleVega = "0";
                            openInterestModel.SingleTheta = "0";
                            // Same fixed price step as stock legs added through AddStock.
                            openInterestModel.OptPriceStep = 0.0001;
                        }
                    }
                    else
                    {
                        //合约FreeHoldAmount为0.没有现存持仓量，但以前定义了策略
                        openInterestModel.FreeHoldAmount = strategyRecord.theory_hold_amount;
                        //还未选入的合约
                        if (marketDictionary.Count > 0 && marketDictionary.ContainsKey(openInterestModel.FuturesContractCode))
                        {
                            //_MaxChooseHoldAmount表示：已选入的头寸不能进行编辑
                            if (OptionMonths != null)
                                OptionMonths.Add(openInterestModel.UniqueIdentification, strategyRecord.option_month);
                            // Legs with no holding row but an option quote get zero limits and
                            // zero free amount, so their quantity cannot be changed.
                            openInterestModel.MaxChooseHoldAmount = 0;
                            openInterestModel.MinChooseHoldAmount = 0;
                            openInterestModel.FreeHoldAmount = 0;
                            CommonMarketInfo cmi = marketDictionary[openInterestModel.FuturesContractCode];
                            //最新价
                            openInterestModel.OpenPositionAveragePrice = strategyRecord.opt_cost_price.ToString("0.0000");
                            openInterestModel.NewPrice = cmi.LastPrice.ToString("0.0000");
                            //波动率
                            openInterestModel.Volatility = cmi.yinBo;
                            //计算希腊字母
                            double tempCategoryValue = ObvaVelUtils.StringToDouble(TradeUtility.getInstance().GetSingleSecMarketInfo(strategyRecord.category_code).last_price);
                            int tempEndDate = cmi.ExeEndDate;
                            DateTime tempNowDate = DateTime.Now.Date;
                            // Same year-fraction formula as for legs that have a holding.
                            double out_day = ((DateTime.ParseExact(tempEndDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture) - tempNowDate).Days - SelectedStrategicModel.d_expirationTime + 1) / 365.0;
                            if (cmi.OptionType == 'C')
                            {
                                // Only the total Greeks are set in this branch; the per-unit
                                // Single values remain as initialised.
                                double impliedVolatility = TradeUtility.getInstance().InverseVolCall(tempCategoryValue, cmi.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, out_day, cmi.LastPrice, _FloatTop, _FloatFloor, SelectedStrategicModel.d_dividend);
                                openInterestModel.Delta = (TradeUtility.getInstance().CalcDeltaCall(tempCategoryValue, cmi.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend) * tempMultiple).ToString("f4");
                                openInterestModel.Gamma = (TradeUtility.getInstance().CalcGamMaCall(tempCategoryValue, cmi.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend) * tempMultiple).ToString("f4");
                                openInterestModel.Theta = (TradeUtility.getInstance().CalcThetaCall(tempCategoryValue, cmi.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend) * tempMultiple).ToString("f4");
                                openInterestModel.Vega = (TradeUtility.getInstance().CalcVegaCall(tempCategoryValue, cmi.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend) * tempMultiple).ToString("f4");
                            }
                            else
                            {
                                double impliedVolatility = TradeUtility.getInstance().InverseVolPut(tempCategoryValue, cmi.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, out_day, cmi.LastPrice, _FloatTop, _FloatFloor, SelectedStrategicModel.d_dividend);
                                openInterestModel.Delta = (TradeUtility.getInstance().CalcDeltaPut(tempCategoryValue, cmi.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend) * tempMultiple).ToString("f4");
                                openInterestModel.Gamma = (TradeUtility.getInstance().CalcGamMaPut(tempCategoryValue, cmi.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend) * tempMultiple).ToString("f4");
                                openInterestModel.Theta = (TradeUtility.getInstance().CalcThetaPut(tempCategoryValue, cmi.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend) * tempMultiple).ToString("f4");
                                openInterestModel.Vega = (TradeUtility.getInstance().CalcVegaPut(tempCategoryValue, cmi.ExercisePrice, SelectedStrategicModel.d_riskFreeRate, impliedVolatility, out_day, SelectedStrategicModel.d_dividend) * tempMultiple).ToString("f4");
                            }
                            string tempOptPriceStep = TradeUtility.getInstance().GetSingleOptionInfo(openInterestModel.FuturesContractCode).opt_price_step;
                            openInterestModel.OptPriceStep = ObvaVelUtils.StringToDouble(tempOptPriceStep);
                        }
                        else if (marketSecDictionary.Count > 0 && marketSecDictionary.ContainsKey(openInterestModel.FuturesContractCode))
                        {
                            // A stock leg with no holding row gets no upper bound.
                            openInterestModel.MaxChooseHoldAmount = Int64.MaxValue;
                            openInterestModel.MinChooseHoldAmount = 0;
                            CommonSecMarketInfo cmi = marketSecDictionary[openInterestModel.FuturesContractCode];
                            //最新价
                            openInterestModel.NewPrice = cmi.last_price;
                            //波动率  (暂时设为"0.0000")
                            openInterestModel.Volatility = "0";
                            //计算希腊字母
                            openInterestModel.Delta = (openInterestModel.ChooseHoldAmount * 0.0001).ToString("0.0000");
                            openInterestModel.Gamma = "0";
                            openInterestModel.Vega = "0";
                            openInterestModel.Theta = "0";
                            openInterestModel.OptPriceStep = 0.0001;
                        }
                    }
                    // Codes returned by GetOptionType are counted as stock shares. Everything else
                    // is counted as option units by direction, using the stored amount before
                    // hedge netting.
                    if (TradeUtility.getInstance().GetOptionType().Contains(strategyRecord.option_code))
                    {
                        StrategicSummary[0].StockTotalCash = StrategicSummary[0].StockTotalCash + strategyRecord.choose_hold_amount;
                    }
                    else
                    {

                        StrategicSummary[0].TotalCash = StrategicSummary[0].TotalCash + strategyRecord.choose_hold_amount;
                        switch (openInterestModel.DirectionType)
                        {
                            case "1":
                                StrategicSummary[0].BuyTotalCash = StrategicSummary[0].BuyTotalCash + strategyRecord.choose_hold_amount;
                                break;
                            case "2":
                                StrategicSummary[0].SaleTotalCash = StrategicSummary[0].SaleTotalCash + strategyRecord.choose_hold_amount;
                                break;
                        }
                    }
                    // The Greek totals accumulate each leg's values as set above, which may be
                    // zero when no quote was found.
                    StrategicSummary[0].DeltaTotal = CalculateTotalVal(StrategicSummary[0].DeltaTotal, openInterestModel.Delta);
                    StrategicSummary[0].GammaTotal = CalculateTotalVal(StrategicSummary[0].GammaTotal, openInterestModel.Gamma);
                    StrategicSummary[0].VegaTotal = CalculateTotalVal(StrategicSummary[0].VegaTotal, openInterestModel.Vega);
                    StrategicSummary[0].ThetaTotal = CalculateTotalVal(StrategicSummary[0].ThetaTotal, openInterestModel.Theta);

                    // The netted amount becomes the baseline for the focus and update handlers.
                    openInterestModel.PrevChooseHoldAmount = openInterestModel.ChooseHoldAmount;
                    ChosenOpenInterestModels.Add(openInterestModel);

                    if (OptionCategoryModels != null)
                    {
                        // Collects each distinct non-null category so that the stock legs of those
                        // categories can be recognised below.
                        if (!OptionCategoryModels.Select(item => item.CategoryCode).ToList().Contains(strategyRecord.category_code) && strategyRecord.category_code != null)
                        {
                            OptionCategoryModels.Add(new OptionCategoryModel()
                            {
                                CategoryCode = strategyRecord.category_code
                            });
                        }
                    }

                }
                // A leg whose own code is one of the categories is displayed as a stock leg. Its
                // CollapsedComboBox value then decides how DeleteOneStrategy and the stock
                // commands treat it.
                List<string> tempStrList = OptionCategoryModels.Select(item => item.CategoryCode).ToList();
                //上次操作（修改或新增）的记录展现
                foreach (OpenInterestModel item in ChosenOpenInterestModels)
                {
                    bool tempCollapsedValue = tempStrList.Contains(item.FuturesContractCode);
                    item.CollapsedTextBlock = tempCollapsedValue;
                    item.CollapsedComboBox = !tempCollapsedValue;
                    if (tempCollapsedValue)
                    {
                        item.SelectedOptionCategoryModel = OptionCategoryModels.Where(item_ => item_.CategoryCode == item.FuturesContractCode).FirstOrDefault();
                    }
                }
                // Selects the first leg. Indexing 0 throws when the stored strategy has no
                // records.
                selectedNewOpenInterestModel = ChosenOpenInterestModels[0];
                // Publishes with ackType UpdateWidth to the view's handler id.
                UcfContext.EventAggregator.Publish<int>(0, ackType: "UpdateWidth", handlerId: AddStrategyView.currentHandleId);
                OperateButtonIsEnabled = true;
            }
        }

        /// <summary>
        /// Option quote handler. Holding rows receive price, volatility and per-unit Greeks. Chosen
        /// legs receive only price and volatility, so their Greeks change only through the quantity
        /// commands or RefreshGreek.
        /// </summary>
        private void UpdateData(CommonMarketInfo value)
        {
            //first update current account data
            if (CurrentOpenInterestModels != null && CurrentOpenInterestModels.Count > 0)
            {
                //报价单中的期权行权价和代码以及客户的持仓品种进行比对，如果交易所品种代码一致，那么更新该代码的价格和希腊字母的信息
                #region way 1

                foreach (OpenInterestModel model in CurrentOpenInterestModels)
                {
                    // Both directions of a code match, so buy and sell rows of one option receive
                    // the same quote.
                    if (value.OptionCode.Equals(model.FuturesContractCode))
                    {
                        //最新价
                        model.NewPrice = value.LastPrice.ToString("0.0000");
                        //最新波动率
                        model.Volatility = ObvaVelUtils.StringToDouble(value.yinBo).ToString("0.0000");
                        //Delta
                        model.Delta = ObvaVelUtils.StringToDouble(value.delta).ToString("0.0000");
                        //Gamma
                        model.Gamma = ObvaVelUtils.StringToDouble(value.gamma).ToString("0.0000");
                        //Vega
                        model.Vega = ObvaVelUtils.StringToDouble(value.vega).ToString("0.0000");
                        //Theta
                        model.Theta = ObvaVelUtils.StringToDouble(value.theta).ToString("0.0000");
                        // Per-unit values are refreshed here so that RefreshGreek can later scale
                        // them by each leg's amount.
                        model.SingleDelta = model.Delta;
                        model.SingleGamma = model.Gamma;
                        model.SingleVega = model.Vega;
                        model.SingleTheta = model.Theta;
                    }
                }

                #endregion
            }
            //second update chosen account data
            if (ChosenOpenInterestModels != null && ChosenOpenInterestModels.Count > 0)
            {
                //报价单中的期权行权价和代码以及客户的持仓品种进行比对，如果交易所品种代码一致，那么更新该代码的价格和希腊字母的信息
                #region way 1

                foreach (OpenInterestModel model in ChosenOpenInterestModels)
                {
                    // Chosen legs keep their scaled Greeks and take only the new price and
                    // volatility.
                    if (value.OptionCode.Equals(model.FuturesContractCode))
                    {
                        //最新价
                        model.NewPrice = value.LastPrice.ToString("0.0000");
                        //最新波动率
                        model.Volatility = ObvaVelUtils.StringToDouble(value.yinBo).ToString("0.0000");
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// Stock-leg counterpart of IsValueIncremented, set by the stock spin commands and cleared
        /// by the stock focus handlers.
        /// </summary>
        private bool StockIsValueIncremented = false;

        /// <summary>
        /// Parses both strings, treating null as 0. Type -1 subtracts, 1 adds, and any other value
        /// returns the total unchanged. The result has four decimals: "1.2500" plus "-0.5230" gives
        /// "0.7270", and with -1 it gives "1.7730".
        /// </summary>
        private static string CalculateTotalVal(string totalStr, string plusMumStr, int type = 1)
        {
            double newTotalValue = (totalStr == null ? 0.0 : ObvaVelUtils.StringToDouble(totalStr)), plusMumStrVal = (plusMumStr == null ? 0.0 : ObvaVelUtils.StringToDouble(plusMumStr));
            switch (type)
            {
                case -1:
                    {
                        newTotalValue -= plusMumStrVal;
                        break;
                    }
                case 1:
                    {
                        newTotalValue += plusMumStrVal;
                        break;
                    }
            }
            return newTotalValue.ToString("0.0000");
        }
    }
}
