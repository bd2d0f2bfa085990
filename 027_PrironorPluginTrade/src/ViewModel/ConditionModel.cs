/*
 * Keeps the current operator's conditional orders in memory and in the local database, and sends
 * an entrust when an order's condition is met. A single instance first loads the stored orders for
 * the trade date. After that, four inputs drive triggering: quote snapshots for price orders,
 * pushed exchange status for open-time orders, a 100 ms one-shot timer for time orders, and manual
 * actions from the UI. Sending marks the order Trigged and links it to the entrust by reference
 * and session, which entrust responses and trade reports use to find it again. A fill of an order
 * with a stop type and EntrustKp '1' creates a reversed stop-book order, and Excel import and
 * export use the column keys built in the constructor.
 */
#region
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Microsoft.Win32;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.View;
using System.Windows.Forms;
using System.Timers;
using System.Data.OleDb;
using Prironor.Common;
using Prironor.DataModel.Request;
#endregion

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Implements INotifyPropertyChanged for the grid's select-all binding. Quotes arrive through
    /// the QuoteSubscriber property, whose QuoteReceived event is wired to HQSnapshotRecv. Adds,
    /// edits, status changes and deletions are queued to the database through SqlQueueService,
    /// always with the current operator and the argument 16.
    /// </summary>
    public class ConditionModel : INotifyPropertyChanged, IQuoteSubscriber
    {
        #region 绑定数据
        /// <summary>
        /// Raises PropertyChanged for WPF bindings; a null name follows the usual convention that
        /// every property may have changed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised as (added, removed, clearedAll). AddConditionEntrust passes the new order first,
        /// DelConditionEntrust passes the removed order second, and ClearAllCondition passes two
        /// nulls with true.
        /// </summary>
        public event ConditionInfosChanged ConditionsChanged;

        /// <summary>
        /// Set by the constructor itself rather than by GetInstance, so it always points at the
        /// object built most recently.
        /// </summary>
        private static ConditionModel instance;

        private ConditionModel()
        {
            // Assigned before anything else, so any code reached during construction that calls
            // GetInstance receives this object instead of starting a second construction.
            instance = this;
            // 初始化条件单触发容器
            Container = new CoditionInfoContainer();
            // One-shot 100 ms timer. AutoReset is false, so each TimeTriggWork run ends by setting
            // Enabled back to true, and the next run cannot start while the previous scan is still
            // going. Container must already exist because the timer may fire before the
            // constructor finishes.
            workTimer = new System.Timers.Timer();
            workTimer.Interval = 100;
            workTimer.AutoReset = false;
            workTimer.Elapsed += (obj, arg) => { TimeTriggWork(); };
            workTimer.Start();

            // 初始化行情订阅
            QuoteSubscriber = new QuoteSubscriber { Subscriber = "ConditionModel" };
            // QuoteSubscriber must exist before LoadDBData, because AddConditionEntrust subscribes
            // quotes through it for every untriggered order it loads.
            QuoteSubscriber.QuoteReceived += HQSnapshotRecv;

            // 初始化委托响应接收
            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
            // Exchange status pushes drive open-time orders, trade reports create stop orders, and
            // the code-info init notice retries the database load.
            PublicDataService.GetInstance().ExchangeStatusNotify += ExchangeStatusRecv;
            ClientService.GetInstance().TradeNotify += TradeRecv;
            ClientService.GetInstance().CodeInfoInitNotify += CodeInfoInitRecv;

            // 加载数据库数据
            LoadDBData();

            // The grid collection and its view are created after loading; AreAllSelected and the
            // delete command read only this view, not the Container.
            list = new ObservableCollection<ConditionInfo>();
            this._allCmdsView = CollectionViewSource.GetDefaultView(list);
            // Any add, remove or reset in the view re-evaluates the select-all tri-state.
            AllCmdsView.CollectionChanged += Cmds_CollectionChanged;

            // Each pair is a column key and its localized caption. Export writes the keys as its
            // first row and the captions as its second, and import finds cells by these keys, so a
            // renamed key no longer matches files written earlier. Captions with numbered lists
            // spell out the coded options from resource strings.
            excelColumnHeader = new List<KeyValuePair<string, string>>
                                {
                                    new KeyValuePair<string, string>("FundAccount", ResourceHelper.LoadString("strFundAccount")),
                                    new KeyValuePair<string, string>("ContractCode", ResourceHelper.LoadString("strContract")),
                                    new KeyValuePair<string, string>("Bs", ResourceHelper.LoadString("strBuyingAndSelling")),
                                    new KeyValuePair<string, string>("Direction", ResourceHelper.LoadString("strOpenClose")),
                                    new KeyValuePair<string, string>("Weavetype", ResourceHelper.LoadString("strWeaveType")),
                                    new KeyValuePair<string, string>("Hedge", ResourceHelper.LoadString("strTradeHedge")),
                                    new KeyValuePair<string, string>("EntrustPrice", string.Format("{0}(0.{1} 1.{2} 2.{3})",ResourceHelper.LoadString("strEntrustPrice"),ResourceHelper.LoadString("strLatestPrice"),ResourceHelper.LoadString("strArbQueuePrice"),ResourceHelper.LoadString("strArbOpponetPrice"))),
									new KeyValuePair<string, string>("OverTick", ResourceHelper.LoadString("strOverTick")),
									new KeyValuePair<string, string>("EntrustAmount", ResourceHelper.LoadString("strEntrustAmount")),
									new KeyValuePair<string, string>("CoditionType", string.Format("{0}(0.{1} 1.{2} 2.{3} 3.{4})",ResourceHelper.LoadString("strType"),ResourceHelper.LoadString("strTradePriceConditionOrder"),ResourceHelper.LoadString("strTradeTimeConditionOrder"),ResourceHelper.LoadString("strTradeOpenTriggerOrder"),ResourceHelper.LoadString("strTradeManualTriggerOrder"))),
                                    new KeyValuePair<string, string>("LastExpress", ResourceHelper.LoadString("strLastExpress")),
                                    new KeyValuePair<string, string>("LastExpressEx", ResourceHelper.LoadString("strLastPricetype")),							
									new KeyValuePair<string, string>("TriggerTime", ResourceHelper.LoadString("strTriggerTime")),
                                    new KeyValuePair<string, string>("AddPriceExpress", ResourceHelper.LoadString("strAddPriceExpress")),
                                    new KeyValuePair<string, string>("AddPriceEx", ResourceHelper.LoadString("strAddPriceEx")),
                                    new KeyValuePair<string, string>("TimeType", ResourceHelper.LoadString("strTimeType")),
                                    new KeyValuePair<string, string>("StopLossType", string.Format("{0}(0.{1} 1.{2} 2.{3} 3.{4} 4.{5} 5.{6} 6.{7})",ResourceHelper.LoadString("strStopLossType"),ResourceHelper.LoadString("strTradeNone"),ResourceHelper.LoadString("strTradeStopLossProfitSpread"),ResourceHelper.LoadString("strLimitStopProfit"),ResourceHelper.LoadString("strLimitStopLoss"),ResourceHelper.LoadString("strTradeStopLossProfitPrice"),ResourceHelper.LoadString("strSpecifiedPriceProfit"),ResourceHelper.LoadString("strSpecifiedPriceStop"))),
                                    new KeyValuePair<string, string>("LProfitPrice", string.Format("{0}{1}",ResourceHelper.LoadString("strLProfitPrice"),ResourceHelper.LoadString("strStopLossInfo"))),
                                    new KeyValuePair<string, string>("LLossPrice", string.Format("{0}{1}",ResourceHelper.LoadString("strLLossPrice"),ResourceHelper.LoadString("strStopLossInfo")))
                                };
        }

        /// <summary>
        /// Stops the timer and detaches every handler the constructor attached, plus any event
        /// aggregator subscription.
        /// </summary>
        ~ConditionModel()
        {
            workTimer.Stop();
            UcfContext.EventAggregator?.Unsubscribe(this);
            QuoteSubscriber.QuoteReceived -= HQSnapshotRecv;
            ClientService.GetInstance().RspEntrustNotice -= RspEntrustRecv;
            PublicDataService.GetInstance().ExchangeStatusNotify -= ExchangeStatusRecv;
            ClientService.GetInstance().TradeNotify -= TradeRecv;
            ClientService.GetInstance().CodeInfoInitNotify -= CodeInfoInitRecv;
        }

        /// <summary>
        /// Creates the instance on first use. The constructor stores itself in instance, so the
        /// result of new is not needed here.
        /// </summary>
        public static ConditionModel GetInstance()
        {
            if (instance == null)
            {
                new ConditionModel();
            }
            return instance;
        }
        #endregion

        #region 成员变量
        /// <summary>
        /// Holds orders grouped by CoditionType. Each group is a ConcurrentDictionary keyed by
        /// string, and the trigger paths iterate those groups from timer and event callbacks.
        /// </summary>
        private CoditionInfoContainer Container;

        /// <summary>
        /// Backs AllCmdsView; the selection and delete commands read the view, not this collection.
        /// </summary>
        public ObservableCollection<ConditionInfo> list { get; set; }

        public const string ModelName = "Condition";

        /// <summary>
        /// Used only as the evaluator for ExpressCal. It has no rows or columns, so the expressions
        /// can contain literals only.
        /// </summary>
        private DataTable Dtable = new DataTable();

        private List<KeyValuePair<string, string>> excelColumnHeader;
        #endregion

        #region 条件单列表绑定
        /// <summary>
        /// Each get builds a new command. The toggle maps the current tri-state to its opposite:
        /// true becomes false, while false and null (mixed) both become true, which selects every
        /// row.
        /// </summary>
        public ICommand SelectAllCommand
        {
            get { return new RelayCommand(() => { AreAllSelected = !(AreAllSelected == true); }); }
        }

        /// <summary>
        /// Tri-state for the header checkbox. It is true only when the view is non-empty and every
        /// row is selected, false when no row is selected (including an empty view), and null for a
        /// mix. Example: three rows with one selected give null.
        /// </summary>
        public bool? AreAllSelected
        {
            get
            {
                List<ConditionInfo> ls = AllCmdsView.Cast<ConditionInfo>().ToList();
                if (ls.Count(cmd => !cmd.IsSelected) == 0 && ls.Count > 0)
                {
                    return true;
                }
                if (ls.Count(cmd => cmd.IsSelected) == 0)
                {
                    return false;
                }
                return null;
            }
            set
            {
                // A null assignment, which the collection-changed handler passes for a mixed
                // selection, leaves the rows untouched and only raises the notification.
                if (value != null)
                {
                    foreach (ConditionInfo cmd in AllCmdsView)
                    {
                        cmd.IsSelected = (value == true);
                    }
                }
                OnPropertyChanged("AreAllSelected");
            }
        }

        private void Cmds_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Feeds the computed state back through the setter. A true or false value rewrites
            // every row to the state it already has, and every case raises PropertyChanged so the
            // header checkbox redraws.
            AreAllSelected = AreAllSelected;
        }

        private ICollectionView _allCmdsView;
        public ICollectionView AllCmdsView
        {
            get { return _allCmdsView; }
        }

        #endregion

        # region 对外方法
        /// <summary>
        /// Flattens the grouped store into a new list on each call. Adding to or removing from the
        /// list does not change the Container, but the ConditionInfo objects inside are the same
        /// instances.
        /// </summary>
        public List<ConditionInfo> GetAllConditionEntrust()
        {
            List<ConditionInfo> infos = new List<ConditionInfo>();
            foreach (var pair in Container.GetAllConditions())
            {
                foreach (KeyValuePair<string, ConditionInfo> info in pair.Value)
                {
                    infos.Add(info.Value);
                }

            }
            return infos;
        }

        /// <summary>
        /// Guards against loading twice. It is reset to false only when the stored query returns
        /// nothing, so a later CodeInfoInitRecv can try again.
        /// </summary>
        private bool bLoaded = false;
        private void LoadDBData()
        {
            if(bLoaded)
            {
                return;
            }
            bLoaded = true;
            // Called with the current operator, the same 16 argument used by every SqlQueueService
            // call here, and null; its result is not read.
            SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, 16, null);
          
           // Reads the stored orders for the current operator. An empty or null result returns
           // before anything in memory is cleared.
           var ls = ProtfTradDataService.GetProtfTradInstance().GetConditionInfoByAcc(ClientService.GetInstance().CurOperatorNo);
           if (ls == null || ls.Count == 0)
           {
               bLoaded = false;
               return;
           }
           // Clearing happens only once stored data exists. It raises ConditionsChanged with the
           // clear flag before the reloaded orders are added one by one.
           ClearAllCondition();
           var tradelist = ClientService.GetInstance().GetBusByUserBase(ClientService.GetInstance().CurUserBase);
           if (tradelist == null)
           {
               tradelist = new List<RspQryBusiness>();
           }
           // A zero trade date ends the load after the store has been cleared. bLoaded stays true
           // on this path, so CodeInfoInitRecv will not start another load.
           if (PBoxContext.TradeDate == 0)
           {
               NLogger.LogBusiError("当前交易日期:" + PBoxContext.TradeDate + ",错误,本地条件单停止加载");
               return;
            }
            NLogger.LogBusiBasic("当前交易日期:" + PBoxContext.TradeDate + ",开始加载本地条件单");

           DateTime currentTradeDate;
           DateTime.TryParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture,
                                  DateTimeStyles.AssumeLocal, out currentTradeDate);
           // Filters by GenerateData against the trade date. A triggered order from another day is
           // dropped, and a Session order from another day is dropped. A Permanent order from
           // another day is kept, with EntrustKp '4' changed to '2'. Same-day orders are always
           // kept. Example: an untriggered Permanent order with '4' generated on an earlier day
           // loads with '2'.
           foreach (ConditionInfo item in ls)
           {
               if(item.GenerateData != PBoxContext.TradeDate && item.CDStatu == ConditionStatu.Trigged)
               {
                   continue;
               }
               if (item.timetype == TimeType.Session && item.GenerateData != PBoxContext.TradeDate)
               {
                   continue;
               }
               if (item.timetype == TimeType.Permanent && item.GenerateData != PBoxContext.TradeDate)
               {
                   if (item.EntrustKp == '4')
                   {
                       item.EntrustKp = '2';
                   }
                   NLogger.LogBusiBasic(string.Format("[条件单加载数据库]编号:{0} 跨日永久平今仓->平仓. 生成日:{1}, 交易日:{2} ", item.ConditionID, item.GenerateData, PBoxContext.TradeDate));
               }
               //install data to containner but not save it again
                if (item.CDStatu == ConditionStatu.Trigged)
                {
                    AddConditionEntrust(item, true);
                }
                else
                {
                    AddConditionEntrust(item, true);
                }
               NLogger.LogBusiBasic(string.Format("[条件单加载数据库]编号:{0},类型:{1},合约:{2},条件:{3},价格:{4},超价:{5},委托价格:{6},买卖:{7},开平:{8},数量:{9}"
                        , item.ConditionID,item.CDType.ToString(), item.EntrustCode,item.LastExpress, item.LastPriceEx,item.OverTick
                        , item.EntrustPrice, item.EntrustBs, item.EntrustKp,item.EntrustAmount) + "\n" +
                        string.Format("止损类型:{0},时效:{1},是否附加:{2},附加:{3},价格:{4},止盈:{5},止损:{6}"
                        , item.SLType, item.timetype, item.IsAdditional,item.AddPriceExpress, item.AddPriceEx,item.LProfitPrice , item.LLossPrice));
           }
        }
        #endregion
     
        #region 条件单列表
        //删除选中的条件单
        public ICommand DeleteCheckedCommand
        {
            // Each get builds a new command, and its parameter is ignored.
            get { return new RelayCommand<object>(obj => DeleteCheckedCmds()); }
        }

        /// <summary>
        /// Deletes every selected row of the view after one confirmation. Each delete goes through
        /// DelConditionEntrust, which also queues a database delete and raises ConditionsChanged.
        /// </summary>
        private void DeleteCheckedCmds()
        {
            Int32 deletecount = 0;
            var checkcount = AllCmdsView.Cast<ConditionInfo>().Count(cmd => cmd.IsSelected);
            // Rows are copied to a list first, so deleting inside the loop does not disturb
            // enumeration of the view.
            List<ConditionInfo> list = AllCmdsView.Cast<ConditionInfo>().ToList();
            // When nothing is selected, a warning is logged and no confirmation is shown.
            if (checkcount == 0)
            {
                NLogger.LogBusiWarn("没有可以删除的条件单:{未勾选任何条件单}");
                return;
            }

            if (HsMessageBox.Show("请确认是否删除条件单", "条件单删除确认", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
            {
                return;
            }
            //删除已经勾选的条件单
            foreach (var item in list)
            {
                if (item.IsSelected)
                {
                    GetInstance().DelConditionEntrust(item);
                    NLogger.LogBusiBasic(string.Format("[条件单删除]：编号:{0},类型:{1},合约:{2} "
                         , item.ConditionID, item.CDType.ToString(), item.EntrustCode));
                    deletecount++;
                }
            }
            if (deletecount == 0)
            {
                NLogger.LogBusiWarn("没有可以删除的已停止的条件单");
            }
            else
            {
                NLogger.LogBusiInfo(string.Format("删除了{0}条条件单", deletecount));
            }
            // Refresh re-applies the view's sorting and filtering after the deletions.
            if (_allCmdsView != null)
            {
                _allCmdsView.Refresh();
            }
        }

        //所有条件单
        public ICommand ImportCommand
        {
            get
            {
                // Reads an .xls file whose first row holds keys from excelColumnHeader and skips
                // the second row. Each later row becomes a ConditionImportInfo of raw strings, and
                // the whole list is handed to ConditionImportWnd.
                return new RelayCommand<object>(obj =>
                {
                    var openFileDlg = new Microsoft.Win32.OpenFileDialog();
                    openFileDlg.Title = ResourceHelper.LoadString("strConditonEmport");
                    openFileDlg.DefaultExt = "xls";
                    openFileDlg.Filter = "Excel Files (*.xls)|*.xls";
                    // Checked after the dialog object is built but before it is shown, so nothing
                    // is opened while StopLossChecked is set.
                    if (StopLossChecked)
                    {
                        HsMessageBox.Show(ResourceHelper.LoadString("strImportHint"));
                        return;
                    }
                    List<ConditionImportInfo> listImport = new List<ConditionImportInfo>();

                    if (openFileDlg.ShowDialog() == true)
                    {
                        // A file locked by another process is rejected before ExcelOperator tries
                        // to open it.
                        if (FileIsUsed(openFileDlg.FileName))
                        {
                            HsMessageBox.Show(openFileDlg.FileName + "文件被占用,请关闭后再进行导入！");
                            return;
                        }

                        var xls = new ExcelOperator(openFileDlg.FileName); //Excel Workbook
                        string errorMessage = string.Empty;
                        if (xls.Open(ExcelOperatorAccess.ReadOnly, ref errorMessage) == false)
                        {
                            HsMessageBox.Show(errorMessage);
                            return;
                        }
                        // A FirstRow below zero is treated as an empty sheet, and the workbook is
                        // closed before the message is shown.
                        int r = xls.FirstRow;
                        int RowMax = xls.LastRow;
                        if (r < 0)
                        {
                            xls.Close();
                            HsMessageBox.Show(ResourceHelper.LoadString("strNoData"));
                            return;
                        }

                        // Maps each header cell's text to its column index; if a header appears
                        // twice, the later column wins.
                        List<string> headers = xls.ReadRow(r++);
                        Dictionary<string, int> paramIndexByHeader = new Dictionary<string, int>();
                        int d = 0;
                        foreach (var header in headers)
                        {
                            paramIndexByHeader[header] = d++;
                        }
                        // r already points one past the header row, and the pre-increment moves
                        // past one more row. Example: FirstRow 0 reads keys from row 0, skips the
                        // caption row 1 that export writes, and starts reading data at row 2.
                        while (++r <= RowMax)
                        {
                            List<string> rowData = xls.ReadRow(r);
                            // Short rows are padded to the header width, so every index taken from
                            // paramIndexByHeader is in range.
                            for (int index = rowData.Count; index < headers.Count; index++)
                            {
                                rowData.Add(string.Empty); //fill missing data with empty string
                            }

                            ConditionImportInfo info = new ConditionImportInfo();
                            // The header map is the same for every row, so a missing key column
                            // makes every row hit continue. The result is an empty import list,
                            // not an error.
                            if (!paramIndexByHeader.TryGetValue("ContractCode", out d))
                                continue;
                            info.ContractCode = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("FundAccount", out d))
                                continue;
                            info.FundAccount = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("Bs", out d))
                                continue;
                            info.EntrustBs = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("Direction", out d))
                                continue;
                            info.EntrustKp = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("EntrustPrice", out d))
                                continue;
                            info.EntrustPrice = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("EntrustAmount", out d))
                                continue;
                            info.EntrustAmount = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("Weavetype", out d))
                                continue;
                            info.WeaveType = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("Hedge", out d))
                                continue;
                            info.HedgeType = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("CoditionType", out d))
                                continue;
                            info.CoditionType = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("LastExpress", out d))
                                continue;
                            info.LastExpress = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("TriggerTime", out d))
                                continue;
                            // Numeric cells are Excel day fractions and are turned into a time. A
                            // text value with exactly one space keeps the part after it; otherwise
                            // the whole value is kept. Example: '0.5' becomes '12:00:00'.
                            if (!string.IsNullOrEmpty(rowData[d].ToString()))
                            {
                                string[] strtime = ToDateTimeValue(rowData[d].ToString()).Split(' ');
                                if (strtime.Length == 2)
                                {
                                    info.TriggerTime = strtime[1];
                                }
                                else
                                {
                                    info.TriggerTime = strtime[0];
                                }
                            }
                            if (!paramIndexByHeader.TryGetValue("OverTick", out d))
                                continue;
                            info.OverTick = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("TimeType", out d))
                                continue;
                            info.TimeType = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("AddPriceExpress", out d))
                                continue;
                            info.AddPriceExpress = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("AddPriceEx", out d))
                                continue;
                            info.AddPriceEx = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("StopLossType", out d))
                                continue;
                            info.StopLossType = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("LProfitPrice", out d))
                                continue;
                            info.LProfitPrice = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("LLossPrice", out d))
                                continue;
                            info.LLossPrice = rowData[d].ToString();
                            if (!paramIndexByHeader.TryGetValue("LastExpressEx", out d))
                                continue;
                            info.LastPriceEx = rowData[d].ToString();
                            // Only rows that pass every key lookup are added, and their cell
                            // contents are not validated here.
                            listImport.Add(info);
                        }
                        xls.Close();
                        // The workbook is already closed when the parsed rows go to
                        // ConditionImportWnd, which is shown without blocking.
                        ConditionImportWnd Import = new ConditionImportWnd(listImport);
                        Import.Show();
                    }
                });
            }
        }
        //把Excel中以天为单位的小数转换成时:分:秒格式
        private string ToDateTimeValue(string strNumber)
        {
            decimal number;

            // Blank or non-numeric input is returned unchanged. The whole part counts days and is
            // folded into hours. The fraction is rounded to whole seconds, split into hours,
            // minutes and seconds, and each part is zero-padded. Example: 0.3958333 × 86400 rounds
            // to 34200 seconds, giving '09:30:00'; 1.25 gives '30:00:00'.
            if (!string.IsNullOrWhiteSpace(strNumber) && decimal.TryParse(strNumber, out number))
            {
                int days = 0, hours = 0, minutes = 0, seconds = 0, remined = 0;
                days = Convert.ToInt32(Math.Truncate(number));
                remined = Convert.ToInt32(Math.Truncate(Math.Round((number - days) * 24 * 60 * 60)));

                if (remined >= 60 * 60)
                {
                    hours = remined / 3600;
                }
                else
                {
                    hours = 0;
                }

                if (remined - (hours * 3600) > 59)
                {
                    minutes = (remined - (hours * 3600)) / 60;
                }
                else
                {
                    minutes = 0;
                }

                seconds = remined - (hours * 3600) - (minutes * 60);
                hours += (days * 24);

                return string.Format("{0}:{1}:{2}", (hours < 10 ? "0" + hours : hours.ToString()), (minutes < 10 ? "0" + minutes : minutes.ToString()), (seconds < 10 ? "0" + seconds : seconds.ToString()));
            }

            return strNumber;
        }

        /// <summary>
        /// Reports a file as in use when it cannot be opened read-write with no sharing, and any
        /// exception counts as in use. A file that does not exist counts as free, so export can
        /// target a new name.
        /// </summary>
        public static bool FileIsUsed(string fileFullName)
        {
            bool result = false;

            if (!File.Exists(fileFullName))
            {
                result = false;
            }
            else
            {
                FileStream fileStream = null;
                try
                {
                    fileStream = File.Open(fileFullName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    result = false;
                }
                catch (IOException)
                {
                    result = true;
                }
                catch (Exception)
                {
                    result = true;
                }
                finally
                {
                    if (fileStream != null)
                        fileStream.Close();
                }
            }

            return result;
        }
        public ICommand ExportCommand
        {
            get
            {
                // Writes the column keys to row 0 and the captions to row 1. It then writes one
                // row for each untriggered order on the User book that is not a UserComb contract,
                // so triggered, stop-book and custom-combination orders are left out. Export is
                // refused while StopLossChecked is set.
                return new HSUCF.WPF.Core.RelayCommand<object>(obj =>
                {
                   System.Windows.Forms.SaveFileDialog savefile = new System.Windows.Forms.SaveFileDialog();
                   savefile.Title = ResourceHelper.LoadString("strConditonExport");
                   savefile.DefaultExt = "xls";
                   savefile.Filter = "Excel Files (*.xls)|*.xls";
                   savefile.RestoreDirectory = true;
                   savefile.FileName = ResourceHelper.LoadString("strConditonExport");
                   if (StopLossChecked)
                    {
                      HsMessageBox.Show(ResourceHelper.LoadString("strImportHint"));
                       return;
                    }

                     // The in-use check also applies here, because an existing file chosen for
                     // overwrite is opened read-write.
                     if (savefile.ShowDialog() == DialogResult.OK)
                    {
                        if (FileIsUsed(savefile.FileName))
                        {
                            HsMessageBox.Show(savefile.FileName + "文件被占用,请关闭后再进行导入！");
                            return;
                        
                        }
                        var xls = new ExcelOperator(savefile.FileName); //Excel Workbook
                        string errorMessage = string.Empty;
                        if (xls.Open(ExcelOperatorAccess.ReadWrite, ref errorMessage) == false)
                        {
                            HsMessageBox.Show(errorMessage);
                            return;
                        }

                        int r = 0;
                        List<String> ls = excelColumnHeader.Select(x => x.Key).ToList();
                        xls.WriteRow(r++, 0, ls);
                        List<String> list = excelColumnHeader.Select(x => x.Value).ToList();
                        xls.WriteRow(r++, 0, list);
                        // Rows come from the live store, not from the grid view, so the grid's
                        // filter and selection do not change what is exported.
                        List<ConditionInfo> lst = GetInstance().GetAllConditionEntrust();
                        if (lst != null && lst.Count > 0)
                        {
                            foreach (var item in lst)
                            {
                                if (item.ExchangeType != "UserComb" && item.CDStatu == ConditionStatu.NotTrigg && item.BookType == BooksType.User)
                                {
                                    string ExpressEx = "";
                                    double AddPriceEx = 0;
                                    Int32 OverTick = 0;
                                    // OverTick and the additional expression are written only when
                                    // their flags are on; otherwise the columns get 0, an empty
                                    // expression and 0.
                                    if (item.IsOverTickAdded)
                                    {
                                        OverTick = item.OverTick;
                                    }
                                    if (item.IsAdditional)
                                    {
                                        ExpressEx = item.AddPriceExpress.ToString();
                                        AddPriceEx = item.AddPriceEx;
                                    }
                                    // The column order must match excelColumnHeader. Code values
                                    // come from EntrustConverter, enums go through
                                    // GetDescriByEnumValue, and TriggerTime is written as
                                    // HH:mm:ss.
                                    List<string> columnsdata = new List<string>()
                                                               {
                                                                   item.FundAccount,
                                                                   item.EntrustCode,
                                                                   EntrustConverter.GetBs(item.EntrustBs).ToString(),
                                                                   EntrustConverter.GetKp(item.EntrustKp).ToString(),
                                                                   EntrustConverter.GetWeaveType(item.Weavetype).ToString(),
                                                                   EntrustConverter.GetHedge(item.HedgeType).ToString(),
                                                                   item.EntrustPrice.ToString(),
                                                                   OverTick.ToString(),
                                                                   item.EntrustAmount.ToString(),
                                                                   GetDescriByEnumValue(item.CDType),
                                                                   item.LastExpress.ToString(),
                                                                   item.LastPriceEx.ToString(),
                                                                   item.TriggerTime.ToString("HH:mm:ss"),
                                                                   ExpressEx.ToString(),
                                                                   AddPriceEx.ToString(),
                                                                   GetDescriByEnumValue(item.timetype),
                                                                   GetDescriByEnumValue(item.SLType),
                                                                   item.LProfitPrice.ToString(),
                                                                   item.LLossPrice.ToString()
                                                               };
                                    xls.WriteRow(r++, 0, columnsdata);
                                }
                            }
                        }
                        xls.Close();
                         HsMessageBox.Show(ResourceHelper.LoadString("strExportDataSucceed"));
                     }
                });
            }
        }
        #endregion

        #region 条件单触发逻辑
        private System.Timers.Timer workTimer;
        /// <summary>
        /// When true, both Import and Export show a hint and do nothing; nothing in this class sets
        /// it.
        /// </summary>
        public bool StopLossChecked = false;
        /// <summary>
        /// Runs as the timer callback and scans the time-condition group. An order fires only after
        /// it has been armed: TimeTriggerFlag becomes true once the exchange time is at or before
        /// its TriggerTime, and a later pass at or after TriggerTime sends it. An order first seen
        /// after its time has passed therefore waits. Every exit path re-enables the timer.
        /// </summary>
        private void TimeTriggWork()
        {
            ConcurrentDictionary<string, ConditionInfo> dics = Container.GetConditionInfo(CoditionType.TimeCondition);
            if (dics == null || dics.Count == 0)
            {
                workTimer.Enabled = true;
                return;
            }
            try
            {
                foreach (var info in dics)
                {
                    if (info.Value.CDStatu != ConditionStatu.NotTrigg)
                    {
                        continue;
                    }
                    //获取行情
                    var shot = PublicDataService.GetInstance().GetLastHQ(info.Value.EntrustCode, info.Value.ExchangeType);
                    // With no snapshot for the code yet, the order is skipped and tried again
                    // about 100 ms later.
                    if (shot == null)
                    {
                        continue;
                    }
                    // 根据交易时间来判断正确
                    DateTime exchTime = PublicDataService.GetInstance().GetCurrentExchangeTime(shot.ExchangeType == "combcode" ? shot.OriginalExchangeType : shot.ExchangeType);
                    if (info.Value.CDStatu == ConditionStatu.NotTrigg && DateTime.Compare(exchTime, info.Value.TriggerTime) <= 0)
                    {
                        info.Value.TimeTriggerFlag = true;
                    }
                    // Equal times satisfy both checks, so an order seen exactly at its TriggerTime
                    // is armed and fired in the same pass.
                    if (info.Value.CDStatu == ConditionStatu.NotTrigg && info.Value.TimeTriggerFlag && DateTime.Compare(exchTime, info.Value.TriggerTime) >= 0)
                    {
                        double price = 0;
                        if (info.Value.IsAdditional)
                        {
                            //附加表达
                            String express = shot.LastPx + info.Value.AddPriceExpress + info.Value.AddPriceEx;
                            // Builds text such as '3500>=3490' from LastPx, the operator and the
                            // bound. A false or unparsable result skips the order until a later
                            // pass.
                            if (!ExpressCal(express, info.Value.ConditionID))
                            {
                                //不达到附加表达,退出本次循环
                                continue;
                            }
                        }
                        // A numeric EntrustPrice is sent as it stands. Otherwise a label such as
                        // latest or opponent price is resolved from the snapshot, with over-tick
                        // applied.
                        if (!double.TryParse(info.Value.EntrustPrice, out price))
                        {
                            //计算价格
                            price = GetEntrustPrice(shot, info.Value);
                        }
                        // ConditionEntrust re-checks the status and marks the order Trigged, so
                        // later passes skip it.
                        ConditionEntrust(info.Value, price, shot);
                    }
                }
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, "TimeTriggWork");
            }
            workTimer.Enabled = true;
        }
        #endregion

        #region 对内方法
        /// <summary>
        /// Adds one order to the store and sets its CodeType from the latest snapshot. It
        /// subscribes quotes if the order is still untriggered, notifies listeners, and queues a
        /// database add unless IsLoaded is true. Orders without a code or exchange are dropped
        /// without a log.
        /// </summary>
        internal void AddConditionEntrust(ConditionInfo info, bool IsLoaded = false )
        {
            if (info == null || string.IsNullOrWhiteSpace(info.EntrustCode) || string.IsNullOrWhiteSpace(info.ExchangeType))
            {
                return;
            }
            // 自定义组合合约单独处理
            if (info.ExchangeType != "UserComb")
            {
                // For an exchange combination code, CodeType comes from the first leg's snapshot.
                // When compo.First has a slash past its first character, the leg is the text after
                // the first slash in FirstStandby; for example, 'p/q' yields 'q'. A missing
                // snapshot leaves CodeType null, which ExchangeStatusRecv's code-type branch never
                // matches.
                if (PublicDataService.GetInstance().IsExchCombCode(info.EntrustCode))//平台合约
                {
                    CombCodeComposition compo = CodeParseHelper.Parse(info.EntrustCode);
                    if (compo.IsCombCode)
                    {
                        var CodeFirst = compo.First;
                        if (!string.IsNullOrWhiteSpace(CodeFirst) && (CodeFirst.IndexOf('/') > 0))
                        {
                            CodeFirst = compo.FirstStandby.Split('/')[1];
                        }
                        PublicDataService.GetInstance().GetLastHQ(CodeFirst, info.ExchangeType);
                        info.CodeType = PublicDataService.GetInstance().GetLastHQ(CodeFirst, info.ExchangeType)?.HqTypeCode;
                    }
                    else
                    {
                        info.CodeType = PublicDataService.GetInstance().GetLastHQ(info.EntrustCode, info.ExchangeType)?.HqTypeCode;
                    }
                }
                else
                {
                    info.CodeType = PublicDataService.GetInstance().GetLastHQ(info.EntrustCode, info.ExchangeType)?.HqTypeCode;
                }
            }
            // Combo-shift orders with ShiftVisibility 0 get Weavetype '6'; AgainTrigger applies
            // the same rule to its copies.
            if (info.IsComboShift && info.ShiftVisibility == 0)
            {
                info.Weavetype = '6';
            }
            // A stored order whose Message differs from the entrust-success text is flagged
            // IsFalse, so failures recorded by RspEntrustRecv survive a reload.
            if (info.IsFalse == 0 && !string.IsNullOrWhiteSpace(info.Message) && info.Message != ResourceUtility.LoadString("strTradeEntrustSucceed"))
            {
                info.IsFalse = 1;
            }
            Container.AddConditionInfo(info);

            // Triggered orders are stored but not subscribed to quotes.
            if (info.CDStatu == ConditionStatu.NotTrigg)
            {
                ClientService.GetInstance().ReqSubHq(QuoteSubscriber, info.EntrustCode);
            }

            if (ConditionsChanged != null)
            {
                ConditionsChanged(info, null, false);
            }

            if (!IsLoaded)
            {
                SqlQueueService.GetInstance().Add(info, ClientService.GetInstance().CurOperatorNo, 16);
            }
        }

        /// <summary>
        /// Empties the store and tells listeners to drop everything. It neither touches the
        /// database nor cancels quote subscriptions.
        /// </summary>
        private void ClearAllCondition()
        {
            Container.ClearAllData();
            if (ConditionsChanged != null)
            {
                ConditionsChanged(null, null, true);
            }
        }



        /// <summary>
        /// A time order whose TriggerTime changed, and every open order, is replaced by
        /// delete-then-add. That path queues a database delete and an add before the final
        /// UpdateDB. Other edits go through AutoCopy between the two objects, and the order stays
        /// in the store.
        /// </summary>
        internal void UpdateConditionInfo(ConditionInfo OldInfo, ConditionInfo NewInfo)
        {
            if (NewInfo.CDType == CoditionType.TimeCondition && NewInfo.TriggerTime != OldInfo.TriggerTime)
            {
                //时间要重排序
                DelConditionEntrust(OldInfo);
                AddConditionEntrust(NewInfo);
            }   
            else if (NewInfo.CDType == CoditionType.OpenCondition)
            {
                DelConditionEntrust(OldInfo);
                AddConditionEntrust(NewInfo);
            }
            else
            {
                NewInfo.AutoCopy(OldInfo);
            }
            NLogger.LogBusiBasic(string.Format("[条件单修改]new: 编号:{0},类型:{1},合约:{2},条件:{3},价格:{4},超价:{5},委托价格:{6},买卖:{7},开平:{8},数量:{9}"
                      , NewInfo.ConditionID, NewInfo.CDType.ToString(), NewInfo.EntrustCode, NewInfo.LastExpress.ToString()
                      , NewInfo.LastPriceEx, NewInfo.OverTick, NewInfo.EntrustPrice
                      , NewInfo.EntrustBs, NewInfo.EntrustKp, NewInfo.EntrustAmount) + "\n" +
                      string.Format("止损类型:{0},时效:{1},是否附加:{2},附加:{3},价格:{4},止盈:{5},止损:{6}"
                      , NewInfo.SLType, NewInfo.timetype, NewInfo.IsAdditional, NewInfo.AddPriceExpress, NewInfo.AddPriceEx
                      , NewInfo.LProfitPrice, NewInfo.LLossPrice));
            UpdateDB(NewInfo);

       }

        /// <summary>
        /// Requires a ConditionID. It removes the order from the store, notifies listeners with the
        /// order as the removed item, and queues a database delete. The quote subscription for its
        /// code stays in place.
        /// </summary>
        internal void DelConditionEntrust(ConditionInfo info)
        {
            if (info == null || string.IsNullOrWhiteSpace(info.ConditionID))
            {
                return;
            }
            Container.DelConditionInfo(info);
            if (ConditionsChanged != null)
            {
                ConditionsChanged(null, info, false);
            }
            SqlQueueService.GetInstance().Delete(info, ClientService.GetInstance().CurOperatorNo, 16);
        }

        /// <summary>
        /// Removes the order from memory only; no event is raised and the stored record stays in
        /// the database.
        /// </summary>
        private void LowDelTriggedConditon(ConditionInfo info)
        {
            if (info == null)
            {
                return;
            }
            Container.DelConditionInfo(info);
        }

        /// <summary>
        /// Moves an untriggered order between states. An order that already has an EntrustNo, or is
        /// Trigged, is refused with an error log. Message is cleared, and moving to Waiting clears
        /// TimeTriggerFlag, so a resumed time order must be armed again by seeing the exchange
        /// clock at or before its TriggerTime.
        /// </summary>
        internal void ModifyConditionInfoStatu(ConditionInfo info, ConditionStatu newStatu)
        {
            if (info == null)
            {
                return;
            }

            if (info.EntrustNo != 0 || info.CDStatu == ConditionStatu.Trigged)
            {
                NLogger.LogBusiError("已触发的条件单状态不允许修改");
                return;
            }

            info.CDStatu = newStatu;
            info.UpdateTime = DateTime.Now;
            info.Message = null;
            if (info.CDStatu == ConditionStatu.Waiting)
            {
                info.TimeTriggerFlag = false;
            }
            if (newStatu == ConditionStatu.NotTrigg)
            {
                ClientService.GetInstance().ReqSubHq(QuoteSubscriber, info.EntrustCode);
            }
            else if (newStatu == ConditionStatu.Waiting)
            {
                // The subscription is cancelled only if no other untriggered order uses the same
                // code. This order is already Waiting, so it does not count itself.
                bool cancel = true;
                List<ConditionInfo> list = GetInstance().GetAllConditionEntrust();
                if (list != null && list.Count > 0)
                {
                    foreach (ConditionInfo item in list)
                    {
                        if (info.EntrustCode == item.EntrustCode && item.CDStatu == ConditionStatu.NotTrigg)
                        {
                            cancel = false;
                            break;
                        }
                    }
                }
                if (cancel)
                {
                    ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, info.EntrustCode);
                }
            }
            UpdateDB(info);
            // Compares with the local clock, while TimeTriggWork uses the exchange clock. The
            // order stays enabled, and only a warning is logged.
            if (newStatu == ConditionStatu.NotTrigg &&
                info.CDType == CoditionType.TimeCondition && info.TriggerTime < DateTime.Now)
            {
                NLogger.LogBusiWarn("时间条件单:" + info.ConditionID + "当天触发时间已过,如果需要当天触发,请修改触发时间");
            }
        }

        /// <summary>
        /// Creates a fresh untriggered User-book copy of a triggered order and adds it as a new
        /// order, leaving the original as it is. Stop-book orders are refused. Fields not listed,
        /// such as EntrustNo, Message, ConditionOrderRef, BusinessPrice and GenerateData, keep
        /// ConditionInfo's defaults, so the copy has no tie to the earlier entrust.
        /// </summary>
        internal void AgainTrigger(ConditionInfo info)
        {
            if (info.CDStatu != ConditionStatu.Trigged || info.BookType == BooksType.Stop)
            {
                NLogger.LogBusiError("只有已触发的条件单才可以再次触发");
                return;
            }
            ConditionInfo newInfo = new ConditionInfo
            {
                CDType = info.CDType,
                BookType = BooksType.User,
                UpdateTime = DateTime.Now,
                CDStatu = ConditionStatu.NotTrigg,

                EntrustCode = info.EntrustCode,
                ExchangeType = info.ExchangeType,
                LastExpress = info.LastExpress,
                LastPriceEx = info.LastPriceEx,
                TriggerTime = info.TriggerTime,
                EntrustBs = info.EntrustBs,
                EntrustKp = info.EntrustKp,
                EntrustPrice = info.EntrustPrice,
                EntrustAmount = info.EntrustAmount,
                timetype = info.timetype,
                //增加附加表达
                IsAdditional = info.IsAdditional,
                AddPriceExpress = info.AddPriceExpress,
                AddPriceEx = info.AddPriceEx,
                //止损参数
                SLType = info.SLType,
                LProfitPrice = info.LProfitPrice,
                LLossPrice = info.LLossPrice,
                StepPrice = info.StepPrice,
                CodeType = info.CodeType,
                TraderID = info.TraderID,
                BrokerID = info.BrokerID,
                FundAccount = info.FundAccount,
                AccessPlatType = info.AccessPlatType,
                ProdAccount = info.ProdAccount,
                CombiNo = info.CombiNo,
                IsOverTickAdded = info.IsOverTickAdded,
                OverTick = info.OverTick,
                ExtraParamLen = info.ExtraParamLen,
                ExtraParam = info.ExtraParam,
                IsCondition = info.IsCondition,
                HedgeType = info.HedgeType,
                Weavetype = info.Weavetype
            };
            if (info.IsComboShift && info.ShiftVisibility == 0)
            {
                newInfo.Weavetype = '6';
            }
            // IsLoaded defaults to false, so the copy is subscribed to quotes and queued for a
            // database add.
            AddConditionEntrust(newInfo);
            NLogger.LogBusiBasic(string.Format("[条件单再次启动]编号:{0},类型:{1},合约:{2}", info.ConditionID, info.CDType.ToString(), info.EntrustCode));
            if (newInfo.CDStatu == ConditionStatu.NotTrigg &&
                info.CDType == CoditionType.TimeCondition && info.TriggerTime < DateTime.Now)
            {
                NLogger.LogBusiWarn("时间条件单:" + info.ConditionID + "当天触发时间已过,如果需要当天触发,请修改触发时间");
            }
        }

     

        /// <summary>
        /// Handles a manual trigger. It fetches the latest snapshot and sends through the same
        /// paths as automatic triggering with manualSend set to true, which brings up the
        /// confirmation prompt when it is enabled. If there is no snapshot, nothing happens.
        /// </summary>
        internal void MualEntrustAction(ConditionInfo info)
        {
            // 每次手工触发先获取行情
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(info.EntrustCode, info.ExchangeType);
            if (hq == null)
            {
                return;
            }
            // ConditionEntrust and ConditionCombEntrust act only on NotTrigg orders, so a Waiting
            // order is switched for the length of the call.
            bool wasWaiting = info.CDStatu == ConditionStatu.Waiting;
            if (wasWaiting)
            {
                // 手工触发时,有些状态的条件单不一定正确,这里强制改一下条件单状态
                info.CDStatu = ConditionStatu.NotTrigg;
            }

            // 组合判断
            if (info.ExtraParamLen > 0)
            {
                // An ExtraParamLen above zero marks a combination order; ConditionCombEntrust
                // takes its test price from the opposite side of the snapshot.
                ConditionCombEntrust(info, hq, true);
            }
            else
            {
                // The price is computed before the prompt. The user confirms against the stored
                // EntrustPrice text, while the computed number is what is sent.
                ConditionEntrust(info, GetEntrustPrice(hq, info), hq, true);
            }
            // An order that was paused and was not sent returns to Waiting.
            if (wasWaiting && info.CDStatu == ConditionStatu.NotTrigg)
            {
                info.CDStatu = ConditionStatu.Waiting;
            }
        }

        /// <summary>
        /// Decides whether an order reached by a quote or status event should be sent. Price orders
        /// need a snapshot with BusinessAmount above zero. Stop-book orders are tested by
        /// NeedTriggLossProfit against the price GetEntrustPrice gives for their label, then sent
        /// at the opposite best price. Other orders dispatch by CDType, and open orders are sent
        /// without any price test.
        /// </summary>
        internal void EntrustAction(ConditionInfo info, RspQryHQSnapshot shot)
        {
            if (info.CDType == CoditionType.PriceCondition && shot.BusinessAmount <= 0)
            {
                return;
            }
            if (info.BookType == BooksType.Stop)
            {
                double msg = GetEntrustPrice(shot, info);
                if (NeedTriggLossProfit(info, msg))
                {
                    // 日内平今修正
                    if (info.EntrustKp == '4' && info.GenerateData < PBoxContext.TradeDate)
                    {
                        // Only stop orders generated before the current trade date change from '4'
                        // to '2'; same-day ones keep '4'.
                        info.EntrustKp = '2';
                    }
                    double AutoPriceTmp = 0.00;
                    // Sends at SalePx for EntrustBs '1' and at BuyPx for '2', and any other value
                    // leaves 0. No over-tick is added here even if the test price included it.
                    // Example: SalePx 100.5 is sent as 100.5.
                    if (info.EntrustBs == '1')
                    {
                        AutoPriceTmp = shot.SalePx;
                    }
                    else if (info.EntrustBs == '2')
                    {
                        AutoPriceTmp = shot.BuyPx;
                    }
                    ConditionEntrust(info, AutoPriceTmp, shot);
                }
            }
            else
            {
                switch (info.CDType)
                {
                    case CoditionType.PriceCondition:
                        if(info.ExtraParamLen > 0)
                        {
                            // A combination order is considered only when at least one side of the
                            // book has volume; ConditionCombEntrust then requires the side it
                            // needs.
                            if (shot.BuyAmount > 0 || shot.SaleAmount > 0)
                            {
                                ConditionCombEntrust(info, shot);
                            }
                        }
                        else
                        {
                            // Non-combination price orders are tested against LastPx, not the bid
                            // or the ask.
                            if (!NeedPriceTriggerCondition(info, shot.LastPx))
                            {
                                //price not triged
                                break;
                            }
                            double price = GetEntrustPrice(shot, info);
                            ConditionEntrust(info, price, shot);
                        }

                        break;
                    // Open orders reaching this point are sent at once; the opening-status test is
                    // made by ExchangeStatusRecv before it calls here.
                    case CoditionType.OpenCondition:
                        {
                            double price = GetEntrustPrice(shot, info);
                            ConditionEntrust(info, price, shot);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Only untriggered orders can pass. The main test is the text ExpPrice + LastExpress +
        /// LastPriceEx evaluated by ExpressCal, ANDed with the additional test when IsAdditional is
        /// set. Example: ExpPrice 3500, LastExpress '&gt;=' and LastPriceEx 3480 give
        /// '3500&gt;=3480', which is true. No ID is passed for the additional test, so its errors
        /// are not logged.
        /// </summary>
        public bool NeedPriceTriggerCondition(ConditionInfo info, double ExpPrice)
        {
            bool trigFlag = false;

            if (info.CDStatu != ConditionStatu.NotTrigg)
            {
                return trigFlag;
            }
            //需要达到主表达式
            string express = ExpPrice + info.LastExpress + info.LastPriceEx;
            trigFlag = ExpressCal(express, info.ConditionID);

            if (info.IsAdditional)
            {
                //需要达到附加表达式
                express = ExpPrice + info.AddPriceExpress + info.AddPriceEx;
                trigFlag &= ExpressCal(express);
            }
            return trigFlag;
        }

        /// <summary>
        /// Tests a stop-book order's quote price against offsets from BusinessPrice, the fill price
        /// copied in TradeRecv. Orders with SLType NONE or EntrustKp '1' never trigger. An
        /// EntrustBs other than '1' or '2' moves the order to Waiting with an error message, so it
        /// stops firing until its status is changed back.
        /// </summary>
        public bool NeedTriggLossProfit(ConditionInfo info, double QuotaPrice)
        {
            bool trig = false;
            if (info.SLType == StopLossType.NONE || info.EntrustKp == '1')
            {
                return trig;
            }
            if (info.EntrustBs != '1' && info.EntrustBs != '2')
            {
                info.CDStatu = ConditionStatu.Waiting;
                info.Message = ResourceUtility.LoadString("strTradeUnknowDirection");
                NLogger.LogBusiError("未知的买卖方向,无法判断止损止盈,ID=" + info.ConditionID);
                return trig;
            }
            switch (info.SLType)
            {
                // RE uses LProfitPrice only. With BusinessPrice 100 and LProfitPrice 5, EntrustBs
                // '1' fires at 95 or lower and '2' fires at 105 or higher.
                case StopLossType.RE:
                    {
                        if (info.EntrustBs == '1')
                        {
                            if (QuotaPrice <= (info.BusinessPrice - info.LProfitPrice))
                            {
                                trig = true;
                            }
                        }
                        else if (info.EntrustBs == '2')
                        {
                            if (QuotaPrice >= (info.BusinessPrice + info.LProfitPrice))
                            {
                                trig = true;
                            }
                        }
                        break;
                    }
                // EP_PROFIT uses LLossPrice in the opposite direction. With BusinessPrice 100 and
                // LLossPrice 3, '1' fires at 103 or higher and '2' fires at 97 or lower.
                case StopLossType.EP_PROFIT:
                    {
                        if (info.EntrustBs == '1')
                        {
                            if (QuotaPrice >= (info.BusinessPrice + info.LLossPrice))
                            {
                                trig = true;
                            }
                        }
                        else if (info.EntrustBs == '2')
                        {
                            if (QuotaPrice <= (info.BusinessPrice - info.LLossPrice))
                            {
                                trig = true;
                            }
                        }
                    }
                    break;
                //止盈止损差
                case StopLossType.SL_SPREAD:
                    {
                        // Combines both bands. '1' fires at BusinessPrice − LProfitPrice or below,
                        // or at BusinessPrice + LLossPrice or above, and '2' mirrors it. Example:
                        // with 100, 5 and 3, '1' fires at 95 or at 103.
                        if (info.EntrustBs == '1')
                        {
                            if (QuotaPrice <= (info.BusinessPrice - info.LProfitPrice) || QuotaPrice >= (info.BusinessPrice + info.LLossPrice))
                            {
                                trig = true;
                            }
                        }
                        else if (info.EntrustBs == '2')
                        {
                            if (QuotaPrice >= (info.BusinessPrice + info.LProfitPrice) || QuotaPrice <= (info.BusinessPrice - info.LLossPrice))
                            {
                                trig = true;
                            }
                        }
                    }
                    break;
                //止盈止损
                case StopLossType.SL_PRICE:
                    {
                        // Uses absolute prices, independent of direction and BusinessPrice; the
                        // product is negative only when the quote lies strictly between the two
                        // prices. Example: LProfitPrice 110 and LLossPrice 95 give −50 at 100 (no
                        // trigger), 0 at 95 (trigger) and 16 at 111 (trigger).
                        if ((QuotaPrice - info.LProfitPrice) * (QuotaPrice - info.LLossPrice) >= 0)
                        {
                            trig = true;
                        }
                    }
                    break;
                //指定价止盈
                case StopLossType.SP_PROFIT:
                    {
                        // SP_PROFIT compares with LProfitPrice alone: '1' fires at or below it,
                        // and '2' fires at or above it.
                        if (info.EntrustBs == '1')
                        {
                            if (QuotaPrice <= info.LProfitPrice)
                            {
                                trig = true;
                            }
                        }
                        else if (info.EntrustBs == '2')
                        {
                            if (QuotaPrice >= info.LProfitPrice)
                            {
                                trig = true;
                            }
                        }
                    }
                    break;
                //指定价止损
                case StopLossType.SP_STOP:
                    {
                        // SP_STOP compares with LLossPrice alone, in the opposite sense to
                        // SP_PROFIT.
                        if (info.EntrustBs == '1')
                        {
                            if (QuotaPrice >= info.LLossPrice)
                            {
                                trig = true;
                            }
                        }
                        else if (info.EntrustBs == '2')
                        {
                            if (QuotaPrice <= info.LLossPrice)
                            {
                                trig = true;
                            }
                        }
                    }
                    break;
            }
            return trig;
        }

        /// <summary>
        /// 组合条件单触发委托
        /// </summary>
        /// <param name="info"></param>
        /// <param name="shot"></param>
        /// <param name="manualSend">手工触发委托</param>
        private void ConditionCombEntrust(ConditionInfo info, RspQryHQSnapshot shot, bool manualSend = false)
        {
            // Only untriggered orders go on. The status becomes Trigged only after
            // EntrustConditionComb returns true, so a refused send stays NotTrigg and can fire
            // again on a later quote.
            if (info.CDStatu != ConditionStatu.NotTrigg)
            {
                return;
            }

            // The confirmation appears only for manual sends while ConditonSendPrompt is on.
            // Cancelling returns with no change, and unticking the prompt-again option turns the
            // setting off for every later manual send.
            if (ConfigManager.GetInstance().BizConfig.ConditonSendPrompt && manualSend)
            {
                var codeType = PublicDataService.GetInstance().GetCodeType(info.EntrustCode, info.ExchangeType);
				
				string DirectionListItem = EntrustConverter.GetKp(info.EntrustKp);
                string BuyOrSellListItem = EntrustConverter.GetBs(info.EntrustBs);
                string TradeHedgeListItem = EntrustConverter.GetHedge(info.HedgeType);
                string ShowMsg = ResourceUtility.LoadString("strContractCode") + "：" + info.EntrustCode + "\n" +
                                 ResourceUtility.LoadString("strBuyOrSell") + "：" + BuyOrSellListItem + "\n";
                // The direction line is left out when the code type is Stock.
                if (codeType != Prironor.DataModel.Common.BusiType.Stock)
                {
                    ShowMsg += ResourceUtility.LoadString("strFutuDirection") + "：" + DirectionListItem + "\n";
                }
                ShowMsg += ResourceUtility.LoadString("strEntrustPrice") + "：" + info.EntrustPrice + "\n" +
                                 ResourceUtility.LoadString("strEntrustAmount") + "：" + info.EntrustAmount + "\n" +
                                 ResourceUtility.LoadString("strSpeculativeHedging") + "：" + TradeHedgeListItem + "\n";
                MTOrderConfirmDialog dlg = new MTOrderConfirmDialog(ResourceUtility.LoadString("strConditonSendConfirmation"), ShowMsg);
                if (dlg.ShowModal() == false)
                {
                    return;
                }
                if (dlg.promptAgain == false)
                {
                    ConfigManager.GetInstance().BizConfig.ConditonSendPrompt = false;
                }      
            }

            // 日内平今修正
            if (info.EntrustKp == '4' && info.GenerateData < PBoxContext.TradeDate)
            {
                // Same rule as in EntrustAction: only orders generated before the current trade
                // date change from '4' to '2'.
                info.EntrustKp = '2';
            }

            double AutoPriceTmp = 0.00;
            // The test price is the opposite best price, and that side must have volume: '1' reads
            // SalePx with SaleAmount, and '2' reads BuyPx with BuyAmount. Example: '1' with
            // SaleAmount 0 logs and returns, even for a manual send. Any other EntrustBs leaves 0.
            if (info.EntrustBs == '1')
            {
                if (shot.SaleAmount > 0)
                {
                    AutoPriceTmp = shot.SalePx;
                }
                else
                {
                    NLogger.LogBusiError(string.Format("[组合行情对价卖量为0]合约:{0},最新价:{1},买价:{2},买量:{3},卖价:{4},卖量:{5}"
                        , shot.Code,shot.LastPx,shot.BuyPx,shot.BuyAmount,shot.SalePx,shot.SaleAmount));
                    return;
                }
            }
            else if (info.EntrustBs == '2')
            {
                if (shot.BuyAmount > 0)
                {
                    AutoPriceTmp = shot.BuyPx;
                }
                else
                {
                    NLogger.LogBusiError(string.Format("[组合行情对价买量为0]合约:{0},最新价:{1},买价:{2},买量:{3},卖价:{4},卖量:{5}"
                        , shot.Code, shot.LastPx, shot.BuyPx, shot.BuyAmount, shot.SalePx, shot.SaleAmount));

                    return;
                }
            }
            // EntrustConditionComb receives only info, so AutoPriceTmp serves only as the test
            // price in the automatic branch; a manual send skips the test.
            if (manualSend)
            {
                if (CMDClientService.GetInstance().EntrustConditionComb(info, true, 0))
                {
                    info.CDStatu = ConditionStatu.Trigged;
                    // Combination snapshots take their clock from OriginalExchangeType.
                    info.EntrustTime = PublicDataService.GetInstance().GetCurrentExchangeTime(shot.OriginalExchangeType);
                    NLogger.LogBusiInfo(string.Format("[组合条件单触发行情]合约:{0},最新价:{1},买价:{2},买量:{3},卖价:{4},卖量:{5},交易所时间:{6}"
                        , shot.Code, shot.LastPx, shot.BuyPx, shot.BuyAmount, shot.SalePx, shot.SaleAmount
                        , info.EntrustTime.ToLongTimeString()));
                    UpdateDB(info);
                }
            }
            else
            {
                // Automatic sends also need the main and additional expressions to hold at the
                // opposite price, not at LastPx.
                if (NeedPriceTriggerCondition(info, AutoPriceTmp))
                {
                    if (CMDClientService.GetInstance().EntrustConditionComb(info, true, 0))
                    {
                        info.CDStatu = ConditionStatu.Trigged;
                        info.EntrustTime = PublicDataService.GetInstance().GetCurrentExchangeTime(shot.OriginalExchangeType);
                        NLogger.LogBusiInfo(string.Format("[组合条件单触发行情]合约:{0},最新价:{1},买价:{2},买量:{3},卖价:{4},卖量:{5},交易所时间:{6}"
                        , shot.Code, shot.LastPx, shot.BuyPx, shot.BuyAmount, shot.SalePx, shot.SaleAmount
                        , info.EntrustTime.ToLongTimeString()));
                        UpdateDB(info);
                    }
                }
            }  
        }

        /// <summary>
        /// Sends one ordinary entrust for an untriggered order at the given price and links the
        /// order to it through ConditionOrderRef. It then drops the quote subscription when no
        /// other untriggered order needs the code, and persists the new state.
        /// </summary>
        private void ConditionEntrust(ConditionInfo info, double EntrustPrice, RspQryHQSnapshot hq, bool manualSend = false)
        {
            if (info.CDStatu != ConditionStatu.NotTrigg)
            {
                return;
            }
            //手工触发,提示
            if (manualSend)
            {
                //提示消息
                if (ConfigManager.GetInstance().BizConfig.ConditonSendPrompt)
                {
                    var codeType = PublicDataService.GetInstance().GetCodeType(info.EntrustCode, info.ExchangeType);
                    string DirectionListItem = EntrustConverter.GetKp(info.EntrustKp);
                    string BuyOrSellListItem = EntrustConverter.GetBs(info.EntrustBs);
                    string TradeHedgeListItem = EntrustConverter.GetHedge(info.HedgeType);
                    string ShowMsg = ResourceUtility.LoadString("strContractCode") + "：" + info.EntrustCode + "\n" +
                                     ResourceUtility.LoadString("strBuyOrSell") + "：" + BuyOrSellListItem + "\n";
                    if (codeType != Prironor.DataModel.Common.BusiType.Stock)
                    {
                        ShowMsg += ResourceUtility.LoadString("strFutuDirection") + "：" + DirectionListItem + "\n";
                    }
                    ShowMsg += ResourceUtility.LoadString("strEntrustPrice") + "：" + info.EntrustPrice + "\n" +
                                     ResourceUtility.LoadString("strEntrustAmount") + "：" + info.EntrustAmount + "\n" +
                                     ResourceUtility.LoadString("strSpeculativeHedging") + "：" + TradeHedgeListItem + "\n";
                    MTOrderConfirmDialog dlg = new MTOrderConfirmDialog(ResourceUtility.LoadString("strConditonSendConfirmation"), ShowMsg);
                    if (dlg.ShowModal() == false)
                    {
                        return;
                    }
                    NLogger.LogBusiInfo("手工触发条件单(已提示)条件单: " + info.ConditionID
                                        + " 条件单类型：" + info.CDType);
                    if (dlg.promptAgain == false)
                    {
                        ConfigManager.GetInstance().BizConfig.ConditonSendPrompt = false;
                    }      
                }
                else
                {
                    NLogger.LogBusiInfo("手工触发条件单(提醒关闭)条件单: " + info.ConditionID
                                   + " 条件单类型：" + info.CDType);
                }                
            }

            // Checked again after the modal prompt, because timer and quote callbacks run on other
            // threads and may have triggered the order in the meantime.
            if (info.CDStatu != ConditionStatu.NotTrigg)
            {
                return;
            }
            // The status moves to Trigged before the entrust goes out, so any path reaching the
            // checks above afterwards returns. A rejected entrust is recorded later by
            // RspEntrustRecv through Message and IsFalse.
            info.CDStatu = ConditionStatu.Trigged;

            info.EntrustTime = PublicDataService.GetInstance().GetCurrentExchangeTime(hq.ExchangeType == "combcode" ? hq.OriginalExchangeType : hq.ExchangeType); // 记录委托时间，最新交易日程用委托时间排序
            NLogger.LogBusiBasic(string.Format("[触发时行情]合约:{0},最新价:{1},买价:{2},买量:{3},卖价:{4},卖量:{5},交易所时间:{6}"
                        , hq.Code, hq.LastPx, hq.BuyPx, hq.BuyAmount, hq.SalePx, hq.SaleAmount
                        , info.EntrustTime.ToLongTimeString()));  // 记录触发时行情
            NLogger.LogBusiBasic("条件单: " + info.ConditionID + " 发出,委托价格: " +
                             EntrustPrice +
                             " 条件单类型：" + info.CDType +
                             " 条件单时间：" + info.EntrustTime.ToLongTimeString());

            // ub may be null, in which case OperatorNo becomes null through the null-conditional
            // operator.
            UserBase ub = ClientService.GetInstance().GetUserBaseByStrAcount(info.FundAccount, info.BrokerID, info.AccessPlatType);
            // EntrustReference carries the ConditionID, and EntrustProp is fixed at '0' for every
            // order. The numeric EntrustPrice argument replaces the order's own price text.
            ReqEntrustField ef = new ReqEntrustField
            {
                EntrustCode = info.EntrustCode,
                ExchangeType = info.ExchangeType,
                EntrustProp = "0",
                EntrustAmount = info.EntrustAmount,
                EntrustBs = info.EntrustBs,
                EntrustKp = info.EntrustKp,
                EntrustPrice = EntrustPrice,
                EntrustReference = info.ConditionID,
                TraderId = info.TraderID,
                FundAccount = info.FundAccount,
                BrokerId = info.BrokerID,
                AccessPlatType = info.AccessPlatType,
                ProdAccount = info.ProdAccount,
                CombiNo = info.CombiNo,
                OperatorNo = ub?.OperatorNo,
                Weave_type = info.Weavetype,
                Hedge = info.HedgeType
            };
            ClientService.GetInstance().Entrust(ef, ub, OrderRefSource.Condition);
            // Reference and SessionNo are read from ef after Entrust returns and joined with ':'.
            // RspEntrustRecv and TradeRecv rebuild the same key for GetConditionInfoByref.
            // Example: reference 'C1' with session 7 gives 'C1:7'.
            info.ConditionOrderRef = ef.EntrustReference + ":" + ef.SessionNo;
            // 条件单从订阅行情列表中删除
            bool cancel = true;
            // This order is already Trigged, so it no longer counts toward keeping the
            // subscription.
            List<ConditionInfo> list = GetInstance().GetAllConditionEntrust();
            if (list != null && list.Count > 0)
            {
                foreach (ConditionInfo item in list)
                {
                    if (info.EntrustCode == item.EntrustCode && item.CDStatu == ConditionStatu.NotTrigg)
                    {
                        cancel = false;
                        break;
                    }
                }
            }
            if (cancel)
            {
                ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, info.EntrustCode);
            }
            UpdateDB(info);
        }

        /// <summary>
        /// Queues an update for the current operator; the write itself is left to SqlQueueService.
        /// </summary>
        public void UpdateDB(ConditionInfo info)
        {
            SqlQueueService.GetInstance().Update(info, ClientService.GetInstance().CurOperatorNo, 16);
        }

        #endregion

        #region 响应处理
        /// <summary>
        /// Quote callback. Price orders are evaluated only when the code's status has ExchStatus
        /// '5' and EnTradeFlag '1'. Then every untriggered order in the price group on the
        /// snapshot's code goes to EntrustAction, which means the whole group is scanned for each
        /// quote.
        /// </summary>
        public void HQSnapshotRecv(RspQryHQSnapshot value)
        {
            RspExchangeStatus status = PublicDataService.GetInstance().GetCodeTypeInfo(value.Code, value.ExchangeType);
            if (status != null && status.ExchStatus == '5' && status.EnTradeFlag == '1')
            {
                ConcurrentDictionary<string, ConditionInfo> dics = Container.GetConditionInfo(CoditionType.PriceCondition);
                if (dics == null || dics.Count == 0)
                {
                    return;
                }
                foreach (var info in dics)
                {
                    if (info.Value.EntrustCode == value.Code && info.Value.CDStatu == ConditionStatu.NotTrigg)
                    {
                        EntrustAction(info.Value, value);
                    }
                }
            }
        }

        /// <summary>
        /// Maps an entrust response back to its order by EntrustReference:SessionNo, ignoring
        /// responses with no reference or no matching order. A non-zero ErrorNo stores the error
        /// text with CR/LF removed and sets IsFalse. Success records EntrustNo and the success
        /// text, which AddConditionEntrust later treats as no failure. Both cases persist.
        /// </summary>
        public void RspEntrustRecv(RspEntrust value)
        {
            if (string.IsNullOrWhiteSpace(value.EntrustReference))
            {
                return;
            }
            ConditionInfo info = Container.GetConditionInfoByref(value.EntrustReference + ":" + value.SessionNo);
            if (info == null)
            {
                return;
            }
            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiError("条件单委托出错,编号: " + info.ConditionID + "错误信息： " + value.ErrorNo + value.ErrorInfo);
                info.Message = value.ErrorInfo?.Replace("\r\n", "");
                info.IsFalse = 1;
            }
            else
            {
                NLogger.LogBusiInfo("条件单委托成功,编号:" + info.ConditionID + ",合约:" + value.EntrustCode + ",委托号:" + value.EntrustNo);
                info.EntrustNo = value.EntrustNo;
                info.Message = ResourceUtility.LoadString("strTradeEntrustSucceed");
            }
            UpdateDB(info);
        }

        /// <summary>
        /// Trade callback. It fills EntrustNo if the entrust response has not done so yet. For
        /// orders with a stop type and EntrustKp '1', it creates one stop-book order for each
        /// distinct fill. Orders with SLType NONE return before UpdateDB, so the EntrustNo change
        /// stays in memory only.
        /// </summary>
        public void TradeRecv(RspQryBusiness value)
        {
            if (value == null || string.IsNullOrWhiteSpace(value.EntrustReference))
            {
                return;
            }
            ConditionInfo info = Container.GetConditionInfoByref(value.EntrustReference + ":" + value.SessionNo);
            if (info == null)
            {
                return;
            }
            if (info.EntrustNo == 0)
            {
                info.EntrustNo = value.EntrustNo;
            }

            if (info.SLType == StopLossType.NONE)
            {
                return;
            }
            if (info.EntrustKp == '1')
            {
                // Remembers each BusinessId per EntrustNo, so a fill delivered twice creates only
                // one stop order. This record lives in memory only and starts empty after a
                // restart.
                if (_conditionDictionary.ContainsKey(value.EntrustNo) && _conditionDictionary[value.EntrustNo].Contains(value.BusinessId))
                {
                    return;
                }
                if (_conditionDictionary.ContainsKey(value.EntrustNo))
                {
                    _conditionDictionary[value.EntrustNo].Add(value.BusinessId);
                }
                else
                {
                    _conditionDictionary.Add(value.EntrustNo,new List<string>{value.BusinessId});
                }
                //委托成交之后,生成止损单
                ConditionInfo stopInfo = new ConditionInfo
                {
                    CDType = info.CDType == CoditionType.TimeCondition ? CoditionType.PriceCondition : info.CDType,
                    EntrustCode = info.EntrustCode,
                    ExchangeType = info.ExchangeType,
                    LastExpress = info.LastExpress,
                    LastPriceEx = info.LastPriceEx,
                    BookType=BooksType.Stop,
                    EntrustPrice = ResourceUtility.LoadString("strArbOpponetPrice"),
                    EntrustAmount = value.BusinessAmount,
                    timetype= TimeType.Permanent,
                    //增加附加表达
                    IsAdditional = info.IsAdditional,
                    AddPriceExpress = info.AddPriceExpress,
                    AddPriceEx = info.AddPriceEx,
                    //止损参数
                    SLType = info.SLType,
                    LLossPrice = info.LLossPrice,
                    LProfitPrice = info.LProfitPrice,
                    BusinessPrice=value.BusinessPrice,
                    GenerateData = PBoxContext.TradeDate,
                    TraderID = info.TraderID,
                    BrokerID = info.BrokerID,
                    FundAccount = info.FundAccount,
                    AccessPlatType = info.AccessPlatType,
                    ProdAccount = info.ProdAccount,
                    CombiNo = info.CombiNo,
                    HedgeType = info.HedgeType,
                    Weavetype = info.Weavetype
                };
                // The stop order built above is sized to this fill's BusinessAmount, uses the fill
                // price as BusinessPrice, and is Permanent. It turns a time condition into a price
                // condition and uses the opposite-price label. Its EntrustBs is the reverse of the
                // source order's; an unknown direction logs, persists the source order and creates
                // nothing.
                if (info.EntrustBs == '2')
                {
                    stopInfo.EntrustBs = '1';
                }
                else if (info.EntrustBs == '1')
                {
                    stopInfo.EntrustBs = '2';
                }
                else
                {
                    NLogger.LogBusiError("条件单买卖方向不明确,无法创建止损盈单,ID=" + info.ConditionID);
                    UpdateDB(info);
                    return;
                }
                // EntrustKp becomes '4' where the exchange supports closing today and '2'
                // otherwise; EntrustAction and LoadDBData change '4' to '2' on later trade dates.
                if (!info.ExchangeType.IsSupportCloseToday())
                {
                    stopInfo.EntrustKp = '2';
                }
                else
                {
                    stopInfo.EntrustKp = '4';
                }
                // Added with IsLoaded false, so the stop order is subscribed to quotes, announced
                // to listeners and queued for a database add.
                AddConditionEntrust(stopInfo);
                NLogger.LogBusiBasic(string.Format("[条件单生成止损盈单]编号:{0},类型:{1},合约:{2},止损类型:{3},止损价:{4},止盈价:{5}",
                    info.ConditionID, info.CDType.ToString(), info.EntrustCode,info.SLType,info.LLossPrice,info.LProfitPrice));
            }
            UpdateDB(info);
        }

        /// <summary>
        /// Fires open-time orders from pushed status changes only; a status value with push false
        /// is ignored.
        /// </summary>
        private void ExchangeStatusRecv(RspExchangeStatus value, bool push)
        {
            if (value == null || !push)
            {
                return;
            }
            // For a code-type status with trading allowed, each untriggered open order with the
            // same CodeType is sent. The snapshot is fetched again only when the code differs from
            // the previous order's, so consecutive orders on one code share it.
            if (value.CodeType != string.Empty && value.EnTradeFlag == '1')
            {
                ConcurrentDictionary<string, ConditionInfo> dics = Container.GetConditionInfo(CoditionType.OpenCondition);
                if (dics == null || dics.Count == 0)
                {
                    return;
                }
                RspQryHQSnapshot hq = null;
                foreach (var info in dics)
                {
                    if (info.Value.CodeType != value.CodeType || info.Value.CDStatu != ConditionStatu.NotTrigg)
                    {
                        continue;
                    }
                    if (hq == null || hq.Code != info.Value.EntrustCode)
                    {
                        hq = PublicDataService.GetInstance().GetLastHQ(info.Value.EntrustCode, info.Value.ExchangeType);
                    }
                    if (hq == null)
                    {
                        continue;
                    }
                    // 组合合约交易所状态不是开盘的情况下不触发
                    if (PublicDataService.GetInstance().IsExchCombCode(hq.Code))
                    {
                        // For exchange combination codes, the status value must also be 0 or '5'
                        // before sending; plain codes need only the trading flag.
                        if (value.ExchStatus == 0 || value.ExchStatus == '5')
                        {
                            EntrustAction(info.Value, hq);
                        }
                    }
                    else
                    {
                        EntrustAction(info.Value, hq);
                    }
                }
            }
            // 自定义组合合约支持开盘触发
            else if (value.ExchStatus == '5' && value.EnTradeFlag == '1')
            {
                // Reached only when CodeType is empty, because with the trading flag set a
                // non-empty CodeType goes to the first branch. This branch picks untriggered open
                // orders by ExchangeType instead.
                ConcurrentDictionary<string, ConditionInfo> dics = Container.GetConditionInfo(CoditionType.OpenCondition);
                if (dics == null || dics.Count == 0)
                {
                    return;
                }
                RspQryHQSnapshot hq = null;
                foreach (var info in dics)
                {
                    if (info.Value.CDStatu == ConditionStatu.NotTrigg && info.Value.ExchangeType == value.ExchangeType)
                    {
                        // 获取最新行情
                        if (hq == null || hq.Code != info.Value.EntrustCode)
                        {
                            hq = PublicDataService.GetInstance().GetLastHQ(info.Value.EntrustCode, info.Value.ExchangeType);
                        }
                        if (hq == null)
                        {
                            continue;
                        }
                        EntrustAction(info.Value, hq);
                    }
                }
            }
        }

        /// <summary>
        /// Reloads stored orders once code data has been initialized; LoadDBData returns at once if
        /// an earlier load succeeded.
        /// </summary>
        public void CodeInfoInitRecv(CodeInfoInit value)
        {
            if (CodeInfoInitEx.CodeInfoInitCheck(value))
            {
                LoadDBData();
            }
        }
        #endregion

        #region  枚举类的转化方法
        /// <summary>
        /// Finds the enum member by its ToString name and returns its Description, or the member
        /// name itself when the configured language is English. A value without a Description, or
        /// whose ToString is not a single member name, gives null. Export uses it for the condition
        /// type, time type and stop type columns.
        /// </summary>
        public static String GetDescriByEnumValue(Object pt)  //将枚举类转换为Description描述
        {
            FieldInfo field = pt.GetType().GetField(pt.ToString());
            if (field == null)
            {
                return null;
            }
            object[] attributes = field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                if (ConfigManager.GetInstance().SystemConfig.Language == MtLanguage.ENGLISH)
                {
                    return pt.ToString();
                }
                return ((DescriptionAttribute)attributes[0]).Description;
            }
            return null;
        }

        /// <summary>
        /// Reverse lookup over the type's public fields. The first field whose Description equals
        /// descrip supplies its value, read with t as the target, which static fields ignore. Fewer
        /// than two fields give the int 0, and no match gives the value of fields[1].
        /// </summary>
        public static object GetEnumValueByDescri(string descrip, Type t) //将定义了Description的枚举类的描述转换为其所对应的枚举值
        {
            FieldInfo[] fields = t.GetFields();
            if (fields.Length < 2)
            {
                return 0;
            }
            foreach (FieldInfo f in fields)
            {
                object objs = Attribute.GetCustomAttribute(f, typeof(DescriptionAttribute));

                if (objs != null)
                {
                    var description = (DescriptionAttribute)objs;

                    if (description.Description == descrip)
                    {
                        return f.GetValue(t);
                    }

                }

            }
            return fields[1].GetValue(t);
        }

        #region 字符串表达式计算
        /// <summary>
        /// Evaluates a comparison written as text with DataTable.Compute and returns true only when
        /// the result is a Boolean true. A numeric result, such as from '3500+1', gives false, and
        /// so does any exception; the exception is logged only when an ID is passed.
        /// </summary>
        internal bool ExpressCal(string express, string ID = null) //表达式计算
        {
            bool result = false;
            try
            {
                object obj = Dtable.Compute(express, ""); //利用DataTable.Compute计算表达式的值
                if (obj is Boolean)
                {
                    result = (Boolean)obj;
                }
            }
            catch (Exception ex)
            {
                if (ID != null)
                {
                    NLogger.LogBusiError("条件单ID=" + ID + "价格表达示不正确:" + ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks that the book side named by the price label has volume. Opponent price needs
        /// SaleAmount for '1' and BuyAmount for '2', and queue price needs the reverse. Numeric and
        /// other labels always pass, and an unknown EntrustBs fails for those two labels.
        /// </summary>
        private bool CheckAmount(RspQryHQSnapshot shot, ConditionInfo info)
        {
            char EntrustBs = info.EntrustBs;
            string EntrustPrice = info.EntrustPrice;
            if (EntrustPrice == ResourceUtility.LoadString("strArbOpponetPrice"))
            {
                if (EntrustBs == '1')
                {
                    if (shot.SaleAmount > 0)
                    {
                        return true;
                    }
                }
                else if (EntrustBs == '2')
                {
                    if (shot.BuyAmount > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            else if (EntrustPrice == ResourceUtility.LoadString("strArbQueuePrice"))
            {
                if (EntrustBs == '1')
                {
                    if (shot.BuyAmount > 0)
                    {
                        return true;
                    }
                }
                else if (EntrustBs == '2')
                {
                    if (shot.SaleAmount > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Turns an EntrustPrice text into a number. Blank text gives 0, and numeric text is
        /// returned as it stands with no over-tick. Otherwise, when there is a snapshot, the
        /// trimmed text is matched against the latest, opponent and queue price labels. Over-tick
        /// then adds OverTick × StepPrice for '1' and subtracts it for '2'. Example: opponent
        /// price, '1', SalePx 100, OverTick 2, StepPrice 0.5 gives 101.
        /// </summary>
        internal double GetEntrustPrice(RspQryHQSnapshot shot, ConditionInfo info)
        {
            //条件单买卖方向
            char EntrustBs = info.EntrustBs;
            string EntrustPrice = info.EntrustPrice; //委托价格表达式 
            double EntrustPriceNum = 0;
            if (string.IsNullOrWhiteSpace(EntrustPrice))
            {
                return EntrustPriceNum;
            }
            if (double.TryParse(EntrustPrice, out EntrustPriceNum))
            {
                return EntrustPriceNum;
            }
            if (shot == null)
            {
                return EntrustPriceNum;
            }
            EntrustPrice = EntrustPrice.Trim();
            // Labels come from ResourceUtility, so stored text matches only when it equals the
            // current resource string. An unmatched text leaves 0, to which any over-tick is still
            // applied.
            if (EntrustPrice == ResourceUtility.LoadString("strLatestPrice"))
            {
                EntrustPriceNum = shot.LastPx;
            }
            else if (EntrustPrice == ResourceUtility.LoadString("strArbOpponetPrice"))
            {
                if (EntrustBs == '1')
                {
                    EntrustPriceNum = shot.SalePx;
                }
                else if (EntrustBs == '2')
                {
                    EntrustPriceNum = shot.BuyPx;
                }
            }
            else if (EntrustPrice == ResourceUtility.LoadString("strArbQueuePrice"))
            {
                if (EntrustBs == '1')
                {
                    EntrustPriceNum = shot.BuyPx;
                }
                else if (EntrustBs == '2')
                {
                    EntrustPriceNum = shot.SalePx;
                }
            }
            if (info.IsOverTickAdded)
            {
                if (EntrustBs == '1')
                {
                    EntrustPriceNum += info.OverTick * info.StepPrice;
                }
                else if (EntrustBs == '2')
                {
                    EntrustPriceNum -= info.OverTick * info.StepPrice;
                }
            }
            return EntrustPriceNum;
        }
        #endregion
        #region  Subscriber Notes
        //添加行情相应方法
        public QuoteSubscriber QuoteSubscriber { get; set; }
        /// <summary>
        /// Keyed by EntrustNo and holding the BusinessId of every fill that TradeRecv has already
        /// turned into a stop order.
        /// </summary>
        private readonly Dictionary<int, List<string>> _conditionDictionary = new Dictionary<int, List<string>>();
        #endregion
    }

}
