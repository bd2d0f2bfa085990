/*
 * Maps one contract status push into five properties through Parser, reading each from its own key
 * with an empty string or a space as the fallback, and leaving ErrorNo, ErrorInfo and RequestID
 * unassigned.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 期货合约状态推送
    /// </summary>
    public class Push10012 : IApiRsp
    {

        public int ErrorNo { get; set; }

        public String ErrorInfo { get; set; }

        public int RequestID { get; set; }

        public String ExchangeType { get; set; }

        public Char FutuProductType { get; set; }

        public String FutucodeType { get; set; }

        public Char EntradeFlag { get; set; }

        public Char ExchStatus { get; set; }

        /// <summary>
        /// t2 is not used, and the five reads are independent, so their order does not matter.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuProductType = unPacker.GetChar("futu_product_type", ' ');
            FutucodeType = unPacker.GetStr("futucode_type", "");
            EntradeFlag = unPacker.GetChar("entrade_flag", ' ');
            ExchStatus = unPacker.GetChar("exch_status", ' ');

        }
    }
}
