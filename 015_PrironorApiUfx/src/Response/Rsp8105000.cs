/*
 * Holds a reply with two integer amounts, EnableAmount and MaxEntrustAmount, each read by name
 * from the unpacker with a default of 0; Parser does not set the request id or error fields.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8105000 : T2Conn.IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public int EnableAmount { get; set; }
        public int MaxEntrustAmount { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.EnableAmount = unPacker.GetInt("enable_amount", 0);
            this.MaxEntrustAmount = unPacker.GetInt("max_entrust_amount", 0);
        }
    }
}
