/*
 * Declares one call through which an implementer supplies its UserCombContractModel.
 */
using Prironor.DataModel.Common;

namespace Prironor.DataModel.UserComb
{
    public interface IUserCombContractMarketData
    {
        UserCombContractModel GetUserCombContract();
    }
}
