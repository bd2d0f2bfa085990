/*
 * Keeps an in-memory count, per name, of trades in progress for user combinations. Inc and Dec
 * adjust the count, and IsCombTrade reports true while it is above zero.
 */
using System.Collections.Generic;
using Prironor.Business.Core.Services.Interface;

namespace Prironor.Business.Core.Services.Impl
{
    public class UserCombContractTradeStateImp : IUserCombContractTradeState
    {

        private Dictionary<string, int> combTradeRefDict = new Dictionary<string, int>();

        public void DecCombTradeRef(string combName)
        {
            int refValue = GetCombTradeRef(combName);
            // Decrementing stops at zero, so extra Dec calls leave the count at 0 instead of
            // making it negative.
            if (refValue > 0)
            {
                refValue--;
                this.combTradeRefDict[combName] = refValue;
            }
        }

        public void IncCombTradeRef(string combName)
        {
            int refValue = GetCombTradeRef(combName);
            if (refValue >= 0)
            {
                refValue++;
                this.combTradeRefDict[combName] = refValue;
            }
        }

        public bool IsCombTrade(string combName)
        {
            return GetCombTradeRef(combName) > 0;
        }

        private int GetCombTradeRef(string combName)
        {
            int refValue = 0;
            // An unknown name is inserted with 0 on its first lookup, so even IsCombTrade adds a
            // dictionary entry.
            if (!this.combTradeRefDict.ContainsKey(combName))
            {
                this.combTradeRefDict[combName] = refValue;
            }
            else
            {
                refValue = this.combTradeRefDict[combName];
            }
            return refValue;
        }
 
    }
}
