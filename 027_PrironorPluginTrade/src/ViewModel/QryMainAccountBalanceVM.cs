/*
 * Reuses the QryBalanceVM behaviour but supplies futures main-account fund records from
 * ClientService, ignoring the user passed to GetBalance.
 */
using System.Collections.Generic;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.Trade.ViewModel
{
    class QryMainAccountBalanceVM : QryBalanceVM
    {
	     public QryMainAccountBalanceVM()
        {
           
        }
         protected override List<RspFutuQryFund> GetBalance(UserBase user)
        {
           return ClientService.GetInstance().GetFutuMainAccountFundInfo();
        }
    }
}
