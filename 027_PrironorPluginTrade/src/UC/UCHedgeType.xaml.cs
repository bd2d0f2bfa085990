/*
 * Holds a hedge-type character and a HedgeModelType value as dependency properties, and reports
 * every change of the character by raising a bubbling routed event. Setting HedgeType from code or
 * a binding runs OnValueChanged, which wraps the new value in HedgeTypeEventArgs and raises
 * HedgeTypeClickEvent from the control, so ancestor elements can handle it.
 */
namespace Prironor.Plugin.Trade.UC
{
    using Prironor.DataModel.Common;
    using Prironor.Plugin.Trade.UcExtend;
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// UCHedgeType.xaml 的交互逻辑
    /// </summary>
    public partial class UCHedgeType : UserControl
    {
        /// <summary>
        /// 点击事件
        /// </summary>
        public static readonly RoutedEvent HedgeTypeClickEvent = EventManager.RegisterRoutedEvent("HedgeTypeClickHandler", RoutingStrategy.Bubble, typeof(EventHandler<HedgeTypeEventArgs>), typeof(UCHedgeType));

        /// <summary>
        /// 点击事件
        /// </summary>
        public event RoutedEventHandler HedgeTypeClickHandler
        {
            add { AddHandler(HedgeTypeClickEvent, value); }
            remove { RemoveHandler(HedgeTypeClickEvent, value); }
        }

        /// <summary>
        /// No default is given, so the value starts as '\0'. The callback fires only on a real
        /// change, so assigning the same character twice raises the event once.
        /// </summary>
        public static readonly DependencyProperty HedgeTypeProperty = DependencyProperty.Register("HedgeType", typeof(char), typeof(UCHedgeType), new PropertyMetadata(OnValueChanged));
        /// <summary>
        /// Stored without a change callback, so changing HedgeModel raises no event.
        /// </summary>
        public static readonly DependencyProperty HedgeModelProperty = DependencyProperty.Register("HedgeModel", typeof(HedgeModelType), typeof(UCHedgeType));

        /// <summary>
        /// 值变更事件
        /// </summary>
        /// <param name="d">对象</param>
        /// <param name="e">参数</param>
        static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UCHedgeType td = d as UCHedgeType;
            if (td != null)
            {
                // When the callback runs, the property already holds the new value, so
                // td.HedgeType equals e.NewValue.
                HedgeTypeEventArgs ea = new HedgeTypeEventArgs(HedgeTypeClickEvent, td)
                {
                    HedgeType = td.HedgeType
                };
                td.RaiseEvent(ea);
            }
        }

        public char HedgeType
        {
            get
            {
                return (char)GetValue(HedgeTypeProperty);
            }
            set
            {
                SetValue(HedgeTypeProperty, value);
            }
        }

        public HedgeModelType HedgeModel
        {
            get
            {
                return (HedgeModelType)GetValue(HedgeModelProperty);
            }
            set
            {
                SetValue(HedgeModelProperty, value);
            }
        }

        public UCHedgeType()
        {
            InitializeComponent();
        }
    }
}
