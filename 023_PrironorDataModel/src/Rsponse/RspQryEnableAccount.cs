/*
 * Holds one tradable account row as plain settable properties with no behaviour; other code fills
 * it and reads it.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One account the operator may trade with, from the enabled-account query.
    /// </summary>
    public class RspQryEnableAccount
    {
        public string AccountName { get; set; }
        public char AssetProp { get; set; }
        public int BranchNo { get; set; }
        public string ClientName { get; set; }
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        /// <summary>
        /// The account number is in FundAccout; code that binds or reflects by name must use that
        /// name as written.
        /// </summary>
        public string FundAccout { get; set; }
        /// <summary>
        /// OpenDate is an int; single-letter codes such as TradeFlag and PtUnitStatus are chars
        /// that read '\0' when unset.
        /// </summary>
        public int OpenDate { get; set; }
        public string ProdAccount { get; set; }
        public string ProdManager { get; set; }
        public string ProductName { get; set; }
        public char PtQuickFlag { get; set; }
        public char PtUnitStatus { get; set; }
        public string PtinvestAccount { get; set; }
        public int RequestID { get; set; }
        public char TradeFlag { get; set; }
    }
}
