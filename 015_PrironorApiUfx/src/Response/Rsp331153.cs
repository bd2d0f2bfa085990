/*
 * Holds a reply listing the entrust ways for a branch: an int branch number, the en_entrust_way
 * code text and its name text, plus the error pair.
 */
namespace Prironor.Api.Ufx.Response
{
    using System.Runtime.CompilerServices;
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;

    public class Rsp331153 : IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            this.BranchNo = unPacker.GetInt("branch_no", 0);
            this.EnEntrustWay = unPacker.GetStr("en_entrust_way", "");
            // The code text and its name text are read from separate fields, and nothing here
            // splits or pairs their entries.
            this.EnEntrustWayName = unPacker.GetStr("en_entrust_way_name", "");

        }

        public int BranchNo { get; set; }

        public string EnEntrustWay { get; set; }

        public string EnEntrustWayName { get; set; }
    }
}
