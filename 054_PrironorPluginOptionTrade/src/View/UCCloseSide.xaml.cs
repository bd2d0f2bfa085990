/*
 * Wraps one inner close control so it can be hosted as an IUCPlugin, passing each account change
 * straight to it unchanged.
 */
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

    public partial class UCCloseSide : UserControl, IUCPlugin
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UCCloseSide()
        {
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UserChange(UserBase userBase)
        {
            // optClose is set by InitializeComponent, which the constructor runs.
            this.optClose.UserChange(userBase);
        }

    }
}
