/*
 * Backs a monitor view for composite option orders. It holds the monitored legs, the chart-type
 * choices and a loading indicator, and it opens a settings dialog where the legs are edited. When
 * the dialog is confirmed, the edited rows are turned into monitor models and quote codes, and the
 * regression view model is initialised with them on a background task. A market-initialization
 * event clears the adapter's cache for that market. If a monitored leg belongs to that market, it
 * also sets a flag that makes the next confirmed edit apply even when it matches the current legs.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SELLAFEN.Common;
using SELLAFEN.OptionCompositeBuildMonitor.Themes;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Component.Quote;
using IUV.Core;
using IUV.Common.Models;
using SELLAFEN.CalculateModule;

#endregion

namespace SELLAFEN.OptionCompositeBuildMonitor
{
    /// <summary>
    ///     复合单行情监视 ViewModel  Region
    /// </summary>
    public class OptionCompositeBuildMonitorRegion : ViewModelBase
    {

        #region :: 字段 ::
        #endregion

        #region :: 构造函数 ::

        /// <summary>
        ///     构造函数
        /// </summary>
        public OptionCompositeBuildMonitorRegion()
        {
            // The indicator starts hidden. A chart-type change or newly applied legs show it, and
            // ChartInitCompleteCommand hides it again.
            ShowLoading = Visibility.Collapsed;

            //初始化列表
            ChartTypeCollection = new ObservableCollection<StockChartType>();
            // The order of these adds is the order in which the chart types are offered.
            ChartTypeCollection.Add(StockChartType.Line);
            ChartTypeCollection.Add(StockChartType.Mountain);
            ChartTypeCollection.Add(StockChartType.KLineDay);
            ChartTypeCollection.Add(StockChartType.KLine60Minutes);
            ChartTypeCollection.Add(StockChartType.KLine30Minutes);
            ChartTypeCollection.Add(StockChartType.KLine15Minutes);
            ChartTypeCollection.Add(StockChartType.KLine5Minutes);
            ChartTypeCollection.Add(StockChartType.KLineMinutes);

            // The default selection is the 60-minute K line, one of the entries added above.
            ChartType = StockChartType.KLine60Minutes;

            // Starts as an empty list rather than null, so GetCompositeBuildOptionInfos returns
            // null and the dialog opens with no rows until legs have been applied.
            OptionCompositeBuildMonitors = new List<OptionCompositeBuildMonitorModel>();

            //启动K线服务
            StockChartProperties.UseQFormulaEngine = true;

            // While this is empty, ChartTypeChangedCommand returns at once, so chart changes do
            // nothing before legs are confirmed.
            GroupStockCodeKey = new List<QuoteCode>();

            Regressions = new OptionComRegressionViewModel();

            // Loaded is called once here. Init is called later, each time a new leg set is
            // applied.
            Regressions.Loaded();

            //删除缓存
            ((IQuoteBase)IuvContext.QuoteAdapter).OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
        }

        /// <summary>
        /// True when the latest market initialization with a non-null market matched the Mic of a
        /// monitored leg. ShowCompositeBuildWindow reads it and resets it to false.
        /// </summary>
        private bool _flag = false;

        /// <summary>
        ///     市场初始化时删除缓存
        /// </summary>
        private void QuoteAdapter_OnMarketInitialized(object e, ServerInfo o, MarketInfo s)
        {
            try
            {
                // A null market leaves the cache untouched and keeps the previous flag value.
                if (s != null)
                {
                    ((IQuoteBase)IuvContext.QuoteAdapter).ClearOptionCompositeBuildMonitorCache(s.Mic);

                    // Only the latest event counts. If the legs include Mic "XSHG", an event for
                    // "XSHG" sets the flag, and a later event for another Mic clears it again.
                    if (OptionCompositeBuildMonitors != null && OptionCompositeBuildMonitors.Exists(x => x.Mic == s.Mic))
                    {
                        _flag = true;
                    }
                    else
                    {
                        _flag = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // If clearing throws, the error is logged and shown, and the flag keeps its
                // earlier value.
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "删除缓存发生异常！"));
            }
        }

        #endregion

        #region :: 属性 ::

        #region :: 显示加载控件 ::
        /// <summary>
        ///     是否显示加载控件
        /// </summary>
        public Visibility ShowLoading
        {
            get { return GetValue(() => ShowLoading); }
            set { SetValue(() => ShowLoading, value); }
        }
        #endregion

        #region :: 图表的显示类型 ::
        /// <summary>
        /// 图表的显示类型
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<IUV.Component.Quote.StockChartType> ChartTypeCollection
        {
            get { return GetValue(() => ChartTypeCollection); }
            set { SetValue(() => ChartTypeCollection, value); }
        }

        /// <summary>
        ///     图表的显示类型
        /// </summary>
        public StockChartType ChartType
        {
            get { return GetValue(() => ChartType); }
            set { SetValue(() => ChartType, value); }
        }
        #endregion

        #region  ::复合单监视类::
        /// <summary>
        ///     复合单对象集合
        /// </summary>
        public List<OptionCompositeBuildMonitorModel> OptionCompositeBuildMonitors
        {
            // Assigned only in the constructor and when confirmed legs are applied; the whole list
            // is replaced each time, never edited in place.
            get { return GetValue(() => OptionCompositeBuildMonitors); }
            set { SetValue(() => OptionCompositeBuildMonitors, value); }
        }
        #endregion

        #region ::picture view model::
        /// <summary>
        /// 图像分析属性
        /// </summary>
        public OptionComRegressionViewModel Regressions
        {
            get { return GetValue(() => Regressions); }
            set { SetValue(() => Regressions, value); }
        }

        #endregion

        #region :: 关联品种Key ::
        /// <summary>
        ///     关联品种Key
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<QuoteCode> GroupStockCodeKey
        {
            // Filled together with OptionCompositeBuildMonitors: one code per leg, in the same
            // order.
            get { return GetValue(() => GroupStockCodeKey); }
            set { SetValue(() => GroupStockCodeKey, value); }
        }

        #endregion




        #endregion

        #region :: 命令 ::

        #region :: 切换图表类型 ::
        /// <summary>
        ///     切换图表类型
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ICommand ChartTypeChangedCommand
        {
            get
            {
                // Each read of the property creates a new RelayCommand instance.
                return new RelayCommand(() =>
                {
                    try
                    {
                        // Without legs there is nothing to chart, so the loading indicator is not
                        // shown.
                        if (GroupStockCodeKey == null || GroupStockCodeKey.Count() == 0)
                        {
                            return;
                        }

                        // Only the listed types show the indicator. Mountain, KLineDay and
                        // KLine60Minutes leave it as it is, and it stays visible until
                        // ChartInitCompleteCommand runs.
                        switch (ChartType)
                        {
                            case StockChartType.Line: //分时图
                            case StockChartType.KLineWeekly: //周K图
                            case StockChartType.KLineMonthly: //月K图
                            case StockChartType.KLineMinutes: //分钟K图
                            case StockChartType.KLine5Minutes: //5分钟K图
                            case StockChartType.KLine15Minutes: //15分钟K图
                            case StockChartType.KLine30Minutes: //30分钟K图
                                ShowLoading = Visibility.Visible; //显示加载控件
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "设置图表显示类型发生异常"));
                    }
                });
            }
        }
        #endregion

        #region :: 通知K线服务完成初始化动作 ::
        /// <summary>
        ///     通知K线服务完成初始化动作
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ICommand ChartInitCompleteCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    ShowLoading = Visibility.Collapsed;
                });
            }
        }
        #endregion

        #region :: 复合单 ::
        /// <summary>
        ///     复合单
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ICommand CompositeBuildCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        // Errors from building or applying the dialog's data surface here as a
                        // message box.
                        ShowCompositeBuildWindow();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "打开复合单UI界面发生异常"));
                    } 
                });
            }
        }
        #endregion

        #region :: 清除缓存前加载 ::
        /// <summary>
        ///     清除缓存前加载
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ICommand ClearCacheCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        // Builds a market with a fixed Mic and calls the event handler directly.
                        // This clears the cache for that market and sets _flag when any leg has
                        // that Mic.
                        IUV.Common.Models.MarketInfo marketInfo = new IUV.Common.Models.MarketInfo(){ Mic = "XSHG"};
                        QuoteAdapter_OnMarketInitialized(null, null, marketInfo);
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "清除缓存前加载发生异常！"));
                    }
                });
            }
        }
        #endregion


        #endregion

        #region :: 复合单UI界面 ::
        /// <summary>
        ///     复合单UI界面
        /// </summary>
        private void ShowCompositeBuildWindow()
        {


            // A new settings view model is made on every open. It is filled from the current legs,
            // not from an earlier dialog.
            var optionCompositeBuildSetting = new OptionCompositeBuildSettingRegion();
            // The dynamic options describe a fixed 500 by 600 window that cannot be resized and
            // opens centred.
            object windowOptions = new ExpandoObject();
            (windowOptions as dynamic).ResizeMode = System.Windows.ResizeMode.NoResize; //禁止改变窗口大小        
            (windowOptions as dynamic).WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen; //显示在屏幕中央
            (windowOptions as dynamic).HorizontalAlignment = HorizontalAlignment.Center; //水平居中
            (windowOptions as dynamic).Title = "复合单"; //标题
            (windowOptions as dynamic).Height = 600; //设置高
            (windowOptions as dynamic).Width = 500; //设置宽
            (windowOptions as dynamic).WindowStyle = System.Windows.WindowStyle.SingleBorderWindow; //窗体边框样式 直角样式
            (windowOptions as dynamic).WindowState = WindowState.Normal; //窗口状态：正常

            // The task only posts back to the UI dispatcher at ApplicationIdle priority. The view
            // model is therefore filled on the UI thread once pending higher-priority work is
            // done, rather than before ShowDialog is called below.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(
                () =>
                {
                    try
                    {
                        // Null when no legs exist yet, so the dialog starts with no rows.
                        optionCompositeBuildSetting.CompositeBuildOptionInfos = GetCompositeBuildOptionInfos(); //查询已经设定的数据
                        optionCompositeBuildSetting.Init();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "设置复合单数据发生异常！"));
                    }
                }), System.Windows.Threading.DispatcherPriority.ApplicationIdle, null);
            });

            //打开复合单界面
            if (WindowHelper.ShowDialog(typeof(System.Windows.Window), optionCompositeBuildSetting, OptionCompositeBuildMonitorThemeKeys.OptionCompositeBuildSettingRegionTemplateKey, windowOptions as dynamic) == true)
            {
                // A cancelled dialog skips everything below. A confirmed dialog with null rows
                // leaves the current legs unchanged.
                try
                {
                    //确定事件
                    if (optionCompositeBuildSetting.CompositeBuildOptionInfos == null) return;


                    // With the flag false, an unchanged leg set returns early and nothing is
                    // rebuilt. With the flag true, the flag is consumed and the legs are rebuilt
                    // even if they are identical, so data is reloaded after a market reset.
                    if (!_flag) //_flag 为false表示市场没有变化，false下则可以对比
                    {
                        if (Compare(optionCompositeBuildSetting.CompositeBuildOptionInfos)) return;
                    }
                    else //市场变化了进行数据赋值
                    {
                        _flag = false;
                    }

                    

                    // Both lists are built in temporaries and then assigned, so the properties
                    // never hold a half-built set.
                    var tmpOptionCompositeBuildMonitors = new List<OptionCompositeBuildMonitorModel>();
                    List<QuoteCode> quoteCodes = new List<QuoteCode>();
                    foreach (var compositeBuildOptionInfoViewModel in optionCompositeBuildSetting.CompositeBuildOptionInfos)
                    {
                        // The hand count is parsed from text with ConvertToInt and the signal enum
                        // is stored as an int. GetCompositeBuildOptionInfos reverses both
                        // conversions.
                        tmpOptionCompositeBuildMonitors.Add(new OptionCompositeBuildMonitorModel()
                        {
                            MarketCode = compositeBuildOptionInfoViewModel.MarketCode,
                            NumberOfHands = compositeBuildOptionInfoViewModel.ConvertToInt(compositeBuildOptionInfoViewModel.NumberOfHands),
                            ProdCode = compositeBuildOptionInfoViewModel.ProdCode,
                            Signal = (int)compositeBuildOptionInfoViewModel.Signal,
                            ContractUnit= compositeBuildOptionInfoViewModel.ContractUnit,
                            BreedCode= compositeBuildOptionInfoViewModel.BreedCode,
                            IsUnderlying= compositeBuildOptionInfoViewModel.IsUnderlying,
                        });

                        quoteCodes.Add(new QuoteCode()
                        {
                            ProdCode = compositeBuildOptionInfoViewModel.ProdCode,
                            MarketCode = compositeBuildOptionInfoViewModel.MarketCode
                        });
                    }

                    // The monitors are assigned before the quote codes; both hold one entry per
                    // dialog row.
                    OptionCompositeBuildMonitors = tmpOptionCompositeBuildMonitors;

                    GroupStockCodeKey = quoteCodes;

                    //显示加载控件
                    ShowLoading = Visibility.Visible;

                    //图像分析加载

                    System.Threading.Tasks.Task.Factory.StartNew(() => {
                        // Init runs on a thread-pool thread and receives the same list instance
                        // now held by OptionCompositeBuildMonitors.
                        Regressions.Init(tmpOptionCompositeBuildMonitors);
                    });
                }
                catch (Exception ex)
                {
                    // The exception detail is only logged; the message box shows fixed text.
                    ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "打开复合单UI界面失败！");
                    MessageBox.Show("UI界面！","失败");
                }
            }


        }

        #region ConvertCompositeBuildMonitorModels 复合单监视类转换为复合单显示类
        /// <summary>
        ///复合单监视类集合转换为复合单显示类
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<CompositeBuildOptionInfoViewModel> GetCompositeBuildOptionInfos()
        {
            // Returns null, not an empty collection, when no legs exist.
            if (OptionCompositeBuildMonitors == null || OptionCompositeBuildMonitors.Count() == 0)
                return null;

            ObservableCollection<CompositeBuildOptionInfoViewModel> compositeBuildOptionInfo =
                new ObservableCollection<CompositeBuildOptionInfoViewModel>();

            foreach (var item in OptionCompositeBuildMonitors)
            {
                // Copies each leg into an editable row. The hand count becomes a string (3 becomes
                // "3") and the int signal is cast back to the enum.
                var viewModel = new CompositeBuildOptionInfoViewModel()
                {
                    ContractUnit = item.ContractUnit,
                    MarketCode = item.MarketCode,
                    NumberOfHands = item.NumberOfHands.ToString(),
                    ProdCode = item.ProdCode,
                    Signal = (SELLAFEN.OptionBase.OptionCompositeBuildMonitorSignalType)item.Signal,
                    BreedCode =item.BreedCode,
                    IsUnderlying = item.IsUnderlying,
                };

                compositeBuildOptionInfo.Add(viewModel);
            }

            return compositeBuildOptionInfo;
        }
        #endregion


        #region Compare比较复合单监视 复合单显示两者是否相等
        /// <summary>
        /// 比较复合单监视 复合单显示两者是否相等
        /// </summary>
        /// <param name="compositeBuildOptionInfo"></param>
        /// <returns>相同返回true 不相同返回false</returns>
        private bool Compare(ObservableCollection<CompositeBuildOptionInfoViewModel> compositeBuildOptionInfo)
        {
            if (OptionCompositeBuildMonitors !=null)
            {
                // The counts must be equal. With a null argument, the count comparison is false
                // and the method falls through to return false.
                if (OptionCompositeBuildMonitors.Count() == compositeBuildOptionInfo?.Count())
                {
                    // Both sides are sorted by the same keys, so the same legs entered in a
                    // different order line up index by index.
                    var a = OptionCompositeBuildMonitors.OrderBy(x => x.ProdCode).ThenBy(x => x.Signal)
                        .ThenBy(x => x.NumberOfHands).ThenBy(x => x.ContractUnit).ToList();

                    var b = compositeBuildOptionInfo.OrderBy(x => x.ProdCode).ThenBy(x => x.Signal).ThenBy(x => x.NumberOfHands).ThenBy(x => x.ContractUnit).ToList();

                    int matchCount = 0;
                    for (int i = 0; i < OptionCompositeBuildMonitors.Count(); i++)
                    {
                        var opm = a[i];
                        var cbo = b[i];

                        // A pair matches only if product, market, signal, contract unit and hand
                        // count all agree. The hand text is converted with Convert.ToInt32, so "3"
                        // equals a stored 3.
                        if (opm.ProdCode == cbo.ProdCode && opm.MarketCode == cbo.MarketCode && opm.Signal == (int)cbo.Signal && opm.ContractUnit == cbo.ContractUnit && opm.NumberOfHands == Convert.ToInt32(cbo.NumberOfHands))
                        {
                            matchCount++;
                        }
                    }
                    // True only when every sorted pair matched. For example, with three legs and
                    // two matches, 2 is not equal to 3, so the result is false.
                    return matchCount == OptionCompositeBuildMonitors.Count();

                }
            }

            // Null monitors or a different count mean "changed", so the caller rebuilds the legs.
            return false;
        }
        #endregion

        #endregion

    }

}
