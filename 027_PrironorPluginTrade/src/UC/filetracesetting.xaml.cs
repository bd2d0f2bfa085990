/*
 * Code-behind that only loads the layout defined in XAML and adds no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// FileTraceSetting.xaml 的交互逻辑
    /// </summary>
    public partial class FileTraceSetting : UserControl
    {
        public FileTraceSetting()
        {
            InitializeComponent();
        }
    }
}
