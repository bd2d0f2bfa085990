/*
 * Loads its XAML in the constructor, and its tab-selection and Loaded handlers do nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.OptComb.View
{
    /// <summary>
    /// FutuCombView.xaml 的交互逻辑
    /// </summary>
    public partial class FutuCombView
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public FutuCombView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handler is empty, so switching tabs runs no code here.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void HsWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
