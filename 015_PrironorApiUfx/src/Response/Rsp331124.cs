/*
 * Holds a reply naming a fund account and its branch number, plus the shared error fields, all
 * filled by Parser.
 */
namespace Prironor.Api.Ufx.Response
{
    using System.Runtime.CompilerServices;
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;

    public class Rsp331124 : IApiRsp
    {
        public string ErrorInfo { get; set; }

        public int ErrorNo { get; set; }

        public string FundAccount { get; set; }

        public int RequestID { get; set; }
     
        public int BranchNo { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            this.FundAccount = unPacker.GetStr("fund_account", "");
            // branch_no is read as an int with fallback 0, while the fund account is kept as text.
            this.BranchNo = unPacker.GetInt("branch_no", 0);
        }
    }
}
