/*
 * Hosts a status panel whose bindings resolve against one SystemStatusViewModel made per control.
 * ReLoading lets the host refresh that view model's data on demand.
 */
namespace Prironor.Plugin.OptionTrade.View
{
    using HSUCF.WPF.Core;
    using Prironor.Plugin.OptionTrade.ViewModel;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public partial class SystemStatus : UserControl
    {
        private SystemStatusViewModel viewmodel;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReLoading()
        {
            this.viewmodel.Loading();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SystemStatus()
        {
            this.viewmodel = new SystemStatusViewModel();
            this.InitializeComponent();
            // Assigned after InitializeComponent, so the elements built from the XAML take this
            // view model as their binding source.
            base.DataContext = this.viewmodel;
        }
    }
}
