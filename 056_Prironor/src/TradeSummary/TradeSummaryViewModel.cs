/*
 * Backs a trade summary screen: it holds the order list given at construction and fills four grid
 * collections from it. Selecting or double-clicking orders runs RefreshSummary, which matches
 * orders against all trades from ClientService and rebuilds a per-strategy breakdown and a
 * per-contract total. The export command writes the strategy breakdown to a CSV file. The position
 * query loads strategy positions and their details from SqlQueueService for the chosen date range.
 * Quote snapshots pushed by ClientService then keep the profit fields of the loaded positions
 * current.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Microsoft.Win32;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Plugin.TradeCmd.Converters;
using Prironor.Plugin.TradeCmd.Model;

namespace TradeSummary
{
    class TradeSummaryViewModel : ValidationData
    {
        /// <summary>
        /// Inclusive date range for the position and position-detail queries. It starts as the last
        /// 30 days at construction and is bound two-way through the notifying properties below.
        /// </summary>
        private DateTime _beginDateTime;
        private DateTime _endDateTime;
        private ObservableCollection<OrderInfo> _orderInfoColl;
        private ObservableCollection<OrderSummary2> _summaryContractColl;
        private ObservableCollection<CombinedOrder> _summaryStrategyColl;
        private ObservableCollection<CmdPosition> _cmdPositionColl;
        private ObservableCollection<CmdPositionDetail> _cmdPositionDetailColl;

        public DateTime BeginDateTime
        {
            get { return _beginDateTime; }
            set
            {
                _beginDateTime = value;
                this.NotifyPropertyChange("BeginDateTime");
            }
        }

        public DateTime EndDateTime
        {
            get { return _endDateTime; }
            set
            {
                _endDateTime = value;
                this.NotifyPropertyChange("EndDateTime");
            }
        }

        /// <summary>
        /// These collection setters raise no change notification, so the UI only sees the instances
        /// created in the constructor; the code clears and refills them in place rather than
        /// replacing them.
        /// </summary>
        public ObservableCollection<OrderInfo> OrderInfoColl { get => _orderInfoColl; set => _orderInfoColl = value; }
        public ObservableCollection<OrderSummary2> SummaryContractColl { get => _summaryContractColl; set => _summaryContractColl = value; }
        public ObservableCollection<CombinedOrder> SummaryStrategyColl { get => _summaryStrategyColl; set => _summaryStrategyColl = value; }
        public ObservableCollection<CmdPosition> CmdPositionColl { get => _cmdPositionColl; set => _cmdPositionColl = value; }
        public ObservableCollection<CmdPositionDetail> CmdPositionDetailColl { get => _cmdPositionDetailColl; set => _cmdPositionDetailColl = value; }

        public TradeSummaryViewModel(ObservableCollection<OrderInfo> infos)
        {
            DateTime now = DateTime.Now;
            this.BeginDateTime = now.AddDays(-30);
            this.EndDateTime = now;
            // A new collection is built from the caller's items, so later adds or removals on the
            // caller's collection do not show up here, while the OrderInfo objects themselves are
            // shared.
            this.OrderInfoColl = new ObservableCollection<OrderInfo>();
            foreach (var info in infos)
            {
                this.OrderInfoColl.Add(info);
            }

            this.SummaryContractColl = new ObservableCollection<OrderSummary2>();
            this.SummaryStrategyColl = new ObservableCollection<CombinedOrder>();
            this.CmdPositionColl = new ObservableCollection<CmdPosition>();
            this.CmdPositionDetailColl = new ObservableCollection<CmdPositionDetail>();
            
            //订阅行情更新
            ClientService.GetInstance().RspQryHQSnapshotNotify -= this.OnQuoteSnapshot;
            // Removing before adding stops a second registration of this same handler from
            // stacking up if the subscription code runs again.
            ClientService.GetInstance().RspQryHQSnapshotNotify += this.OnQuoteSnapshot;
        }
        /// <summary>
        /// The finalizer only runs once the instance is unreachable, and the singleton's event
        /// holds a reference to it while subscribed. The OrderSummary window that owns this view
        /// model removes the handler when it closes; this unsubscribe is then only a fallback.
        /// </summary>
        ~TradeSummaryViewModel()
        {
            ClientService.GetInstance().RspQryHQSnapshotNotify -= this.OnQuoteSnapshot;
        }
        /// <summary>
        /// Rebuilds both summary collections from scratch for the given orders. All trades are
        /// fetched once and each order selects its own via GetBusinesses. Strategy orders also get
        /// a CombinedOrder whose sub-rows group trades by account, contract and side. Every order's
        /// trades are merged into one list, skipping entries already in it, so a trade shared by
        /// two selected orders is counted once in the per-contract totals.
        /// </summary>
        private void RefreshSummary(System.Collections.IList orderInfos)
        {
            this.SummaryContractColl.Clear();
            this.SummaryStrategyColl.Clear();
            // Fetched once outside the loop so each order filters the same snapshot instead of
            // querying the service per order.
            var allRspQryBusinesss = ClientService.GetInstance().GetAllTrades("");
            List<RspQryBusiness> reslust = new List<RspQryBusiness>();

            foreach (OrderInfo info in orderInfos)
            {
                var businesses = info.GetBusinesses(allRspQryBusinesss);

                if (info.OrderKind == OrderKind.Strategy)
                {
                    var summaryStrategy = new CombinedOrder()
                    {
                        CmdId = info.OrderNo,
                        ContractCode = info.ContractCode,
                        Bs = info.BuySell,
                        BusinessAmount = info.BusinessAmount,
                        BusinessAvePrice = (decimal)info.BusinessPrice,
                        UpdateTime = info.UpdateTime,
                        Remark = info.Remark
                    };

                    // One sub-row per (fund account, contract, side). The average price is
                    // amount-weighted: trades of 2 at 10 and 3 at 20 give (2*10 + 3*20) / 5 = 16.
                    foreach (var subItem in from x in businesses
                                            group x by new { x.FundAccount, x.EntrustCode, x.EntrustBs } into g
                                            select new AccountSummary()
                                            {
                                                FundAccount = g.Key.FundAccount,
                                                ContractCode = g.Key.EntrustCode,
                                                Bs = g.Key.EntrustBs,
                                                BusinessAmount = g.Sum(y => y.BusinessAmount),
                                                BusinessAvePrice = (decimal)g.Sum(y => y.BusinessAmount * y.BusinessPrice) / (decimal)g.Sum(y => y.BusinessAmount)
                                            })
                    {
                        summaryStrategy.SubInfos.Add(subItem);
                    }
                    this.SummaryStrategyColl.Add(summaryStrategy);
                }
                // Non-strategy orders reach only this step, so they add to the per-contract totals
                // but get no strategy row.
                foreach (var item in businesses)
                {
                    if (!reslust.Contains(item))
                    {
                        reslust.Add(item);
                    }
                }
            }
            // Per-contract totals group by contract and side only, so the same contract bought and
            // sold gives two rows. The averaging is the same weighted formula as the strategy
            // sub-rows.
            foreach (var contract in from x in reslust
                                     group x by new { x.EntrustCode, x.EntrustBs } into g
                                     select new OrderSummary2()
                                     {
                                         ContractCode = g.Key.EntrustCode,
                                         BuySell = g.Key.EntrustBs,
                                         BusinessAmount = g.Sum(y => y.BusinessAmount),
                                         BusinessAvePrice = (decimal)g.Sum(y => y.BusinessAmount * y.BusinessPrice) / (decimal)g.Sum(y => y.BusinessAmount)
                                     })
            {
                this.SummaryContractColl.Add(contract);
            }
        }

        /// <summary>
        /// Builds the export text from the strategy breakdown only and returns an empty string when
        /// there is none. The text is a header line, then for each strategy a summary line, a fixed
        /// label, and one line per sub-row, with CRLF line breaks.
        /// </summary>
        private string GenerateCsvContent()
        {
            if (this.SummaryStrategyColl == null || this.SummaryStrategyColl.Count == 0)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            string endSeprate = "\r\n";
            sb.Append("SI_PG_CMD_STRATEGY_SUMMARY" + endSeprate);

            foreach (var item in this.SummaryStrategyColl)
            {
                // UpdateTime is read as an HHMMSS integer and split by division: 93015 gives
                // 93015/10000 = 9, 93015/100%100 = 30 and 93015%100 = 15, written as "09:30:15".
                // The side code is turned into display text through the data dictionary.
                sb.Append(string.Format("{0}, {1}, {2}, {3:0.00}, {4}, {5:hh mm ss}, {6}", item.CmdId, item.ContractCode, DataDictionary.GetInstance().GetDisp(DataDictionary.DictNoBS, item.Bs),
                    item.BusinessAvePrice, item.BusinessAmount,
                    string.Format("{0:00}:{1:00}:{2:00}", item.UpdateTime / 10000, item.UpdateTime / 100 % 100, item.UpdateTime % 100), item.Remark) + endSeprate);
                // The label is appended without a line break. Each sub-row below starts with its
                // own break, and the break after the loop ends the block.
                sb.Append("子项组合2及以上 交易;");
                foreach (var sub in item.SubInfos)
                {
                    sb.Append(endSeprate);
                    sb.Append(string.Format("{0}, {1}, {2:0.00}, {3}, {4}",
                                sub.ContractCode, DataDictionary.GetInstance().GetDisp(DataDictionary.DictNoBS, sub.Bs),
                                sub.BusinessAvePrice, sub.BusinessAmount,
                                Helper.ConvertAccountName(sub.FundAccount)));
                }
                sb.Append(endSeprate);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Runs for each pushed quote snapshot and recomputes profit for every loaded position
        /// whose instrument code matches. Only positions already in CmdPositionColl are touched, so
        /// nothing changes until the position query has run.
        /// </summary>
        public void OnQuoteSnapshot(RspQryHQSnapshot rsp, bool isRefresh)
        {
            if (rsp == null)
            {
                return;
            }

            // Only snapshots of the Dalian exchange (local exchange type "F2", which the quote
            // fronts give for "DCE") update position profit. Quotes from other exchanges are
            // ignored even if a code matches.
            if (rsp.ExchangeType == "F2")
            {
                //盈亏
                foreach (var cmdPos in this.CmdPositionColl)
                {
                    if (cmdPos.InstrumentID == rsp.Code)
                    {
                        // For direction '1', floating profit rises as the last price moves above
                        // the position price; '2' is the mirror. For example, position price 100,
                        // last price 103 and volume 2 give 6 for '1' and -6 for '2'. Any other
                        // direction leaves PositionProfit as loaded.
                        if (cmdPos.Direction == '1')
                        {
                            cmdPos.PositionProfit = Math.Round((double)(rsp.LastPx - cmdPos.PositionPrice) * cmdPos.PositionVolume, 4, MidpointRounding.ToEven);
                        }
                        else if (cmdPos.Direction == '2')
                        {
                            cmdPos.PositionProfit = Math.Round((double)(cmdPos.PositionPrice - rsp.LastPx) * cmdPos.PositionVolume, 4, MidpointRounding.ToEven);
                        }
                        // Total profit is always re-derived as floating plus realized, even when
                        // the direction matched neither case.
                        cmdPos.Profit = Math.Round(cmdPos.PositionProfit + cmdPos.CloseProfit, 4, MidpointRounding.ToEven);
                    }
                }
            }
        }

        /// <summary>
        /// Each read of a command property returns a new RelayCommand bound to the matching handler
        /// below.
        /// </summary>
        public ICommand OrderSummaryCommand
        {
            get { return new RelayCommand<object>(RefreshCommand); }
        }

        public ICommand MouseDoubleClickCommand
        {
            get { return new RelayCommand<object>(MouseDoubleClickCommandExecute); }
        }

        public ICommand ExportStrategySummaryCommand
        {
            get { return new RelayCommand<object>(ExportStrategySummaryCommandExecute); }
        }
        public ICommand QryCmdTradePositionCommand
        {
            get { return new RelayCommand<object>(QryCmdTradePositionCommandExecute); }
        }
        public ICommand CmdPositionClickCommand
        {
            get { return new RelayCommand<object>(CmdPositionClickCommandExecute); }
        }
        private void RefreshCommand(object obj)
        {
            HsDataGrid hdg = obj as HsDataGrid;
            // Uses the grid's current selection, which can hold several orders, so the summaries
            // cover all selected rows together.
            this.RefreshSummary(hdg.SelectedItems);
        }

        /// <summary>
        /// Handles a double-click on the order grid. The click is accepted only when the element
        /// under the pointer sits inside a DataGridRow, so clicks on headers or empty grid space
        /// are ignored. On a left-button click the summaries are rebuilt for that one order.
        /// </summary>
        private void MouseDoubleClickCommandExecute(object obj)
        {
            var args = obj as ExCommandParameter;
            if (args == null)
            {
                return;
            }
            var arg = args.EventArgs as MouseButtonEventArgs;
            if (arg == null)
            {
                return;
            }
            HsDataGrid hdg = args.Sender as HsDataGrid;

            Point position = arg.GetPosition(hdg);
            var hitTestResult = hdg.InputHitTest(position);

            DependencyObject element = hitTestResult as DependencyObject;
            bool isMouseOverRowItem = false;
            // Walks up the visual tree from the hit element until a DataGridRow is found or the
            // root is passed.
            while (element != null)
            {
                if (element is DataGridRow)
                {
                    isMouseOverRowItem = true;
                    break;
                }
                element = VisualTreeHelper.GetParent(element);
            }
            if (!isMouseOverRowItem)
            {
                return;
            }

            if (arg.ChangedButton.Equals(MouseButton.Left))
            {
                var info = args.Parameter as OrderInfo;
                if (info != null)
                {
                    this.RefreshSummary(new List<OrderInfo> { info });
                }
            }
        }

        /// <summary>
        /// Does nothing when there is no strategy summary, which also keeps GenerateCsvContent from
        /// producing an empty file.
        /// </summary>
        private void ExportStrategySummaryCommandExecute(object obj)
        {
            if (this.SummaryStrategyColl == null || this.SummaryStrategyColl.Count == 0)
            {
                return;
            }

            SaveFileDialog sfDialog = new SaveFileDialog { Title = ResourceUtility.LoadString("SI_PG_CSO_EXPORTING"), DefaultExt = ".csv", Filter = @"csv files (*.csv)|*.csv|All files (*.*)|*.*", FilterIndex = 1, FileName = "Export.csv" };

            var filename = string.Empty;
            if (sfDialog.ShowDialog() == true)
            {
                filename = sfDialog.FileName;
                try
                {
                    // The file is written with UTF-8 encoding so the non-ASCII label text is kept.
                    File.WriteAllText(filename, this.GenerateCsvContent(), Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("SI_PG_CSO_FILE_ACCESS_DENIED"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("SI_PG_CSO_FILE_EXPORT_SUCCESS"));
            }
        }

        /// <summary>
        /// Replaces the position list with rows for the chosen date range. Dates are sent as
        /// yyyymmdd integers: year Y, month 3, day 5 becomes Y*10000 + 305. If the query result is
        /// not a List&lt;CmdPosition&gt;, the cast gives null and the list stays empty.
        /// </summary>
        private void QryCmdTradePositionCommandExecute(object obj)
        {
            this.CmdPositionColl.Clear();
            ReqCmdPosition reqCmdPosition = new ReqCmdPosition();
            reqCmdPosition.BeginDate = this.BeginDateTime.Year * 10000 + this.BeginDateTime.Month * 100 + this.BeginDateTime.Day;
            reqCmdPosition.EndDate = this.EndDateTime.Year * 10000 + this.EndDateTime.Month * 100 + this.EndDateTime.Day;
            var result = SqlQueueService.GetInstance().Select("", (int)DBTableNameEnmu.CMD_POSITION, reqCmdPosition) as List<CmdPosition>;
            if (result != null)
            {
                foreach (var cmdPosition in result)
                {
                    // Each row is copied into a new CmdPosition with prices and profits rounded to
                    // 4 decimals using banker's rounding. These copies are the objects that
                    // OnQuoteSnapshot later updates.
                    CmdPosition cp = new CmdPosition();
                    cp.StrategyID = cmdPosition.StrategyID;
                    cp.ExchangeID = cmdPosition.ExchangeID;
                    cp.InstrumentID = cmdPosition.InstrumentID;
                    cp.Direction = cmdPosition.Direction;
                    cp.PositionVolume = cmdPosition.PositionVolume;
                    cp.CloseVolume = cmdPosition.CloseVolume;
                    cp.PositionPrice = Math.Round(cmdPosition.PositionPrice, 4, MidpointRounding.ToEven);
                    cp.PositionProfit = Math.Round(cmdPosition.PositionProfit, 4, MidpointRounding.ToEven);
                    cp.CloseProfit = Math.Round(cmdPosition.CloseProfit, 4, MidpointRounding.ToEven);
                    cp.Profit = Math.Round(cmdPosition.Profit, 4, MidpointRounding.ToEven);
                    this.CmdPositionColl.Add(cp);
                }
            }
        }
        /// <summary>
        /// Same row hit test as the order grid. A left click on a position row loads that
        /// position's detail records, queried by strategy, instrument and the same date range.
        /// </summary>
        private void CmdPositionClickCommandExecute(object obj)
        {
            var args = obj as ExCommandParameter;
            if (args == null)
            {
                return;
            }
            var arg = args.EventArgs as MouseButtonEventArgs;
            if (arg == null)
            {
                return;
            }
            HsDataGrid hdg = args.Sender as HsDataGrid;

            Point position = arg.GetPosition(hdg);
            var hitTestResult = hdg.InputHitTest(position);

            DependencyObject element = hitTestResult as DependencyObject;
            bool isMouseOverRowItem = false;
            while (element != null)
            {
                if (element is DataGridRow)
                {
                    isMouseOverRowItem = true;
                    break;
                }
                element = VisualTreeHelper.GetParent(element);
            }
            if (!isMouseOverRowItem)
            {
                return;
            }

            if (arg.ChangedButton.Equals(MouseButton.Left))
            {
                // The details are cleared before the parameter check, so a row click without a
                // CmdPosition leaves the detail grid empty rather than showing the previous
                // position.
                this.CmdPositionDetailColl.Clear();
                var cmdPosition = args.Parameter as CmdPosition;
                if(cmdPosition == null)
                {
                    return;
                }
                ReqCmdPositionDetail reqCmdPositionDetail = new ReqCmdPositionDetail();
                reqCmdPositionDetail.StrategyID = cmdPosition.StrategyID;
                reqCmdPositionDetail.InstrumentID = cmdPosition.InstrumentID;
                reqCmdPositionDetail.BeginDate = BeginDateTime.Year * 10000 + BeginDateTime.Month * 100 + BeginDateTime.Day;
                reqCmdPositionDetail.EndDate = EndDateTime.Year * 10000 + EndDateTime.Month * 100 + EndDateTime.Day;
                var result = SqlQueueService.GetInstance().Select("", (int)DBTableNameEnmu.CMD_POS_DETAIL, reqCmdPositionDetail) as List<CmdPositionDetail>;
                if (result != null)
                {
                    foreach (var cmdPos in result)
                    {
                        CmdPositionDetail cpd = new CmdPositionDetail();
                        cpd.StrategyID = cmdPos.StrategyID;
                        cpd.ExchangeID = cmdPos.ExchangeID;
                        cpd.InstrumentID = cmdPos.InstrumentID;
                        cpd.Direction = cmdPos.Direction;
                        cpd.CmdBusinVolume = cmdPos.CmdBusinVolume;
                        // Only the trade price is rounded, to 4 decimals with banker's rounding.
                        // Volume, date and time are copied as they are.
                        cpd.CmdBusinPrice = Math.Round(cmdPos.CmdBusinPrice, 4, MidpointRounding.ToEven);
                        cpd.CmdBusinDate = cmdPos.CmdBusinDate;
                        cpd.CmdBusinTime = cmdPos.CmdBusinTime;
                        this.CmdPositionDetailColl.Add(cpd);
                    }
                }
            }
        }
    }
}
