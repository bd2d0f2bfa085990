using System.ComponentModel.Composition;

namespace SolsaRio
{
    /// <summary>
    /// Account query by branch and account identifier.
    /// </summary>
    public class CSHSInsReqQryAccountField
    {
        public int BranchID
        {
            get;
            set;
        }
        public string AccountID
        {
            get;
            set;
        }

    }

}
