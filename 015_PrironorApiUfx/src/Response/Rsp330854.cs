/*
 * Turns a quote reply for an arbitrage combination into scalar price fields plus two five-level
 * book lists. Parser first copies the scalar fields, then builds BidGrd from the best buy price
 * and amount, and OfferGrp from the best sell price and amount. In each list only the first level
 * carries data, and four default UfxFiveRangeHQ entries fill the rest. This gives consumers a
 * fixed five-entry shape to index into.
 */
namespace Prironor.Api.Ufx.Response
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    using System.Collections.Generic;

    public class Rsp330854 : IApiRsp
    {
        public string ErrorInfo { get; set; }

        public int ErrorNo { get; set; }

        public int RequestID { get; set; }

        /// <summary>
        /// Both lists are created together with the object, and Parser appends to them without
        /// clearing. One call therefore leaves five entries in each list, and a second call on the
        /// same instance leaves ten.
        /// </summary>
        public List<UfxFiveRangeHQ> BidGrd = new List<UfxFiveRangeHQ>();
        public List<UfxFiveRangeHQ> OfferGrp = new List<UfxFiveRangeHQ>();

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 套利套餐
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 最高买价
        /// </summary>
        public double HighBuyPrice { get; set; }

        /// <summary>
        /// 最高买价数量
        /// </summary>
        public double HighBuyAmount { get; set; }

        /// <summary>
        /// 卖出TOTAL数量
        /// </summary>
        public long TotalBuyAmount { get; set; }

        /// <summary>
        /// 最低卖价
        /// </summary>
        public double LowSellPrice { get; set; }

        /// <summary>
        /// 最低卖价数量
        /// </summary>
        public double LowSellAmount { get; set; }

        /// <summary>
        /// 买入TOTAL数量
        /// </summary>
        public long TotalSellAmount { get; set; }

        /// <summary>
        /// 最高成交价
        /// </summary>
        public double FutuHighPrice { get; set; }

        /// <summary>
        /// 最低成交价
        /// </summary>
        public double FutuLowPrice { get; set; }

        /// <summary>
        /// 涨停价
        /// </summary>
        public double UplimitedPrice { get; set; }

        /// <summary>
        /// 跌停价
        /// </summary>
        public double DownlimitedPrice { get; set; }
        /// <summary>
        /// The order matters: the scalar properties must be set before the list entries are built,
        /// because the first entry of each list copies HighBuyPrice/HighBuyAmount or
        /// LowSellPrice/LowSellAmount.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            this.ArbitCode = unPacker.GetStr("arbit_code", "");
            this.FutuExchType = unPacker.GetStr("futu_exch_type", "");
            this.HighBuyPrice = unPacker.GetDouble("high_buy_price", 0.0);
            // The amount is read as an int and stored in a double property, then cast back to uint
            // when the book entry is built.
            this.HighBuyAmount = unPacker.GetInt("high_buy_amount", 0);
            this.TotalSellAmount = unPacker.GetInt("total_buy_amount", 0);
            this.LowSellPrice = unPacker.GetDouble("low_sell_price", 0.0);
            this.LowSellAmount = unPacker.GetInt("low_sell_amount", 0);
            this.TotalBuyAmount = unPacker.GetInt("total_sell_amount", 0);
            this.FutuHighPrice = unPacker.GetDouble("futu_high_price", 0.0);
            this.FutuLowPrice = unPacker.GetDouble("futu_low_price", 0.0);
            this.UplimitedPrice = unPacker.GetDouble("uplimited_price", 0.0);
            this.DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0.0);

            // Worked example: high_buy_price 10.5 and high_buy_amount 3 give a first bid entry
            // with EntrustPx 10.5 and EntrustCount 3, and four default entries follow it.
            UfxFiveRangeHQ hq = new UfxFiveRangeHQ()
            {
                EntrustPx = this.HighBuyPrice,
                EntrustCount = (uint)this.HighBuyAmount
            };
            this.BidGrd.Add(hq);
            // These default-constructed entries only pad the list to five levels. They hold
            // whatever the default values of UfxFiveRangeHQ are.
            this.BidGrd.Add(new UfxFiveRangeHQ());
            this.BidGrd.Add(new UfxFiveRangeHQ());
            this.BidGrd.Add(new UfxFiveRangeHQ());
            this.BidGrd.Add(new UfxFiveRangeHQ());

            // The hq variable is reused for the offer side. A new object is assigned to it, so the
            // bid entry already added to BidGrd is not changed.
            hq = new UfxFiveRangeHQ()
            {
                EntrustPx = this.LowSellPrice,
                EntrustCount = (uint)this.LowSellAmount
            };
            this.OfferGrp.Add(hq);
            this.OfferGrp.Add(new UfxFiveRangeHQ());
            this.OfferGrp.Add(new UfxFiveRangeHQ());
            this.OfferGrp.Add(new UfxFiveRangeHQ());
            this.OfferGrp.Add(new UfxFiveRangeHQ());
        }
    }
}
