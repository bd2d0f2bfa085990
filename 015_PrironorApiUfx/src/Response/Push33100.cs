/*
 * Turns one pushed futures quote, a single "QH" string of U+0001-separated fields, into a new
 * UfxRspQryHQSnapshot exposed through Quota. Parser pads the field list to 46 entries so every
 * fixed index below can be read. It then copies the summary fields by position and derives the
 * price change and change rate from the last price and previous close. Last, it builds five bid
 * and five offer levels: level 1 comes from [13]-[16], and levels 2 to 5 come from the pairs at
 * [30]-[45]. Quota is null until the first Parser call and is replaced on each later call.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Collections.Generic;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 行情推送返回
    /// </summary>
    public class Push33100 : IApiRsp
    {
        /// <summary>
        /// The field separator is the U+0001 control character, shared by every instance.
        /// </summary>
        private static char split = '\u0001';
        /// <summary>
        /// Filled only by Parser, and a new object is created on each call, so a reference taken
        /// from Quota earlier is not changed by later pushes.
        /// </summary>
        private UfxRspQryHQSnapshot quota;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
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
        /// 请求ID
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        /// <summary>
        /// 行情信息
        /// </summary>
        public UfxRspQryHQSnapshot Quota
        {
            get
            {
                return quota;
            }
        }
        /// <summary>
        /// 解析函数
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            var rsp = unPacker.GetStr("QH", "");
            // Copied into a list so missing trailing fields can be appended before indexing. An
            // empty "QH" still splits into one empty field.
            List<string> buffer = new List<string>(rsp.Split(split));

            int int_value;
            char char_value;
            double double_value;
            // Every index up to 45 is read below, so short messages are padded with "0". Absent
            // depth levels or fields therefore parse as price 0 and count 0 instead of throwing.
            if (buffer.Count < 46)
            {
                for (int i = buffer.Count; i < 46; i++)
                {
                    buffer.Add("0");
                }
            }
            /*格式说明
             * [0]#行情类别，
             * [1]#期货交易所代码，
             * [2]#详细时间，[3]#毫秒,
             * [4]#期货交易所品种代码，
             * [5]#微闪电交易所品种代码，
             * [6]#期货合约交易代码，
             * [7]#昨结算价字段，
             * [8]#昨收盘价(除国债期货) ,
             * [9]#昨持仓量字段，
             * [10]#昨虚实度(期货为昨日仓单量,期权为昨收盘价，国债期货没有这个字段)，
             * [11]#今开盘价字段,
             * [12]#匹配最新价格，
             * [13]#申买价1，
             * [14]#申买量1，
             * [15]#申卖价1,
             * [16]#申卖量1,
             * [17]#最高价，
             * [18]#最低价，
             * [19]#涨停板价，
             * [20]#跌停板价，
             * [21]#均价，
             * [22]#涨跌方向，
             * [23]#成交数量，
             * [24]#总持仓，
             * [25]#成交金额，
             * [26]#收盘价
             * [27]#今结算价，
             * [28]#UpdateMillisec，
             * [29]#当日虚实度
             * */
            quota = new UfxRspQryHQSnapshot();
            // char.TryParse succeeds only on a one-character string. A value such as "10" or ""
            // leaves '\0' as the quote type.
            char.TryParse(buffer[0], out char_value);
            quota.QuoteType = char_value;
            int.TryParse(buffer[2], out int_value);
            quota.UpdateTime = int_value;
            quota.ExchangeType = buffer[4];
            quota.Code = buffer[6];
            double.TryParse(buffer[7], out double_value);
            quota.PrevSettlement = double_value;
            double.TryParse(buffer[8], out double_value);
            quota.PreClosePx = double_value;
            double.TryParse(buffer[9], out double_value);
            // Convert.ToInt32 on a double rounds to the nearest integer with ties to even, so
            // 120.5 gives 120 and 121.5 gives 122. A value outside the Int32 range throws
            // OverflowException.
            quota.PreOpenInterest = System.Convert.ToInt32(double_value);
            double.TryParse(buffer[10], out double_value);
            quota.PreDelta = double_value;
            double.TryParse(buffer[11], out double_value);
            quota.OpenPx = double_value;
            double.TryParse(buffer[12], out double_value);
            quota.LastPx = double_value;
            // PxChange is an absolute difference, for example 3535 - 3500 = 35. It must come after
            // both LastPx and PreClosePx are set.
            quota.PxChange = quota.LastPx - quota.PreClosePx;
            double.TryParse(buffer[17], out double_value);
            quota.HighPx = double_value;
            double.TryParse(buffer[18], out double_value);
            quota.LowPx = double_value;
            double.TryParse(buffer[19], out double_value);
            quota.UpPx = double_value;
            double.TryParse(buffer[20], out double_value);
            quota.DownPx = double_value;
            double.TryParse(buffer[21], out double_value);
            quota.AvgPx = double_value;
            double.TryParse(buffer[22], out double_value);
            quota.ChangeDirection = double_value;
            int.TryParse(buffer[23], out int_value);
            quota.BusinessAmount = int_value;
            double.TryParse(buffer[24], out double_value);
            // Open interest is truncated to a long, so "1200.9" gives 1200.
            quota.HoldAmount = (long)double_value;
            double.TryParse(buffer[25], out double_value);
            quota.BusinessBalance = double_value;
            double.TryParse(buffer[26], out double_value);
            quota.ClosePx = double_value;
            // The rate uses the last price, like PxChange, and is rounded to 2 decimals. For
            // example (3535-3500)/3500 = 0.01. A previous close of 0 gives NaN or infinity.
            quota.PxChangeRate = System.Math.Round((quota.LastPx - quota.PreClosePx) / quota.PreClosePx, 2);
            double.TryParse(buffer[27], out double_value);
            quota.Settlement = double_value;
            int.TryParse(buffer[28], out int_value);
            // DataTimestamp is copied from UpdateTime, the integer parsed from field [2], and cast
            // to uint.
            quota.DataTimestamp = (uint)quota.UpdateTime;
            double.TryParse(buffer[29], out double_value);
            quota.CurrDelta = double_value;


            // Bid level 1 comes from [13]/[14] and is also copied into BuyPx and BuyAmount. The
            // levels are added in order, so BidGrd index 0 is level 1. The count is parsed as int
            // and cast to uint.
            UfxFiveRangeHQ hq = new UfxFiveRangeHQ();
            double.TryParse(buffer[13], out double_value);
            hq.EntrustPx = double_value;
            int.TryParse(buffer[14], out int_value);
            hq.EntrustCount = (uint)int_value;
            quota.BuyPx = hq.EntrustPx;
            quota.BuyAmount = hq.EntrustCount;
            quota.BidGrd.Add(hq);

            // Bid levels 2 to 5 come from consecutive price/count pairs [30]/[31] through
            // [36]/[37]. They are not adjacent to level 1 in the message.
            hq = new UfxFiveRangeHQ();
            double.TryParse(buffer[30], out double_value);
            hq.EntrustPx = double_value;
            int.TryParse(buffer[31], out int_value);
            hq.EntrustCount = (uint)int_value;
            quota.BidGrd.Add(hq);

            hq = new UfxFiveRangeHQ();
            double.TryParse(buffer[32], out double_value);
            hq.EntrustPx = double_value;
            int.TryParse(buffer[33], out int_value);
            hq.EntrustCount = (uint)int_value;
            quota.BidGrd.Add(hq);

            hq = new UfxFiveRangeHQ();
            double.TryParse(buffer[34], out double_value);
            hq.EntrustPx = double_value;
            int.TryParse(buffer[35], out int_value);
            hq.EntrustCount = (uint)int_value;
            quota.BidGrd.Add(hq);

            hq = new UfxFiveRangeHQ();
            double.TryParse(buffer[36], out double_value);
            hq.EntrustPx = double_value;
            int.TryParse(buffer[37], out int_value);
            hq.EntrustCount = (uint)int_value;
            quota.BidGrd.Add(hq);

            // Offer level 1 comes from [15]/[16] and is mirrored into SalePx and SaleAmount.
            // Levels 2 to 5 follow from the pairs [38]/[39] through [44]/[45].
            hq = new UfxFiveRangeHQ();
            double.TryParse(buffer[15], out double_value);
            hq.EntrustPx = double_value;
            int.TryParse(buffer[16], out int_value);
            hq.EntrustCount = (uint)int_value;
            quota.SalePx = hq.EntrustPx;
            quota.SaleAmount = hq.EntrustCount;
            quota.OfferGrp.Add(hq);

            hq = new UfxFiveRangeHQ();
            double.TryParse(buffer[38], out double_value);
            hq.EntrustPx = double_value;
            int.TryParse(buffer[39], out int_value);
            hq.EntrustCount = (uint)int_value;
            quota.OfferGrp.Add(hq);

            hq = new UfxFiveRangeHQ();
            double.TryParse(buffer[40], out double_value);
            hq.EntrustPx = double_value;
            int.TryParse(buffer[41], out int_value);
            hq.EntrustCount = (uint)int_value;
            quota.OfferGrp.Add(hq);

            hq = new UfxFiveRangeHQ();
            double.TryParse(buffer[42], out double_value);
            hq.EntrustPx = double_value;
            int.TryParse(buffer[43], out int_value);
            hq.EntrustCount = (uint)int_value;
            quota.OfferGrp.Add(hq);

            hq = new UfxFiveRangeHQ();
            double.TryParse(buffer[44], out double_value);
            hq.EntrustPx = double_value;
            int.TryParse(buffer[45], out int_value);
            hq.EntrustCount = (uint)int_value;
            quota.OfferGrp.Add(hq);


        }
    }
}
