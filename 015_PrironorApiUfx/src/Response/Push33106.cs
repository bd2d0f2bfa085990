/*
 * Turns a function 33106 push message into typed fields. Parser reads the single string field "QH"
 * from the unpacker, splits it on the 0x01 control character and copies the pieces by position
 * into the public fields. Positions are fixed, so a field's meaning depends only on its index in
 * the split array. A message with too few pieces is logged, and every field keeps its default.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;
using System.Linq;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// usc0014001988	处理委托发送委托主推主推...(33106)
    /// </summary>
    public class Push33106 : IApiRsp
    {
        /// <summary>
        /// Separator between pieces of the QH string: the control character 0x01, not a printable
        /// delimiter.
        /// </summary>
        private static char split = (char)0x01;

        public int EntrustNo;
        public string FuturesAccount;
        public string FutuExchType;
        public string ArbitCode;
        public string FutuCode;
        public string SecondCode;
        public char EntrustBs;
        public char HedgeType;
        public char CombDirection;
        public string FundAccount;
        public string ReportID;
        public string FirmID;
        public string OperatorNo;
        public int ClientGroup;
        public int EntrustAmount;
        public char EntrustStatus;
        public int BranchNo;
        public int BatchNo;
        public char EntrustType;
        public int InitDate;
        public int EntrustTime;
        public string EntrustProp;
        public char WeaveType;
        public string EntrustOccasion;
        public string EntrustReference;
        public string ErrorMessage;
        public string PositionStr;
        public int SessionNo;
        public double FirstHoldMargin;
        public double SecondHoldMargin;
        public double DeltaHoldMargin;
        public char SecondHedgeType;
        public int CurrDate;
        /// <summary>
        /// Parser never assigns ErrorNo, ErrorInfo or RequestID, so these keep whatever the caller
        /// sets.
        /// </summary>
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public int RequestID { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // A missing QH field yields an empty string, which splits into one empty piece and so
            // fails the length check below.
            string[] strvalue = unPacker.GetStr("QH", "").Split(split);
            // The highest index read is 32, so at least 33 pieces are needed; returning early
            // keeps the indexing below in range.
            if (strvalue.Length < 33)
            {
                NLogger.LogSysError(string.Format("620001-33106主推, QH字段少于33, 当前数量:{0}", strvalue.Length));
                return;
            }

            // int.TryParse writes 0 into the field when a piece is empty or not a number, so a bad
            // value reads as 0 instead of throwing.
            int.TryParse(strvalue[0], out EntrustNo);
            FuturesAccount = strvalue[1];
            FutuExchType = strvalue[2];
            ArbitCode = strvalue[3];
            FutuCode = strvalue[4];
            SecondCode = strvalue[5];
            // FirstOrDefault takes the first character of the piece. An empty piece gives '\0',
            // and extra characters are dropped, so "AB" becomes 'A'.
            EntrustBs = strvalue[6].FirstOrDefault();
            HedgeType = strvalue[7].FirstOrDefault();
            CombDirection = strvalue[8].FirstOrDefault();
            FundAccount = strvalue[9];
            ReportID = strvalue[10];
            FirmID = strvalue[11];
            OperatorNo = strvalue[12];
            int.TryParse(strvalue[13], out ClientGroup);
            int.TryParse(strvalue[14], out EntrustAmount);
            EntrustStatus = strvalue[16].FirstOrDefault();
            int.TryParse(strvalue[17], out BranchNo);
            int.TryParse(strvalue[18], out BatchNo);
            EntrustType = strvalue[19].FirstOrDefault();
            int.TryParse(strvalue[20], out InitDate);
            int.TryParse(strvalue[21], out EntrustTime);
            EntrustProp = strvalue[22];
            WeaveType = strvalue[23].FirstOrDefault();
            EntrustOccasion = strvalue[24];
            EntrustReference = strvalue[25];
            ErrorMessage = strvalue[26];
            PositionStr = strvalue[27];
            int.TryParse(strvalue[28], out SessionNo);
            // double.TryParse follows the current culture's number format; a piece it cannot parse
            // leaves 0.
            double.TryParse(strvalue[29], out FirstHoldMargin);
            double.TryParse(strvalue[30], out SecondHoldMargin);
            double.TryParse(strvalue[31], out DeltaHoldMargin);
            int.TryParse(strvalue[32], out CurrDate);
        }
    }
}
