/*
 * Holds one row of a futures trade summary query result. Parser copies keys from the current
 * unpacker record into properties, with an empty string, 0 or a space as the fallback, and assigns
 * nothing else. Its key set overlaps Push10001: both read business_id, futu_business_price,
 * business_amount, business_fare and business_margin with the same types.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 期货成交汇总查询
    /// </summary>
    public class Rsp8020013 : IApiRsp
    {
        /// <summary>
        /// RequestID, ErrorNo and ErrorInfo are not assigned by Parser.
        /// </summary>
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public String ErrorInfo { get; set; }

        public String TraderId { get; set; }

        public String OperatorNo { get; set; }

        public String ProdAccount { get; set; }

        public String TraderAccount { get; set; }

        public int EntrustNo { get; set; }

        public String PtEntrustReference { get; set; }

        public int PtSessionNo { get; set; }

        public int BusinessSerialNo { get; set; }

        public String ExchangeType { get; set; }

        public String FutuCode { get; set; }

        public String MoneyType { get; set; }

        public Char FuturesDirection { get; set; }

        public Char EntrustBs { get; set; }

        public Char HedgeType { get; set; }

        public Double FutuBusinessPrice { get; set; }

        public int BusinessTime { get; set; }

        /// <summary>
        /// Integer amount, read with GetInt like BusinessAmount in Push10001.
        /// </summary>
        public int BusinessAmount { get; set; }

        public Double BusinessFare { get; set; }

        public String BusinessId { get; set; }

        public Double BusinessMargin { get; set; }

        public Double BusinessBalance { get; set; }

        public String PtcombiNo { get; set; }

        /// <summary>
        /// JoinInitDate, BusinessDate, InitDate and CurrDate are separate int keys; nothing here
        /// compares or converts them.
        /// </summary>
        public int JoinInitDate { get; set; }

        public int BusinessDate { get; set; }

        public int InitDate { get; set; }

        public String PositionStr { get; set; }

        public int CurrDate { get; set; }

        public String FuturesAccount { get; set; }

        /// <summary>
        /// Each property is read independently from its own key and t2 is not used, so the order of
        /// the reads does not change the result.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.TraderId = unPacker.GetStr("trader_id", "");
            this.OperatorNo = unPacker.GetStr("operator_no", "");
            this.ProdAccount = unPacker.GetStr("prod_account", "");
            this.TraderAccount = unPacker.GetStr("trader_account", "");
            this.EntrustNo = unPacker.GetInt("entrust_no", 0);
            this.PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            this.PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            // Read from business_serial_no.
            this.BusinessSerialNo = unPacker.GetInt("business_serial_no", 0);
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.FutuCode = unPacker.GetStr("futu_code", "");
            this.MoneyType = unPacker.GetStr("money_type", "");
            this.FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            this.HedgeType = unPacker.GetChar("hedge_type", ' ');
            this.FutuBusinessPrice = unPacker.GetDouble("futu_business_price", 0);
            this.BusinessTime = unPacker.GetInt("business_time", 0);
            this.BusinessAmount = unPacker.GetInt("business_amount", 0);
            this.BusinessFare = unPacker.GetDouble("business_fare", 0);
            this.BusinessId = unPacker.GetStr("business_id", "");
            this.BusinessMargin = unPacker.GetDouble("business_margin", 0);
            this.BusinessBalance = unPacker.GetDouble("business_balance", 0);
            this.PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            this.JoinInitDate = unPacker.GetInt("join_init_date", 0);
            this.BusinessDate = unPacker.GetInt("business_date", 0);
            this.InitDate = unPacker.GetInt("init_date", 0);
            this.PositionStr = unPacker.GetStr("position_str", "");
            this.CurrDate = unPacker.GetInt("curr_date", 0);
            // futures_account is a separate key from trader_account, which feeds TraderAccount.
            this.FuturesAccount = unPacker.GetStr("futures_account", "");
        }

    }
}
