using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Fund (balance) query: the fund rows of the selected account, read again on each fund push.
    /// </summary>
    public class QryBalanceVM : ViewModelBase
    {
        private UserBase _user;

        public QryBalanceVM()
        {
            Balances = new ObservableCollection<RspFutuQryFund>();
            ClientService.GetInstance().RspFutuQryFundNotify += (fund, user) => Refresh();
        }

        public ObservableCollection<RspFutuQryFund> Balances { get; }

        public void UserChange(UserBase user)
        {
            _user = user;
            Refresh();
        }

        public void Refresh()
        {
            var rows = GetBalance(_user) ?? new List<RspFutuQryFund>();
            Balances.Clear();
            foreach (var row in rows)
            {
                Balances.Add(row);
            }
        }

        /// <summary>The fund rows of the user; all accounts when none is chosen.</summary>
        protected virtual List<RspFutuQryFund> GetBalance(UserBase user)
        {
            return user == null ? ClientService.GetInstance().GetFutuFundInfo() : ClientService.GetInstance().GetFutuFundListByUserBase(user);
        }
    }
}
