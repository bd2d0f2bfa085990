/*
 * Fill summary for a single fund account, adding a change-notifying FundAccount to the contract,
 * side, amount and average price inherited from OrderSummary2.
 */
using HSUCF.WPF.Core;
using System;

namespace Prironor.Plugin.TradeCmd.Model
{
    class AccountSummary:OrderSummary2
    {
        private String _fundAccount;

        public String FundAccount
        {
            get
            {
                return _fundAccount;
            }
            set
            {
                if (value != _fundAccount)
                {
                    _fundAccount = value;
                    RaisePropertyChanged("FundAccount");
                }
            }
        }
    }
}
