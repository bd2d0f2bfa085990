/*
 * Shows main-account fund balances by supplying the shared balance control with a fund query and
 * its update notification.
 */
using Prironor.CustomControls;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Rsponse;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Prironor.Plugin.Trade.TradeView
{
    /// <summary>
    /// balance.xaml 的交互逻辑
    /// </summary>
    internal partial class MainAccountBalance : BalanceControlBase
    {
        public MainAccountBalance()
        {
        }

        protected override void Init()
        {
            // Detaching before attaching means that calling Init again never registers the handler
            // twice.
            ClientService.GetInstance().RspFutuQryMainAccountFundNotify -= OnRspBalanceNotify;
            ClientService.GetInstance().RspFutuQryMainAccountFundNotify += OnRspBalanceNotify;
        }

        protected override List<RspFutuQryFund> GetBalance()
        {
            return ClientService.GetInstance().GetFutuMainAccountFundInfo();
        }
    }
}
