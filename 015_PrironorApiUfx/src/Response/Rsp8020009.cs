/*
 * Holds one reply record and fills it from a T2 unpacker. Parser copies thirty-one named fields
 * onto matching properties and passes the unpacker a default for each: an empty string for text, a
 * space for single-character codes and zero for numbers. The request id, error number and error
 * text belong to the same interface, but Parser never sets them, so they must be filled
 * separately. No value is checked, converted or combined, so the object is a flat copy of what the
 * unpacker returned.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8020009 : T2Conn.IApiRsp
    {
        /// <summary>
        /// Required by the response interface; Parser leaves these three untouched, so they keep
        /// whatever value the caller assigns.
        /// </summary>
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public string TradeUnit { get; set; }
        public string TraderId { get; set; }
        public string ProdAccount { get; set; }
        public string BrokerId { get; set; }
        public char AccessPlatType { get; set; }
        public string FundAccount { get; set; }
        public int EntrustNo { get; set; }
        public string PtEntrustReference { get; set; }
        public int PtSessionNo { get; set; }
        public int BusinessSerialNo { get; set; }
        public string ExchangeType { get; set; }
        public string FutuCode { get; set; }
        public string MoneyType { get; set; }
        public char FuturesDirection { get; set; }
        public char EntrustBs { get; set; }
        public char HedgeType { get; set; }
        public double FutuBusinessPrice { get; set; }
        public char EntrustType { get; set; }
        public int BusinessTime { get; set; }
        public int BusinessAmount { get; set; }
        public double BusinessFare { get; set; }
        public string BusinessId { get; set; }
        public double BusinessMargin { get; set; }
        public double BusinessBalance { get; set; }
        public string PtcombiNo { get; set; }
        public int JoinInitDate { get; set; }
        public int BusinessDate { get; set; }
        public int InitDate { get; set; }
        public int SerialNo { get; set; }
        public int ClearDate { get; set; }
        public string PositionStr { get; set; }

        /// <summary>
        /// The t2 argument is part of the shared signature and is not used by this record.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.TradeUnit = unPacker.GetStr("trade_unit", "");
            this.TraderId = unPacker.GetStr("trader_id", "");
            this.ProdAccount = unPacker.GetStr("prod_account", "");
            this.BrokerId = unPacker.GetStr("broker_id", "");
            // Single-character codes default to a space, so a space cannot be told apart from a
            // missing code.
            this.AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
            this.FundAccount = unPacker.GetStr("fund_account", "");
            this.EntrustNo = unPacker.GetInt("entrust_no", 0);
            this.PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            this.PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            this.BusinessSerialNo = unPacker.GetInt("business_serial_no", 0);
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.FutuCode = unPacker.GetStr("futu_code", "");
            this.MoneyType = unPacker.GetStr("money_type", "");
            this.FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            this.HedgeType = unPacker.GetChar("hedge_type", ' ');
            // Price, fare, margin and balance are doubles that default to 0, so a missing value
            // reads the same as a real zero.
            this.FutuBusinessPrice = unPacker.GetDouble("futu_business_price", 0);
            this.EntrustType = unPacker.GetChar("entrust_type", ' ');
            this.BusinessTime = unPacker.GetInt("business_time", 0);
            this.BusinessAmount = unPacker.GetInt("business_amount", 0);
            this.BusinessFare = unPacker.GetDouble("business_fare", 0);
            this.BusinessId = unPacker.GetStr("business_id", "");
            this.BusinessMargin = unPacker.GetDouble("business_margin", 0);
            this.BusinessBalance = unPacker.GetDouble("business_balance", 0);
            this.PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            // The date, time and serial fields are kept as plain integers; no date or time parsing
            // happens here.
            this.JoinInitDate = unPacker.GetInt("join_init_date", 0);
            this.BusinessDate = unPacker.GetInt("business_date", 0);
            this.InitDate = unPacker.GetInt("init_date", 0);
            this.SerialNo = unPacker.GetInt("serial_no", 0);
            this.ClearDate = unPacker.GetInt("clear_date", 0);
            // PositionStr is copied as an opaque string that nothing in this class interprets.
            this.PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
