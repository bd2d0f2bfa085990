/*
 * Maps one futures quote-snapshot answer onto the shared snapshot fields of UfxRspQryHQSnapshot.
 * Parser reads the error fields, then copies the futures-named wire fields into the base
 * properties. It then builds five bid and five offer depth levels. Level one reuses the best buy
 * and sell values already read, and levels two to five come from GetHandicap. The update time is
 * read last, inside a try block.
 */
using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 查询行情应答包
    /// </summary>
    public class Rsp330850:UfxRspQryHQSnapshot,IApiRsp
    {
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 客户端请求号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 解析报文
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");

            ExchangeType = unPacker.GetStr("futu_exch_type", "");
            // futu_product_type is read as a char and turned into a one-character string, so the
            // passed default gives " " (a space), not an empty string.
            HqTypeCode = unPacker.GetChar("futu_product_type", ' ').ToString();
            CodeType = unPacker.GetStr("futucode_type", "");
            Code = unPacker.GetStr("futu_code", "");
            CodeName = unPacker.GetStr("futu_name", "");
            UpPx = unPacker.GetDouble("uplimited_price", 0);
            DownPx = unPacker.GetDouble("downlimited_price", 0);
            PrevSettlement = unPacker.GetDouble("pre_square_price", 0);
            Settlement = unPacker.GetDouble("square_price", 0);
            OpenPx = unPacker.GetDouble("futu_open_price", 0);
            LastPx = unPacker.GetDouble("futu_last_price", 0);
            BuyPx = unPacker.GetDouble("high_buy_price", 0);
            BuyAmount = unPacker.GetInt("high_buy_amount", 0);
            TotalBidqty = unPacker.GetInt("total_buy_amount", 0);
            SalePx = unPacker.GetDouble("low_sell_price", 0);
            SaleAmount = unPacker.GetInt("low_sell_amount", 0);
            TotalOfferqty = unPacker.GetInt("total_sell_amount", 0);
            HighPx = unPacker.GetDouble("futu_high_price", 0);
            LowPx = unPacker.GetDouble("futu_low_price", 0);
            AvgPx = unPacker.GetDouble("average_price", 0);
            ChangeDirection = unPacker.GetDouble("change_direction", 0);
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            HoldAmount = unPacker.GetInt("bear_amount", 0);
            PreOpenInterest = unPacker.GetInt("pre_bear_amount", 0);
            BusinessBalance = unPacker.GetDouble("business_balance", 0);
            PreClosePx = unPacker.GetDouble("pre_close_price", 0);
            ClosePx = unPacker.GetDouble("futu_close_price", 0);

            //买方挂牌条件报价一
            UfxFiveRangeHQ fiveRangeHQ = new UfxFiveRangeHQ();
            // Level one reuses BuyPx and BuyAmount read above. BuyAmount is an int cast to uint,
            // which under default unchecked C# turns a negative value such as -1 into 4294967295.
            fiveRangeHQ.EntrustPx = BuyPx;
            fiveRangeHQ.EntrustCount =(uint) BuyAmount;
            BidGrd.Add(fiveRangeHQ);
            // The five entries appended to BidGrd run in order from level 1 to level 5.
            BidGrd.Add(GetHandicap(unPacker, "buy_price2", "buy_amount2"));
            BidGrd.Add(GetHandicap(unPacker, "buy_price3", "buy_amount3"));
            BidGrd.Add(GetHandicap(unPacker, "buy_price4", "buy_amount4"));
            BidGrd.Add(GetHandicap(unPacker, "buy_price5", "buy_amount5"));

            //卖方挂牌条件报价一
            fiveRangeHQ = new UfxFiveRangeHQ();
            // The offer side mirrors the bid side, with SalePx and SaleAmount as level one and the
            // sale_price and sale_amount fields for levels two to five.
            fiveRangeHQ.EntrustPx = SalePx;
            fiveRangeHQ.EntrustCount =(uint)SaleAmount;
            OfferGrp.Add(fiveRangeHQ);
            OfferGrp.Add(GetHandicap(unPacker, "sale_price2", "sale_amount2"));
            OfferGrp.Add(GetHandicap(unPacker, "sale_price3", "sale_amount3"));
            OfferGrp.Add(GetHandicap(unPacker, "sale_price4", "sale_amount4"));
            OfferGrp.Add(GetHandicap(unPacker, "sale_price5", "sale_amount5"));

            // Any exception from reading update_time is caught and ignored, so a failed read
            // leaves UpdateTime as it was while the depth levels above are kept.
            try
            {
                UpdateTime = unPacker.GetInt("update_time", 0);
            }
            catch (Exception)
            {
                
                
            }

        }
        /// <summary>
        /// 挂牌条件报价
        /// </summary>
        private UfxFiveRangeHQ GetHandicap(IT2UnPacker unPacker, string priceFiled, string amountFiled)
        {
            // Builds one depth level from a price field and an amount field; for example,
            // buy_price2 = 10.5 and buy_amount2 = 300 give EntrustPx 10.5 and EntrustCount 300.
            UfxFiveRangeHQ fiveRangeHQ = new UfxFiveRangeHQ();
            fiveRangeHQ.EntrustPx = unPacker.GetDouble(priceFiled, 0);
            fiveRangeHQ.EntrustCount = (uint)unPacker.GetInt(amountFiled, 0);
            return fiveRangeHQ;
        }
    }
}
