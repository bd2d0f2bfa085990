/*
 * Decodes one pushed order or trade report from a U+0001-separated "QH" string. The "LY" character
 * chooses the layout. The character '\x42' fills a new UfxPushTradeRtn, and anything else,
 * including the '0' default when LY is absent, fills a new UfxPushOrderRtn. Fields are copied into
 * a fixed 64-slot array first, so every index can be read even when the message is short. Missing
 * numeric fields become 0 or '\0', and missing text fields become null. Callers should check
 * PushType before choosing between OrdRtn and TraRtn.
 */
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 行情推送返回
    /// </summary>
    public class Push33101 : IApiRsp
    {
        /// <summary>
        /// The field separator is the U+0001 control character.
        /// </summary>
        private static char split = '\u0001';
        /// <summary>
        /// Each Parser call replaces only the report of its own type. The other field keeps
        /// whatever an earlier call on the same instance stored, so it can be stale or null.
        /// </summary>
        private UfxPushOrderRtn ord_rtn;
        private UfxPushTradeRtn tra_rtn;
        /// <summary>
        /// Holds the LY value from the last Parser call and is exposed as PushType.
        /// </summary>
        private char push_type;

        /// <summary>
        /// 订单回报
        /// </summary>
        public UfxPushOrderRtn OrdRtn
        {
            get
            {
                return ord_rtn;
            }
        }

        /// <summary>
        /// 成交回报
        /// </summary>
        public UfxPushTradeRtn TraRtn
        {
            get
            {
                return tra_rtn;
            }
        }

        /// <summary>
        /// 推送类型
        /// </summary>
        public char PushType
        {
            get
            {
                return push_type;
            }
        }

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo
        {
            get;
            set;
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
        }
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }
        /// <summary>
        /// 解析函数
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Splitting never returns null. An empty "QH" yields a single empty field.
            var rsp = unPacker.GetStr("QH", "").Split(split);
            var strs = new string[64];
            // At most 64 fields are copied, and any beyond that are dropped. Slots past the
            // message length stay null. int, double and char TryParse on null return false with 0,
            // 0.0 or '\0', and plain string fields receive null.
            Array.Copy(rsp, strs, rsp.Length < strs.Length ? rsp.Length : strs.Length);

            // When LY is absent, the default '0' is used, which routes the message to the order
            // layout.
            push_type = unPacker.GetChar("LY", '0');
            int int_value;
            char char_value;
            double double_value;
            // Every value other than '\x42' takes the order layout, so an unexpected LY character
            // is still decoded as an order report.
            if (push_type != '\x42')
            {
                ord_rtn = new UfxPushOrderRtn();
                int.TryParse(strs[0], out int_value);
                ord_rtn.EntrustNo = int_value;
                ord_rtn.FuturesAccount = strs[1];
                ord_rtn.ExchangeType = strs[2];
                ord_rtn.FutuCode = strs[3];
                char.TryParse(strs[4], out char_value);
                ord_rtn.EntrustBs = char_value;
                // The first character is taken; an empty or absent field gives '\0'. The trade
                // branch uses char.TryParse for the same field instead.
                ord_rtn.FuturesDirection = string.IsNullOrEmpty(strs[5]) ? '\0' : strs[5][0];
                ord_rtn.HedgeType = string.IsNullOrEmpty(strs[6]) ? '\0' : strs[6][0];
                ord_rtn.TradeUnit = strs[7];
                ord_rtn.ReportId = strs[8];
                ord_rtn.FirmId = strs[9];
                /******************
                 * 跳过序号字段
                 * ***************/
                int.TryParse(strs[11], out int_value);
                // ClientGroup comes from [11] because [10] holds the sequence field, which is not
                // read.
                ord_rtn.ClientGroup = int_value;

                double.TryParse(strs[12], out double_value);
                // Quantities arrive as decimal text, are parsed as double and are truncated by the
                // cast. "5.0" gives 5 and "2.9" gives 2, while a null or unparsable entry gives 0.
                ord_rtn.EntrustAmount = (int)double_value;
                double.TryParse(strs[13], out double_value);
                ord_rtn.BusinessAmount = (int)double_value;
                double.TryParse(strs[14], out double_value);
                ord_rtn.WithdrawAmount = (int)double_value;
                double.TryParse(strs[15], out double_value);
                ord_rtn.FutuEntrustPrice = double_value;
                char.TryParse(strs[16], out char_value);
                // Status and type codes must be exactly one character. A longer or empty field
                // gives '\0'.
                ord_rtn.EntrustStatus = char_value;
                int.TryParse(strs[17], out int_value);
                ord_rtn.BranchNo = int_value;
                int.TryParse(strs[18], out int_value);
                ord_rtn.BatchNo = int_value;
                char.TryParse(strs[19], out char_value);
                ord_rtn.EntrustType = char_value;
                int.TryParse(strs[20], out int_value);
                ord_rtn.AmountPerHand = int_value;
                char.TryParse(strs[21], out char_value);
                ord_rtn.ForcedropReason = char_value;
                int.TryParse(strs[22], out int_value);
                ord_rtn.InitDate = int_value;
                int.TryParse(strs[23], out int_value);
                ord_rtn.EntrustTime = int_value;
                ord_rtn.ConfirmId = strs[24];
                ord_rtn.EntrustOccasion = strs[25];
                double.TryParse(strs[26], out double_value);
                ord_rtn.SpringPrice = double_value;
                ord_rtn.EntrustProp = strs[27];
                ord_rtn.ArbitCode = strs[28];
                ord_rtn.PtEntrustReference = strs[29];
                ord_rtn.ErrorMessage = strs[30];
                ord_rtn.PositionStr = strs[31];
                int.TryParse(strs[32], out int_value);
                ord_rtn.SessionNo = int_value;
                ord_rtn.SecondCode = strs[33];
                char.TryParse(strs[34], out char_value);
                ord_rtn.WeaveType = char_value;
                double.TryParse(strs[35], out double_value);
                ord_rtn.DeltaEntrustFare = double_value;
                double.TryParse(strs[36], out double_value);
                ord_rtn.DeltaEntrustMargin = double_value;
                double.TryParse(strs[37], out double_value);
                ord_rtn.DeltaEntrustPremium = double_value;
                ord_rtn.WithdrawReference = strs[38];
                char.TryParse(strs[39], out char_value);
                ord_rtn.TimeCondition = char_value;
                char.TryParse(strs[40], out char_value);
                ord_rtn.VolumeCondition = char_value;
                double.TryParse(strs[41], out double_value);
                ord_rtn.EntrustFare = double_value;
                int.TryParse(strs[42], out int_value);
                ord_rtn.FexMinVolume = int_value;
                char.TryParse(strs[43], out char_value);
                ord_rtn.WithdrawReason = char_value;
                int.TryParse(strs[44], out int_value);
                ord_rtn.CurrDate = int_value;
            }
            else if (push_type == '\x42')
            {
                // The trade layout inserts BusinessId at [3], so each later field sits one index
                // further on than in the order layout until the skipped sequence field at [13].
                // From [14] on, the offset becomes three.
                tra_rtn = new UfxPushTradeRtn();
                int.TryParse(strs[0], out int_value);
                tra_rtn.EntrustNo = int_value;
                tra_rtn.FuturesAccount = strs[1];
                tra_rtn.ExchangeType = strs[2];
                tra_rtn.BusinessId = strs[3];
                tra_rtn.FutuCode = strs[4];
                char.TryParse(strs[5], out char_value);
                tra_rtn.EntrustBs = char_value;
                char.TryParse(strs[6], out char_value);
                tra_rtn.FuturesDirection = char_value;
                double.TryParse(strs[7], out double_value);
                tra_rtn.FutuBusinessPrice = double_value;
                double.TryParse(strs[8], out double_value);
                tra_rtn.BusinessAmount = (int)double_value;
                char.TryParse(strs[9], out char_value);
                tra_rtn.HedgeType = char_value;
                tra_rtn.TradeUnit = strs[10];
                tra_rtn.ReportId = strs[11];
                tra_rtn.FirmId = strs[12];
                /******序号跳过******/
                int.TryParse(strs[14], out int_value);
                tra_rtn.ClientGroup = int_value;

                double.TryParse(strs[15], out double_value);
                tra_rtn.EntrustAmount = (int)double_value;
                double.TryParse(strs[16], out double_value);
                // The total traded amount is kept as a double without truncation, unlike
                // BusinessAmount from [8].
                tra_rtn.BusinessAmountTot = double_value;
                double.TryParse(strs[17], out double_value);
                tra_rtn.WithdrawAmount = (int)double_value;
                double.TryParse(strs[18], out double_value);
                tra_rtn.FutuEntrustPrice = double_value;
                char.TryParse(strs[19], out char_value);
                tra_rtn.EntrustStatus = char_value;
                int.TryParse(strs[20], out int_value);
                tra_rtn.BranchNo = int_value;
                int.TryParse(strs[21], out int_value);
                tra_rtn.BatchNo = int_value;
                char.TryParse(strs[22], out  char_value);
                tra_rtn.EntrustType = char_value;
                int.TryParse(strs[23], out int_value);
                tra_rtn.AmountPerHand = int_value;
                char.TryParse(strs[24], out char_value);
                tra_rtn.ForcedropReason = char_value;
                int.TryParse(strs[25], out int_value);
                tra_rtn.InitDate = int_value;
                int.TryParse(strs[26], out int_value);
                tra_rtn.BusinessTime = int_value;
                tra_rtn.ConfirmId = strs[27];
                tra_rtn.EntrustOccasion = strs[28];
                double.TryParse(strs[29], out double_value);
                // The price at [29] is stored in a separate property from FutuEntrustPrice, which
                // comes from [18].
                tra_rtn.FutuEntrustPrice2 = double_value;
                tra_rtn.EntrustProp = strs[30];
                tra_rtn.ArbitCode = strs[31];
                tra_rtn.PtEntrustReference = strs[32];
                tra_rtn.PositionStr = strs[33];
                int.TryParse(strs[34], out int_value);
                tra_rtn.SessionNo = int_value;
                double.TryParse(strs[35], out double_value);
                tra_rtn.DeltaEntrustFare = double_value;
                double.TryParse(strs[36], out double_value);
                tra_rtn.DeltaBusinessFare = double_value;
                // DeltaBusinessFare and BusinessFare both receive the value parsed from [36].
                tra_rtn.BusinessFare = double_value;
                double.TryParse(strs[37], out double_value);
                tra_rtn.DeltaEntrustMargin = double_value;
                double.TryParse(strs[38], out double_value);
                tra_rtn.DeltaHoldMargin = double_value;
                double.TryParse(strs[39], out double_value);
                tra_rtn.DeltaEntrustPremium = double_value;
                double.TryParse(strs[40], out double_value);
                tra_rtn.DeltaPremium = double_value;
                double.TryParse(strs[41], out double_value);
                tra_rtn.DeltaDropIncome = double_value;
                double.TryParse(strs[42], out double_value);
                tra_rtn.DeltaDropIncomeFloat = double_value;
                int.TryParse(strs[43], out int_value);
                // The last field read in this layout is [43]. Anything after it in the 64-slot
                // array is ignored.
                tra_rtn.CurrDate = int_value;
            }
        }
    }
}
