/*
 * Loads its XAML in the constructor, and its tab-selection and Loaded handlers run no code.
 */
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using Prironor.Log;

namespace Prironor.Plugin.OptComb.View
{
    /// <summary>
    /// OptCombView.xaml 的交互逻辑
    /// </summary>
    public partial class OptCombView
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public OptCombView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handler is empty, so a tab change runs nothing here.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void HsWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
