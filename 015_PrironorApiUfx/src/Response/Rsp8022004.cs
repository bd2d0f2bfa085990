/*
 * Holds one row of the function 8022004 response. Parser reads each named column from the
 * unpacker's current row into a property, passing 0, an empty string or a space as the default. It
 * reads only the row the unpacker is positioned on; CommunicationHelper.SyncSend calls it once,
 * and only when the unpacker is not at end of data.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;

namespace Prironor.Api.Ufx.Response
{
   public class Rsp8022004: IApiRsp
   {
        /// <summary>
        /// RequestID, ErrorNo and ErrorInfo are not filled by Parser; they are left to the caller.
        /// </summary>
        public Int32 RequestID { set; get; }
        public Int32 ErrorNo { set; get; }
        public String ErrorInfo { set; get; }
        public Int32 InitDate { set; get; }
        public Int32 SerialNo { set; get; }
        public String ProdAccount { set; get; }
        public String PtcombiNo { set; get; }
        public Int32 CurrDate { set; get; }
        public Int32 CurrTime { set; get; }
        public String InstrDirectoperId { set; get; }
        public String TradeOper { set; get; }
        public Char InstrStatus { set; get; }
        public String TraderAccount { set; get; }
        public String ExchangeType { set; get; }
        public String InstrNoStr { set; get; }
        public String MoneyType { set; get; }
        public String FutucodeType { set; get; }
        public String FutuCode { set; get; }
        public Char WeaveType { set; get; }
        public Char HedgeType { set; get; }
        public Char ActionType { set; get; }
        public Char EntrustBs { set; get; }
        public Char FuturesDirection { set; get; }
        public Double InstrAmount { set; get; }
        public Double FutuEntrustPrice { set; get; }
        public Char PriceType { set; get; }
        public Double BusinessAmount { set; get; }
        public Double BusinessBalance { set; get; }
        public Char TimeCondition { set; get; }
        public String Remark { set; get; }
        public String CancelReason { set; get; }
        /// <summary>
        /// Each call overwrites every property it reads, so a reused instance keeps nothing from an
        /// earlier row except the three properties left to the caller.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            InitDate = unPacker.GetInt("init_date", 0);
            SerialNo = unPacker.GetInt("serial_no", 0);
            ProdAccount = unPacker.GetStr("prod_account", "");
            PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            CurrDate = unPacker.GetInt("curr_date", 0);
            CurrTime = unPacker.GetInt("curr_time", 0);
            InstrDirectoperId = unPacker.GetStr("instr_directoper_id", "");
            TradeOper = unPacker.GetStr("trade_oper", "");
            // Character columns default to a space rather than '\0', so an absent flag reads as '
            // ' here, unlike in the positional push parsers.
            InstrStatus = unPacker.GetChar("instr_status", ' ');
            TraderAccount = unPacker.GetStr("trader_account", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            InstrNoStr = unPacker.GetStr("instr_no_str", "");
            MoneyType = unPacker.GetStr("money_type", "");
            FutucodeType = unPacker.GetStr("futucode_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            WeaveType = unPacker.GetChar("weave_type", ' ');
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            ActionType = unPacker.GetChar("action_type", ' ');
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            // Amounts and prices are read as doubles with 0 as the default, so a missing amount
            // cannot be told apart from a real zero.
            InstrAmount = unPacker.GetDouble("instr_amount", 0);
            FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);
            PriceType = unPacker.GetChar("price_type", ' ');
            BusinessAmount = unPacker.GetDouble("business_amount", 0);
            BusinessBalance = unPacker.GetDouble("business_balance", 0);
            TimeCondition = unPacker.GetChar("time_condition", ' ');
            Remark = unPacker.GetStr("remark", "");
            CancelReason = unPacker.GetStr("cancel_reason", "");


        }

    }
}
