/*
 * Keeps editable hedging settings for one selected hedging group and runs hedging for that group.
 * When the container is set, Init runs on the UI dispatcher: it copies the groups from the group
 * monitor's manager, selects the first one and loads its codes. Running the group-change command
 * copies the group's band width and close flag into the edit fields and picks a hedging code. Set
 * checks the edits against a minimum band width and writes them back to the group. Start and Stop
 * switch the group's hedging status and refresh the group monitor's input button and the trade
 * monitor's auto-start flag.
 */
using SELLAFEN.Models;
using HSUCF.WPF.Core;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Windows.Input;
using System.Collections.ObjectModel;
using HSUCF.Log;
using System.Collections.Concurrent;
using System.Windows;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 对冲组设置区域
    /// </summary>
    public class OTGroupHedgingSetting : Region
    {
        /// <summary>
        /// 带宽设置
        /// </summary>
        public double BandWidth
        {
            // Edited copy of the selected group's band width; it reaches the group only when OnSet
            // passes its checks.
            get { return GetValue(() => BandWidth); }
            set { SetValue(() => BandWidth, value); }
        }

        /// <summary>
        /// 带宽最小值
        /// </summary>
        public double BandWidthMini
        {
            // Recomputed by UpdateBandWidthMini from the option and hedge multipliers; OnSet
            // rejects any BandWidth below it.
            get { return GetValue(() => BandWidthMini); }
            set { SetValue(() => BandWidthMini, value); }
        }
        /// <summary>
        /// 是否可平仓
        /// </summary>
        public bool IsClose
        {
            // Edited copy of the group's IsClose flag, written back to the group only in OnSet.
            get { return GetValue(() => IsClose); }
            set { SetValue(() => IsClose, value); }
        }
        /// <summary>
        /// 对冲组列表
        /// </summary>
        public ObservableCollection<OTGroupItem> GroupHedging
        {
            // Filled in Init from the group manager's list; StopHedging scans it to decide whether
            // any group is still hedging.
            get { return GetValue(() => GroupHedging); }
            set { SetValue(() => GroupHedging, value); }
        }
        /// <summary>
        /// 对冲合约
        /// </summary>
        public ObservableCollection<OTHedgingUnderlyingCode> HedgingCodeInfos
        {
            // The same collection is cleared and refilled with the selected group's
            // UnderlyingCodeInfos rather than replaced.
            get { return GetValue(() => HedgingCodeInfos); }
            set { SetValue(() => HedgingCodeInfos, value); }
        }

        /// <summary>
        /// 选中对冲合约
        /// </summary>
        public OTHedgingUnderlyingCode SelectHedgingCode
        {
            get { return GetValue(() => SelectHedgingCode); }
            set
            {
                // The value is stored before UpdateBandWidthMini runs because that method reads
                // SelectHedgingCode, so the minimum follows the new code.
                SetValue(() => SelectHedgingCode, value);
                UpdateBandWidthMini();
            }
        }

        /// <summary>
        /// 选中对冲组
        /// </summary>
        public OTGroupItem SelectHedgingGroup
        {
            // Setting this alone does not reload the edit fields; OnSelectedGroupCodeChange, run
            // by SelectedGroupCodeChangeCommand, does that.
            get { return GetValue(() => SelectHedgingGroup); }
            set { SetValue(() => SelectHedgingGroup, value); }
        }

        [JsonIgnore]
        public ICommand SelectedGroupCodeChangeCommand
        {
            // Each read of a command property builds a new RelayCommand that wraps the handler.
            get { return new RelayCommand(() => { OnSelectedGroupCodeChange(); }); }
        }

        public ICommand SetCommand
        {
            get { return new RelayCommand(() => { OnSet(); }); }
        }

        public ICommand StartCommand
        {
            get { return new RelayCommand(() => { OnStart(); }); }
        }

        public ICommand StopCommand
        {
            get { return new RelayCommand(() => { OnStop(); }); }
        }

        private void Init()
        {
            // A new collection is built, so groups added to the manager later appear here only if
            // Init runs again.
            GroupHedging = new ObservableCollection<OTGroupItem>();
            (Container as OptionGroupTrade).GroupMonitorRegion.GroupManager.GroupsList.ForEach(c => {
                GroupHedging.Add(c);
            });
            // With an empty list this is null, so UpdateUnderlyingCode only clears the codes and
            // OnSelectedGroupCodeChange returns at once.
            SelectHedgingGroup = GroupHedging.FirstOrDefault();
            UpdateUnderlyingCode();
            // Runs after UpdateUnderlyingCode and also copies the group's BandWidth and IsClose
            // into the edit fields.
            OnSelectedGroupCodeChange();
        }

        public void UpdateUnderlyingCode()
        {
            // The collection is created lazily, both here and in OnSelectedGroupCodeChange.
            if (HedgingCodeInfos == null)
            {
                HedgingCodeInfos = new ObservableCollection<OTHedgingUnderlyingCode>();
            }
            HedgingCodeInfos.Clear();
            if (SelectHedgingGroup != null)
            {
                SelectHedgingGroup.UnderlyingCodeInfos?.ForEach(c =>
                {
                    HedgingCodeInfos.Add(c);
                });
                // Passing through null first means the following assignments run the setter, and
                // UpdateBandWidthMini, for the new choice.
                SelectHedgingCode = null;
                // Prefer the code whose SubjectCode equals the name saved on the group by OnSet. A
                // saved name missing from the list falls through to the first code, or to null if
                // the list is empty.
                SelectHedgingCode = HedgingCodeInfos?.FirstOrDefault(c => c.SubjectCode == SelectHedgingGroup.HedgingCodeName);
                if (SelectHedgingCode == null)
                {
                    SelectHedgingCode = HedgingCodeInfos?.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// 对冲组编号改变
        /// </summary>
        private void OnSelectedGroupCodeChange()
        {
            if (SelectHedgingGroup == null)
            {
                return;
            }
            // Loads the group's stored values into the edit fields, discarding any edits that were
            // not applied with Set.
            BandWidth = SelectHedgingGroup.BandWidth;
            IsClose = SelectHedgingGroup.IsClose;
            if (HedgingCodeInfos == null)
            {
                HedgingCodeInfos = new ObservableCollection<OTHedgingUnderlyingCode>();
            }
            HedgingCodeInfos.Clear();
            SelectHedgingGroup.UnderlyingCodeInfos?.ForEach(c =>
            {
                HedgingCodeInfos.Add(c);
            });
            SelectHedgingCode = HedgingCodeInfos?.FirstOrDefault(c => c.SubjectCode == SelectHedgingGroup.HedgingCodeName);
            if (SelectHedgingCode == null)
            {
                SelectHedgingCode = HedgingCodeInfos?.FirstOrDefault();
            }
            UpdateBandWidthMini();
        }


        /// <summary>
        /// 设置
        /// </summary>
        private void OnSet()
        {
            if (SelectHedgingGroup == null)
            {
                return;
            }
            // Any futures-type member code blocks the change. The loop shows a prompt and leaves
            // at the first such code.
            foreach (var codeType in SelectHedgingGroup.GroupCodeInfos)
            {
                if (codeType.CodeType == OptionGroupCodeType.FuturesCode)
                {
                    ((QCControl)Container).MessageBox.Show("请选择期权类合约文字", "提示", MessageBoxButton.OK, MessageBoxImage.Question);
                    return;
                }
            }
            // Recomputed before comparing so the check uses the current code's multipliers; for
            // example, BandWidth 0.5 against a minimum of 1 is rejected.
            UpdateBandWidthMini();
            if (BandWidth < BandWidthMini)
            {
                ((QCControl)Container).MessageBox.Show("按照合约净乘数折算带宽不能小于最小值", "错误", MessageBoxButton.OK, MessageBoxImage.Question);
                return;
            }
            // The edits are written back to the group only after both checks pass.
            SelectHedgingGroup.BandWidth = BandWidth;
            SelectHedgingGroup.IsClose = IsClose;
            SelectHedgingGroup.HedgingCode = SelectHedgingCode;
            SelectHedgingGroup.HedgingCodeName = SelectHedgingCode?.SubjectCode;
            (Container as OptionGroupTrade).HedgingUnderlyingMonitorRegion.GetHedgingUnderlyingCode();
            // The group recomputes its open width from the new values after the hedge monitor
            // reloads its codes.
            SelectHedgingGroup.UpdateOpenWidth();
        }


        /// <summary>
        /// 开始
        /// </summary>
        private void OnStart()
        {
            if (SelectHedgingGroup == null)
            {
                return;
            }
            // Same futures-type check as in OnSet.
            foreach(var codeType in SelectHedgingGroup.GroupCodeInfos)
            {
                if(codeType.CodeType == OptionGroupCodeType.FuturesCode)
                {
                    ((QCControl)Container).MessageBox.Show("请选择期权类合约文字", "提示", MessageBoxButton.OK, MessageBoxImage.Question);
                    return;
                }
            }
            // This checks the code saved on the group, not SelectHedgingCode, so a code that was
            // chosen but not applied with Set does not count.
            if(SelectHedgingGroup.HedgingCode == null)
            {
                (Container as OptionGroupTrade).LogRegion.AddLog("当前所选对冲合约为空,无法启动", HSLogLevel.Error);
                return;
            }
            // Marks the group as monitoring. The group monitor's input button is then disabled and
            // the trade monitor's auto-start is turned on.
            SelectHedgingGroup.HedgingStatus = true;
            SelectHedgingGroup.HedgingStatusName = "监控中";
            (Container as OptionGroupTrade).GroupMonitorRegion.InputBtnEnable = false;
            (Container as OptionGroupTrade).GroupHedgingTradeMonitorRegion.IsAutoStart = true;
            // The group monitor gets the new status before hedging is triggered.
            AutoMonitorStatusUpdate(SelectHedgingGroup);
            SelectHedgingGroup.TriggerHedging();
        }

        /// <summary>
        /// 停止
        /// </summary>
        private void OnStop()
        {
            if (SelectHedgingGroup == null)
            {
                return;
            }
            StopHedging(SelectHedgingGroup);
        }


        /// <summary>
        /// 更新最小带宽值
        /// </summary>
        public void UpdateBandWidthMini()
        {
            // Both multipliers start at 1, so without an OptionGroupTrade container or data the
            // ratio is 1.
            var optMulti = 1.0d;
            var hedMulti = 1.0d;
            if (Container is OptionGroupTrade)
            {
                if ((Container as OptionGroupTrade).OptionTMonitorRegion != null && (Container as OptionGroupTrade).OptionTMonitorRegion.OptionTCodeInfos != null && (Container as OptionGroupTrade).OptionTMonitorRegion.OptionTCodeInfos.FirstOrDefault() != null)
                {
                    // The option multiplier comes only from the first row of the T monitor's code
                    // list.
                    optMulti = (Container as OptionGroupTrade).OptionTMonitorRegion.OptionTCodeInfos.FirstOrDefault().COptionCode.Multiplier;
                    // For an option code on SZSE or SZOP, the multiplier is replaced by 10000.
                    if((Container as OptionGroupTrade).OptionTMonitorRegion.OptionTCodeInfos.FirstOrDefault().COptionCode.MarketType == "SZSE" || (Container as OptionGroupTrade).OptionTMonitorRegion.OptionTCodeInfos.FirstOrDefault().COptionCode.MarketType == "SZOP")
                    {
                        optMulti = 10000;
                    }
                }
                if (SelectHedgingCode != null && SelectHedgingCode.UnderlyingCode != null)
                {
                    hedMulti = SelectHedgingCode.UnderlyingCode.Multiplier;
                    // For a CFFEX hedge code, the multiplier is scaled by 1000 before the
                    // division.
                    if (SelectHedgingCode.UnderlyingCode.MarketType == "CFFEX")
                    {
                        hedMulti *= 1000;
                    }
                }
            }
            // Example: an option multiplier of 10000 and a CFFEX hedge multiplier of 300 give
            // 10000 / 300000 = 0.0333, rounded to 0.03, which the floor below raises to 1.
            BandWidthMini = Math.Round(optMulti / hedMulti, 2);
            if (SelectHedgingCode != null && SelectHedgingCode.UnderlyingCode != null && SelectHedgingCode.UnderlyingCode.MarketType =="SZOP"| SelectHedgingCode.UnderlyingCode.MarketType =="SZSE")
            {
                BandWidthMini = 5000;
            }
            // Floors the result so the minimum is never below 1.
            if (BandWidthMini <= 1)
            {
                BandWidthMini = 1;
            }
        }


        /// <summary>
        /// 停止对冲
        /// </summary>
        public void StopHedging(OTGroupItem groupItem)
        {
            // The group is marked idle first so the scans below count it as stopped.
            groupItem.HedgingStatus = false;
            groupItem.HedgingStatusName = "未监控";
            var bEnable = true;
            (Container as OptionGroupTrade).GroupMonitorRegion.GroupManager.GroupsList.ForEach(p =>
            {
                // The input button is enabled only when no group in the manager's list is still
                // hedging.
                bEnable = bEnable && !p.HedgingStatus;
            });
            (Container as OptionGroupTrade).GroupMonitorRegion.InputBtnEnable = bEnable;

            // Auto-start stays on while any group in GroupHedging is hedging; if GroupHedging is
            // null, the flag is left unchanged.
            var IsMonStart = false;
            if(GroupHedging != null)
            {
                foreach(var hedgingGroupItem in GroupHedging)
                {
                    if (hedgingGroupItem.HedgingStatus == true)
                    {
                        IsMonStart = true;
                    }
                }
                (Container as OptionGroupTrade).GroupHedgingTradeMonitorRegion.IsAutoStart = IsMonStart;
            }
            // The group monitor is then told this group's stopped status.
            AutoMonitorStatusUpdate(groupItem);
        }
     
        /// <summary>
        /// 停止所有自动交易
        /// </summary>
        public void StopAllAutoTrade(OTGroupItem groupItem = null)
        {
            // When a group is given, only that group is stopped. Otherwise each group in the
            // manager's list is stopped in turn, and every call recomputes the shared flags.
            if (groupItem != null)
            {
                StopHedging(groupItem);
                return;
            }
            foreach (var groupItemIn in (Container as OptionGroupTrade).GroupMonitorRegion.GroupManager.GroupsList)
            {
                StopHedging(groupItemIn);
            }
        }
        /// <summary>
        /// 自动监控状态更新
        /// </summary>
        private void AutoMonitorStatusUpdate(OTGroupItem c)
        {
            (Container as OptionGroupTrade).GroupMonitorRegion?.AutoMonitorStatusUpdate(c.HedgingStatus, c.GroupID, OptioTradeType.HedgingTrade);
        }

        public override void SetContainer(IContainer container)
        {
            // The base call sets Container before Init reads it.
            base.SetContainer(container);
            // Invoke runs Init on the dispatcher thread and returns only after Init finishes, so
            // the collections are filled on that thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Init();
            }));
        }

    }
}
