/*
 * Acts as a shell for securities tools: tree items select pages of tbSecuControl, a user switch is
 * passed on to every hosted page, and one item asks the main window to change skin. Each tvi
 * handler sets a fixed tab index, so these indices must match the order of tabs in the XAML.
 */
using System.Windows.Controls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using System.Windows.Input;
using System.Windows;
using System.Reflection;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.Plugin.OptionTrade.ViewModel;

namespace Prironor.Plugin.OptionTrade.View
{
    /// <summary>
    /// UCUnilitySecu.xaml 的交互逻辑
    /// </summary>
    public partial class UCUnilitySecu : UserControl, IUCPlugin
    {
        /// <summary>
        /// Holds the view model passed in through SetTradeToolsVm; it is null until that call.
        /// </summary>
        TradeToolsVm optvm;
        public UCUnilitySecu()
        {
            InitializeComponent();
        }

        internal void SetTradeToolsVm(TradeToolsVm vm)
        {
            optvm = vm;
        }

        #region IUCPlugin 成员
        

        /// <summary>
        /// Forwards the user to all nine hosted pages so each one learns of the account switch.
        /// </summary>
        public void UserChange(UserBase userBase)
        {
            secuTradeTool.UserChange(userBase);
            secuOrderInfo.UserChange(userBase);
            secuTradeInfo.UserChange(userBase);
            secuHisDeliver.UserChange(userBase);
            secuHisOrder.UserChange(userBase);
            secuHisTrader.UserChange(userBase);
            secuBankTransfer.UserChange(userBase);
            secuHisFundSecu.UserChange(userBase);
            secuAlertPwd.UserChange(userBase);
        }
        #endregion

        private void tvi0_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            tbSecuControl.SelectedIndex = 0;
        }

        private void tvi1_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            tbSecuControl.SelectedIndex = 1;
        }

        /// <summary>
        /// Handler names skip numbers, so the index does not match the name's suffix: tvi3 selects
        /// tab 2, and so on up to tvi11, which selects tab 8.
        /// </summary>
        private void tvi3_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            tbSecuControl.SelectedIndex = 2;
        }

        private void tvi4_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            tbSecuControl.SelectedIndex = 3;
        }

        private void tvi6_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            tbSecuControl.SelectedIndex = 4;
        }

        private void tvi7_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            tbSecuControl.SelectedIndex = 5;
        }

        private void tvi8_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            tbSecuControl.SelectedIndex = 6;
        }

        private void tvi10_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            tbSecuControl.SelectedIndex = 7;
        }

        private void tvi11_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            tbSecuControl.SelectedIndex = 8;
        }

        /// <summary>
        /// Looks up a public method named ChangeSkin on the main window's DataContext by reflection
        /// and invokes it with no arguments. If no such method exists nothing happens; if several
        /// overloads share the name, GetMethod throws AmbiguousMatchException.
        /// </summary>
        private void tviChange_MouseDown(object sender, MouseButtonEventArgs e)
        {
            object mainWindow = PBoxContext.MainWindow.DataContext;

            MethodInfo MyMethodInfo = mainWindow.GetType().GetMethod("ChangeSkin");
            if (MyMethodInfo != null)
            {
                MyMethodInfo.Invoke(mainWindow, null);
            }
        }

        /// <summary>
        /// Selects tab 9 and then asks secuSystemStatus to reload, so that page is refreshed each
        /// time it is opened from the tree.
        /// </summary>
        private void tvi00_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            tbSecuControl.SelectedIndex = 9;
            secuSystemStatus.ReLoading();
        }
    }
}
