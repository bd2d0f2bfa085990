/*
 * Backs a data-export settings page and writes CSV files of account data on a one-second timer.
 * The constructor loads an XML config, falling back to defaults. It clones the config's column
 * lists into per-category working lists, which the page edits through ParamList. When export is
 * on, each tick fires either every Interval ticks or at listed HH:mm:ss times, and rewrites the
 * capital, order, trade and position files. At listed times outside the trading sessions, a tick
 * also starts a background job of about three minutes that requests quotes and writes the snapshot
 * file. The timer thread and SaveConfig both lock on exportConfig. Column choices edited on the
 * page reach the config only through SaveConfig(true).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using HSUCF.WPF.Controls;
using System.Reflection;
using System.ComponentModel;
using Prironor.Common.Converters;
using System.Collections.ObjectModel;
using HSUCF.WPF.Core;
using System.Windows.Input;
using Prironor.Plugin.DataExport.Model;
using Prironor.Common.Utilities;
using Prironor.Common;
using Prironor.Common.Public;
using Prironor.DataModel.Rsponse;
using Prironor.Business.Core.Services;
using Prironor.Log;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using System.Threading.Tasks;

namespace Prironor.Plugin.DataExport.ViewModel
{
    public class DataExportVM : INotifyPropertyChanged
    {
        #region va
        /// <summary>
        /// Relative path, so it resolves against the process's current directory both when the
        /// config is loaded and when it is saved.
        /// </summary>
        private readonly string CFG_NAME_EXPORT = "Config/export_config.xml";
        /// <summary>
        /// Field initializers run once per instance, so these file names keep the trade date that
        /// was current when the view model was built.
        /// </summary>
        private readonly string orderflname = $"逐笔申报({PBoxContext.TradeDate}).csv";
        private readonly string tradefl = $"逐笔成交({PBoxContext.TradeDate}).csv";
        private readonly string capitalfl = $"资金信息({PBoxContext.TradeDate}).csv";
        private readonly string positionfl = $"仓位信息({PBoxContext.TradeDate}).csv";
        private readonly string snapshotfl = $"行情快照({PBoxContext.TradeDate}).csv";
        /// <summary>
        /// Full output paths built by BuildOutputPaths. They stay null until OutputDir is
        /// non-blank.
        /// </summary>
        private string capitalStr;
        private string tradeStr;
        private string orderStr;
        private string positionStr;
        private string optionStr;
        /// <summary>
        /// Property lookups keyed by property name, filled in init. A column's ParamName is looked
        /// up here to read its value by reflection. A ParamName with no matching property writes
        /// "-" instead.
        /// </summary>
        private Dictionary<string, PropertyInfo> capitalpropDict = new Dictionary<string, PropertyInfo>();
        private Dictionary<string, PropertyInfo> orderpropDict = new Dictionary<string, PropertyInfo>();
        private Dictionary<string, PropertyInfo> tradepropDict = new Dictionary<string, PropertyInfo>();
        private Dictionary<string, PropertyInfo> posipropDict = new Dictionary<string, PropertyInfo>();
        private Dictionary<string, PropertyInfo> hqpropDict = new Dictionary<string, PropertyInfo>();
        #endregion


        #region prop
        private bool _IsExport;
        public bool IsExport
        {
            get { return _IsExport; }
            set
            {
                if (_IsExport != value)
                {
                    _IsExport = value;
                    OnPropertyChanged("IsExport");
                }
            }
        }

        private bool isInterval;
        public bool IsInterval
        {
            get { return isInterval; }
            set
            {
                if (isInterval != value)
                {
                    isInterval = value;
                    OnPropertyChanged("IsInterval");
                }
            }
        }
        private bool isTimes;
        public bool IsTimes
        {
            get { return isTimes; }
            set
            {
                if (isTimes != value)
                {
                    isTimes = value;
                    OnPropertyChanged("IsTimes");
                }
            }
        }

        private decimal _Interval;
        public decimal Interval
        {
            get { return _Interval; }
            set
            {
                if (_Interval != value)
                {
                    _Interval = value;
                    OnPropertyChanged("Interval");
                }
            }
        }

        /// <summary>
        /// Tick counter for interval mode. SaveConfig and ReadFromConfig reset it to 0, so the next
        /// tick exports at once.
        /// </summary>
        private int curSecond = 0;

        private string outputDir;
        /// <summary>
        /// 保存导出文件的路径
        /// </summary>
        public string OutputDir
        {
            get { return outputDir; }
            set
            {
                if (outputDir != value)
                {
                    outputDir = value;
                    OnPropertyChanged("OutputDir");
                }
            }
        }

        private bool allChecked;
        public bool AllChecked
        {
            get { return allChecked; }
            set
            {
                if (allChecked != value)
                {
                    allChecked = value;
                    OnPropertyChanged("AllChecked");
                }
            }
        }
        private ObservableCollection<Prironor.Plugin.DataExport.Model.ParamInfo> paramList;
        /// <summary>
        /// 参数合集
        /// </summary>
        public ObservableCollection<Prironor.Plugin.DataExport.Model.ParamInfo> ParamList
        {
            get { return paramList; }
            set
            {
                if (paramList != value)
                {
                    paramList = value;
                    OnPropertyChanged("ParamList");
                }
            }
        }

        /// <summary>
        /// 导出时间点的选择控件
        /// </summary>
        internal List<HsTimePicker> timePickers = new List<HsTimePicker>();
        #endregion

        #region cmd
        /// <summary>
        /// 所有资金导出参数的变量
        /// </summary>
        private List<Prironor.Plugin.DataExport.Model.ParamInfo> capitalParamInfoList;

        /// <summary>
        /// 所有订单导出参数的变量
        /// </summary>
        private List<Prironor.Plugin.DataExport.Model.ParamInfo> orderParamInfoList;

        /// <summary>
        /// 所有成交导出参数的变量
        /// </summary>
        private List<Prironor.Plugin.DataExport.Model.ParamInfo> tradeParamInfoList;

        /// <summary>
        /// 所有持仓导出参数的变量
        /// </summary>
        private List<Prironor.Plugin.DataExport.Model.ParamInfo> posiParamInfoList;

        /// <summary>
        /// 所有行情导出参数的变量
        /// </summary>
        private List<Prironor.Plugin.DataExport.Model.ParamInfo> hqParamInfoList;

        /// <summary>
        /// 变量包含配置文件各参数的变量
        /// </summary>
        internal ExportConfig exportConfig;

        /// <summary>
        /// 定时任务timer
        /// </summary>
        private System.Timers.Timer dataExportTimer;

        /// <summary>
        /// 委托转换的变量
        /// </summary>
        private EntrustConverter convert = new EntrustConverter();



        /// <summary>
        /// 选中参数列表并导出的ICommand变量
        /// </summary>
        public ICommand RunCheckedCommand
        {
            get
            {
                // A new RelayCommand is built on every read of the property. Stopping and then
                // starting the timer restarts its one-second cycle from now. SaveConfig(false)
                // persists the mode, interval and times, but not the column choices.
                return new RelayCommand(() =>
                {
                    dataExportTimer.Stop();
                    dataExportTimer.Start();
                    SaveConfig(false);
                });
            }
        }

        /// <summary>
        /// 未选中参数列表并导出的ICommand变量
        /// </summary>
        public ICommand RunUnCheckedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Only stops the ticks. ReadFromConfig or RunCheckedCommand starts the timer
                    // again.
                    dataExportTimer.Stop();
                    SaveConfig(false);
                });
            }
        }

        /// <summary>
        /// 保存命令的ICommand变量
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Passes true so the edited column lists are copied into the config before it
                    // is written.
                    SaveConfig(true);
                    HsMessageBox.Show(ResourceUtility.LoadString("SI_PLG_EXPO_SAVE"), ResourceUtility.LoadString("SI_COM_HD_PROMPT"));
                });
            }
        }
        #endregion


        #region func
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string Name)
        {
            // Copying the delegate first means that a handler removed on another thread between
            // the null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(Name));
            }
        }


        /// <summary>
        /// 初始化
        /// </summary>
        public DataExportVM()
        {
            // The order matters. init creates the lists and the timer. ReadCfg and ReadFromCase
            // ensure exportConfig exists. InitCmbValue reads its column lists. ReadFromConfig
            // copies its values into the bound properties. The capital tab is then shown first.
            init();
            ReadCfg();
            ReadFromCase();
            InitCmbValue();
            ReadFromConfig();
            RefreshExprot(this.capitalParamInfoList);
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        public void init()
        {
            // The timer is enabled here, before exportConfig is loaded. Early ticks return at the
            // IsExport check, which stays false until ReadFromConfig sets it.
            ParamList = new ObservableCollection<ParamInfo>();
            capitalParamInfoList = new List<ParamInfo>();
            orderParamInfoList = new List<ParamInfo>();
            tradeParamInfoList = new List<ParamInfo>();
            posiParamInfoList = new List<ParamInfo>();
            hqParamInfoList = new List<ParamInfo>();
            dataExportTimer = new System.Timers.Timer();
            dataExportTimer.Elapsed += new System.Timers.ElapsedEventHandler(RunOnTimer);
            dataExportTimer.Interval = 1000;
            dataExportTimer.Enabled = true;

            // Only public instance properties are collected, since GetProperties() is called
            // without binding flags.
            foreach (var prop in typeof(Prironor.DataModel.Rsponse.SpeedRspQryTradingAccountField).GetProperties())
            {
                capitalpropDict[prop.Name] = prop;
            }

            foreach (var prop in typeof(Prironor.DataModel.Rsponse.RspQryOrder).GetProperties())
            {
                orderpropDict[prop.Name] = prop;
            }

            foreach (var prop in typeof(Prironor.DataModel.Rsponse.RspQryBusiness).GetProperties())
            {
                tradepropDict[prop.Name] = prop;
            }

            foreach (var prop in typeof(Prironor.DataModel.Rsponse.RspQryHold).GetProperties())
            {
                posipropDict[prop.Name] = prop;
            }

            foreach (var prop in typeof(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot).GetProperties())
            {
                hqpropDict[prop.Name] = prop;
            }
        }

        /// <summary>
        /// 初始化选择的导出参数（其中包括已选的和未选的）
        /// </summary>
        private void InitCmbValue()
        {
            // Clones keep the page's edits separate from exportConfig, which the export reads,
            // until SaveConfig(true) copies them back.
            foreach (var s in this.exportConfig.Funds)
            {
                capitalParamInfoList.Add(s.Clone());
            }

            foreach (var s in this.exportConfig.Orders)
            {
                orderParamInfoList.Add(s.Clone());
            }
            foreach (var s in this.exportConfig.Trades)
            {
                tradeParamInfoList.Add(s.Clone());
            }
            foreach (var s in this.exportConfig.Positions)
            {
                posiParamInfoList.Add(s.Clone());
            }

            foreach (var s in this.exportConfig.Snapshots)
            {
                hqParamInfoList.Add(s.Clone());
            }
        }
        /// <summary>
        /// 通过读取配置文件的信息显示所有的选项信息
        /// </summary>
        private void ReadFromConfig()
        {
            OutputDir = this.exportConfig.OutputDir;
            IsExport = this.exportConfig.IsExport;
            Interval = this.exportConfig.Interval;
            curSecond = 0;
            // Any mode other than Timer is treated as the time-list mode.
            IsInterval = this.exportConfig.TimeModel == TimeModel.Timer;
            IsTimes = !IsInterval;
            BuildOutputPaths();
            // When export is off, the timer keeps running from init, but its ticks export nothing
            // until IsExport is set; only a running export needs the restart here.
            if (IsExport)
            {
                dataExportTimer.Stop();
                dataExportTimer.Start();
            }
        }

        /// <summary>
        /// 刷新列表
        /// </summary>
        /// <param name="itemkey"></param>
        internal void SetParamTab(int itemkey)
        {
            // Tab index to list: 0 is capital, 1 positions, 2 orders, 3 trades and 4 snapshots.
            // Any other index empties the grid.
            switch (itemkey)
            {
                case 0:
                    RefreshExprot(this.capitalParamInfoList);
                    break;
                case 2:
                    RefreshExprot(this.orderParamInfoList);
                    break;
                case 3:
                    RefreshExprot(this.tradeParamInfoList);
                    break;
                case 1:
                    RefreshExprot(this.posiParamInfoList);
                    break;
                case 4:
                    RefreshExprot(this.hqParamInfoList);
                    break;
                default:
                    this.ParamList.Clear();
                    break;
            }

            // An empty ParamList gives AllChecked = true, because Any finds no unchecked item.
            UpdateAllChecked();
        }

        private void RefreshExprot(List<ParamInfo> paraminfoList)
        {
            // The same ParamInfo objects are added, not copies, so ticking a box in the grid
            // changes the working list directly.
            this.ParamList.Clear();
            paraminfoList.ForEach(c => this.ParamList.Add(c));
        }


        /// <summary>
        /// 导出全部选择
        /// </summary>
        internal void SetAllParamsChecked(bool isChecked)
        {
            // Changes only the tab that is currently shown. The export ignores these changes until
            // SaveConfig(true) copies them into exportConfig.
            foreach (var P in ParamList)
            {
                P.IsChecked = isChecked;
            }
        }

        internal void UpdateAllChecked()
        {
            if (this.ParamList.Any(x => !x.IsChecked))
            {
                this.AllChecked = false;
            }
            else
            {
                this.AllChecked = true;
            }
        }

        /// <summary>
        /// 输出文件更新
        /// </summary>
        internal void BuildOutputPaths()
        {
            // A blank OutputDir leaves the earlier paths, or null ones, in place. A valid
            // OutputDir is trimmed and also written into exportConfig, so the next save persists
            // the trimmed form.
            if (!string.IsNullOrWhiteSpace(OutputDir))
            {
                exportConfig.OutputDir = OutputDir?.Trim() ?? "DataExport";
                capitalStr = Path.Combine(exportConfig.OutputDir, capitalfl);

                orderStr = Path.Combine(exportConfig.OutputDir, orderflname);
                tradeStr = Path.Combine(exportConfig.OutputDir, tradefl);
                positionStr = Path.Combine(exportConfig.OutputDir, positionfl);
                optionStr = Path.Combine(exportConfig.OutputDir, snapshotfl);
            }
        }

        internal void HandleCharInput(char c)
        {

        }


        /// <summary>
        /// 每隔一秒检查是否需要执行导出
        /// </summary>
        private void RunOnTimer(object source, System.Timers.ElapsedEventArgs e)
        {
            // The timer runs from init on, so a tick exports only while export is switched on.
            if (!IsExport)
            {
                return;
            }
            lock (exportConfig)
            {
                // The lock makes a tick wait while SaveConfig rewrites the config, so a tick never
                // reads a half-updated list.
                var now = DateTime.Now;
                var hms = now.ToString("HH:mm:ss");
                if (exportConfig.TimeModel == Model.TimeModel.TimeList)
                {
                    // DateTimes must hold strings in exactly the HH:mm:ss form to match. Only the
                    // second whose text equals an entry triggers an export.
                    if (!exportConfig.DateTimes.Contains(hms))
                    {
                        return;
                    }
                    // A failed parse leaves timeOfDay at 0, which falls outside both sessions and so
                    // takes the branch that also starts the quote queries.
                    string digits = hms.Replace(":", "");
                    int timeOfDay = -1;
                    int.TryParse(digits, out timeOfDay);
                    // The time is compared as a six-digit number. For example, 10:05:00 becomes
                    // 100500, which is inside 91500..113000, so only the files are written. At
                    // 16:00:00 (160000) the quote job is started as well.
                    if ((timeOfDay >= 91500 && timeOfDay <= 113000) || (timeOfDay >= 130000 && timeOfDay <= 150000))
                    {
                        ExportSnapshot();
                    }
                    else
                    {
                        ExportSnapshot();
                        ExportTimesQry();
                    }
                }
                else if (curSecond++ % Interval != 0)
                {
                    return;
                }

                // In time-list mode this second call returns at once, because the flag set by the
                // call above is cleared only 60 ms later.
                ExportSnapshot();
            }
        }

        bool IsExportingSnapshot = false;
        /// <summary>
        /// 导出快照
        /// </summary>
        private void ExportSnapshot()
        {
            // Guards against ticks that overlap. The flag is cleared 60 ms after the export, so a
            // listed second can fire once more only after that delay.
            if (IsExportingSnapshot)
            {
                return;
            }
            IsExportingSnapshot = true;
            try
            {
                // Each section follows the same layout. It writes a header of the checked
                // ShowNames, then one row per record with the checked columns in config order,
                // each followed by a comma. A blank line closes the section before the file is
                // overwritten.
                StringBuilder sb = new StringBuilder();

                exportConfig.Funds.ForEach(c =>
                {
                    if (c.IsChecked)
                    {
                        sb.Append(c.ShowName);
                        sb.Append(',');
                    }
                });
                sb.Append("\r\n");
                // An exception anywhere in this try block skips the remaining sections for this
                // tick. The files written before it keep their new content.
                ClientService.GetInstance().GetSoptFundInfo().ForEach(x =>
                {
                    exportConfig.Funds.ForEach(c =>
                    {
                        if (c.IsChecked)
                        {
                            if (capitalpropDict.ContainsKey(c.ParamName))
                            {
                                PropertyInfo p = capitalpropDict[c.ParamName];
                                sb.Append(p.GetValue(x, null)?.ToString() ?? "-");
                                sb.Append(',');
                            }
                            else
                            {
                                sb.Append("-");
                            }
                        }
                    });
                    sb.Append("\r\n");
                });
                sb.Append("\r\n");

                // WriteAllText replaces the whole file, so each file holds only the latest export.
                File.WriteAllText(capitalStr, sb.ToString(), Encoding.GetEncoding("GB2312"));
                sb.Clear();

                exportConfig.Orders.ForEach(c =>
                {
                    if (c.IsChecked)
                    {
                        sb.Append(c.ShowName);
                        sb.Append(',');
                    }
                });
                sb.Append("\r\n");
                ClientService.GetInstance().GetAllOrders("").ForEach(x =>
                {
                    // The last quote for the instrument supplies columns that the order record
                    // does not carry. A null quote gives '-'.
                    var hq = PublicDataService.GetInstance().GetLastHQ(x.EntrustCode, x.ExchangeType);
                    exportConfig.Orders.ForEach(c =>
                    {
                        if (c.IsChecked)
                        {
                            if (c.ParamName == "ExchangeType")
                            {
                                sb.Append(GetExchangeName(x.ExchangeType));
                                sb.Append(',');
                            }
                            else if (c.ParamName == "OptionsType")
                            {
                                sb.Append(hq?.OptionsType ?? '-');
                                sb.Append(',');
                            }
                            else if (c.ParamName == "EntrustStatus")
                            {
                                sb.Append(GetStatusName(x.EntrustStatus));
                                sb.Append(',');
                            }
                            else if (c.ParamName == "Hedge")
                            {
                                sb.Append(GetConvedName(x.Hedge));
                                sb.Append(',');
                            }
                            else if (orderpropDict.ContainsKey(c.ParamName))
                            {
                                PropertyInfo p = orderpropDict[c.ParamName];
                                sb.Append(p.GetValue(x, null)?.ToString() ?? "-");
                                sb.Append(',');
                            }
                            else
                            {
                                sb.Append("-");
                            }
                        }
                    });
                    sb.Append("\r\n");
                });
                sb.Append("\r\n");

                File.WriteAllText(orderStr, sb.ToString(), Encoding.GetEncoding("GB2312"));
                sb.Clear();

                exportConfig.Trades.ForEach(c =>
                {
                    if (c.IsChecked)
                    {
                        sb.Append(c.ShowName);
                        sb.Append(',');
                    }
                });
                sb.Append("\r\n");
                ClientService.GetInstance().GetAllTrades("").ForEach(x =>
                {
                    var hq = PublicDataService.GetInstance().GetLastHQ(x.EntrustCode, x.ExchangeType);
                    exportConfig.Trades.ForEach(c =>
                    {
                        if (c.IsChecked)
                        {
                            if (c.ParamName == "ExchangeType")
                            {
                                sb.Append(GetExchangeName(x.ExchangeType));
                                sb.Append(',');
                            }
                            else if (c.ParamName == "OptionsType")
                            {
                                sb.Append(hq?.OptionsType ?? '-');
                                sb.Append(',');
                            }
                            else if (c.ParamName == "Hedge")
                            {
                                sb.Append(GetConvedName(x.HedgeType));
                                sb.Append(',');
                            }
                            else if (c.ParamName == "Turnover")
                            {
                                // Turnover is amount × price × contract unit. When no quote is
                                // found, a unit of 10000 is used: for example, 2 × 0.5 × 10000 =
                                // 10000.
                                sb.Append(x.BusinessAmount * x.BusinessPrice * (hq?.ContractUnit ?? 10000));
                                sb.Append(',');
                            }
                            else if (tradepropDict.ContainsKey(c.ParamName))
                            {
                                PropertyInfo p = tradepropDict[c.ParamName];
                                sb.Append(p.GetValue(x, null)?.ToString() ?? "-");
                                sb.Append(',');
                            }
                            else
                            {
                                sb.Append("-");
                            }
                        }
                    });
                    sb.Append("\r\n");
                });
                sb.Append("\r\n");

                File.WriteAllText(tradeStr, sb.ToString(), Encoding.GetEncoding("GB2312"));
                sb.Clear();

                exportConfig.Positions.ForEach(c =>
                {
                    if (c.IsChecked)
                    {
                        sb.Append(c.ShowName);
                        sb.Append(',');
                    }
                });
                sb.Append("\r\n");
                ClientService.GetInstance().GetAllHolds("").ForEach(x =>
                {
                    exportConfig.Positions.ForEach(c =>
                    {
                        // Looked up once for each column, not once for each record as in the order
                        // and trade sections.
                        var hq = PublicDataService.GetInstance().GetLastHQ(x.EntrustCode, x.ExchangeType);
                        if (c.IsChecked)
                        {
                            if (c.ParamName == "ExchangeType")
                            {
                                sb.Append(GetExchangeName(x.ExchangeType));
                                sb.Append(',');
                            }
                            else if (c.ParamName == "OptionsType")
                            {
                                sb.Append(hq?.OptionsType ?? '-');
                                sb.Append(',');
                            }
                            else if (c.ParamName == "UnderlyingCode")
                            {
                                sb.Append(hq?.UnderlyingCode ?? "-");
                                sb.Append(',');
                            }
                            else if (c.ParamName == "Hedge")
                            {
                                sb.Append(GetConvedName(x.Hedge));
                                sb.Append(',');
                            }
                            else if (posipropDict.ContainsKey(c.ParamName))
                            {
                                PropertyInfo p = posipropDict[c.ParamName];
                                sb.Append(p.GetValue(x, null)?.ToString() ?? "-");
                                sb.Append(',');
                            }
                            else
                            {
                                sb.Append("-");
                            }
                        }
                    });
                    sb.Append("\r\n");
                });
                sb.Append("\r\n");

                File.WriteAllText(positionStr, sb.ToString(), Encoding.GetEncoding("GB2312"));
            }
            catch (Exception ex)
            {
                Prironor.Log.NLogger.LogSysError(ex, "RunSaveCapital");
            }

            // The flag is cleared on a pool thread, whether or not the export failed, so a failure
            // cannot block later exports.
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(60);
                IsExportingSnapshot = false;
            });
        }


        /// <summary>
        /// 定时导出耗性能的接口数据,如果定时这些参数，会严重影响到客户程序本身
        /// </summary>
        bool IsExportingTimesQry = false;
        /// <summary>
        /// Runs on a pool thread for 180 one-second steps. Quote requests go out when the counter
        /// is 0, 30, …, 150, which is six rounds. The snapshot file is written when the incremented
        /// counter reaches 60, 120 and 180, and the loop ends after the third write. The flag keeps
        /// a second run from starting while one is active.
        /// </summary>
        private void ExportTimesQry()
        {
            if (IsExportingTimesQry)
            {
                return;
            }
            IsExportingTimesQry = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    int now = 0;
                    while (true)
                    {
                        if (now % 30 == 0)
                        {
                            foreach (var x in PublicDataService.GetInstance().Underlying)
                            {
                                ClientService.GetInstance().ReqSubHq(new QuoteSubscriber(), x.SubjectCode, x.ExchangeType);
                            }

                            foreach (var x in PublicDataService.GetInstance().GetMarket("OF").ToList())
                            {
                                ClientService.GetInstance().ReqQuoteQry(x.Code, x.ExchangeType);
                            }

                            foreach (var x in PublicDataService.GetInstance().GetMarket("LOF").ToList())
                            {
                                ClientService.GetInstance().ReqQuoteQry(x.Code, x.ExchangeType);
                            }
                        }

                        now++;
                        if (now % 60 == 0)
                        {
                            StringBuilder sb = new StringBuilder();
                            exportConfig.Snapshots.ForEach(c =>
                            {
                                if (c.IsChecked)
                                {
                                    sb.Append(c.ShowName);
                                    sb.Append(',');
                                }
                            });
                            sb.Append("\r\n");

                            List<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot> list = new List<RspQryHQSnapshot>();
                            // Rows come only from the OF and LOF market lists. Their data is
                            // whatever the requests above have filled in so far.
                            list.AddRange(PublicDataService.GetInstance().GetMarket("OF").ToList());
                            list.AddRange(PublicDataService.GetInstance().GetMarket("LOF").ToList());
                            foreach (var opcode in list)
                            {
                                exportConfig.Snapshots.ForEach(c =>
                                {
                                    if (c.IsChecked)
                                    {
                                        // A failure for one column is logged and skipped, so the
                                        // rest of the row is still written.
                                        try
                                        {
                                            if (c.ParamName == "OptionsType")
                                            {
                                                // '\0' marks an unset option type and is written as
                                                // '-'.
                                                sb.Append(opcode.OptionsType == '\0' ? '-' : opcode.OptionsType);
                                                sb.Append(',');
                                            }
                                            else if (c.ParamName == "UnderSecLastPx")
                                            {
                                                // The underlying's quote is looked up with an empty
                                                // exchange type.
                                                var hq = PublicDataService.GetInstance().GetLastHQ(opcode.UnderlyingCode, "");
                                                if (hq == null)
                                                {
                                                    sb.Append("-");
                                                    sb.Append(',');
                                                }
                                                else
                                                {
                                                    sb.Append(hq.LastPx);
                                                    sb.Append(',');
                                                }
                                            }
                                            else if (hqpropDict.ContainsKey(c.ParamName))
                                            {
                                                PropertyInfo p = hqpropDict[c.ParamName];
                                                sb.Append(p.GetValue(opcode, null)?.ToString() ?? "-");
                                                sb.Append(',');
                                            }
                                            else
                                            {
                                                sb.Append("-");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            NLogger.LogSysError(ex, "ExportTimesQry");
                                        }
                                    }
                                });
                                sb.Append("\r\n");
                            }
                            sb.Append("\r\n");

                            File.WriteAllText(optionStr, sb.ToString(), Encoding.GetEncoding("GB2312"));
                        }

                        if (now % 180 == 0)
                        {
                            break;
                        }
                        Thread.Sleep(1000);
                    }
                }
                finally
                {
                    // Cleared even if the loop throws, so a later listed time can start a new run.
                    IsExportingTimesQry = false;
                }
            });
        }

        #region 保存选中的参数

        /// <summary>
        /// 保存导出配置
        /// </summary>
        /// <param name="isClick">是否点按钮保存</param>
        internal void SaveConfig(bool isClick = false)
        {
            // Resetting the counter makes the next interval-mode tick export at once.
            curSecond = 0;
            lock (exportConfig)
            {
                try
                {
                    exportConfig.IsExport = IsExport;
                    // The decimal is truncated when cast to uint, so 2.7 is stored as 2.
                    exportConfig.Interval = (uint)Interval;
                    exportConfig.TimeModel = IsInterval ? TimeModel.Timer : TimeModel.TimeList;
                    exportConfig.DateTimes.Clear();
                    // The time list is rebuilt from the picker controls each time, replacing the
                    // earlier entries.
                    timePickers.ForEach(x => exportConfig.DateTimes.Add(x.TimeValue));
                    if (isClick)
                    {
                        // The stored lists are replaced with clones, so later grid edits do not
                        // reach the export until the next explicit save.
                        exportConfig.Funds.Clear();
                        this.capitalParamInfoList.ForEach(c => this.exportConfig.Funds.Add(c.Clone()));
                        exportConfig.Orders.Clear();
                        this.orderParamInfoList.ForEach(c => this.exportConfig.Orders.Add(c.Clone()));
                        exportConfig.Trades.Clear();
                        this.tradeParamInfoList.ForEach(c => this.exportConfig.Trades.Add(c.Clone()));
                        exportConfig.Positions.Clear();
                        this.posiParamInfoList.ForEach(c => this.exportConfig.Positions.Add(c.Clone()));
                        exportConfig.Snapshots.Clear();
                        this.hqParamInfoList.ForEach(c => this.exportConfig.Snapshots.Add(c.Clone()));
                    }
                    // A failed write is only logged, and the in-memory config keeps the new
                    // values.
                    Prironor.Common.Utilities.XmlUtil.Serialize<ExportConfig>(CFG_NAME_EXPORT, exportConfig);
                }
                catch (Exception ex)
                {
                    Prironor.Log.NLogger.LogSysError(ex, "RunSaveCapital");
                }
            }
        }
        #endregion

        #region 初始化所有的可选参数
        /// <summary>
        /// 本地读取存储导出配置参数
        /// </summary>
        private void ReadCfg()
        {
            try
            {
                exportConfig = Prironor.Common.Utilities.XmlUtil.Deserialize<ExportConfig>(CFG_NAME_EXPORT);
            }
            catch (Exception ex)
            {
                Prironor.Log.NLogger.LogSysError(ex, "ReadCfg");
                // Null here tells ReadFromCase to build a default config.
                exportConfig = null;
            }
        }

        /// <summary>
        /// 展示默认配置完或读取配置文件完成
        /// </summary>
        private void ReadFromCase()
        {
            try
            {
                if (exportConfig == null)
                {
                    exportConfig = new ExportConfig();
                    exportConfig.InitDefault();
                }
                else
                {
                    ExportConfig defaultConfig = new ExportConfig();
                    defaultConfig.InitDefault();
                    // If any category's column count differs from the defaults, InitDefault is run
                    // on the loaded config, while its other settings are kept.
                    if (exportConfig.Funds.Count != defaultConfig.Funds.Count
                        || exportConfig.Orders.Count != defaultConfig.Orders.Count
                        || exportConfig.Trades.Count != defaultConfig.Trades.Count
                        || exportConfig.Positions.Count != defaultConfig.Positions.Count
                        || exportConfig.Snapshots.Count != defaultConfig.Snapshots.Count)
                    {
                        exportConfig.InitDefault();
                    }
                }

                // Applies to both the default and the loaded config.
                exportConfig.InitLanguage();
            }
            catch (Exception ex)
            {
                Prironor.Log.NLogger.LogSysError(ex, "ReadFromCase");
            }
        }

        /// <summary>
        /// 获取交易所名称
        /// </summary>
        /// <param name="exchangeType"></param>
        /// <returns></returns>
        public string GetExchangeName(string exchangeType)
        {
            // The converter picks its mapping from the parameter string. The result is turned into
            // a string with ToString.
            return convert.Convert(exchangeType, null, "ET", null).ToString();
        }

        /// <summary>
        /// 获取状态类型名
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public string GetStatusName(char status)
        {
            return convert.Convert(status, null, "ES", null).ToString();
        }

        /// <summary>
        /// 获取转换后的类型名
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public string GetConvedName(char status)
        {
            return convert.Convert(status, null, "CC", null).ToString();
        }
        #endregion

        /// <summary>
        /// 页面关闭时执行
        /// </summary>
        public void Close()
        {
            // The timer is stopped before saving so that no tick runs during or after the close.
            // The save passes false, so only unsaved column edits are dropped.
            dataExportTimer.Stop();
            SaveConfig();
        }

        #endregion
    }
}
