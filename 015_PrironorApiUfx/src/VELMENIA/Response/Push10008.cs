/*
 * Decodes one futures quote push whose fields arrive as a single text value under the QH key,
 * separated by the character with code 1. Parser splits that text, pads it to at least 46 entries,
 * then parses fixed positions into a new UfxRspQryHQSnapshot that Quota exposes. Along the way it
 * adds five bid and five offer levels and derives the change, change rate, average price and
 * timestamp. Quota is null until Parser has run, and each call replaces it with a fresh snapshot.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;
using System.Collections.Generic;
using Prironor.Api.Ufx.Response;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 期货行情推送
    /// </summary>
    public class Push10008 : IApiRsp
    {
        /// <summary>
        /// Separator between positional fields inside the QH text, shared by all instances.
        /// </summary>
        static char split = (char)1;
        public String ErrorInfo { get; set; }

        public int ErrorNo { get; set; }

        public int RequestID { get; set; }


        /// <summary>
        /// Replaced by a new object on each Parser call rather than updated in place.
        /// </summary>
        private UfxRspQryHQSnapshot quota;

        public UfxRspQryHQSnapshot Quota
        {
            get { return this.quota; }
        }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {

            // If QH is absent and the "" fallback is used, Split returns one empty entry, so after
            // padding every position read below holds "0".
            List<String> array = new List<string>(unPacker.GetStr("QH", "").Split(Push10008.split));
            Int32 num;
            Double v;
            UfxFiveRangeHQ hq;
            // Padding guarantees indexes up to 45 exist, so the reads at positions 1 to 39 cannot
            // go out of range; position 0 is never read. A message with 30 fields gets 16 "0"
            // entries appended.
            if (array.Count < 46)
            {
                for (int i = array.Count; i < 46; i++)
                {
                    array.Add("0");
                }
            }
            this.quota = new UfxRspQryHQSnapshot();
            // TryParse sets its out value to 0 when the text does not parse, so num and v never
            // carry an earlier field's value into the next one.
            Int32.TryParse(array[1], out num);
            this.quota.UpdateTime = num;
            this.quota.ExchangeType = array[2];
            this.quota.Code = array[3];
            Double.TryParse(array[4], out v);
            this.quota.PrevSettlement = v;
            Double.TryParse(array[5], out v);
            this.quota.PreClosePx = v;
            Double.TryParse(array[6], out v);
            // Convert.ToInt32 rounds to the nearest integer with halves going to the even number,
            // so 2.5 becomes 2 and 3.5 becomes 4.
            this.quota.PreOpenInterest = Convert.ToInt32(v);
            Double.TryParse(array[7], out v);
            this.quota.PreDelta = v;
            Double.TryParse(array[8], out v);
            this.quota.OpenPx = v;
            Double.TryParse(array[9], out v);
            this.quota.LastPx = v;
            // Positions 10 and 11 form the first bid level and also feed BuyPx and BuyAmount.
            hq = new UfxFiveRangeHQ();
            Double.TryParse(array[10], out v);
            hq.EntrustPx = v;
            Int32.TryParse(array[11], out num);
            hq.EntrustCount = (uint)num;
            this.quota.BuyPx = hq.EntrustPx;
            this.quota.BuyAmount = hq.EntrustCount;
            this.quota.BidGrd.Add(hq);
            // Positions 12 and 13 form the first offer level and also feed SalePx and SaleAmount.
            hq = new UfxFiveRangeHQ();
            Double.TryParse(array[12], out v);
            hq.EntrustPx = v;
            Int32.TryParse(array[13], out num);
            hq.EntrustCount = (uint)num;
            this.quota.SalePx = hq.EntrustPx;
            this.quota.SaleAmount = hq.EntrustCount;
            this.quota.OfferGrp.Add(hq);
            Double.TryParse(array[14], out v);
            this.quota.HighPx = v;
            Double.TryParse(array[15], out v);
            this.quota.LowPx = v;
            Double.TryParse(array[16], out v);
            this.quota.UpPx = v;
            Double.TryParse(array[17], out v);
            this.quota.DownPx = v;
            Int32.TryParse(array[18], out num);
            this.quota.BusinessAmount = num;
            Double.TryParse(array[19], out v);
            // The cast to long truncates instead of rounding, so 7.9 becomes 7, unlike
            // PreOpenInterest above.
            this.quota.HoldAmount = (long)v;
            Double.TryParse(array[20], out v);
            this.quota.BusinessBalance = v;
            Double.TryParse(array[21], out v);
            this.quota.ClosePx = v;
            Double.TryParse(array[22], out v);
            this.quota.Settlement = v;
            Double.TryParse(array[23], out v);
            this.quota.CurrDelta = v;
            // PxChange and PxChangeRate below both use LastPx. For example, LastPx 105
            // and PreClosePx 100 give (105-100)/100 = 0.05, which rounds to 0.05.
            this.quota.PxChange = this.quota.LastPx - this.quota.PreClosePx;
            // Double division does not throw; with PreClosePx 0 the rate becomes Infinity, or NaN
            // when LastPx is also 0.
            this.quota.PxChangeRate = Math.Round((this.quota.LastPx - this.quota.PreClosePx) / this.quota.PreClosePx, 2);
            // BusinessAmount is promoted to double, so 10500 over 100 gives 105, and an amount of
            // 0 gives Infinity or NaN instead of an exception.
            this.quota.AvgPx = this.quota.BusinessBalance / this.quota.BusinessAmount;
            this.quota.DataTimestamp = (uint)this.quota.UpdateTime;
            // Positions 24 to 31 add bid levels two to five, leaving BidGrd with five entries in
            // message order after the first one added above.
            hq = new UfxFiveRangeHQ();
            Double.TryParse(array[24], out v);
            hq.EntrustPx = v;
            Int32.TryParse(array[25], out num);
            hq.EntrustCount = (uint)num;
            this.quota.BidGrd.Add(hq);
            hq = new UfxFiveRangeHQ();
            Double.TryParse(array[26], out v);
            hq.EntrustPx = v;
            Int32.TryParse(array[27], out num);
            hq.EntrustCount = (uint)num;
            this.quota.BidGrd.Add(hq);
            hq = new UfxFiveRangeHQ();
            Double.TryParse(array[28], out v);
            hq.EntrustPx = v;
            Int32.TryParse(array[29], out num);
            hq.EntrustCount = (uint)num;
            this.quota.BidGrd.Add(hq);
            hq = new UfxFiveRangeHQ();
            Double.TryParse(array[30], out v);
            hq.EntrustPx = v;
            Int32.TryParse(array[31], out num);
            hq.EntrustCount = (uint)num;
            this.quota.BidGrd.Add(hq);
            // Positions 32 to 39 add offer levels two to five after the level from positions 12
            // and 13; positions 40 to 45 are not read.
            hq = new UfxFiveRangeHQ();
            Double.TryParse(array[32], out v);
            hq.EntrustPx = v;
            Int32.TryParse(array[33], out num);
            hq.EntrustCount = (uint)num;
            this.quota.OfferGrp.Add(hq);
            hq = new UfxFiveRangeHQ();
            Double.TryParse(array[34], out v);
            hq.EntrustPx = v;
            Int32.TryParse(array[35], out num);
            hq.EntrustCount = (uint)num;
            this.quota.OfferGrp.Add(hq);
            hq = new UfxFiveRangeHQ();
            Double.TryParse(array[36], out v);
            hq.EntrustPx = v;
            Int32.TryParse(array[37], out num);
            hq.EntrustCount = (uint)num;
            this.quota.OfferGrp.Add(hq);
            hq = new UfxFiveRangeHQ();
            Double.TryParse(array[38], out v);
            hq.EntrustPx = v;
            Int32.TryParse(array[39], out num);
            hq.EntrustCount = (uint)num;
            this.quota.OfferGrp.Add(hq);
        }
    }
}
