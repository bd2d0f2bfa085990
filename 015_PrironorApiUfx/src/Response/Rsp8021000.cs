/*
 * Holds one reply record. Parser copies five named fields from a T2 unpacker, with strings
 * defaulting to empty and PowerType to a space, and leaves the request id and error properties to
 * the caller.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8021000 : T2Conn.IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public string EnOperatorNo { get; set; }
        public string ModelCode { get; set; }
        public string ModelName { get; set; }
        public char PowerType { get; set; }
        public string Remark { get; set; }

        /// <summary>
        /// The t2 argument is unused here.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.EnOperatorNo = unPacker.GetStr("en_operator_no", "");
            this.ModelCode = unPacker.GetStr("model_code", "");
            this.ModelName = unPacker.GetStr("model_name", "");
            this.PowerType = unPacker.GetChar("power_type", ' ');
            this.Remark = unPacker.GetStr("remark", "");
        }
    }
}
