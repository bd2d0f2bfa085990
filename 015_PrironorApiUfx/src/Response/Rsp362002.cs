/*
 * Holds one row of the 资产账户与产品账户绑定关系查询 (asset account to product account binding) response. Parser
 * reads error_no and error_info, then copies nine fields whose wire names are the snake-case forms
 * of the property names. RequestID is left unassigned.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 资产账户与产品账户绑定关系查询 
    /// </summary>
    public class Rsp362002 : IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        /// <summary>
        /// BranchNo is the only int among these fields. The account, product and name fields are
        /// strings.
        /// </summary>
        public int BranchNo { get; set; }
        public string ProdAccount { get; set; }
        public string ProductName { get; set; }
        /// <summary>
        /// AuditFlag and TradeFlag are single chars stored as received, with no check of their
        /// values.
        /// </summary>
        public char AuditFlag { get; set; }
        public string PtinvestAccount { get; set; }
        public string AccountName { get; set; }
        public string TradeUnit { get; set; }
        public string ClientName { get; set; }
        public char TradeFlag { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            BranchNo = unPacker.GetInt("branch_no");
            ProdAccount = unPacker.GetStr("prod_account");
            ProductName = unPacker.GetStr("product_name");
            AuditFlag = unPacker.GetChar("audit_flag");
            PtinvestAccount = unPacker.GetStr("ptinvest_account");
            AccountName = unPacker.GetStr("account_name");
            TradeUnit = unPacker.GetStr("trade_unit");
            ClientName = unPacker.GetStr("client_name");
            TradeFlag = unPacker.GetChar("trade_flag");
        }
    }
}
