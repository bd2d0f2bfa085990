/*
 * HedgingData is a bindable row for one hedge order, holding its plan, entrust and deal amounts,
 * status and start and end times, with most properties stored through ViewModelBase's
 * GetValue/SetValue. UpdateInfo refreshes a row from a WithdrawInfo response and records the end
 * time once the dealt amount reaches the plan. MCombHedgeMonitorRegion builds its four child
 * regions in its constructor and passes its container on to three of them in SetContainer.
 * MComHedgeHoldViewRegion exposes a bindable list of hedged underlying codes.
 */
using System;
using SELLAFEN.Common;
using SELLAFEN.DataCenter;
using HSUCF.WPF.Core;
using System.Collections.ObjectModel;
namespace SELLAFEN.MultipleCombRiskManager
{
    public class HedgingData : ViewModelBase
    {
        /// <summary>
        /// TriggerKey and TradingDay are plain auto-properties, so unlike the other members they
        /// bypass GetValue/SetValue.
        /// </summary>
        public string TriggerKey { get; set; }
        public string GroupName { get => GetValue(() => GroupName); set => SetValue(() => GroupName, value); }
        public string GroupType { get => GetValue(() => GroupType); set => SetValue(() => GroupType, value); }
        /// <summary>
        /// 买或卖
        /// </summary>
        public EntrustBS EntrustBS { get => GetValue(() => EntrustBS); set => SetValue(() => EntrustBS, value); }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public FuturesDirection? Direction { get => GetValue(() => Direction); set => SetValue(() => Direction, value); }

        /// <summary>
        /// 状态
        /// </summary>
        public string HedgingStatus { get => GetValue(() => HedgingStatus); set => SetValue(() => HedgingStatus, value); }

        /// <summary>
        /// 计划数量
        /// </summary>
        public int PlanAmount { get => GetValue(() => PlanAmount); set => SetValue(() => PlanAmount, value); }
        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get => GetValue(() => EntrustAmount); set => SetValue(() => EntrustAmount, value); }
        /// <summary>
        /// 委托状态
        /// </summary>
        public EntrustStatus EntrustStatus { get => GetValue(() => EntrustStatus); set => SetValue(() => EntrustStatus, value); }

        /// <summary>
        /// 成交数量
        /// </summary>
        public int DealAmount { get => GetValue(() => DealAmount); set => SetValue(() => DealAmount, value); }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get => GetValue(() => StartTime); set => SetValue(() => StartTime, value); }
        public int TradingDay { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndTime { get => GetValue(() => EndTime); set => SetValue(() => EndTime, value); }
        public ArbitrageTradeCategoriesEnum TriggerStatus { get => GetValue(() => TriggerStatus); set => SetValue(() => TriggerStatus, value); }
        public bool IsShow { get => GetValue(() => IsShow); set => SetValue(() => IsShow, value); }

        /// <summary>
        /// UpdateInfo does not assign this property; it reads only the WithdrawInfo passed to it.
        /// </summary>
        public WithdrawInfo withdrawInfo { get; set; }
        /// <summary>
        /// For example, with PlanAmount 10, a response with BusinessAmount 10 sets EndTime to now,
        /// while 7 leaves it unchanged; later calls that still match reset EndTime to the newer
        /// time.
        /// </summary>
        public void UpdateInfo(WithdrawInfo info)
        {
            this.DealAmount = info.Response.BusinessAmount;
            this.EntrustAmount = info.Response.ActualEntrustAmount;
            // If LastResponse is null, the previous EntrustStatus is kept.
            this.EntrustStatus = info.LastResponse?.EntrustStatus ?? this.EntrustStatus;
            // Only an exact match counts, so a deal amount above the plan does not set EndTime.
            if (this.DealAmount == this.PlanAmount)
            {
                this.EndTime = DateTime.Now;
            }
        }
    }
    public class MCombHedgeMonitorRegion : Region
    {
        public MCombGroupHedgingTradeMonitorRegion GroupHedgingTradeMonitorRegion { get => GetValue(() => GroupHedgingTradeMonitorRegion); set => SetValue(() => GroupHedgingTradeMonitorRegion, value); }
        public MCombAutoHedgeMonitorRegion AutoHedgeMonitor { get => GetValue(() => AutoHedgeMonitor); set => SetValue(() => AutoHedgeMonitor, value); }

        public MComHedgeHoldViewRegion HedgingHoldMonitor { get => GetValue(() => HedgingHoldMonitor); set => SetValue(() => HedgingHoldMonitor, value); }
        public MCombAutoHedgeMonitorRegion ManualHedgeMonitor { get => GetValue(() => ManualHedgeMonitor); set => SetValue(() => ManualHedgeMonitor, value); }



        /// <summary>
        /// AutoHedgeMonitor and ManualHedgeMonitor are separate instances of the same region type.
        /// </summary>
        public MCombHedgeMonitorRegion():base()
        {
            this.AutoHedgeMonitor = new MCombAutoHedgeMonitorRegion();
            this.ManualHedgeMonitor= new MCombAutoHedgeMonitorRegion();
            this.HedgingHoldMonitor = new MComHedgeHoldViewRegion();
            this.GroupHedgingTradeMonitorRegion =new MCombGroupHedgingTradeMonitorRegion() ;
        }
        /// <summary>
        /// Calls the base first, then gives the same container to the auto, manual and group
        /// monitors; HedgingHoldMonitor is not passed the container here.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            this.AutoHedgeMonitor.SetContainer(container);
            this.ManualHedgeMonitor.SetContainer(container);
            this.GroupHedgingTradeMonitorRegion.SetContainer(container);
        }
    }

    public class MComHedgeHoldViewRegion : Region
    {
        public ObservableCollection<MComHedgingUnderlyingCode> HoldViewList { get => GetValue(() => HoldViewList); set => SetValue(() => HoldViewList, value); }
    }
}
