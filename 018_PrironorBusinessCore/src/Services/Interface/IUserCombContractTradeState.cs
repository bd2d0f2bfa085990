/*
 * Contract for raising, lowering and checking a per-name combination trade reference.
 */
namespace Prironor.Business.Core.Services.Interface
{
    internal interface IUserCombContractTradeState
    {
        bool IsCombTrade(string userComb);

        void IncCombTradeRef(string combName);

        void DecCombTradeRef(string combName);
    }
}
