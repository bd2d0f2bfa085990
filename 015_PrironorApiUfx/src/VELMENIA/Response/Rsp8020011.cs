/*
 * Holds one row of a futures fund query result. Parser copies three text keys and fourteen amount
 * keys from the current unpacker record into properties of the same names, with an empty string or
 * 0 as the fallback. RequestID, ErrorNo and ErrorInfo are not set by Parser.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 期货资金查询的Response
    /// </summary>
    public class Rsp8020011 : IApiRsp
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public String ErrorInfo { get; set; }

        public String TraderAccount { get; set; }

        public String TraderId { get; set; }

        public String MoneyType { get; set; }

        /// <summary>
        /// Every amount is a double, so sums or equality checks across these values carry binary
        /// floating-point rounding.
        /// </summary>
        public Double CurrentBalance { get; set; }

        public Double EnableBalance { get; set; }

        public Double FrozenBalance { get; set; }

        public Double UnfrozenBalance { get; set; }

        public Double EntrustBalance { get; set; }

        public Double HoldIncome { get; set; }

        public Double HoldIncomeFloat { get; set; }

        public Double BeginEquityBalance { get; set; }

        public Double EquityBalance { get; set; }

        public Double DropIncome { get; set; }

        public Double DropIncomeFloat { get; set; }

        public Double BusinessFare { get; set; }

        public Double HoldMargin { get; set; }

        /// <summary>
        /// Taken as sent; nothing in this class computes it from the balances above.
        /// </summary>
        public Double ClientRiskRate { get; set; }

        /// <summary>
        /// Plain copy with no derived values or checks: a missing key yields 0, which cannot be
        /// told apart from a real zero balance. t2 is not used.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.TraderAccount = unPacker.GetStr("trader_account", "");
            this.TraderId = unPacker.GetStr("trader_id", "");
            this.MoneyType = unPacker.GetStr("money_type", "");
            this.CurrentBalance = unPacker.GetDouble("current_balance", 0);
            this.EnableBalance = unPacker.GetDouble("enable_balance", 0);
            this.FrozenBalance = unPacker.GetDouble("frozen_balance", 0);
            this.UnfrozenBalance = unPacker.GetDouble("unfrozen_balance", 0);
            this.EntrustBalance = unPacker.GetDouble("entrust_balance", 0);
            this.HoldIncome = unPacker.GetDouble("hold_income", 0);
            this.HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0);
            this.BeginEquityBalance = unPacker.GetDouble("begin_equity_balance", 0);
            this.EquityBalance = unPacker.GetDouble("equity_balance", 0);
            this.DropIncome = unPacker.GetDouble("drop_income", 0);
            this.DropIncomeFloat = unPacker.GetDouble("drop_income_float", 0);
            this.BusinessFare = unPacker.GetDouble("business_fare", 0);
            this.HoldMargin = unPacker.GetDouble("hold_margin", 0);
            this.ClientRiskRate = unPacker.GetDouble("client_risk_rate", 0);

        }
    }
}
