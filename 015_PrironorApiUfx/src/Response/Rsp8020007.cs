/*
 * Carries one character flag read in Parser from "bill_flag"; ErrorNo, ErrorInfo and RequestID are
 * not set there and keep their defaults unless assigned elsewhere.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8020007 : IApiRsp
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        /// <summary>
        /// 结算单标志
        /// </summary>
        public char BillFlag { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            BillFlag = unPacker.GetChar("bill_flag");
        }
    }
}
