/*
 * Builds a WPF user control whose XAML bindings draw their data from the StandardGrid passed to
 * its constructor.
 */
namespace Prironor.AlgoOrder.Official.Grid {
    using System.Windows;
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;
    
    /// <summary>
    /// StandardGridConfig
    /// </summary>
    public partial class StandardGridConfig : System.Windows.Controls.UserControl {
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StandardGridConfig(StandardGrid standardGrid) {
            InitializeComponent();
            // The grid becomes the binding source for XAML elements loaded by InitializeComponent
            // that set no source of their own.
            this.DataContext = standardGrid;
        }
    }
}
