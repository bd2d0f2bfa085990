/*
 * Response contract with request ID and error fields, filled in by Parser from an unpacker.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.T2Conn
{
    public interface IApiRsp
    {
        int RequestID { get; set; }

        int ErrorNo { get; set; }

        string ErrorInfo { get; set; }

        void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null);
    }
}
