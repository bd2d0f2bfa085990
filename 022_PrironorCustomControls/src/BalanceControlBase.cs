using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.CustomControls
{
    /// <summary>
    /// Base of the fund (balance) views: the derived view subscribes its fund push in Init and
    /// supplies the fund rows in GetBalance; the rows become the DataContext its grid binds to.
    /// Each push re-reads the rows on the UI thread.
    /// </summary>
    public abstract class BalanceControlBase : UserControl
    {
        protected BalanceControlBase()
        {
            Loaded += BalanceControlBase_Loaded;
        }

        private void BalanceControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            Init();
            RefreshBalance();
        }

        /// <summary>Subscribes the fund push (its handler is OnRspBalanceNotify).</summary>
        protected abstract void Init();

        /// <summary>The fund rows to show.</summary>
        protected abstract List<RspFutuQryFund> GetBalance();

        /// <summary>Fund push handler: the rows are read again and shown.</summary>
        protected void OnRspBalanceNotify(RspFutuQryFund fund, UserBase user)
        {
            Dispatcher.BeginInvoke(new Action(RefreshBalance));
        }

        /// <summary>Reads the fund rows and shows them.</summary>
        protected void RefreshBalance()
        {
            DataContext = GetBalance();
        }
    }
}
