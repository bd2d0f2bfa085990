/*
 * Plugin view derived from PluginBase; its constructor only loads the content declared in its XAML
 * through InitializeComponent, with no other logic here.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;
using Prironor.Common.Public;
using Prironor.Plugin.HQ.Model;
using Prironor.Plugin.HQ.ViewModel;
using System.Windows;
using System.Windows.Controls;
using Prironor.Log;
using Prironor.Common.Extend;
using System.Windows.Threading;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// NTQuotesView.xaml 的交互逻辑
    /// </summary>
    public partial class NTQuotesView : PluginBase
    {
        public NTQuotesView()
        {
            InitializeComponent();
        }
    }
}
