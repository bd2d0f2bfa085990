/*
 * Turns the legs of a strategic portfolio into one-key order rows, handling stock legs and option
 * legs separately, and submits them together. The constructor creates the view model and
 * subscribes to the event aggregator under a fixed handle id. It then fills the rows from the
 * portfolio's open-interest rows, current holdings and market snapshots, and registers for option
 * and securities ticks. The tick handlers and the message handler move their work onto the UI
 * dispatcher. They share the view model's two price caches, keyed by code and direction, which the
 * order-type selector reads to swap the displayed counterparty price. The click handler validates
 * the checked rows and sends option and stock orders; if any entry returns a nonzero error number,
 * it passes the results to UpdateBackStrategies.
 */
using StrategicPortfolioTrading;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// StrategiesPut.xaml 的交互逻辑
    /// </summary>
    public partial class StrategiesPut : HsWindow,IHandle<Dictionary<String, Object>>
    {
        /// <summary>
        /// One id serves several roles: the aggregator subscription, the src_page_id filter in
        /// MsgHandle, the option quote filter id (with "_Sec" appended for securities), and the id
        /// released when the window closes.
        /// </summary>
        private string currentHandleId = "StrategiesPut";
        public StrategiesPutViewModel strategiesPutViewModel;
        /// <summary>
        /// Rebuilt on every updateCodeList call from all rows, stock and option alike, and handed
        /// to the option quote filter.
        /// </summary>
        private List<string> currentCodeList = new List<string>();
        /// <summary>
        /// Display mode for CompetitorsOnePrice. 0 shows the first ask or bid, 1 shows the last
        /// price, and 2 leaves the shown value as it is. Only the order-type selector changes it.
        /// </summary>
        private int refreashMarketInfoFlag = 0;
        /// <summary>
        /// Set to 2 only while OneDataCheck_Unchecked clears AllCheckBox, so that
        /// AllCheckBox_Unchecked does not uncheck every row.
        /// </summary>
        private int checkFlag = 1;
        public string strategyName="";
        /// <summary>
        /// Stays -1 until initData copies the strategy number. It is used in the submission id and
        /// in UpdateStrategies and UpdateBackStrategies.
        /// </summary>
        public int strategyNo = -1;
        public StrategiesPut(StrategicModel strategicModel)
        {
            InitializeComponent();
            strategiesPutViewModel = new StrategiesPutViewModel();
            this.DataContext = strategiesPutViewModel;
            // Subscribing here makes MsgHandle reachable. StrategyOneKeyOrder_Closed undoes the
            // subscription.
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
            this.Closed += StrategyOneKeyOrder_Closed;
            // The totals holder must exist before initData, because initData writes the ETF and
            // stock totals into it.
            strategiesPutViewModel.OneKeyTotalNumInfo = new TotalNum();
            strategiesPutViewModel.RefreashMarketInfo = new RefreashMarketInfo();
            // These visibility defaults match order-type index 0, which is the same as
            // refreashMarketInfoFlag starting at 0.
            strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Visible;
            strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Collapsed;
            strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Collapsed;
            initData(strategicModel);
            // Runs after initData because it reads the row collection that initData assigns.
            updateCodeList();
        }


        /// <summary>
        /// Builds one row for each real open-interest row. Stock legs take their counterparty price
        /// from the securities snapshot and are capped by enable amount. Option legs take it from
        /// their own bid and ask fields and get only display holdings. The method then stores the
        /// rows and the per-kind totals.
        /// </summary>
        private void initData(StrategicModel strategicModel)
        {
            // Option holdings are fetched only when an option trade login exists. Otherwise
            // holdTables stays null and no option row gets holding figures.
            CommonOptionHoldTableFilter commonOptionHoldTableFilter = CommonFields.currentTradeLoginOperator() == null ? null
                : TradeUtility.getInstance().GetOptionTradeHoldList("StrategiesPut");
            List<CommonHoldTable> holdTables = CommonFields.currentTradeLoginOperator() == null ? null : commonOptionHoldTableFilter.HoldTables;
            Dictionary<String, CommonHoldTable> holdTableDic = new Dictionary<string, CommonHoldTable>();
            if (holdTables != null && holdTables.Count > 0)
            {
                foreach (CommonHoldTable item in holdTables)
                {
                    // The key is code, a hyphen and the hold type. A duplicate key keeps the last
                    // entry. Option rows look it up with their source direction minus one.
                    if (holdTableDic.ContainsKey(item.OptionCode + "-" + item.OptholdType))
                    {
                        holdTableDic[item.OptionCode + "-" + item.OptholdType] = item;
                    }
                    else
                    {
                        holdTableDic.Add(item.OptionCode + "-" + item.OptholdType, item);
                    }
                }
            }
            // Same pattern for the securities account, but keyed by code alone. Again a duplicate
            // code keeps the last entry.
            CommonOptionHoldTableFilter commonOptionHoldTableFilter1 = CommonFields.currentSecTradeLoginOperator() == null ? null
                : TradeUtility.getStockInstance().GetStockTradeHoldList("StrategiesPut");
            List<CommonHoldTable> holdSecTables = CommonFields.currentSecTradeLoginOperator() == null ? null : commonOptionHoldTableFilter1.HoldTables;
            Dictionary<String, CommonHoldTable> holdSecTableDic = new Dictionary<string, CommonHoldTable>();
            if (holdSecTables != null && holdSecTables.Count > 0)
            {
                foreach (CommonHoldTable item in holdSecTables)
                {
                    if (holdSecTableDic.ContainsKey(item.OptionCode))
                    {
                        holdSecTableDic[item.OptionCode] = item;
                    }
                    else
                    {
                        holdSecTableDic.Add(item.OptionCode, item);
                    }
                }
            }

            double totalETFAmount =0;
            double totalStockAmount = 0;
            // Both snapshots are read with the indexer below, so each leg's code must already be
            // present, or a KeyNotFoundException ends initData.
            Dictionary<string, CommonMarketInfo> commonMarketInfoDic = TradeUtility.getInstance().GetMarketData();
            Dictionary<string, CommonSecMarketInfo> commonSecMarketInfoDic = TradeUtility.getInstance().GetMarketSecData();

            System.Collections.ObjectModel.ObservableCollection<OneKeyStrategyModel> oneKeyStrategyModelCollection =
                new System.Collections.ObjectModel.ObservableCollection<OneKeyStrategyModel>();

            foreach(OpenInterestModel item in strategicModel.OpenInterests)
            {
                // Total and blank rows are display rows and produce no order.
                if(!item.IsTotalRow && !item.IsBlankRow)
                {
                    // CollapsedTextBlock selects a stock leg. It gets OptionCode equal to
                    // CategoryCode, both taken from FuturesContractCode. The tick handlers and
                    // OneKey_Click use that equality to tell stock rows from option rows.
                    if (item.CollapsedTextBlock)
                    {

                        OneKeyStrategyModel oneKeyStrategyModel = new OneKeyStrategyModel();
                        oneKeyStrategyModel.CategoryName = item.FuturesContractName;
                        oneKeyStrategyModel.CategoryCode = item.FuturesContractCode;
                        oneKeyStrategyModel.OptionMonth = item.OptionMonth;
                        // The direction is inverted: source 1 becomes 2 and any other value
                        // becomes 1. int.Parse throws if DirectionType is not an integer string.
                        if (int.Parse(item.DirectionType) == 1) {
                            oneKeyStrategyModel.DirectionType = 2;
                        }
                        else {
                            oneKeyStrategyModel.DirectionType = 1;
                        }
                        oneKeyStrategyModel.NowPrice = item.NewPrice.Equals("--") ? "0" : item.NewPrice;
                        oneKeyStrategyModel.AmountPerHand = "1";
                        oneKeyStrategyModel.OrderTotalAmount = item.ChooseHoldAmount;
                        oneKeyStrategyModel.OrderAmount = item.ChooseHoldAmount;
                        oneKeyStrategyModel.TheoryHoldAmount = item.TheoryHoldAmount;
                        oneKeyStrategyModel.ChooseHoldAmount = item.ChooseHoldAmount;
                        oneKeyStrategyModel.OrderAmountStrategy = item.ChooseHoldAmount;
                        oneKeyStrategyModel.PreSquarePrice = item.PreSquarePrice;
                        oneKeyStrategyModel.StrikePrice = "0";
                        oneKeyStrategyModel.OptionType = item.OptionType;
                        oneKeyStrategyModel.OptionCode = item.FuturesContractCode;
                        oneKeyStrategyModel.OptionName = item.FuturesContractName;
                        // "--" and null both become "0", so later numeric parsing of these fields
                        // gets a number.
                        oneKeyStrategyModel.SellOnePrice = item.SellOnePrice == null ||  item.SellOnePrice.Equals("--") ? "0" : item.SellOnePrice;
                        oneKeyStrategyModel.BuyOnePrice = item.BuyOnePrice == null ||item.BuyOnePrice.Equals("--") ? "0" : item.BuyOnePrice;
                        // Direction 1 takes the first ask price and amount as the counterparty
                        // quote; direction 2 takes the first bid.
                        if (oneKeyStrategyModel.DirectionType == 1)
                        {
                            oneKeyStrategyModel.CompetitorsOnePrice = commonSecMarketInfoDic[oneKeyStrategyModel.OptionCode].sale_price1;
                            oneKeyStrategyModel.CompetitorsOneAmount = commonSecMarketInfoDic[oneKeyStrategyModel.OptionCode].sale_amount1.ToString();

                        }
                        else
                        {
                            oneKeyStrategyModel.CompetitorsOnePrice = commonSecMarketInfoDic[oneKeyStrategyModel.OptionCode].buy_price1;
                            oneKeyStrategyModel.CompetitorsOneAmount = commonSecMarketInfoDic[oneKeyStrategyModel.OptionCode].buy_amount1.ToString();

                        }
                        // Stock rows use IntervalNum 100 and AmountPerHand "1"; option rows use 1
                        // and their own AmountPerHand.
                        oneKeyStrategyModel.IntervalNum = 100;
                        oneKeyStrategyModel.NowPrice = commonSecMarketInfoDic[oneKeyStrategyModel.OptionCode].last_price;
                        oneKeyStrategyModel.ModelType = item.ModelType;
                        oneKeyStrategyModel.StockType = "股票";
                        oneKeyStrategyModel.FrozenHold = "0";
                        oneKeyStrategyModel.HoldAmount = "0";
                        // A zero price step falls back to "0.001" for stock rows; option rows fall
                        // back to "0.0001".
                        oneKeyStrategyModel.OptPriceStep = item.OptPriceStep == 0 ? "0.001" : item.OptPriceStep.ToString();
                        // With a holding, the order amount is capped at the enable amount.
                        // Example: hold 1000, enable 600, chosen 800 gives FrozenHold "400" and an
                        // order amount of 600. With no holding, HoldAmount and FrozenHold stay
                        // "0", and OneKey_Click will then reject a checked stock row.
                        if (holdSecTableDic.ContainsKey(oneKeyStrategyModel.OptionCode))
                        {
                            CommonHoldTable commonHoldTable = holdSecTableDic[oneKeyStrategyModel.OptionCode];
                            oneKeyStrategyModel.HoldAmount = commonHoldTable.HoldAmount.ToString();
                            oneKeyStrategyModel.FrozenHold = (commonHoldTable.HoldAmount - commonHoldTable.EnableAmount).ToString();
                            oneKeyStrategyModel.OrderTotalAmount = commonHoldTable.EnableAmount <item.ChooseHoldAmount? commonHoldTable.EnableAmount : item.ChooseHoldAmount;
                            oneKeyStrategyModel.OrderAmount = commonHoldTable.EnableAmount < item.ChooseHoldAmount ? commonHoldTable.EnableAmount : item.ChooseHoldAmount;
                        }
                        // A stock row is pre-checked only when the capped order amount is
                        // positive. Enable 0 therefore leaves it unchecked.
                        oneKeyStrategyModel.IsCheck = oneKeyStrategyModel.OrderTotalAmount > 0 ? true : false;
                        oneKeyStrategyModelCollection.Add(oneKeyStrategyModel);
                        // Every stock row counts toward this total, checked or not.
                        totalStockAmount = totalStockAmount + oneKeyStrategyModel.OrderTotalAmount;
                    }
                    else
                    {
                        OneKeyStrategyModel oneKeyStrategyModel = new OneKeyStrategyModel();
                        oneKeyStrategyModel.CategoryName = item.CategoryCode;
                        oneKeyStrategyModel.CategoryCode = item.CategoryName;
                        oneKeyStrategyModel.OptionMonth = item.OptionMonth;
                        if (int.Parse(item.DirectionType) == 1)
                        {
                            oneKeyStrategyModel.DirectionType = 2;
                        }
                        else
                        {
                            oneKeyStrategyModel.DirectionType = 1;
                        }
                        oneKeyStrategyModel.NowPrice = item.NewPrice.Equals("--") ? "0" : item.NewPrice;
                        oneKeyStrategyModel.AmountPerHand = item.AmountPerHand.ToString();
                        oneKeyStrategyModel.OrderTotalAmount = item.ChooseHoldAmount;
                        oneKeyStrategyModel.OrderAmount = item.ChooseHoldAmount;
                        oneKeyStrategyModel.TheoryHoldAmount = item.TheoryHoldAmount;
                        oneKeyStrategyModel.ChooseHoldAmount = item.ChooseHoldAmount;
                        oneKeyStrategyModel.OrderAmountStrategy = item.ChooseHoldAmount;
                        oneKeyStrategyModel.PreSquarePrice = item.PreSquarePrice;
                        oneKeyStrategyModel.StrikePrice = item.StrikePrice;
                        oneKeyStrategyModel.OptionType = item.OptionType;
                        oneKeyStrategyModel.OptionCode = item.FuturesContractCode;
                        oneKeyStrategyModel.OptionName = item.FuturesContractName;
                        oneKeyStrategyModel.SellOnePrice = item.SellOnePrice.Equals("--") ? "0" : item.SellOnePrice;
                        oneKeyStrategyModel.BuyOnePrice =item.BuyOnePrice.Equals("--") ? "0" : item.BuyOnePrice;
                        // For option rows the counterparty price comes from the row's own first
                        // sell or buy price; only the amount comes from the option snapshot.
                        if (oneKeyStrategyModel.DirectionType == 1)
                        {
                            oneKeyStrategyModel.CompetitorsOnePrice = oneKeyStrategyModel.SellOnePrice;
                            oneKeyStrategyModel.CompetitorsOneAmount = commonMarketInfoDic[oneKeyStrategyModel.OptionCode].SaleAmount1.ToString();

                        }
                        else {
                            oneKeyStrategyModel.CompetitorsOnePrice = oneKeyStrategyModel.BuyOnePrice;
                            oneKeyStrategyModel.CompetitorsOneAmount = commonMarketInfoDic[oneKeyStrategyModel.OptionCode].BuyAmount1.ToString();

                        }
                        oneKeyStrategyModel.IntervalNum = 1;
                        // LastPrice is formatted with four decimals, the same format the tick
                        // handlers use when they write prices.
                        oneKeyStrategyModel.NowPrice = commonMarketInfoDic[oneKeyStrategyModel.OptionCode].LastPrice.ToString("0.0000");
                        oneKeyStrategyModel.ModelType = item.ModelType;
                        oneKeyStrategyModel.StockType = "期权";
                        // Option rows are pre-checked from ChooseHoldAmount, and their order
                        // amount is not capped by holdings.
                        oneKeyStrategyModel.IsCheck = oneKeyStrategyModel.ChooseHoldAmount>0 ? true : false;
                        oneKeyStrategyModel.FrozenHold = "0";
                        oneKeyStrategyModel.HoldAmount = "0";
                        oneKeyStrategyModel.OptPriceStep = item.OptPriceStep == 0 ? "0.0001" : item.OptPriceStep.ToString();
                        // This uses the source direction, not the inverted one. Example: source
                        // "2" gives "1", so the lookup key is the code followed by "-1".
                        String direction = (int.Parse(item.DirectionType) - 1).ToString();
                        // A matched holding only fills HoldAmount and FrozenHold for display;
                        // OrderTotalAmount keeps ChooseHoldAmount.
                        if (holdTableDic.ContainsKey(oneKeyStrategyModel.OptionCode + "-" + direction))
                        {
                            CommonHoldTable commonHoldTable = holdTableDic[oneKeyStrategyModel.OptionCode + "-" + direction];
                            oneKeyStrategyModel.HoldAmount = commonHoldTable.HoldAmount.ToString();
                            oneKeyStrategyModel.FrozenHold = (commonHoldTable.HoldAmount - commonHoldTable.EnableAmount).ToString();
                        }
                        
                        oneKeyStrategyModelCollection.Add(oneKeyStrategyModel);
                        // Every option row counts toward this total, checked or not.
                        totalETFAmount = totalETFAmount + oneKeyStrategyModel.OrderTotalAmount;                       
                    }
                   
                }              
            }
            StrategyName.Text = strategicModel.StrategicName;
            strategyName = strategicModel.StrategicName;
            this.strategyNo = strategicModel.StrategicNo;
            // The rows are assigned only once, after the loop, so bindings see a complete
            // collection.
            strategiesPutViewModel.oneKeyETFDataColletcion = oneKeyStrategyModelCollection;
            strategiesPutViewModel.OneKeyTotalNumInfo.OneKeyTotalNum = 1;
            strategyName = strategicModel.StrategicName;
            // These starting totals are split by kind. Later check and amount changes recompute
            // only OrderETFTotalAmount, summing checked rows of both kinds.
            strategiesPutViewModel.OneKeyTotalNumInfo.OrderETFTotalAmount = totalETFAmount;
            strategiesPutViewModel.OneKeyTotalNumInfo.OrderStockTotalAmount = totalStockAmount;
        }
        /// <summary>
        /// Runs on the dispatcher. It seeds the two price caches from the freshly built rows so the
        /// order-type selector can restore prices before the first tick. It then registers the
        /// option and securities quote filters.
        /// </summary>
        private void updateCodeList()
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                currentCodeList.Clear();
                foreach (OneKeyStrategyModel one1 in strategiesPutViewModel.OneKeyETFDataColletcion)
                {
                    currentCodeList.Add(one1.OptionCode);
                    // Cache keys are code, underscore and the row's inverted direction. An
                    // existing entry is overwritten with the row's current value.
                    if (!strategiesPutViewModel.compitPriceDic.ContainsKey(one1.OptionCode + "_"+one1.DirectionType))
                    {
                        strategiesPutViewModel.compitPriceDic.Add(one1.OptionCode + "_" + one1.DirectionType, one1.CompetitorsOnePrice);
                    }
                    else
                    {
                        strategiesPutViewModel.compitPriceDic[one1.OptionCode + "_" + one1.DirectionType] = one1.CompetitorsOnePrice;
                    }
                    if (!strategiesPutViewModel.lastPriceDic.ContainsKey(one1.OptionCode + "_" + one1.DirectionType))
                    {
                        strategiesPutViewModel.lastPriceDic.Add(one1.OptionCode + "_" + one1.DirectionType, one1.NowPrice);
                    }
                    else
                    {
                        strategiesPutViewModel.lastPriceDic[one1.OptionCode + "_" + one1.DirectionType] = one1.NowPrice;
                    }
                }
                CommonOptionMarketFilter commonOptionMarketFilter = new CommonOptionMarketFilter
                {
                    Id = currentHandleId,
                    Optionlist = currentCodeList
                };
                // Removing before adding keeps refreashMarketInfo attached at most once to this
                // filter's event.
                commonOptionMarketFilter.EventName -= refreashMarketInfo;
                commonOptionMarketFilter.EventName += refreashMarketInfo;
                TradeUtility.getInstance().GetAllOptionMarketByFilter(commonOptionMarketFilter);

                // The securities filter carries no code list; UpdateSecTickData picks out matching
                // stock codes itself.
                CommonSecOptionMarketFilter commonSecOptionMarketFilter = new CommonSecOptionMarketFilter
                {
                    Id = currentHandleId + "_Sec",
                };
                commonSecOptionMarketFilter.EventName -= UpdateSecTickData;
                commonSecOptionMarketFilter.EventName += UpdateSecTickData;
                TradeUtility.getInstance().GetAllSecMarket(commonSecOptionMarketFilter);
            }));

        }
        /// <summary>
        /// Securities tick handler for stock rows. Example: in mode 0 a direction-1 row shows
        /// sale_price1, and in mode 1 it shows last_price. In mode 2 the shown value stays put,
        /// while both caches are refreshed in every mode.
        /// </summary>
        private void UpdateSecTickData(CommonDataInterfaceCenter.CommonSecMarketInfo secMarketInfo)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The guard covers ticks that arrive before the collection is assigned.
                if (strategiesPutViewModel.OneKeyETFDataColletcion == null)
                {
                    return;
                }
                foreach (OneKeyStrategyModel c in strategiesPutViewModel.OneKeyETFDataColletcion)
                {
                    // Only stock legs (code equal to category code) are refreshed. Direction 1
                    // uses the ask and direction 2 the bid; the last price is cached as well.
                    if (c.OptionCode.Equals(c.CategoryCode) && c.OptionCode == secMarketInfo.stock_code)
                    {
                        string competitorPrice = ObvaVelUtils.StringToDouble(c.DirectionType == 1 ? secMarketInfo.sale_price1 : secMarketInfo.buy_price1).ToString("0.0000");
                        // The cache writes below are made in every mode. Only the shown value
                        // depends on the mode.
                        if (refreashMarketInfoFlag == 0)
                        {
                            c.CompetitorsOnePrice = competitorPrice;
                        }
                        else if (refreashMarketInfoFlag == 1)
                        {
                            c.CompetitorsOnePrice = ObvaVelUtils.StringToDouble(secMarketInfo.last_price).ToString("0.0000");
                        }
                        // The cache stores the ask or bid even in mode 1, so switching back to
                        // mode 0 restores the latest quote.
                        if (!strategiesPutViewModel.compitPriceDic.ContainsKey(c.OptionCode + "_" + c.DirectionType))
                        {
                            strategiesPutViewModel.compitPriceDic.Add(c.OptionCode + "_" + c.DirectionType, competitorPrice);
                        }
                        else
                        {
                            strategiesPutViewModel.compitPriceDic[c.OptionCode + "_" + c.DirectionType] = competitorPrice;
                        }
                        // The last price is cached in every mode, so switching to mode 1 shows the
                        // latest trade price right away.
                        if (!strategiesPutViewModel.lastPriceDic.ContainsKey(c.OptionCode + "_" + c.DirectionType))
                        {
                            strategiesPutViewModel.lastPriceDic.Add(c.OptionCode + "_" + c.DirectionType, ObvaVelUtils.StringToDouble(secMarketInfo.last_price).ToString("0.0000"));
                        }
                        else
                        {
                            strategiesPutViewModel.lastPriceDic[c.OptionCode + "_" + c.DirectionType] = ObvaVelUtils.StringToDouble(secMarketInfo.last_price).ToString("0.0000");
                        }
                    }
                    
                }
            }));

        }
        /// <summary>
        /// The handler for option ticks. Like the stock handler it is marshalled to the UI thread,
        /// so the bound rows and the price caches change only there.
        /// </summary>
        public void refreashMarketInfo(CommonMarketInfo value)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
            if (strategiesPutViewModel.OneKeyETFDataColletcion == null)
            {
                return;
            }
            foreach (OneKeyStrategyModel c in strategiesPutViewModel.OneKeyETFDataColletcion)
            {
                // Only option rows whose code matches the tick are touched. Stock rows are
                // excluded because their code equals their category code.
                if (!c.OptionCode.Equals(c.CategoryCode) && c.OptionCode.Equals(value.OptionCode))
                {
                    // Direction 1 shows and caches SalePrice1; any other direction uses BuyPrice1.
                    // In mode 2 only the caches change.
                    if (c.DirectionType == 1)
                    {
                        if (refreashMarketInfoFlag == 0)
                        {
                            c.CompetitorsOnePrice = value.SalePrice1.ToString("0.0000");
                        }
                        else if (refreashMarketInfoFlag == 1)
                        {
                            c.CompetitorsOnePrice = value.LastPrice.ToString("0.0000");
                        }
                        
                        if (!strategiesPutViewModel.compitPriceDic.ContainsKey(c.OptionCode + "_" + c.DirectionType))
                        {
                            strategiesPutViewModel.compitPriceDic.Add(c.OptionCode + "_" + c.DirectionType, value.SalePrice1.ToString("0.0000"));
                        }
                        else
                        {
                            strategiesPutViewModel.compitPriceDic[c.OptionCode + "_" + c.DirectionType] = value.SalePrice1.ToString("0.0000");
                        }
                    }
                    else
                    {                        
                        if (refreashMarketInfoFlag == 0)
                        {
                            c.CompetitorsOnePrice = value.BuyPrice1.ToString("0.0000");
                        }
                        else if (refreashMarketInfoFlag == 1)
                        {
                            c.CompetitorsOnePrice = value.LastPrice.ToString("0.0000");
                        }
                        
                        if (!strategiesPutViewModel.compitPriceDic.ContainsKey(c.OptionCode + "_" + c.DirectionType))
                        {
                            strategiesPutViewModel.compitPriceDic.Add(c.OptionCode + "_" + c.DirectionType, value.BuyPrice1.ToString("0.0000"));
                        }
                        else
                        {
                            strategiesPutViewModel.compitPriceDic[c.OptionCode + "_" + c.DirectionType] = value.BuyPrice1.ToString("0.0000");
                        }
                    }
                    // The last-price cache is refreshed for both directions, whatever the mode.
                    if (!strategiesPutViewModel.lastPriceDic.ContainsKey(c.OptionCode + "_" + c.DirectionType))
                    {
                        strategiesPutViewModel.lastPriceDic.Add(c.OptionCode + "_" + c.DirectionType, value.LastPrice.ToString("0.0000"));
                    }
                    else
                    {
                        strategiesPutViewModel.lastPriceDic[c.OptionCode + "_" + c.DirectionType] = value.LastPrice.ToString("0.0000");
                    }
                }

            }
            }));
        }
        /// <summary>
        /// Handles aggregator messages. Messages tagged with another page id are dropped. A message
        /// without "src_page_id" throws at the indexer before that check.
        /// </summary>
        public void MsgHandle(Dictionary<String, Object> value, string srcHandleID = null)
        {
            if (value["src_page_id"].ToString() != currentHandleId)
            {
                return;
            }
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Only entrust-relation messages trigger any work; other keys are ignored.
                if (value.ContainsKey("cmdEntrustRel"))
                {
                    CmdEntrustRel cmdEntrustRel = (CmdEntrustRel)value["cmdEntrustRel"];
                    // The entrust code is mapped to ErroNo -1, which counts as a failure under the
                    // nonzero rule in OneKey_Click. The dictionary goes to UpdateBackStrategies on
                    // a worker thread, with "strategy_id" parsed as an int.
                    Task.Factory.StartNew(() =>
                    {
                        Dictionary<String, CommonEntrustReturn> oldDic = new Dictionary<string, CommonEntrustReturn>();
                        oldDic.Add(cmdEntrustRel.entrust_code, new CommonEntrustReturn() { ErroNo = -1 });
                        strategiesPutViewModel.UpdateBackStrategies(oldDic, int.Parse(value["strategy_id"].ToString()));

                    });
                }
            }));

        }
        /// <summary>
        /// Validates the checked rows in a first pass and stops at the first problem with a
        /// message. It then sends option and securities orders, merges their replies and either
        /// hands failures to UpdateBackStrategies or closes the window.
        /// </summary>
        private void OneKey_Click(object sender, RoutedEventArgs e)
        {
            bool operaFunds = false;
            List<string> optionCodes = new List<string>();
            foreach (OneKeyStrategyModel one1 in strategiesPutViewModel.OneKeyETFDataColletcion)
            {
                if (one1.IsCheck)
                {
                    // The same code cannot appear in two checked rows, for example a buy and a
                    // sell of one contract.
                    if (optionCodes.Contains(one1.OptionCode))
                    {
                        HsMessageBox.Show(CommonFields.currentMainWindow(), one1.OptionName + "(" + one1.OptionCode + "),同一合约不能买卖同时操作！");
                        return;
                    }
                    optionCodes.Add(one1.OptionCode);
                    operaFunds = true;
                    // The amount check follows the duplicate check, so a zero-amount duplicate
                    // reports the duplicate first.
                    if (one1.OrderTotalAmount <= 0)
                    {
                        HsMessageBox.Show(CommonFields.currentMainWindow(), one1.OptionCode + "平仓挂单可用数量不足！");
                        return;
                    }
                    if (one1.OptionCode == one1.CategoryCode)
                    {
                         // HoldAmount minus FrozenHold equals the enable amount set in initData.
                         // Example: hold 1000, frozen 400 allows up to 600, so 700 is rejected.
                         if (one1.OrderTotalAmount > (int.Parse(one1.HoldAmount) - int.Parse(one1.FrozenHold)))
                        {
                            HsMessageBox.Show(CommonFields.currentMainWindow(), one1.OptionCode + "平仓挂单可用数量不足！");
                            return;
                        }
                    }
                }
            }
            // No checked row means nothing to send.
            if(!operaFunds)
            {
                HsMessageBox.Show(CommonFields.currentMainWindow(), "请勾选内容！");
                return;
            }
            // Only the option trade login is checked here. The login dialog opens and the click
            // ends, so the user has to click again.
            if (CommonFields.currentTradeLoginOperator() == null)
            {
                LoginOption fundLogin = new LoginOption(2);
                fundLogin.ShowDialog();
                return;
            }
            // UpdateStrategies runs before any send. The option send carries "StrategiesPut_" plus
            // the strategy number; the securities send takes no id.
            strategiesPutViewModel.UpdateStrategies(strategyNo);
            Dictionary<string, CommonEntrustReturn> t2Info = strategiesPutViewModel.sendT2Strategy(currentHandleId + "_"+strategyNo);
            Dictionary<string, CommonEntrustReturn> t2SecInfo = strategiesPutViewModel.sendT2SecStrategy();
            // Securities replies are merged into the option reply dictionary with Add, so a key
            // present in both throws ArgumentException.
            if(t2SecInfo.Count > 0)
            {
                foreach(KeyValuePair<string, CommonEntrustReturn> c in t2SecInfo)
                {
                    t2Info.Add(c.Key, c.Value);
                }               
            }
            // With no replies at all, neither message is shown and the window stays open.
            if (t2Info != null && t2Info.Count > 0)
            {
                foreach (string c in t2Info.Keys)
                {
                    // The first nonzero error number stops the loop. The whole reply dictionary
                    // goes to UpdateBackStrategies on a worker thread, and the window stays open.
                    if (t2Info[c].ErroNo != 0)
                    {
                        Task.Factory.StartNew(() =>
                           {
                               strategiesPutViewModel.UpdateBackStrategies(t2Info, strategyNo);
                           });
                        HsMessageBox.Show(CommonFields.currentMainWindow(), "一键下单申请提交失败:"+ t2Info[c].T2ErroInfo);
                        return;
                    }
                }

                // Every reply had ErroNo 0. Closing raises Closed, which unsubscribes and releases
                // the handle id.
                HsMessage.Show(CommonFields.currentMainWindow(), "一键下单申请已提交！");
                this.Close();
            }            
        }
        /// <summary>
        /// If any row is still unchecked, only the total is recomputed. Otherwise AllCheckBox is
        /// ticked.
        /// </summary>
        private void OneDataCheck_Checked(object sender, RoutedEventArgs e)
        {
            bool allChecked = true;
            foreach (OneKeyStrategyModel one1 in strategiesPutViewModel.OneKeyETFDataColletcion)
            {
                if (!one1.IsCheck)
                {
                    updateOrderETFTotalAmount();
                    return;
                }
            }
            if (allChecked)
            {
                // Ticking AllCheckBox raises AllCheckBox_Checked, which sets every row and
                // recomputes the total before the second recompute below.
                AllCheckBox.IsChecked = true;
            }
            else
            {
                AllCheckBox.IsChecked = false;
            }
            updateOrderETFTotalAmount();
        }
        /// <summary>
        /// The order matters: checkFlag becomes 2 before AllCheckBox is cleared, because clearing
        /// it raises AllCheckBox_Unchecked right away. Without that, the other rows would be
        /// unchecked too. The flag returns to 1 afterwards.
        /// </summary>
        private void OneDataCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            checkFlag = 2;
            AllCheckBox.IsChecked = false;
            updateOrderETFTotalAmount();
            checkFlag = 1;
        }
        /// <summary>
        /// Checks every row and recomputes the total. The null guard covers a call before the view
        /// model or its rows exist.
        /// </summary>
        private void AllCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (strategiesPutViewModel == null || strategiesPutViewModel.OneKeyETFDataColletcion == null)
            {
                return;
            }
            foreach (OneKeyStrategyModel one1 in strategiesPutViewModel.OneKeyETFDataColletcion)
            {
                one1.IsCheck = true;
            }
            updateOrderETFTotalAmount();
        }
        /// <summary>
        /// When the user clears AllCheckBox, every row is unchecked and the total drops to 0.
        /// </summary>
        private void AllCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (checkFlag == 2)
            {
                ///说明点击了OneDataCheck_Unchecked 事件中 的 AllCheckBox.IsChecked = false;需要终止AllCheckBox_Unchecked事件
                return;
            }
            foreach (OneKeyStrategyModel one1 in strategiesPutViewModel.OneKeyETFDataColletcion)
            {
                one1.IsCheck = false;
            }
            updateOrderETFTotalAmount();
        }
        /// <summary>
        /// Sums OrderTotalAmount over checked rows of both kinds. Example: checked 10, unchecked 5
        /// and checked 3 give 13.
        /// </summary>
        private void updateOrderETFTotalAmount()
        {
            if (strategiesPutViewModel == null || strategiesPutViewModel.OneKeyTotalNumInfo == null)
            {
                return;
            }
            double temp = 0;
            foreach (OneKeyStrategyModel one1 in strategiesPutViewModel.OneKeyETFDataColletcion)
            {
                if (one1.IsCheck)
                {
                    temp += one1.OrderTotalAmount;
                }
            }
            strategiesPutViewModel.OneKeyTotalNumInfo.OrderETFTotalAmount = temp;
        }
        /// <summary>
        /// For each checked row, OrderTotalAmount becomes OrderAmount times value before summing.
        /// Unchecked rows keep their old figure and are left out. The only caller passes 1, which
        /// resets checked rows to OrderAmount.
        /// </summary>
        private void updateColletcionTotalAmount(int value)
        {
            if (strategiesPutViewModel == null || strategiesPutViewModel.OneKeyTotalNumInfo == null)
            {
                return;
            }

            double temp = 0;
            foreach (OneKeyStrategyModel one1 in strategiesPutViewModel.OneKeyETFDataColletcion)
            {
                if (one1.IsCheck)
                {
                    one1.OrderTotalAmount = one1.OrderAmount * value;
                    temp += one1.OrderTotalAmount;
                }
            }
            strategiesPutViewModel.OneKeyTotalNumInfo.OrderETFTotalAmount = temp;
        }
        /// <summary>
        /// Releases the event subscription and the quote handle id. The constructor wires this
        /// handler to Closed.
        /// </summary>
        private void StrategyOneKeyOrder_Closed(object sender, EventArgs e)
        {
            UcfContext.EventAggregator.Unsubscribe(this);
            // Only the main handle id is passed; the securities filter was registered under the
            // "_Sec" id.
            TradeUtility.getInstance().T2Uint(currentHandleId);
        }
        /// <summary>
        /// Any order-amount edit recomputes the checked rows' totals with multiplier 1.
        /// </summary>
        private void OrderAmount_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            updateColletcionTotalAmount(1);
        }
        /// <summary>
        /// Maps the selector index to a display mode. Index 0 restores cached counterparty quotes,
        /// index 1 restores cached last prices, and index 2 keeps whatever is shown.
        /// </summary>
        private void OneKeyOrderType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The guard covers a call before the constructor assigns the view model.
            if (strategiesPutViewModel == null)
            {
                return;
            }
            if (OneKeyOrderType.SelectedIndex == 0)
            {
                strategiesPutViewModel.SelectedOrderTypeModel = strategiesPutViewModel.OrderTypeModels[0];
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Visible;
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Collapsed;
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Collapsed;
                refreashMarketInfoFlag = 0;
                if (strategiesPutViewModel != null)
                {
                    foreach (OneKeyStrategyModel one1 in strategiesPutViewModel.OneKeyETFDataColletcion)
                    {
                        // Rows with no cache entry keep their current price.
                        if (strategiesPutViewModel.compitPriceDic.ContainsKey(one1.OptionCode + "_" + one1.DirectionType))
                        {
                            one1.CompetitorsOnePrice = strategiesPutViewModel.compitPriceDic[one1.OptionCode + "_" + one1.DirectionType];

                        }
                    }
                }
            }
            else if (OneKeyOrderType.SelectedIndex == 1)
            {
                strategiesPutViewModel.SelectedOrderTypeModel = strategiesPutViewModel.OrderTypeModels[1];
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Collapsed;
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Collapsed;
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Visible;
                // From mode 1 on, the tick handlers write the last price into the shown field.
                refreashMarketInfoFlag = 1;
                if (strategiesPutViewModel != null)
                {
                    foreach (OneKeyStrategyModel one1 in strategiesPutViewModel.OneKeyETFDataColletcion)
                    {
                        if (strategiesPutViewModel.lastPriceDic.ContainsKey(one1.OptionCode + "_" + one1.DirectionType))
                        {
                            one1.CompetitorsOnePrice = strategiesPutViewModel.lastPriceDic[one1.OptionCode + "_" + one1.DirectionType];
                            
                        }
                    }
                }
            }
            else if (OneKeyOrderType.SelectedIndex == 2)
            {
                // Index 2 shows the second visibility group and sets mode 2. No prices are
                // restored, and later ticks refresh only the caches.
                strategiesPutViewModel.SelectedOrderTypeModel = strategiesPutViewModel.OrderTypeModels[2];
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Collapsed;
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Visible;
                strategiesPutViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Collapsed;
                refreashMarketInfoFlag = 2;
            }
        }
    }
}
