/*
 * Converts the research adapter's quote snapshots, holdings, orders and fills into the
 * common-layer model, and builds the outgoing withdraw and entrust requests. For option quotes it
 * also derives implied volatility and Greeks, combining the snapshot with the latest underlying
 * quote and the trade date held in PBoxContext. The static pricing parameters are shared by every
 * such conversion. The request builders read the fund account from the adapter singleton's current
 * user, so that user must be set before they run. The open/close flag is translated between
 * 'O'/'C' on the common side and '1'/'2' on the adapter side.
 */
using System;
using System.Globalization;
using System.Linq;
using Prironor.Adapter.Common;
using Prironor.Common.Public;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using CommonDataInterfaceCenter;

namespace Prironor.ExternalPlugins.HsResearchAdapter
{
    /// <summary>
    /// All members are static, so the public pricing fields below act as process-wide settings, and
    /// changing one affects every later call to ConvertToMarketInfo.
    /// </summary>
    public class ResearchConvert
    {
        /// <summary>
        /// Passed as the rate argument to the implied-volatility inversion and to every Greek
        /// calculation.
        /// </summary>
        public static double _RiskFreeRate = 0.04;
        /// <summary>
        /// Used only by InverseVolCall and InverseVolPut, as the argument after the option price;
        /// the Greek calculations do not take it.
        /// </summary>
        public static double _FloatTop = 3;
        /// <summary>
        /// Used only by the two inversion calls, as the argument following _FloatTop.
        /// </summary>
        public static double _FloatFloor = 0.0;
        /// <summary>
        /// Passed as the dividend argument to both inversions and all Greek calculations; at 0 no
        /// dividend enters the pricing.
        /// </summary>
        public static double _Dividend = 0;

        /// <summary>
        /// 通用层行情转换
        /// </summary>
        /// <param name="hq"></param>
        /// <returns></returns>
        public static CommonMarketInfo ConvertToMarketInfo(RspQryHQSnapshot hq)
        {
            // The order of steps matters: level 1 is first filled from the top-of-book fields and
            // is overwritten later only when full five-level depth is present.
            var market = new CommonMarketInfo();
            market.OptionCode = hq.Code; ;
            market.OptionName = hq.CodeName;
            market.StockCode = hq.UnderlyingCode;
            market.ExchangeType = hq.ExchangeType;
            market.OptionType = hq.OptionsType;
            market.AmountPerHand = (int)hq.ContractUnit;
            market.Amplitude = hq.Amplitude.ToString();
            market.LastPrice = hq.LastPx;
            market.OpenPrice = hq.OpenPx;
            market.ClosePrice = hq.ClosePx;
            market.HighPrice = hq.HighPx;
            market.LowPrice = hq.LowPx;
            // AuctionPrice carries the exercise price, the same value used as the strike in the
            // pricing calls below.
            market.AuctionPrice = hq.ExePrice;
            market.BuyPrice1 = hq.BuyPx;
            market.BuyAmount1 = (int)hq.BuyAmount;
            market.RiseAndFallRange = hq.PxChangeRate;
            market.RiseAndFallValue = hq.PxChange;

            // The underlying's latest price from the adapter serves as the spot value in the
            // inversion and in all five Greeks.
            double S = AdapterBase.GetInstance().GetLatestQuote(hq.UnderlyingCode, "").LastPx;       //就好合约所挂钩的标的的股票价格
            // Expiry is the later of ExeDate and ExeEndDate, both read as yyyyMMdd integers.
            int dt = Math.Max(hq.ExeDate, hq.ExeEndDate);                               //合约的到期日
            // ParseExact throws a FormatException if the trade date is not exactly eight yyyyMMdd
            // digits, which aborts the whole conversion.
            DateTime tradeDate = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
            // Time to expiry counts the trade date itself: an expiry 29 days after the trade date
            // gives (29 + 1) / 365.0 ≈ 0.0822 years, and an expiry on the trade date gives 1/365
            // rather than zero. Dividing by 365.0 keeps the result fractional.
            double timespan = ((DateTime.ParseExact(dt.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture) - tradeDate).Days + 1) / 365.0; //当前交易日至合约到期日的时间(年化:1年为365天)
            // Only 'C' takes the call branch; every other option type value, put or not, is priced
            // as a put.
            if (hq.OptionsType == 'C')                       //认购隐波计算
            {
                // Implied volatility is backed out from the option's last price, and that single
                // value then feeds all five call Greeks, so the Greeks match the displayed
                // volatility. Each result is formatted to four decimals with the current culture,
                // so the decimal separator follows the machine's locale.
                var impVol = Common.Utilities.OptionUtility.InverseVolCall(S, hq.ExePrice, _RiskFreeRate, timespan, hq.LastPx, _FloatTop, _FloatFloor, _Dividend);
                market.yinBo = impVol.ToString("f4");
                market.delta = Common.Utilities.OptionUtility.CalcDeltaCall(S, hq.ExePrice, _RiskFreeRate, impVol, timespan, _Dividend).ToString("f4");
                market.gamma = Common.Utilities.OptionUtility.CalcGamMaCall(S, hq.ExePrice, _RiskFreeRate, impVol, timespan, _Dividend).ToString("f4");
                market.theta = Common.Utilities.OptionUtility.CalcThetaCall(S, hq.ExePrice, _RiskFreeRate, impVol, timespan, _Dividend).ToString("f4");
                market.vega = Common.Utilities.OptionUtility.CalcVegaCall(S, hq.ExePrice, _RiskFreeRate, impVol, timespan, _Dividend).ToString("f4");
                market.rho = Common.Utilities.OptionUtility.CalcRhoCall(S, hq.ExePrice, _RiskFreeRate, impVol, timespan, _Dividend).ToString("f4");
            }
            else //认沽隐波计算
            {
                // The same flow as the call branch, using the put inversion and put Greek formulas
                // with identical inputs.
                var impVol = Common.Utilities.OptionUtility.InverseVolPut(S, hq.ExePrice, _RiskFreeRate, timespan, hq.LastPx, _FloatTop, _FloatFloor, _Dividend);
                market.yinBo = impVol.ToString("f4");
                market.delta = Common.Utilities.OptionUtility.CalcDeltaPut(S, hq.ExePrice, _RiskFreeRate, impVol, timespan, _Dividend).ToString("f4");
                market.gamma = Common.Utilities.OptionUtility.CalcGamMaPut(S, hq.ExePrice, _RiskFreeRate, impVol, timespan, _Dividend).ToString("f4");
                market.theta = Common.Utilities.OptionUtility.CalcThetaPut(S, hq.ExePrice, _RiskFreeRate, impVol, timespan, _Dividend).ToString("f4");
                market.vega = Common.Utilities.OptionUtility.CalcVegaPut(S, hq.ExePrice, _RiskFreeRate, impVol, timespan, _Dividend).ToString("f4");
                market.rho = Common.Utilities.OptionUtility.CalcRhoPut(S, hq.ExePrice, _RiskFreeRate, impVol, timespan, _Dividend).ToString("f4");
            }
            // Depth is used only when at least five bid levels exist; with four or fewer, levels
            // 2–5 keep their defaults and level 1 stays as BuyPx/BuyAmount.
            if (hq.BidGrd.Count > 4)    //传5档
            {
                market.BuyPrice1 = hq.BidGrd[0].EntrustPx;
                market.BuyAmount1 = (int)hq.BidGrd[0].EntrustCount;

                market.BuyPrice2 = hq.BidGrd[1].EntrustPx;
                market.BuyAmount2 = (int)hq.BidGrd[1].EntrustCount;

                market.BuyPrice3 = hq.BidGrd[2].EntrustPx;
                market.BuyAmount3 = (int)hq.BidGrd[2].EntrustCount;

                market.BuyPrice4 = hq.BidGrd[3].EntrustPx;
                market.BuyAmount4 = (int)hq.BidGrd[3].EntrustCount;

                market.BuyPrice5 = hq.BidGrd[4].EntrustPx;
                market.BuyAmount5 = (int)hq.BidGrd[4].EntrustCount;
            }

            // The ask side follows the same rule as the bid side: SalePx/SaleAmount as level 1,
            // replaced by the full five levels only when OfferGrp has more than four entries.
            market.SalePrice1 = hq.SalePx;
            market.SaleAmount1 = (int)hq.SaleAmount;
            if (hq.OfferGrp.Count > 4)
            {
                market.SalePrice1 = hq.OfferGrp[0].EntrustPx;
                market.SaleAmount1 = (int)hq.OfferGrp[0].EntrustCount;

                market.SalePrice2 = hq.OfferGrp[1].EntrustPx;
                market.SaleAmount2 = (int)hq.OfferGrp[1].EntrustCount;

                market.SalePrice3 = hq.OfferGrp[2].EntrustPx;
                market.SaleAmount3 = (int)hq.OfferGrp[2].EntrustCount;

                market.SalePrice4 = hq.OfferGrp[3].EntrustPx;
                market.SaleAmount4 = (int)hq.OfferGrp[3].EntrustCount;

                market.SalePrice5 = hq.OfferGrp[4].EntrustPx;
                market.SaleAmount5 = (int)hq.OfferGrp[4].EntrustCount;
            }

            market.BusinessBalance = hq.BusinessBalance;
            market.BusinessAmount = (int)hq.BusinessAmount;
            market.BeginDate = hq.MarketDate;
            market.ExeBeginDate = hq.ExeBeginDate;
            // This maps ExeEndDate to EndDate, whereas ConvertToOptionInfo maps ExeDate to
            // end_date.
            market.EndDate = hq.ExeEndDate;
            market.OptOpenRestriction = hq.OpenRestriction;
            market.PreSquarePrice = hq.PrevSettlement;
            market.UndropAmount = hq.HoldAmount;
            market.OptexchStatus = hq.TradeStatus;

            return market;
        }

        /// <summary>
        /// 通用层标的行情转换
        /// </summary>
        /// <param name="hq"></param>
        /// <returns></returns>
        public static CommonSecMarketInfo ConvertToSecMarketInfo(RspQryHQSnapshot hq)
        {
            // The underlying-quote counterpart of ConvertToMarketInfo: every value is stored as a
            // string, and no pricing or adapter lookups take place.
            var secmarket = new CommonSecMarketInfo();
            secmarket.stock_code = hq.Code;
            // The flag is always the literal "change", whatever the sign of the price change.
            secmarket.riseAndFallFlag = "change";
            secmarket.riseAndFallRange = hq.PxChangeRate.ToString();
            secmarket.riseAndFallValue = hq.PxChange.ToString();
            secmarket.exchange_type = hq.ExchangeType;
            secmarket.last_price = hq.LastPx.ToString();
            secmarket.close_price = hq.ClosePx.ToString();
            secmarket.low_price = hq.LowPx.ToString();
            secmarket.high_price = hq.HighPx.ToString();
            secmarket.buy_price1 = hq.BuyPx.ToString();
            secmarket.buy_amount1 = hq.BuyAmount.ToString();

            // Same five-level rule as the option conversion: with four or fewer bid entries, only
            // level 1 is filled, from BuyPx/BuyAmount.
            if (hq.BidGrd.Count > 4)    //传5档
            {
                secmarket.buy_price1 = hq.BidGrd[0].EntrustPx.ToString();
                secmarket.buy_amount1 = hq.BidGrd[0].EntrustCount.ToString();

                secmarket.buy_price2 = hq.BidGrd[1].EntrustPx.ToString();
                secmarket.buy_amount2 = hq.BidGrd[1].EntrustCount.ToString();

                secmarket.buy_price3 = hq.BidGrd[2].EntrustPx.ToString();
                secmarket.buy_amount3 = hq.BidGrd[2].EntrustCount.ToString();

                secmarket.buy_price4 = hq.BidGrd[3].EntrustPx.ToString();
                secmarket.buy_amount4 = hq.BidGrd[3].EntrustCount.ToString();

                secmarket.buy_price5 = hq.BidGrd[4].EntrustPx.ToString();
                secmarket.buy_amount5 = hq.BidGrd[4].EntrustCount.ToString();
            }

            // Ask level 1 defaults to SalePx/SaleAmount and is replaced only when OfferGrp holds
            // at least five levels.
            secmarket.sale_price1 = hq.SalePx.ToString();
            secmarket.sale_amount1 = hq.SaleAmount.ToString();
            if (hq.OfferGrp.Count > 4)
            {
                secmarket.sale_price1 = hq.OfferGrp[0].EntrustPx.ToString();
                secmarket.sale_amount1 = hq.OfferGrp[0].EntrustCount.ToString();

                secmarket.sale_price2 = hq.OfferGrp[1].EntrustPx.ToString();
                secmarket.sale_amount2 = hq.OfferGrp[1].EntrustCount.ToString();

                secmarket.sale_price3 = hq.OfferGrp[2].EntrustPx.ToString();
                secmarket.sale_amount3 = hq.OfferGrp[2].EntrustCount.ToString();

                secmarket.sale_price4 = hq.OfferGrp[3].EntrustPx.ToString();
                secmarket.sale_amount4 = hq.OfferGrp[3].EntrustCount.ToString();

                secmarket.sale_price5 = hq.OfferGrp[4].EntrustPx.ToString();
                secmarket.sale_amount5 = hq.OfferGrp[4].EntrustCount.ToString();
            }

            return secmarket;
        }

        /// <summary>
        /// 通用层合约基本信息转换
        /// </summary>
        /// <param name="hq"></param>
        /// <returns></returns>
        public static CommonOptionInfo ConvertToOptionInfo(RspQryHQSnapshot hq)
        {
            // A straight field copy to strings with no derived values; open_unit and
            // opt_open_restriction both receive OpenRestriction.
            return new CommonOptionInfo()
            {
                option_code = hq.Code,
                option_name = hq.CodeName,
                stock_code = hq.UnderlyingCode,
                exchange_type = hq.ExchangeType,
                option_type = hq.OptionsType.ToString(),
                amount_per_hand = hq.ContractUnit.ToString(),
                exercise_price = hq.ExePrice.ToString(),
                opt_last_price = hq.LastPx.ToString(),
                exe_end_date = hq.ExeEndDate.ToString(),
                close_price = hq.ClosePx.ToString(),
                opt_price_step = hq.PriceStep.ToString(),
                open_unit = hq.OpenRestriction,
                begin_date = hq.MarketDate.ToString(),
                exe_begin_date = hq.ExeBeginDate.ToString(),
                end_date = hq.ExeDate.ToString(),
                opt_open_restriction = hq.OpenRestriction,
                opt_down_price = hq.DownPx.ToString(),
                opt_up_price = hq.UpPx.ToString(),
                opt_updated_status = hq.OptionUpdatedStatus.ToString(),
                undrop_amount = hq.HoldAmount.ToString()
            };
        }

        /// <summary>
        /// 通用层撤单参数转换
        /// </summary>
        /// <param name="withdraw"></param>
        /// <returns></returns>
        public static ReqWithdrawField ConvertToReqWithdrawField(CommonOptionWithdrawParameter withdraw)
        {
            // The account comes from the adapter's current user, not from the withdraw parameter,
            // so only EntrustNo and ExchangeType are taken from the caller.
            return new ReqWithdrawField()
            {
                EntrustNo = withdraw.EntrustNo,
                ExchangeType = withdraw.ExchangeType,
                FundAccount = AdapterBase.GetInstance().CurrentUser.AccountID
            };
        }

        /// <summary>
        /// 通用层委托参数转换
        /// </summary>
        /// <param name="entrust"></param>
        /// <returns></returns>
        public static ReqEntrustField ConvertToReqEntrustField(CommonEntrustInfo entrust)
        {
            // EntrustKp maps 'O' to '1' and any other EntrustOc value to '2', so 'C' becomes '2'.
            // ConvertToEntrustTable applies the reverse mapping. The fund account is again taken
            // from the adapter's current user.
            return new ReqEntrustField()
            {
                EntrustPrice = entrust.EntrustPrice,
                EntrustCode = entrust.OptionCode,
                ExchangeType = entrust.ExchangeType,
                EntrustBs = entrust.EntrustBs,
                EntrustAmount = entrust.EntrustAmount,
                EntrustKp = entrust.EntrustOc == 'O' ? '1' : '2',
                CoveredFlag = entrust.CoveredFlag,
                EntrustReference = entrust.EntrustReference,
                FundAccount = AdapterBase.GetInstance().CurrentUser.AccountID
            };
        }

        /// <summary>
        /// 通用层持仓信息转换（弃用）
        /// </summary>
        /// <param name="hold"></param>
        /// <returns></returns>
        public static CommonHoldInfo ConvertToHoldInfo(RspQryHold hold)
        {
            // A null hold yields an empty CommonHoldInfo instead of null, so callers always
            // receive an object.
            var holdInfo = new CommonHoldInfo();
            if (hold != null)
            {
                holdInfo.OptionCode = hold.EntrustCode;
                holdInfo.OptionName = hold.CodeName;
                holdInfo.OptholdType = hold.HoldType;
                holdInfo.CurrentAmount = hold.CurrentAmount;
                holdInfo.HoldAmount = hold.HoldAmount;
                holdInfo.EnableAmount = hold.EnableAmount;
            }
            return holdInfo;
        }

        /// <summary>
        /// 通用层持仓查询转换
        /// </summary>
        /// <param name="hold"></param>
        /// <returns></returns>
        public static CommonHoldTable ConvertToHoldTable(RspQryHold hold)
        {
            // Unlike ConvertToHoldInfo, this dereferences hold directly, so callers must pass a
            // non-null record.
            return new CommonHoldTable()
            {
                OptionCode = hold.EntrustCode,
                OptionName = hold.CodeName,
                OptholdType = hold.HoldType,
                CurrentAmount = hold.CurrentAmount,
                HoldAmount = hold.HoldAmount,
                EnableAmount = hold.EnableAmount,
            };
        }

        /// <summary>
        /// 通用层委托查询转换
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public static CommonEntrustTable ConvertToEntrustTable(RspQryOrder order)
        {
            // A null order returns an empty table row rather than null.
            var entrust = new CommonEntrustTable();
            if (order != null)
            {
                entrust.EntrustNo = order.EntrustNo;
                entrust.EntrustBs = order.EntrustBs;
                // The reverse of the entrust mapping: '1' becomes 'O', and any other EntrustKp
                // value becomes 'C'.
                entrust.EntrustOc = order.EntrustKp == '1' ? 'O' : 'C';
                entrust.EntrustReference = order.EntrustReference;
                entrust.EntrustStatus = order.EntrustStatus;
                entrust.BusinessAmount = order.BusinessAmount;
                entrust.EntrustAmount = order.EntrustAmount;
                entrust.OptBusinessPrice = order.BusinessPrice;
                entrust.OptEntrustPrice = order.EntrustPrice;
            }

            return entrust;
        }

        /// <summary>
        /// 通用层成交查询转换
        /// </summary>
        /// <param name="business"></param>
        /// <returns></returns>
        public static CommonEntrustTable ConvertToEntrustTable(RspQryBusiness business)
        {
            // Fills are written into the same row type as orders. OptEntrustPrice is not set here,
            // so it keeps its default, and a null business yields an empty row.
            var entrust = new CommonEntrustTable();
            if (business != null)
            {
                entrust.EntrustNo = business.EntrustNo;
                entrust.EntrustBs = business.EntrustBs;
                // The same '1'→'O', otherwise 'C' rule as the order conversion, so rows built from
                // orders and from fills agree.
                entrust.EntrustOc = business.EntrustKp == '1' ? 'O' : 'C';
                entrust.EntrustReference = business.EntrustReference;
                entrust.EntrustStatus = business.EntrustStatus;
                entrust.BusinessAmount = business.BusinessAmount;
                entrust.EntrustAmount = business.EntrustAmount;
                entrust.OptBusinessPrice = business.BusinessPrice;
            }

            return entrust;
        }
    }
}
