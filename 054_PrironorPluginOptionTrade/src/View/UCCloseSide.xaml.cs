namespace Prironor.Plugin.OptionTrade.View
{
    using Prironor.DataModel.Common;
    using Prironor.DataModel.Interface;
    using Prironor.Plugin.OptComb.UCOptionView;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// Close-position panel that forwards account changes to the embedded UCOptClose view.
    /// </summary>
    public class UCCloseSide : UserControl, IUCPlugin, IComponentConnector
    {
        internal Grid gridview;
        internal UCOptClose optClose;
        private bool contentLoaded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UCCloseSide()
        {
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UserChange(UserBase userBase)
        {
            // Requires Connect to have run; optClose is null before the XAML is loaded.
            this.optClose.UserChange(userBase);
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0"), MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeComponent()
        {
            if (!this.contentLoaded)
            {
                this.contentLoaded = true;
                Uri resourceLocator = new Uri("/Mt.Plugin.OptionTrade;component/plugins/ucclose.xaml", UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0"), MethodImpl(MethodImplOptions.NoInlining), EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.gridview = (Grid) target;
                    return;

                case 2:
                    this.optClose = (UCOptClose) target;
                    return;
            }
            // Unknown connection ids end up here and mark the content as loaded.
            this.contentLoaded = true;
        }
    }
}
