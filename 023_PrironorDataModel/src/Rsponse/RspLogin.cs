/*
 * Holds one login reply as plain settable properties with no behaviour; other code fills it and
 * reads the session, account and operator details from it.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Reply to a trading login: the session, the account and the counter's dates.
    /// </summary>
    public class RspLogin
    {
        public string AccountContent { get; set; }
        public string AccountName { get; set; }
        public char AccountStatus { get; set; }
        public int ActionIn { get; set; }
        public char AssetProp { get; set; }
        public int BranchNo { get; set; }
        public string ClientRights { get; set; }
        public string CompanyName { get; set; }
        public string ContentType { get; set; }
        public int CorpClientGroup { get; set; }
        public int CorpEndDate { get; set; }
        public int CorpRiskLevel { get; set; }
        /// <summary>
        /// Dates and times such as CurrTime, InitDate, LastDate and CorpEndDate are stored as int,
        /// so an unset one reads 0 rather than null.
        /// </summary>
        public int CurrTime { get; set; }
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public char ForeignFlag { get; set; }
        public string FundAccount { get; set; }
        public int FundaccountCount { get; set; }
        public int InitDate { get; set; }
        public int LastDate { get; set; }
        public char LastOpEntrustWay { get; set; }
        public string LastOpStation { get; set; }
        public string LoginRemark { get; set; }
        public char MessageFlag { get; set; }
        public char OpEntrustWay { get; set; }
        public char OperStatus { get; set; }
        public string OperatorName { get; set; }
        public string OperatorNo { get; set; }
        public char PasswordRiskTips { get; set; }
        public char ProductFlag { get; set; }
        public int RequestID { get; set; }
        public char RoleType { get; set; }
        /// <summary>
        /// SessionNo and UserToken are kept here for the calls made after login; this class only
        /// stores them.
        /// </summary>
        public int SessionNo { get; set; }
        public char SysStatus { get; set; }
        public int SysnodeId { get; set; }
        public char TabconfirmFlag { get; set; }
        public string UserToken { get; set; }
        public char ValidFlag { get; set; }
    }
}
