/*
 * A WPF UserControl base gives hosts routed events for plugin load, plugin unload and data
 * actions, each carrying an optional object payload in Data. A host calls OnMTPluginLoaded or
 * OnMTPluginUnloaded on the control, which raises the matching event through RaiseEvent. Handlers
 * attach through the MtLoaded, MtUnLoaded and DataClickHandler CLR events. MTUserControlEx adds a
 * ToolPlacement dependency property typed by MTDock.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Prironor.Common;
using Prironor.Log;

namespace Prironor.CustomControls.MTControl
{
    /// <summary>
    /// The event types are registered with EventHandler of these args, but the CLR events use
    /// RoutedEventHandler. Handlers therefore receive RoutedEventArgs and must cast it to read
    /// Data.
    /// </summary>
    public class MtControlLoadedEventArgs : RoutedEventArgs
    {
        public MtControlLoadedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
        /// <summary>
        /// 加载时传递的数据
        /// </summary>
        public object Data { get; set; }
    }
    public class MtControlUnLoadedEventArgs : RoutedEventArgs
    {
        public MtControlUnLoadedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
        /// <summary>
        /// 卸载时传递的数据
        /// </summary>
        public object Data { get; set; }
    }

    public class DataEventArgs : RoutedEventArgs
    {
        public DataEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
        /// <summary>
        /// 传递的数据
        /// </summary>
        public object Data { get; set; }
    }

    /// <summary>
    /// 支持弹出的USERCONTROL
    /// </summary>
    public class MTUserControl : UserControl
    {
        /// <summary>
        /// 场景允许控件加载时创建这个类型的实例对象
        /// </summary>
        public static readonly RoutedEvent MtLoadedEvent =
            EventManager.RegisterRoutedEvent("MtLoaded", RoutingStrategy.Direct,
            typeof(EventHandler<MtControlLoadedEventArgs>), typeof(MTUserControl));
        /// <summary>
        /// 场景允许控件加载时创建这个类型的实例对象
        /// </summary>
        [Category("Behavior")]
        public event RoutedEventHandler MtLoaded
        {
            // MtLoadedEvent uses Direct routing, so only handlers attached to this control
            // instance run; parents in the tree never see it.
            add { AddHandler(MtLoadedEvent, value); }
            remove { RemoveHandler(MtLoadedEvent, value); }
        }
        /// <summary>
        /// 控件卸载事件
        /// </summary>
        public static readonly RoutedEvent MtUnLoadedEvent =
         EventManager.RegisterRoutedEvent("MtUnLoaded", RoutingStrategy.Direct,
         typeof(EventHandler<MtControlUnLoadedEventArgs>), typeof(MTUserControl));
        /// <summary>
        /// 控件卸载事件
        /// </summary>
        [Category("Behavior")]
        public event RoutedEventHandler MtUnLoaded
        {
            add { AddHandler(MtUnLoadedEvent, value); }
            remove { RemoveHandler(MtUnLoadedEvent, value); }
        }

        /// <summary>
        /// Bubble routing lets an ancestor element handle data actions raised inside nested
        /// controls, unlike the two Direct load and unload events.
        /// </summary>
        public static readonly RoutedEvent DataClickEvent =
           EventManager.RegisterRoutedEvent("DataClickHandler", RoutingStrategy.Bubble,
           typeof(EventHandler<DataEventArgs>), typeof(MTUserControlEx));
        /// <summary>
        /// 数据操作事件
        /// </summary>
        [Category("Behavior")]
        public event RoutedEventHandler DataClickHandler
        {
            add { AddHandler(DataClickEvent, value); }
            remove { RemoveHandler(DataClickEvent, value); }
        }

        /// <summary>
        /// RaiseEvent dispatches on e.RoutedEvent, so the caller must build e with MtLoadedEvent
        /// for MtLoaded handlers to fire.
        /// </summary>
        public void OnMTPluginLoaded(MtControlLoadedEventArgs e)
        {
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Data stays null here; use the other overload to pass a payload.
        /// </summary>
        public void OnMTPluginLoaded()
        {
            var e = new MtControlLoadedEventArgs(MTUserControl.MtLoadedEvent, this);
            this.RaiseEvent(e);
        }

        public void OnMTPluginUnloaded(MtControlUnLoadedEventArgs e)
        {
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Same as the loaded case: Data is null, and handlers attached to MtUnLoaded on this
        /// instance run.
        /// </summary>
        public void OnMTPluginUnloaded()
        {
            var e = new MtControlUnLoadedEventArgs(MTUserControl.MtUnLoadedEvent, this);
            this.RaiseEvent(e);
        }
    }

    /// <summary>
    /// 支持工具栏位置的设置-弹出的控件比如树列表
    /// </summary>
    public class MTUserControlEx : MTUserControl
    {
        public MTDock ToolPlacement
        {
            get { return (MTDock)GetValue(TdToolPlacementProperty); }
            set { SetValue(TdToolPlacementProperty, value); }
        }

        /// <summary>
        /// When unset, ToolPlacement reads as Top from the metadata default rather than the enum's
        /// zero value.
        /// </summary>
        public static readonly DependencyProperty TdToolPlacementProperty =
            DependencyProperty.Register("ToolPlacement", typeof(MTDock), typeof(MTUserControlEx),
            new PropertyMetadata(MTDock.Top));

    }

    /// <summary>
    /// Values are explicit, 1 and 3; zero is not a named member.
    /// </summary>
    public enum MTDock
    {
        Top = 1,

        Bottom = 3
    }
}
