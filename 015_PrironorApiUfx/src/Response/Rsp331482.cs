/*
 * Carries only the shared error and request properties, and its Parser takes no values from the
 * unpacker.
 */
namespace Prironor.Api.Ufx.Response
{
    using System.Runtime.CompilerServices;
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;

    public class Rsp331482 : IApiRsp
    {
        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public int RequestID { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
        }
    }
}
