/*
 * Unpacks one multi-dataset push into lists of order, exercise, trade, fund and position records.
 * Parser visits five named datasets in a fixed order. In each one, every row carries a single QH
 * string whose fields are separated by the split character, and those fields are mapped to record
 * properties by position. A row becomes a record only when its split array is long enough for the
 * highest index read, so short rows are dropped without any signal. Numeric and char fields go
 * through TryParse into the scratch fields, so a field that cannot be parsed becomes 0, 0.0 or
 * '\0'.
 */
using System;
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Push33115 : IApiRsp
    {
        /// <summary>
        /// Field separator for every Split call in Parser; each QH string is cut into positional
        /// fields on this one control character.
        /// </summary>
        private static char split = '\x01';
        /// <summary>
        /// These scratch values belong to each instance, so separate instances do not share them. Each
        /// TryParse overwrites them before the next read, and a failed parse leaves 0, 0.0 or '\0'
        /// rather than the previous field's value.
        /// </summary>
        private int iValue = 0;
        private double dValue = 0;
        private char cValue = '\0';

        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public int RequestID { get; set; }

        /// <summary>
        /// FundAccount, UpdataTime and PositionStr are set only from common_info_return, and only
        /// when its QH splits into three or more fields; otherwise they keep their earlier values,
        /// which are null or 0 on a new instance.
        /// </summary>
        public string FundAccount { get; set; }
        public int UpdataTime { get; set; }
        public string PositionStr { get; set; }
        /// <summary>
        /// Result lists, one per record type, created once in the constructor. Parser only adds to
        /// them and never clears them, so a second Parser call on the same instance appends its
        /// records after those of the first call.
        /// </summary>
        public List<UfxPushOrderRtn> orlist;
        public List<UfxPushExecRtn> exlist;
        public List<UfxPushTradeRtn> trlist;
        public List<UfxRspFutuQryFund> fulist;
        public List<UfxRspFutuQryHold> holist;
        /// <summary>
        /// Set from each entrust_return row in turn. After Parser returns it holds the type of the
        /// last row in that dataset; if the dataset has no rows it keeps its previous value ('\0'
        /// on a new instance).
        /// </summary>
        public char EntrustReturnType { get; set; }
        public Push33115()
            : base()
        {
            orlist = new List<UfxPushOrderRtn>();
            trlist = new List<UfxPushTradeRtn>();
            exlist = new List<UfxPushExecRtn>();
            fulist = new List<UfxRspFutuQryFund>();
            holist = new List<UfxRspFutuQryHold>();
        }
        /// <summary>
        /// Switches datasets with SetCurrentDataset in this order: common_info_return,
        /// entrust_return, trade_return, trading_account_return, position_return. Each switch comes
        /// before the reads for that dataset. The t2 argument is not used.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            string[] slist = null;
            //常规信息返回
            unPacker.SetCurrentDataset("common_info_return");
            // Only the current row of common_info_return is read, with no loop. Splitting an empty
            // QH yields a one-element array, which fails the length check, so nothing is assigned
            // in that case.
            slist = unPacker.GetStr("QH", "").Split(split);
            if (slist.Length > 2)
            {
                FundAccount = slist[0];
                // The second field is parsed as an integer: "93015" gives 93015, while an empty or
                // non-numeric field gives 0 through iValue.
                int.TryParse(slist[1], out iValue);
                UpdataTime = iValue;
                PositionStr = slist[2];
            }
            //委托信息返回
            unPacker.SetCurrentDataset("entrust_return");
            // Each row is dispatched on entrust_return_type. 'O' rows become order records and 'E'
            // rows become exercise records. Rows of any other type are skipped here, and so are
            // rows too short for their type.
            while (!unPacker.IsEOF)
            {
                slist = unPacker.GetStr("QH", "").Split(split);
                EntrustReturnType = unPacker.GetChar("entrust_return_type", ' ');
                //委托类型（委托类型，O委托、E申报、T成交、S资金、C持仓）
                if (EntrustReturnType == 'O')
                {
                    // A length above 33 guarantees that indices 0 through 33 exist. Fields 1 and 3
                    // are not read. char.TryParse succeeds only for a string of exactly one
                    // character, so an empty or longer field gives '\0'.
                    if (slist.Length > 33)
                    {
                        // A new record is built for each row, so values from an earlier row cannot
                        // carry into it. Only the scratch fields are shared, and each is rewritten
                        // before it is copied.
                        UfxPushOrderRtn push = new UfxPushOrderRtn();
                        push.TradeUnit = slist[0];
                        int.TryParse(slist[2], out iValue);
                        push.EntrustNo = iValue;
                        push.PtEntrustReference = slist[4];
                        push.ExchangeType = slist[5];
                        push.FutuCode = slist[6];
                        char.TryParse(slist[7], out cValue);
                        push.EntrustBs = cValue;
                        char.TryParse(slist[8], out cValue);
                        push.FuturesDirection = cValue;
                        char.TryParse(slist[9], out cValue);
                        push.HedgeType = cValue;
                        // double.TryParse without a culture argument uses the current culture, so
                        // the decimal separator it accepts depends on the running thread.
                        double.TryParse(slist[10], out dValue);
                        push.FutuEntrustPrice = dValue;
                        int.TryParse(slist[11], out iValue);
                        push.EntrustAmount = iValue;
                        char.TryParse(slist[12], out cValue);
                        push.EntrustStatus = cValue;
                        double.TryParse(slist[13], out dValue);
                        push.BusinessBalance = dValue;
                        int.TryParse(slist[14], out iValue);
                        push.BusinessAmount = iValue;
                        int.TryParse(slist[15], out iValue);
                        push.WithdrawAmount = iValue;
                        int.TryParse(slist[16], out iValue);
                        push.InitDate = iValue;
                        int.TryParse(slist[17], out iValue);
                        push.EntrustTime = iValue;
                        int.TryParse(slist[18], out iValue);
                        push.ReportTime = iValue;
                        double.TryParse(slist[19], out dValue);
                        push.CurrEntrustMargin = dValue;
                        double.TryParse(slist[20], out dValue);
                        push.CurrEntrustFare = dValue;
                        double.TryParse(slist[21], out dValue);
                        push.CurrEntrustPremium = dValue;
                        push.ArbitCode = slist[22];
                        push.SecondCode = slist[23];
                        int.TryParse(slist[24], out iValue);
                        push.FexMinVolume = iValue;
                        double.TryParse(slist[25], out dValue);
                        push.SpringPrice = dValue;
                        char.TryParse(slist[26], out cValue);
                        push.TimeCondition = cValue;
                        int.TryParse(slist[27], out iValue);
                        push.ValidData = iValue;
                        char.TryParse(slist[28], out cValue);
                        push.VolumeCondition = cValue;
                        push.EntrustProp = slist[29];
                        char.TryParse(slist[30], out cValue);
                        push.WeaveType = cValue;
                        char.TryParse(slist[31], out cValue);
                        push.ForcedropReason = cValue;
                        push.ErrorMessage = slist[32];
                        push.EntrustOccasion = slist[33];
                        // Field 34 is optional. A 34-field row is still accepted and
                        // WithdrawReason keeps the record's default, while a row of 35 or more
                        // fields also sets it.
                        if (slist.Length >= 35)
                        {
                            char.TryParse(slist[34], out cValue);
                            push.WithdrawReason = cValue;
                        }
                        orlist.Add(push);
                    }
                }
                else if (EntrustReturnType == 'E')
                {
                    // Requires at least 19 fields. Indices 0 through 18 are all mapped, with none
                    // skipped.
                    if (slist.Length > 18)
                    {
                        UfxPushExecRtn push = new UfxPushExecRtn();
                        push.TradeUnit = slist[0];
                        push.ConfirmId = slist[1];
                        int.TryParse(slist[2], out iValue);
                        push.ExerciseNo = iValue;
                        int.TryParse(slist[3], out iValue);
                        push.SessionNo = iValue;
                        push.ExerciseReference = slist[4];
                        push.FutuExchType = slist[5];
                        push.FutuCode = slist[6];
                        char.TryParse(slist[7], out cValue);
                        push.HedgeType = cValue;
                        char.TryParse(slist[8], out cValue);
                        push.ApplyFlag = cValue;
                        int.TryParse(slist[9], out iValue);
                        push.ApplyAmount = iValue;
                        char.TryParse(slist[10], out cValue);
                        push.EntrustStatus = cValue;
                        int.TryParse(slist[11], out iValue);
                        push.InitDate = iValue;
                        int.TryParse(slist[12], out iValue);
                        push.ExerciseTime = iValue;
                        char.TryParse(slist[13], out cValue);
                        push.AutoDropFlag = cValue;
                        char.TryParse(slist[14], out cValue);
                        push.ApplyReserveFoptFlag = cValue;
                        double.TryParse(slist[15], out dValue);
                        push.ExecPreFrozenMargin = dValue;
                        double.TryParse(slist[16], out dValue);
                        push.ExecPreFrozenFare = dValue;
                        push.ErrorMessage = slist[17];
                        push.EntrustOccasion = slist[18];
                        exlist.Add(push);
                    }
                }
                // Next is called for every row, including skipped ones, so the loop keeps moving
                // until IsEOF is reached.
                unPacker.Next();
            }
            //成交信息返回
            unPacker.SetCurrentDataset("trade_return");
            while (!unPacker.IsEOF)
            {
                // The trade dataset has no type column, so every row with at least 18 fields
                // becomes a trade record. Field 4 is not read.
                slist = unPacker.GetStr("QH").Split(split);
                if (slist.Length > 17)
                {
                    UfxPushTradeRtn push = new UfxPushTradeRtn();
                    push.TradeUnit = slist[0];
                    push.BusinessId = slist[1];
                    push.ConfirmId = slist[2];
                    int.TryParse(slist[3], out iValue);
                    push.EntrustNo = iValue;
                    push.PtEntrustReference = slist[5];
                    push.ExchangeType = slist[6];
                    push.FutuCode = slist[7];
                    char.TryParse(slist[8], out cValue);
                    push.EntrustBs = cValue;
                    char.TryParse(slist[9], out cValue);
                    push.FuturesDirection = cValue;
                    char.TryParse(slist[10], out cValue);
                    push.HedgeType = cValue;
                    int.TryParse(slist[11], out iValue);
                    push.BusinessAmount = iValue;
                    double.TryParse(slist[12], out dValue);
                    push.FutuBusinessPrice = dValue;
                    int.TryParse(slist[13], out iValue);
                    push.InitDate = iValue;
                    int.TryParse(slist[14], out iValue);
                    push.BusinessTime = iValue;
                    double.TryParse(slist[15], out dValue);
                    push.BusinessFare = dValue;
                    double.TryParse(slist[16], out dValue);
                    push.DeltaDropIncome = dValue;
                    double.TryParse(slist[17], out dValue);
                    push.DeltaDropIncomeFloat = dValue;
                    trlist.Add(push);
                }
                unPacker.Next();
            }
            //资金信息返回
            unPacker.SetCurrentDataset("trading_account_return");
            while (!unPacker.IsEOF)
            {
                slist = unPacker.GetStr("QH", "").Split(split);
                // Requires at least 27 fields. Field 0 is the trade unit, fields 1 through 25 are
                // parsed as doubles, and field 26 is the money type string.
                if (slist.Length > 26)
                {
                    UfxRspFutuQryFund push = new UfxRspFutuQryFund();

                    push.TradeUnit = slist[0];
                    double.TryParse(slist[1], out dValue);
                    push.BeginBalance = dValue;
                    double.TryParse(slist[2], out dValue);
                    push.BeginHoldMargin = dValue;
                    double.TryParse(slist[3], out dValue);
                    push.BeginEquityBalance = dValue;
                    double.TryParse(slist[4], out dValue);
                    push.EquityBalance = dValue;
                    double.TryParse(slist[5], out dValue);
                    push.DynaMarketValue = dValue;
                    double.TryParse(slist[6], out dValue);
                    push.MarketBalance = dValue;
                    double.TryParse(slist[7], out dValue);
                    push.EnableBalance = dValue;
                    double.TryParse(slist[8], out dValue);
                    push.FetchBalance = dValue;
                    double.TryParse(slist[9], out dValue);
                    push.HoldMargin = dValue;
                    double.TryParse(slist[10], out dValue);
                    push.CurrEntrustMargin = dValue;
                    double.TryParse(slist[11], out dValue);
                    push.ClientRiskRate = dValue;
                    double.TryParse(slist[12], out dValue);
                    push.Premium = dValue;
                    double.TryParse(slist[13], out dValue);
                    push.CurrEntrustPremium = dValue;
                    double.TryParse(slist[14], out dValue);
                    push.BusinessFare = dValue;
                    double.TryParse(slist[15], out dValue);
                    push.CurrEntrustFare = dValue;
                    double.TryParse(slist[16], out dValue);
                    push.DropIncomeFloat = dValue;
                    double.TryParse(slist[17], out dValue);
                    push.HoldIncomeFloat = dValue;
                    double.TryParse(slist[18], out dValue);
                    push.DropIncome = dValue;
                    double.TryParse(slist[19], out dValue);
                    push.HoldIncome = dValue;
                    double.TryParse(slist[20], out dValue);
                    push.InBalance = dValue;
                    double.TryParse(slist[21], out dValue);
                    push.OutBalance = dValue;
                    double.TryParse(slist[22], out dValue);
                    push.InImpawnBalance = dValue;
                    double.TryParse(slist[23], out dValue);
                    push.FutuImpawnBalance = dValue;
                    double.TryParse(slist[24], out dValue);
                    push.FrozenBalance = dValue;
                    double.TryParse(slist[25], out dValue);
                    push.UnfrozenBalance = dValue;
                    push.MoneyType = slist[26];
                    fulist.Add(push);
                }
                unPacker.Next();
            }
            //持仓信息返回
            unPacker.SetCurrentDataset("position_return");
            while (!unPacker.IsEOF)
            {
                slist = unPacker.GetStr("QH", "").Split(split);
                // Requires at least 18 fields, mapped by position with none skipped.
                if (slist.Length > 17)
                {
                    UfxRspFutuQryHold push = new UfxRspFutuQryHold();
                    push.TradeUnit = slist[0];
                    push.ExchangeType = slist[1];
                    push.FutuCode = slist[2];
                    char.TryParse(slist[3], out cValue);
                    push.EntrustBs = cValue;
                    char.TryParse(slist[4], out cValue);
                    push.HedgeType = cValue;
                    int.TryParse(slist[5], out iValue);
                    push.BeginAmount = iValue;
                    int.TryParse(slist[6], out iValue);
                    push.RealAmount = iValue;
                    double.TryParse(slist[7], out dValue);
                    // Field 7 is parsed as a double and then cast, which truncates toward zero:
                    // "12.9" gives 12, "-3.7" gives -3, and a non-numeric field gives 0. The
                    // neighbouring amount fields use int.TryParse, which returns 0 for any text
                    // containing a decimal point, such as "12.0".
                    push.RealCurrentAmount = (int)dValue;
                    int.TryParse(slist[8], out iValue);
                    push.OldCurrentAmount = iValue;
                    int.TryParse(slist[9], out iValue);
                    push.EnableAmount = iValue;
                    int.TryParse(slist[10], out iValue);
                    push.RealEnableAmount = iValue;
                    double.TryParse(slist[11], out dValue);
                    push.HoldMargin = dValue;
                    double.TryParse(slist[12], out dValue);
                    push.OldOpenBalance = dValue;
                    double.TryParse(slist[13], out dValue);
                    push.RealOpenBalance = dValue;
                    double.TryParse(slist[14], out dValue);
                    push.HoldIncome = dValue;
                    double.TryParse(slist[15], out dValue);
                    push.AverageHoldPrice = dValue;
                    double.TryParse(slist[16], out dValue);
                    push.HoldIncomeFloat = dValue;
                    double.TryParse(slist[17], out dValue);
                    push.AveragePrice = dValue;
                    holist.Add(push);
                }
                unPacker.Next();
            }
        }
    }
}
