/*
 * Gives callers one shared trade-state tracker. A static field, built when the type initializes,
 * holds the only instance, and its private constructor supplies UserCombContractTradeStateImp.
 * Each public method forwards directly to that implementation, so all callers share one set of
 * reference counts.
 */
using Prironor.Business.Core.Services.Interface;
using Prironor.Business.Core.Services.Impl;
using Prironor.DataModel.Common;

namespace Prironor.Business.Core.Services
{
    public class UserCombContractTradeStateService
    {
        private static UserCombContractTradeStateService _tradeStateService = new UserCombContractTradeStateService();
        
        private IUserCombContractTradeState combContractTradeState;

        private UserCombContractTradeStateService() 
        {
            // The implementation is fixed here, so using a different IUserCombContractTradeState
            // means changing this line.
            this.combContractTradeState = new UserCombContractTradeStateImp();
        }

        public static UserCombContractTradeStateService GetInstance()
        {
            return _tradeStateService;
        }

        public bool IsCombTrade(string userComb)
        {
            return this.combContractTradeState.IsCombTrade(userComb);
        }

        public void IncCombTradeRef(string combName)
        {
            this.combContractTradeState.IncCombTradeRef(combName);
        }

        public void DecCombTradeRef(string combName)
        {
            this.combContractTradeState.DecCombTradeRef(combName);
        }
 
    }
}
