/*
 * Drives a window where one strategy's option legs can be closed, replaced by another contract or
 * joined by new contracts, then sent as one batch order. Once the window has shown, the strategy's
 * legs are loaded into the editable main grid with live quotes and current holdings. The one-key
 * button turns that grid into a detail grid of open and close order lines, and the order button
 * checks the ticked lines and submits them through the view model. Contract picks arrive as
 * OptionInfo messages through the event aggregator and are written into whichever row or
 * replacement child was last pressed. One handle id ties together that subscription, the shared
 * list of chosen codes used to reject duplicates, the market subscription for detail lines, and
 * the failure messages that roll back sent orders.
 */
using StrategicPortfolioTrading;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using OptionsCommonLibs;
using OptionInfo = OptionsCommonLibs.OptionInfo;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// 策略替换弹窗<option replace>
    /// </summary>
    public partial class StrategiesReplace : HsWindow, IHandle<OptionInfo>, IHandle<bool>, IHandle<Dictionary<string, object>>
    {
        /// <summary>
        /// Created in the constructor and set as DataContext, so the grids bind to its collections;
        /// every handler below reads or writes it.
        /// </summary>
        public StrategiesReplaceViewModel strategiesReplaceViewModel;
        /// <summary>
        /// Codes of the main grid rows, rebuilt by updateCodeList and published to the shared
        /// chosen-code list under currentHandleId.
        /// </summary>
        private List<string> currentCodeList = new List<string>();
        /// <summary>
        /// One id serves the event aggregator subscription, the shared chosen-code list, the market
        /// filter, the dropdowns' MsgHandId, the send id and the src_page_id test on failure
        /// messages; changing it in only one place would cut those links.
        /// </summary>
        private string currentHandleId = "StrategiesReplace";
        /// <summary>
        /// Codes of the detail grid lines, used as the option list of the market subscription made
        /// in updateCodeDetailList.
        /// </summary>
        private List<string> currentCodeDetailList = new List<string>();
        public StrategicModel currentStrategicModel;
        public string strategyName = "";
        /// <summary>
        /// Stays -1 until the constructor copies the strategy's number; Order_Click uses it to
        /// update the strategy, in the send id and for rollback.
        /// </summary>
        public int strategicNo = -1;

        //只能设置一个策略替换合约
        private OneKeyStrategyModelSon currentSonModel;
        /// <summary>
        /// Works with currentSonModel to pick where the next OptionInfo message goes: the
        /// mouse-down handlers set exactly one of the two, and MsgHandle ignores the message when
        /// both or neither are set.
        /// </summary>
        private OneKeyStrategyModel currentAddModel;
        /// <summary>
        /// Chooses how refreashMarketInfo prices detail lines: 0 uses the best opposite quote, 1
        /// the last price, and 2 leaves the shown price alone; it starts at 0 and only
        /// OneKeyOrderType_SelectionChanged changes it.
        /// </summary>
        private int refreashMarketInfoFlag;
        /// <summary>
        /// Holds 1 except while OneDataCheck_Unchecked runs, which sets it to 2 and then back to 1.
        /// </summary>
        private int checkFlag = 1;      //2表示由单条取消勾选引起，不执行全部反选

        /// <summary>
        /// Sets up the view model, the message subscription and the quote-mode panels, with only
        /// the first panel visible to match refreashMarketInfoFlag 0, and copies the strategy's
        /// number and name; the grids are filled later by Loads_Completed, not here.
        /// </summary>
        public StrategiesReplace(StrategicModel strategicModel)
        {
            InitializeComponent();
            strategiesReplaceViewModel = new StrategiesReplaceViewModel();
            DataContext = strategiesReplaceViewModel;
            //开启消息监听
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
            this.Closed += StrategiesReplace_Closed;

            // The totals object and the quote-mode object must exist before any handler runs,
            // since updateOrderETFTotalAmount and OneKeyOrderType_SelectionChanged write into
            // them.
            strategiesReplaceViewModel.OneKeyTotalNumInfo = new TotalNum();
            strategiesReplaceViewModel.RefreashMarketInfo = new RefreashMarketInfo();
            strategiesReplaceViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Visible;
            strategiesReplaceViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Collapsed;
            strategiesReplaceViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Collapsed;

            currentStrategicModel = strategicModel;
            strategicNo = strategicModel.StrategicNo;
            strategyName = strategicModel.StrategicName;
            StrategyName.Text = strategicModel.StrategicName;


            //页面异步加载，加载玩页面后再给datagrid赋值，可以解决卡顿问题
            Dispatcher.BeginInvoke(new Action(() => {
            })).Completed += Loads_Completed;
        }

        /// <summary>
        /// Runs once the empty dispatcher action queued by the constructor completes. It waits
        /// about 400 ms on a pool thread, then goes back to the UI thread to load the grid, because
        /// the grid's collection is bound to UI controls. The tick difference uses int subtraction,
        /// which in unchecked arithmetic stays correct when TickCount wraps.
        /// </summary>
        private void Loads_Completed(object sender, EventArgs e)
        {
            int time = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                do
                {

                }
                while (Environment.TickCount - time < 400);

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // initData runs first so that updateCodeList publishes the codes of the rows
                    // it has just added.
                    initData(currentStrategicModel);
                    updateCodeList();
                }));
            });
        }
        //初始化数据
        private void initData(StrategicModel strategicModel)
        {

            // 查询持仓
            List<CommonHoldTable> posData = CommonDataInterfaceCenter.TradeUtility.getInstance().GetOptionTradeHoldList("Strategies_fill_Click").HoldTables;
            // Holdings are keyed as option code, a dash and the hold type; a repeated key
            // overwrites the earlier entry, so the last record for each code and side wins.
            Dictionary<String, CommonHoldTable> holdDic = new Dictionary<string, CommonHoldTable>();
            if (posData != null && posData.Count > 0)
            {
                foreach (CommonHoldTable hold in posData)
                {
                    if (holdDic.ContainsKey(hold.OptionCode + "-" + hold.OptholdType.ToString()))
                    {
                        holdDic[hold.OptionCode + "-" + hold.OptholdType.ToString()] = hold;
                    }
                    else
                    {
                        holdDic.Add(hold.OptionCode + "-" + hold.OptholdType.ToString(), hold);
                    }

                }
            }

            double totalHoldAmount = 0.0;
            // Market snapshot keyed by option code; every loaded leg's code has to be in it,
            // because the indexer below throws KeyNotFoundException for a missing key.
            Dictionary<string, CommonMarketInfo> marketDic = CommonDataInterfaceCenter.TradeUtility.getInstance().GetMarketData();
            foreach (OpenInterestModel interest in strategicModel.OpenInterests)
            {
                // Total, blank and collapsed rows of the strategy grid are display rows and carry
                // no contract, so they are skipped.
                if (interest.IsTotalRow || interest.IsBlankRow || interest.CollapsedTextBlock) continue;
                OneKeyStrategyModel onKeyStrategyModel = new OneKeyStrategyModel();
                onKeyStrategyModel.CategoryName = interest.CategoryName;
                onKeyStrategyModel.CategoryCode = interest.CategoryCode;
                onKeyStrategyModel.OptionMonth = interest.OptionMonth;
                // The direction is parsed from text, so a non-numeric value makes Int32.Parse
                // throw; in this window 1 is buy and 2 is sell.
                onKeyStrategyModel.DirectionType = Int32.Parse(interest.DirectionType);
                // '--' marks a missing quote and becomes '0' so the text stays numeric; NowPrice
                // is overwritten from the snapshot further down.
                onKeyStrategyModel.NowPrice = interest.NewPrice.Equals("--") ? "0" : interest.NewPrice;
                onKeyStrategyModel.AmountPerHand = interest.AmountPerHand.ToString();
                // The order amounts start from the strategy's TheoryHoldAmount, while FinalAmount
                // below starts from ChooseHoldAmount.
                onKeyStrategyModel.OrderTotalAmount = interest.TheoryHoldAmount;
                onKeyStrategyModel.OrderAmount = interest.TheoryHoldAmount;
                onKeyStrategyModel.TheoryHoldAmount = interest.TheoryHoldAmount;
                onKeyStrategyModel.ChooseHoldAmount = interest.ChooseHoldAmount;
                // Shown as theory over chosen, e.g. 10 and 8 give '10/8'.
                onKeyStrategyModel.HoldAmountStrategy = interest.TheoryHoldAmount.ToString() + "/" + interest.ChooseHoldAmount.ToString();
                onKeyStrategyModel.PreSquarePrice = interest.PreSquarePrice;
                onKeyStrategyModel.StrikePrice = interest.StrikePrice;
                onKeyStrategyModel.OptionType = interest.OptionType;
                onKeyStrategyModel.OptionCode = interest.FuturesContractCode;
                onKeyStrategyModel.OptionName = interest.FuturesContractName;
                //买涨 卖一  卖涨 买一
                onKeyStrategyModel.SellOnePrice = interest.SellOnePrice.Equals("--") ? "0" : interest.SellOnePrice;
                onKeyStrategyModel.BuyOnePrice = interest.BuyOnePrice.Equals("--") ? "0" : interest.BuyOnePrice;
                CommonMarketInfo commonMarketInfo0 = marketDic[onKeyStrategyModel.OptionCode];
                // A buy (1) trades against the sell side, so it shows sell-one price and size; a
                // sell (2) shows buy-one price and size.
                if (onKeyStrategyModel.DirectionType == 1)
                {
                    onKeyStrategyModel.CompetitorsOnePrice = onKeyStrategyModel.SellOnePrice;
                    onKeyStrategyModel.CompetitorsOneAmount = commonMarketInfo0.SaleAmount1.ToString();
                }
                else
                {
                    onKeyStrategyModel.CompetitorsOnePrice = onKeyStrategyModel.BuyOnePrice;
                    onKeyStrategyModel.CompetitorsOneAmount = commonMarketInfo0.BuyAmount1.ToString();
                }
                // The snapshot's last price replaces the earlier NowPrice, formatted to four
                // decimals, e.g. 0.1234.
                onKeyStrategyModel.NowPrice = commonMarketInfo0.LastPrice.ToString("0.0000");
                onKeyStrategyModel.ModelType = interest.ModelType;
                onKeyStrategyModel.StockType = "期权";
                onKeyStrategyModel.IsCheck = true;
                onKeyStrategyModel.FrozenHold = "0";
                onKeyStrategyModel.HoldAmount = "0";
                onKeyStrategyModel.IsReplace = false;
                // A price step of 0 falls back to '0.0001'.
                onKeyStrategyModel.OptPriceStep = interest.OptPriceStep == 0 ? "0.0001" : interest.OptPriceStep.ToString();
                // Maps the direction to the hold-type part of the key: 1 gives '0' and 2 gives
                // '1', so a buy leg on code ABC looks up 'ABC-0'.
                String direct = (onKeyStrategyModel.DirectionType - 1).ToString();
                if (holdDic.ContainsKey(onKeyStrategyModel.OptionCode + "-" + direct))
                {
                    CommonHoldTable hold = holdDic[onKeyStrategyModel.OptionCode + "-" + direct];
                    onKeyStrategyModel.HoldAmount = hold.HoldAmount.ToString();
                    // Frozen is held minus available, e.g. held 10 and enable 7 gives '3'; without
                    // a matching holding both stay '0'.
                    onKeyStrategyModel.FrozenHold = (hold.HoldAmount - hold.EnableAmount).ToString();
                }
                // Starts empty; only HsRadioButton_yes_Click adds a child to it.
                onKeyStrategyModel.ReplaceModelCollection = new ObservableCollection<OneKeyStrategyModelSon>();
                onKeyStrategyModel.CEntrustAmount = 0;
                onKeyStrategyModel.OEntrustAmount = 0;
                onKeyStrategyModel.IsAdd = false;
                // IsOld marks legs that came from the strategy and may become close lines in
                // initData(collection); rows from Add_Click carry IsAdd instead and may become
                // open lines.
                onKeyStrategyModel.IsOld = true;
                // With nothing set to close yet, the final amount equals the chosen hold.
                onKeyStrategyModel.FinalAmount = onKeyStrategyModel.ChooseHoldAmount;
                // Rows are appended to whatever the grid already holds; this method is called only
                // from Loads_Completed.
                strategiesReplaceViewModel.OneKeyETFDataColletcion.Add(onKeyStrategyModel);
                totalHoldAmount += onKeyStrategyModel.OrderTotalAmount;
            }
        }

        //应该把外层的单元格改掉样式<option replace>
        private void HsRadioButton_yes_Click(object sender, RoutedEventArgs e)
        {
            // Gets the row container that holds the clicked toggle.
            FrameworkElement sb = sender as HsToggleButton;
            // Finds the grid row that hosts the toggle and outlines it in blue to mark it as
            // replaced; the no handler sets the thickness back to 0.
            var row = DataGridRow.GetRowContainingElement(sb);
            if (row != null)
            {
                row.BorderThickness = new Thickness(1);
                row.BorderBrush =new SolidColorBrush ((Color)ColorConverter.ConvertFromString("#3A85F6"));
            }
            OneKeyStrategyModel strategyModel = sb.DataContext as OneKeyStrategyModel;
            if (sb != null && strategyModel != null)
            {
                // Setting IsReplace is what makes initData(collection) read
                // ReplaceModelCollection[0], so the child is added in the same step.
                strategyModel.IsReplace = true;
                // The child starts with no contract and as a buy; OpenAmount copies the chosen
                // hold, or 1 when that is 0, so chosen 5 gives 5 and chosen 0 gives 1.
                strategyModel.ReplaceModelCollection.Add(new OneKeyStrategyModelSon() {
                    OptionCode = "",
                    OptionName = "",
                    CategoryName = "",
                    CategoryCode = "",
                    DirectionType = 1,
                    StockType = "期权",
                    HoldAmount = "0",
                    FrozenHold = "0",
                    OpenAmount = strategyModel.ChooseHoldAmount==0? 1: strategyModel.ChooseHoldAmount,
                    ReplaceVisibility = Visibility.Visible
                });
                // The whole chosen hold is set to be closed and the old leg's final amount becomes
                // 0; with chosen 5 that is close 5, final 0.
                strategyModel.CEntrustAmount = strategyModel.ChooseHoldAmount;
                strategyModel.FinalAmount =0;
            }
        }

        //应该把外层的单元格改掉样式<option replace>
        private void HsRadioButton_no_Click(object sender, RoutedEventArgs e)
        {
            // Undoes the yes handler: clears the row outline, drops the child and restores close 0
            // with the final amount equal to the chosen hold.
            FrameworkElement sb = sender as HsToggleButton;

            var row = DataGridRow.GetRowContainingElement(sb);
            if (row != null)
            {
                row.BorderThickness = new Thickness(0);
                row.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3A85F6"));
            }

            OneKeyStrategyModel strategyModel = sb.DataContext as OneKeyStrategyModel;
            if (sb != null && strategyModel != null)
            {
                strategyModel.IsReplace = false;
                // Index 0 exists only if the yes handler added a child. A chosen code is
                // removed from the shared duplicate-check list before the child is dropped.
                if (strategyModel.ReplaceModelCollection.Count > 0 && !String.IsNullOrEmpty(strategyModel.ReplaceModelCollection[0].OptionCode))
                {
                    CommonDataInterfaceCenter.CommonFields.deleteCurrentStrategyList(strategyModel.ReplaceModelCollection[0].OptionCode, currentHandleId);
                }
                strategyModel.ReplaceModelCollection.Clear();
                strategyModel.CEntrustAmount = 0;
                strategyModel.FinalAmount = strategyModel.ChooseHoldAmount;
            }
        }

        /// <summary>
        /// Appends a blank added row for a new contract, but refuses while the last row still has
        /// no code, so an uncoded added row must get a contract before another can be added.
        /// </summary>
        private void Add_Click(object sender, RoutedEventArgs e)
        {
            if (strategiesReplaceViewModel != null && strategiesReplaceViewModel.OneKeyETFDataColletcion != null)
            {
                if (strategiesReplaceViewModel.OneKeyETFDataColletcion.Count > 0 && String.IsNullOrEmpty(strategiesReplaceViewModel.OneKeyETFDataColletcion[strategiesReplaceViewModel.OneKeyETFDataColletcion.Count - 1].OptionCode))
                {
                    HsMessageBox.Show(CommonFields.currentMainWindow(), "请选择之前追加的合约!");
                    return;
                }

                OneKeyStrategyModel onKeyStrategyModel = new OneKeyStrategyModel();
                // Defaults are buy and OrderAmount 1, but OEntrustAmount 0, so the row yields no
                // open line until a contract pick sets it to 1 or the amount is edited.
                onKeyStrategyModel.DirectionType = 1;
                onKeyStrategyModel.OrderTotalAmount = 1;
                onKeyStrategyModel.OrderAmount = 1;
                onKeyStrategyModel.TheoryHoldAmount = 0;
                onKeyStrategyModel.ChooseHoldAmount = 0;
                onKeyStrategyModel.HoldAmountStrategy = "-/-";
                onKeyStrategyModel.StockType = "期权";
                onKeyStrategyModel.FrozenHold = "0";
                onKeyStrategyModel.HoldAmount = "0";
                onKeyStrategyModel.OEntrustAmount = 0;
                // IsAdd sends the row to the open-line branch of initData(collection), and IsOld
                // false keeps it out of the close branch.
                onKeyStrategyModel.IsAdd = true;
                onKeyStrategyModel.IsOld = false;
                onKeyStrategyModel.FinalAmount = onKeyStrategyModel.ChooseHoldAmount;
                strategiesReplaceViewModel.OneKeyETFDataColletcion.Add(onKeyStrategyModel);
                // Scrolls so the new row is in view; the scroll viewer is checked for null first.
                if (DataGridStratergy.DataGridScrollViewer != null)
                {
                    DataGridStratergy.DataGridScrollViewer.ScrollToEnd();
                }
            }
        }

        /// <summary>
        /// Removes a row; if it had a contract, that code is first released from the shared
        /// chosen-code list so it can be picked again.
        /// </summary>
        private void Delete_click(object sender, RoutedEventArgs e)
        {
            OneKeyStrategyModel obj = (sender as Button).DataContext as OneKeyStrategyModel;

            if (obj != null)
            {
                if (strategiesReplaceViewModel != null && strategiesReplaceViewModel.OneKeyETFDataColletcion != null)
                {
                    if (!String.IsNullOrEmpty(obj.OptionCode))
                    {
                        CommonDataInterfaceCenter.CommonFields.deleteCurrentStrategyList(obj.OptionCode, currentHandleId);
                    }
                    strategiesReplaceViewModel.OneKeyETFDataColletcion.Remove(obj);
                }
            }
        }
        //只能设置一个策略替换合约
        private void StackPanel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // PreviewMouseLeftButtonDown tunnels, so this runs before inner controls handle the
            // press; the pressed replacement child becomes the target of the next OptionInfo
            // message and any added-row target is cleared.
            OneKeyStrategyModelSon obj = (sender as StackPanel).DataContext as OneKeyStrategyModelSon;
            if (obj != null)
            {
                currentSonModel = obj;
                currentAddModel = null;
            }
        }

        private void Add_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same as above for an added row: it becomes the target and the child target is
            // cleared.
            OneKeyStrategyModel obj = (sender as StackPanel).DataContext as OneKeyStrategyModel;
            if (obj != null)
            {
                currentSonModel = null;
                currentAddModel = obj;
            }
        }

        /// <summary>
        /// Writes a contract picked elsewhere into the row last pressed and looks up its buy-side
        /// holding. The target is not cleared afterwards, so later picks keep overwriting the same
        /// row until another row is pressed.
        /// </summary>
        public void MsgHandle(OptionInfo item, string srcHandleID = null)
        {
            if (item != null)
            {
                if (currentSonModel == null && currentAddModel == null || (currentSonModel != null && currentAddModel != null))
                {
                    return;
                }

                //获取持仓
                CommonOptionHoldTableFilter filter = CommonFields.currentTradeLoginOperator() == null ? null : CommonDataInterfaceCenter.TradeUtility.getInstance().GetOptionTradeHoldList("Strategies_fill_Click");
                List<CommonHoldTable> posData = CommonFields.currentTradeLoginOperator() == null ? null : filter.HoldTables;
                Dictionary<String, CommonHoldTable> holdDic = new Dictionary<string, CommonHoldTable>();
                if (posData != null && posData.Count > 0)
                {
                    foreach (CommonHoldTable hold in posData)
                    {
                        if (holdDic.ContainsKey(hold.OptionCode + "-" + hold.OptholdType.ToString()))
                        {
                            holdDic[hold.OptionCode + "-" + hold.OptholdType.ToString()] = hold;
                        }
                        else
                        {
                            holdDic.Add(hold.OptionCode + "-" + hold.OptholdType.ToString(), hold);
                        }

                    }
                }

                // For an added row, a pick resets it to buy with 1 lot to open and final 1, so it
                // will produce an open line of 1.
                if (currentAddModel != null && currentSonModel==null)
                {
                    OneKeyStrategyModel model = currentAddModel;
                    model.OptionCode = item.PrimaryCode;
                    model.OptionName = item.DisplayPath;
                    model.CategoryName = item.StockName;
                    model.CategoryCode = item.StockCode;
                    model.DirectionType = 1;
                    model.OrderAmount = 1;
                    model.OEntrustAmount = 1;
                    model.FinalAmount = 1;
                    model.OrderAmountStrategy = 0;
                    model.StockType = "期权";
                    model.FrozenHold = "0";
                    model.HoldAmount = "0";
                    // DirectionType was just set to 1, so the lookup key ends in '-0'.
                    String direct0 = (model.DirectionType - 1).ToString();
                    if (holdDic.ContainsKey(model.OptionCode + "-" + direct0))
                    {
                        CommonHoldTable hold = holdDic[model.OptionCode + "-" + direct0];
                        model.HoldAmount = hold.HoldAmount.ToString();
                        model.FrozenHold = (hold.HoldAmount - hold.EnableAmount).ToString();
                    }
                }

                // For a replacement child, code and buy are set, but OpenAmount keeps the value
                // set by the yes handler.
                if (currentSonModel != null && currentAddModel == null)
                {
                    OneKeyStrategyModelSon son = currentSonModel;
                    son.OptionCode = item.PrimaryCode;
                    son.OptionName = item.DisplayPath;
                    son.CategoryName = item.StockName;
                    son.CategoryCode = item.StockCode;
                    son.DirectionType = 1;
                    son.OrderAmount = 1;
                    son.OrderAmountStrategy = 0;
                    son.StockType = "期权";
                    son.FrozenHold = "0";
                    son.HoldAmount = "0";
                    String direct0 = (son.DirectionType - 1).ToString();
                    if (holdDic.ContainsKey(son.OptionCode + "-" + direct0))
                    {
                        CommonHoldTable hold = holdDic[son.OptionCode + "-" + direct0];
                        son.HoldAmount = hold.HoldAmount.ToString();
                        son.FrozenHold = (hold.HoldAmount - hold.EnableAmount).ToString();
                    }
                }
            }


        }

        /// <summary>
        /// Keeps the old leg's final amount at the chosen hold minus the lots to close, e.g. chosen
        /// 8 and close 3 give 5; it reads the model's CEntrustAmount, not the event's value.
        /// </summary>
        private void CEntrustAmount_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            HsNumericUpDown sb = sender as HsNumericUpDown;
            OneKeyStrategyModel model = sb.DataContext as OneKeyStrategyModel;

            model.FinalAmount =model.ChooseHoldAmount- model.CEntrustAmount;
        }

        /// <summary>
        /// For an added row the final amount is simply the lots to open.
        /// </summary>
        private void OEntrustAmount_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            HsNumericUpDown sb = sender as HsNumericUpDown;
            OneKeyStrategyModel model = sb.DataContext as OneKeyStrategyModel;
            model.FinalAmount = model.OEntrustAmount;
        }
        //只能设置一个策略替换合约
        private void top_buy_Checked(object sender, RoutedEventArgs e)
        {
            // Sets a replacement child to buy (1).
            HsRadioButton sb = sender as HsRadioButton;
            OneKeyStrategyModelSon model = sb.DataContext as OneKeyStrategyModelSon;
            model.DirectionType = 1;
        }
        //只能设置一个策略替换合约
        private void top_sale_Checked(object sender, RoutedEventArgs e)
        {
            // Sets a replacement child to sell (2).
            HsRadioButton sb = sender as HsRadioButton;
            OneKeyStrategyModelSon model = sb.DataContext as OneKeyStrategyModelSon;
            model.DirectionType = 2;
        }

        private void bottom_buy_Checked(object sender, RoutedEventArgs e)
        {
            // Sets a main-grid row to buy (1).
            HsRadioButton sb = sender as HsRadioButton;
            OneKeyStrategyModel model = sb.DataContext as OneKeyStrategyModel;
            model.DirectionType = 1;
        }
        private void bottom_sale_Checked(object sender, RoutedEventArgs e)
        {
            // Sets a main-grid row to sell (2).
            HsRadioButton sb = sender as HsRadioButton;
            OneKeyStrategyModel model = sb.DataContext as OneKeyStrategyModel;
            model.DirectionType = 2;
        }

        //If the monitoring to this function,then the contract code repeated.
        //如果监听到这个方法，则合约代码发生重复
        public void MsgHandle(bool value, string srcHandleID = null)
        {
            // The bool's value is not read: any bool message under this handle id shows the
            // duplicate-code warning.
            HsMessageBox.Show(CommonFields.currentMainWindow(), "合约代码不能重复，请重新选择！");
        }

        //一键下单
        private void OneKey_Click(object sender, RoutedEventArgs e)
        {
            // Clearing empties the collection the view model points to now; initData then swaps in
            // a newly built one.
            strategiesReplaceViewModel.OneKeyETFDataDetailColletcion.Clear();
            initData(strategiesReplaceViewModel.OneKeyETFDataColletcion);
        }

        /// <summary>
        /// Builds the order lines from the main grid. An added row with lots to open gives an open
        /// ('O') line in its own direction. An original row with lots to close gives a close ('C')
        /// line in the opposite direction. A replaced row whose child has a contract gives an open
        /// line for the child, so one row can yield both a close line and a replacement open line.
        /// Every code used must be in the market snapshot, or the indexer throws.
        /// </summary>
        private void initData(ObservableCollection<OneKeyStrategyModel> eTFDataColletcion)
        {
            double orderTotalAmount = 0;
            double stockAmount = 0;

            //获取行情
            Dictionary<string, CommonMarketInfo> marketData = CommonDataInterfaceCenter.TradeUtility.getInstance().GetMarketData();
            ObservableCollection<OneKeyStrategyModel> detailReferScaleColletcion = new ObservableCollection<OneKeyStrategyModel>();

            foreach (OneKeyStrategyModel onKeyStrategyModel in eTFDataColletcion)
            {
                
                //处理条目，含有持仓的
                if (onKeyStrategyModel.IsAdd&&onKeyStrategyModel.OEntrustAmount>0)
                {
                    // Open line for an added row; a buy shows sell-one as its competitor quote and
                    // a sell shows buy-one.
                    OneKeyStrategyModel dd = new OneKeyStrategyModel();
                    dd.OptionCode = onKeyStrategyModel.OptionCode;
                    dd.OptionName = onKeyStrategyModel.OptionName;
                    dd.CategoryName = onKeyStrategyModel.CategoryName;
                    dd.CategoryCode = onKeyStrategyModel.CategoryCode;
                    CommonMarketInfo commonMarketInfo00 = marketData[onKeyStrategyModel.OptionCode];
                    dd.NowPrice = commonMarketInfo00.LastPrice.ToString("0.0000");
                    dd.AmountPerHand = commonMarketInfo00.AmountPerHand.ToString();
                    dd.OrderTotalAmount = onKeyStrategyModel.OEntrustAmount;
                    // OrderAmount is the lots to open cast to int, and OEntrustAmount is carried
                    // over to set the final amount below.
                    dd.OrderAmount = (int)onKeyStrategyModel.OEntrustAmount;
                    dd.OEntrustAmount = onKeyStrategyModel.OEntrustAmount;
                    dd.TheoryHoldAmount = onKeyStrategyModel.TheoryHoldAmount;
                    dd.ChooseHoldAmount = onKeyStrategyModel.ChooseHoldAmount;
                    dd.DirectionType = onKeyStrategyModel.DirectionType;
                    if (onKeyStrategyModel.DirectionType == 1)
                    {
                        dd.CompetitorsOnePrice = commonMarketInfo00.SalePrice1.ToString("0.0000");
                        dd.CompetitorsOneAmount = commonMarketInfo00.SaleAmount1.ToString();
                    }
                    else
                    {
                        dd.CompetitorsOnePrice = commonMarketInfo00.BuyPrice1.ToString("0.0000");
                        dd.CompetitorsOneAmount = commonMarketInfo00.BuyAmount1.ToString();
                    }
                    dd.IsCheck = true;
                    dd.EntrustOc = "O";
                    dd.OptPriceStep = "0.001";
                    // When the quote's EndDate is 0, the expiry is read from GetSingleOptionInfo
                    // instead.
                    if (commonMarketInfo00.EndDate == 0)
                    {
                        dd.OptionMonth = CommonDataInterfaceCenter.TradeUtility.getInstance().GetSingleOptionInfo(dd.OptionCode).exe_end_date;
                    }
                    else
                    {
                        dd.OptionMonth = commonMarketInfo00.EndDate.ToString();
                    }
                    dd.StockType = onKeyStrategyModel.StockType;
                    dd.FinalAmount = dd.OEntrustAmount;
                    detailReferScaleColletcion.Add(dd);
                    // Adds the source row's OrderTotalAmount to the total, not the lots to open.
                    orderTotalAmount += onKeyStrategyModel.OrderTotalAmount;
                }

                // Close line for an original leg: closing a buy (1) is a sell (2) priced against
                // buy-one, and closing a sell is a buy priced against sell-one. E.g. a buy leg
                // with chosen 8 and close 3 gives a sell line of 3 with final 5.
                if (onKeyStrategyModel.IsOld && onKeyStrategyModel.CEntrustAmount > 0)
                {
                    OneKeyStrategyModel ddd = new OneKeyStrategyModel();
                    ddd.OptionCode = onKeyStrategyModel.OptionCode;
                    ddd.OptionName = onKeyStrategyModel.OptionName;
                    ddd.CategoryName = onKeyStrategyModel.CategoryName;
                    ddd.CategoryCode = onKeyStrategyModel.CategoryCode;
                    CommonMarketInfo commonMarketInfo00 = marketData[onKeyStrategyModel.OptionCode];
                    ddd.NowPrice = commonMarketInfo00.LastPrice.ToString("0.0000");
                    ddd.AmountPerHand = commonMarketInfo00.AmountPerHand.ToString();
                    ddd.OrderTotalAmount = onKeyStrategyModel.CEntrustAmount;
                    ddd.OrderAmount = (int)onKeyStrategyModel.CEntrustAmount;
                    ddd.CEntrustAmount = onKeyStrategyModel.CEntrustAmount;
                    ddd.TheoryHoldAmount = onKeyStrategyModel.TheoryHoldAmount;
                    ddd.ChooseHoldAmount = onKeyStrategyModel.ChooseHoldAmount;
                    
                    if (onKeyStrategyModel.DirectionType == 1)
                    {
                        ddd.DirectionType = 2;
                        ddd.CompetitorsOnePrice = commonMarketInfo00.BuyPrice1.ToString("0.0000");
                        ddd.CompetitorsOneAmount = commonMarketInfo00.BuyAmount1.ToString();
                    }
                    else
                    {
                        ddd.DirectionType = 1;
                        ddd.CompetitorsOnePrice = commonMarketInfo00.SalePrice1.ToString("0.0000");
                        ddd.CompetitorsOneAmount = commonMarketInfo00.SaleAmount1.ToString();
                    }
                    ddd.Maximum = onKeyStrategyModel.ChooseHoldAmount;
                    ddd.IsCheck = true;
                    ddd.EntrustOc = "C";
                    ddd.OptPriceStep = "0.001";
                    if (commonMarketInfo00.EndDate == 0)
                    {
                        ddd.OptionMonth = CommonDataInterfaceCenter.TradeUtility.getInstance().GetSingleOptionInfo(ddd.OptionCode).exe_end_date;
                    }
                    else
                    {
                        ddd.OptionMonth = commonMarketInfo00.EndDate.ToString();
                    }
                    ddd.StockType = onKeyStrategyModel.StockType;
                    ddd.FinalAmount =ddd.ChooseHoldAmount- ddd.CEntrustAmount;
                    detailReferScaleColletcion.Add(ddd);
                    // As with open lines, the source row's OrderTotalAmount goes into the total;
                    // for an original leg it starts as TheoryHoldAmount.
                    orderTotalAmount += onKeyStrategyModel.OrderTotalAmount;
                }

                //处理条目，含有替换的
                if (onKeyStrategyModel.IsReplace)
                {
                    // Index 0 exists because HsRadioButton_yes_Click adds the child whenever it
                    // sets IsReplace; a child still without a contract yields no line.
                    OneKeyStrategyModelSon onKeyStrategyReplaceModel = onKeyStrategyModel.ReplaceModelCollection[0];
                    if (!String.IsNullOrEmpty(onKeyStrategyReplaceModel.OptionCode))
                    {
                        OneKeyStrategyModel dddd = new OneKeyStrategyModel();
                        dddd.OptionCode = onKeyStrategyReplaceModel.OptionCode;
                        dddd.OptionName = onKeyStrategyReplaceModel.OptionName;
                        dddd.CategoryName = onKeyStrategyReplaceModel.CategoryName;
                        dddd.CategoryCode = onKeyStrategyReplaceModel.CategoryCode;
                        CommonMarketInfo commonMarketInfo00 = marketData[onKeyStrategyReplaceModel.OptionCode];
                        dddd.NowPrice = commonMarketInfo00.LastPrice.ToString("0.0000");
                        dddd.AmountPerHand = commonMarketInfo00.AmountPerHand.ToString();
                        // The replacement opens OpenAmount lots with no theory or chosen hold, so
                        // its ratio reads '0/0'.
                        dddd.OrderTotalAmount = onKeyStrategyReplaceModel.OpenAmount;
                        dddd.OrderAmount = (int)onKeyStrategyReplaceModel.OpenAmount;
                        dddd.TheoryHoldAmount = 0;
                        dddd.ChooseHoldAmount = 0;
                        dddd.HoldAmountStrategy = dddd.TheoryHoldAmount.ToString() + "/" + dddd.ChooseHoldAmount.ToString();
                        dddd.FinalAmount = onKeyStrategyReplaceModel.OpenAmount;
                        dddd.DirectionType = onKeyStrategyReplaceModel.DirectionType;
                        if (dddd.DirectionType == 1)
                        {
                            dddd.CompetitorsOnePrice = commonMarketInfo00.SalePrice1.ToString("0.0000");
                            dddd.CompetitorsOneAmount = commonMarketInfo00.SaleAmount1.ToString();
                        }
                        else
                        {
                            dddd.CompetitorsOnePrice = commonMarketInfo00.BuyPrice1.ToString("0.0000");
                            dddd.CompetitorsOneAmount = commonMarketInfo00.BuyAmount1.ToString();
                        }
                        if (commonMarketInfo00.EndDate == 0)
                        {
                            dddd.OptionMonth = CommonDataInterfaceCenter.TradeUtility.getInstance().GetSingleOptionInfo(onKeyStrategyReplaceModel.OptionCode).exe_end_date;
                        }
                        else
                        {
                            dddd.OptionMonth = commonMarketInfo00.EndDate.ToString();
                        }
                        dddd.Maximum = 100;
                        dddd.StockType = onKeyStrategyReplaceModel.StockType;
                        dddd.EntrustOc = "O";
                        dddd.IsCheck = true;
                        dddd.FrozenHold = "0";
                        dddd.HoldAmount = "0";
                        dddd.OptPriceStep = "0.001";
                        detailReferScaleColletcion.Add(dddd);
                        // Unlike the other two branches, the replacement adds its own lots to the
                        // total.
                        orderTotalAmount += dddd.OrderTotalAmount;
                    }
                }
            }
            // The new collection replaces the old one and is also set directly as the detail
            // grid's ItemsSource.
            strategiesReplaceViewModel.OneKeyETFDataDetailColletcion = detailReferScaleColletcion;
            DetailDatagrid.ItemsSource = strategiesReplaceViewModel.OneKeyETFDataDetailColletcion;
            strategiesReplaceViewModel.OneKeyTotalNumInfo.OneKeyTotalNum = 1;
            strategiesReplaceViewModel.OneKeyTotalNumInfo.OrderETFTotalAmount = orderTotalAmount;
            strategiesReplaceViewModel.OneKeyTotalNumInfo.OrderStockTotalAmount = stockAmount;
            // Records the lines' quotes and subscribes to market updates for them.
            updateCodeDetailList();
        }

        /// <summary>
        /// Publishes the main grid's codes to the shared chosen-code list under currentHandleId
        /// through the dispatcher; rows without a contract add their code as it stands.
        /// </summary>
        private void updateCodeList()
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                currentCodeList.Clear();
                foreach (OneKeyStrategyModel strategyModel in strategiesReplaceViewModel.OneKeyETFDataColletcion)
                {
                    currentCodeList.Add(strategyModel.OptionCode);
                }
                CommonDataInterfaceCenter.CommonFields.UpdateCurrentStrategyList(currentCodeList, currentHandleId);
            }));

        }
        /// <summary>
        /// Fills two lookups keyed by code and direction, e.g. 'ABC_2': compitPriceDic holds the
        /// competitor price and lastPriceDic the last price, and OneKeyOrderType_SelectionChanged
        /// restores from them when the quote mode changes. When two lines share a code and
        /// direction, the later line's values win. It then asks for market updates on every detail
        /// code, delivered to refreashMarketInfo.
        /// </summary>
        private void updateCodeDetailList()
        {

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                currentCodeDetailList.Clear();
                foreach (OneKeyStrategyModel strategyModelDetail in strategiesReplaceViewModel.OneKeyETFDataDetailColletcion)
                {
                    currentCodeDetailList.Add(strategyModelDetail.OptionCode);
                    if (!strategiesReplaceViewModel.compitPriceDic.ContainsKey(strategyModelDetail.OptionCode + "_" + strategyModelDetail.DirectionType.ToString()))
                    {
                        strategiesReplaceViewModel.compitPriceDic.Add(strategyModelDetail.OptionCode + "_" + strategyModelDetail.DirectionType.ToString(), strategyModelDetail.CompetitorsOnePrice);
                    }
                    else
                    {
                        strategiesReplaceViewModel.compitPriceDic[strategyModelDetail.OptionCode + "_" + strategyModelDetail.DirectionType.ToString()] = strategyModelDetail.CompetitorsOnePrice;
                    }

                    if (!strategiesReplaceViewModel.lastPriceDic.ContainsKey(strategyModelDetail.OptionCode + "_" + strategyModelDetail.DirectionType.ToString()))
                    {
                        strategiesReplaceViewModel.lastPriceDic.Add(strategyModelDetail.OptionCode + "_" + strategyModelDetail.DirectionType.ToString(), strategyModelDetail.NowPrice);
                    }
                    else
                    {
                        strategiesReplaceViewModel.lastPriceDic[strategyModelDetail.OptionCode + "_" + strategyModelDetail.DirectionType.ToString()] = strategyModelDetail.NowPrice;
                    }
                }
                CommonOptionMarketFilter filter = new CommonOptionMarketFilter()
                {
                    Id = currentHandleId,
                    Optionlist = currentCodeDetailList
                };
                // Removing the handler before adding it leaves a single copy on this filter.
                filter.EventName -= new CommonMarketInfoReceivedHander(refreashMarketInfo);
                filter.EventName += new CommonMarketInfoReceivedHander(refreashMarketInfo);
                CommonDataInterfaceCenter.TradeUtility.getInstance().GetAllOptionMarketByFilter(filter);
            }));

        }

        /// <summary>
        /// Applies one market update, on the UI thread, to every detail line with the same code.
        /// The size always follows the side the line trades against, and the shown price follows
        /// refreashMarketInfoFlag, with flag 2 leaving it alone. Both lookups are refreshed
        /// whatever the flag, so switching mode later shows current values.
        /// </summary>
        public void refreashMarketInfo(CommonMarketInfo value)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
            if (strategiesReplaceViewModel.OneKeyETFDataDetailColletcion == null)
            {
                return;
            }

            foreach (OneKeyStrategyModel strategyModelDetail in strategiesReplaceViewModel.OneKeyETFDataDetailColletcion)
            {
                // Lines whose code equals their category code are skipped and keep their quotes.
                if (strategyModelDetail.OptionCode.Equals(strategyModelDetail.CategoryCode))
                {
                    continue;
                }
                if (strategyModelDetail.OptionCode.Equals(value.OptionCode))
                {
                    if (strategyModelDetail.DirectionType == 1)
                    {

                        strategyModelDetail.CompetitorsOneAmount = value.SaleAmount1.ToString();
                        if (refreashMarketInfoFlag == 0)
                        {
                            strategyModelDetail.CompetitorsOnePrice = value.SalePrice1.ToString("0.0000");
                        }
                        else if (refreashMarketInfoFlag == 1)
                        {
                            strategyModelDetail.CompetitorsOnePrice = value.LastPrice.ToString("0.0000");
                        }

                        if (!strategiesReplaceViewModel.compitPriceDic.ContainsKey(strategyModelDetail.OptionCode + "_" + strategyModelDetail.DirectionType.ToString()))
                        {
                            // compitPriceDic always gets the sell-one price for buy lines, even
                            // while the shown price is the last price.
                            strategiesReplaceViewModel.compitPriceDic.Add(strategyModelDetail.OptionCode + "_" + strategyModelDetail.DirectionType.ToString(), value.SalePrice1.ToString("0.0000"));
                        }
                        else
                        {
                            strategiesReplaceViewModel.compitPriceDic[strategyModelDetail.OptionCode + "_" + strategyModelDetail.DirectionType.ToString()] = value.SalePrice1.ToString("0.0000");
                        }
                    }
                    else
                    {
                        strategyModelDetail.CompetitorsOneAmount = value.BuyAmount1.ToString();
                        if (refreashMarketInfoFlag == 0)
                        {
                            strategyModelDetail.CompetitorsOnePrice = value.BuyPrice1.ToString("0.0000");
                        }
                        else if (refreashMarketInfoFlag == 1)
                        {
                            strategyModelDetail.CompetitorsOnePrice = value.LastPrice.ToString("0.0000");
                        }

                        if (!strategiesReplaceViewModel.compitPriceDic.ContainsKey(strategyModelDetail.OptionCode + "_" + strategyModelDetail.DirectionType.ToString()))
                        {
                            // Sell lines store the buy-one price in compitPriceDic, whatever the
                            // shown price.
                            strategiesReplaceViewModel.compitPriceDic.Add(strategyModelDetail.OptionCode + "_" + strategyModelDetail.DirectionType.ToString(), value.BuyPrice1.ToString("0.0000"));
                        }
                        else
                        {
                            strategiesReplaceViewModel.compitPriceDic[strategyModelDetail.OptionCode + "_" + strategyModelDetail.DirectionType.ToString()] = value.BuyPrice1.ToString("0.0000");
                        }
                    }
                    if (!strategiesReplaceViewModel.lastPriceDic.ContainsKey(strategyModelDetail.OptionCode + "_" + strategyModelDetail.DirectionType.ToString()))
                    {
                        strategiesReplaceViewModel.lastPriceDic.Add(strategyModelDetail.OptionCode + "_" + strategyModelDetail.DirectionType.ToString(), value.LastPrice.ToString("0.0000"));
                    }
                    else
                    {
                        strategiesReplaceViewModel.lastPriceDic[strategyModelDetail.OptionCode + "_" + strategyModelDetail.DirectionType.ToString()] = value.LastPrice.ToString("0.0000");
                    }
                }
            }
            }));
        }

        //服务端执行错误或者合成错误的操作
        public void MsgHandle(Dictionary<string, object> value, string srcHandleID = null)
        {
            // Only messages whose src_page_id equals this window's id are handled; the key has to
            // be present, since the indexer throws otherwise.
            if (value["src_page_id"].ToString() != currentHandleId)
            {
                return;
            }
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (value.ContainsKey("cmdEntrustRel"))
                {
                    // The failed entrust is passed on as one entry with ErroNo -1, the same shape
                    // Order_Click passes on failure, and both rollbacks for strategy_id run on a
                    // pool thread; strategy_id must parse as an int.
                    CmdEntrustRel cmdEntrustRel = (CmdEntrustRel)value["cmdEntrustRel"];
                    Task.Factory.StartNew(() =>
                    {
                        Dictionary<string, CommonEntrustReturn> t2Info = new Dictionary<string, CommonEntrustReturn>();
                        t2Info.Add(cmdEntrustRel.entrust_code, new CommonEntrustReturn() { ErroNo = -1 });
                        strategiesReplaceViewModel.UpdateBackOStrategies(t2Info, int.Parse(value["strategy_id"].ToString()));
                        strategiesReplaceViewModel.UpdateBackCStrategies(t2Info, int.Parse(value["strategy_id"].ToString()));
                    });
                }
            }));

        }

        /// <summary>
        /// Releases the event subscription, so a closed window no longer handles messages.
        /// </summary>
        private void StrategiesReplace_Closed(object sender, EventArgs e)
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// Checks the detail lines, then updates the strategy and sends the batch. Each code may be
        /// ticked only once, so closing and reopening the same contract in one batch is refused.
        /// Without a trade login it opens the login dialog and stops, so the user has to click
        /// again.
        /// </summary>
        private void Order_Click(object sender, RoutedEventArgs e)
        {
            bool ischecked = false;
            List<String> vv = new List<string>();
            foreach (OneKeyStrategyModel model in strategiesReplaceViewModel.OneKeyETFDataDetailColletcion)
            {
                if (model.IsCheck)
                {
                    if (vv.Contains(model.OptionCode))
                    {
                        HsMessageBox.Show(CommonFields.currentMainWindow(), model.OptionName + "(" + model.OptionCode + "),同一合约不能买卖同时操作！");
                        return;
                    }
                    vv.Add(model.OptionCode);
                    ischecked = true;
                }
            }
            if (!ischecked)
            {
                HsMessageBox.Show(CommonFields.currentMainWindow(), "请勾选内容！");
                return;
            }

            if (CommonFields.currentTradeLoginOperator() == null)
            {
                CommonDataInterfaceCenter.LoginOption loginOption = new CommonDataInterfaceCenter.LoginOption(2);
                loginOption.ShowDialog();
                return;
            }

            // UpdateStrategies runs before the send; if the send reports an error, both UpdateBack
            // calls run with the same strategy number.
            strategiesReplaceViewModel.UpdateStrategies(strategicNo);
            // The send id is the handle id plus the strategy number, e.g. 'StrategiesReplace_7'.
            Dictionary<String, CommonEntrustReturn> t2Info = strategiesReplaceViewModel.sendT2Strategy(currentHandleId + "_" + strategicNo.ToString());
            if (t2Info != null && t2Info.Count > 0)
            {
                // The first entry with a non-zero ErroNo starts the rollback of open and close
                // updates on a pool thread, passing the whole result map, and shows that entry's
                // ErroInfo. The success message and closing happen only when every entry is 0; a
                // null or empty result leaves the window open with no message.
                foreach (String entrustCode in t2Info.Keys)
                {
                    if (t2Info[entrustCode].ErroNo != 0)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            strategiesReplaceViewModel.UpdateBackOStrategies(t2Info, strategicNo);
                            strategiesReplaceViewModel.UpdateBackCStrategies(t2Info, strategicNo);
                        });

                        HsMessageBox.Show(CommonFields.currentMainWindow(), "一键下单申请提交失败:" + t2Info[entrustCode].ErroInfo);
                        return;
                    }

                }
                HsMessage.Show(CommonFields.currentMainWindow(), "一键下单申请已提交！");
                Close();
            }
        }

        /// <summary>
        /// If any line is still unchecked, only the total is refreshed. When all are checked,
        /// setting AllCheckBox raises AllCheckBox_Checked, which ticks every line and recomputes
        /// the total as well.
        /// </summary>
        private void OneDataCheck_Checked(object sender, RoutedEventArgs e)
        {
            bool allChecked = true;
            foreach (OneKeyStrategyModel model in strategiesReplaceViewModel.OneKeyETFDataDetailColletcion)
            {
                if (!model.IsCheck)
                {
                    updateOrderETFTotalAmount();
                    return;
                }
            }
            if (allChecked)
            {
                AllCheckBox.IsChecked = true;
            }
            else
            {
                AllCheckBox.IsChecked = false;
            }
            updateOrderETFTotalAmount();
        }

        private void OneDataCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            // Raising the flag makes AllCheckBox_Unchecked return early, so clearing the header
            // box leaves the other lines checked.
            checkFlag = 2;
            AllCheckBox.IsChecked = false;
            updateOrderETFTotalAmount();
            checkFlag = 1;
        }
        private void AllCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (strategiesReplaceViewModel == null || strategiesReplaceViewModel.OneKeyETFDataDetailColletcion == null)
            {
                return;
            }
            foreach (OneKeyStrategyModel model in strategiesReplaceViewModel.OneKeyETFDataDetailColletcion)
            {
                model.IsCheck = true;
            }
            updateOrderETFTotalAmount();
        }
        private void AllCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Only a direct uncheck of the header box clears every line; one raised by
            // OneDataCheck_Unchecked is ignored.
            if (checkFlag == 2)
            {
                return;
            }
            foreach (OneKeyStrategyModel model in strategiesReplaceViewModel.OneKeyETFDataDetailColletcion)
            {
                model.IsCheck = false;
            }
            updateOrderETFTotalAmount();
        }

        /// <summary>
        /// Sums OrderTotalAmount over checked lines, e.g. checked 3 and 2 with an unchecked 4 give
        /// 5.
        /// </summary>
        private void updateOrderETFTotalAmount()
        {
            if (strategiesReplaceViewModel == null || strategiesReplaceViewModel.OneKeyTotalNumInfo == null)
            {
                return;
            }
            double totalAmount = 0;

            foreach (OneKeyStrategyModel model in strategiesReplaceViewModel.OneKeyETFDataDetailColletcion)
            {
                if (model.IsCheck)
                {
                    totalAmount += model.OrderTotalAmount;
                }
            }


            strategiesReplaceViewModel.OneKeyTotalNumInfo.OrderETFTotalAmount = totalAmount;
        }

        /// <summary>
        /// Switches the quote mode. Index 0 restores the competitor prices kept in compitPriceDic,
        /// index 1 the last prices in lastPriceDic, and index 2 only sets the flag and keeps the
        /// shown prices. Index 1 shows the third panel and index 2 the second. OrderTypeModels is
        /// indexed by the same number, so it needs at least three entries.
        /// </summary>
        private void OneKeyOrderType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Guards against a selection change arriving before the constructor assigns the view
            // model, which happens only after InitializeComponent.
            if (strategiesReplaceViewModel == null)
            {
                return;
            }
            if (OneKeyOrderType.SelectedIndex == 0)
            {
                strategiesReplaceViewModel.SelectedOrderTypeModel = strategiesReplaceViewModel.OrderTypeModels[0];
                strategiesReplaceViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Visible;
                strategiesReplaceViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Collapsed;
                strategiesReplaceViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Collapsed;
                refreashMarketInfoFlag = 0;
                if (strategiesReplaceViewModel != null)
                {
                    foreach (OneKeyStrategyModel model in strategiesReplaceViewModel.OneKeyETFDataDetailColletcion)
                    {
                        // Lines with no recorded quote keep their current price.
                        if (strategiesReplaceViewModel.compitPriceDic.ContainsKey(model.OptionCode + "_" + model.DirectionType.ToString()))
                        {
                            model.CompetitorsOnePrice = strategiesReplaceViewModel.compitPriceDic[model.OptionCode + "_" + model.DirectionType.ToString()];
                        }
                    }
                }
            }
            else if (OneKeyOrderType.SelectedIndex == 1)
            {
                strategiesReplaceViewModel.SelectedOrderTypeModel = strategiesReplaceViewModel.OrderTypeModels[1];
                strategiesReplaceViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Collapsed;
                strategiesReplaceViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Collapsed;
                strategiesReplaceViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Visible;
                refreashMarketInfoFlag = 1;
                if (strategiesReplaceViewModel != null)
                {
                    foreach (OneKeyStrategyModel model in strategiesReplaceViewModel.OneKeyETFDataDetailColletcion)
                    {
                        if (strategiesReplaceViewModel.lastPriceDic.ContainsKey(model.OptionCode + "_" + model.DirectionType.ToString()))
                        {
                            model.CompetitorsOnePrice = strategiesReplaceViewModel.lastPriceDic[model.OptionCode + "_" + model.DirectionType.ToString()];
                        }
                    }
                }
            }
            else if (OneKeyOrderType.SelectedIndex == 2)
            {
                strategiesReplaceViewModel.SelectedOrderTypeModel = strategiesReplaceViewModel.OrderTypeModels[2];
                strategiesReplaceViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Collapsed;
                strategiesReplaceViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Visible;
                strategiesReplaceViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Collapsed;
                refreashMarketInfoFlag = 2;
            }
        }

        /// <summary>
        /// Empties only the detail grid; the price lookups and the main grid stay as they are.
        /// </summary>
        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            strategiesReplaceViewModel.OneKeyETFDataDetailColletcion.Clear();
        }

        /// <summary>
        /// Gives each contract dropdown this window's handle id and sets its RemoveRrepeatability
        /// to true.
        /// </summary>
        private void OptionDropdownUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as OptionDropdownUserControl).MsgHandId = this.currentHandleId;
            (sender as OptionDropdownUserControl).RemoveRrepeatability = true;
        }
    }
}
