/*
 * Holds one reply record. Parser copies nine named fields from a T2 unpacker, using empty strings
 * for text, a space for EntrustStatus and zero for the integer fields. The request id and error
 * properties are not set by Parser.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8105003 : T2Conn.IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        public int EntrustNo { get; set; }
        public string ExchangeType { get; set; }
        public string FutuCode { get; set; }
        /// <summary>
        /// WithdrawAmount defaults to 0 when absent, which cannot be told apart from a reply that
        /// reports zero.
        /// </summary>
        public int WithdrawAmount { get; set; }
        public char EntrustStatus { get; set; }
        public string PtEntrustReference { get; set; }
        public int PtSessionNo { get; set; }
        public string WithdrawReference { get; set; }
        public int EntrustTime { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.EntrustNo = unPacker.GetInt("entrust_no", 0);
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.FutuCode = unPacker.GetStr("futu_code", "");
            this.WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            this.EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            this.PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            this.PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            this.WithdrawReference = unPacker.GetStr("withdraw_reference", "");
            this.EntrustTime = unPacker.GetInt("entrust_time", 0);
        }
    }
}
