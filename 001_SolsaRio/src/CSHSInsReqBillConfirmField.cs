using System.ComponentModel.Composition;

namespace SolsaRio
{
    /// <summary>
    /// Statement confirmation request; it holds only the account.
    /// </summary>
    public class CSHSInsReqBillConfirmField
    {
        public string AccountID
        {
            get;
            set;
        }

    }

}
