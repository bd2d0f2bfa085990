/*
 * Carries a date and a serial number from the reply, both read as ints in Parser; ErrorNo,
 * ErrorInfo and RequestID are not set there and keep their defaults unless assigned elsewhere.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8020001 : IApiRsp
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        /// <summary>
        /// 日期
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// 流水号
        /// </summary>
        public int SerialNo { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            InitDate = unPacker.GetInt("init_date");
            SerialNo = unPacker.GetInt("serial_no");
        }
    }
}
