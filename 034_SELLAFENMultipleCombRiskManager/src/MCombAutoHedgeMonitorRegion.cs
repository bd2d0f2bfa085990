/*
 * Drives the panel where a user configures, starts and stops automatic hedging for one portfolio
 * group. Selecting a group copies its hedging settings into the bound properties here and builds
 * tradable codes for the manual order panel. Set validates the band width and the hedging code's
 * quote snapshot, then writes the settings back to the group. StartHedging runs Set first and only
 * then turns hedging on. Every command acts on SelectHedgingGroup, and after each change manual
 * ordering is re-enabled only while the group is not hedging and has a hedging code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using IUV.Common.Models;
using SELLAFEN.DataCenter;
using HSUCF.Log;
using HSUCF.WPF.Core;

namespace SELLAFEN.MultipleCombRiskManager
{
    /// <summary>
    /// 自动对冲监控组件
    /// </summary>
    public class MCombAutoHedgeMonitorRegion : Region
    {
        public ObservableCollection<MCombPortfolioMonitorItem> HuiZongMonitorItems
        {
            get { return GetValue(() => HuiZongMonitorItems); }
            set { SetValue(() => HuiZongMonitorItems, value); }
        }
        /// <summary>
        /// Editable copy of the group's IsClose; filled on selection change and written back to the
        /// group by Set.
        /// </summary>
        public bool IsClose
        {
            get { return GetValue(() => IsClose); }
            set { SetValue(() => IsClose, value); }
        }

        /// <summary>
        /// Editable band width; Set rejects it when below BandWidthMini.
        /// </summary>
        public double BandWidth
        {
            get { return GetValue(() => BandWidth); }
            set { SetValue(() => BandWidth, value); }
        }

        /// <summary>
        /// Group that all commands act on; while it is null every command returns early.
        /// </summary>
        public MCombPortfolioMonitorItem SelectHedgingGroup
        {
            get { return GetValue(() => SelectHedgingGroup); }
            set { SetValue(() => SelectHedgingGroup, value); }
        }

        /// <summary>
        /// Hedging underlying whose SubjectCode and Market are used to look up the quote snapshot
        /// in Set and StartHedging.
        /// </summary>
        public MComHedgingUnderlyingCode HedgingCode
        {
            get { return GetValue(() => HedgingCode); }
            set { SetValue(() => HedgingCode, value); }
        }

        /// <summary>
        /// Lower bound for BandWidth, recomputed by UpdateBandWidthMini before each Set.
        /// </summary>
        public double BandWidthMini
        {
            get { return GetValue(() => BandWidthMini); }
            set { SetValue(() => BandWidthMini, value); }
        }

        /// <summary>
        /// 设置组对冲配置
        /// </summary>
        private void SelectedGroupCodeChange()
        {
            try
            {
                if (SelectHedgingGroup==null)
                    return;
                // Copies the group's current settings into the panel so the user edits them before
                // Set stores them back.
                HedgingCode = SelectHedgingGroup.HedgingCode;
                IsClose = SelectHedgingGroup.IsClose;
                BandWidth = SelectHedgingGroup.BandWidth;
                // One OrderCoder per hedging holding, in holding order, later handed to the manual
                // order panel.
                List<OrderCoder> orderCoders = new List<OrderCoder>();
                foreach (var item in SelectHedgingGroup.HedgingHoldList)
                {
                    // A market matched by neither case keeps this default OrderCoder and is still
                    // added, e.g. a holding on "SHFE" yields an OrderCoder with default values.
                    OrderCoder code = new OrderCoder();
                    switch (item.Market)
                    {
                        // Futures exchanges: quantity step and minimum order of 1, price tick
                        // 0.001.
                        case "SGE":
                        case "CFFEX":
                        case "DCE":
                        case "CZCE":
                            code = new OrderCoder
                            {
                                AmountInterval = 1,//最小变动数量
                                Market = item.Market,
                                CodeType = UnderlyingTypeEnum.Futures,
                                MinOrderAmount = 1,//最小下单数量
                                OrderCode = item.SubjectCode,//下单代码
                                ProdCode = item.SubjectCode,//产品代码
                                PriceInterval = 0.001
                            };
                            break;
                        // Stock exchanges: same quantity rules, price tick 0.01.
                        case "SSE":
                        case "SZSE":
                            code = new OrderCoder
                            {
                                AmountInterval = 1,//最小变动数量
                                Market = item.Market,
                                CodeType = UnderlyingTypeEnum.Stock,
                                MinOrderAmount = 1,//最小下单数量
                                OrderCode = item.SubjectCode,//下单代码
                                ProdCode = item.SubjectCode,//产品代码
                                PriceInterval = 0.01
                            };
                            break;
                    }
                    orderCoders.Add(code);
                }


                // Dispatcher.Invoke runs the block synchronously on the UI thread, so the other
                // panels' bound properties change there and the caller waits.
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    // Any exception, including a null from the Container cast, is swallowed here
                    // and skips the remaining assignments in this block.
                    try
                    {
                        (Container as MultipleCombRiskManager).MCombHedgeMonitor.HedgingHoldMonitor.HoldViewList = SelectHedgingGroup?.GetHaveHoldHedgingUnderlyingCode();
                        (Container as MultipleCombRiskManager).ManualOrderRegion.Codes = new ObservableCollection<OrderCoder>(orderCoders);
                        (Container as MultipleCombRiskManager).ManualOrderRegion.IsOrderEnabled = !SelectHedgingGroup.HedgingStatus && SelectHedgingGroup.HedgingCode != null;
                        (Container as MultipleCombRiskManager).ManualOrderRegion.UpdateOrderResponseHandler = SelectHedgingGroup.UpdateManualReponse;
                    }
                    catch
                    { }
                }));
            }
            catch
            { }
        }

        /// <summary>
        /// 根据对冲标的市场更新最小价格拨数
        /// </summary>
        public void UpdateBandWidthMini()
        {
            // Starts at 1 and is raised to 5000 only when a hedging code with a subject code is on
            // SSE or SZSE; with no hedging code it stays 1.
            BandWidthMini = 1;
            if (HedgingCode != null && HedgingCode.SubjectCode != null)
            {
                switch (HedgingCode.Market)
                {
                    case "SSE":
                    case "SZSE":
                        BandWidthMini = 5000;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 设置
        /// </summary>
        private bool Set()
        {
            // Returns true only after the new settings are stored on the group; any exception
            // returns false.
            try
            {
                if (SelectHedgingGroup == null)
                    return false;
                // Recomputed here because HedgingCode may have been changed through binding since
                // the last selection.
                UpdateBandWidthMini();
                // Example: a hedging code on SSE with BandWidth 3000 gives BandWidthMini 5000, so
                // a message is shown and nothing is saved.
                if (BandWidth < BandWidthMini)
                {
                    (Container as QCControl).MessageBox.Show(string.Format("最小价格拨数不可小于{0}!", BandWidthMini),"请选择",MessageBoxButton.OK,MessageBoxImage.Question);
                    return false;
                }

                // The snapshot is needed because the group's trade sections are taken from it.
                // With no HedgingCode this line throws and the catch returns false.
                HedgingCode.UnderlyingSnapshot = QuoteHelper.GetSnapshot(HedgingCode.SubjectCode, HedgingCode.Market);
                if (HedgingCode.UnderlyingSnapshot == null)
                {
                    (Container as QCControl).MessageBox.Show($"【{SelectHedgingGroup.Name}】请检查期货参与对冲价差计算的标的行情码是否正确!", "本地行情初始化失败", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
                // Written back only after both checks pass, so a failed Set leaves the group
                // unchanged.
                SelectHedgingGroup.BandWidth = BandWidth;
                SelectHedgingGroup.IsClose = IsClose;
                SelectHedgingGroup.HedgingCode = HedgingCode;
                SelectHedgingGroup.HedgingCodeName = HedgingCode?.SubjectCode;
                SelectHedgingGroup.TradeSections= HedgingCode
                    .UnderlyingSnapshot.MarketInfo.TradeSections.ToList();
                // Refreshes the hold view, manual-order enablement and the portfolio monitor with
                // the updated group.
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    try
                    {
                        (Container as MultipleCombRiskManager).MCombHedgeMonitor.HedgingHoldMonitor.HoldViewList = SelectHedgingGroup?.GetHaveHoldHedgingUnderlyingCode();
                        (Container as MultipleCombRiskManager).ManualOrderRegion.IsOrderEnabled = !SelectHedgingGroup.HedgingStatus && SelectHedgingGroup.HedgingCode != null;
                        (Container as MultipleCombRiskManager).PortfolioMonitorRegion.InitUnderlying();
                        (Container as MultipleCombRiskManager).PortfolioMonitorRegion.UpdateHuiZong(SelectHedgingGroup);
                    }
                    catch
                    { }
                }));
                // Called last, after the new band width and hedging code are on the group.
                SelectHedgingGroup.UpdateOpenWidth();
                return true;
            }
            catch
            { return false; }

        }

        /// <summary>
        /// 开启组合对冲
        /// </summary>
        private void StartHedging()
        {
            // Any validation failure in Set aborts the start. The checks below then test the
            // stored group values.
            if (!Set())
                return;
            try
            {
                if (SelectHedgingGroup == null)
                    return;
                if (SelectHedgingGroup.HedgingCode == null)
                {
                    (Container as QCControl).MessageBox.Show("请先设置参与对冲价差计算的标的行情码!", "设置提醒", MessageBoxButton.OK, MessageBoxImage.Question);
                    return;
                }
                if (SelectHedgingGroup.BandWidth <=0)
                {
                    (Container as QCControl).MessageBox.Show("请先设置最小下单价格拨数!", "设置提醒", MessageBoxButton.OK, MessageBoxImage.Question);
                    return;
                }
                // An uninitialized quote is only logged, not shown in a message box, and hedging
                // stays off.
                if (!SelectHedgingGroup.IsQuoteInited)
                {
                    (Container as QCControl).LogRegion.AddLog("请先等待行情接收完毕再开启组对冲!", HSLogLevel.Info);
                    return;
                }

                // Looks up the panel's HedgingCode, which Set has just stored on the group, so
                // this refreshes the group's snapshot.
                SelectHedgingGroup.HedgingCode.UnderlyingSnapshot = QuoteHelper.GetSnapshot(HedgingCode.SubjectCode, HedgingCode.Market);
                if (SelectHedgingGroup.HedgingCode.UnderlyingSnapshot == null)
                {
                    (Container as QCControl).MessageBox.Show($"【{SelectHedgingGroup.Name}】请检查期货参与对冲价差计算的标的行情码是否正确!", "本地行情初始化失败", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                (Container as QCControl)?.LogRegion.AddLog($"【{SelectHedgingGroup?.Name}】开启组合对冲成功,请关闭设置页面避免影响对冲计算效率!", HSLogLevel.Warn);
                // Status is set before enablement is recomputed, so manual ordering turns off
                // while hedging runs.
                SelectHedgingGroup.HedgingStatus = true;
                (Container as MultipleCombRiskManager).ManualOrderRegion.IsOrderEnabled = !SelectHedgingGroup.HedgingStatus && SelectHedgingGroup.HedgingCode != null;
                SelectHedgingGroup?.TriggerHedging();
            }
            catch { }
        }

        /// <summary>
        /// 关闭组合对冲
        /// </summary>
        private void StopHedging()
        {
            try
            {
                if (SelectHedgingGroup == null)
                    return;
                // Stopping only clears the flag. Manual ordering comes back if the group has a
                // hedging code.
                SelectHedgingGroup.HedgingStatus = false;
                (Container as MultipleCombRiskManager).ManualOrderRegion.IsOrderEnabled = !SelectHedgingGroup.HedgingStatus && SelectHedgingGroup.HedgingCode != null;
            }
            catch { }
        }

        /// <summary>
        /// 组套期保值 开平仓持仓册导入
        /// </summary>
        private void OpenHoldImport()
        {
            try
            {
                if (SelectHedgingGroup == null)
                    return;

                // Dialog settings: a fixed-size window centered on screen.
                dynamic config = new ExpandoObject();
                config.ResizeMode = System.Windows.ResizeMode.NoResize;
                config.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                config.Title = "组合套保";
                var region = new MComHedgingHoldImportRegion();
                region.SetContainer(Container);
                // The import region receives the container and the selected group before the
                // window is shown.
                region.SetGroupItem(SelectHedgingGroup);
                WindowHelper.Show((Container as QCControl).WindowType, region, Themes.MultipleCombRiskManagerThemeKeys.MComGroupHoldInputRegionTemplateKey, config);
                // Runs after WindowHelper.Show returns and refreshes the hold view and order
                // enablement from the group.
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    try
                    {
                        (Container as MultipleCombRiskManager).MCombHedgeMonitor.HedgingHoldMonitor.HoldViewList = SelectHedgingGroup?.GetHaveHoldHedgingUnderlyingCode();
                        (Container as MultipleCombRiskManager).ManualOrderRegion.IsOrderEnabled = !SelectHedgingGroup.HedgingStatus && SelectHedgingGroup.HedgingCode != null;
                    }
                    catch
                    { }
                }));
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 更新对冲状态控件
        /// </summary>
        public void UpdateStarus()
        {
            // Public entry that recomputes the status-dependent controls, marshalling to the UI
            // thread through the dispatcher.
            Application.Current.Dispatcher.Invoke(new Action(delegate
            {
                try
                {
                    (Container as MultipleCombRiskManager).MCombHedgeMonitor.HedgingHoldMonitor.HoldViewList = SelectHedgingGroup?.GetHaveHoldHedgingUnderlyingCode();
                    (Container as MultipleCombRiskManager).ManualOrderRegion.IsOrderEnabled = !SelectHedgingGroup.HedgingStatus && SelectHedgingGroup.HedgingCode != null;
                }
                catch
                { }
            }));
        }


        /// <summary>
        /// Each getter returns a new RelayCommand. The bool result of Set is discarded here.
        /// </summary>
        public ICommand SetCommand { get { return new RelayCommand(() => Set()); } }

        public ICommand StartCommand { get { return new RelayCommand(() => StartHedging()); } }

        public ICommand StopCommand { get { return new RelayCommand(() => StopHedging()); } }

        public ICommand HoldImportCommand { get { return new RelayCommand(() => OpenHoldImport()); } }

        /// <summary>
        /// Group settings are copied only when this command runs; setting SelectHedgingGroup alone
        /// does not copy them.
        /// </summary>
        public ICommand SelectedGroupCodeChangeCommand { get { return new RelayCommand(() => SelectedGroupCodeChange()); } }

    }
}
