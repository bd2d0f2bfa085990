/*
 * Holds a reply carrying the shared error fields and one special_flag char. Parser reads them in a
 * single pass.
 */
namespace Prironor.Api.Ufx.Response
{
    using System.Runtime.CompilerServices;
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;

    public class Rsp331101 : IApiRsp
    {
        public string ErrorInfo { get; set; }

        public int ErrorNo { get; set; }

        public int RequestID { get; set; }

        public char SpecialFlag { get; set; }
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            // SpecialFlag is the only field beyond the error pair, and it falls back to a space.
            this.SpecialFlag = unPacker.GetChar("special_flag", ' ');
        }
    }
}
