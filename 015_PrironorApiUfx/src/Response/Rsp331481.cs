/*
 * Holds a reply with two single-char codes, app_id_type and futu_sys_type. Parser reads each of
 * them with a space as fallback.
 */
namespace Prironor.Api.Ufx.Response
{
    using System.Runtime.CompilerServices;
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;

    public class Rsp331481 : IApiRsp
    {
        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public char AppIdType { get; set; }

        public char FutuSysType { get; set; }

        public int RequestID { get; set; }


        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error pair and RequestID are not read here.
            this.AppIdType = unPacker.GetChar("app_id_type", ' ');
            this.FutuSysType = unPacker.GetChar("futu_sys_type", ' ');
        }
    }
}
