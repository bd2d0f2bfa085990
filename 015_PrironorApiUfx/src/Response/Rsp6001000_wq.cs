/*
 * Holds one reply record of operator, account and session data, and fills part of it from an
 * IT2UnPacker. The empty constructor leaves every property at its C# default. Parser then copies
 * named wire fields into properties, using GetInt, GetStr or GetChar to match each property's
 * type. Properties that Parser does not assign, such as CompanyName, SessionNo or LastDate, keep
 * their defaults of 0, '\0' or null after parsing.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6001000_wq : IApiRsp
    {
        public Rsp6001000_wq()
        {
        }

        /// <summary>
        /// Parser does not assign RequestID, so it keeps whatever value is set on the object before
        /// or after parsing.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        ///错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// The char properties each hold a single-character code read with GetChar, not a string.
        /// </summary>
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        /// <summary>
        /// InitDate and CurrTime are kept as raw integers; no date or time conversion happens in
        /// this class.
        /// </summary>
        public int InitDate { get; set; }
        public int CurrTime { get; set; }
        public char SysStatus { get; set; }
        public int BranchNo { get; set; }
        public string OperatorName { get; set; }
        public string OperatorNo { get; set; }
        public char OperStatus { get; set; }
        public string AccountContent { get; set; }
        public string AccountName { get; set; }
        public char AccountStatus { get; set; }
        public char RoleType { get; set; }
        public int SessionNo { get; set; }
        public int ActionIn { get; set; }
        public string LoginRemark { get; set; }
        public string UserToken { get; set; }
        public string CompanyName { get; set; }
        public string ContentType { get; set; }
        public int CorpClientGroup { get; set; }
        public int CorpRiskLevel { get; set; }
        public int CorpEndDate { get; set; }
        public char ValidFlag { get; set; }
        public int FundaccountCount { get; set; }
        public string TradeUnit { get; set; }
        public string ClientRights { get; set; }
        public char LastOpEntrustWay { get; set; }
        public string LastOpStation { get; set; }
        public int SysnodeId { get; set; }
        public char AssetProp { get; set; }
        public char ProductFlag { get; set; }
        public char MessageFlag { get; set; }
        public char TabconfirmFlag  { get; set; }
        public int LastDate { get; set; }
        public char ForeignFlag { get; set; }

        #region IApiRsp 成员

        /// <summary>
        /// Each read is independent of the others, so their order has no effect on the result. A
        /// field read twice would simply overwrite the earlier value.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            OpEntrustWay = unPacker.GetChar("op_entrust_way");
            OpStation = unPacker.GetStr("op_station");
            InitDate = unPacker.GetInt("init_date");
            CurrTime = unPacker.GetInt("curr_time");
            SysStatus = unPacker.GetChar("sys_status");
            BranchNo = unPacker.GetInt("branch_no");
            // Values from operator_no, operator_name and oper_status are stored in AccountContent,
            // AccountName and AccountStatus. Code that needs them must read those properties, not
            // OperatorNo, OperatorName or OperStatus.
            AccountContent = unPacker.GetStr("operator_no");
            AccountName = unPacker.GetStr("operator_name");
            AccountStatus = unPacker.GetChar("oper_status");
            RoleType = unPacker.GetChar("role_type");
            // UserToken is the last field read. OperatorName, SessionNo and every property
            // declared below UserToken, except BranchNo, keep their defaults after parsing.
            UserToken = unPacker.GetStr("user_token");
        }

        #endregion
    }
}
