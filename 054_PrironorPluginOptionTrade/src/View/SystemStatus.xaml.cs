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

    /// <summary>
    /// Status grid view whose data context is its own SystemStatusViewModel, created before the
    /// XAML loads.
    /// </summary>
    public class SystemStatus : UserControl, IComponentConnector
    {
        private SystemStatusViewModel viewmodel;
        internal DataGridTemplateColumn templateColumn;
        internal HSUCF.WPF.Controls.HsDataGrid systemStatusInfo;
        private bool contentLoaded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReLoading()
        {
            // Re-runs the view model's load so the grid can be refreshed without rebuilding the
            // control.
            this.viewmodel.Loading();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (!this.contentLoaded)
            {
                this.contentLoaded = true;
                Uri resourceLocator = new Uri("/Mt.Plugin.OptionTrade;component/systemstatus.xaml", UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.systemStatusInfo = (HSUCF.WPF.Controls.HsDataGrid) target;
                    return;

                case 2:
                    this.templateColumn = (DataGridTemplateColumn) target;
                    return;
            }
            // Any unknown connection id marks the content as loaded so InitializeComponent will
            // not load the XAML again.
            this.contentLoaded = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SystemStatus()
        {
            this.viewmodel = new SystemStatusViewModel();
            this.InitializeComponent();
            // Set after InitializeComponent, so bindings resolve against the view model once the
            // named elements exist.
            base.DataContext = this.viewmodel;
        }
    }
}
