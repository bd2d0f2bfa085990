/*
 * Holds one reply record. Parser copies six named fields from a T2 unpacker, with the branch
 * number defaulting to 0 and the text fields to empty strings.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8021008 : T2Conn.IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public int BranchNo { get; set; }
        public string PtcombiNo { get; set; }
        public string CombiName { get; set; }
        public string ProdAccount { get; set; }
        public string ProductName { get; set; }
        public string Remark { get; set; }

        /// <summary>
        /// The request id and error properties are not set here, and the t2 argument is unused.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.BranchNo = unPacker.GetInt("branch_no", 0);
            this.PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            this.CombiName = unPacker.GetStr("combi_name", "");
            this.ProdAccount = unPacker.GetStr("prod_account", "");
            this.ProductName = unPacker.GetStr("product_name", "");
            this.Remark = unPacker.GetStr("remark", "");
        }
    }
}
