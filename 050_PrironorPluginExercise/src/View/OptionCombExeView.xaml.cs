/*
 * Window that ties the lifetime of its control named oce to its own: the Loaded event calls
 * oce.Loading and the Closing event calls oce.UnLoading, so the control's work starts and stops
 * with the window.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using System.Windows;

namespace Prironor.Plugin.Exercise.View
{
    /// <summary>
    /// 组合行权视图
    /// </summary>
    public partial class OptionCombExeView : HsWindow
    {
        /// <summary>
        /// 初始化组合行权视图类
        /// </summary>
        public OptionCombExeView()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            oce.Loading();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            oce.UnLoading();
        }
    }
}
