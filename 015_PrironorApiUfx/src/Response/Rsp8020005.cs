/*
 * Carries a single operator code read in Parser from "order_operator_no"; ErrorNo, ErrorInfo and
 * RequestID are not set there and keep their defaults unless assigned elsewhere.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8020005 : IApiRsp
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        /// <summary>
        /// 复核员编码
        /// </summary>
        public string OrderOperatorNo { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            OrderOperatorNo = unPacker.GetStr("order_operator_no");
        }
    }
}
