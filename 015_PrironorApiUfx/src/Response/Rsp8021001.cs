/*
 * Holds a reply whose only payload is ModelCode, read from the unpacker with an empty-string
 * default; the request id and error fields are set outside Parser.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8021001 : T2Conn.IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public string ModelCode { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ModelCode = unPacker.GetStr("model_code", "");
        }
    }
}
