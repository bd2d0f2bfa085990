/*
 * Keeps an option strategy build table whose rows group legs by underlying category. Legs are
 * added or removed as quote prices are ticked, and each leg and row keeps Greek totals scaled by
 * order amount and the order multiplier. Market ticks come in through callbacks registered with
 * TradeUtility, are queued onto the UI dispatcher, and refresh quotes, Greeks and totals in place.
 * Adding, removing or changing an amount also updates chartColletcion through
 * analyseStrategyChart, which drops out-of-order calls by timestamp and publishes the set to the
 * chart listener. Submitting opens a one-key order dialog built from the legs, and stock legs
 * reach the chart through the shared dic map.
 */
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace StrategicPortfolioTrading
{
    /// <summary>
    /// StrategyBuild.xaml 的交互逻辑
    /// </summary>
    public partial class StrategyBuild : PluginBase, IHandle<string>, IHandle<int>
    {
        /// <summary>
        /// Serves as the event-aggregator subscription id, as the id of the option market filter
        /// and as the handle released when the plugin closes; the securities filter appends "_Sec"
        /// to it.
        /// </summary>
        private string currentHandleId = "StrategyBuildViewModel";
        //开盘时间
        private readonly DateTime t1 = Convert.ToDateTime("09:00:00");
        //收盘时间
        private readonly DateTime t2 = Convert.ToDateTime("09:30:00");
        //初始化页面
        private int initPageFlag = 1;
        //更新数据的合约代码列表
        private List<string> currentCodeList = new List<string>();
        //策略表中status列表
        private StrategyBuildViewModel buildViewModel;
        //初始化图表数据集
        private ObservableCollection<OneKeyStrategyModel> chartColletcion = new ObservableCollection<OneKeyStrategyModel>();
        //持仓合约code转为期权实时报价
        private Dictionary<string, object> dic = new Dictionary<string, object>();
        //每次建仓添加合约的参数Flag
        private bool loadSonDataGridStratergyFlag;
        //存放子表格
        private List<HsDataGrid> sonDataGridStratergys = new List<HsDataGrid>();
        //本次图表绘制获取的最新时间戳
        private long dateNow;
        //构造方法
        public StrategyBuild()
        {
            // initPageFlag is 1 for every new instance because the field initializer runs first,
            // so this branch runs on each construction; setting it to 2 at the end tells
            // UpdateSecTickData that setup has finished.
            if (initPageFlag == 1)
            {
                this.InitializeComponent();

                // The securities tick subscription is registered before the view model exists,
                // which is why UpdateSecTickData checks initPageFlag and a null buildViewModel
                // before touching anything.
                CommonSecOptionMarketFilter filterValue = new CommonSecOptionMarketFilter()
                {
                    Id = currentHandleId + "_Sec"
                };
                // Removing before adding keeps at most one UpdateSecTickData handler attached to
                // this filter object, however many times the pair runs.
                filterValue.EventName -= new CommonSecMarketInfoReceivedHander(this.UpdateSecTickData);
                filterValue.EventName += new CommonSecMarketInfoReceivedHander(this.UpdateSecTickData);
                // Hands the filter to TradeUtility, which calls UpdateSecTickData for securities
                // ticks received under this id.
                TradeUtility.getInstance().GetAllSecMarket(filterValue);
                //将本页面作为监听者加入EventAggregator
                UcfContext.EventAggregator.Subscribe(this, currentHandleId);

                //L1级ViewModel连接UI
                this.buildViewModel = new StrategyBuildViewModel();
                // XAML bindings resolve against this view model from here on; the rest of this
                // class reads and writes checkedETFDataColletcion and orderNumModel through it.
                this.DataContext = this.buildViewModel;

                //更新“已选标的”的ObservableCollection<StrategicBuildModelVO>实例

                buildViewModel.checkedETFDataColletcion =
                    new ObservableCollection<StrategicBuildModelVO>();
                //性能优化——设置定时器，统一更新数据
                SetTimer();
                // The quote board above the build: its ticked prices are the legs (TModelSide_Click).
                buildViewModel.LoadUnderlyings();
            }
            // Marks construction complete; from now on incoming securities ticks are applied.
            initPageFlag = 2;
        }

        //更新证券品种行情
        private void UpdateSecTickData(CommonSecMarketInfo value)
        {
            // Ticks are ignored until construction has finished and while no row exists, so an
            // early callback never dereferences a missing view model or collection.
            if (initPageFlag == 1 || buildViewModel == null || buildViewModel.checkedETFDataColletcion == null ||
                buildViewModel.checkedETFDataColletcion.Count <= 0) return;

            foreach (var item in buildViewModel.checkedETFDataColletcion)
            {
                foreach (var subItem in item.SubInfos)
                {
                    // Only the first leg whose OptionCode equals the tick's stock_code is updated;
                    // the return ends both loops, so another leg with the same code in a later row
                    // keeps its old NowPrice.
                    if (subItem.OptionCode.Equals(value.stock_code))
                    {
                        subItem.NowPrice = value.last_price;
                        return;
                    }
                }
            }
        }

        //性能优化
        private void SetTimer()
        {
            // Create a timer with a 1s interval.
            var aTimer = new System.Timers.Timer();
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so UpdateSubInfos runs
            // off the UI thread once every 1000 ms.
            aTimer.Elapsed += UpdateSubInfos;
            aTimer.Interval = 1000;
            aTimer.Start();
        }

        //定时更新数据——性能优化
        private void UpdateSubInfos(Object sender, EventArgs e)
        {
            // When this comparison returns 0, every leg's openAnalyseFlag is cleared, so the next
            // usable quote for each leg makes refreashMarketInfo send it to analyseStrategyChart
            // again as a first analysis.
            if (DateTime.Compare(DateTime.Now, t1) == 0)
            {
                if (buildViewModel.checkedETFDataColletcion == null) return;
                foreach (var item in buildViewModel.checkedETFDataColletcion)
                {
                    foreach (var subitem in item.SubInfos)
                    {
                        subitem.openAnalyseFlag = false;
                    }
                }
            }
        }

        //将策略表中已选标的的code放入currentCodeList集合中，以备轮询时实时更新
        private void updateCodeList()
        {
            // The rebuild is queued on the UI dispatcher because it walks the bound
            // checkedETFDataColletcion; callers return before the code list and the subscription
            // are refreshed.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
           {
               // The same list instance is cleared and refilled, so it mirrors the legs at the
               // moment the queued action runs, keeping duplicates when two rows or directions
               // hold the same code.
               currentCodeList.Clear();
               foreach (var item in buildViewModel.checkedETFDataColletcion)
               {
                   foreach (var subItem in item.SubInfos)
                   {
                       currentCodeList.Add(subItem.OptionCode);
                   }
               }
               // A new filter carrying the full code list is sent on each call, so TradeUtility is
               // asked for option quotes of exactly the current legs, delivered to
               // refreashMarketInfo.
               CommonOptionMarketFilter filterValue = new CommonOptionMarketFilter()
               {
                   Id = currentHandleId,
                   Optionlist = currentCodeList
               };
               // Remove then add leaves a single refreashMarketInfo handler on this filter object.
               filterValue.EventName -= new CommonMarketInfoReceivedHander(this.refreashMarketInfo);
               filterValue.EventName += new CommonMarketInfoReceivedHander(this.refreashMarketInfo);
               TradeUtility.getInstance().GetAllOptionMarketByFilter(filterValue);
           }));
        }

        /// <summary>
        /// A price ticked on the quote board hands its leg to the build, unticked takes it back.
        /// </summary>
        private void TModelSide_Click(object sender, RoutedEventArgs e)
        {
            // The checkbox's DataContext is a TModel row of the quote board, and its Tag string is
            // passed to TModel.Leg to pick which leg of that row is meant; a different type in
            // either place makes the cast throw.
            var box = (CheckBox)sender;
            // Checked maps to RefreshData type 1, adding the leg; unchecked or indeterminate maps
            // to type 2, removing it. A null leg is ignored inside RefreshData.
            RefreshData(((TModel)box.DataContext).Leg((string)box.Tag), box.IsChecked == true ? 1 : 2);
        }

        /// <summary>
        /// refreashData用来更新策略表+图表，table表示对应的策略表: 1、 2-5是策略表相关按钮; 6表示StrategyBuild实例struts更改; 7表示OrderNum变化
        /// 根据DirectionType;CategoryName判断是否添加新的策略，是否添加新的ETF品种
        /// 根据DirectionType;CategoryName;OptionCode判断是否是策略表中已存在的策略，是否需要更新OrderAmount数量
        /// </summary>
        public void RefreshData(StrategicBuildModel strategicBuildModel, int type)
        {
            //数据发生更新，需要更新相应的ObservableCollection集合
            if (strategicBuildModel == null) return;
            // Every leg entering this method gets IntervalNum 1, whichever branch runs.
            strategicBuildModel.IntervalNum = 1;
            // Rows are matched by CategoryName throughout this method, and legs inside a row by
            // OptionCode plus DirectionType.
            var currentName = strategicBuildModel.CategoryName;
            // 获取数量乘数
            var num = buildViewModel.orderNumModel.OrderNum;
            //建仓和更新
            if (type == 1)
            {
                #region 新建策略
                //① 策略表中是否存在同direction和同ETFname的策略：相同→股票不能重复添加，增加OrderAmount数量；否则，建仓
                foreach (StrategicBuildModelVO item in buildViewModel.checkedETFDataColletcion)
                {
                    // A leg already present with the same code and direction is a duplicate, and
                    // the whole call returns before any chart or total changes; the same code with
                    // the other direction counts as a new leg.
                    if (currentName.Equals(item.CategoryName) && item.SubInfos.Count > 0)
                    {
                        foreach (var subItem in item.SubInfos)
                        {
                            if (subItem.OptionCode.Equals(strategicBuildModel.OptionCode) && subItem.DirectionType.Equals(strategicBuildModel.DirectionType))
                                return;
                        }
                    }
                }
                // The 18-digit string runs from two-digit year down to millionths of a second, so
                // it fits in Int64 and later calls give larger numbers; analyseStrategyChart uses
                // it to drop out-of-order calls.
                string datenow = DateTime.Now.ToString("yyMMddHHmmssffffff");
                // The chart is told about the new leg before any total is computed; a leg whose
                // openAnalyseFlag is false becomes a new chart entry.
                this.analyseStrategyChart(Int64.Parse(datenow), strategicBuildModel, 1);
                //② 尚未添加过，且存在已添加过的，将当前添加标的对应的ETFName的List<EtfModelVO>实例中加入该策略实例
                strategicBuildModel.DeltaTotal = "--".Equals(strategicBuildModel.Delta) ? "--" : (ObvaVelUtils.StringToDouble(strategicBuildModel.Delta) * strategicBuildModel.OrderAmount * num).ToString("0.0000");
                strategicBuildModel.GammaTotal = "--".Equals(strategicBuildModel.Gamma) ? "--" : (ObvaVelUtils.StringToDouble(strategicBuildModel.Gamma) * strategicBuildModel.OrderAmount * num).ToString("0.0000");
                strategicBuildModel.VegaTotal = "--".Equals(strategicBuildModel.Vega) ? "--" : (ObvaVelUtils.StringToDouble(strategicBuildModel.Vega) * strategicBuildModel.OrderAmount * num).ToString("0.0000");
                strategicBuildModel.ThetaTotal = "--".Equals(strategicBuildModel.Theta) ? "--" : (ObvaVelUtils.StringToDouble(strategicBuildModel.Theta) * strategicBuildModel.OrderAmount * num).ToString("0.0000");

                // With rows present, the first row whose CategoryName matches takes the new leg;
                // otherwise control falls through to creating a new row.
                if (buildViewModel.checkedETFDataColletcion.Count > 0)
                {
                    //策略表中已有ETFname同的策略，添加该策略并更新名为ETFName的ETF信息
                    string[] categoryNameArray = new string[buildViewModel.checkedETFDataColletcion.Count];
                    for (int i = 0; i < buildViewModel.checkedETFDataColletcion.Count; i++)
                    {
                        categoryNameArray[i] = buildViewModel.checkedETFDataColletcion[i].CategoryName;
                    }
                    // The name array only answers whether any row matches; the loop below then
                    // finds the first such row.
                    if (categoryNameArray.Contains(currentName))
                    {
                        foreach (StrategicBuildModelVO item in buildViewModel.checkedETFDataColletcion)
                        {
                            if (currentName.Equals(item.CategoryName))
                            {
                                // A row may carry a null SubInfos, so it is created before the leg
                                // is appended.
                                if (item.SubInfos == null)
                                {
                                    item.SubInfos = new ObservableCollection<StrategicBuildModel>();
                                }
                                item.SubInfos.Add(strategicBuildModel);
                                //新添加策略信息更新该条目下的总指标值
                                item.ThetaTotal = "--".Equals(strategicBuildModel.Theta) || "--".Equals(item.ThetaTotal) ? "--" : (ObvaVelUtils.StringToDouble(item.ThetaTotal) +
                                ObvaVelUtils.StringToDouble(strategicBuildModel.ThetaTotal)).ToString("0.0000");
                                // Row totals add the new leg's totals; '--' on either the leg's
                                // Greek or the row's total makes the row total '--', and it stays
                                // '--' for later additions. Example: row "1.2000" plus leg
                                // "3.0000" gives "4.2000".
                                item.DeltaTotal = "--".Equals(strategicBuildModel.Delta) || "--".Equals(item.DeltaTotal) ? "--" : (ObvaVelUtils.StringToDouble(item.DeltaTotal) +
                                ObvaVelUtils.StringToDouble(strategicBuildModel.DeltaTotal)).ToString("0.0000");
                                item.GammaTotal = "--".Equals(strategicBuildModel.Gamma) || "--".Equals(item.GammaTotal) ? "--" : (ObvaVelUtils.StringToDouble(item.GammaTotal) +
                                ObvaVelUtils.StringToDouble(strategicBuildModel.GammaTotal)).ToString("0.0000");
                                item.VegaTotal = "--".Equals(strategicBuildModel.Vega) || "--".Equals(item.VegaTotal) ? "--" : (ObvaVelUtils.StringToDouble(item.VegaTotal) +
                                ObvaVelUtils.StringToDouble(strategicBuildModel.VegaTotal)).ToString("0.0000");
                                // The row's OrderAmount is the plain sum of its legs' OrderAmount;
                                // the multiplier is not included.
                                item.OrderAmount = item.OrderAmount + strategicBuildModel.OrderAmount;
                                break;
                            }
                        }
                        // The quote subscription is rebuilt so the new leg's code starts receiving
                        // option ticks.
                        updateCodeList();
                        return;
                    }
                }
                //③ 之前没有添加过相应ETFName的策略，ETFTable增行，且添加该策略
                StrategicBuildModelVO strategicBuildModelVO = new StrategicBuildModelVO();
                // A new row copies the first leg's Greeks and totals, so its totals equal that
                // single leg's until more legs arrive.
                strategicBuildModelVO.CategoryCode = strategicBuildModel.CategoryCode;
                strategicBuildModelVO.CategoryName = strategicBuildModel.CategoryName;
                strategicBuildModelVO.Delta = strategicBuildModel.Delta;
                strategicBuildModelVO.Gamma = strategicBuildModel.Gamma;
                strategicBuildModelVO.Vega = strategicBuildModel.Vega;
                strategicBuildModelVO.Theta = strategicBuildModel.Theta;
                strategicBuildModelVO.ThetaTotal = strategicBuildModel.ThetaTotal;
                strategicBuildModelVO.DeltaTotal = strategicBuildModel.DeltaTotal;
                strategicBuildModelVO.GammaTotal = strategicBuildModel.GammaTotal;
                strategicBuildModelVO.VegaTotal = strategicBuildModel.VegaTotal;
                strategicBuildModelVO.OrderAmount = strategicBuildModel.OrderAmount;
                ObservableCollection<StrategicBuildModel> item2 = new ObservableCollection<StrategicBuildModel>();
                item2.Add(strategicBuildModel);
                strategicBuildModelVO.SubInfos = item2;
                //将最后一行股票指标值变化，用于更新
                var typeArray = (from item in buildViewModel.checkedETFDataColletcion
                                 where item.CategoryCode.Equals(strategicBuildModelVO.CategoryCode)
                                 select item).ToList();
                // True only when no row already shares this CategoryCode;
                // SonDataGridStratergy_Loaded reads it when a child grid loads, adjusts and
                // registers that grid, and then clears it.
                loadSonDataGridStratergyFlag = typeArray.Count == 0;
                // The flag is set before the row is added to the observable collection, so it is
                // already in place if a child grid loads for this row.
                buildViewModel.checkedETFDataColletcion.Add(strategicBuildModelVO);
                updateCodeList();
                return;
                #endregion
            }
            else
            {
                #region 更新
                // Removal path, taken for every type other than 1. The first row matching
                // CategoryName is handled, and the loop then breaks.
                foreach (StrategicBuildModelVO item in buildViewModel.checkedETFDataColletcion)
                {
                    if (currentName.Equals(item.CategoryName))
                    {
                        if (item.SubInfos == null)
                        {
                            item.SubInfos = new ObservableCollection<StrategicBuildModel>();
                        }
                     
                        //删除之前添加的指标值
                        var delta = 0d;
                        var gamma = 0d;
                        var vega = 0d;
                        var theta = 0d;
                        // The captured totals start at zero, so when no leg matches the code and
                        // direction, the row totals and amount below stay unchanged.
                        var remainAmount = 0;
                        foreach (var subItem in item.SubInfos)
                        {
                            if (subItem.OptionCode == strategicBuildModel.OptionCode && subItem.DirectionType == strategicBuildModel.DirectionType)
                            {
                                // '--' totals count as zero when subtracted, so a leg without
                                // Greeks leaves the row total unchanged.
                                delta = "--".Equals(subItem.DeltaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(subItem.DeltaTotal);
                                gamma = "--".Equals(subItem.GammaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(subItem.GammaTotal);
                                vega = "--".Equals(subItem.VegaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(subItem.VegaTotal);
                                theta = "--".Equals(subItem.ThetaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(subItem.ThetaTotal);
                                remainAmount = subItem.OrderAmount;
                                // Removing during the foreach is followed at once by break, so the
                                // enumerator never advances over the changed collection.
                                item.SubInfos.Remove(subItem);
                                string datenow = DateTime.Now.ToString("yyMMddHHmmssffffff");
                                // The removed leg goes to analyseStrategyChart type 2, which drops
                                // its chart entry by code and direction.
                                this.analyseStrategyChart(Int64.Parse(datenow), subItem, 2);
                                break;
                            }
                        }

                        // A row left with no legs is removed, and the break right after keeps the
                        // outer foreach from continuing over the changed collection.
                        if (item.SubInfos.Count == 0)
                        {
                            buildViewModel.checkedETFDataColletcion.Remove(item);
                            break;
                        }

                        //更新Total
                        item.ThetaTotal = "--".Equals(item.ThetaTotal) ? "--" : (ObvaVelUtils.StringToDouble(item.ThetaTotal) - theta).ToString("0.0000");
                        // Row totals subtract the removed leg's totals, and a row already at '--'
                        // stays '--'. Example: row "4.2000" minus removed "3.0000" gives "1.2000".
                        item.DeltaTotal = "--".Equals(item.DeltaTotal) ? "--" : (ObvaVelUtils.StringToDouble(item.DeltaTotal) - delta).ToString("0.0000");
                        item.GammaTotal = "--".Equals(item.GammaTotal) ? "--" : (ObvaVelUtils.StringToDouble(item.GammaTotal) - gamma).ToString("0.0000");
                        item.VegaTotal = "--".Equals(item.VegaTotal) ? "--" : (ObvaVelUtils.StringToDouble(item.VegaTotal) - vega).ToString("0.0000");
                        // The row amount drops by the removed leg's OrderAmount, e.g. 5 − 2 = 3.
                        item.OrderAmount = item.OrderAmount - remainAmount;
                        break;
                    }
                }
                // This also runs after a row removal, so the quote subscription stops listing the
                // removed codes.
                updateCodeList();
                #endregion
            }
            return;
        }

        /// <summary>
        /// *type = 0，更新图表信息；=1：成立建仓绘图；=2：撤销建仓图表移除；=3：新增建仓更新图表；*=4、更新处理数量乘数方案
        /// </summary>
        /// <param name="dateArg"></param>
        /// <param name="strategyModel"></param>
        /// <param name="type"></param>
        /// <param name="openAnalyseFlag"></param>
        private void analyseStrategyChart(Int64 dateArg, StrategicBuildModel strategyModel, int type, bool openAnalyseFlag = false)
        {
            //所有验证都通过了，才开始图形绘制的计算（进入的前提是可建仓）
            if (type == 1 || type == 2 || type == 3)
            {
                // Only the per-leg types need a model; types 0 and 4 are called with null.
                if (strategyModel == null) return;
            }
            //判断更新寻找策略
            if (dateNow > dateArg)
            {
                // A call whose timestamp is older than the last processed one is dropped, while
                // equal timestamps still run, so the newest change has the final say when queued
                // calls arrive out of order.
                return;
            }
            dateNow = dateArg;
            // In every branch, OrderTotalAmount is OrderAmount × this multiplier, e.g. 2 × 3 = 6.
            double amountNum = buildViewModel.orderNumModel.OrderNum;
            if (type == 0)//重新构造绘图数据集
            {
                // Type 0 empties the chart set and still publishes it below, which is how
                // clear_strategy_list blanks the chart data.
                this.chartColletcion.Clear();
            }
            else if (type == 1)
            {
                //不存在该历史数据
                if (!strategyModel.openAnalyseFlag)
                {
                    // A leg whose openAnalyseFlag is false gets a new chart entry built from its
                    // quote, Greeks and amounts, labelled as an option and marked checked.
                    OneKeyStrategyModel vOneKeyStrategyModel = new OneKeyStrategyModel();
                    vOneKeyStrategyModel.OptionCode = strategyModel.OptionCode;
                    vOneKeyStrategyModel.OptionName = strategyModel.OptionName;
                    vOneKeyStrategyModel.OptionMonth = strategyModel.OptionMonth;
                    vOneKeyStrategyModel.CategoryName = strategyModel.CategoryName;
                    vOneKeyStrategyModel.CategoryCode = strategyModel.CategoryCode;
                    vOneKeyStrategyModel.HoldAmount = strategyModel.HoldAmount.ToString();
                    vOneKeyStrategyModel.DealAmount = strategyModel.DealAmount.ToString();
                    vOneKeyStrategyModel.Theta = strategyModel.Theta.ToString();
                    vOneKeyStrategyModel.Gamma = strategyModel.Gamma.ToString();
                    vOneKeyStrategyModel.Vega = strategyModel.Vega.ToString();
                    vOneKeyStrategyModel.Delta = strategyModel.Delta.ToString();
                    vOneKeyStrategyModel.YinBo = strategyModel.YinBo.ToString();
                    vOneKeyStrategyModel.SellOneAmount = strategyModel.SellOneAmount;
                    vOneKeyStrategyModel.SellOnePrice = strategyModel.SellOnePrice;
                    vOneKeyStrategyModel.BuyOneAmount = strategyModel.BuyOneAmount;
                    vOneKeyStrategyModel.BuyOnePrice = strategyModel.BuyOnePrice;
                    vOneKeyStrategyModel.CompetitorsOneAmount = strategyModel.CompetitorsOneAmount;
                    vOneKeyStrategyModel.CompetitorsOnePrice = strategyModel.CompetitorsOnePrice;
                    vOneKeyStrategyModel.NowPrice = strategyModel.NowPrice;
                    vOneKeyStrategyModel.StrikePrice = strategyModel.StrikePrice;
                    vOneKeyStrategyModel.ModelType = strategyModel.ModelType;
                    vOneKeyStrategyModel.OrderAmount = strategyModel.OrderAmount;
                    vOneKeyStrategyModel.OrderTotalAmount = strategyModel.OrderAmount * amountNum;
                    vOneKeyStrategyModel.DirectionType = strategyModel.DirectionType;
                    vOneKeyStrategyModel.AmountPerHand = strategyModel.AmountPerHand;
                    vOneKeyStrategyModel.IntervalNum = 1;
                    vOneKeyStrategyModel.OptionType = strategyModel.OptionType;
                    vOneKeyStrategyModel.StockType = "期权";
                    vOneKeyStrategyModel.PreSquarePrice = strategyModel.PreSquarePrice;
                    vOneKeyStrategyModel.OptPriceStep = strategyModel.OptPriceStep;
                    vOneKeyStrategyModel.IsCheck = true;
                    this.chartColletcion.Add(vOneKeyStrategyModel);
                }
                else//存在该历史数据
                {
                    // With openAnalyseFlag set, the existing entry with the same code and
                    // direction is refreshed in place; when none exists nothing is added, but the
                    // set is still published.
                    OneKeyStrategyModel vOneKeyStrategyModel = this.chartColletcion.Where(item => item.OptionCode.Equals(strategyModel.OptionCode) && item.DirectionType == strategyModel.DirectionType)
                        .FirstOrDefault();
                    if (vOneKeyStrategyModel != null)
                    {
                        vOneKeyStrategyModel.OptionCode = strategyModel.OptionCode;
                        vOneKeyStrategyModel.OptionName = strategyModel.OptionName;
                        vOneKeyStrategyModel.OptionMonth = strategyModel.OptionMonth;
                        vOneKeyStrategyModel.CategoryName = strategyModel.CategoryName;
                        vOneKeyStrategyModel.CategoryCode = strategyModel.CategoryCode;
                        vOneKeyStrategyModel.HoldAmount = strategyModel.HoldAmount.ToString();
                        vOneKeyStrategyModel.DealAmount = strategyModel.DealAmount.ToString();
                        vOneKeyStrategyModel.Theta = strategyModel.Theta.ToString();
                        vOneKeyStrategyModel.Gamma = strategyModel.Gamma.ToString();
                        vOneKeyStrategyModel.Vega = strategyModel.Vega.ToString();
                        vOneKeyStrategyModel.Delta = strategyModel.Delta.ToString();
                        vOneKeyStrategyModel.YinBo = strategyModel.YinBo.ToString();
                        vOneKeyStrategyModel.SellOneAmount = strategyModel.SellOneAmount;
                        vOneKeyStrategyModel.SellOnePrice = strategyModel.SellOnePrice;
                        vOneKeyStrategyModel.BuyOneAmount = strategyModel.BuyOneAmount;
                        vOneKeyStrategyModel.BuyOnePrice = strategyModel.BuyOnePrice;
                        vOneKeyStrategyModel.CompetitorsOneAmount = strategyModel.CompetitorsOneAmount;
                        vOneKeyStrategyModel.CompetitorsOnePrice = strategyModel.CompetitorsOnePrice;
                        vOneKeyStrategyModel.NowPrice = strategyModel.NowPrice;
                        vOneKeyStrategyModel.StrikePrice = strategyModel.StrikePrice;
                        vOneKeyStrategyModel.ModelType = strategyModel.ModelType;
                        vOneKeyStrategyModel.OrderAmount = strategyModel.OrderAmount;
                        vOneKeyStrategyModel.OrderTotalAmount = strategyModel.OrderAmount * amountNum;
                        vOneKeyStrategyModel.DirectionType = strategyModel.DirectionType;
                        vOneKeyStrategyModel.AmountPerHand = strategyModel.AmountPerHand;
                        vOneKeyStrategyModel.OptionType = strategyModel.OptionType;
                        vOneKeyStrategyModel.StockType = "期权";
                        vOneKeyStrategyModel.IntervalNum = 1;
                        vOneKeyStrategyModel.PreSquarePrice = strategyModel.PreSquarePrice;
                        vOneKeyStrategyModel.OptPriceStep = strategyModel.OptPriceStep;
                        vOneKeyStrategyModel.IsCheck = true;
                    }
                }
            }
            else if (type == 2)
            {
                // Only the first entry with the same code and direction is removed, and the break
                // right after Remove ends the enumeration.
                foreach (OneKeyStrategyModel item in this.chartColletcion)
                {
                    if (item.OptionCode.Equals(strategyModel.OptionCode) && item.DirectionType == strategyModel.DirectionType)
                    {
                        this.chartColletcion.Remove(item);
                        break;
                    }
                }
            }
            else if (type == 3)
            {
                // Type 3 refreshes only the amounts of the first matching entry, as used after an
                // OrderAmount edit on an option leg.
                foreach (OneKeyStrategyModel item in this.chartColletcion)
                {
                    if (item.OptionCode.Equals(strategyModel.OptionCode) && item.DirectionType == strategyModel.DirectionType)
                    {
                        item.OrderAmount = strategyModel.OrderAmount;
                        item.OrderTotalAmount = strategyModel.OrderAmount * amountNum;
                        break;
                    }
                }
            }
            else if (type == 4)
            {
                // Type 4 recomputes every entry's total after a multiplier change, e.g.
                // OrderAmount 2 with multiplier 5 gives 10.
                foreach (OneKeyStrategyModel item in this.chartColletcion)
                {
                    item.OrderTotalAmount = item.OrderAmount * amountNum;
                }
            }
            else return;
            // Only the time of day matters here: t1's date plus the current time of day is
            // compared with t1 and t2, the opening and closing times fixed when the page was
            // built.
            var dt1 = t1.Date + DateTime.Now.TimeOfDay;
            // The set is published with "Y" outside the span from t1 inclusive to t2 exclusive, or
            // when the caller forces it, and with "N" inside that span. Example: at 09:10 without
            // the flag it goes out as "N"; at 10:00 as "Y".
            if (DateTime.Compare(dt1, t1) < 0 || DateTime.Compare(dt1, t2) >= 0 || openAnalyseFlag)
            {
                UcfContext.EventAggregator.Publish(this.chartColletcion, true, "Y", "LiveChartViewModel");
            }
            else
            {
                UcfContext.EventAggregator.Publish(this.chartColletcion, true, "N", "LiveChartViewModel");
            }

        }//结束analyseStrategyChart

        /// <summary>
        /// StratergyTable表中“撤销”按钮的响应事件，删除策略，不影响之前添加的ETFList集合，ViewModel中会轮询调用
        /// </summary>
        private void strategy_HsButton_Click(object sender, RoutedEventArgs e)
        {
            // The button's DataContext must be a leg model; the removal request for that leg is
            // published on the "Trade" channel before the table changes.
            StrategicBuildModel item = (sender as Button).DataContext as StrategicBuildModel;
            string optionCode = item.OptionCode;
            int directionType = item.DirectionType;
            string categoryName = item.CategoryName;
            UcfContext.EventAggregator.Publish(new OperResult()
            {
                OptionCode = optionCode,
                DirectionType = directionType,
                OptionMonth = item.OptionMonth,
                CategoryName = item.CategoryName,
                CategoryCode = item.CategoryCode

            }, true, null, "Trade");
            // Only the first row with the leg's CategoryName is updated; the loop then breaks or
            // returns, so no later row is touched.
            foreach (StrategicBuildModelVO item2 in buildViewModel.checkedETFDataColletcion)
            {
                if (categoryName.Equals(item2.CategoryName))
                {

                    foreach (StrategicBuildModel item3 in item2.SubInfos)
                    {
                        if (item3.OptionCode == optionCode && item3.DirectionType == directionType)
                        {
                            // A leg whose code equals its row's CategoryCode is the stock leg that
                            // build_head_click adds; the chart listener learns of its removal
                            // through dic, with the code mapped to false.
                            if (item3.CategoryCode.Equals(optionCode))//如果是股票，则去掉股票参与运算的标记，再更新图表
                            {
                                if (dic.ContainsKey(item3.OptionCode))
                                {
                                    dic[item3.OptionCode] = false;
                                }
                                else
                                {
                                    dic.Add(item3.OptionCode, false);
                                }
                                UcfContext.EventAggregator.Publish(dic, true, currentHandleId, "LiveChartViewModel");
                            }

                            // Remove is followed at once by break, so the enumerator never moves
                            // over the changed collection.
                            item2.SubInfos.Remove(item3);//只在观察者队列中路过一圈
                            string datenow = DateTime.Now.ToString("yyMMddHHmmssffffff");
                            // The chart entry with the same code and direction is dropped through
                            // type 2.
                            this.analyseStrategyChart(Int64.Parse(datenow), item3, 2);//删除数量单位最小为1，不需考虑数量
                            break;
                        }
                    }

                    //调整指标
                    double delta = 0d;
                    double gamma = 0d;
                    double vega = 0d;
                    double theta = 0d;
                    int orderAmount = 0;
                    bool deltaType = false;
                    bool gammaType = false;
                    bool vegaType = false;
                    bool thetaType = false;
                    // Row totals are rebuilt from every remaining leg instead of by subtraction,
                    // so each leg total is also recomputed with the current multiplier.
                    int num = buildViewModel.orderNumModel.OrderNum;
                    // Totals are recomputed from the remaining legs with the stock 0.0001
                    // scaling used in UpdateGreekLetter.
                    foreach (StrategicBuildModel item4 in item2.SubInfos)
                    {
                        // Stock scaling example: Delta "1.0000", OrderAmount 10000, multiplier 1
                        // gives 10000 × 0.0001 = "1.0000"; an option leg with Delta "0.5000" and
                        // OrderAmount 2 also gives "1.0000".
                        item4.DeltaTotal = "--".Equals(item4.Delta) ? "--" : (ObvaVelUtils.StringToDouble(item4.Delta) * item4.OrderAmount * (item4.OptionCode == item4.CategoryCode ? 0.0001 : 1) * num).ToString("0.0000");
                        item4.GammaTotal = "--".Equals(item4.Gamma) ? "--" : (ObvaVelUtils.StringToDouble(item4.Gamma) * item4.OrderAmount * num).ToString("0.0000");
                        item4.VegaTotal = "--".Equals(item4.Vega) ? "--" : (ObvaVelUtils.StringToDouble(item4.Vega) * item4.OrderAmount * num).ToString("0.0000");
                        item4.ThetaTotal = "--".Equals(item4.Theta) ? "--" : (ObvaVelUtils.StringToDouble(item4.Theta) * item4.OrderAmount * num).ToString("0.0000");
                        delta = delta + ("--".Equals(item4.DeltaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(item4.DeltaTotal));
                        gamma = gamma + ("--".Equals(item4.GammaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(item4.GammaTotal));
                        vega = vega + ("--".Equals(item4.VegaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(item4.VegaTotal));
                        theta = theta + ("--".Equals(item4.ThetaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(item4.ThetaTotal));
                        // The flags are overwritten on each pass, so the row shows '--' for a
                        // Greek exactly when the last remaining leg's total is '--'; '--' legs
                        // still add zero to the sums.
                        deltaType = "--".Equals(item4.DeltaTotal) ? true : false;
                        gammaType = "--".Equals(item4.GammaTotal) ? true : false;
                        vegaType = "--".Equals(item4.VegaTotal) ? true : false;
                        thetaType = "--".Equals(item4.ThetaTotal) ? true : false;
                        orderAmount = orderAmount + item4.OrderAmount;
                    }

                    //更新Total
                    if (orderAmount == 0)
                    {
                        // A row whose remaining OrderAmount sums to zero, including one with no
                        // legs left, is removed and the handler ends.
                        buildViewModel.checkedETFDataColletcion.Remove(item2);
                        return;
                    }
                    item2.DeltaTotal = deltaType ? "--" : delta.ToString("0.0000");
                    item2.GammaTotal = gammaType ? "--" : gamma.ToString("0.0000");
                    item2.VegaTotal = vegaType ? "--" : vega.ToString("0.0000");
                    item2.ThetaTotal = thetaType ? "--" : theta.ToString("0.0000");
                    // The row amount becomes the plain sum of the remaining legs' amounts.
                    item2.OrderAmount = orderAmount;
                    break;
                }
            }
        }

        private void strategy_order_submit(object sender, RoutedEventArgs e)
        {
            // The multiplier is read once, applied to every leg's order total and passed to the
            // dialog.
            double num = buildViewModel.orderNumModel.OrderNum;
            // With no rows, a message is shown and no dialog opens.
            if (buildViewModel.checkedETFDataColletcion.Count <= 0)
            {
                HsMessageBox.Show(CommonFields.currentMainWindow(), "请勾选策略标的！");
                return;
            }

            // Positions are fetched only when a trade login exists; without one, both values stay
            // null and every leg shows zero holdings.
            var holdObj = CommonFields.currentTradeLoginOperator() == null ? null : TradeUtility.getInstance().GetOptionTradeHoldList(this.currentHandleId);
            List<CommonHoldTable> oldHoldTables = CommonFields.currentTradeLoginOperator() == null ? null : holdObj.HoldTables;
            Dictionary<string, CommonHoldTable> oldHoldDict = new Dictionary<string, CommonHoldTable>();
            if (oldHoldTables != null && oldHoldTables.Count > 0)
            {
                foreach (var item in oldHoldTables)
                {
                    // Positions are keyed as OptionCode-OptholdType, and a later entry with the
                    // same key replaces the earlier one.
                    if (oldHoldDict.ContainsKey(item.OptionCode + "-" + item.OptholdType))
                        oldHoldDict[item.OptionCode + "-" + item.OptholdType] = item;
                    else
                        oldHoldDict.Add(item.OptionCode + "-" + item.OptholdType, item);
                }
            }

            double OrderETFTotalAmount = 0;
            double OrderStockTotalAmount = 0;
            var oneKeyStrategyCollection = new ObservableCollection<OneKeyStrategyModel>();
            // Market data is read once here for the fallback price used below.
            var marketDataDict = TradeUtility.getInstance().GetMarketData();
            foreach (StrategicBuildModelVO item in buildViewModel.checkedETFDataColletcion)
            {
                foreach (StrategicBuildModel item2 in item.SubInfos)
                {
                    OneKeyStrategyModel vOneKeyStrategyModel = new OneKeyStrategyModel();
                    vOneKeyStrategyModel.OptionCode = item2.OptionCode;
                    vOneKeyStrategyModel.OptionName = item2.OptionName;
                    vOneKeyStrategyModel.OptionMonth = item2.OptionMonth;
                    vOneKeyStrategyModel.CategoryName = item2.CategoryName;
                    vOneKeyStrategyModel.CategoryCode = item2.CategoryCode;
                    vOneKeyStrategyModel.DealAmount = item2.DealAmount.ToString();
                    vOneKeyStrategyModel.Theta = item2.Theta.ToString();
                    vOneKeyStrategyModel.Gamma = item2.Gamma.ToString();
                    vOneKeyStrategyModel.Vega = item2.Vega.ToString();
                    vOneKeyStrategyModel.Delta = item2.Delta.ToString();
                    vOneKeyStrategyModel.YinBo = item2.YinBo.ToString();
                    vOneKeyStrategyModel.SellOneAmount = item2.SellOneAmount;
                    vOneKeyStrategyModel.SellOnePrice = item2.SellOnePrice;
                    vOneKeyStrategyModel.BuyOneAmount = item2.BuyOneAmount;
                    vOneKeyStrategyModel.BuyOnePrice = item2.BuyOnePrice;
                    // '-' as competitor price marks a leg last seen in the limit case of
                    // refreashMarketInfo; the order then uses amount "1" and the PreSquarePrice
                    // from market data, formatted to four decimals.
                    vOneKeyStrategyModel.CompetitorsOneAmount = "-".Equals(item2.CompetitorsOnePrice) ? "1" : item2.CompetitorsOneAmount;
                    vOneKeyStrategyModel.CompetitorsOnePrice = "-".Equals(item2.CompetitorsOnePrice) ? marketDataDict[item2.OptionCode].PreSquarePrice.ToString("0.0000") : item2.CompetitorsOnePrice;
                    vOneKeyStrategyModel.NowPrice = item2.NowPrice;
                    vOneKeyStrategyModel.StrikePrice = item2.StrikePrice;
                    vOneKeyStrategyModel.ModelType = item2.ModelType;
                    vOneKeyStrategyModel.OrderAmount = item2.OrderAmount;
                    // OrderTotalAmount = OrderAmount × multiplier, e.g. 3 × 2 = 6.
                    vOneKeyStrategyModel.OrderTotalAmount = item2.OrderAmount * num;
                    vOneKeyStrategyModel.DirectionType = item2.DirectionType;
                    vOneKeyStrategyModel.AmountPerHand = item2.AmountPerHand;
                    vOneKeyStrategyModel.OptionType = item2.OptionType;
                    vOneKeyStrategyModel.OptPriceStep = item2.OptPriceStep;
                    vOneKeyStrategyModel.StockType = "期权";
                    vOneKeyStrategyModel.IntervalNum = 1;
                    // A leg whose code equals its category code is the underlying stock: it is
                    // labelled as stock and given IntervalNum 100, replacing the option values set
                    // just above.
                    if (item2.OptionCode.Equals(item2.CategoryCode))
                    {
                        vOneKeyStrategyModel.StockType = "股票";
                        vOneKeyStrategyModel.IntervalNum = 100;
                    }
                    vOneKeyStrategyModel.IsCheck = true;

                    // Holdings default to zero and are replaced only when a matching position
                    // exists.
                    vOneKeyStrategyModel.HoldAmount = "0"; vOneKeyStrategyModel.FrozenHold = "0";
                    //弹出窗口1.卖出标的合约数2.可用数
                    var optionHoldType = (item2.DirectionType - 1).ToString();
                    if (oldHoldDict.ContainsKey(item2.OptionCode + "-" + optionHoldType))
                    {
                        var oldHoldValue = oldHoldDict[item2.OptionCode + "-" + optionHoldType];
                        vOneKeyStrategyModel.HoldAmount = oldHoldValue.HoldAmount.ToString();
                        // The frozen quantity is held minus enabled, e.g. 10 held with 7 enabled
                        // gives "3".
                        vOneKeyStrategyModel.FrozenHold = (oldHoldValue.HoldAmount - oldHoldValue.EnableAmount).ToString();//冻结量
                    }
                    oneKeyStrategyCollection.Add(vOneKeyStrategyModel);

                    //统计总标的参与数
                    if (item2.OptionCode.Equals(item2.CategoryCode))
                        OrderStockTotalAmount += vOneKeyStrategyModel.OrderTotalAmount;
                    else
                        OrderETFTotalAmount += vOneKeyStrategyModel.OrderTotalAmount;
                }
            }
            // The dialog gets the built collection plus the multiplier and the option and stock
            // totals, and ShowDialog blocks until it closes.
            StrategyOneKeyOrder owner = new StrategyOneKeyOrder(oneKeyStrategyCollection)
            {
                Owner = CommonFields.currentMainWindow()
            };
            owner.strategyOneKeyOrderViewModel.OneKeyTotalNumInfo.OneKeyTotalNum = num;
            owner.strategyOneKeyOrderViewModel.OneKeyTotalNumInfo.OrderETFTotalAmount = OrderETFTotalAmount;
            owner.strategyOneKeyOrderViewModel.OneKeyTotalNumInfo.OrderStockTotalAmount = OrderStockTotalAmount;
            owner.ShowDialog();
        }

        /// <summary>
        /// “撤销所有”按钮响应事件
        /// </summary>
        private void clear_strategy_list(object sender, RoutedEventArgs e)
        {
            // The button handler and the "Success" message share the parameterless overload below.
            clear_strategy_list();
        }

        /// <summary>
        /// “撤销所有”按钮响应事件
        /// </summary>
        private void clear_strategy_list()
        {
            // A removal request for every leg goes to the "Trade" channel before the table is
            // emptied.
            foreach (StrategicBuildModelVO item in buildViewModel.checkedETFDataColletcion)
            {
                foreach (StrategicBuildModel item2 in item.SubInfos)
                {
                    UcfContext.EventAggregator.Publish(new OperResult()
                    {
                        OptionCode = item2.OptionCode,
                        DirectionType = item2.DirectionType,
                        OptionMonth = item2.OptionMonth,
                        CategoryName = item2.CategoryName,
                        CategoryCode = item2.CategoryCode
                    }, true, null, "Trade");
                }
            }

            // After clearing, the multiplier returns to 1, and the chart listener gets the int 1
            // and then an emptied chart set from type 0.
            buildViewModel.checkedETFDataColletcion.Clear();
            //订单量默认为1
            buildViewModel.orderNumModel.OrderNum = 1;
            //更新绘图
            UcfContext.EventAggregator.Publish(1, true, null, "LiveChartViewModel");
            //更新表格
            string datenow = DateTime.Now.ToString("yyMMddHHmmssffffff");
            // Null is accepted here because type 0 needs no model.
            this.analyseStrategyChart(Int64.Parse(datenow), null, 0);
        }

        /// <summary>
        /// ETF+号按钮乘数
        /// </summary>
        private void build_head_click(object sender, RoutedEventArgs e)
        {

            // A securities login is required because the new leg's quote comes from the securities
            // market data.
            if (CommonFields.currentSecTradeLoginOperator() == null)
            {
                HsMessageBox.Show(CommonFields.currentMainWindow(), "尚未登录证券交易账户！");
                return;
            }
            // The button's DataContext is the row; the stock leg is built from the row's first
            // leg, so the row must hold at least one.
            StrategicBuildModelVO eTFModel = (sender as Button).DataContext as StrategicBuildModelVO;
            foreach (var item in buildViewModel.checkedETFDataColletcion)
            {
                if (eTFModel.CategoryName.Equals(item.CategoryName))
                {
                    StrategicBuildModel vStrategicBuildModel = new StrategicBuildModel();
                    // The underlying's code is the category code, so a second press finds the
                    // existing stock leg by OptionCode and shows the duplicate message.
                    vStrategicBuildModel.OptionCode = item.SubInfos[0].CategoryCode;
                    foreach (var item2 in item.SubInfos)
                    {
                        if (item2.OptionCode.Equals(vStrategicBuildModel.OptionCode))
                        {
                            HsMessageBox.Show(CommonFields.currentMainWindow(), "该标的已存在，请勿重复添加！");
                            return;
                        }
                    }
                    // Securities market data is indexed by the category code for the bid, ask and
                    // last price set below.
                    var dictObj = TradeUtility.getInstance().GetMarketSecData();
                    vStrategicBuildModel.DirectionType = 1;
                    // The stock leg starts buying 10000 with Delta 1 and other Greeks 0; its
                    // DeltaTotal "1.0000" matches UpdateGreekLetter's scaling at multiplier 1: 1 ×
                    // 10000 × 0.0001 × 1.
                    vStrategicBuildModel.OrderAmount = 10000;
                    vStrategicBuildModel.OptionName = item.SubInfos[0].CategoryName;
                    vStrategicBuildModel.OptionCode = item.SubInfos[0].CategoryCode;
                    vStrategicBuildModel.OptionMonth = item.SubInfos[0].OptionMonth;
                    vStrategicBuildModel.CategoryName = item.SubInfos[0].CategoryName;
                    vStrategicBuildModel.CategoryCode = item.SubInfos[0].CategoryCode;
                    vStrategicBuildModel.OptPriceStep = item.SubInfos[0].OptPriceStep;
                    vStrategicBuildModel.HoldAmount = "0";
                    vStrategicBuildModel.DealAmount = "0";
                    vStrategicBuildModel.Theta = "0.0000";
                    vStrategicBuildModel.ThetaTotal = "0.0000";
                    vStrategicBuildModel.Gamma = "0.0000";
                    vStrategicBuildModel.GammaTotal = "0.0000";
                    vStrategicBuildModel.Vega = "0.0000";
                    vStrategicBuildModel.VegaTotal = "0.0000";
                    vStrategicBuildModel.Delta = "1.0000";
                    vStrategicBuildModel.DeltaTotal = "1.0000";
                    vStrategicBuildModel.YinBo = "0.00";
                    vStrategicBuildModel.YinBoTotal = "0.00";
                    vStrategicBuildModel.SellOneAmount = dictObj[item.SubInfos[0].CategoryCode].sale_amount1;
                    vStrategicBuildModel.SellOnePrice = ObvaVelUtils.StringToDouble(dictObj[item.SubInfos[0].CategoryCode].sale_price1).ToString("0.0000");
                    vStrategicBuildModel.BuyOneAmount = dictObj[item.SubInfos[0].CategoryCode].buy_amount1;
                    vStrategicBuildModel.BuyOnePrice = ObvaVelUtils.StringToDouble(dictObj[item.SubInfos[0].CategoryCode].buy_price1).ToString("0.0000");
                    vStrategicBuildModel.CompetitorsOneAmount = vStrategicBuildModel.SellOneAmount;
                    // The competitor price and amount are the ask, as refreashMarketInfo sets them
                    // for direction 1.
                    vStrategicBuildModel.CompetitorsOnePrice = vStrategicBuildModel.SellOnePrice;
                    vStrategicBuildModel.NowPrice = ObvaVelUtils.StringToDouble(dictObj[item.SubInfos[0].CategoryCode].last_price).ToString("0.0000");
                    vStrategicBuildModel.IntervalNum = 100;
                    // The leg goes straight into SubInfos without RefreshData, so the row totals,
                    // chartColletcion and the quote subscription are not changed here.
                    item.SubInfos.Add(vStrategicBuildModel);
                    // dic maps the stock code to true and code + "_amount" to 1, then goes to the
                    // chart listener; HsNumericUpDown_ValueChanged later overwrites the amount
                    // entry.
                    if (dic.ContainsKey(vStrategicBuildModel.OptionCode))
                    {
                        dic[vStrategicBuildModel.OptionCode] = true;
                    }
                    else
                    {
                        dic.Add(vStrategicBuildModel.OptionCode, true);
                    }
                    if (dic.ContainsKey(vStrategicBuildModel.OptionCode + "_amount"))
                    {
                        dic[vStrategicBuildModel.OptionCode + "_amount"] = 1;
                    }
                    else
                    {
                        dic.Add(vStrategicBuildModel.OptionCode + "_amount", 1);
                    }
                    UcfContext.EventAggregator.Publish(dic, true, currentHandleId, "LiveChartViewModel");
                    break;
                }
            }
        }

        //更新指标
        private void UpdateGreekLetter()
        {
            // Rebuilds every leg's totals and every row's sums from the stored Greeks, amounts and
            // current multiplier; the multiplier and amount change handlers call it.
            if (buildViewModel == null) return;
            int num = buildViewModel.orderNumModel.OrderNum;
            foreach (StrategicBuildModelVO item in buildViewModel.checkedETFDataColletcion)
            {
                double delta = 0d;
                double gamma = 0d;
                double vega = 0d;
                double theta = 0d;
                int orderAmount = 0;
                bool deltaType = false;
                bool gammaType = false;
                bool vegaType = false;
                bool thetaType = false;
                foreach (StrategicBuildModel item2 in item.SubInfos)
                {
                    // Stock legs scale Delta by 0.0001, e.g. 1 × 10000 × 0.0001 × 2 = "2.0000";
                    // option legs use Greek × OrderAmount × multiplier.
                    if (item2.OptionCode==item2.CategoryCode)
                    {
                        item2.DeltaTotal = "--".Equals(item2.Delta) ? "--" : (ObvaVelUtils.StringToDouble(item2.Delta) * item2.OrderAmount*0.0001 * num).ToString("0.0000");
                    }
                    else
                    {
                        item2.DeltaTotal = "--".Equals(item2.Delta) ? "--" : (ObvaVelUtils.StringToDouble(item2.Delta) * item2.OrderAmount * num).ToString("0.0000");
                    }
                    item2.GammaTotal = "--".Equals(item2.Gamma) ? "--" : (ObvaVelUtils.StringToDouble(item2.Gamma) * item2.OrderAmount * num).ToString("0.0000");
                    item2.VegaTotal = "--".Equals(item2.Vega) ? "--" : (ObvaVelUtils.StringToDouble(item2.Vega) * item2.OrderAmount * num).ToString("0.0000");
                    item2.ThetaTotal = "--".Equals(item2.Theta) ? "--" : (ObvaVelUtils.StringToDouble(item2.Theta) * item2.OrderAmount * num).ToString("0.0000");
                    delta = delta + ("--".Equals(item2.DeltaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(item2.DeltaTotal));
                    gamma = gamma + ("--".Equals(item2.GammaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(item2.GammaTotal));
                    vega = vega + ("--".Equals(item2.VegaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(item2.VegaTotal));
                    theta = theta + ("--".Equals(item2.ThetaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(item2.ThetaTotal));
                    // As in strategy_HsButton_Click, each pass overwrites the flags, so only the
                    // last leg decides whether a row total shows '--'.
                    deltaType = "--".Equals(item2.DeltaTotal);
                    gammaType = "--".Equals(item2.GammaTotal);
                    vegaType = "--".Equals(item2.VegaTotal);
                    thetaType = "--".Equals(item2.ThetaTotal);
                    orderAmount = orderAmount + item2.OrderAmount;
                }
                item.DeltaTotal = deltaType ? "--" : delta.ToString("0.0000");
                item.GammaTotal = gammaType ? "--" : gamma.ToString("0.0000");
                item.VegaTotal = vegaType ? "--" : vega.ToString("0.0000");
                item.ThetaTotal = thetaType ? "--" : theta.ToString("0.0000");
                // The row amount is recomputed as the plain sum of leg amounts.
                item.OrderAmount = orderAmount;
            }
        }

        //更新盈波值
        public void refreashMarketInfo(CommonMarketInfo value)
        {
            // All work is queued on the UI dispatcher, where the bound legs and rows are read and
            // changed.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
            if (buildViewModel.checkedETFDataColletcion == null) return;
            DateTime dt = t1.Date + DateTime.Now.TimeOfDay;
            // The window runs from t1 inclusive to t2 exclusive by time of day. The limit flag
            // below is set when the last price formats as 0.0000 and either this window is open or
            // both best bid and ask are non-zero; quotes then show '-' and Greeks '--'.
            var inPreOpenWindow = (DateTime.Compare(dt, t1) >= 0 && DateTime.Compare(dt, t2) < 0);
            //涨停情形
            var limitFlag = ("0.0000".Equals(value.LastPrice.ToString("0.0000")) && inPreOpenWindow) ||
                ("0.0000". Equals(value.LastPrice.ToString("0.0000")) && !"0.0000".Equals(value.BuyPrice1.ToString("0.0000")) && !"0.0000".Equals(value.SalePrice1.ToString("0.0000")));
            //更新指标
            int num = buildViewModel.orderNumModel.OrderNum;
            // Every row is summed again on each tick, even rows that hold no leg with the ticked
            // code.
            foreach (StrategicBuildModelVO item in buildViewModel.checkedETFDataColletcion)
            {
                //更新状态个数
                double delta = 0d;
                double gamma = 0d;
                double vega = 0d;
                double theta = 0d;
                bool deltaType = false;
                bool gammaType = false;
                bool vegaType = false;
                bool thetaType = false;
                for (int i = 0; i < item.SubInfos.Count; i++)
                {
                    //更新行情
                    StrategicBuildModel subItem = item.SubInfos[i];
                    // Only legs whose code equals the tick's code take the new quote; other legs
                    // add their stored totals in the else branch.
                    if (subItem.OptionCode.Equals(value.OptionCode))
                    {
                        subItem.HoldAmount = value.UndropAmount.ToString();
                        subItem.DealAmount = value.BusinessAmount.ToString();
                        subItem.SellOnePrice = limitFlag ? "-" : value.SalePrice1.ToString("0.0000");
                        subItem.SellOneAmount = limitFlag ? "-" : value.SaleAmount1.ToString();
                        subItem.BuyOnePrice = limitFlag ? "-" : value.BuyPrice1.ToString("0.0000");
                        subItem.BuyOneAmount = limitFlag ? "-" : value.BuyAmount1.ToString();
                        subItem.YinBo = ObvaVelUtils.StringToDouble(value.yinBo).ToString("0.0000");
                        //更新指标 
                        if (subItem.DirectionType == 1)
                        {
                            // A direction-1 leg prices against the ask. Any other direction prices
                            // against the bid with every Greek sign-flipped, so a delta of 0.45
                            // becomes "-0.4500".
                            subItem.CompetitorsOnePrice = subItem.SellOnePrice;
                            subItem.CompetitorsOneAmount = subItem.SellOneAmount;
                            if (limitFlag)
                            {
                                subItem.Theta = "--";
                                subItem.Gamma = "--";
                                subItem.Vega = "--";
                                subItem.Delta = "--";
                            }
                            else
                            {
                                subItem.Theta = ObvaVelUtils.StringToDouble(value.theta).ToString("0.0000");
                                subItem.Gamma = ObvaVelUtils.StringToDouble(value.gamma).ToString("0.0000");
                                subItem.Vega = ObvaVelUtils.StringToDouble(value.vega).ToString("0.0000");
                                subItem.Delta = ObvaVelUtils.StringToDouble(value.delta).ToString("0.0000");
                            }
                        }
                        else
                        {
                            subItem.CompetitorsOnePrice = subItem.BuyOnePrice;
                            subItem.CompetitorsOneAmount = subItem.BuyOneAmount;
                            if (limitFlag)
                            {
                                subItem.Theta = "--";
                                subItem.Gamma = "--";
                                subItem.Vega = "--";
                                subItem.Delta = "--";
                            }
                            else
                            {
                                subItem.Theta = (-ObvaVelUtils.StringToDouble(value.theta)).ToString("0.0000");
                                subItem.Gamma = (-ObvaVelUtils.StringToDouble(value.gamma)).ToString("0.0000");
                                subItem.Vega = (-ObvaVelUtils.StringToDouble(value.vega)).ToString("0.0000");
                                subItem.Delta = (-ObvaVelUtils.StringToDouble(value.delta)).ToString("0.0000");
                            }
                        }
                        // In the limit case, the totals and NowPrice become '--' and the leg adds
                        // nothing to the row sums.
                        if (limitFlag)
                        {
                            subItem.ThetaTotal = "--";
                            subItem.GammaTotal = "--";
                            subItem.VegaTotal = "--";
                            subItem.DeltaTotal = "--";
                            subItem.NowPrice = "--";
                            delta = delta + 0d;
                            gamma = gamma + 0d;
                            vega = vega + 0d;
                            theta = theta + 0d;
                        }
                        else
                        {
                            // Totals here are Greek × OrderAmount × multiplier with no stock
                            // scaling, e.g. Theta "-0.0200", amount 5, multiplier 2 gives
                            // "-0.2000".
                            subItem.ThetaTotal = (ObvaVelUtils.StringToDouble(subItem.Theta) * subItem.OrderAmount * num).ToString("0.0000");
                            subItem.GammaTotal = (ObvaVelUtils.StringToDouble(subItem.Gamma) * subItem.OrderAmount * num).ToString("0.0000");
                            subItem.VegaTotal = (ObvaVelUtils.StringToDouble(subItem.Vega) * subItem.OrderAmount * num).ToString("0.0000");
                            subItem.DeltaTotal = (ObvaVelUtils.StringToDouble(subItem.Delta) * subItem.OrderAmount * num).ToString("0.0000");
                            subItem.NowPrice = value.LastPrice.ToString("0.0000");
                            delta = delta + ObvaVelUtils.StringToDouble(subItem.DeltaTotal);
                            gamma = gamma + ObvaVelUtils.StringToDouble(subItem.GammaTotal);
                            vega = vega + ObvaVelUtils.StringToDouble(subItem.VegaTotal);
                            theta = theta + ObvaVelUtils.StringToDouble(subItem.ThetaTotal);
                        }
                        // The first usable tick for a leg sets openAnalyseFlag and forces a chart
                        // publish with "Y"; because the flag is already set, analyseStrategyChart
                        // refreshes the existing matching entry instead of adding one. Later ticks
                        // skip this until the flag is cleared.
                        if (!limitFlag && !subItem.openAnalyseFlag)
                        {
                            subItem.openAnalyseFlag = true;
                            string datenow = DateTime.Now.ToString("yyMMddHHmmssffffff");
                            this.analyseStrategyChart(Int64.Parse(datenow), subItem, 1, true);
                        }
                    }
                    else
                    {
                        delta = delta + ("--".Equals(subItem.DeltaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(subItem.DeltaTotal));
                        gamma = gamma + ("--".Equals(subItem.GammaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(subItem.GammaTotal));
                        vega = vega + ("--".Equals(subItem.VegaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(subItem.VegaTotal));
                        theta = theta + ("--".Equals(subItem.ThetaTotal) ? 0.0000 : ObvaVelUtils.StringToDouble(subItem.ThetaTotal));
                        // These flags are set only from legs without the ticked code, and only in
                        // the limit case; each pass overwrites them, so a row shows '--' only when
                        // the last such leg qualifies.
                        deltaType = "--".Equals(subItem.DeltaTotal) && limitFlag;
                        gammaType = "--".Equals(subItem.GammaTotal) && limitFlag;
                        vegaType = "--".Equals(subItem.VegaTotal) && limitFlag;
                        thetaType = "--".Equals(subItem.ThetaTotal) && limitFlag;
                    }
                }
                // Row totals are replaced with the new sums, and the row OrderAmount is left as it
                // was.
                item.DeltaTotal = deltaType ? "--" : delta.ToString("0.0000");
                item.GammaTotal = gammaType ? "--" : gamma.ToString("0.0000");
                item.VegaTotal = vegaType ? "--" : vega.ToString("0.0000");
                item.ThetaTotal = thetaType ? "--" : theta.ToString("0.0000");
            }
            }));
        }

        public void MsgHandle(string value, string srcHandleID = null)
        {
            // A "Success" string from the aggregator clears the whole build, as the clear-all
            // button does.
            if (value.Equals("Success"))
            {
                clear_strategy_list();
            }
        }

        //处理乘数变化
        public void MsgHandle(int value, string srcHandleID = null)
        {
            // An int message sets the multiplier directly.
            buildViewModel.orderNumModel.OrderNum = value;
        }

        private void orderNum_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Decimal?> e)
        {
            //当前乘数
            int oldOrderNum = buildViewModel.orderNumModel.OrderNum;

            // Chart totals are recomputed with type 4 before the Greeks, and the chart listener
            // then gets the multiplier value read at entry.
            string datenow = DateTime.Now.ToString("yyMMddHHmmssffffff");
            this.analyseStrategyChart(Int64.Parse(datenow), null, 4); //仅分析图像
            UpdateGreekLetter();
            //重绘图
            UcfContext.EventAggregator.Publish(oldOrderNum, true, null, "LiveChartViewModel");
        }

        /// <summary>
        /// 数量增加减少响应事件，只关注哪一个绑定数据对象改变，不更新下标
        /// </summary>
        private void HsNumericUpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            // Nothing is scheduled while the row collection is null.
            if (buildViewModel.checkedETFDataColletcion == null) return;
            // Each value change starts its own task, which spins on TickCount for at least 200 ms
            // on a pool thread and then queues the update on the UI dispatcher.
            int tickBegin = Environment.TickCount;
            Task.Factory.StartNew(() =>
           {
               do
               {
               } while (Environment.TickCount - tickBegin < 200);
               Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                 {
                     // Greeks are rebuilt for all rows first, and then the chart is told about
                     // this leg's new amount.
                     UpdateGreekLetter();
                     HsNumericUpDown numericUpDown = sender as HsNumericUpDown;
                     StrategicBuildModel eTFModel = numericUpDown.DataContext as StrategicBuildModel;
                     //更新图像
                     if (eTFModel == null) return;
                     // Stock legs are reported through dic's code + "_amount" entry with the
                     // control's current value; option legs go through analyseStrategyChart type
                     // 3.
                     if (eTFModel.OptionCode.Equals(eTFModel.CategoryCode))
                     {
                         if (dic.ContainsKey(eTFModel.OptionCode + "_amount"))
                         {
                             dic[eTFModel.OptionCode + "_amount"] = numericUpDown.Value;
                         }
                         else
                         {
                             dic.Add(eTFModel.OptionCode + "_amount", numericUpDown.Value);
                         }
                         UcfContext.EventAggregator.Publish(dic, true, currentHandleId, "LiveChartViewModel");
                         return;
                     }
                     string datenow = DateTime.Now.ToString("yyMMddHHmmssffffff");
                     this.analyseStrategyChart(Int64.Parse(datenow), eTFModel, 3);
                 }));
           });
        }


        private void PluginBase_PluginClosed(object sender, EventArgs e)
        {
            // When the plugin closes, both handle ids go to TradeUtility's T2Uint: this page's id
            // and the view model's trade handle id.
            TradeUtility.getInstance().T2Uint(currentHandleId);
            TradeUtility.getInstance().T2Uint(StrategyBuildViewModel.TradeHandleId);
        }


        //表格控件尺寸发生变化时
        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A width change is spread evenly over the table's columns, and widths below minWidth
            // are counted as minWidth.
            double oldSizeWidth = e.PreviousSize.Width;
            double newSizeWidth = e.NewSize.Width;
            double minWidth = 736.56;
            double widVal;
            if (DataGridStratergy.HasItems)
            {
                // When growing past minWidth, the old width is raised to minWidth first. Example:
                // 700 → 800 with 8 columns adds (800 − 736.56) / 8 = 7.93 to each column.
                if (newSizeWidth > minWidth)
                {
                    if (oldSizeWidth < minWidth)
                    {
                        oldSizeWidth = minWidth;
                    }
                    widVal = (newSizeWidth - oldSizeWidth) / DataGridStratergy.Columns.Count();
                    foreach (DataGridColumn column in DataGridStratergy.Columns)
                    {
                        column.Width = new DataGridLength(column.ActualWidth + widVal);
                    }
                    // Child grids registered by SonDataGridStratergy_Loaded take the same
                    // per-column change, but only while the main grid has items.
                    foreach (var dataGrid in sonDataGridStratergys)
                    {
                        foreach (DataGridColumn column in dataGrid.Columns)
                        {
                            column.Width = new DataGridLength(column.ActualWidth + widVal);
                        }
                    }
                }
                else
                {
                    // When shrinking below minWidth from above it, the new width is clamped, so
                    // 800 → 700 with 8 columns takes 7.93 from each; when both widths are at or
                    // below minWidth nothing changes.
                    if (oldSizeWidth > minWidth)
                    {
                        newSizeWidth = minWidth;
                        widVal = (newSizeWidth - oldSizeWidth) / DataGridStratergy.Columns.Count();
                        foreach (DataGridColumn column in DataGridStratergy.Columns)
                        {
                            column.Width = new DataGridLength(column.ActualWidth + widVal);
                        }
                        foreach (var dataGrid in sonDataGridStratergys)
                        {
                            foreach (DataGridColumn column in dataGrid.Columns)
                            {
                                column.Width = new DataGridLength(column.ActualWidth + widVal);
                            }
                        }
                    }
                }
            }
            else
            {
                // Without items, only the main grid's columns are adjusted, with the same
                // clamping.
                if (newSizeWidth > minWidth)
                {
                    if (oldSizeWidth < minWidth)
                    {
                        oldSizeWidth = minWidth;
                    }
                    widVal = (newSizeWidth - oldSizeWidth) / DataGridStratergy.Columns.Count();
                    foreach (DataGridColumn column in DataGridStratergy.Columns)
                    {
                        column.Width = new DataGridLength(column.ActualWidth + widVal);
                    }
                }
                else
                {
                    if (oldSizeWidth > minWidth)
                    {
                        newSizeWidth = minWidth;
                        widVal = (newSizeWidth - oldSizeWidth) / DataGridStratergy.Columns.Count();
                        foreach (DataGridColumn column in DataGridStratergy.Columns)
                        {
                            column.Width = new DataGridLength(column.ActualWidth + widVal);
                        }
                    }
                }
            }
        }

        private void SonDataGridStratergy_Loaded(object sender, RoutedEventArgs e)
        {
            // Only a child grid loading while the flag is set is handled, and the flag is cleared
            // after every load, so at most one grid is taken per new CategoryCode row.
            if (loadSonDataGridStratergyFlag)
            {
                HsDataGrid Stratergy = sender as HsDataGrid;
                double oldSizeWidth = Stratergy.ActualWidth;
                double newSizeWidth = Stratergy.ActualWidth;
                // A grid wider than 720 gets (ActualWidth − 720) / column count added to each
                // column, e.g. 800 wide with 8 columns adds 10; at 720 or less, widVal is 0.
                if (Stratergy.ActualWidth > 720)
                {
                    newSizeWidth = 720;
                }
                double widVal = (oldSizeWidth - newSizeWidth) / Stratergy.Columns.Count;
                foreach (DataGridColumn column in Stratergy.Columns)
                {
                    column.Width = new DataGridLength(column.ActualWidth + widVal);
                }
                // Registered grids are resized together with the main grid in Grid_SizeChanged.
                sonDataGridStratergys.Add(Stratergy);
            }
            loadSonDataGridStratergyFlag = false;
        }
    }
}
