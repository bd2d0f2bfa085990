/*
 * Hosts a trading tool panel as a dockable or floating plugin. An account combo chooses which of
 * two inner panels, option or securities, is shown and given the account. A selection goes from
 * accountCmb into TradeToolsVm through OnFundAccountChanged, and the matching panel then gets the
 * view model's BindUserBase. The main action button calls a method on the main window's data
 * context, found by reflection.
 */
namespace Prironor.Plugin.OptionTrade.View
{
    using HSUCF.WPF.Core;
    using Prironor.Common.Public;
    using Prironor.DataModel.Common;
    using Prironor.Plugin.OptionTrade.ViewModel;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;

    public partial class TradeTools : PluginBase
    {
        private TradeToolsVm viewmodel;
        private Action dragcallback;
        private int closing;
        private readonly double topbar;
        private readonly double bottombar;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TradeTools()
        {
            this.viewmodel = new TradeToolsVm();
            // topbar is added to the float window's height over the control's own height, and
            // bottombar is the gap left above the main window's bottom edge.
            this.topbar = 40.0;
            this.bottombar = 20.0;
            this.InitializeComponent();
            this.InitEvents();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClosingHandler(PluginBase o, PluginOperEventArgs p)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void mainActionButton_Click(object sender, RoutedEventArgs e)
        {
            // The method is looked up by name on whatever object is the main window's DataContext.
            // If no public SettingEndDay exists, the click does nothing. Invoke with null
            // arguments expects a parameterless method.
            object dataContext = PBoxContext.MainWindow.DataContext;
            MethodInfo method = dataContext.GetType().GetMethod("SettingEndDay");
            if (method != null)
            {
                method.Invoke(dataContext, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void floatButton_Click(object sender, RoutedEventArgs e)
        {
            // IsFloat picks the direction: a floating panel is docked back and a docked one is
            // floated. The caption is switched to name the next action.
            if (base.IsFloat)
            {
                this.floatButton.Content = "浮动";
                UcfContext.PluginOper.ExecuteDock(this);
            }
            else
            {
                this.floatButton.Content = "停靠";
                // The size is read before ExecuteFloat so the new window gets the size the control
                // had while docked. FloatWindow is only touched once ExecuteFloat has run.
                double actualHeight = base.ActualHeight;
                double actualWidth = base.ActualWidth;
                base.FloatWindowHeight = actualHeight;
                base.FloatWindowWidth = actualWidth;
                UcfContext.PluginOper.ExecuteFloat(this);
                base.FloatWindow.Width = actualWidth;
                base.FloatWindow.Height = actualHeight + this.topbar;
                base.FloatWindow.Left = PBoxContext.MainWindow.Left;
                // Example: main window Top 100 and Height 800 with a control height of 300 give a
                // window height of 340 and Top 100 + 800 - 340 - 20 = 540.
                base.FloatWindow.Top = (PBoxContext.MainWindow.Top + PBoxContext.MainWindow.Height) - base.FloatWindow.Height - this.bottombar;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitEvents()
        {
            this.titlePanel.DataContext = this.viewmodel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Any state other than Visible, Collapsed included, counts as hidden and brings the
            // option panel back.
            if (this.unitilyOption.Visibility == System.Windows.Visibility.Visible)
            {
                this.unitilyOption.Visibility = System.Windows.Visibility.Hidden;
                this.unitilySecu.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.unitilyOption.Visibility = System.Windows.Visibility.Visible;
                this.unitilySecu.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AccountCmb_Selected(object sender, SelectionChangedEventArgs e)
        {
            // This handler is not hooked up in the XAML; the combo's Checked event goes to
            // AccountCmb_Checked instead.
            this.viewmodel.OnFundAccountChanged(this.accountCmb.CheckedItem as UserBase);
            // Here the panel is chosen from the view model's BindUserBase rather than from the
            // checked item. A null user or another business type leaves both panels as they were.
            UserBase bindUserBase = this.viewmodel.BindUserBase;
            if ((bindUserBase != null) && (bindUserBase.BusiType == BusiType.Option))
            {
                this.unitilyOption.Visibility = System.Windows.Visibility.Visible;
                this.unitilySecu.Visibility = System.Windows.Visibility.Hidden;
                this.unitilyOption.UserChange(this.viewmodel.BindUserBase);
            }
            else
            {
                UserBase base3 = this.viewmodel.BindUserBase;
                if (((base3 != null) && (base3.BusiType == BusiType.Secu)) && !string.IsNullOrWhiteSpace(this.viewmodel.BindUserBase?.AccountID))
                {
                    this.unitilyOption.Visibility = System.Windows.Visibility.Hidden;
                    this.unitilySecu.Visibility = System.Windows.Visibility.Visible;
                    this.unitilySecu.UserChange(this.viewmodel.BindUserBase);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AccountCmb_Checked(object sender, HSUCF.WPF.Controls.HsCheckedEventArgs e)
        {
            UserBase checkedItem = this.accountCmb.CheckedItem as UserBase;
            // The view model is updated first, so the BindUserBase passed to a panel below is read
            // after the change.
            this.viewmodel.OnFundAccountChanged(checkedItem);
            if ((checkedItem != null) && (checkedItem.BusiType == BusiType.Option))
            {
                this.unitilyOption.Visibility = System.Windows.Visibility.Visible;
                this.unitilySecu.Visibility = System.Windows.Visibility.Hidden;
                this.unitilyOption.UserChange(this.viewmodel.BindUserBase);
            }
            else if (((checkedItem != null) && (checkedItem.BusiType == BusiType.Secu)) && !string.IsNullOrWhiteSpace(this.viewmodel.BindUserBase?.AccountID))
            {
                this.unitilyOption.Visibility = System.Windows.Visibility.Hidden;
                this.unitilySecu.Visibility = System.Windows.Visibility.Visible;
                this.unitilySecu.UserChange(this.viewmodel.BindUserBase);
            }
        }
    }
}
