/*
 * Code-behind for a user control that only loads its XAML layout and has no logic of its own.
 */
using System.Windows.Controls;
using Prironor.Plugin.Fund.ViewModel;

namespace Prironor.Plugin.Fund.View
{
    /// <summary>
    /// StreamControl.xaml 的交互逻辑
    /// </summary>
    public partial class StreamControl : UserControl
    {
        public StreamControl()
        {
            InitializeComponent();
        }
    }
}
