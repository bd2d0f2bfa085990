/*
 * Captures the reply to an account session request, read into one flat object by a single Parser
 * pass. It holds identity fields, date fields, status flags, the fund account, the session number
 * and a user token. Several properties take their value from fields whose wire names differ from
 * the property names, so the read lines are the only reliable map. Char flags fall back to a space
 * and ints to 0 when Parser passes its fallbacks.
 */
namespace Prironor.Api.Ufx.Response
{
    using System.Runtime.CompilerServices;
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;

    public class Rsp331100 : IApiRsp
    {
        /// <summary>
        /// Filled from the account_content field, not from a field named account_id.
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// Filled from client_name.
        /// </summary>
        public string AccountName { get; set; }

        public char AccountStatus { get; set; }

        public int ActionIn { get; set; }

        public char AssetProp { get; set; }

        public int BranchNo { get; set; }

        public string ClientRights { get; set; }

        public string CompanyName { get; set; }

        public int CorpClientGroup { get; set; }

        public int CorpEndDate { get; set; }

        public int CorpRiskLevel { get; set; }

        public string ContentType { get; set; }

        public int CurrTime { get; set; }

        public string ErrorInfo { get; set; }

        public int ErrorNo { get; set; }

        public int RequestID { get; set; }

        public char ForeignFlag { get; set; }

        public string FundAccount { get; set; }

        /// <summary>
        /// Read as an int from fundaccount_count, independently of the single FundAccount text.
        /// </summary>
        public int FundaccountCount { get; set; }

        public int InitDate { get; set; }

        public int LastDate { get; set; }

        public char LastOpEntrustWay { get; set; }

        public string LastOpStation { get; set; }


        public string LoginRemark { get; set; }

        public char MessageFlag { get; set; }

        public char OpEntrustWay { get; set; }

        public string OpStation { get; set; }

        public string OperatorName { get; set; }

        public string OperatorNo { get; set; }

        public char OperStatus { get; set; }

        /// <summary>
        /// 密码风险提示标志 Y：需要提示
        ///N：不提示
        /// </summary>
        public char PasswordRiskTips { get; set; }

        public char ProductFlag { get; set; }

        public char RoleType { get; set; }

        /// <summary>
        /// SessionNo comes from session_no as an int.
        /// </summary>
        public int SessionNo { get; set; }

        public int SysnodeId { get; set; }

        public char SysStatus { get; set; }

        public char TabconfirmFlag { get; set; }

        /// <summary>
        /// UserToken is copied verbatim from user_token.
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// Each assignment passes a fallback to the unpacker: "" for text, 0 for ints and ' ' for
        /// char flags. The order of reads follows the field list rather than the order the
        /// properties are declared in.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            this.InitDate = unPacker.GetInt("init_date", 0);
            this.SysStatus = unPacker.GetChar("sys_status", ' ');
            this.CompanyName = unPacker.GetStr("company_name", "");
            this.ContentType = unPacker.GetStr("content_type", "");
            // The property name and the field name differ here: AccountID reads account_content.
            this.AccountID = unPacker.GetStr("account_content", "");
            this.BranchNo = unPacker.GetInt("branch_no", 0);
            // AccountName is taken from client_name.
            this.AccountName = unPacker.GetStr("client_name", "");
            this.CorpClientGroup = unPacker.GetInt("corp_client_group", 0);
            this.CorpRiskLevel = unPacker.GetInt("corp_risk_level", 0);
            this.CorpEndDate = unPacker.GetInt("corp_end_date", 0);
            // ValidFlag is declared after Parser, at the end of the class, but it is set in this
            // pass.
            this.ValidFlag = unPacker.GetChar("valid_flag", ' ');
            this.FundaccountCount = unPacker.GetInt("fundaccount_count", 0);
            this.FundAccount = unPacker.GetStr("fund_account", "");
            this.ClientRights = unPacker.GetStr("client_rights", "");
            this.LastOpEntrustWay = unPacker.GetChar("last_op_entrust_way", ' ');
            this.LastOpStation = unPacker.GetStr("last_op_station", "");
            this.SysnodeId = unPacker.GetInt("sysnode_id", 0);
            this.UserToken = unPacker.GetStr("user_token", "");
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            this.AssetProp = unPacker.GetChar("asset_prop", ' ');
            this.ProductFlag = unPacker.GetChar("product_flag", ' ');
            this.MessageFlag = unPacker.GetChar("message_flag", ' ');
            this.TabconfirmFlag = unPacker.GetChar("tabconfirm_flag", ' ');
            this.LastDate = unPacker.GetInt("last_date", 0);
            this.SessionNo = unPacker.GetInt("session_no", 0);
            this.ForeignFlag = unPacker.GetChar("foreign_flag", ' ');
            // Expects a single char such as Y or N, as its summary lists. The fallback is a space
            // when Parser passes no other value.
            this.PasswordRiskTips = unPacker.GetChar("password_risk_tips", ' ');
        }

        public char ValidFlag { get; set; }
    }
}
