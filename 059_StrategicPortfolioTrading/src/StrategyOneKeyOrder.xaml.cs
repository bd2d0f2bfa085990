/*
 * Runs a window for placing a multi-leg strategy order in one action. Its rows are option legs and
 * spot/ETF legs, told apart by whether OptionCode equals CategoryCode. The constructor subscribes
 * to spot quotes, and updateCodeList seeds two price caches and subscribes to option quotes for
 * every row code. Both quote handlers run on the dispatcher. They update each row's displayed
 * price and refresh the caches, which are keyed "code_direction". The price-type selector picks
 * which cache fills the rows, and the check boxes and quantity spinners recompute two totals. The
 * one-key button saves the strategy, sends every leg, and deletes the saved strategy if any leg
 * fails.
 */
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using OptionsCommonLibs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace StrategicPortfolioTrading
{
    /// <summary>
    /// Plain holder for an option code, a direction, a month, and a category name and code, with no
    /// logic of its own.
    /// </summary>
    public class OperResult {
        private String optionCode;
        private int directionType;
        private string optionMonth;
        private string categoryName;
        private string categoryCode;
        public String OptionCode
        {
            get { return optionCode; }
            set { optionCode = value; }
        }
        public int DirectionType
        {
            get { return directionType; }
            set { directionType = value; }
        }
        public string OptionMonth
        {
            get { return optionMonth; }
            set { optionMonth = value; }
        }
        public String CategoryName
        {
            get { return categoryName; }
            set { categoryName = value; }
        }
        public String CategoryCode
        {
            get { return categoryCode; }
            set { categoryCode = value; }
        }
    }
    /// <summary>
    /// StrategyOneKeyOrder.xaml 的交互逻辑
    /// </summary>
    public partial class StrategyOneKeyOrder : HsWindow
    {
        public StrategyOneKeyOrderViewModel strategyOneKeyOrderViewModel;
        /// <summary>
        /// Passed to the quote filters and trade instances as their handle. The spot filter appends
        /// "_Sec", and the order batch appends "_" plus the saved strategy id.
        /// </summary>
        private String currentHandleId = "StrategyOneKeyOrderViewModel";
        /// <summary>
        /// Rebuilt by updateCodeList from every row's OptionCode, spot legs included, and handed to
        /// the option quote filter.
        /// </summary>
        private List<String> currentCodeList = new List<String>();
        /// <summary>
        /// Normally 1. OneDataCheck_Unchecked sets it to 2 only while it unticks the select-all
        /// box, so AllCheckBox_Unchecked knows not to untick every row.
        /// </summary>
        private int checkFlag = 1;
        /// <summary>
        /// Chooses what the quote handlers write into CompetitorsOnePrice. 0 writes the opposing
        /// best price, 1 writes the last price, and 2 leaves rows untouched. It starts at 0, which
        /// matches panel one being visible in the constructor.
        /// </summary>
        private int refreashMarketInfoFlag;
        /// <summary>
        /// Order matters here. The view model and its TotalNum and RefreashMarketInfo objects must
        /// exist before any handler, binding or total update runs, and the rows must be handed over
        /// before updateCodeList walks them.
        /// </summary>
        public StrategyOneKeyOrder(ObservableCollection<OneKeyStrategyModel> oneKeyETFDataColletcion)
        {
            InitializeComponent();
            strategyOneKeyOrderViewModel = new StrategyOneKeyOrderViewModel();
            this.DataContext = strategyOneKeyOrderViewModel;
            strategyOneKeyOrderViewModel.OneKeyTotalNumInfo = new TotalNum();

            strategyOneKeyOrderViewModel.RefreashMarketInfo = new RefreashMarketInfo();
            strategyOneKeyOrderViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Visible;
            strategyOneKeyOrderViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Collapsed;
            strategyOneKeyOrderViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Collapsed;
            UcfContext.EventAggregator.Subscribe(this, "StrategyOneKeyOrder");

            //ETF和现货行情
            CommonSecOptionMarketFilter secFilter = new CommonSecOptionMarketFilter();
            // The "_Sec" suffix gives the spot/ETF subscription an id separate from the option
            // subscription, which uses the bare handle.
            secFilter.Id = currentHandleId + "_Sec";
            // Removing before adding keeps at most one UpdateSecTickData handler attached to this
            // filter.
            secFilter.EventName -= UpdateSecTickData;
            secFilter.EventName += UpdateSecTickData;
            TradeUtility.getInstance().GetAllSecMarket(secFilter);
            TradeUtility.getInstance().GetEvent(currentHandleId);
            TradeUtility.getStockInstance().GetEvent(currentHandleId);
            // Default strategy name is the prefix plus a ten-digit month-day-hour-minute-second
            // stamp, so names made in the same second coincide.
            string currentTime = DateTime.Now.ToString("MMddHHmmss");//加上时分秒
            this.StrategyName.Text = "组合策略" + currentTime;
            strategyOneKeyOrderViewModel.oneKeyETFDataColletcion = oneKeyETFDataColletcion;
            // updateCodeList queues its work on the dispatcher, so the caches are seeded and the
            // option subscription made after the current dispatcher work, including this
            // constructor, has finished.
            updateCodeList();
        }

        /// <summary>
        /// 处理ETF现货推送
        /// </summary>
        /// <param name="value"></param>
        private void UpdateSecTickData(CommonSecMarketInfo value)
        {
            // Runs on the UI thread, because it changes bound row properties and the caches that
            // OneKeyOrderType_SelectionChanged reads there.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (strategyOneKeyOrderViewModel.OneKeyETFDataColletcion == null)
                {
                    return;
                }
                foreach (OneKeyStrategyModel oneInfo in strategyOneKeyOrderViewModel.OneKeyETFDataColletcion)
                {
                    // Only spot/ETF legs match: their OptionCode equals CategoryCode and also
                    // equals the pushed stock_code. Option legs are left to refreashMarketInfo.
                    if (oneInfo.OptionCode == oneInfo.CategoryCode && oneInfo.OptionCode == value.stock_code)
                    {
                        // Direction 1 takes sale_price1 and any other direction takes buy_price1,
                        // so each leg shows the opposing side's best price. With flag 2, the row
                        // is not touched, but both caches still update.
                        if (oneInfo.DirectionType == 1)
                        {
                            if (refreashMarketInfoFlag == 0)
                            {
                                oneInfo.CompetitorsOnePrice = value.sale_price1;
                            }
                            else if (refreashMarketInfoFlag == 1)
                            {
                                oneInfo.CompetitorsOnePrice = value.last_price;
                            }
                            // The cache always stores the opposing best price, whatever the flag,
                            // so switching back to index 0 shows the latest value. For example,
                            // code X with direction 1 is cached under "X_1".
                            if (!(strategyOneKeyOrderViewModel.compitPriceDic.ContainsKey(oneInfo.OptionCode + "_" + oneInfo.DirectionType)))
                            {
                                strategyOneKeyOrderViewModel.compitPriceDic.Add(oneInfo.OptionCode + "_" + oneInfo.DirectionType, value.sale_price1);
                            }
                            else
                            {
                                strategyOneKeyOrderViewModel.compitPriceDic[oneInfo.OptionCode + "_" + oneInfo.DirectionType] = value.sale_price1;
                            }
                        }
                        else
                        {
                            if (refreashMarketInfoFlag == 0)
                            {
                                oneInfo.CompetitorsOnePrice = value.buy_price1;
                            }
                            else if (refreashMarketInfoFlag == 1)
                            {
                                oneInfo.CompetitorsOnePrice = value.last_price;
                            }
                            if (!(strategyOneKeyOrderViewModel.compitPriceDic.ContainsKey(oneInfo.OptionCode + "_" + oneInfo.DirectionType)))
                            {
                                strategyOneKeyOrderViewModel.compitPriceDic.Add(oneInfo.OptionCode + "_" + oneInfo.DirectionType, value.buy_price1);
                            }
                            else
                            {
                                strategyOneKeyOrderViewModel.compitPriceDic[oneInfo.OptionCode + "_" + oneInfo.DirectionType] = value.buy_price1;
                            }
                        }
                        // The last price is cached for every matching leg, regardless of direction
                        // or flag, and is used when the selector moves to index 1.
                        if (!(strategyOneKeyOrderViewModel.lastPriceDic.ContainsKey(oneInfo.OptionCode + "_" + oneInfo.DirectionType)))
                        {
                            strategyOneKeyOrderViewModel.lastPriceDic.Add(oneInfo.OptionCode + "_" + oneInfo.DirectionType, value.last_price);
                        }
                        else
                        {
                            strategyOneKeyOrderViewModel.lastPriceDic[oneInfo.OptionCode + "_" + oneInfo.DirectionType] = value.last_price;
                        }
                    }
                }
            }));
           
        }

        /// <summary>
        /// Seeds both caches from each row's current CompetitorsOnePrice and NowPrice, so switching
        /// price type before any quote arrives still restores a value. It then subscribes to option
        /// quotes for the collected codes.
        /// </summary>
        private void updateCodeList()
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                currentCodeList.Clear();
                foreach (OneKeyStrategyModel oneInfo in strategyOneKeyOrderViewModel.OneKeyETFDataColletcion)
                {
                    currentCodeList.Add(oneInfo.OptionCode);
                    // An existing key is overwritten, so calling this again keeps one entry per
                    // code and direction pair.
                    if (!(strategyOneKeyOrderViewModel.compitPriceDic.ContainsKey(oneInfo.OptionCode + "_" + oneInfo.DirectionType)))
                    {
                        strategyOneKeyOrderViewModel.compitPriceDic.Add(oneInfo.OptionCode + "_" + oneInfo.DirectionType, oneInfo.CompetitorsOnePrice);
                    }
                    else
                    {
                        strategyOneKeyOrderViewModel.compitPriceDic[oneInfo.OptionCode + "_" + oneInfo.DirectionType] = oneInfo.CompetitorsOnePrice;
                    }
                    if (!(strategyOneKeyOrderViewModel.lastPriceDic.ContainsKey(oneInfo.OptionCode + "_" + oneInfo.DirectionType)))
                    {
                        strategyOneKeyOrderViewModel.lastPriceDic.Add(oneInfo.OptionCode + "_" + oneInfo.DirectionType, oneInfo.NowPrice);
                    }
                    else
                    {
                        strategyOneKeyOrderViewModel.lastPriceDic[oneInfo.OptionCode + "_" + oneInfo.DirectionType] = oneInfo.NowPrice;
                    }
                }
                CommonOptionMarketFilter optionFilter = new CommonOptionMarketFilter();
                optionFilter.Id = currentHandleId;
                // The list also holds spot codes. refreashMarketInfo ignores any spot rows it
                // would match, because it skips rows whose OptionCode equals CategoryCode.
                optionFilter.Optionlist = currentCodeList;
                // Removing before adding keeps at most one refreashMarketInfo handler attached to
                // this filter.
                optionFilter.EventName -= refreashMarketInfo;
                optionFilter.EventName += refreashMarketInfo;
                //行情
                TradeUtility.getInstance().GetAllOptionMarketByFilter(optionFilter);
            }));
        }

        /// <summary>
        /// Option quote handler. Like UpdateSecTickData it marshals to the dispatcher, so rows and
        /// caches are only touched on the UI thread.
        /// </summary>
        public void refreashMarketInfo(CommonMarketInfo value)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
            if (strategyOneKeyOrderViewModel.OneKeyETFDataColletcion == null)
            {
                return;
            }
            foreach (OneKeyStrategyModel oneInfo in strategyOneKeyOrderViewModel.OneKeyETFDataColletcion)
            {
                // The mirror of the spot check: only option legs, where OptionCode differs from
                // CategoryCode, whose code matches the pushed quote are updated. This throws if a
                // row's OptionCode is null.
                if (!oneInfo.OptionCode.Equals(oneInfo.CategoryCode) && oneInfo.OptionCode.Equals(value.OptionCode))
                {
                    if (oneInfo.DirectionType == 1)
                    {
                        if (refreashMarketInfoFlag == 0)
                        {
                            // Option prices are stored as strings with four decimals, for example
                            // 0.05 becomes "0.0500", the same as the values written into both
                            // caches.
                            oneInfo.CompetitorsOnePrice = value.SalePrice1.ToString("0.0000");
                        }
                        else if (refreashMarketInfoFlag == 1)
                        {
                            oneInfo.CompetitorsOnePrice = value.LastPrice.ToString("0.0000");
                        }
                        if (!(strategyOneKeyOrderViewModel.compitPriceDic.ContainsKey(oneInfo.OptionCode + "_" + oneInfo.DirectionType)))
                        {
                            strategyOneKeyOrderViewModel.compitPriceDic.Add(oneInfo.OptionCode + "_" + oneInfo.DirectionType, value.SalePrice1.ToString("0.0000"));
                        }
                        else
                        {
                            strategyOneKeyOrderViewModel.compitPriceDic[oneInfo.OptionCode + "_" + oneInfo.DirectionType] = value.SalePrice1.ToString("0.0000");
                        }
                    }
                    else
                    {
                        if (refreashMarketInfoFlag == 0)
                        {
                            oneInfo.CompetitorsOnePrice = value.BuyPrice1.ToString("0.0000");
                        }
                        else if (refreashMarketInfoFlag == 1)
                        {
                            oneInfo.CompetitorsOnePrice = value.LastPrice.ToString("0.0000");
                        }
                        if (!(strategyOneKeyOrderViewModel.compitPriceDic.ContainsKey(oneInfo.OptionCode + "_" + oneInfo.DirectionType)))
                        {
                            strategyOneKeyOrderViewModel.compitPriceDic.Add(oneInfo.OptionCode + "_" + oneInfo.DirectionType, value.BuyPrice1.ToString("0.0000"));
                        }
                        else
                        {
                            strategyOneKeyOrderViewModel.compitPriceDic[oneInfo.OptionCode + "_" + oneInfo.DirectionType] = value.BuyPrice1.ToString("0.0000");
                        }
                    }
                    if (!(strategyOneKeyOrderViewModel.lastPriceDic.ContainsKey(oneInfo.OptionCode + "_" + oneInfo.DirectionType)))
                    {
                        strategyOneKeyOrderViewModel.lastPriceDic.Add(oneInfo.OptionCode + "_" + oneInfo.DirectionType, value.LastPrice.ToString("0.0000"));
                    }
                    else
                    {
                        strategyOneKeyOrderViewModel.lastPriceDic[oneInfo.OptionCode + "_" + oneInfo.DirectionType] = value.LastPrice.ToString("0.0000");
                    }
                }
            }
            }));
        }

        /// <summary>
        /// Needs a logged-in trade operator. Otherwise it opens the login dialog and returns
        /// without saving anything.
        /// </summary>
        private void OneKey_Click(object sender, RoutedEventArgs e)
        {
            if (CommonFields.currentTradeLoginOperator() == null)
            {
                CommonDataInterfaceCenter.LoginOption LoginOption = new CommonDataInterfaceCenter.LoginOption(2);
                LoginOption.ShowDialog();
                return;
            }

            int strategy_id;
            // Saves the strategy with its name, the whole-number total multiplier and the selected
            // price type index. An id of 0 means the save failed, and nothing is sent.
            strategy_id = strategyOneKeyOrderViewModel.saveStrategy(this.StrategyName.Text, (int)this.OneKeyTotal.Value.Value, this.OneKeyOrderType.SelectedIndex);
            if (strategy_id == 0)
            {
                //提示用户生成策略报单失败
                HsMessageBox.Show(CommonFields.currentMainWindow(), "一键下单申请提交失败！");
                return;
            }
            // Option legs are sent under the handle plus the strategy id. Spot legs are then sent
            // separately, and their results are merged into the same dictionary by entrust key.
            Dictionary<String, CommonEntrustReturn> listOption = strategyOneKeyOrderViewModel.sendT2Strategy(currentHandleId + "_" + strategy_id);
            //发送ETF和现货
            Dictionary<String, CommonEntrustReturn> listSec = strategyOneKeyOrderViewModel.sendT2SecStrategy();
            if (listSec.Count > 0)
            {
                foreach (var item in listSec)
                {
                    listOption.Add(item.Key, item.Value);
                }
            }
            // If no results come back, neither message is shown and the window stays open.
            if (listOption != null && listOption.Count > 0)
            {
                foreach (String item in listOption.Keys)
                {
                    // A single nonzero ErroNo counts as a failure of the whole batch. The
                    // remaining results are not checked, and the legs already sent are not
                    // withdrawn here.
                    if (listOption[item].ErroNo != 0)
                    {
                        // Deletion of the saved strategy runs on a background task, so the failure
                        // message and the closing of the window do not wait for it.
                        Task.Factory.StartNew(() =>
                        {
                            //删除同参数未提交的量化策略
                            ClientStrategyCRUD.deleteStrategy(strategy_id);
                        });
                        //提示用户生成策略报单失败
                        HsMessageBox.Show(CommonFields.currentMainWindow(), "一键下单申请提交失败！");
                        this.Close();
                        return;
                    }
                }
                HsMessage.Show("一键下单申请提交成功！", MessageTypes.Success);

                // On success, the build view model is told "Success", and the management view
                // model gets the new strategy id, sent with the "StrategyOneKeyOrder" tag.
                UcfContext.EventAggregator.Publish("Success", true, null, "StrategyBuildViewModel");
                UcfContext.EventAggregator.Publish(strategy_id.ToString(), true, "StrategyOneKeyOrder", "StrategicManagementViewModel");
                this.Close();
            }
        }


        /// <summary>
        /// If any row is still unticked, only the totals are recomputed. Once every row is ticked,
        /// the select-all box is set, which fires AllCheckBox_Checked. That handler re-ticks all
        /// rows and recomputes the totals as well.
        /// </summary>
        private void OneDataCheck_Checked(object sender, RoutedEventArgs e)
        {
            bool isChecked = true;
            foreach (OneKeyStrategyModel oneInfo in strategyOneKeyOrderViewModel.OneKeyETFDataColletcion)
            {
                if (!oneInfo.IsCheck)
                {
                    updateOrderETFTotalAmount();
                    return;
                }
            }
            if (isChecked)
            {
                this.AllCheckBox.IsChecked = true;
            }
            else
            {
                this.AllCheckBox.IsChecked = false;
            }
            updateOrderETFTotalAmount();
        }

        /// <summary>
        /// Unticking one row must clear the select-all box without unticking the others. Setting
        /// checkFlag to 2 around the assignment makes AllCheckBox_Unchecked return early, and it is
        /// restored to 1 afterwards.
        /// </summary>
        private void OneDataCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            checkFlag = 2;
            this.AllCheckBox.IsChecked = false;
            updateOrderETFTotalAmount();
            checkFlag = 1;
        }

        private void AllCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // A null check, because the event can fire before the constructor has created the view
            // model, for example during InitializeComponent.
            if (strategyOneKeyOrderViewModel == null || strategyOneKeyOrderViewModel.OneKeyETFDataColletcion == null)
            {
                return;
            }
            foreach (OneKeyStrategyModel oneKeyETFData in strategyOneKeyOrderViewModel.OneKeyETFDataColletcion)
            {
                oneKeyETFData.IsCheck = true;
            }
            updateOrderETFTotalAmount();
        }

        private void AllCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // A value of 2 means a single row was unticked, not the select-all box. Clearing all
            // rows here would undo the other rows' ticks.
            if (checkFlag == 2)
            {
                return;
            }
            foreach (OneKeyStrategyModel oneKeyETFData in strategyOneKeyOrderViewModel.OneKeyETFDataColletcion)
            {
                oneKeyETFData.IsCheck = false;
            }
            updateOrderETFTotalAmount();
        }


        /// <summary>
        /// Sums the existing OrderTotalAmount of ticked rows only, without recomputing it. Spot
        /// legs go to OrderStockTotalAmount and option legs to OrderETFTotalAmount. For example,
        /// ticked option rows of 20 and 10 plus an unticked one of 50 give an ETF total of 30.
        /// </summary>
        private void updateOrderETFTotalAmount()
        {
            if (strategyOneKeyOrderViewModel == null || strategyOneKeyOrderViewModel.OneKeyTotalNumInfo == null)
            {
                return;
            }
            double tmp = 0;
            double tmp2 = 0;
            foreach (OneKeyStrategyModel oneKeyETFData in strategyOneKeyOrderViewModel.OneKeyETFDataColletcion)
            {
                if (oneKeyETFData.IsCheck && oneKeyETFData.CategoryCode == oneKeyETFData.OptionCode)
                {
                    tmp2 = tmp2 + oneKeyETFData.OrderTotalAmount;
                }
                if (oneKeyETFData.IsCheck && oneKeyETFData.CategoryCode != oneKeyETFData.OptionCode)
                {
                    tmp = tmp + oneKeyETFData.OrderTotalAmount;
                }
            }
            strategyOneKeyOrderViewModel.OneKeyTotalNumInfo.OrderStockTotalAmount = tmp2;
            strategyOneKeyOrderViewModel.OneKeyTotalNumInfo.OrderETFTotalAmount = tmp;
        }

        private void OneKeyTotal_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            // A null spinner value is read as 0, and the decimal is cast to int, which drops any
            // fraction.
            int oneKeyTotalValue = (int)OneKeyTotal.Value.GetValueOrDefault();
            updateColletcionTotalAmount(oneKeyTotalValue);

            // The new multiplier is published to the build view model and to the chart view model,
            // so they can follow the quantity.
            UcfContext.EventAggregator.Publish(oneKeyTotalValue, true, null, "StrategyBuildViewModel");
            UcfContext.EventAggregator.Publish(oneKeyTotalValue, true, null, "LiveChartViewModel");
        }

        /// <summary>
        /// Recomputes OrderTotalAmount as OrderAmount times the multiplier for ticked rows only,
        /// then stores the two sums. Unticked rows keep their previous OrderTotalAmount, so ticking
        /// them later adds that older figure until the next recompute.
        /// </summary>
        private void updateColletcionTotalAmount(int value)
        {
            if (strategyOneKeyOrderViewModel == null || strategyOneKeyOrderViewModel.OneKeyTotalNumInfo == null)
            {
                return;
            }
            double tmp = 0;
            double tmp2 = 0;
            foreach (OneKeyStrategyModel oneInfo in strategyOneKeyOrderViewModel.OneKeyETFDataColletcion)
            {
                if (oneInfo.IsCheck && oneInfo.CategoryCode == oneInfo.OptionCode)
                {
                    // For example, OrderAmount 2 with a multiplier of 5 gives 10, which is added
                    // to the spot total.
                    oneInfo.OrderTotalAmount = oneInfo.OrderAmount * value;
                    tmp2 = tmp2 + oneInfo.OrderTotalAmount;
                }
                if (oneInfo.IsCheck && oneInfo.CategoryCode != oneInfo.OptionCode)
                {
                    oneInfo.OrderTotalAmount = oneInfo.OrderAmount * value;
                    tmp = tmp + oneInfo.OrderTotalAmount;
                }
            }
            strategyOneKeyOrderViewModel.OneKeyTotalNumInfo.OrderETFTotalAmount = tmp;
            strategyOneKeyOrderViewModel.OneKeyTotalNumInfo.OrderStockTotalAmount = tmp2;
        }

        private void StrategyOneKeyOrder_Closed(object sender, EventArgs e)
        {
            // Detaches this window from the event aggregator and calls T2Uint on the trade
            // instance with the "StrategyOneKeyOrder" name when the window closes.
            UcfContext.EventAggregator.Unsubscribe(this);
            TradeUtility.getInstance().T2Uint("StrategyOneKeyOrder");
        }
 
        private void OrderAmount_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            // A per-row quantity change reuses the current multiplier to recompute every ticked
            // row and both totals.
            int oneKeyTotalValue = (int)OneKeyTotal.Value.GetValueOrDefault();
            updateColletcionTotalAmount(oneKeyTotalValue);
        }
        /// <summary>
        /// 行情类型切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OneKeyOrderType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selector can fire before the view model exists, for example during
            // InitializeComponent.
            if (strategyOneKeyOrderViewModel == null)
            {
                return;
            }
            // Each index sets refreashMarketInfoFlag, so later quotes follow the new choice, and
            // shows one of three panels. Indexes 0 and 1 also refill every row at once from the
            // matching cache.
            if (this.OneKeyOrderType.SelectedIndex == 0)
            {
                strategyOneKeyOrderViewModel.SelectedOrderTypeModel = strategyOneKeyOrderViewModel.OrderTypeModels[0];
                strategyOneKeyOrderViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Visible;
                strategyOneKeyOrderViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Collapsed;
                strategyOneKeyOrderViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Collapsed;
                refreashMarketInfoFlag = 0;
                foreach (OneKeyStrategyModel oneInfo in strategyOneKeyOrderViewModel.OneKeyETFDataColletcion)
                {
                    // Rows whose key has not been cached keep their current price.
                    if (strategyOneKeyOrderViewModel.compitPriceDic.ContainsKey(oneInfo.OptionCode + "_" + oneInfo.DirectionType))
                    {
                        oneInfo.CompetitorsOnePrice = strategyOneKeyOrderViewModel.compitPriceDic[oneInfo.OptionCode + "_" + oneInfo.DirectionType];
                    }
                }
            }
            else if (this.OneKeyOrderType.SelectedIndex == 1)
            {
                strategyOneKeyOrderViewModel.SelectedOrderTypeModel = strategyOneKeyOrderViewModel.OrderTypeModels[1];
                strategyOneKeyOrderViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Collapsed;
                strategyOneKeyOrderViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Collapsed;
                strategyOneKeyOrderViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Visible;
                refreashMarketInfoFlag = 1;
                foreach (OneKeyStrategyModel oneInfo in strategyOneKeyOrderViewModel.OneKeyETFDataColletcion)
                {
                    if (strategyOneKeyOrderViewModel.lastPriceDic.ContainsKey(oneInfo.OptionCode + "_" + oneInfo.DirectionType))
                    {
                        oneInfo.CompetitorsOnePrice = strategyOneKeyOrderViewModel.lastPriceDic[oneInfo.OptionCode + "_" + oneInfo.DirectionType];
                    }
                }
            }
            else if (this.OneKeyOrderType.SelectedIndex == 2)
            {
                // Index 2 shows panel two and sets the flag to 2. Rows are not refilled, and later
                // quotes stop overwriting CompetitorsOnePrice, though both caches keep updating.
                strategyOneKeyOrderViewModel.SelectedOrderTypeModel = strategyOneKeyOrderViewModel.OrderTypeModels[2];
                strategyOneKeyOrderViewModel.RefreashMarketInfo.RefreashMarketInfoOneFlag = Visibility.Collapsed;
                strategyOneKeyOrderViewModel.RefreashMarketInfo.RefreashMarketInfoTwoFlag = Visibility.Visible;
                strategyOneKeyOrderViewModel.RefreashMarketInfo.RefreashMarketInfoThreeFlag = Visibility.Collapsed;
                refreashMarketInfoFlag = 2;
            }
        }

        private void configSet_Click(object sender, RoutedEventArgs e)
        {
            // Opens HedgeSetting as a modal dialog owned by this window and centered on it.
            Window hedgeSetting = new HedgeSetting();
            hedgeSetting.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            hedgeSetting.Owner = this;
            hedgeSetting.ShowDialog();
        }
    }
}
