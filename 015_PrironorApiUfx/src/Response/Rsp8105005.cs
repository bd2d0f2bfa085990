/*
 * Holds one reply record. Parser reads ArbitCode with an empty-string default and three integer
 * amounts that default to 0, leaving the request id and error properties to the caller.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8105005 : T2Conn.IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        public string ArbitCode { get; set; }
        public int CurrentAmount { get; set; }
        public int EnableAmount { get; set; }
        public int MaxEntrustAmount { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ArbitCode = unPacker.GetStr("arbit_code", "");
            this.CurrentAmount = unPacker.GetInt("current_amount", 0);
            this.EnableAmount = unPacker.GetInt("enable_amount", 0);
            this.MaxEntrustAmount = unPacker.GetInt("max_entrust_amount", 0);
        }
    }
}
