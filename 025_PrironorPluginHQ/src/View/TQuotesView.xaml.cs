/*
 * Plugin view derived from PluginBase; its constructor only loads its XAML-declared content
 * through InitializeComponent.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Extend;
using System.Windows;
using System.Windows.Controls;
using Prironor.Plugin.HQ.ViewModel;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// TQuotesView.xaml 的交互逻辑
    /// </summary>
    public partial class TQuotesView : PluginBase
    {
        public TQuotesView()
        {
            InitializeComponent();
        }
    }
}
