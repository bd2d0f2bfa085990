/*
 * Holds one reply record. Parser copies six named fields from a T2 unpacker, using empty strings
 * for text, a space for PowerType and zero for Amount when a field is absent.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8021004 : T2Conn.IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public string ModelCode { get; set; }
        public string ExchangeType { get; set; }
        public string StockCodeReset { get; set; }
        public string StockName { get; set; }
        /// <summary>
        /// Amount defaults to 0, so a missing field reads the same as a real zero.
        /// </summary>
        public int Amount { get; set; }
        public char PowerType { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ModelCode = unPacker.GetStr("model_code", "");
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.StockCodeReset = unPacker.GetStr("stock_code_reset", "");
            this.StockName = unPacker.GetStr("stock_name", "");
            this.Amount = unPacker.GetInt("amount", 0);
            this.PowerType = unPacker.GetChar("power_type", ' ');
        }
    }
}
