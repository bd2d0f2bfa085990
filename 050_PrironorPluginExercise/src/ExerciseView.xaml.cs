/*
 * Code-behind for a window that only loads its XAML-defined content and holds no state or
 * handlers.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Exercise
{
    /// <summary>
    /// ExerciseView.xaml 的交互逻辑
    /// </summary>
    public partial class ExerciseView : HSUCF.WPF.Controls.HsWindow
    {

        public ExerciseView()
        {
            InitializeComponent();
        }
    }
}
