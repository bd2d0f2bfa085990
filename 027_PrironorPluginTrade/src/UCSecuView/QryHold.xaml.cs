/*
 * Shows the stock positions of one account and turns a chosen row into a bubbling routed event
 * that a parent screen can handle. The view model follows its data from the moment the control
 * enters the visual tree until it leaves it. UserChange switches the view model to another
 * account.
 */
using Prironor.CustomControls.MTControl;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.UCSecuView
{
    /// <summary>
    /// Stock position query of 054's stock trading screen, over SecuQryHoldVM; a chosen row is
    /// raised as HoldInfoClick for the order panel.
    /// </summary>
    public partial class QryHold : MTUserControl
    {
        public static readonly RoutedEvent HoldInfoClickEvent = EventManager.RegisterRoutedEvent("HoldInfoClickHandler", RoutingStrategy.Bubble, typeof(EventHandler<RspHoldEventArgs>), typeof(QryHold));

        public event RoutedEventHandler HoldInfoClickHandler
        {
            add { AddHandler(HoldInfoClickEvent, value); }
            remove { RemoveHandler(HoldInfoClickEvent, value); }
        }

        private readonly SecuQryHoldVM vm;

        public QryHold()
        {
            InitializeComponent();
            vm = new SecuQryHoldVM();
            DataContext = vm;
            // Loaded and Unloaded can each fire more than once as the control moves in and out of
            // the tree, so the load and unload commands may run repeatedly.
            Loaded += (s, e) => vm.LoadCommand.Execute(null);
            Unloaded += (s, e) => vm.UnLoadCommand.Execute(null);
        }

        public void UserChange(UserBase userBase)
        {
            vm.UserChanged(userBase);
        }

        private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection, or a row of another type, raises nothing; the row is passed
            // both as the event source argument and as HoldInfo.
            if (dataGrid.SelectedItem is SecuPositionInfo row)
            {
                RaiseEvent(new RspHoldEventArgs(HoldInfoClickEvent, row) { HoldInfo = row });
            }
        }
    }
}
