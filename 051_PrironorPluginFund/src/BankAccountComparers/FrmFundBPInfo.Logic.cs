/*
 * Treats two bank-account query responses as equal when their BankAccount values match, so LINQ
 * methods such as Distinct can use it to drop repeated accounts.
 */
using System.Collections.Generic;
using Prironor.DataModel.Rsponse;

namespace BankAccountComparers
{
    internal class BankAccountComparer : IEqualityComparer<RspClientBankacctQry>
    {
        #region IEqualityComparer<RspClientBankacctQry> 成员

        public bool Equals(RspClientBankacctQry c, RspClientBankacctQry d)
        {
            // Neither argument is null-checked, so a null c or d throws NullReferenceException.
            return c.BankAccount == d.BankAccount;
        }

        public int GetHashCode(RspClientBankacctQry c)
        {
            return c.ToString().GetHashCode();
        }
        #endregion
    }
}
