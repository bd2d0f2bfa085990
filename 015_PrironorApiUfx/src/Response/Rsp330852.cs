/*
 * Holds a three-field reply about an exchange's clock, plus the shared error fields. Parser copies
 * them from the unpacker in one pass.
 */
namespace Prironor.Api.Ufx.Response
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;

    public class Rsp330852 : IApiRsp
    {
        public string ErrorInfo { get; set; }

        public int ErrorNo { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 系统时间
        /// </summary>
        public int CurrTime { get; set; }

        /// <summary>
        /// 时差
        /// </summary>
        public int DiffTime { get; set; }

        public int RequestID { get; set; }

        /// <summary>
        /// Reads error_no and error_info first, then the exchange type, curr_time and diff_time,
        /// all as flat values with 0 or empty-string fallbacks.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            this.FutuExchType = unPacker.GetStr("futu_exch_type", "");
            this.CurrTime = unPacker.GetInt("curr_time", 0);
            this.DiffTime = unPacker.GetInt("diff_time", 0);
        }
    }
}
