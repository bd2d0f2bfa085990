/*
 * A WPF user control that exposes hedge-related settings as dependency properties, so its XAML and
 * outside bindings can set and read them; each CLR property just forwards to GetValue and
 * SetValue.
 */
using Prironor.DataModel.Common;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// UCHedgeType2.xaml 的交互逻辑
    /// </summary>
    public partial class UCHedgeType2 : UserControl
    {
        public UCHedgeType2()
        {
            // Loads the XAML markup; bindings inside it to these properties only take effect after
            // this call.
            InitializeComponent();
        }

        /// <summary>
        /// No metadata is given, so the default is '\0' and no change callback runs; the string
        /// name must match the wrapper property for bindings.
        /// </summary>
        public static readonly DependencyProperty HedgeTypeProperty = DependencyProperty.Register("HedgeType", typeof(char), typeof(UCHedgeType2));

        public char HedgeType
        {
            // XAML bindings bypass this wrapper, so logic added here would not run for bound
            // values.
            get { return (char)GetValue(HedgeTypeProperty); }
            set { SetValue(HedgeTypeProperty, value); }
        }

        public static readonly DependencyProperty HedgeModelProperty = DependencyProperty.Register("HedgeModel", typeof(HedgeModelType), typeof(UCHedgeType2));

        public HedgeModelType HedgeModel
        {
            get { return (HedgeModelType)GetValue(HedgeModelProperty); }
            set { SetValue(HedgeModelProperty, value); }
        }

        /// <summary>
        /// Nullable so a third, indeterminate state fits; the default is null.
        /// </summary>
        public static readonly DependencyProperty ShiftCheckProperty = DependencyProperty.Register("ShiftCheck", typeof(bool?), typeof(UCHedgeType2));

        /// <summary>平移按钮选中状态</summary>
        public bool? ShiftCheck
        {
            get { return (bool?)GetValue(ShiftCheckProperty); }
            set { SetValue(ShiftCheckProperty, value); }
        }

        /// <summary>
        /// Without metadata the default is Visibility.Visible.
        /// </summary>
        public static readonly DependencyProperty ShiftVisiableProperty = DependencyProperty.Register("ShiftVisiable", typeof(Visibility), typeof(UCHedgeType2));

        /// <summary>平移按钮显隐</summary>
        public Visibility ShiftVisiable
        {
            get { return (Visibility)GetValue(ShiftVisiableProperty); }
            set { SetValue(ShiftVisiableProperty, value); }
        }
    }
}
