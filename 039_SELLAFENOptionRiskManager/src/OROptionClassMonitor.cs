/*
 * Keeps the list of option classes shown in this region and the current selection, and passes a
 * selection change on to the chart regions. SetContainer fills the list on the UI dispatcher and
 * wires a redraw event on the event queue. A selection change then tells the option manager and
 * posts that event, whose handler gives the selection to seven sibling regions of the
 * OptionRiskManager container. The container must be an OptionRiskManager and be set before the
 * list or redraw methods run, since they cast it.
 */
using SELLAFEN.CalculateModule;
using HSUCF.Core.TD;
using HSUCF.WPF.Core;
using IUV.DataCenter.Market.Interface.Base;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace SELLAFEN.OptionRiskManager
{
    /// <summary>
    /// 标的物监控区域
    /// </summary>
    public class OROptionClassMonitor : Region
    {
        /// <summary>
        /// 品种合约列表
        /// </summary>
        [JsonIgnore]
        public List<OROptionClass> OptionClasses { get { return GetValue(() => OptionClasses); } set { SetValue(() => OptionClasses, value); } }
        /// <summary>
        /// 当前选择的品种合约
        /// </summary>
        [JsonIgnore]
        public OROptionClass SelectOptionClass { get { return GetValue(() => SelectOptionClass); } set { SetValue(() => SelectOptionClass, value); } }
        /// <summary>
        /// Backing field for EventQueue; SetContainer or OnSelectedOptionClassChange creates it,
        /// whichever reaches it first.
        /// </summary>
        OEventQueue OEventQueue;

        /// <summary>
        /// 事件通知对象
        /// </summary>
        [JsonIgnore]
        public OEventQueue EventQueue { get { return OEventQueue; } set { OEventQueue = value; } }

        /// <summary>
        /// 切换期权名称
        /// </summary>
        [JsonIgnore]
        public ICommand SelectedOptionClassChangeCommand
        {
            get
            {
                // Each read builds a new RelayCommand bound to OnSelectedOptionClassChange.
                return new RelayCommand(this.OnSelectedOptionClassChange);
            }
        }

        /// <summary>
        /// 更新期权列表
        /// </summary>
        public void UpdateOptionClass()
        {
            List<OROptionClass> lstoptionclass = new List<OROptionClass>(); 
            OptionRiskManager m = (OptionRiskManager)Container;
            // The loop walks a ToList snapshot of the manager's option classes.
            foreach (OROptionClass opclass in m.OptionManager.OptionClassAllInfo.Values.ToList())
            {
                // Classes with no expirations are left out; each kept class also gets the
                // container.
                if (opclass.OptionExpirations.Count > 0)
                {
                    lstoptionclass.Add(opclass);
                    opclass.SetContainer(m);
                }
            }
            // The previous selection is read before OptionClasses is replaced and is put back;
            // only when none was set does the first listed class become the selection, or null if
            // no class has expirations.
            OROptionClass op = this.SelectOptionClass;
            this.OptionClasses = lstoptionclass;
            if (op == null)
            {
                op = OptionClasses.FirstOrDefault();
            }
            this.SelectOptionClass = op;
        }

        /// <summary>
        /// 选择品种发生变化
        /// </summary>
        public void OnSelectedOptionClassChange()
        {
            // With no selection nothing is updated and no redraw is posted.
            if (this.SelectOptionClass != null)
            {
                // 更新期权信息
                ((OptionRiskManager)this.Container).OptionManager.ModifySelOptionClass(this.SelectOptionClass);
                // 主动触发重绘
                if (EventQueue == null)
                {
                    EventQueue = new OEventQueue();
                }
                // The redraw runs later through the queue callback that SetContainer attaches, not
                // directly here.
                EventQueue.AddEvent((int)OptionClassMonitorEvent.EVENT_OPTIONREDRAW, null, null);
            }
        }
        /// <summary>
        /// 重新绘制图表控件
        /// </summary>
        public void RedrawCharts(OROptionClass optionclass)
        {
            // The guard tests the current selection while the regions receive the argument; the
            // event handler passes the selection itself.
            if(SelectOptionClass != null)
            {
                OptionRiskManager m = (OptionRiskManager)this.Container;
                m.VolatilitySmileRegion.UpdateExpirations(optionclass);
                m.VolatilityConeRegion.UpdateExpirations(optionclass);
                m.VolatilityTermStructureRegion.UpdateExpirations(optionclass);
                m.SubjectHistoryVolatilityRegion.UpdateExpirations(optionclass);
                m.PositionVegaBarsRegion.UpdateExpirations(optionclass);
                m.PositionVolatilityRegion.UpdateExpirations(optionclass);
                m.PressureTestRegion.UpdateExpirations(optionclass);
            }
        }

        /// <summary>
        /// Only EVENT_OPTIONREDRAW is handled; other event numbers are ignored.
        /// </summary>
        public void OEventQueue_OnEventCallBackEventHandler(OEventItem eventItem)
        {
            switch (eventItem.EventNo) {
                case (int)OptionClassMonitorEvent.EVENT_OPTIONREDRAW:
                    this.RedrawCharts(this.SelectOptionClass);
                    break;
            }
        }
        /// <summary>
        /// 设置容器
        /// </summary>
        /// <param name="container"></param>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            // Runs UpdateOptionClass synchronously on the WPF application dispatcher, so the bound
            // list and selection change on the UI thread; it relies on the container set just
            // above.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(()=>this.UpdateOptionClass()));
            if (EventQueue == null)
            {
                EventQueue = new OEventQueue();
            }
            // The event number is registered before the handler is attached.
            EventQueue.RegisterEventOnce((int)OptionClassMonitorEvent.EVENT_OPTIONREDRAW);
            //首先注销事件，防止重复注册出现问题
            EventQueue.OnEventCallBack -= OEventQueue_OnEventCallBackEventHandler;
            EventQueue.OnEventCallBack += OEventQueue_OnEventCallBackEventHandler;
        }
    }
}
