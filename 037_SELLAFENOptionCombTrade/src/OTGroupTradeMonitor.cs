/*
 * Places multi-leg option combination orders across futures, stock and stock-option accounts, then
 * tracks their fills, cancels and re-sends until each combination is done. DoGroupEntrust sends
 * each leg through CreateOptionItem, CreateStockItem or CreateStockIndexOptionItem according to
 * its market. The legs are recorded as OTGroupTradeCode entries under one OTGroupTradeSum, which
 * is inserted at the top of GroupSumInfos. Entrust reports come in through UpdateResponse, from
 * the subscriptions made in SetAccount, and through the EntrustMonitorRegion events. Each report
 * is matched to a recorded entrust, which updates fill counts and statuses, may re-send the
 * unfilled remainder, and raises OnGroupHoldUpdate. SetContainer must run before any trading,
 * because it caches the OptionGroupTrade container that supplies parameters, accounts, hold
 * amounts and entrust lists.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using Newtonsoft.Json;
using SELLAFEN.Common;
using SELLAFEN.DataCenter;
using SELLAFEN.OptionCombTrade.Themes;
using HSUCF.Log;
using HSUCF.WPF.Core;

#endregion

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 期权组合交易监控类
    /// </summary>
    public class OTGroupTradeMonitor : Region, IUpdateResponse
    {
        /// <summary>
        /// Exchange entrust calls go through SELLAFENContext.EntrustData or
        /// _optionGroupTrade.DataApi; nothing in the code shown assigns or reads this field.
        /// </summary>
        private IDataApi _dataApi;
        /// <summary>
        /// Cached in SetContainer as the container cast to OptionGroupTrade. Every order, withdraw
        /// and refresh path reads parameters, accounts, hold amounts and entrust lists through it,
        /// so these paths need SetContainer to have run first.
        /// </summary>
        private OptionGroupTrade _optionGroupTrade;
        /// <summary>
        /// These three fields hold the account last passed to SetAccount for each account type.
        /// SetAccount uses them to cancel the old entrust subscription before it subscribes the new
        /// account.
        /// </summary>
        private Account _stockAccount;
        private Account _futuAccount;
        private Account _optionAccount;

        /// <summary>
        /// The group hold update
        /// </summary>
        public event Action<OTGroupTradeCode, int> OnGroupHoldUpdate;

        /// <summary>
        /// All three automation flags start off, and IsAutoStartChange later sets them together.
        /// The queue created here carries the command actions and the entrust report callbacks, so
        /// that their work is handed off in one place instead of running straight from the UI
        /// thread or the data callback.
        /// </summary>
        public OTGroupTradeMonitor()
        {
            GroupSumInfos = new ObservableCollection<OTGroupTradeSum>();
            IsAutoStart = false;
            IsAutoComTwoStart = false;
            IsAutoStart_SubjectChange = false;
            EventQueue = new OEventQueue();
        }

        /// <summary>
        /// Gets or sets the group sum infos.
        /// </summary>
        /// <value>The group sum infos.</value>
        public ObservableCollection<OTGroupTradeSum> GroupSumInfos
        {
            get { return GetValue(() => GroupSumInfos); }
            set { SetValue(() => GroupSumInfos, value); }
        }

        /// <summary>
        /// The combination that the withdraw, re-entrust, withdraw-and-re-entrust and reverse
        /// commands act on. DoGroupEntrust sets it to each newly created sum, so a fresh order
        /// becomes the selection.
        /// </summary>
        public OTGroupTradeSum SelectGroupSumInfo
        {
            get { return GetValue(() => SelectGroupSumInfo); }
            set { SetValue(() => SelectGroupSumInfo, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is auto start.
        /// </summary>
        /// <value><c>true</c> if this instance is auto start; otherwise, <c>false</c>.</value>
        public bool IsAutoStart
        {
            get { return GetValue(() => IsAutoStart); }
            set { SetValue(() => IsAutoStart, value); }
        }

        /// <summary>
        /// 是否自动对锁
        /// </summary>
        public bool IsAutoComTwoStart
        {
            get { return GetValue(() => IsAutoComTwoStart); }
            set { SetValue(() => IsAutoComTwoStart, value); }
        }

        /// <summary>
        /// 是否监控标的改变自动执行循环交易
        /// </summary>
        public bool IsAutoStart_SubjectChange
        {
            get { return GetValue(() => IsAutoStart_SubjectChange); }
            set { SetValue(() => IsAutoStart_SubjectChange, value); }
        }

        /// <summary>
        /// Marked JsonIgnore so that Newtonsoft.Json serialization skips the queue. The persisted
        /// state is then the sums and flags, not the pending work.
        /// </summary>
        [JsonIgnore]
        public OEventQueue EventQueue { get; set; }

        /// <summary>
        /// Each command property is expression-bodied, so every read builds a new RelayCommand
        /// around the same handler method.
        /// </summary>
        [JsonIgnore]
        public ICommand LoadedCommand => new RelayCommand(LoadedCommandFunc);

        /// <summary>
        /// 删除
        /// </summary>
        [JsonIgnore]
        public ICommand DeleteCommand => new RelayCommand<OTGroupTradeCode>(
            groupCode => DeleteCommandFunc(groupCode), groupCode => groupCode != null);

        /// <summary>
        /// 清空
        /// </summary>
        [JsonIgnore]
        public ICommand ClearCommand => new RelayCommand(ClearCommandFunc);

        /// <summary>
        /// 导出
        /// </summary>
        [JsonIgnore]
        public ICommand ExportCommand => new RelayCommand(ExportCommandFunc, ExportCommandEnable);

        /// <summary>
        /// 汇总
        /// </summary>
        [JsonIgnore]
        public ICommand SummaryCommand => new RelayCommand(SummaryCommandFunc, SummaryCommandEnable);

        /// <summary>
        /// 开机流程
        /// </summary>
        [JsonIgnore]
        public ICommand GroupTradeOpen => new RelayCommand(GroupTradeOpenFunc);

        /// <summary>
        /// 关机流程
        /// </summary>
        [JsonIgnore]
        public ICommand GroupTradeClose => new RelayCommand(GroupTradeCloseFunc);

        /// <summary>
        /// 期权组合撤单
        /// </summary>
        [JsonIgnore]
        public ICommand GroupTradeWithDraw => new RelayCommand(GroupTradeWithDrawFunc);

        /// <summary>
        /// 期权组合补单
        /// </summary>
        [JsonIgnore]
        public ICommand GroupTradeReEntrust => new RelayCommand(GroupTradeReEntrustFunc);

        /// <summary>
        /// 期权组合撤补
        /// </summary>
        [JsonIgnore]
        public ICommand GroupTradeWithDraw_ReEntrust => new RelayCommand(GroupTradeWithDraw_ReEntrustFunc);

        /// <summary>
        /// 组合反做(对锁)
        /// </summary>
        [JsonIgnore]
        public ICommand ReversingTrade => new RelayCommand(ReversingTradeFunc);

        /// <summary>
        /// Empty handler, so the Loaded command has no effect.
        /// </summary>
        private void LoadedCommandFunc()
        {
        }

        /// <summary>
        /// 删除单条单
        /// </summary>
        /// <param name="c">C.</param>
        private void DeleteCommandFunc(OTGroupTradeCode c)
        {
        }

        /// <summary>
        /// 清空
        /// </summary>
        private void ClearCommandFunc()
        {
            // Clearing is queued, and then marshalled to the UI dispatcher, because
            // ClearEntrustFromControls changes the bound GroupSumInfos collection and persists
            // settings.
            EventQueue.AddEvent(4, null, (p) =>
            {
                Application.Current.Dispatcher.Invoke(new Action(ClearEntrustFromControls));
            });
        }

        /// <summary>
        /// 导出
        /// </summary>
        private void ExportCommandFunc()
        {
            // The save dialog and the file write both run inside the queued action. The file is
            // written only when ShowDialog returns true; cancelling leaves nothing written.
            EventQueue.AddEvent(5, null, (p) =>
            {
                var path = default(string);
                // The filter offers a .csv extension, but SaveToFile writes tab-separated columns.
                var saveFileDialog = new SaveFileDialog()
                {
                    Filter = "Excel文件|*.csv|所有文件|*.*"
                };

                if (true == saveFileDialog.ShowDialog())
                {
                    path = saveFileDialog.FileName;
                    SaveToFile(path);
                }
            });
        }

        /// <summary>
        /// 组合汇总
        /// </summary>
        private void SummaryCommandFunc()
        {
            try
            {
                // Window settings are passed as an ExpandoObject, so WindowHelper.ShowDialog reads
                // these members by name at run time.
                dynamic settings = new ExpandoObject();
                settings.ResizeMode = ResizeMode.NoResize;
                settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                settings.Title = "期权组合汇总"; 

                // The summary gets its own collection holding the same OTGroupTradeSum instances.
                // Adding or removing sums in GroupSumInfos afterwards does not change the list
                // shown in the dialog.
                var dt = new ObservableCollection<OTGroupTradeSum>();

                foreach (var sum in GroupSumInfos)
                {
                    dt.Add(sum);
                }

                var owner = (QCControl) Container;
                var region = new Summary<OTGroupTradeSum> {OriginalDataSource = dt};
                // The summary region calls UpdateSum whenever it starts a summary, passing the
                // sums to aggregate. The DataView that UpdateSum returns is what the dialog shows.
                region.StartSummary += UpdateSum;
                region.SetContainer(owner);
                var dialog = WindowHelper.ShowDialog(
                    owner.WindowType,
                    region,
                    OptionCombTradeThemeKeys.OTGroupSumInfosSummaryRegionTemplateKey,
                    settings,
                    owner.Owner);
                var result = (bool) dialog;
            }
            catch (Exception exception)
            {
                UcfContext.LogException(exception);
            }
        }

        /// <summary>
        /// 统计每列数据
        /// </summary>
        /// <param name="list">标的集合.</param>
        /// <returns>DataView.</returns>
        private DataView UpdateSum(IList<OTGroupTradeSum> list)
        {
            var items = list;
            // With no sums there is nothing to average, so null is returned before any division by
            // Count can happen.
            if (items == null || items.Count == 0) return null;
            // Three string columns: the label, the total, and the per-sum average or ratio.
            // Numeric sums are stored into these string columns, and DataRow converts them to
            // text.
            var dataTable = new DataTable
            {
                Columns = {{"列头", typeof(string)}, {"列值", typeof(string)}, {"占比(每单均值)", typeof(string)}}
            };
            var row = dataTable.NewRow();
            row[0] = "交易数量";
            // Total and mean over the sums. Example: GroupAmount values 2, 3 and 5 give a total of
            // 10 and a mean of 10 / 3.0 = 3.333..., because the cast to double avoids integer
            // division.
            row[1] = items.Sum(item => item.GroupAmount);
            row[2] = string.Format("{0}", items.Sum(item => item.GroupAmount) / (double)items.Count);
            dataTable.Rows.Add(row);

            var row2 = dataTable.NewRow();
            row2[0] = "交易下单";
            row2[1] = items.Sum(item => item.EntrustNum);
            row2[2] = string.Format("{0}", items.Sum(item => item.EntrustNum) / (double)items.Count);
            dataTable.Rows.Add(row2);

            var row3 = dataTable.NewRow();
            row3[0] = "交易成交";
            row3[1] = items.Sum(item => item.BusinessNum);
            row3[2] = string.Format("{0}", items.Sum(item => item.BusinessNum) / (double)items.Count);
            dataTable.Rows.Add(row3);

            var row4 = dataTable.NewRow();
            row4[0] = "标的数量";
            row4[1] = items.Sum(item => item.SubjectBusinessAmount);
            row4[2] = string.Format("{0}", items.Sum(item => item.SubjectBusinessAmount) / (double)items.Count);
            dataTable.Rows.Add(row4);

            var row5 = dataTable.NewRow();
            row5[0] = "成本";
            // The cost row divides summed BeforeThreshold by summed GroupAmount, not by the count
            // of sums. Example: thresholds summing to 6 over GroupAmount totalling 10 give 0.6,
            // and a GroupAmount total of 0 gives 0 instead of dividing by zero.
            row5[1] = string.Format("{0}", (items.Sum(item => item.BeforeThreshold)));
            row5[2] = string.Format("{0}", items.Sum(item => item.GroupAmount) == 0
                ? 0d
                : (items.Sum(item => item.BeforeThreshold) / items.Sum(item => item.GroupAmount)));
            dataTable.Rows.Add(row5);

            return dataTable.DefaultView;
        }

        /// <summary>
        /// 期权组合开
        /// </summary>
        private void GroupTradeOpenFunc()
        {
            // Reads the legs of the combination selected in the group manager. It assumes that
            // GroupMonitorRegion, GroupManager and SelectedGroupItem are all set.
            var groupCodes = _optionGroupTrade.GroupMonitorRegion.GroupManager.SelectedGroupItem.GroupCodeInfos;
            if (null != groupCodes)
            {
                // Only option and underlying legs are sent, and an empty result queues nothing.
                // The order is a manual one-lot open, so DoGroupEntrust gets its default autoid of
                // 999 and a threshold of 0.
                var codes = groupCodes.Where(p => p.CodeType == OptionGroupCodeType.Option || p.CodeType == OptionGroupCodeType.UnderlyingCode).ToList();
                if (codes.Count > 0)
                {
                    EventQueue.AddEvent(2, null,
                   p => DoGroupEntrust(codes, OptionGroupTradeType.Manual, OptionGroupOCDirection.Open, 1));
                }

            }
        }

        /// <summary>
        /// 期权组合关
        /// </summary>
        private void GroupTradeCloseFunc()
        {
            var groupCodes = _optionGroupTrade.GroupMonitorRegion.GroupManager.SelectedGroupItem.GroupCodeInfos;
            if (null != groupCodes)
            {
                // Same leg filtering as the open command, but the legs are sent with the Close
                // direction. The Create*Item methods then flip each leg's buy/sell side and look
                // up closable holdings.
                var codes = groupCodes.Where(p => p.CodeType == OptionGroupCodeType.Option || p.CodeType == OptionGroupCodeType.UnderlyingCode).ToList();
                if (codes.Count > 0)
                {
                    EventQueue.AddEvent(2, null,
                   p => DoGroupEntrust(codes, OptionGroupTradeType.Manual, OptionGroupOCDirection.Close, 1));
                }

            }
        }

        /// <summary>
        /// 期权组合撤单
        /// </summary>
        private void GroupTradeWithDrawFunc()
        {
            // Completed sums (ArbStatus All) are left alone. Note that SelectGroupSumInfo is read
            // again when the queued action runs, not when the button is clicked.
            if (null != SelectGroupSumInfo && SelectGroupSumInfo.ArbStatus != OptionGroupArbStatus.All)
            {
                EventQueue.AddEvent(3, null, p =>
                {
                    // Cancel only: autoReEntrust is false, so the exchange reports that follow do
                    // not re-send the remainder. checkTime is false, so the re-entrust interval
                    // does not hold the cancel back. The default maxWithDrawTimesRestricted is
                    // true, so a leg that already reached its withdraw limit still stops the
                    // cancel.
                    DoWithDraw(SelectGroupSumInfo, false, false);
                    
                    // Switching to Manual and clearing AutoReEntrust takes the sum out of
                    // DoAutoWithDraw, which only picks sums whose AutoReEntrust is set.
                    SelectGroupSumInfo.TradeType = OptionGroupTradeType.Manual;
                    SelectGroupSumInfo.AutoReEntrust = false;
                });
            }        
        }

        /// <summary>
        /// Cancels the selected sum's open entrusts ahead of a reversal. It returns true only when
        /// the sum is in a cancellable state, meaning not All, Cancel or Error. The sum is then
        /// marked Cancel and its AutoReEntrust cleared, so the automatic withdraw loop ignores it.
        /// </summary>
        private bool DoWithDrawCancelParkOrder()
        {
            if (null != SelectGroupSumInfo && SelectGroupSumInfo.ArbStatus != OptionGroupArbStatus.All && SelectGroupSumInfo.ArbStatus != OptionGroupArbStatus.Cancel && SelectGroupSumInfo.ArbStatus != OptionGroupArbStatus.Error)
            {
                DoWithDraw(SelectGroupSumInfo, false, false);
                
                SelectGroupSumInfo.ArbStatus = OptionGroupArbStatus.Cancel;
                SelectGroupSumInfo.AutoReEntrust = false;

                return true;
            }

            // Reached when the selected sum is already complete, cancelled or in error. The
            // warning names its GroupID, and the false return makes ReversingTradeFunc skip the
            // reversal.
            AddLog("指定组合交易[" + SelectGroupSumInfo.GroupID + "] 不允许撤单", HSLogLevel.Warn);

            return false;
        }

        /// <summary>
        /// 期权组合补单
        /// </summary>
        private void GroupTradeReEntrustFunc()
        {
            if (null != SelectGroupSumInfo && SelectGroupSumInfo.ArbStatus != OptionGroupArbStatus.All)
            {
                EventQueue.AddEvent(3, null, p =>
                {
                    // Re-sends the unfilled remainder of each leg once. DoReEntrust stops at the
                    // first leg that fails, marks the sum Error and stops all automatic trading.
                    DoReEntrust(SelectGroupSumInfo);
                    
                    SelectGroupSumInfo.TradeType = OptionGroupTradeType.Manual;
                    SelectGroupSumInfo.AutoReEntrust = false;
                });
            }

        }
        /// <summary>
        /// 期权组合撤补
        /// </summary>
        private void GroupTradeWithDraw_ReEntrustFunc()
        {
            if (null != SelectGroupSumInfo && SelectGroupSumInfo.ArbStatus != OptionGroupArbStatus.All)
            {
                EventQueue.AddEvent(3, null, p =>
                {
                    // autoReEntrust is true and the withdraw-count limit is off, so the cancel
                    // goes through even after many retries. The DoReEntrust call that follows
                    // right away then re-sends each leg's remainder.
                    DoWithDraw(SelectGroupSumInfo, true, false,false);
                    DoReEntrust(SelectGroupSumInfo);

                    SelectGroupSumInfo.TradeType = OptionGroupTradeType.Manual;
                    SelectGroupSumInfo.AutoReEntrust = false;
                });
            }
        }

        /// <summary>
        /// 组合反做交易
        /// </summary>
        private void ReversingTradeFunc()
        { 
            try
            {
                // Only a sum still in Hold can be reversed. Any other state, with a sum selected,
                // is logged with the cancel warning text.
                if (SelectGroupSumInfo != null && SelectGroupSumInfo.ArbStatus == OptionGroupArbStatus.Hold)
                {
                    // A sum that was itself created by ComType or ReversalType trading is refused,
                    // so a reversal is not reversed again.
                    if (SelectGroupSumInfo.TradeType == OptionGroupTradeType.ComType || SelectGroupSumInfo.TradeType == OptionGroupTradeType.ReversalType)
                    {
                        AddLog("反做不能进行反做交易。", HSLogLevel.Warn);
                        return;
                    }

                    // The legs that have fills, as GetGroupCodesFromTradeCodes builds them. If no
                    // leg has filled yet there is nothing to reverse, and the method returns after
                    // the warning.
                    var groupCodes = GetGroupCodesFromTradeCodes(SelectGroupSumInfo);
                    if ((groupCodes?.Count() ?? 0) <= 0)
                    {
                        AddLog("反做成交数更新为0连，无法交易。", HSLogLevel.Warn);
                        return;
                    }

                    // costSum is the estimate shown as expected profit and loss, and costChange is
                    // the one shown as real cost. Both are summed over the legs using last, bid
                    // and ask prices from each leg's GroupCodeInfo.
                    double costChange = 0.0f;
                    double costSum = 0;
                     
                    // The legs are read under a lock on their own list, so the totals come from
                    // one consistent pass through it.
                    lock (SelectGroupSumInfo.OTGroupTradeCodes)
                    {
                        foreach (var code in SelectGroupSumInfo.OTGroupTradeCodes)
                        {
                            // oldChange is the unfilled part of the leg. Legs with more filled
                            // than entrusted, where oldChange is negative, are left out of both
                            // totals; a zero remainder still counts the filled part toward
                            // costChange.
                            var oldChange = code.EntrustAmount - code.BusinessAmount;
                            if (oldChange >= 0)
                            {
                                if (code.BSDirection == EntrustBS.Buy)
                                {
                                    // Buy leg example: LastPrice 1.2, LastEntrustPrice 1.0, 4
                                    // unfilled, 6 filled and BuyPrice 1.19. costSum gains (1.2 -
                                    // 1.0) * 4 = 0.8 and costChange gains (1.19 - 1.2) * 6 =
                                    // -0.06.
                                    costSum += (code.GroupCodeInfo.LastPrice.GetValueOrDefault() - code.LastEntrustPrice) * oldChange;
                                    costChange += (-code.GroupCodeInfo.LastPrice.GetValueOrDefault() + code.GroupCodeInfo.BuyPrice.GetValueOrDefault()) * code.BusinessAmount;
                                }
                                else
                                {
                                    // Sell leg, with the signs mirrored. The unfilled part is
                                    // valued as LastEntrustPrice minus LastPrice, and the filled
                                    // part as LastPrice minus SellPrice.
                                    costSum += (-code.GroupCodeInfo.LastPrice.GetValueOrDefault() + code.LastEntrustPrice) * oldChange;
                                    costChange += (code.GroupCodeInfo.LastPrice.GetValueOrDefault() - code.GroupCodeInfo.SellPrice.GetValueOrDefault()) * code.BusinessAmount;
                                }

                            }
                        }
                    }

                    dynamic settings = new ExpandoObject();
                    settings.ResizeMode = ResizeMode.NoResize;
                    settings.WindowStartupLocation = WindowStartupLocation.CenterScreen; 
                    settings.Title = "反做交易确认";

                    var confirm = new OTConfirm();
                    var owner = Container as OptionGroupTrade;
                    confirm.SetContainer(owner);
                    confirm.IsConfirm = false;
                    var groupName = "组合名称:" + SelectGroupSumInfo.GroupName + "\n";
                    // Both figures are rounded to 4 decimals only for display in the confirmation
                    // text.
                    var localData = "预计盈亏(元):" + Math.Round(costSum, 4) ;
                    var CostData = "真实成本(元):" + Math.Round(costChange, 4) ;
                    confirm.ConfirmInfo = groupName + "\n" + localData + "\n" + CostData;
                    dynamic result = WindowHelper.ShowDialog(
                       owner.WindowType,
                       confirm,
                       OptionCombTradeThemeKeys.OTConfirmRegionTemplateKey,
                       settings,
                       owner.Owner);
                    // The dialog result is dynamic, so the truth test happens at run time on
                    // whatever WindowHelper.ShowDialog returned.
                    if (result)
                    {
                        // The sum is captured in a local before anything is queued, so the later
                        // ReCallTrade works on this sum even if the selection changes meanwhile.
                        var reversedSum = SelectGroupSumInfo;
                        if (DoWithDrawCancelParkOrder())
                        {
                            // The reversal orders are queued only after the cancel succeeded.
                            // DoWithDrawCancelParkOrder has by then set the sum to Cancel, so
                            // re-sending the original legs and sending the reversal cannot
                            // overlap.
                            EventQueue.AddEvent(9, null, p => ReCallTrade(reversedSum));
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                else
                {
                    if (SelectGroupSumInfo != null)
                        AddLog("指定组合交易[" + SelectGroupSumInfo.GroupID + "] 不允许撤单", HSLogLevel.Warn);
                }
            }
            catch (Exception e)
            {
                UcfContext.LogDebug("组合反做交易ReversingTradeFunc:" + e.Message);
            }
        }

        /// <summary>
        /// Log lines go to the container's LogRegion, which requires Container to be a QCControl.
        /// </summary>
        private void AddLog(string txt,HSLogLevel logType)
        {
            ((QCControl)Container).LogRegion.AddLog(txt, logType);
        }

        /// <summary>
        /// Sends the opposite-direction orders for the filled amounts of a sum, then keeps
        /// withdrawing the new sum's stale orders on a repeating queued event.
        /// </summary>
        private void ReCallTrade(OTGroupTradeSum groupTradeSum)
        {
            // The legs are rebuilt from the sum at execution time, which may be later than when
            // the confirmation was shown. If fills dropped to none by then, nothing is sent.
            var groupCodes = GetGroupCodesFromTradeCodes(groupTradeSum);
            if ((groupCodes?.Count() ?? 0) <= 0)
            {
                AddLog("更新为0连，无法交易。", HSLogLevel.Warn);
                return;
            }

            var autoTradeOrderId = 0;
            // A fresh automatic-trade order ID is tagged onto the new sum through DoGroupEntrust's
            // autoid. The interval event below uses it to find that sum again.
            autoTradeOrderId = _optionGroupTrade.commonParam.GetAutoTradeOrderID();

            // The direction is inverted: an Open sum is reversed with Close, and anything else
            // with Open. The trade type ReversalType makes the new sum AutoReEntrust, and it also
            // blocks any later attempt to reverse it.
            if (_optionGroupTrade.GroupTradeMonitorRegion.DoGroupEntrust(groupCodes, OptionGroupTradeType.ReversalType, groupTradeSum.GroupOCDirection == OptionGroupOCDirection.Open ? OptionGroupOCDirection.Close : OptionGroupOCDirection.Open, 1, autoTradeOrderId))
            {
                // Runs repeatedly with an interval argument of 1000. Each run withdraws the
                // matching sums with autoReEntrust and checkTime both on, so an order older than
                // the re-entrust time is cancelled and then re-sent when its cancel report
                // arrives.
                EventQueue.AddIntervalEvent(6, null, 1000, p =>
                {
                    // Matched by AutoTradeOrderID rather than by reference, because DoGroupEntrust
                    // builds the sum itself. Where does ToList come in? It returns a list,
                    // possibly empty but not null.
                    var sSum = GroupSumInfos.Where(optionGroupTradeSum => optionGroupTradeSum.AutoTradeOrderID == autoTradeOrderId).ToList();
                    if (sSum != null)
                    {
                        foreach (var code in sSum)
                        {
                            DoWithDraw(code, true, true);
                        }
                    }
                });

            }
        }

        /// <summary>
        /// 从交易单元信息获取交易代码信息
        /// </summary>
        /// <returns>The group codes from trade codes.</returns>
        /// <param name="c">C.</param>
        private List<OTGroupCode> GetGroupCodesFromTradeCodes(OTGroupTradeSum c)
        {
            // Turns a sum back into tradable leg definitions. Each leg that has filled becomes an
            // OTGroupCode made by its GroupCodeInfo's RervseClone with the filled amount, and legs
            // with no fills are dropped. A null sum gives null, and ReCallTrade and
            // ReversingTradeFunc treat that the same as an empty list.
            if (c == null)
            {
                return null;
            }

            var groupCodes = new List<OTGroupCode>();
            foreach (var code in c.OTGroupTradeCodes)
            {
                if (code.BusinessAmount > 0)
                {
                    groupCodes.Add(code.GroupCodeInfo.RervseClone(code.BusinessAmount));
                }

            }

            return groupCodes;
        }

        /// <summary>
        /// 创建交易代码持仓项
        /// </summary>
        /// <returns>The one option item.</returns>
        /// <param name="groupTradeID">Group trade identifier.</param>
        /// <param name="groupCodeInfo">Group code.</param>
        /// <param name="tradeType">TradeType.</param>
        /// <param name="ocDirection">Oc direction.</param>
        /// <param name="groupAmount">Group amount.</param>
        /// <param name="threshold">阈值</param>
        private OTGroupTradeCode CreateOptionItem(int groupTradeID, OTGroupCode groupCodeInfo, OptionGroupTradeType tradeType, OptionGroupOCDirection ocDirection, int groupAmount, double threshold)
        {
            // Trading-phase gate: a non-null result means the leg's snapshot allows continuous
            // trading. A null result (already logged) means the leg is not created.
            if (GetOneOptionStatus(groupCodeInfo) == null)
            {
                return null;
            }

            OTGroupTradeCode otGroupTradeCode = null;
            var entrustCode = groupCodeInfo.GroupCode;
            var entrustName = groupCodeInfo.GroupName;
            // The leg amount scales by the number of combinations. Example: EntrustAmount 2 with
            // groupAmount 3 gives 6 lots, and a missing EntrustAmount gives 0, which is rejected
            // just below.
            var entrustAmount = (groupCodeInfo.EntrustAmount ?? 0) * groupAmount;
            if (entrustAmount == 0)
            {
                AddLog("代码" + entrustCode + "~" + entrustName + "数量为0，发送错误", HSLogLevel.Warn);
                return otGroupTradeCode;
            }

            // The quote lookup uses the upper-cased code. A missing quote also stops all automatic
            // trading, so automatic orders do not keep firing against a code with no market data.
            var quoteData =
                QuoteHelper.GetQuoteCode(entrustCode.ToUpper(), null, false);
            if (quoteData == null)
            {
                AddLog("代码" + entrustCode + "行情不存在。", HSLogLevel.Info);
                StopAllAutoTrade();
                return otGroupTradeCode;
            }

            // Futures contract details, such as ContractCode, ExchangeType and PriceTick, come
            // from the container by quote code. A missing contract is logged and stops automatic
            // trading at the end of the method.
            var code = _optionGroupTrade.GetTradeCodeByQuoteCode(entrustCode);
            if (code != null)
            {
                // GroupSnap is the price snapshot used for both the price selection and
                // CorrectPrice.
                var quote = groupCodeInfo.GroupSnap;
                if (quote == null)
                {
                    AddLog("代码" + entrustCode + "~" + entrustName + "行情数据不存在,发送错误", HSLogLevel.Info);
                    StopAllAutoTrade();
                    return null;
                }

                // The leg's own buy/sell side is used for Open. A missing BSDirection falls back
                // to the enum default.
                var bSDirection = groupCodeInfo.BSDirection.GetValueOrDefault();
                var futuDirection = FuturesDirection.Open;
                var codeOCDirection = OptionGroupOCDirection.Open;
                if (ocDirection == OptionGroupOCDirection.Open)
                {
                    // When opening, the method first checks whether a holding in the opposite
                    // direction can be closed instead. A buy leg looks for a sell-side holding,
                    // and a sell leg for a buy-side one.
                    var holdDirection = groupCodeInfo.BSDirection == EntrustBS.Buy ? EntrustBS.Sell : EntrustBS.Buy;
                    var enableAmount = _optionGroupTrade.HoldMonitorRegion.GetFutuEnableAmount(groupCodeInfo.GroupCode, holdDirection);
                    var todayEnableAmount = _optionGroupTrade.HoldMonitorRegion.GetFutuTodayEnableAmount(groupCodeInfo.GroupCode, holdDirection);
                    var oldEnableAmount = _optionGroupTrade.HoldMonitorRegion.GetFutuOldEnableAmount(groupCodeInfo.GroupCode, holdDirection);
                    // Closing is chosen only if the whole amount fits. Today's holdings come
                    // first, giving CloseToday, then older holdings, giving Close; otherwise the
                    // order stays Open. Example: 5 lots with 8 enabled, 3 today and 5 old gives
                    // Close.
                    if (enableAmount >= entrustAmount)
                    {
                        if (todayEnableAmount >= entrustAmount)
                        {
                            futuDirection = FuturesDirection.CloseToday;
                            codeOCDirection = OptionGroupOCDirection.Close;
                        }
                        else if (oldEnableAmount >= entrustAmount)
                        {
                            futuDirection = FuturesDirection.Close;
                            codeOCDirection = OptionGroupOCDirection.Close;
                        }
                    }
                }
                else
                {
                    // For Close the order side is flipped, and holdings are looked up in the leg's
                    // original direction. The same today-first, then old-holdings rule picks
                    // CloseToday, Close or Open.
                    bSDirection = groupCodeInfo.BSDirection == EntrustBS.Buy ? EntrustBS.Sell : EntrustBS.Buy;
                    var enableAmount = _optionGroupTrade.HoldMonitorRegion.GetFutuEnableAmount(groupCodeInfo.GroupCode, groupCodeInfo.BSDirection.GetValueOrDefault());
                    var todayEnableAmount = _optionGroupTrade.HoldMonitorRegion.GetFutuTodayEnableAmount(groupCodeInfo.GroupCode, groupCodeInfo.BSDirection.GetValueOrDefault());
                    var oldEnableAmount = _optionGroupTrade.HoldMonitorRegion.GetFutuOldEnableAmount(groupCodeInfo.GroupCode, groupCodeInfo.BSDirection.GetValueOrDefault());
                    if (enableAmount >= entrustAmount)
                    {
                        if (todayEnableAmount >= entrustAmount)
                        {
                            futuDirection = FuturesDirection.CloseToday;
                            codeOCDirection = OptionGroupOCDirection.Close;
                        }
                        else if (oldEnableAmount >= entrustAmount)
                        {
                            futuDirection = FuturesDirection.Close;
                            codeOCDirection = OptionGroupOCDirection.Close;
                        }
                    }
                }

                // Underlying legs price from the futures handicap settings and option legs from
                // the option handicap settings. Each takes the buy or sell variant according to
                // the final order side, with the contract's PriceTick as the offset step.
                double price = 0;
                if (groupCodeInfo.CodeType == OptionGroupCodeType.UnderlyingCode)
                {
                    int offsetType = bSDirection == EntrustBS.Buy
                        ? _optionGroupTrade.commonParam.FutuBuyPriceOffset
                        : _optionGroupTrade.commonParam.FutuSellPriceOffset;
                    FutureHandicap handicap = bSDirection == EntrustBS.Buy
                        ? _optionGroupTrade.commonParam.FutuBuyHandicap
                        : _optionGroupTrade.commonParam.FutuSellHandicap;
                    price = QuoteHelper.GetFutuHandicapPrice(quote, handicap, bSDirection,
                        OffsetType.BasePrice,
                        offsetType, code.PriceTick);
                }
                else
                {
                    int offsetType = bSDirection == EntrustBS.Buy
                        ? _optionGroupTrade.commonParam.OptionBuyPriceOffset
                        : _optionGroupTrade.commonParam.OptionSellPriceOffset;
                    Handicap optionhandicap = bSDirection == EntrustBS.Buy
                        ? _optionGroupTrade.commonParam.OptionBuyHandicap
                        : _optionGroupTrade.commonParam.OptionSellHandicap;
                    price = QuoteHelper.GetHandicapPrice(quote, optionhandicap, bSDirection, OffsetType.BasePrice,
                        offsetType, code.PriceTick);
                }
               
                // CorrectPrice adjusts the computed price against the snapshot, by reference,
                // before it is sent.
                QuoteHelper.CorrectPrice(quote, ref price);

                // One exchange order per leg. On error the leg is not recorded and automatic
                // trading stops, and DoGroupEntrust then withdraws any legs already placed.
                var response = DoFutuEntrust(code.ContractCode, code.ExchangeType, bSDirection, futuDirection,
                    price, entrustAmount);
                if (response.HasError)
                {
                    AddLog("代码" + entrustCode + "~" + entrustName + "发送错误," + response.ErrorInfo, HSLogLevel.Info);
                    StopAllAutoTrade();
                    return otGroupTradeCode;
                }

                // The leg record starts in Hold with nothing filled. Its LastWithDrawTime starts
                // at the send time, so DoWithDraw's time check counts from now, and its withdraw
                // limit is copied from the container parameters.
                otGroupTradeCode = new OTGroupTradeCode
                {
                    GroupTradeID = groupTradeID,
                    GroupID = groupCodeInfo.GroupID,
                    GroupName = groupCodeInfo.GroupName,
                    TradeType = tradeType,
                    GroupCode = entrustCode,
                    GroupAmount = groupAmount,
                    EntrustAmount = entrustAmount,
                    BusinessAmount = 0,
                    BSDirection = bSDirection,
                    OCDirection = codeOCDirection,
                    GroupOCDirection = ocDirection,
                    ArbStatus = OptionGroupArbStatus.Hold,
                    EntrustTime = DateTime.Now.ToString("HH:mm:ss"),
                    LastWithDrawTime = Environment.TickCount,
                    CodeType = groupCodeInfo.CodeType,
                    GroupCodeInfo = groupCodeInfo,
                    MaxWithDrawAdnReEntrustTimes =
                        (Container as OptionGroupTrade).commonParam.MaxWithDrawAndReEntrustTimes,
                    MarketType = groupCodeInfo.Option.MarketType,
                };
                otGroupTradeCode.GroupDetailAmount = groupCodeInfo.EntrustAmount ?? 0;
                // Converts this leg's lots into option-equivalent units. Option legs use 1.0.
                // Underlying legs use underlying multiplier / option multiplier, with the
                // underlying multiplier times 100 on CZCE. Example: 10 / 10 gives 1.0, but on CZCE
                // it gives 1000 / 10 = 100.
                otGroupTradeCode.RatioConvertToOption = groupCodeInfo.CodeType == OptionGroupCodeType.Option
                    ? 1.0
                    : groupCodeInfo.CodeType == OptionGroupCodeType.UnderlyingCode
                        ? (groupCodeInfo.MarketType == MarketTypeDef.CZCE
                              ? groupCodeInfo.GroupUnderlying.Multiplier * 100.0
                              : groupCodeInfo.GroupUnderlying.Multiplier * 1.0) / groupCodeInfo.Option.Multiplier * 1.0
                        : 1.0;
                // The exposure is the unfilled lots times the ratio, truncated to int. Example: 5
                // unfilled at ratio 1.0 gives 5, and at 0.5 gives 2.
                otGroupTradeCode.Exprosure = (int)((otGroupTradeCode.EntrustAmount - otGroupTradeCode.BusinessAmount) * otGroupTradeCode.RatioConvertToOption);

                // The futures entrust keeps FrontId, SessionId and OrderRef. FuturesEntrustReflash
                // matches later reports by FrontId and OrderRef, and DoFutuWithDraw sends them
                // back to cancel. EntrustDate is today as a yyyyMMdd integer.
                var entrustInfor = new OTGroupEntrustInfo
                {
                    GroupTradeID = otGroupTradeCode.GroupTradeID,
                    EntrustCode = code.ContractCode,
                    ExchangeType = code.ExchangeType,
                    FrontId = response.FrontId,
                    SessionId = response.SessionId,
                    OrderRef = response.OrderRef,
                    EntrustAmount = entrustAmount,
                    EntrustStatus = response.EntrustStatus,
                    EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd")),
                    EntrustPrice = price,
                    BSDirection = bSDirection,
                    OCDirection = futuDirection,
                    PriceTick = code.PriceTick,
                    AccountType = OptionGroupAccountType.Futu,
                };

                // LastEntrustPrice records the price last sent, and the reversal cost estimate in
                // ReversingTradeFunc reads it.
                otGroupTradeCode.OTGroupEntrustInfos.Add(entrustInfor);
                otGroupTradeCode.LastEntrustPrice = price;
            }
            else
            {
                AddLog("代码" + entrustCode + "~" + entrustName + "合约信息不存在,发送错误", HSLogLevel.Info);
                StopAllAutoTrade();
            }

            return otGroupTradeCode;
        }

        /// <summary>
        /// 创建交易代码持仓项
        /// </summary>
        /// <returns>The one stock item.</returns>
        /// <param name="groupTradeID">Group trade identifier.</param>
        /// <param name="groupCodeInfo">Group code.</param>
        /// <param name="tradeType">TradeType.</param>
        /// <param name="ocDirection">Oc direction.</param>
        /// <param name="groupAmount">Group amount.</param>
        /// <param name="threshold">Threshold.</param>
        private OTGroupTradeCode CreateStockItem(int groupTradeID, OTGroupCode groupCodeInfo, OptionGroupTradeType tradeType, OptionGroupOCDirection ocDirection, int groupAmount, double threshold)
        {
            OTGroupTradeCode groupTradeItem = null;
            var entrustCode = groupCodeInfo.GroupCode;
            var entrustName = groupCodeInfo.GroupName;
            // Same amount rule as the other leg builders: leg quantity times groupAmount, with 0
            // rejected.
            var entrustAmount = (groupCodeInfo.EntrustAmount ?? 0) * groupAmount;
            if (entrustAmount == 0)
            {
                AddLog("代码" + entrustCode + "~" + entrustName + "数量为0，发送错误", HSLogLevel.Warn);
                return groupTradeItem;
            }

            var quoteData = QuoteHelper.GetQuoteCode(entrustCode.ToUpper(), null, false);
            if (quoteData == null)
            {
                AddLog("代码" + entrustCode + "行情不存在。", HSLogLevel.Info);
                StopAllAutoTrade();
                return groupTradeItem;
            }

            // Stock legs keep the leg side for Open and flip it for Close. There is no holdings
            // lookup here, so the record's OCDirection simply follows ocDirection.
            var bSDirection = groupCodeInfo.BSDirection.GetValueOrDefault();
            if (ocDirection == OptionGroupOCDirection.Close)
            {
                bSDirection = bSDirection == EntrustBS.Buy
                    ? EntrustBS.Sell
                    : EntrustBS.Buy;
            }

            var quoteStock = groupCodeInfo.GroupSnap;
            if (quoteStock == null)
            {
                AddLog("代码" + entrustCode + "~" + entrustName + "行情数据不存在,发送错误", HSLogLevel.Info);
                StopAllAutoTrade();
                return null;
            }

            double price = 0;
            var offsetType = bSDirection == EntrustBS.Buy
                ? _optionGroupTrade.commonParam.StockBuyPriceOffset
                : _optionGroupTrade.commonParam.StockSellPriceOffset;
            Handicap handicap = bSDirection == EntrustBS.Buy
                ? _optionGroupTrade.commonParam.StockBuyHandicap
                : _optionGroupTrade.commonParam.StockSellHandicap;
            // The stock price tick comes from the market code of the looked-up quote, and the same
            // tick is stored on the entrust for later re-sends.
            var priceTick = QuoteHelper.GetPriceTick(quoteData.MarketCode);
            price = QuoteHelper.GetHandicapPrice(quoteStock, handicap, bSDirection, OffsetType.BasePrice, offsetType,
               priceTick);
            
            QuoteHelper.CorrectPrice(quoteStock, ref price);

            // The order is sent with the quote's MarketCode as the exchange type, while the
            // recorded entrust stores groupCodeInfo.MarketType.
            var response = DoStockEntrust(entrustCode, quoteData.MarketCode, bSDirection, price,
                entrustAmount);
            if (response.HasError)
            {
                AddLog("代码" + entrustCode + "~" + entrustName + "发送错误," + response.ErrorInfo, HSLogLevel.Info);
                StopAllAutoTrade();
                return groupTradeItem;
            }

            // Built like the futures leg record. The difference is OCDirection, which comes
            // straight from the requested direction, and MarketType, which is taken from
            // groupCodeInfo.Option.
            groupTradeItem = new OTGroupTradeCode
            {
                GroupTradeID = groupTradeID,
                GroupID = groupCodeInfo.GroupID,
                GroupName = groupCodeInfo.GroupName,
                TradeType = tradeType,
                GroupCode = entrustCode,
                GroupAmount = groupAmount,
                EntrustAmount = entrustAmount,
                BusinessAmount = 0,
                BSDirection = bSDirection,
                OCDirection = ocDirection,
                GroupOCDirection = ocDirection,
                ArbStatus = OptionGroupArbStatus.Hold,
                EntrustTime = DateTime.Now.ToString("HH:mm:ss"),
                LastWithDrawTime = Environment.TickCount,
                CodeType = groupCodeInfo.CodeType,
                GroupCodeInfo = groupCodeInfo,
                MaxWithDrawAdnReEntrustTimes =
                    (Container as OptionGroupTrade).commonParam.MaxWithDrawAndReEntrustTimes,
                MarketType = groupCodeInfo.Option.MarketType,
            };
            // GroupDetailAmount keeps the per-combination quantity, before scaling by groupAmount.
            groupTradeItem.GroupDetailAmount = groupCodeInfo.EntrustAmount ?? 0;
            groupTradeItem.RatioConvertToOption = groupCodeInfo.CodeType == OptionGroupCodeType.Option
                ? 1.0
                : groupCodeInfo.CodeType == OptionGroupCodeType.UnderlyingCode
                    ? (groupCodeInfo.MarketType == MarketTypeDef.CZCE
                          ? groupCodeInfo.GroupUnderlying.Multiplier * 100.0
                          : groupCodeInfo.GroupUnderlying.Multiplier * 1.0) / groupCodeInfo.Option.Multiplier * 1.0
                    : 1.0;
            groupTradeItem.Exprosure = (int)((groupTradeItem.EntrustAmount - groupTradeItem.BusinessAmount) * groupTradeItem.RatioConvertToOption);

            // Stock entrusts are keyed by EntrustNo, which StockEntrustReflash compares as a
            // string. The status is set locally to EntrustSended instead of being read from the
            // response, and the order direction maps Open to Open and anything else to Close.
            var orderItem = new OTGroupEntrustInfo
            {
                GroupTradeID = groupTradeItem.GroupTradeID,
                EntrustCode = entrustCode,
                ExchangeType = groupCodeInfo.MarketType,
                EntrustNo = response.EntrustNo.ToString(),
                EntrustAmount = entrustAmount,
                EntrustStatus = EntrustStatus.EntrustSended,
                EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd")),
                EntrustPrice = price,
                BSDirection = bSDirection,
                OCDirection = (ocDirection == OptionGroupOCDirection.Open)
                    ? FuturesDirection.Open
                    : FuturesDirection.Close,
                PriceTick = priceTick,
                AccountType = OptionGroupAccountType.Stock,
            };
            groupTradeItem.OTGroupEntrustInfos.Add(orderItem);
            groupTradeItem.LastEntrustPrice = price;

            return groupTradeItem;
        }


        /// <summary>
        /// 创建交易代码持仓项
        /// </summary>
        /// <returns>The one stock index option item.</returns>
        /// <param name="groupTradeID">Group trade identifier.</param>
        /// <param name="groupCodeInfo">Group code.</param>
        /// <param name="tradeType">TradeType.</param>
        /// <param name="ocDirection">Oc direction.</param>
        /// <param name="groupAmount">Group amount.</param>
        /// <param name="threshold">Threshold.</param>
        private OTGroupTradeCode CreateStockIndexOptionItem(int groupTradeID, OTGroupCode groupCodeInfo, OptionGroupTradeType tradeType, OptionGroupOCDirection ocDirection, int groupAmount, double threshold)
        {
            OTGroupTradeCode groupTradeItem = null;

            #region 非空判断

            var entrustCode = groupCodeInfo.GroupCode;
            var entrustName = groupCodeInfo.GroupName;
            var entrustAmount = (groupCodeInfo.EntrustAmount ?? 0) * groupAmount;
            // Same zero-amount rejection as the other builders. Unlike CreateOptionItem, this
            // builder does no trading-phase check and no quote lookup; only GroupSnap is required.
            if (entrustAmount == 0)
            {
                AddLog("代码" + entrustCode + "~" + entrustName + "数量为0，发送错误", HSLogLevel.Warn);
                return groupTradeItem;
            }

            var quoteOption = groupCodeInfo.GroupSnap;
            if (quoteOption == null)
            {
                AddLog("代码" + entrustCode + "~" + entrustName + "行情数据不存在,发送错误", HSLogLevel.Info);
                StopAllAutoTrade();
                return null;
            }

            #endregion

            #region 生成报单

            var bSDirection = groupCodeInfo.BSDirection.GetValueOrDefault();
            var futuDirection = FuturesDirection.Open;
            var codeOCDirection = OptionGroupOCDirection.Open;
            // On Open, an existing option position on the opposite side is closed instead when it
            // covers the whole amount. A buy leg looks for a Short holding, and a sell leg for a
            // Long one.
            if (ocDirection == OptionGroupOCDirection.Open)
            {
                var holdDirection = groupCodeInfo.BSDirection == EntrustBS.Buy
                    ? OptionHoldDirection.Short
                    : OptionHoldDirection.Long;
                if (_optionGroupTrade.HoldMonitorRegion.GetOptionEnableAmount(groupCodeInfo.GroupCode, holdDirection) >= entrustAmount)
                {
                    futuDirection = FuturesDirection.Close;
                    codeOCDirection = OptionGroupOCDirection.Close;
                }
            }
            else
            {
                // On Close the side is flipped, and the holding is looked up in the leg's own
                // direction: Long for a buy leg, Short for a sell leg. A full-amount match sets
                // the order to Close; otherwise it stays Open.
                bSDirection = groupCodeInfo.BSDirection == EntrustBS.Buy
                    ? EntrustBS.Sell
                    : EntrustBS.Buy;
                var holdDirection = OptionHoldDirection.Long;
                if (groupCodeInfo.BSDirection.GetValueOrDefault() == EntrustBS.Buy)
                {
                    holdDirection = OptionHoldDirection.Long;
                }
                else if (groupCodeInfo.BSDirection.GetValueOrDefault() == EntrustBS.Sell)
                {
                    holdDirection = OptionHoldDirection.Short;
                }

                if (_optionGroupTrade.HoldMonitorRegion.GetOptionEnableAmount(groupCodeInfo.GroupCode, holdDirection) >= entrustAmount)
                {
                    futuDirection = FuturesDirection.Close;
                    codeOCDirection = OptionGroupOCDirection.Close;
                }
            }

            double price = 0.0f;
            var offsetType = bSDirection == EntrustBS.Buy
                ? _optionGroupTrade.commonParam.OptionBuyPriceOffset
                : _optionGroupTrade.commonParam.OptionSellPriceOffset;
            Handicap handicap = bSDirection == EntrustBS.Buy
                ? _optionGroupTrade.commonParam.OptionBuyHandicap
                : _optionGroupTrade.commonParam.OptionSellHandicap;
            // Option legs use the option handicap settings, with the option's TickSize as the
            // price step.
            price = QuoteHelper.GetHandicapPrice(quoteOption, handicap, bSDirection, OffsetType.BasePrice,
                offsetType, groupCodeInfo.Option.TickSize);

            QuoteHelper.CorrectPrice(quoteOption, ref price);
            var exchangeType = groupCodeInfo.MarketType;
            // The option order is sent with groupCodeInfo.MarketType as the exchange type. The
            // same value is stored on the entrust, because OptionEntrustReflash matches reports by
            // EntrustNo and ExchangeType.
            var response = DoOptionEntrust(entrustCode, exchangeType, bSDirection,
                futuDirection, price, entrustAmount);

            if (response.HasError)
            {
                AddLog("代码" + entrustCode + "~" + entrustName + "发送错误," + response.ErrorInfo, HSLogLevel.Info);
                StopAllAutoTrade();
                return groupTradeItem;
            }

            #endregion

            #region 订单监测实体

            groupTradeItem = new OTGroupTradeCode
            {
                GroupTradeID = groupTradeID,
                GroupID = groupCodeInfo.GroupID,
                GroupName = groupCodeInfo.GroupName,
                TradeType = tradeType,
                GroupCode = entrustCode,
                GroupAmount = groupAmount,
                EntrustAmount = entrustAmount,
                BusinessAmount = 0,
                BSDirection = bSDirection,
                OCDirection = codeOCDirection,
                GroupOCDirection = ocDirection,
                ArbStatus = OptionGroupArbStatus.Hold,
                EntrustTime = DateTime.Now.ToString("HH:mm:ss"),
                LastWithDrawTime = Environment.TickCount,
                CodeType = groupCodeInfo.CodeType,
                GroupCodeInfo = groupCodeInfo,
                MaxWithDrawAdnReEntrustTimes =
                    (Container as OptionGroupTrade).commonParam.MaxWithDrawAndReEntrustTimes,
                MarketType = groupCodeInfo.Option.MarketType,
            };
            groupTradeItem.GroupDetailAmount = groupCodeInfo.EntrustAmount ?? 0;
            groupTradeItem.RatioConvertToOption = groupCodeInfo.CodeType == OptionGroupCodeType.Option
                ? 1.0
                : groupCodeInfo.CodeType == OptionGroupCodeType.UnderlyingCode
                    ? (groupCodeInfo.MarketType == MarketTypeDef.CZCE
                          ? groupCodeInfo.GroupUnderlying.Multiplier * 100.0
                          : groupCodeInfo.GroupUnderlying.Multiplier * 1.0) / groupCodeInfo.Option.Multiplier * 1.0
                    : 1.0;
            groupTradeItem.Exprosure = (int)((groupTradeItem.EntrustAmount - groupTradeItem.BusinessAmount) * groupTradeItem.RatioConvertToOption);

            // The response's EntrustNo is kept as a string. DoOptionWithDraw parses it back, and a
            // value that fails to parse or is 0 makes the withdraw a no-op.
            var entrustInfor = new OTGroupEntrustInfo
            {
                EntrustNo = response.EntrustNo.ToString(),
                GroupTradeID = groupTradeItem.GroupTradeID,
                EntrustCode = entrustCode,
                ExchangeType = exchangeType,
                EntrustAmount = entrustAmount,
                EntrustStatus = response.EntrustStatus,
                EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd")),
                EntrustPrice = price,
                BSDirection = bSDirection,
                OCDirection = futuDirection,
                PriceTick = groupCodeInfo.Option.TickSize,
                AccountType = OptionGroupAccountType.Option,
            };
            groupTradeItem.OTGroupEntrustInfos.Add(entrustInfor);
            groupTradeItem.LastEntrustPrice = price;
            #endregion

            return groupTradeItem;
        }

        /// <summary>
        /// 组合下单
        /// </summary>
        /// <param name="GroupCodes">Group codes.</param>
        /// <param name="tradeType">Trade type.</param>
        /// <param name="ocDirection">Oc direction.</param>
        public bool DoGroupEntrust(List<OTGroupCode> GroupCodes, OptionGroupTradeType tradeType, OptionGroupOCDirection ocDirection, int groupAmount, int autoid = 999, double threshold = 0d, string triggerName = "")
        {
            // Returns true only when every leg was placed. Trading-phase checks run for every leg
            // before any order goes out, so one non-continuous leg blocks the whole combination.
            if (GroupCodes.Count() == 0)
            {
                AddLog("未选中组合交易代码，不能下单",HSLogLevel.Info);
                return false;
            }

            #region 不能交易的判断

            foreach (var groupCode in GroupCodes)
            {
                // Legs without a snapshot or a phase code skip the check. The phase list is
                // indexed at positions 0 to 3, and any one of the listed codes rejects the
                // combination.
                if (groupCode.GroupSnap?.Tradingphasecode != null)
                {
                    var tradingphases = OptionHelper.GetOptionTradeStatus(groupCode.GroupSnap.Tradingphasecode);

                    if (tradingphases.Count > 0)
                    {
                        // 只有连续竞买 
                        if (tradingphases[0] == "START")
                        {
                            AddLog(string.Format("{0}非连续竞价，无法交易。", groupCode.GroupCode),HSLogLevel.Info);
                            return false;
                        }

                        // 白天收市
                        if (tradingphases[0] == "CLOSE")
                        {
                            AddLog(string.Format("{0}非连续竞价，无法交易。", groupCode.GroupCode), HSLogLevel.Info);
                            return false;
                        }

                        // 夜盘收市
                        if (tradingphases[0] == "NIGHTEND")
                        {
                            AddLog(string.Format("{0}非连续竞价，无法交易。", groupCode.GroupCode), HSLogLevel.Info);
                            return false;
                        }

                        // 盘中集合竞价 
                        if (tradingphases[1] == "C")
                        {
                            AddLog(string.Format("{0}非连续竞价，无法交易。", groupCode.GroupCode), HSLogLevel.Info);
                            return false;
                        }

                        // 非交易时段
                        if (tradingphases[2] == "Z")
                        {
                            AddLog(string.Format("{0}非连续竞价，无法交易。", groupCode.GroupCode), HSLogLevel.Info);
                            return false;
                        }

                        // 熔断集合竞价
                        if (tradingphases[2] == "m")
                        {
                            AddLog(string.Format("{0}非连续竞价，无法交易。", groupCode.GroupCode), HSLogLevel.Info);
                            return false;
                        }

                        // 熔断结束
                        if (tradingphases[2] == "M")
                        {
                            AddLog(string.Format("{0}非连续竞价，无法交易。", groupCode.GroupCode), HSLogLevel.Info);
                            return false;
                        }

                        // 熔断连续竞价到收市
                        if (tradingphases[2] == "c")
                        {
                            AddLog(string.Format("{0}非连续竞价，无法交易。", groupCode.GroupCode), HSLogLevel.Info);
                            return false;
                        }

                        // 盘后交易
                        if (tradingphases[2] == "U")
                        {
                            AddLog(string.Format("{0}非连续竞价，无法交易。", groupCode.GroupCode), HSLogLevel.Info);
                            return false;
                        }

                        // 盘后停牌
                        if (tradingphases[3] == "E")
                        {
                            AddLog(string.Format("{0}非连续竞价，无法交易。", groupCode.GroupCode), HSLogLevel.Info);
                            return false;
                        }

                    }
                }
            }

            #endregion

            // The trade ID comes from commonParam, and the settings are saved right away, before
            // any leg is sent. Whatever value commonParam now holds is therefore persisted even if
            // a later leg fails.
            var groupTradeID = _optionGroupTrade.commonParam.GetMaxGroupTradeID();

            ((Setting) _optionGroupTrade.commonParam).Save();

            OTGroupTradeCode groupTrade = null;
            var groupTradeCodes = new List<OTGroupTradeCode>();
            foreach (var c in GroupCodes)
            {
                groupTrade = null;

                // Futures exchanges go through CreateOptionItem for both options and underlyings.
                // On SSE and SZSE, underlyings go to CreateStockItem and options to
                // CreateStockIndexOptionItem. Any other market, or any other code type, leaves
                // groupTrade null, which counts as a failed leg.
                switch (c.MarketType)
                {
                    case MarketTypeDef.CFFEX:
                    case MarketTypeDef.DCE:
                    case MarketTypeDef.CZCE:
                    case MarketTypeDef.SHFE:

                        groupTrade = CreateOptionItem(groupTradeID, c, tradeType, ocDirection, groupAmount, threshold);
                        break;
                    case MarketTypeDef.SSE:
                    case MarketTypeDef.SZSE:
                        if (c.CodeType == OptionGroupCodeType.UnderlyingCode)
                        {
                            groupTrade = CreateStockItem(groupTradeID, c, tradeType, ocDirection, groupAmount, threshold);
                        }
                        else if (c.CodeType == OptionGroupCodeType.Option)
                        {
                            groupTrade = CreateStockIndexOptionItem(groupTradeID, c, tradeType, ocDirection, groupAmount, threshold);
                        }
                        break;
                    default:

                        break;
                }

                // Legs are sent one after another; if one fails the orders already placed for
                // earlier legs are withdrawn and the method returns false.
                if (null == groupTrade)
                {
                    if (groupTradeCodes.Count > 0)
                    {
                        // The legs already placed are wrapped in a temporary sum, so DoWithDraw
                        // can cancel them. autoReEntrust, checkTime and the withdraw limit are all
                        // off, so every cancellable entrust is cancelled at once.
                        DoWithDraw(new OTGroupTradeSum { OTGroupTradeCodes = groupTradeCodes }, false, false, false);
                    }
                    return false;
                }

                // ContractType is copied from the leg definition. The fill handlers use it to add
                // filled amounts to CallBusinessAmount or PutBusinessAmount.
                groupTrade.ContractType = c.ContractType;
                groupTradeCodes.Add(groupTrade);
            }

            if (groupTradeCodes.Count() > 0)
            {
                // GroupID and GroupName come from the last leg created. GroupTradeClass is the
                // whole parenthesised match in the first leg's SubjectCode, parentheses included:
                // for example, "ABC(XYZ)" gives "(XYZ)".
                var sCodeSum = new OTGroupTradeSum
                {
                    AutoTradeOrderID = autoid,
                    GroupTradeID = groupTradeID,
                    GroupID = groupTrade.GroupID,
                    GroupName = groupTrade.GroupName,
                    TradeType = tradeType,
                    GroupTradeClass = Regex.Match(GroupCodes.First().GroupUnderlying.SubjectCode, @"\((.+)\)").ToString(),
                };
                // When SubjectCode has no parenthesised part, the match is empty, so the full
                // SubjectCode is used instead.
                if (sCodeSum.GroupTradeClass == "")
                {
                    sCodeSum.GroupTradeClass = GroupCodes.First().GroupUnderlying.SubjectCode;
                }

                sCodeSum.GroupOCDirection = ocDirection;
                sCodeSum.ArbStatus = OptionGroupArbStatus.Hold;
                sCodeSum.OTGroupTradeCodes = groupTradeCodes;
                // EntrustNum is the number of legs. Each reflash handler adds 1 to BusinessNum as
                // a leg fills completely, and the sum becomes All once BusinessNum reaches
                // EntrustNum.
                sCodeSum.EntrustNum = GroupCodes.Count();
                sCodeSum.GroupAmount = groupAmount;
                sCodeSum.LastWithDrawTime = Environment.TickCount;
                sCodeSum.EntrustTime = DateTime.Now.ToString("HH:mm:ss");
                // Only reversal and price-condition sums get AutoReEntrust. DoAutoWithDraw selects
                // on this flag, so manual sums are not cancelled and re-sent automatically.
                sCodeSum.AutoReEntrust = (tradeType == OptionGroupTradeType.ReversalType
                                          || tradeType == OptionGroupTradeType.PriceConditionMonitorType);
                sCodeSum.TriggerName = triggerName;
                // The underlying price is taken from the option leg with the smallest multiplier;
                // it is left unset when the combination has no option leg.
                var priceLeg = GroupCodes
                    .Where(gp => gp.CodeType == OptionGroupCodeType.Option)
                    .OrderBy(gp => gp.Option.Multiplier)
                    .FirstOrDefault();
                if (priceLeg != null)
                {
                    sCodeSum.UnderlyingLastPrice = (double)priceLeg.Option.Underlying.LastPrice;
                }

                // BeforeThreshold is set only for price-condition trades. The cost row in
                // UpdateSum and the export sum these values.
                if (OptionGroupTradeType.PriceConditionMonitorType == tradeType)
                {
                    sCodeSum.BeforeThreshold = threshold;
                }

                // The collection is bound to the UI, so it is changed on the dispatcher. Insert at
                // 0 keeps the newest sum first, and the new sum becomes the selection.
                Application.Current.Dispatcher.Invoke(
                    new Action(() =>
                    {
                        GroupSumInfos.Insert(0, sCodeSum);
                        SelectGroupSumInfo = sCodeSum;
                    }));
            }

            return true;
        }
        /// <summary>
        /// 撤单。
        /// 撤单失败时重新查询期货委托并刷新
        /// </summary>
        /// <returns><c>true</c>, if with draw was futued, <c>false</c> otherwise.</returns>
        /// <param name="entrust">Entrust.</param>
        public bool DoFutuWithDraw(OTGroupEntrustInfo entrust)
        {
            // A futures cancel needs the FrontId, SessionId and OrderRef recorded when the order
            // was sent, together with the futures account ID.
            var requset = new FutureWithdrawRequset
            {
                FrontId = entrust.FrontId,
                SessionId = entrust.SessionId,
                OrderRef = entrust.OrderRef,
                EntrustNo = entrust.EntrustNo,
                ContractCode = entrust.EntrustCode,
                ModelID = "",
                Account = _optionGroupTrade.GetAccount(OptionGroupAccountType.Futu).AccountID,
            };

            var response = SELLAFENContext.EntrustData.FutureWithdraw(requset,
                new TriggerInfos(_optionGroupTrade.GetAccount(OptionGroupAccountType.Futu))
                { ModelId = "", StrategyID = "10001", TriggerId = "30001", TriggerInfo = "组合交易单腿交易" });

            if (response.HasError)
            {
                AddLog(string.Format("{0}~撤单报错{1},状态{2},错误{3}", entrust.EntrustNo, requset.ContractCode,
                    EnumHelper.GetDescription(entrust.EntrustStatus), response.ErrorInfo), HSLogLevel.Warn);
                // On a failed cancel, the futures entrusts are queried again and every recorded
                // entrust is refreshed explicitly. The event handler is detached during the query
                // and re-attached afterwards, so the query's event does not run the refresh
                // through this handler as well.
                _optionGroupTrade.EntrustMonitorRegion.OnFutuEntrustReflash -= EntrustMonitorRegion_OnFutuEntrustReflash;
                _optionGroupTrade.EntrustMonitorRegion.QueryFutuEntrusts();
                FuturesEntrustReflash();
                _optionGroupTrade.EntrustMonitorRegion.OnFutuEntrustReflash += EntrustMonitorRegion_OnFutuEntrustReflash;
            }

            return !response.HasError;
        }

        /// <summary>
        /// 股票撤单。
        /// 撤单失败时重新查询股票委托并刷新
        /// </summary>
        /// <returns><c>true</c>, if with draw was stocked, <c>false</c> otherwise.</returns>
        /// <param name="entrust">Entrust.</param>
        public bool DoStockWithDraw(OTGroupEntrustInfo entrust)
        {
            var request = new StockWithdrawEntrustRequest();
            // A non-numeric EntrustNo parses to 0 and is still sent as a cancel request.
            int.TryParse(entrust.EntrustNo, out int entrustNo);
            request.EntrustNo = entrustNo;
            request.Code = entrust.EntrustCode;
            request.ModelID = "";

            var response = SELLAFENContext.EntrustData.StockWithdraw(request,
                new TriggerInfos(_optionGroupTrade.GetAccount(OptionGroupAccountType.Stock))
                { ModelId = "", StrategyID = "10002", TriggerId = "30001", TriggerInfo = "组合交易单腿交易" });

            if (response.HasError)
            {
                AddLog(string.Format("{0}~撤单报错{1},状态{2},错误{3}", entrust.EntrustNo, entrust.EntrustCode,
                    EnumHelper.GetDescription(entrust.EntrustStatus), response.ErrorInfo), HSLogLevel.Warn);
                // Same refresh-on-failure sequence as the futures cancel, applied to the stock
                // entrusts.
                _optionGroupTrade.EntrustMonitorRegion.OnStockEntrustReflash -= EntrustMonitorRegion_OnStockEntrustReflash;
                _optionGroupTrade.EntrustMonitorRegion.QueryStockEntrusts();
                StockEntrustReflash();
                _optionGroupTrade.EntrustMonitorRegion.OnStockEntrustReflash += EntrustMonitorRegion_OnStockEntrustReflash;
            }

            return !response.HasError;
        }

        /// <summary>
        /// 期权撤单。
        /// 没有委托编号时视为撤单成功，撤单失败时重新查询期权委托并刷新
        /// </summary>
        /// <returns><c>true</c>, if with draw was optioned, <c>false</c> otherwise.</returns>
        /// <param name="entrust">Entrust.</param>
        public bool DoOptionWithDraw(OTGroupEntrustInfo entrust)
        {
            var request = new StockOptionWithdrawRequest();            
            int.TryParse(entrust.EntrustNo, out int entrustNo);
            request.EntrustNo = entrustNo;
            // No entrust number means no exchange order to cancel, so it returns true without any
            // request. DoWithDraw counts this as a successful withdraw and increments
            // WithDrawedTimes.
            if (request.EntrustNo == 0)
                return true;
            request.ExchangeType = entrust.ExchangeType;
            request.ModelID = "";
            request.Account = _optionGroupTrade.GetAccount(OptionGroupAccountType.Option).AccountID;
            request.Code = entrust.EntrustCode;
            var response = _optionGroupTrade.DataApi.StockOptionWithdrawEntrust(request);

            if (response.HasError)
            {
                AddLog(string.Format("{0}~撤单报错{1},状态{2},错误{3}", entrust.EntrustNo, entrust.EntrustCode,
                    EnumHelper.GetDescription(entrust.EntrustStatus), response.ErrorInfo), HSLogLevel.Warn);
                // Unlike the futures and stock cancels, the handler is re-attached before
                // QueryOptionEntrusts runs, so a refresh raised by the query can also reach
                // EntrustMonitorRegion_OnStockOptionEntrustReflash.
                _optionGroupTrade.EntrustMonitorRegion.OnStockOptionEntrustReflash -= EntrustMonitorRegion_OnStockOptionEntrustReflash;
                _optionGroupTrade.EntrustMonitorRegion.OnStockOptionEntrustReflash += EntrustMonitorRegion_OnStockOptionEntrustReflash;
                _optionGroupTrade.EntrustMonitorRegion.QueryOptionEntrusts();
                OptionEntrustReflash();
            }

            return !response.HasError;
        }

        /// <summary>
        /// 执行撤单
        /// </summary>
        /// <param name="groupID"></param>
        public void DoAutoWithDraw(int groupID)
        {
            // Queued automatic withdraw for one group ID. Only sums with AutoReEntrust set are
            // considered.
            EventQueue.AddEvent(6, null, p =>
            {
                // Sums that have hit the withdraw limit, marked NotAllowedWithDraw, are excluded
                // here. They still count in the wider list below, which decides whether to check
                // exposure.
                var groupTradeSums = GroupSumInfos
                    .Where(code => code.AutoReEntrust && code.GroupID == groupID && (!code.NotAllowedWithDraw))
                    .ToList();
                var groupTradeSum = GroupSumInfos
                    .Where(code => code.AutoReEntrust && code.GroupID == groupID).ToList();

                // When at least one sum can be withdrawn, each gets a time-checked withdraw with
                // re-entrust. Otherwise every group item with this ID re-checks its exposure,
                // since ToList never returns null.
                if (groupTradeSums != null && groupTradeSums.Count() != 0)
                {
                    foreach (var sum in groupTradeSums)
                    {
                        DoWithDraw(sum, true, true);
                    }
                }
                else if (groupTradeSum != null) //没有可撤的单，检查敞口
                {
                    // The group monitor is read from the container on each run. Its items are
                    // compared to groupID after an int cast of their GroupID.
                    var groupMonitorRegion = (Container as OptionGroupTrade).GroupMonitorRegion;
                    var groupitems = groupMonitorRegion?.GroupManager.GroupsList
                        .Where(item => (int)item.GroupID == groupID).ToList();

                    if (groupitems != null)
                    {
                        foreach (var groupitem in groupitems)
                        {
                            groupitem.AutoTradeMonitorGroup.CheckExprosure();
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 交易单撤单。
        /// 期权/期货单完全成交后，不进行撤单过程。
        /// 一定撤单时间内不进行重复的撤单过程。
        /// 撤单补单次数在一定范围内不再重复进行重报。
        /// </summary>
        /// <param name="groupTradeSum">Group trade sum.</param>
        /// <param name="autoReEntrust">If set to <c>true</c> auto re entrust.设置是否可以重报</param>
        /// <param name="checkTime">If set to <c>true</c> check time.是否检查重撤默认值：否</param>
        /// <param name="maxWithDrawTimesRestricted">达到最大的重撤次数后不再执行撤单 不标记。 标记表示 明确需要重报（仅仅撤单用途选false）</param>
        public void DoWithDraw(OTGroupTradeSum groupTradeSum, bool autoReEntrust, bool checkTime, bool maxWithDrawTimesRestricted = true)
        {
            // Walks every leg's cancellable entrusts. The flags control three things: whether the
            // cancelled remainder is re-sent later, whether recently touched legs wait, and
            // whether the per-leg withdraw limit applies.
            var groupCodes = groupTradeSum.OTGroupTradeCodes;
            if (groupCodes != null)
            {
                foreach (var code in groupCodes)
                {
                    // The list is snapshotted first, because successful re-entrusts elsewhere add
                    // to OTGroupEntrustInfos. The CanWithDraw check is repeated per item in case a
                    // status changed in the meantime.
                    var entrusts = code.OTGroupEntrustInfos.Where(p => p.CanWithDraw()).ToList();

                    foreach (var entrust in entrusts)
                    {
                        if (!entrust.CanWithDraw())
                        {
                            continue;
                        }

                        // The wait time depends on the leg. Option legs use OptionReEntrustTime;
                        // underlying legs use FutuReEntrustTime on a futures account and
                        // StockReEntrustTime otherwise.
                        if (checkTime)
                        {
                            var nowTime = System.Environment.TickCount;
                            var ReEntrustTimeOut = _optionGroupTrade.commonParam.OptionReEntrustTime; //默认在撤单补单时间以上再进行撤单

                            if (code.CodeType == OptionGroupCodeType.UnderlyingCode)
                            {
                                if (entrust.AccountType == OptionGroupAccountType.Futu)
                                {
                                    ReEntrustTimeOut = _optionGroupTrade.commonParam.FutuReEntrustTime;
                                }
                                else
                                {
                                    ReEntrustTimeOut = _optionGroupTrade.commonParam.StockReEntrustTime;
                                }
                            }

                            // Uses Environment.TickCount differences. Example: last withdraw at
                            // 10000, now 12500 and a timeout of 3000 gives 2500 < 3000, so the
                            // entrust is skipped this round.
                            if ((nowTime - code.LastWithDrawTime) < ReEntrustTimeOut)
                            {
                                continue;
                            }
                        }

                        if (maxWithDrawTimesRestricted)
                        {
                            // Once any leg reaches its withdraw limit, the whole sum is marked
                            // NotAllowedWithDraw and the method returns. Later legs in the sum are
                            // not processed on this call.
                            if (code.MaxWithDrawAdnReEntrustTimes <= code.WithDrawedTimes)
                            {
                                groupTradeSum.NotAllowedWithDraw = true;
                                return;
                            }
                        }

                        switch (entrust.AccountType)
                        {
                            case OptionGroupAccountType.Futu:
                                {
                                    if (DoFutuWithDraw(entrust))
                                    {
                                        // A successful cancel stores the re-entrust choice on the
                                        // entrust itself. When the cancel report arrives, the
                                        // reflash handler re-sends the remainder only if this flag
                                        // is set. The withdraw time and count are also updated,
                                        // and they feed the time check and the limit.
                                        entrust.AutoReEntrust = autoReEntrust;
                                        code.LastWithDrawTime = System.Environment.TickCount;
                                        code.WithDrawedTimes++;
                                    }
                                    break;
                                }
                            case OptionGroupAccountType.Stock:
                                {
                                    if (DoStockWithDraw(entrust))
                                    {
                                        entrust.AutoReEntrust = autoReEntrust;
                                        code.LastWithDrawTime = System.Environment.TickCount;
                                        code.WithDrawedTimes++;
                                    }
                                    break;
                                }
                            case OptionGroupAccountType.Option:
                                {
                                    if (DoOptionWithDraw(entrust))
                                    {
                                        entrust.AutoReEntrust = autoReEntrust;
                                        code.LastWithDrawTime = System.Environment.TickCount;
                                        code.WithDrawedTimes++;
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 对绑定补单
        /// </summary>
        /// <param name="groupTradeSum"></param>
        public void DoReEntrust(OTGroupTradeSum groupTradeSum)
        {
            // Re-sends at most one entrust per leg: the first one with a positive re-entrust
            // amount. The new entrust is appended, so later reports can match it.
            var groupCodes = groupTradeSum.OTGroupTradeCodes;
            if (groupCodes != null)
            {
                foreach (var code in groupCodes)
                {
                    var entrust = code.OTGroupEntrustInfos.FirstOrDefault(p => p.GetReEntrustAmount() > 0);
                    if (null != entrust)
                    {
                        OTGroupEntrustInfo orderNew = null;
                        if (DoReEntrust(code.CodeType, entrust, code.GroupCodeInfo, out orderNew))
                        {
                            code.OTGroupEntrustInfos.Add(orderNew);
                            code.LastEntrustPrice = orderNew.EntrustPrice;
                            code.LastWithDrawTime = System.Environment.TickCount;
                        }
                        else
                        {
                            // A single failed re-send marks the whole sum Error and halts all
                            // automatic trading. The legs after it are not re-sent.
                            groupTradeSum.ArbStatus = OptionGroupArbStatus.Error;
                            StopAllAutoTrade();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dos the futu re entrust.
        /// </summary>
        /// <returns>The new entrust, or <c>null</c> if it failed.</returns>
        /// <param name="codeType">Code type.</param>
        /// <param name="entrust">Entrust.</param>
        /// <param name="groupCodeInfor"></param>
        public OTGroupEntrustInfo DoReFutuEntrust(OptionGroupCodeType codeType, OTGroupEntrustInfo entrust, OTGroupCode groupCodeInfor)
        {
            // Re-sends one futures entrust's remainder. It repeats the trading-phase gate, prices
            // from current handicap settings, and records a new entrust carrying the new order
            // keys.
            if (GetOneOptionStatus(groupCodeInfor) == null)
            {
                return null;
            }

            // GetReEntrustAmount gives the quantity to send again. The reflash handlers only call
            // this when it is positive.
            var amount = entrust.GetReEntrustAmount();
            var quote = groupCodeInfor.GroupSnap;
            if (quote == null)
            {
                AddLog("代码" + entrust.EntrustCode + "没有最新行情数据，不能重报", HSLogLevel.Info);
                return null;
            }
            double price = 0.0f;
            // The handicap settings are chosen by leg type and by the original entrust's side.
            // Underlyings use the futures settings, options use the option settings, and both use
            // the PriceTick stored on the entrust.
            if (codeType == OptionGroupCodeType.UnderlyingCode)
            {
                var offsetType = entrust.BSDirection == EntrustBS.Buy
                    ? _optionGroupTrade.commonParam.FutuBuyPriceOffset
                    : _optionGroupTrade.commonParam.FutuSellPriceOffset;
                FutureHandicap handicap = entrust.BSDirection == EntrustBS.Buy
                    ? _optionGroupTrade.commonParam.FutuBuyHandicap
                    : _optionGroupTrade.commonParam.FutuSellHandicap;
                price = QuoteHelper.GetFutuHandicapPrice(quote, handicap, entrust.BSDirection,
                    OffsetType.BasePrice, offsetType, entrust.PriceTick);
            }
            else
            {
                var offsetType = entrust.BSDirection == EntrustBS.Buy
                    ? _optionGroupTrade.commonParam.OptionBuyPriceOffset
                    : _optionGroupTrade.commonParam.OptionSellPriceOffset;
                Handicap optionhandicap = entrust.BSDirection == EntrustBS.Buy
                    ? _optionGroupTrade.commonParam.OptionBuyHandicap
                    : _optionGroupTrade.commonParam.OptionSellHandicap;
                price = QuoteHelper.GetHandicapPrice(quote, optionhandicap, entrust.BSDirection, OffsetType.BasePrice,
                    offsetType, entrust.PriceTick);
            }

            QuoteHelper.CorrectPrice(quote, ref price);

            // The old entrust's side and open/close flag are reused, so a CloseToday or Close
            // chosen at creation carries over to the re-send.
            var response = DoFutuEntrust(entrust.EntrustCode, entrust.ExchangeType, entrust.BSDirection,
                entrust.OCDirection, price, amount);

            if (response.HasError)
            {
                AddLog("代码" + entrust.EntrustCode + "重报失败," + response.ErrorInfo, HSLogLevel.Info);
                return null;
            }

            // The old entrust is marked ReEntrusted and loses AutoReEntrust, so a later report for
            // it does not trigger a second re-send.
            entrust.ReEntrusted = true;
            entrust.AutoReEntrust = false;
            // The new entrust takes the new FrontId, SessionId and OrderRef, because futures
            // reports and cancels are matched on those.
            var orderItem = new OTGroupEntrustInfo
            {
                GroupTradeID = entrust.GroupTradeID,
                EntrustCode = entrust.EntrustCode,
                ExchangeType = entrust.ExchangeType,
                FrontId = response.FrontId,
                SessionId = response.SessionId,
                OrderRef = response.OrderRef,
                EntrustAmount = amount,
                EntrustStatus = response.EntrustStatus,
                EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd")),
                EntrustPrice = price,
                BSDirection = entrust.BSDirection,
                OCDirection = entrust.OCDirection,
                PriceTick = entrust.PriceTick,
                AccountType = entrust.AccountType,
            };                        
            
            return orderItem;
        }

        /// <summary>
        /// Dos the option re entrust.
        /// </summary>
        /// <returns>The new entrust, or <c>null</c> if it failed.</returns>
        /// <param name="entrust">Entrust.</param>
        /// <param name="groupcode"></param>
        public OTGroupEntrustInfo DoReOptionEntrust(OTGroupEntrustInfo entrust, OTGroupCode groupcode)
        {
            // Option re-send with the same phase gate and quote requirement as the futures one.
            // The price uses the option handicap settings for the original side.
            if (GetOneOptionStatus(groupcode) == null)
            {
                return null;
            }

            var amount = entrust.GetReEntrustAmount();
            var quote = groupcode.GroupSnap;
            if (quote == null)
            {
                AddLog("代码" + entrust.EntrustCode + "没有最新行情数据，不能重报", HSLogLevel.Info);
                return null;
            }
            double price = 0.0f;
            var offsetType = entrust.BSDirection == EntrustBS.Buy
                ? _optionGroupTrade.commonParam.OptionBuyPriceOffset
                : _optionGroupTrade.commonParam.OptionSellPriceOffset;
            Handicap optionhandicap = entrust.BSDirection == EntrustBS.Buy
                ? _optionGroupTrade.commonParam.OptionBuyHandicap
                : _optionGroupTrade.commonParam.OptionSellHandicap;
            price = QuoteHelper.GetHandicapPrice(quote, optionhandicap, entrust.BSDirection, OffsetType.BasePrice,
                offsetType, entrust.PriceTick);
            QuoteHelper.CorrectPrice(quote, ref price);
            var response = DoOptionEntrust(entrust.EntrustCode, entrust.ExchangeType, entrust.BSDirection,
                entrust.OCDirection, price, amount);

            if (response.HasError)
            {
                AddLog("代码" + entrust.EntrustCode + "重报失败," + response.ErrorInfo, HSLogLevel.Info);
                return null;
            }

            // As with futures, the original entrust is retired from automatic re-sending once a
            // replacement is accepted.
            entrust.ReEntrusted = true;
            entrust.AutoReEntrust = false;
            var orderItem = new OTGroupEntrustInfo
            {
                EntrustNo = response.EntrustNo.ToString(),
                GroupTradeID = entrust.GroupTradeID,
                EntrustCode = entrust.EntrustCode,
                ExchangeType = entrust.ExchangeType,
                EntrustAmount = amount,
                EntrustStatus = response.EntrustStatus,
                EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd")),
                EntrustPrice = price,
                BSDirection = entrust.BSDirection,
                OCDirection = entrust.OCDirection,
                PriceTick = entrust.PriceTick,
                AccountType = entrust.AccountType,
            };
            

            return orderItem;
        }

        /// <summary>
        /// Dos the stock re entrust.
        /// </summary>
        /// <returns>The new entrust, or <c>null</c> if it failed.</returns>
        /// <param name="entrust">Entrust.</param>
        /// <param name="groupcode"></param>
        public OTGroupEntrustInfo DoReStockEntrust(OTGroupEntrustInfo entrust, OTGroupCode groupcode)
        {
            var amount = entrust.GetReEntrustAmount();

            // Stock remainders under 100 are not re-sent. For example, 250 remaining goes out
            // while 60 is rejected, and the caller then marks the sum Error.
            if (amount < 100)
            {
                AddLog("代码" + entrust.EntrustCode + "数量不够100,发送错误", HSLogLevel.Info);
                return null;
            }

            var quote = groupcode.GroupSnap;
            if (quote == null)
            {
                AddLog("代码" + entrust.EntrustCode + "没有最新行情数据，不能重报", HSLogLevel.Info);
                return null;
            }
            double price = 0;
            var offsetType = entrust.BSDirection == EntrustBS.Buy
                ? _optionGroupTrade.commonParam.StockBuyPriceOffset
                : _optionGroupTrade.commonParam.StockSellPriceOffset;
            Handicap stockhandicap = entrust.BSDirection == EntrustBS.Buy
                ? _optionGroupTrade.commonParam.StockBuyHandicap
                : _optionGroupTrade.commonParam.StockSellHandicap;
            price = QuoteHelper.GetHandicapPrice(quote, stockhandicap, entrust.BSDirection, OffsetType.BasePrice,
                offsetType, entrust.PriceTick);

            QuoteHelper.CorrectPrice(quote, ref price);

            // Unlike the first stock order, the re-send takes the exchange from the snapshot's
            // MarketCode. There is no trading-phase check on this path.
            var response = DoStockEntrust(entrust.EntrustCode, quote.MarketCode, entrust.BSDirection,
                price, amount);

            if (response.HasError)
            {
                AddLog("代码" + entrust.EntrustCode + "重报失败," + response.ErrorInfo, HSLogLevel.Info);
                return null;
            }

            entrust.ReEntrusted = true;
            entrust.AutoReEntrust = false;
            // Status is set locally to EntrustSended, and the new EntrustNo string is what
            // StockEntrustReflash matches against.
            var orderItem = new OTGroupEntrustInfo
            {
                EntrustNo = response.EntrustNo.ToString(),
                GroupTradeID = entrust.GroupTradeID,
                EntrustCode = entrust.EntrustCode,
                ExchangeType = entrust.ExchangeType,
                EntrustAmount = amount,
                EntrustStatus = EntrustStatus.EntrustSended,
                EntrustDate = int.Parse(DateTime.Now.ToString("yyyyMMdd")),
                EntrustPrice = price,
                BSDirection = entrust.BSDirection,
                OCDirection = entrust.OCDirection,
                PriceTick = entrust.PriceTick,
                AccountType = entrust.AccountType,
            };
            

            return orderItem;
        }


        /// <summary>
        /// 重报单
        /// </summary>
        /// <param name="codeType">Code type.</param>
        /// <param name="entrust">Entrust.</param>
        /// <param name="groupCodeInfo"></param>
        /// <param name="newEntrust">New entrust.</param>
        public bool DoReEntrust(OptionGroupCodeType codeType, OTGroupEntrustInfo entrust, OTGroupCode groupCodeInfo, out OTGroupEntrustInfo newEntrust)
        {
            newEntrust = null;

            // Dispatches by account type, and an unknown type yields false. The out value is null
            // whenever false is returned.
            switch (entrust.AccountType)
            {
                case OptionGroupAccountType.Futu:
                    newEntrust = DoReFutuEntrust(codeType, entrust, groupCodeInfo);
                    break;
                case OptionGroupAccountType.Option:
                    newEntrust = DoReOptionEntrust(entrust, groupCodeInfo);
                    break;
                case OptionGroupAccountType.Stock:
                    newEntrust = DoReStockEntrust(entrust, groupCodeInfo);
                    break;
                default:
                    break;
            }

            if (null != newEntrust)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Dos the futu entrust.
        /// </summary>
        /// <returns>The futu entrust.</returns>
        /// <param name="contractCode">Stock code.</param>
        /// <param name="exchangeType">Exchange type.</param>
        /// <param name="entrustBS">Entrust.</param>
        /// <param name="futuDirection">Futu direction.</param>
        /// <param name="entrustPrice">Entrust price.</param>
        /// <param name="entrustAmount">Entrust amount.</param>
        public FutureEntrustResponse DoFutuEntrust(string contractCode, string exchangeType, EntrustBS entrustBS,
            FuturesDirection futuDirection, double entrustPrice, int entrustAmount)
        {
            // Builds a futures order request with an empty ModelID and sends it with trigger
            // information tied to the futures account from the container.
            var entrust = new FutureEntrustRequest();
            entrust.ContractCode = contractCode;
            entrust.EntrustAmount = entrustAmount;
            entrust.ExchangeType = exchangeType;
            entrust.EntrustBS = entrustBS;
            entrust.FuturesDirection = futuDirection;
            entrust.EntrustPrice = entrustPrice;
            entrust.ModelID = "";

            return SELLAFENContext.EntrustData.FutuEntrust(entrust,
                new TriggerInfos(_optionGroupTrade.GetAccount(OptionGroupAccountType.Futu))
                { ModelId = "", StrategyID = "10003", TriggerId = "30001", TriggerInfo = "组合交易撤补合约单腿下单" }, true);
        }

        /// <summary>
        /// Dos the stock entrust.
        /// </summary>
        /// <returns>The stock entrust.</returns>
        /// <param name="stockCode">Stock code.</param>
        /// <param name="exchangeType">Exchange type.</param>
        /// <param name="entrustBS">Entrust.</param>
        /// <param name="entrustPrice">Entrust price.</param>
        /// <param name="entrustAmount">Entrust amount.</param>
        public StockEntrustResponse DoStockEntrust(string stockCode, string exchangeType, EntrustBS entrustBS, double entrustPrice, int entrustAmount)
        {
            // Stock order request. It has no open/close field, which is why CreateStockItem maps
            // direction only into its own records.
            var entrust = new StockEntrustRequest();
            entrust.StockCode = stockCode;
            entrust.ExchangeType = exchangeType;
            entrust.EntrustBS = entrustBS;
            entrust.EntrustPrice = entrustPrice;
            entrust.EntrustAmount = entrustAmount;
            entrust.ModelID = "";

            return SELLAFENContext.EntrustData.StockEntrust(entrust,
                new TriggerInfos(_optionGroupTrade.GetAccount(OptionGroupAccountType.Stock))
                { ModelId = "", StrategyID = "10004", TriggerId = "30001", TriggerInfo = "组合交易撤补合约单腿下单" }, true);
        }

        /// <summary>
        /// Dos the option entrust.
        /// </summary>
        /// <returns>The option entrust.</returns>
        /// <param name="optionCode">Option code.</param>
        /// <param name="exchangeType">Exchange type.</param>
        /// <param name="entrustBS">Entrust.</param>
        /// <param name="ocDirection">Oc direction.</param>
        /// <param name="entrustPrice">Entrust price.</param>
        /// <param name="entrustAmount">Entrust amount.</param>
        public StockOptionEntrustResponse DoOptionEntrust(string optionCode, string exchangeType, EntrustBS entrustBS, FuturesDirection ocDirection, double entrustPrice, int entrustAmount)
        {
            // Stock option order request. FuturesDirection is passed as EntrustOC, and the trigger
            // info also names the Option account type.
            var entrust = new StockOptionEntrustRequest();
            entrust.OptionCode = optionCode;
            entrust.EntrustAmount = entrustAmount;
            entrust.ExchangeType = exchangeType;
            entrust.EntrustBS = entrustBS;
            entrust.EntrustOC = ocDirection;
            entrust.ModelID = "";
            entrust.EntrustPrice = entrustPrice;

            return SELLAFENContext.EntrustData.StockOptionEntrust(entrust,
                new TriggerInfos(_optionGroupTrade.GetAccount(OptionGroupAccountType.Option))
                { ModelId = "", StrategyID = "10005", TriggerId = "30001", TriggerInfo = "组合交易撤补合约单腿下单", AccountType = OptionGroupAccountType.Option }, true);
        }

        /// <summary>
        /// Save this instance.
        /// </summary>
        public void Save()
        {
            // The file name is fixed and the folder comes from the stock account's root path, so
            // each stock account keeps its own saved monitor state. Any exception while saving is
            // swallowed.
            try
            {
                var qc = (QCControl)Container;
                var accountID = qc.GetAccount(OptionGroupAccountType.Stock).AccountID;
                var path = Path.Combine(qc.GetRootPath(accountID), "OTGroupTradeMonitor.json");
                JsonHelper.Save(this, path);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Exports the file.
        /// </summary>
        /// <param name="path">Path.</param>
        private void SaveToFile(string path)
        {
            var qc = (QCControl)Container;
            try
            {
                // The target folder is created if it is missing. FileMode.Create replaces any
                // existing file.
                var fileInfo = new FileInfo(path);
                if (!fileInfo.Directory.Exists)
                {
                    fileInfo.Directory.Create();
                }

                using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    using (var streamWriter = new StreamWriter(fs, Encoding.UTF8))
                    {
                        // Fourteen tab-separated columns. The header order must match the value
                        // order in the row format below.
                        var header = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}",
                            "组合名称",
                            "交易编号",
                            "交易方向",
                            "交易数量",
                            "交易下单",
                            "交易成交",
                            "真实数量",
                            "期权数量",
                            "标的数量",
                            "成本",
                            "交易状态",
                            "交易来源",
                            "触发阀值",
                            "交易时间");
                        streamWriter.WriteLine(header);

                        // One row per sum in display order, newest first. The enums are written
                        // through their descriptions.
                        foreach (var tradeCodeItem in GroupSumInfos)
                        {
                            var line = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}",
                               tradeCodeItem.GroupName,
                               tradeCodeItem.GroupTradeID,
                               EnumHelper.GetDescription(tradeCodeItem.GroupOCDirection),
                                tradeCodeItem.GroupAmount,
                               tradeCodeItem.EntrustNum,
                               tradeCodeItem.BusinessNum,
                                 tradeCodeItem.CallBusinessAmount,
                                tradeCodeItem.PutBusinessAmount,
                                tradeCodeItem.SubjectBusinessAmount,
                                tradeCodeItem.BeforeThreshold,
                                EnumHelper.GetDescription(tradeCodeItem.ArbStatus),
                                EnumHelper.GetDescription(tradeCodeItem.TradeType),
                                tradeCodeItem.TriggerName,
                                tradeCodeItem.EntrustTime);
                            streamWriter.WriteLine(line);
                        }
                    }
                }

                qc.MessageBox.Show(string.Format("文件{0}{1}", path, "已成功保存到本地", "温馨提示", MessageBoxButton.OK,
                    MessageBoxImage.Exclamation));
            }
            catch (IOException)
            {
                // An IOException is reported to the user as the file being open elsewhere. Other
                // exceptions are only logged.
                qc.MessageBox.Show(string.Format("文件{0}{1}", path, "已正在被打开，保存失败。如需保存请先关闭这个文件", "温馨提示",
                    MessageBoxButton.OK, MessageBoxImage.Error));
            }
            catch (Exception exception)
            {
                UcfContext.LogException(exception);
            }
        }

        /// <summary>
        /// 专门处理期货
        /// </summary>
        /// <param name="c">C.</param>
        private void FuturesEntrustReflashCallBack(FutureEntrustQueryResponse c)
        {
            // A null report is dropped. Otherwise the report's Clone() result, not the report
            // itself, is queued, and the queue later calls FuturesEntrustReflash(OEventItem),
            // which unpacks it from ParamInfo.
            if (null == c)
            {
                return;
            }

            var temp = c.Clone();
            EventQueue.AddEvent(1, temp, p =>
            {
                FuturesEntrustReflash(p);
            });
        }

        /// <summary>
        /// 专门处理股票
        /// </summary>
        /// <param name="c">C.</param>
        private void StockEntrustReflashCallBack(StockEntrustQueryResponse c)
        {
            // Same queued handoff for stock entrust reports.
            if (null == c)
            {
                return;
            }

            var temp = c.Clone();
            EventQueue.AddEvent(1, temp, p =>
            {
                StockEntrustReflash(p);
            });
        }

        /// <summary>
        /// 专门处理股票期权
        /// </summary>
        /// <param name="c">C.</param>
        private void OptionEntrustReflashCallBack(OptionEntrustItem c)
        {
            // Same queued handoff for stock option entrust reports.
            if (null == c)
            {
                return;
            }

            var temp = c.Clone();
            EventQueue.AddEvent(1, temp, p =>
            {
                OptionEntrustReflash(p);
            });
        }

        /// <summary>
        /// Stock entrust monitor region on stock entrust reflash.
        /// </summary>
        /// <param name="c">C.</param>
        private void EntrustMonitorRegion_OnStockEntrustReflash(List<StockEntrustQueryResponse> c)
        {
            // The monitor region's list refreshes ignore the passed list and re-read the region's
            // current entrusts instead.
            StockEntrustReflash();
        }

        /// <summary>
        /// Futus the enrtust monitor region_ on futu entrust reflash.
        /// </summary>
        /// <param name="c">C.</param>
        private void EntrustMonitorRegion_OnFutuEntrustReflash(List<FutureEntrustQueryResponse> c)
        {
            FuturesEntrustReflash();
        }

         /// <summary>
        /// 股票期权委托刷新
        /// </summary>
        /// <param name="c">C.</param>
        private void EntrustMonitorRegion_OnStockOptionEntrustReflash(List<OptionEntrustItem> c)
        {
            OptionEntrustReflash();
        }

        /// <summary>
        /// Gets the one option status.
        /// </summary>
        /// <returns>The one option status.</returns>
        /// <param name="groupcode">Groupcode.</param>
        public OTGroupEntrustInfo GetOneOptionStatus(OTGroupCode groupcode)
        {
            // A missing GroupSnap skips the trading phase check.
            if (groupcode.GroupSnap?.Tradingphasecode != null)
            {
                // A null or empty phase list lets the leg through. Otherwise the same phase codes
                // as in DoGroupEntrust reject it, each with a log line.
                var tradingphases = OptionHelper.GetOptionTradeStatus(groupcode.GroupSnap.Tradingphasecode);

                if (tradingphases != null && tradingphases.Count > 0)
                {
                    // 只有连续竞买 
                    if (tradingphases[0] == "START")
                    {
                        AddLog(string.Format("{0}非连续竞价，无法交易。", groupcode.GroupCode),HSLogLevel.Info);
                        return null;
                    }

                    // 白天收市
                    if (tradingphases[0] == "CLOSE")
                    {
                        AddLog(string.Format("{0}非连续竞价，无法交易。", groupcode.GroupCode), HSLogLevel.Info);
                        return null;
                    }

                    // 夜盘收市
                    if (tradingphases[0] == "NIGHTEND")
                    {
                        AddLog(string.Format("{0}非连续竞价，无法交易。", groupcode.GroupCode), HSLogLevel.Info);
                        return null;
                    }

                    // 盘中集合竞价 
                    if (tradingphases[1] == "C")
                    {
                        AddLog(string.Format("{0}非连续竞价，无法交易。", groupcode.GroupCode), HSLogLevel.Info);
                        return null;
                    }

                    // 非交易时段
                    if (tradingphases[2] == "Z")
                    {
                        AddLog(string.Format("{0}非连续竞价，无法交易。", groupcode.GroupCode),HSLogLevel.Info);
                        return null;
                    }

                    // 熔断集合竞价
                    if (tradingphases[2] == "m")
                    {
                        AddLog(string.Format("{0}非连续竞价，无法交易。", groupcode.GroupCode), HSLogLevel.Info);
                        return null;
                    }

                    // 熔断结束
                    if (tradingphases[2] == "M")
                    {
                        AddLog(string.Format("{0}非连续竞价，无法交易。", groupcode.GroupCode), HSLogLevel.Info);
                        return null;
                    }

                    // 熔断连续竞价到收市
                    if (tradingphases[2] == "c")
                    {
                        AddLog(string.Format("{0}非连续竞价，无法交易。", groupcode.GroupCode), HSLogLevel.Info);
                        return null;
                    }

                    // 盘后交易
                    if (tradingphases[2] == "U")
                    {
                        AddLog(string.Format("{0}非连续竞价，无法交易。", groupcode.GroupCode), HSLogLevel.Info);
                        return null;
                    }

                    // 盘后停牌
                    if (tradingphases[3] == "E")
                    {
                        AddLog(string.Format("{0}非连续竞价，无法交易。", groupcode.GroupCode), HSLogLevel.Info);
                        return null;
                    }
                }
            }

            // The new empty OTGroupEntrustInfo only marks the leg as tradable; callers check just
            // for non-null.
            return new OTGroupEntrustInfo();
        }


        /// <summary>
        /// Raises the init event.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            // base.SetContainer must run first, because the cast and every call below read
            // Container.
            base.SetContainer(container);

            _optionGroupTrade = (OptionGroupTrade)Container;

            // Reconciles the loaded sums with the entrusts currently known to the monitor region,
            // then demotes unfinished price-condition sums to manual.
            AccountHoldFlush();
            ResetPriceConditionTradeType();

            // Each handler is removed before it is added, so calling SetContainer more than once
            // does not subscribe twice.
            var groupMonitorRegion = ((OptionGroupTrade)container).EntrustMonitorRegion;
            groupMonitorRegion.OnStockEntrustReflash -= EntrustMonitorRegion_OnStockEntrustReflash;
            groupMonitorRegion.OnFutuEntrustReflash -= EntrustMonitorRegion_OnFutuEntrustReflash;
            groupMonitorRegion.OnStockOptionEntrustReflash -= EntrustMonitorRegion_OnStockOptionEntrustReflash;
            groupMonitorRegion.OnStockEntrustReflash += EntrustMonitorRegion_OnStockEntrustReflash;
            groupMonitorRegion.OnFutuEntrustReflash += EntrustMonitorRegion_OnFutuEntrustReflash;
            groupMonitorRegion.OnStockOptionEntrustReflash += EntrustMonitorRegion_OnStockOptionEntrustReflash;
            
            // The group monitor's automation status drives this region's three auto flags through
            // IsAutoStartChange.
            _optionGroupTrade.GroupMonitorRegion.OnAutoGroupTradeMonitorStatusUpdate -= IsAutoStartChange;
            _optionGroupTrade.GroupMonitorRegion.OnAutoGroupTradeMonitorStatusUpdate += IsAutoStartChange;
        }

        /// <summary>
        /// Determines whether this instance is export command enable.
        /// </summary>
        /// <returns><c>true</c> if this instance is export command enable; otherwise, <c>false</c>.</returns>
        private bool ExportCommandEnable()
        {
            // Export and summary are enabled only when there is at least one sum.
            return GroupSumInfos != null && GroupSumInfos.Count > 0;
        }

        private bool SummaryCommandEnable()
        {
            return GroupSumInfos != null && GroupSumInfos.Count > 0;
        }

        /// <summary>
        /// Clears the sums, persists the empty state, and resets MaxGroupTradeID to 0. That setting
        /// is saved as well, so trade IDs restart after a clear.
        /// </summary>
        private void ClearEntrustFromControls()
        {
            GroupSumInfos.Clear();
            Save();
            _optionGroupTrade.commonParam.MaxGroupTradeID = 0;
            ((Setting)_optionGroupTrade.commonParam).Save();
        }

        /// <summary>
        /// 监控各个交易标的监控是否启动
        /// </summary>
        /// <param name="c">C.</param>
        private void IsAutoStartChange(bool c)
        {
            // All three automation flags follow the same value.
            IsAutoStart = c;
            IsAutoComTwoStart = c;
            IsAutoStart_SubjectChange = c;
        }

        /// <summary>
        /// 停止所有自动交易
        /// </summary>
        private void StopAllAutoTrade()
        {
            // Delegates to the group monitor, so any leg failure in this region halts automatic
            // trading for all groups.
            _optionGroupTrade.GroupMonitorRegion.StopAllAutoTrade();
        }

        /// <summary>
        /// 未全部成交的条件单改为手动交易
        /// </summary>
        private void ResetPriceConditionTradeType()
        {
            // Price-condition sums that are not complete are switched to Manual. Since this runs
            // in SetContainer, reloaded conditional orders are not driven again as conditional
            // trades.
            var groupTradeSums = GroupSumInfos
                .Where(p => p.ArbStatus != OptionGroupArbStatus.All && p.TradeType == OptionGroupTradeType.PriceConditionMonitorType)
                .ToList();
            if (groupTradeSums != null)
            {
                foreach (var groupTradeSum in groupTradeSums)
                {
                    groupTradeSum.TradeType = OptionGroupTradeType.Manual;
                }
            }
        }

        public void SetAccount(Account account)
        {
            // The previous subscription for the same account type is cancelled first. An
            // unrecognised account type replaces nothing but is still subscribed below.
            switch (account.AccountType)
            {
                case OptionGroupAccountType.Stock:
                    //先删除上一次账号订阅
                    if (null != _stockAccount)
                    {
                        SELLAFENContext.EntrustData.CancelSubscriber(_stockAccount.AccountID, (IUpdateResponse)this, SubscriberLevel.Normal);
                    }
                    _stockAccount = account;
                    break;
                case OptionGroupAccountType.Futu:
                    //先删除上一次账号订阅
                    if (null != _futuAccount)
                    {
                        SELLAFENContext.EntrustData.CancelSubscriber(_futuAccount.AccountID, (IUpdateResponse)this, SubscriberLevel.Normal);
                    }
                    _futuAccount = account;
                    break;
                case OptionGroupAccountType.Option:
                    //先删除上一次账号订阅
                    if (null != _optionAccount)
                    {
                        SELLAFENContext.EntrustData.CancelSubscriber(_optionAccount.AccountID, (IUpdateResponse)this, SubscriberLevel.Normal);
                    }
                    _optionAccount = account;
                    break;
                default:
                    break;
            }
            // Registers this instance for entrust updates on the account. The updates arrive
            // through UpdateResponse.
            SELLAFENContext.EntrustData.AddSubscriber(account.AccountID, (IUpdateResponse)this, SubscriberLevel.Normal);
        }

        /// <summary>
        /// Updates the response stock.
        /// </summary>
        /// <param name="response">Response.</param>   
        public void UpdateResponse(QueryResponse response)
        {
            // Routes by runtime type to the matching callback. Types other than the three handled
            // here are ignored.
            if (response is StockEntrustQueryResponse)
            {
                StockEntrustReflashCallBack((StockEntrustQueryResponse)response);
                return;
            }

            if (response is FutureEntrustQueryResponse)
            {
                FuturesEntrustReflashCallBack((FutureEntrustQueryResponse)response);
                return;
            }

            if (response is OptionEntrustItem)
            {
                OptionEntrustReflashCallBack((OptionEntrustItem)response);
            }
        }

        /// <summary>
        /// 期货专用的订单状态刷新
        /// </summary>
        /// <param name="c">C.</param>
        private void FuturesEntrustReflash(FutureEntrustQueryResponse c)
        {
            // Applies one futures report to the matching recorded entrust. It stops at the first
            // entrust whose FrontId and OrderRef match, so one report updates at most one leg.
            var entrust = c;
            if (null == entrust)
            {
                return;
            }

            foreach (var item in GroupSumInfos)
            {
                foreach (var code in item.OTGroupTradeCodes)
                {

                    var entrustInfor = code.OTGroupEntrustInfos.FirstOrDefault(
                        e => e.AccountType == OptionGroupAccountType.Futu
                             && e.FrontId == entrust.FrontId && e.OrderRef == entrust.OrderRef);
                    if (null != entrustInfor)
                    {
                        #region 更新数据

                        // The status is stored before the completion check, so even a leg that is
                        // already complete keeps its entrust status current.
                        entrustInfor.EntrustStatus = entrust.EntrustStatus;

                        // A leg that is already complete takes no further fill accounting. This
                        // return also ends the search across all sums.
                        if (OptionGroupArbStatus.All == code.ArbStatus)
                        {
                            return;
                        }

                        var increaseAmount = 0;
                        // Fills are applied as a difference from the last seen cumulative amount,
                        // so a repeated report adds nothing. Example: 2 recorded and a report of 5
                        // add 3 to the leg.
                        if (entrustInfor.BusinessAmount < entrust.BusinessAmount)
                        {
                            increaseAmount = entrust.BusinessAmount - entrustInfor.BusinessAmount;
                            code.BusinessAmount += increaseAmount;
                            entrustInfor.BusinessAmount = entrust.BusinessAmount;

                            // Underlying fills add to the subject total, and option fills add to
                            // the call or put total by ContractType. An option leg without a
                            // ContractType adds to neither.
                            if (code.CodeType == OptionGroupCodeType.UnderlyingCode)
                            {
                                item.SubjectBusinessAmount += increaseAmount;
                            }
                            else if (code.ContractType.HasValue)
                            {
                                if (code.ContractType.GetValueOrDefault() == OptionType.Call)
                                {
                                    item.CallBusinessAmount += increaseAmount;
                                }
                                else
                                {
                                    item.PutBusinessAmount += increaseAmount;
                                }
                            }
                        }

                        // The exchange entrust number is copied onto the record, because
                        // DoFutuWithDraw sends it along with the futures keys.
                        entrustInfor.EntrustNo = entrust.EntrustNo;
                        // A leg counts once when it fills completely: it becomes All and
                        // BusinessNum goes up. When BusinessNum reaches EntrustNum, the whole sum
                        // becomes All.
                        if (code.BusinessAmount >= code.EntrustAmount)
                        {
                            code.ArbStatus = OptionGroupArbStatus.All;
                            item.BusinessNum += 1;
                            if (item.BusinessNum >= item.EntrustNum)
                            {
                                item.ArbStatus = OptionGroupArbStatus.All;
                            }
                        }
                        else if (entrustInfor.AutoReEntrust && entrustInfor.GetReEntrustAmount() > 0)
                        {
                            // Otherwise, when the entrust was cancelled with re-entrust requested
                            // and a remainder is left, it is re-sent at once. A failure marks the
                            // sum Error and stops automatic trading.
                            OTGroupEntrustInfo orderNew = null;
                            if (DoReEntrust(code.CodeType, entrustInfor, code.GroupCodeInfo, out orderNew))
                            {
                                code.OTGroupEntrustInfos.Add(orderNew);
                                code.LastWithDrawTime = Environment.TickCount;
                            }
                            else
                            {
                                item.ArbStatus = OptionGroupArbStatus.Error;
                                StopAllAutoTrade();
                            }
                        }


                        // Subscribers get the leg and the newly filled amount, and only when
                        // something new was filled.
                        if (null != OnGroupHoldUpdate && increaseAmount > 0)
                        {
                            OnGroupHoldUpdate(code, increaseAmount);
                        }

                        #endregion

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 期货专用的订单状态刷新
        /// </summary>
        private void FuturesEntrustReflash()
        {
            // Re-applies every futures entrust the monitor region currently holds. The
            // difference-based fill logic keeps reports that were already applied from counting
            // twice.
            var entrustItems = _optionGroupTrade.EntrustMonitorRegion.GetFutuEntrustInfos();
            if (null != entrustItems)
            {

                foreach (var item in entrustItems)
                {
                    FuturesEntrustReflash(item);
                }
            }
        }

        /// <summary>
        /// Stocks the enrtust monitor region_ on stock entrust reflash.
        /// </summary>
        /// <param name="c">C.</param>
        private void StockEntrustReflash(StockEntrustQueryResponse c)
        {
            var entrust = c;
            if (null == entrust)
            {
                return;
            }

            foreach (var item in GroupSumInfos)
            {
                foreach (var code in item.OTGroupTradeCodes)
                {
                    // Stock reports are matched by EntrustNo alone, as text.
                    var entrustInfor = code.OTGroupEntrustInfos.FirstOrDefault(e => e.AccountType == OptionGroupAccountType.Stock
                                                                                    && e.EntrustNo == entrust.EntrustNo.ToString());
                    if (null != entrustInfor)
                    {
                        #region 更新数据

                        entrustInfor.EntrustStatus = entrust.EntrustStatus;

                        if (OptionGroupArbStatus.All == code.ArbStatus)
                        {
                            return;
                        }

                        var increaseAmount = 0;
                        if (entrustInfor.BusinessAmount < entrust.BusinessAmount)
                        {
                            increaseAmount = entrust.BusinessAmount - entrustInfor.BusinessAmount;
                            code.BusinessAmount += increaseAmount;
                            entrustInfor.BusinessAmount = entrust.BusinessAmount;
                            // Stock legs add every fill to SubjectBusinessAmount, with no call or
                            // put split.
                            item.SubjectBusinessAmount += increaseAmount;
                        }

                        entrustInfor.EntrustNo = entrust.EntrustNo.ToString();
                        if (code.BusinessAmount >= code.EntrustAmount)
                        {
                            code.ArbStatus = OptionGroupArbStatus.All;
                            item.BusinessNum += 1;
                            if (item.BusinessNum >= item.EntrustNum)
                            {
                                item.ArbStatus = OptionGroupArbStatus.All;
                            }
                        }
                        else if (entrustInfor.AutoReEntrust && entrustInfor.GetReEntrustAmount() > 0)
                        {
                            OTGroupEntrustInfo orderNew = null;
                            if (DoReEntrust(code.CodeType, entrustInfor, code.GroupCodeInfo, out orderNew))
                            {
                                code.OTGroupEntrustInfos.Add(orderNew);
                                code.LastEntrustPrice = orderNew.EntrustPrice;
                                code.LastWithDrawTime = Environment.TickCount;
                            }
                            else
                            {
                                item.ArbStatus = OptionGroupArbStatus.Error;
                                StopAllAutoTrade();
                            }
                        }

                        if (null != OnGroupHoldUpdate && increaseAmount > 0)
                        {
                            OnGroupHoldUpdate(code, increaseAmount);
                        }

                        #endregion

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Stocks the enrtust monitor region_ on stock entrust reflash.
        /// </summary>
        private void StockEntrustReflash()
        {
            var entrustItems = _optionGroupTrade.EntrustMonitorRegion.GetStockEntrustInfos();
            if (null != entrustItems)
            {
                foreach (var item in entrustItems)
                {
                    StockEntrustReflash(item);
                }
            }
        }

        /// <summary>
        /// Options the enrtust monitor region_ on stock option entrust reflash.
        /// </summary>
        /// <param name="c">C.</param>
        private void OptionEntrustReflash(OptionEntrustItem c)
        {
            var entrust = c;
            if (null == entrust)
            {
                return;
            }

            foreach (var item in GroupSumInfos)
            {
                foreach (var code in item.OTGroupTradeCodes)
                {
                    // Option reports are matched by EntrustNo text together with ExchangeType, so
                    // equal numbers on different exchanges stay apart.
                    var entrustInfor = code.OTGroupEntrustInfos.FirstOrDefault(
                        e =>
                            e.AccountType == OptionGroupAccountType.Option &&
                            e.EntrustNo == entrust.EntrustNo.ToString() && e.ExchangeType == entrust.ExchangeType);
                    if (null != entrustInfor)
                    {
                        #region 更新数据

                        entrustInfor.EntrustStatus = entrust.EntrustStatus;

                        if (OptionGroupArbStatus.All == code.ArbStatus)
                        {
                            return;
                        }

                        var increaseAmount = 0;
                        if (entrustInfor.BusinessAmount < entrust.BusinessAmount)
                        {
                            increaseAmount = entrust.BusinessAmount - entrustInfor.BusinessAmount;
                            code.BusinessAmount += increaseAmount;
                            entrustInfor.BusinessAmount = entrust.BusinessAmount;

                            if (code.ContractType.HasValue)
                            {
                                if (code.ContractType.GetValueOrDefault() == OptionType.Call)
                                {
                                    item.CallBusinessAmount += increaseAmount;
                                }
                                else
                                {
                                    item.PutBusinessAmount += increaseAmount;
                                }
                            }
                        }

                        // Same completion and re-send rules as the futures and stock handlers.
                        if (code.BusinessAmount >= code.EntrustAmount)
                        {
                            code.ArbStatus = OptionGroupArbStatus.All;
                            item.BusinessNum += 1;
                            if (item.BusinessNum >= item.EntrustNum)
                            {
                                item.ArbStatus = OptionGroupArbStatus.All;
                            }
                        }
                        else if (entrustInfor.AutoReEntrust && entrustInfor.GetReEntrustAmount() > 0)
                        {
                            OTGroupEntrustInfo orderNew = null;
                            if (DoReEntrust(code.CodeType, entrustInfor, code.GroupCodeInfo, out orderNew))
                            {
                                code.OTGroupEntrustInfos.Add(orderNew);
                                code.LastEntrustPrice = orderNew.EntrustPrice;
                                code.LastWithDrawTime = Environment.TickCount;
                            }
                            else
                            {
                                item.ArbStatus = OptionGroupArbStatus.Error;
                                StopAllAutoTrade();
                            }
                        }

                        if (null != OnGroupHoldUpdate && increaseAmount > 0)
                        {
                            OnGroupHoldUpdate(code, increaseAmount);
                        }
                        #endregion

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Options the enrtust monitor region_ on stock option entrust reflash.
        /// </summary>
        private void OptionEntrustReflash()
        {
            // The region's option entrusts are copied into a list first, so the loop does not walk
            // the live collection directly.
            var entrustItems = _optionGroupTrade.EntrustMonitorRegion.StockOptionEntrustInfos.ToList();
            if (null != entrustItems)
            {
                foreach (var item in entrustItems)
                {
                    OptionEntrustReflash(item);
                }
            }
        }

        /// <summary>
        /// 刷新所有账号的委托信息
        /// </summary>
        private void AccountHoldFlush()
        {
            // Replays the current futures, stock and option entrusts against the loaded sums, one
            // account type after another.
            FuturesEntrustReflash();
            StockEntrustReflash();
            OptionEntrustReflash();
        }

        /// <summary>
        /// 对期权挂单状态进行刷新
        /// </summary>
        /// <param name="c">C.</param>
        private void OptionEntrustReflash(OEventItem c)
        {
            // Queue callback: ParamInfo holds the cloned report queued by
            // OptionEntrustReflashCallBack, and the cast must match that type.
            var entrust = (OptionEntrustItem)c.ParamInfo;
            OptionEntrustReflash(entrust);
        }

        /// <summary>
        /// 对期货挂单状态进行刷新
        /// </summary>
        /// <param name="c">C.</param>
        private void FuturesEntrustReflash(OEventItem c)
        {
            var entrust = (FutureEntrustQueryResponse)c.ParamInfo;
            FuturesEntrustReflash(entrust);
        }

        /// <summary>
        /// 对股票挂单状态进行刷新
        /// </summary>
        /// <param name="c">C.</param>
        private void StockEntrustReflash(OEventItem c)
        {
            var entrust = (StockEntrustQueryResponse)c.ParamInfo;
            StockEntrustReflash(entrust);
        }
    }
}
