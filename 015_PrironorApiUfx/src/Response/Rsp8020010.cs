/*
 * Holds one reply record whose Parser copies eighteen named fields from a T2 unpacker onto
 * properties. It defaults to an empty string, a space or zero, except for the operator number. The
 * request id and error properties are not filled here.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8020010 : T2Conn.IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public string OperatorNo { get; set; }
        public string TraderId { get; set; }
        public string TraderName { get; set; }
        public int BranchNo { get; set; }
        public string ProdAccount { get; set; }
        public string ProductName { get; set; }
        public string TradeUnit { get; set; }
        public string AccountName { get; set; }
        /// <summary>
        /// AssetProp and PtunitStatus are single-character codes; the space default for a missing
        /// value cannot be told apart from a real space.
        /// </summary>
        public char AssetProp { get; set; }
        public char PtunitStatus { get; set; }
        public string PtcombiNo { get; set; }
        public string CombiName { get; set; }
        public string BrokerId { get; set; }
        public char AccessPlatType { get; set; }
        public string FundAccount { get; set; }
        public string ClientName { get; set; }
        public string CompanyName { get; set; }
        public string PositionStr { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // This is the only read without an explicit default, so a missing operator_no yields
            // whatever the single-argument GetStr overload returns rather than a guaranteed empty
            // string.
            this.OperatorNo = unPacker.GetStr("operator_no");
            this.TraderId = unPacker.GetStr("trader_id", "");
            this.TraderName = unPacker.GetStr("trader_name", "");
            // BranchNo defaults to 0 when absent, which reads the same as a real branch number of
            // 0.
            this.BranchNo = unPacker.GetInt("branch_no", 0);
            this.ProdAccount = unPacker.GetStr("prod_account", "");
            this.ProductName = unPacker.GetStr("product_name", "");
            this.TradeUnit = unPacker.GetStr("trade_unit", "");
            this.AccountName = unPacker.GetStr("account_name", "");
            this.AssetProp = unPacker.GetChar("asset_prop", ' ');
            this.PtunitStatus = unPacker.GetChar("ptunit_status", ' ');
            this.PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            this.CombiName = unPacker.GetStr("combi_name", "");
            this.BrokerId = unPacker.GetStr("broker_id", "");
            this.AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
            this.FundAccount = unPacker.GetStr("fund_account", "");
            this.ClientName = unPacker.GetStr("client_name", "");
            this.CompanyName = unPacker.GetStr("company_name", "");
            this.PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
