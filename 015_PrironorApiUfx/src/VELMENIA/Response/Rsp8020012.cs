/*
 * Holds one row of a futures order detail query result. Parser copies each key of the current
 * unpacker record into the matching property, passing an empty string for text, 0 for numbers and
 * a space for one-character flags as the fallback. The reads do not depend on one another and t2
 * is not used. RequestID, ErrorNo and ErrorInfo are not assigned by Parser, so they keep whatever
 * value they held before it ran.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 期货委托明细查询的Response
    /// </summary>
    public class Rsp8020012 : IApiRsp
    {
        /// <summary>
        /// Not touched by Parser.
        /// </summary>
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public String ErrorInfo { get; set; }

        public int BatchNo { get; set; }

        public int BranchNo { get; set; }

        public int EntrustNo { get; set; }

        public int DirectNo { get; set; }

        public String TraderAccount { get; set; }

        public String TraderId { get; set; }

        public String OperatorNo { get; set; }

        /// <summary>
        /// Filled from prod_account, the same key Push10001 stores in its ProdAccount.
        /// </summary>
        public String ProdAccount { get; set; }

        public String ExchangeType { get; set; }

        public String FutuCode { get; set; }

        public String MoneyType { get; set; }

        public Char FuturesDirection { get; set; }

        /// <summary>
        /// Same key as FutuEntrustPrice in Push10001, read there as a double too.
        /// </summary>
        public Double FutuEntrustPrice { get; set; }

        public Char EntrustBs { get; set; }

        public Char HedgeType { get; set; }

        /// <summary>
        /// A missing key leaves a space here rather than the null character.
        /// </summary>
        public Char EntrustStatus { get; set; }

        public int EntrustTime { get; set; }

        public int ReportTime { get; set; }

        public int BusinessAmount { get; set; }

        /// <summary>
        /// Read with GetInt, while Push10001 reads the same entrust_amount key as a double and
        /// truncates it to int.
        /// </summary>
        public int EntrustAmount { get; set; }

        public int WithdrawAmount { get; set; }

        public Double CurrEntrustMargin { get; set; }

        public Char EntrustType { get; set; }

        public Double CurrEntrustFare { get; set; }

        public Char ForcedropReason { get; set; }

        /// <summary>
        /// Text from pt_error_msg; an empty string when the key is absent.
        /// </summary>
        public String PtErrorMsg { get; set; }

        public Double BusinessBalance { get; set; }

        public String PtEntrustProp { get; set; }

        public Char TimeCondition { get; set; }

        /// <summary>
        /// Kept as a plain int; nothing here converts it to a date.
        /// </summary>
        public int ValidDate { get; set; }

        public Char VolumeCondition { get; set; }

        public int FexMinVolume { get; set; }

        public String ArbitCode { get; set; }

        public String SecondCode { get; set; }

        public Char WeaveType { get; set; }

        public Double SpringPrice { get; set; }

        public int ArbitlegCount { get; set; }

        public String PtEntrustReference { get; set; }

        public int PtSessionNo { get; set; }

        public int EntrustSerialNo { get; set; }

        /// <summary>
        /// Fed by ptcombi_no, which Push10001 stores in CombiNo instead.
        /// </summary>
        public String PtcombiNo { get; set; }

        public int InitDate { get; set; }

        public String PositionStr { get; set; }

        public Char TodayFlag { get; set; }

        public String ConfirmId { get; set; }

        /// <summary>
        /// Declared after ConfirmId, yet Parser reads it just before ConfirmId; the order has no
        /// effect.
        /// </summary>
        public int CurrDate { get; set; }

        /// <summary>
        /// Straight copy from one key per property, with no value derived from another and no check
        /// on the amounts, such as whether BusinessAmount plus WithdrawAmount exceeds
        /// EntrustAmount.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {

            // BatchNo, BranchNo, EntrustNo and DirectNo come in as ints, so a missing key reads as
            // 0.
            this.BatchNo = unPacker.GetInt("batch_no", 0);
            this.BranchNo = unPacker.GetInt("branch_no", 0);
            this.EntrustNo = unPacker.GetInt("entrust_no", 0);
            this.DirectNo = unPacker.GetInt("direct_no", 0);
            this.TraderAccount = unPacker.GetStr("trader_account", "");
            this.TraderId = unPacker.GetStr("trader_id", "");
            this.OperatorNo = unPacker.GetStr("operator_no", "");
            this.ProdAccount = unPacker.GetStr("prod_account", "");
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.FutuCode = unPacker.GetStr("futu_code", "");
            this.MoneyType = unPacker.GetStr("money_type", "");
            this.FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            this.FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);
            this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            this.HedgeType = unPacker.GetChar("hedge_type", ' ');
            this.EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            this.EntrustTime = unPacker.GetInt("entrust_time", 0);
            this.ReportTime = unPacker.GetInt("report_time", 0);
            this.BusinessAmount = unPacker.GetInt("business_amount", 0);
            this.EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            this.WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            this.CurrEntrustMargin = unPacker.GetDouble("curr_entrust_margin", 0);
            this.EntrustType = unPacker.GetChar("entrust_type", ' ');
            this.CurrEntrustFare = unPacker.GetDouble("curr_entrust_fare", 0);
            this.ForcedropReason = unPacker.GetChar("forcedrop_reason", ' ');
            this.PtErrorMsg = unPacker.GetStr("pt_error_msg", "");
            this.BusinessBalance = unPacker.GetDouble("business_balance", 0);
            this.PtEntrustProp = unPacker.GetStr("pt_entrust_prop", "");
            // TimeCondition and VolumeCondition are single characters, a space when absent.
            this.TimeCondition = unPacker.GetChar("time_condition", ' ');
            this.ValidDate = unPacker.GetInt("valid_date", 0);
            this.VolumeCondition = unPacker.GetChar("volume_condition", ' ');
            this.FexMinVolume = unPacker.GetInt("fex_min_volume", 0);
            this.ArbitCode = unPacker.GetStr("arbit_code", "");
            this.SecondCode = unPacker.GetStr("second_code", "");
            this.WeaveType = unPacker.GetChar("weave_type", ' ');
            this.SpringPrice = unPacker.GetDouble("spring_price", 0);
            this.ArbitlegCount = unPacker.GetInt("arbitleg_count", 0);
            this.PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            this.PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            this.EntrustSerialNo = unPacker.GetInt("entrust_serial_no", 0);
            this.PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            this.InitDate = unPacker.GetInt("init_date", 0);
            this.PositionStr = unPacker.GetStr("position_str", "");
            this.TodayFlag = unPacker.GetChar("today_flag", ' ');
            this.CurrDate = unPacker.GetInt("curr_date", 0);
            // ConfirmId is the last key read.
            this.ConfirmId = unPacker.GetStr("confirm_id", "");
        }
    }
}
