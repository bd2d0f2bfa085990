/*
 * Holds one pushed record from the trading interface and fills it through Parser, which reads a
 * fixed set of named keys from the unpacker into matching properties. Each read passes a fallback:
 * an empty string for text, 0 for numbers and a space for single-character flags. Some keys feed
 * properties with other names, such as trader_account into FundAccount and ptcombi_no into
 * CombiNo. Members that Parser does not assign keep their initial values: null for string
 * properties, and zero or the null character for numeric and char ones.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 成交主题
    /// </summary>
    public class Push10001 : IApiRsp
    {
        /// <summary>
        /// Public field that starts as false; Parser does not change it.
        /// </summary>
        public bool IsEnd = false;


        /// <summary>
        /// 交易平台类型
        /// </summary>
        public Char AccessPlatType;
        /// <summary>
        /// Unlike the string auto-properties below, which start as null, this field starts as an
        /// empty string.
        /// </summary>
        public string BrokerId = string.Empty;
        /// <summary>
        /// Parser fills this from topic_name, and every auto-property from here down has a public
        /// setter, so a caller can overwrite what Parser wrote.
        /// </summary>
        public String TopicName { get; set; }

        public int IssueType { get; set; }

        public int InitDate { get; set; }

        public String TraderId { get; set; }

        public String ProdAccount { get; set; }

        public String FundAccount { get; set; }

        public int BranchNo { get; set; }

        public String FutuCode { get; set; }

        public String FutuName { get; set; }

        public Char EntrustStatus { get; set; }

        /// <summary>
        /// Read as a double, while BusinessAmount further down is read as an int.
        /// </summary>
        public Double BusinessAmountTot { get; set; }

        public Char EntrustBs { get; set; }

        public Char HedgeType { get; set; }

        public Char FuturesDirection { get; set; }

        public int EntrustNo { get; set; }

        public String BusinessId { get; set; }

        public int BusinessTime { get; set; }

        public int CurrDate { get; set; }

        public int CurrTime { get; set; }

        public Double FutuBusinessPrice { get; set; }

        public int BusinessAmount { get; set; }

        public Double BusinessFare { get; set; }

        public Double BusinessMargin { get; set; }

        public String FutucodeType { get; set; }

        public int SerialNo { get; set; }

        public String MoneyType { get; set; }

        public Double BusinessBalance { get; set; }

        public String ExchangeType { get; set; }

        public String PtinvestAccount { get; set; }

        public String OperatorNo { get; set; }

        public Char OrganProp { get; set; }

        public int ErrorNo { get; set; }

        public String ErrorInfo { get; set; }

        public int RequestID { get; set; }

        public String PtEntrustReference { get; set; }

        public int BusinessSerialNo { get; set; }

        public int PtSessionNo { get; set; }

        public int EntrustSerialNo { get; set; }

        /// <summary>
        /// Filled from the ptcombi_no key; Rsp8020012 and Rsp8020013 put the same key into a
        /// property named PtcombiNo.
        /// </summary>
        public String CombiNo { get; set; }

        public String FuturesAccount { get; set; }

        public String ReportId { get; set; }

        public String FirmId { get; set; }

        public String ConfirmId { get; set; }

        public String EntrustOccasion { get; set; }

        public String EntrustProp { get; set; }

        public String ArbitCode { get; set; }

        public String PositionStr { get; set; }

        public int ClientGroup { get; set; }

        public int EntrustAmount { get; set; }

        public int WithdrawAmount { get; set; }

        public Double FutuEntrustPrice { get; set; }

        public int BatchNo { get; set; }

        public Char EntrustType { get; set; }

        public Char ForcedropReason { get; set; }

        public Double FutuEntrustPrice2 { get; set; }

        public Double DeltaEntrustFare { get; set; }

        public Double DeltaBusinessFare { get; set; }

        public Double DeltaEntrustMargin { get; set; }

        public Double DeltaHoldMargin { get; set; }

        public Double DeltaEntrustPremium { get; set; }

        public Double DeltaPremium { get; set; }

        public Double DeltaDropIncome { get; set; }

        public Double DeltaDropIncomeFloat { get; set; }

        public int JoinInitDate { get; set; }

        public String InstrNoStr { get; set; }





        /// <summary>
        /// Assigns each property straight from one key of the current record, and t2 is not used.
        /// No assignment depends on another, so the order of the reads has no effect on the result.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            TopicName = unPacker.GetStr("topic_name", "");
            IssueType = unPacker.GetInt("issue_type", 0);
            InitDate = unPacker.GetInt("init_date", 0);
            TraderId = unPacker.GetStr("trader_id", "");
            this.ProdAccount = unPacker.GetStr("prod_account", "");
            // FundAccount takes the trader_account value, not a key named after the property.
            this.FundAccount = unPacker.GetStr("trader_account", "");
            BranchNo = unPacker.GetInt("branch_no", 0);
            FutuCode = unPacker.GetStr("futu_code", "");
            FutuName = unPacker.GetStr("futu_name", "");
            // A missing flag leaves a space here, not the null character a never-parsed instance
            // would hold.
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            BusinessAmountTot = unPacker.GetDouble("business_amount_tot", 0);
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            // The value is read as a double and cast to int, which truncates toward zero, so 12.9
            // becomes 12 and -3.7 becomes -3.
            EntrustAmount = (int)unPacker.GetDouble("entrust_amount", 0);
            FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            BusinessId = unPacker.GetStr("business_id", "");
            BusinessTime = unPacker.GetInt("business_time", 0);
            CurrDate = unPacker.GetInt("curr_date", 0);
            CurrTime = unPacker.GetInt("curr_time", 0);
            FutuBusinessPrice = unPacker.GetDouble("futu_business_price", 0);
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            BusinessFare = unPacker.GetDouble("business_fare", 0);
            BusinessMargin = unPacker.GetDouble("business_margin", 0);
            FutucodeType = unPacker.GetStr("futucode_type", "");
            SerialNo = unPacker.GetInt("serial_no", 0);
            MoneyType = unPacker.GetStr("money_type", "");
            BusinessBalance = unPacker.GetDouble("business_balance", 0);
            ExchangeType = unPacker.GetStr("exchange_type", "");
            PtinvestAccount = unPacker.GetStr("ptinvest_account", "");
            OperatorNo = unPacker.GetStr("operator_no", "");
            OrganProp = unPacker.GetChar("organ_prop", ' ');
            PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            JoinInitDate = unPacker.GetInt("join_init_date", 0);
            EntrustSerialNo = unPacker.GetInt("entrust_serial_no", 0);
            // CombiNo is fed by ptcombi_no, the same key other classes in this namespace store as
            // PtcombiNo.
            CombiNo = unPacker.GetStr("ptcombi_no", "");
            PositionStr = unPacker.GetStr("position_str", "");
            DeltaDropIncome = unPacker.GetDouble("delta_drop_income", 0);
            DeltaDropIncomeFloat = unPacker.GetDouble("delta_drop_income_float", 0);
            FuturesAccount = unPacker.GetStr("futures_account", "");
            // InstrNoStr is the last key read; properties declared after it in no order are
            // assigned only if they appear in this list.
            InstrNoStr = unPacker.GetStr("instr_no_str", "");

        }
    }
}
