/*
 * Request contract: function ID, request ID, operator station, and writing its parameters into a
 * packer.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.T2Conn
{
    public interface IApiReq
    {
        int FunctionID { get; }

        int RequestID { get; set; }

        string OpStation { get; set; }

        void InitParams(IT2Packer packer, IT2DataHandler t2 = null);
    }
}
