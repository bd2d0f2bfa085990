/*
 * Converts market-data snapshots, positions, orders, fills and account records from the trading
 * interface into the client's common display models, and converts client entrust, withdraw and
 * trace parameters into interface request objects. Option snapshots go through
 * ConvertToMarketInfo, which looks up the underlying's latest snapshot and its 30-period history
 * volatility. From these and the days to expiry it computes implied volatility, greeks,
 * theoretical price, leverage, value split and margin using the BsModel option utility.
 * ConvertToHoldInfos and ConvertToHoldTable call ConvertToMarketInfo once per position to pull
 * these figures. All methods share the static pricing parameters, which are read from
 * configuration once when the type is first used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using CommonDataInterfaceCenter;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Rsponse;
using Prironor.Common.Public;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Request;
using BsModel = Prironor.Common.Utilities.OptionUtility;

namespace T2Interface
{
    public class ResearchConvert
    {
        /// <summary>
        /// Post-increment on the shared counter: each read returns the current value and advances
        /// it by one, so successive reads give consecutive ids starting from the seeded value.
        /// </summary>
        public static int ReqID
        {
            get { return reqID++; }
        }

        /// <summary>
        /// Risk-free rate, amplitude bounds and dividend yield are read from configuration once, in
        /// the static initializer, and passed unchanged to every BsModel call below; a
        /// configuration change takes effect only after the type is reloaded.
        /// </summary>
        public static double _RiskFreeRate = ObvaVelUtils.StringToDouble(CommonFields.ReadConfig("dRiskFreeRate"));       //无风险利率
        /// <summary>
        /// Upper and lower bounds handed to the implied-volatility solvers together with the
        /// option's last price.
        /// </summary>
        public static double _FloatTop = ObvaVelUtils.StringToDouble(CommonFields.ReadConfig("dFloatTop"));               //振幅上限
        public static double _FloatFloor = ObvaVelUtils.StringToDouble(CommonFields.ReadConfig("dFloatFloor"));           //振幅下限
        public static double _Dividend = ObvaVelUtils.StringToDouble(CommonFields.ReadConfig("dDividend"));              //分红派息
        public static double Volatility = 0;                   //波动率

        /// <summary>
        /// Seeds the counter from the local clock at type load: day, hour, minute and second with
        /// the digit 1 appended. For day 05 at 09:30:15 the string is "050930151", which parses to
        /// 50930151. The largest possible seed, 312359591, still fits in an int.
        /// </summary>
        private static int reqID = int.Parse(DateTime.Now.ToString("ddHHmmss") + 1.ToString());

        /// <summary>
        ///获取当前股票或期权用户
        /// </summary>
        /// <param name="busiType">用户类型</param>
        /// <returns>当前登录的期权或股票用户</returns>
        public static UserBase getCurrentOptionOrStockUserBase(BusiType busiType)
        {
            // The operator number stays empty for any business type other than OPTION or STOCK, or
            // when no operator is logged in. The lookup then matches only a user whose AccountID
            // is empty. List.Find returns null when nothing matches.
            string optionOperatorNo = "";

            if (busiType == BusiType.OPTION)
            {
                // The current option trade operator is read twice, once to test for null and once
                // to take its OperatorNo.
                optionOperatorNo = CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo;
            }
            else if(busiType == BusiType.STOCK)
            {
                optionOperatorNo = CommonFields.currentSecTradeLoginOperator() == null ? "" : CommonFields.currentSecTradeLoginOperator().OperatorNo;
            }

            return ClientService.GetInstance().GetUserBasesByBusiType(busiType).Find((UserBase item) => item.AccountID == optionOperatorNo);
        }

        /// <summary>
        /// 将部件行情推送转换为公用行情
        /// </summary>
        /// <param name="hq"></param>
        /// <returns></returns>
        public static CommonMarketInfo ConvertToMarketInfo(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot hq)
        {
            // Returns null for a missing snapshot, so callers must check before reading fields.
            // ConvertToSecMarketInfo instead returns an empty object in this case.
            if (hq == null) return null;
            CommonMarketInfo market = new CommonMarketInfo();

            market.OptionCode = hq.Code;                            //期权代码
            market.OptionName = hq.CodeName;                        //期权名称
            market.StockCode = hq.UnderlyingCode;                   //标的证券
            market.ExchangeType = hq.ExchangeType;                  //市场

            market.OptionType = hq.OptionsType;                     //权利类型
            // The contract unit is truncated to an int; any fractional part is dropped.
            market.AmountPerHand = (int)hq.ContractUnit;                         //每张合约
            market.Amplitude = hq.Amplitude.ToString();                         //振幅

            market.LastPrice = hq.LastPx;                                //最新价
            market.OpenPrice = hq.OpenPx;                                //开盘价
            market.ClosePrice = hq.ClosePx;                              //收盘价
            market.HighPrice = hq.HighPx;                                //最高价
            market.LowPrice = hq.LowPx;                                   //最低价
            market.DownPrice = hq.DownPx;                                //跌停价
            market.UpPrice = hq.UpPx;                                    //涨停价
            market.AuctionPrice = hq.ExePrice;                           //行权价            

            // Level-one bid and volume come from the snapshot's best-price fields first. They are
            // overwritten below when a five-level bid ladder is present.
            market.BuyPrice1 = hq.BuyPx;                              //委托买入
            market.BuyAmount1 = (int)hq.BuyAmount;                          //买入数量

            market.RiseAndFallRange = hq.PxChangeRate;                     //涨跌幅
            market.RiseAndFallValue = hq.PxChange;                       //涨跌额

            market.ExercisePrice = hq.ExePrice;                              //行权价

            // The flag is the sign of the price change: 0 for unchanged, -1 for a fall, 1 for a
            // rise.
            if (market.RiseAndFallValue == 0)
            {
                market.RiseAndFallFlag = 0;
            }
            else if (market.RiseAndFallValue < 0)
            {
                market.RiseAndFallFlag = -1;
            }
            else
            {
                market.RiseAndFallFlag = 1;
            }

            // The underlying snapshot supplies the spot price for all pricing below and the
            // previous close for the margin. When no snapshot is available, both values fall back
            // to 0.
            Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot underlyingHQ = PublicDataService.GetInstance().GetLastHQ(hq.UnderlyingCode, "");

            double underlyingCurrentPrice = underlyingHQ == null ? 0 : underlyingHQ.LastPx;

            // Expiry is the later of the two dates, both stored as yyyyMMdd integers.
            int maxEndDate = Math.Max(hq.ExeDate, hq.ExeEndDate);
            // ParseExact throws FormatException unless the trade date renders as exactly eight
            // digits in yyyyMMdd form; the same holds for the expiry parse below.
            DateTime tradeStartDateTime = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", System.Globalization.DateTimeFormatInfo.CurrentInfo);
            
            // Whole calendar days from the trade date to expiry. For an expiry 30 days after the
            // trade date, days is 30.
            int days = (DateTime.ParseExact(maxEndDate.ToString(), "yyyyMMdd", System.Globalization.DateTimeFormatInfo.CurrentInfo) - tradeStartDateTime).Days;
            // Contracts whose expiry is already past are clamped to zero days, so they still get a
            // positive time to expiry below.
            if (days < 0)
            {
                days = 0;
            }

            // The trade date is counted as a day, so time to expiry is at least 1/365 of a year.
            // For 30 days, intervalDay = 31 / 365 ≈ 0.0849.
            double intervalDay = (days + 1) / 365.00;
            // Greeks and the theoretical price use the underlying's historical volatility over 30
            // periods, while the implied volatility below is solved from the option's own last
            // price. With no underlying snapshot the volatility is 0.
            double dHistoryVolatility = underlyingHQ == null ? 0 : ClientService.GetInstance().GetHistoryVolatility(underlyingHQ.Code, underlyingHQ.ExchangeType, 30);
            // Only 'C' selects the call formulas; every other option type value, including an
            // unset one, is priced as a put.
            if (hq.OptionsType == 'C')
            {
                // Solves for the volatility that reproduces the option's last price, using the
                // configured bounds and dividend.
                double impliedVol = BsModel.InverseVolCall(underlyingCurrentPrice, hq.ExePrice, _RiskFreeRate, intervalDay, hq.LastPx, _FloatTop, _FloatFloor, _Dividend);
                market.yinBo = impliedVol.ToString("f4");

                market.delta = BsModel.CalcDeltaCall(underlyingCurrentPrice, hq.ExePrice, _RiskFreeRate, dHistoryVolatility, intervalDay, _Dividend).ToString("f4");
                market.gamma = BsModel.CalcGamMaCall(underlyingCurrentPrice, hq.ExePrice, _RiskFreeRate, dHistoryVolatility, intervalDay, _Dividend).ToString("f4");
                market.theta = BsModel.CalcThetaCall(underlyingCurrentPrice, hq.ExePrice, _RiskFreeRate, dHistoryVolatility, intervalDay, _Dividend).ToString("f4");
                market.vega = BsModel.CalcVegaCall(underlyingCurrentPrice, hq.ExePrice, _RiskFreeRate, dHistoryVolatility, intervalDay, _Dividend).ToString("f4");
                market.rho = (BsModel.CalcRhoCall(underlyingCurrentPrice, hq.ExePrice, _RiskFreeRate, dHistoryVolatility, intervalDay, _Dividend)).ToString("f4");
                // The theoretical price is rounded to four decimals by formatting with "f4" and
                // parsing the result back.
                market.OptionPrice = Convert.ToDouble(BsModel.OptionPriceCall(underlyingCurrentPrice, market.ExercisePrice, _RiskFreeRate, dHistoryVolatility, intervalDay,_Dividend).ToString("f4"));
                // Both prices must be positive, which keeps the divisions below away from zero.
                // Otherwise Lever, TrueLever, InwardValue, TimeValue and OverflowPrice keep their
                // defaults. Example: underlying 3.0, strike 2.8, last 0.25, delta 0.6 gives Lever
                // 12, TrueLever 7.2, InwardValue 0.2, TimeValue 0.05 and OverflowPrice ≈ 0.0167.
                if ((0 < underlyingCurrentPrice) && (0 < market.LastPrice))
                {
                    market.Lever = underlyingCurrentPrice / market.LastPrice;                   // 杠杆 = 标的物价格 / 期权价格
                    market.TrueLever = market.Lever * Convert.ToDouble(market.delta);                   // 真实杠杆 = 杠杆 * Delta
                    market.InwardValue = Math.Max(0, underlyingCurrentPrice - market.ExercisePrice);                 // 内涵价值 = 标的物价格 - 行权价格
                    market.TimeValue = market.LastPrice - market.InwardValue;                     // 时间价值 = 期权价格 - 内涵价值
                    market.OverflowPrice = market.TimeValue / underlyingCurrentPrice;                // 溢价 = 时间价值 / 标的物价格
                }
            }
            else
            {
                // Put branch: it mirrors the call branch, using the put variants of every formula.
                double impliedVol = BsModel.InverseVolPut(underlyingCurrentPrice, hq.ExePrice, _RiskFreeRate, intervalDay, hq.LastPx,_FloatTop,_FloatFloor,_Dividend);
                market.yinBo = impliedVol.ToString("f4");

                market.delta = BsModel.CalcDeltaPut(underlyingCurrentPrice, hq.ExePrice, _RiskFreeRate, dHistoryVolatility, intervalDay,_Dividend).ToString("f4");
                market.gamma = BsModel.CalcGamMaPut(underlyingCurrentPrice, hq.ExePrice, _RiskFreeRate, dHistoryVolatility, intervalDay, _Dividend).ToString("f4");
                market.theta = BsModel.CalcThetaPut(underlyingCurrentPrice, hq.ExePrice, _RiskFreeRate, dHistoryVolatility, intervalDay, _Dividend).ToString("f4");
                market.vega = BsModel.CalcVegaPut(underlyingCurrentPrice, hq.ExePrice, _RiskFreeRate, dHistoryVolatility, intervalDay, _Dividend).ToString("f4");
                market.rho = BsModel.CalcRhoPut(underlyingCurrentPrice, hq.ExePrice, _RiskFreeRate, dHistoryVolatility, intervalDay, _Dividend).ToString("f4");
                market.OptionPrice = Convert.ToDouble(BsModel.OptionPricePut(underlyingCurrentPrice, market.ExercisePrice, _RiskFreeRate, dHistoryVolatility, intervalDay, _Dividend).ToString("f4"));
                if ((0 < underlyingCurrentPrice) && (0 < market.LastPrice))
                {
                    market.Lever = underlyingCurrentPrice / market.LastPrice;                   // 杠杆 = 标的物价格 / 期权价格
                    market.TrueLever = market.Lever * Convert.ToDouble(market.delta);                   // 真实杠杆 = 杠杆 * Delta
                    // For a put, intrinsic value is strike minus spot, floored at 0. With strike
                    // 3.0 and underlying 2.8 it is 0.2.
                    market.InwardValue = Math.Max(0, market.ExercisePrice - underlyingCurrentPrice);               // 内涵价值 = 行权价格 - 标的物价格
                    market.TimeValue = market.LastPrice - market.InwardValue;                     // 时间价值 = 期权价格 - 内涵价值
                    market.OverflowPrice = market.TimeValue / underlyingCurrentPrice;                // 溢价 = 时间价值 / 标的物价格
                }
            }

            // The ladder is used only when it has at least five levels. A shorter or null ladder
            // leaves level one from BuyPx and levels two to five unset.
            if (null != hq.BidGrd && hq.BidGrd.Count > 4)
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

            // Same fallback for asks: best ask from the snapshot's SalePx first, then replaced by
            // a ladder of five or more levels.
            market.SalePrice1 = hq.SalePx;
            market.SaleAmount1 = (int)hq.SaleAmount;
            if (null != hq.OfferGrp && hq.OfferGrp.Count > 4)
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

            market.BusinessBalance = hq.BusinessBalance;                   //成交金额
            market.BusinessAmount = (int)hq.BusinessAmount;                      //成交数量

            market.BeginDate = hq.MarketDate;                            //交易起始日
            market.ExeBeginDate = hq.ExeBeginDate;                        //行权起始日               
            market.EndDate = hq.ExeEndDate;                               //交易终止日
            market.ExeEndDate = hq.ExeEndDate;                             //行权终止日
            market.OptOpenRestriction = hq.OpenRestriction;                     //是否限制开仓
            market.PreSquarePrice = hq.PrevSettlement;                           //结算价
            market.UndropAmount = hq.HoldAmount;                               //未平仓约定数量
            market.OptexchStatus = hq.TradeStatus;                               //合约状态

            // Margin is computed from the converted prior settlement, contract unit, strike and
            // option type, plus the underlying's previous close.
            market.OptionMargin = CalculateCallableMargin(market.PreSquarePrice, market.AmountPerHand, market.ExercisePrice, underlyingHQ == null ? 0 : underlyingHQ.PreClosePx, market.OptionType);
            return market;
        }

        /// <summary>
        /// 计算开仓保证金
        /// </summary>
        /// <param name="preSquarePrice">结算价</param>
        /// <param name="amountPerHand">每张合约</param>
        /// <param name="optionStrikePrice">期权行权价格</param>
        /// <param name="closePrice">合约标的收盘价格</param>
        /// <param name="optionType">期权类型</param>
        /// <returns>开仓保证金</returns>
        public static double CalculateCallableMargin(double preSquarePrice, int amountPerHand, double optionStrikePrice, double closePrice, char optionType)
        {
            // Any option type other than 'C' or 'P' leaves margin at 0.
            double margin = 0;
            double optionOutOfMoney = 0;            //期权虚值

            if ('C' == optionType)
            {
                // A call is out of the money by the amount the strike exceeds the underlying
                // close; the amount is 0 when the strike is at or below the close.
                if ((optionStrikePrice - closePrice) > 0)
                {
                    optionOutOfMoney = optionStrikePrice - closePrice;
                }
                else
                {
                    optionOutOfMoney = 0;
                }

                //认购期权保证金 = (结算价 + Max（12% × 合约标的收盘价 - 认购期权虚值，7% × 合约标的收盘价)）* 合约单位
                margin = 1 * (preSquarePrice + Math.Max(0.12 * closePrice - optionOutOfMoney, 0.07 * closePrice)) * amountPerHand;
            }
            else if ('P' == optionType)
            {
                // A put is out of the money by the amount the underlying close exceeds the strike.
                if ((closePrice - optionStrikePrice) > 0)
                {
                    optionOutOfMoney = closePrice - optionStrikePrice;
                }
                else
                {
                    optionOutOfMoney = 0;
                }
                //认沽期权保证金 = Min（结算价 + Max（12% × 合约标的收盘价 - 认沽期权虚值，7% × 行权价格），行权价格)）* 合约单位
                margin = 1 * Math.Min((preSquarePrice + Math.Max(0.12 * closePrice - optionOutOfMoney, 0.07 * optionStrikePrice)), optionStrikePrice) * amountPerHand;
            }

            return margin;
        }


        /// <summary>
        /// 行情转接
        /// </summary>
        /// <param name="hq"></param>
        /// <returns></returns>
        public static CommonSecMarketInfo ConvertToSecMarketInfo(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot hq)
        {
            // A null snapshot yields an empty object rather than null, so callers can read it
            // unconditionally; its string fields are then null.
            CommonSecMarketInfo secinfo = new CommonSecMarketInfo();
            if (null == hq) return secinfo;

            secinfo.stock_code = hq.Code;
            secinfo.stock_name = hq.CodeName;
            // The rise-and-fall flag is always the literal "change" here rather than a sign value.
            secinfo.riseAndFallFlag = "change";
            secinfo.riseAndFallRange = hq.PxChangeRate.ToString();   //涨幅
            secinfo.riseAndFallValue = hq.PxChange.ToString();
            secinfo.exchange_type = hq.ExchangeType;
            secinfo.last_price = hq.LastPx.ToString();
            // close_price is filled from the previous close, not from the snapshot's ClosePx.
            secinfo.close_price = hq.PreClosePx.ToString();
            secinfo.low_price = hq.LowPx.ToString();
            secinfo.high_price = hq.HighPx.ToString();
            secinfo.buy_price1 = hq.BuyPx.ToString();
            secinfo.buy_amount1 = hq.BuyAmount.ToString();
            secinfo.business_amount = hq.BusinessAmount.ToString();
            secinfo.business_balance = hq.BusinessBalance.ToString();

            if (null != hq)
            {
                // The history volatility uses the same 30-period window as the option pricing in
                // ConvertToMarketInfo.
                secinfo.HistoryVolatility = ClientService.GetInstance().GetHistoryVolatility(hq.Code, hq.ExchangeType, 30);
            }
            
            secinfo.opt_down_price = hq.DownPx.ToString();
            secinfo.opt_up_price = hq.UpPx.ToString();
            // Depth fields are filled as strings only when the ladder has at least five levels;
            // otherwise only level one is set, from BuyPx and BuyAmount.
            if (null != hq.BidGrd && hq.BidGrd.Count > 4)
            {
                secinfo.buy_price1 = hq.BidGrd[0].EntrustPx.ToString();
                secinfo.buy_amount1 = hq.BidGrd[0].EntrustCount.ToString();
                secinfo.buy_price2 = hq.BidGrd[1].EntrustPx.ToString();
                secinfo.buy_amount2 = hq.BidGrd[1].EntrustCount.ToString();
                secinfo.buy_price3 = hq.BidGrd[2].EntrustPx.ToString();
                secinfo.buy_amount3 = hq.BidGrd[2].EntrustCount.ToString();
                secinfo.buy_price4 = hq.BidGrd[3].EntrustPx.ToString();
                secinfo.buy_amount4 = hq.BidGrd[3].EntrustCount.ToString();
                secinfo.buy_price5 = hq.BidGrd[4].EntrustPx.ToString();
                secinfo.buy_amount5 = hq.BidGrd[4].EntrustCount.ToString();
            }
            secinfo.sale_price1 = hq.SalePx.ToString();
            secinfo.sale_amount1 = hq.SaleAmount.ToString();
            // The asks follow the same rule: SalePx first, then a ladder of five or more levels
            // overwrites level one and fills levels two to five.
            if (null != hq.OfferGrp && hq.OfferGrp.Count > 4)
            {
                secinfo.sale_price1 = hq.OfferGrp[0].EntrustPx.ToString();
                secinfo.sale_amount1 = hq.OfferGrp[0].EntrustCount.ToString();
                secinfo.sale_price2 = hq.OfferGrp[1].EntrustPx.ToString();
                secinfo.sale_amount2 = hq.OfferGrp[1].EntrustCount.ToString();
                secinfo.sale_price3 = hq.OfferGrp[2].EntrustPx.ToString();
                secinfo.sale_amount3 = hq.OfferGrp[2].EntrustCount.ToString();
                secinfo.sale_price4 = hq.OfferGrp[3].EntrustPx.ToString();
                secinfo.sale_amount4 = hq.OfferGrp[3].EntrustCount.ToString();
                secinfo.sale_price5 = hq.OfferGrp[4].EntrustPx.ToString();
                secinfo.sale_amount5 = hq.OfferGrp[4].EntrustCount.ToString();
            }

            return secinfo;

        }
        /// <summary>
        /// 持仓数据转接
        /// </summary>
        /// <param name="lists"></param>
        /// <returns></returns>
        public static List<CommonHoldInfo> ConvertToHoldInfos(List<Prironor.DataModel.Rsponse.RspQryHold> lists)
        {
            // Builds one hold entry per record in input order. The input list must not be null,
            // because the foreach dereferences it.
            List<CommonHoldInfo> list = new List<CommonHoldInfo>();
            foreach (Prironor.DataModel.Rsponse.RspQryHold item in lists)
            {
                CommonHoldInfo tempHoldInfo = new CommonHoldInfo();
                tempHoldInfo.OptionCode = item.EntrustCode;
                tempHoldInfo.OptionName = item.CodeName;
                tempHoldInfo.CurrentAmount = item.CurrentAmount;
                tempHoldInfo.HoldAmount = item.HoldAmount;
                tempHoldInfo.EnableAmount = item.EnableAmount;
                tempHoldInfo.OptionCode = item.EntrustCode;
                tempHoldInfo.ExchangeType = item.ExchangeType;
                tempHoldInfo.OptionName = item.CodeName;
                // Hedge '4' maps to '2'. Otherwise EntrustBs '1' maps to '0', and any other
                // direction maps to '1', per the code table in the trailing note.
                tempHoldInfo.OptholdType = item.Hedge == '4' ? '2' : (item.EntrustBs == '1' ? '0' : '1'); //1-备兑 0-买 2-备兑(锁定)
                tempHoldInfo.CurrentAmount = item.CurrentAmount;
                tempHoldInfo.HoldAmount = item.HoldAmount;
                tempHoldInfo.EnableAmount = item.EnableAmount;
                tempHoldInfo.RealHoldMargin = item.RealOpenBalance;
                // The average price is rounded to four decimals and then made non-negative, so a
                // negative average cost shows as its absolute value.
                tempHoldInfo.OptCostPrice = Math.Abs(Math.Round(item.AveragePrice, 4));
                tempHoldInfo.LastPrice = item.LastPrice;
                tempHoldInfo.DutyUsedBail = item.HoldMargin;
                tempHoldInfo.MarketValue = item.MarketValue;
                tempHoldInfo.OptionType = item.OptionType;

                //获取标的证券代码
                Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot hqItem = PublicDataService.GetInstance().GetLastHQ(item.EntrustCode, "");
                // A position with no snapshot is still returned, with StockCode, AmountPerHand,
                // ExerciseDate, OptLastPrice and ExercisePrice left at their defaults.
                if (hqItem == null)
                {
                    list.Add(tempHoldInfo);
                    continue;
                }
                tempHoldInfo.StockCode = hqItem.UnderlyingCode;

                //取行情
                CommonMarketInfo commonMarket = ConvertToMarketInfo(hqItem);
                tempHoldInfo.AmountPerHand = commonMarket.AmountPerHand;
                tempHoldInfo.ExerciseDate = commonMarket.ExeEndDate;
                tempHoldInfo.OptLastPrice = commonMarket.LastPrice;
                tempHoldInfo.ExercisePrice = commonMarket.ExercisePrice;

                list.Add(tempHoldInfo);
            }
            return list;


        }

        /// <summary>
        /// 期权行情推送
        /// </summary>
        /// <param name="hq"></param>
        /// <returns></returns>
        public static CommonOptionInfo ConvertToOptionInfo(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot hq)
        {
            // The snapshot is dereferenced immediately, so a null argument throws
            // NullReferenceException; unlike the other quote converters, there is no null guard.
            CommonOptionInfo info = new CommonOptionInfo();

            info.option_code = hq.Code;
            info.option_name = hq.CodeName;
            info.stock_code = hq.UnderlyingCode;
            info.stock_name = hq.UnderlyingCodeName;
            // The flag is "A" when the contract's market date equals the current trade date and
            // "E" otherwise.
            info.option_flag = (hq.MarketDate == PBoxContext.TradeDate) ? "A" : "E";            //合约标识
            // Equal exercise begin and end dates give "E"; any exercise window gives "A".
            info.option_mode = (hq.ExeBeginDate == hq.ExeEndDate) ? "E" : "A";                  //欧式期权或美式期权
            info.exchange_type = hq.ExchangeType;
            info.option_type = hq.OptionsType.ToString();
            info.amount_per_hand = hq.ContractUnit.ToString();
            info.exercise_price = hq.ExePrice.ToString();
            info.opt_last_price = hq.LastPx.ToString();
            info.exe_end_date = hq.ExeEndDate.ToString();
            info.close_price = hq.ClosePx.ToString();
            info.opt_price_step = hq.PriceStep.ToString();
            info.open_unit = hq.OpenRestriction;
            info.begin_date = hq.MarketDate.ToString();
            info.exe_begin_date = hq.ExeBeginDate.ToString();
            info.end_date = hq.ExeDate.ToString();
            info.opt_open_restriction = hq.OpenRestriction;
            info.opt_down_price = hq.DownPx.ToString();
            info.opt_up_price = hq.UpPx.ToString();
            info.opt_updated_status = hq.OptionUpdatedStatus.ToString();
            info.undrop_amount = hq.HoldAmount.ToString();

            return info;
        }


        /// <summary>
        /// 转接委托撤单参数
        /// </summary>
        /// <param name="withdraw"></param>
        /// <returns></returns>
        public static ReqWithdrawField ConvertToReqWithdrawField(CommonOptionWithdrawParameter withdraw, UserBase user)
        {
            ReqWithdrawField req = new ReqWithdrawField();

            // The original order is looked up by user and entrust number to copy its reference and
            // session number. If it is not found, those two request fields keep their defaults and
            // only the number, market and account are set.
            RspQryOrder order = ClientService.GetInstance().GetOrderByUserBaseAndNo(user, withdraw.EntrustNo.ToString());
            if (order != null)
            {
                req.EntrustReference = order.EntrustReference;
                req.SessionNo = order.SessionNo;
            }
            req.EntrustNo = withdraw.EntrustNo;
            req.ExchangeType = withdraw.ExchangeType;
            req.FundAccount = withdraw.AccountID;
            return req;
        }

        /// <summary>
        /// 转接委托下单
        /// </summary>
        /// <param name="entrust"></param>
        /// <returns></returns>
        public static ReqEntrustField ConvertToReqEntrustField(CommonEntrustInfo entrust)
        {
            ReqEntrustField req = new ReqEntrustField();

            req.EntrustPrice = entrust.EntrustPrice;
            req.EntrustCode = entrust.OptionCode;
            req.ExchangeType = entrust.ExchangeType;
            req.EntrustBs = entrust.EntrustBs;
            req.EntrustAmount = entrust.EntrustAmount;
            // Open 'O' maps to open code '1'; any other value, including close, maps to '2'.
            // ConvertToEntrustTable and ConvertToDealTable apply the reverse mapping.
            req.EntrustKp = entrust.EntrustOc == 'O' ? '1' : '2';
            // The covered flag is copied as-is here, whereas ConvertToTradeCmdPara translates it
            // to '4' or '0'.
            req.Hedge = entrust.CoveredFlag;
            req.StpOrderRef = entrust.EntrustReference;
            req.FundAccount = entrust.AccountID;

            return req;

        }

        /// <summary>
        /// 追踪委托参数转接
        /// </summary>
        /// <param name="entrust"></param>
        /// <returns></returns>
        public static Prironor.DataModel.TradeCmd.StopLossEntrust ConvertToTradeCmdPara(CommonEntrustInfo entrust, CommonTraceInfo commonTraceInfo)
        {
            Prironor.DataModel.TradeCmd.StopLossEntrust traceParameter = new Prironor.DataModel.TradeCmd.StopLossEntrust();
            // The user is resolved from the account id alone, with an empty second argument and a
            // null character as the third.
            Prironor.DataModel.Common.UserBase userBase = ClientService.GetInstance().GetUserBaseByStrAcount(entrust.AccountID, "", '\0');

            traceParameter.EntrustPrice = entrust.EntrustPrice;
            traceParameter.EntrustCode = entrust.OptionCode;
            traceParameter.ExchangeType = entrust.ExchangeType;
            traceParameter.EntrustBS = entrust.EntrustBs;
            traceParameter.EntrustAmount = (double)entrust.EntrustAmount;
            traceParameter.KpFlag = (entrust.EntrustOc == 'O' ? '1' : '2');
            // CoveredFlag '1' becomes hedge code '4'; anything else becomes '0'. This matches the
            // Hedge '4' test used for positions.
            traceParameter.Hedge = entrust.CoveredFlag == '1' ? '4' : '0';
            traceParameter.StrategyNo = entrust.EntrustReference;
            // The trace order is marked as not coming from the command server.
            traceParameter.IsCmdServer = false;
            traceParameter.IsUseStopLossTick = commonTraceInfo.IsEnablePriceIndex;
            // TracePriceType must render as exactly one character; char.Parse throws
            // FormatException on a longer or empty string.
            traceParameter.StopPriceType = char.Parse(commonTraceInfo.TracePriceType.ToString());
            // The price index, tolerance and time index are widened to double for the stop-loss
            // fields.
            traceParameter.StopLossTick = (double)commonTraceInfo.PriceIndex;
            traceParameter.ToleranceTick = (double)commonTraceInfo.Tolerability;
            traceParameter.IsUseTimeTick = commonTraceInfo.IsEnableTimeIndex;
            traceParameter.TimeTick = (double)commonTraceInfo.TimeIndex;
            traceParameter.User = userBase;

            return traceParameter;
        }

        /// <summary>
        /// 持仓转接
        /// </summary>
        /// <param name="hold"></param>
        /// <returns></returns>
        public static CommonHoldTable ConvertToHoldTable(RspQryHold hold)
        {
            // Copies the position's own fields first. Margin here is HoldMargin for both
            // RealHoldMargin and DutyUsedBail, while ConvertToHoldInfos uses RealOpenBalance for
            // RealHoldMargin.
            CommonHoldTable tempHoldInfo = new CommonHoldTable();
            tempHoldInfo.OptionCode = hold.EntrustCode;
            tempHoldInfo.StockCode = hold.UnderlyingCode;
            tempHoldInfo.ExchangeType = hold.ExchangeType;
            tempHoldInfo.OptionName = hold.CodeName;
            tempHoldInfo.OptholdType = hold.Hedge == '4' ? '2' : (hold.EntrustBs == '1' ? '0' : '1'); //1-备兑 0-买 2-备兑(锁定)
            tempHoldInfo.CurrentAmount = hold.CurrentAmount;
            tempHoldInfo.HoldAmount = hold.HoldAmount;
            tempHoldInfo.EnableAmount = hold.EnableAmount;
            tempHoldInfo.RealHoldMargin = hold.HoldMargin;
            tempHoldInfo.OptCostPrice = Math.Abs(Math.Round(hold.AveragePrice, 4));
            tempHoldInfo.LastPrice = hold.LastPrice;
            tempHoldInfo.DutyUsedBail = hold.HoldMargin;
            tempHoldInfo.MarketValue = hold.MarketValue;
            tempHoldInfo.IncomeBalance = hold.HoldIncomeFloat;
            tempHoldInfo.EntrustBs = hold.EntrustBs;
            // Direction sign for position greeks: EntrustBs '1' gives +1 and every other value
            // gives -1. Figures for the other side are therefore negated.
            double sign = hold.EntrustBs == '1' ? 1 : -1;

            Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot hqItem = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, "");
            // Returns null when no snapshot exists, discarding the fields already copied, so
            // callers must handle a null result.
            if (null == hqItem)
                return null;
            // Pricing fields are filled only when the snapshot's ProductType is '7'; for other
            // products the basic position fields are returned alone.
            if (hqItem.ProductType == '7')
            {


                CommonMarketInfo commonMarket = ConvertToMarketInfo(hqItem);
                tempHoldInfo.AmountPerHand = commonMarket.AmountPerHand;
                tempHoldInfo.ExerciseDate = commonMarket.ExeEndDate;
                // Example: enable amount 10, unit 10000 and intrinsic value 0.2 give an exercise
                // value of 20000. Intrinsic value is only set when both spot and option price were
                // positive in ConvertToMarketInfo; otherwise it stays at its default.
                tempHoldInfo.ExerciseValue = tempHoldInfo.EnableAmount * tempHoldInfo.AmountPerHand * Convert.ToDouble(commonMarket.InwardValue);
                // Per-contract greek strings are parsed and scaled by held quantity and direction.
                // A theta of -0.0012 on 5 contracts with sign -1 gives 0.006. The contract unit is
                // not applied here.
                tempHoldInfo.Theta = sign * Convert.ToDouble(commonMarket.theta) * tempHoldInfo.HoldAmount;
                tempHoldInfo.Gamma = sign * Convert.ToDouble(commonMarket.gamma) * tempHoldInfo.HoldAmount;
                tempHoldInfo.Vega = sign * Convert.ToDouble(commonMarket.vega) * tempHoldInfo.HoldAmount;
                tempHoldInfo.Delta = sign * Convert.ToDouble(commonMarket.delta) * tempHoldInfo.HoldAmount;
                tempHoldInfo.Rho = sign * Convert.ToDouble(commonMarket.rho) * tempHoldInfo.HoldAmount;
                tempHoldInfo.OptionType = hold.OptionType;
                tempHoldInfo.OptLastPrice = commonMarket.LastPrice;
                tempHoldInfo.ExercisePrice = commonMarket.ExercisePrice;

                // StockCode falls back to the snapshot's underlying code when the position record
                // carries none.
                if (string.IsNullOrEmpty(tempHoldInfo.StockCode))
                {
                    tempHoldInfo.StockCode = hqItem.UnderlyingCode;
                }

                CommonSecMarketInfo SecMarket = ConvertToSecMarketInfo(PublicDataService.GetInstance().GetLastHQ(commonMarket.StockCode, ""));

                if ('C' == commonMarket.OptionType)
                {
                    // The amount subtracted is the call's intrinsic value, spot minus strike
                    // floored at 0. Example: last 0.25, spot 3.0, strike 2.8 and 10 held with sign
                    // +1 give (0.25 - 0.2) × 10 = 0.5.
                    double optionOutOfMoney = Math.Max(0, Convert.ToDouble(SecMarket.last_price) - tempHoldInfo.ExercisePrice);
                    tempHoldInfo.TimeValue = sign * (tempHoldInfo.OptLastPrice - optionOutOfMoney) * tempHoldInfo.HoldAmount;
                }
                else if ('P' == commonMarket.OptionType)
                {
                    // For a put, the amount subtracted is strike minus spot, floored at 0. With
                    // spot 0 from a missing underlying quote it becomes the full strike.
                    double optionOutOfMoney = Math.Max(0, tempHoldInfo.ExercisePrice - Convert.ToDouble(SecMarket.last_price));
                    tempHoldInfo.TimeValue = sign * (tempHoldInfo.OptLastPrice - optionOutOfMoney) * tempHoldInfo.HoldAmount;
                }
            }
            return tempHoldInfo;
        }

        /// <summary>
        /// 委托转接
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public static CommonEntrustTable ConvertToEntrustTable(RspQryOrder order)
        {
            // A null order gives an empty table row rather than null.
            CommonEntrustTable entrust = new CommonEntrustTable();

            if (order != null)
            {
                entrust.OptionCode = order.EntrustCode;                            //期权代码
                entrust.OptionName = order.CodeName;                               //合约名称
                entrust.ExchangeType = order.ExchangeType;                         //市场
                // The order's UserInfo is dereferenced and must be present.
                entrust.FundAccount = order.UserInfo.AccountID;                    //资金账户
                entrust.EntrustType = order.WeaveType;                             //委托属性
                // Orders in a final state get '0'; orders still live get '1'.
                entrust.WithdrawFlag = order.IsFinalState ? '0' : '1';  //是否可撤单
                // StockCode falls back to the traded code itself when the order carries no
                // underlying code.
                entrust.StockCode = string.IsNullOrEmpty(order.UnderlyingCode) ? order.EntrustCode : order.UnderlyingCode;                            //标的证券代码
                entrust.EntrustNo = order.EntrustNo;                               //委托编号
                entrust.EntrustBs = order.EntrustBs;                               //买卖方向
                // Open code '1' maps back to 'O', and any other code maps to 'C'. This reverses
                // the mapping used when sending orders.
                entrust.EntrustOc = (order.EntrustKp == '1') ? 'O' : 'C';           //开平方向
                entrust.EntrustReference = order.StpOrderRef;                      //自定义参考
                entrust.EntrustStatus = order.EntrustStatus;                       //委托状态
                entrust.BusinessAmount = order.BusinessAmount;                     //成交数量
                entrust.EntrustAmount = order.EntrustAmount;                       //委托数量
                entrust.OptBusinessPrice = order.BusinessPrice;                    //成交价格
                entrust.OptEntrustPrice = order.EntrustPrice;                      //委托价格
                entrust.EntrustTime = order.EntrustTime;                           //委托时间
            }

            return entrust;
        }



        /// <summary>
        ///成交转接
        /// </summary>
        /// <param name="business"></param>
        /// <returns></returns>
        public static CommonDealTable ConvertToDealTable(RspQryBusiness business)
        {
            // A null fill yields an empty row. Otherwise the fill's own fields are copied first
            // and the order-side fields are filled from a lookup.
            CommonDealTable dealInfo = new CommonDealTable();

            if (business != null)
            {
                dealInfo.InitDate = business.InitDate;                             //发生日期
                dealInfo.ExchangeType = business.ExchangeType;                     //市场
                dealInfo.FundAccount = business.FundAccount;                       //资金账户
                dealInfo.OptionCode = business.EntrustCode;                        //期权代码
                dealInfo.EntrustBs = business.EntrustBs;                           //买卖方向
                dealInfo.EntrustOc = business.EntrustKp == '1' ? 'O' : 'C';         //开平方向
                dealInfo.CoveredFlag = business.HedgeType;                         //备兑标识
                dealInfo.OptBusinessPrice = business.BusinessPrice;                //成交价格
                dealInfo.BusinessAmount = business.BusinessAmount;                 //成交数量
                dealInfo.BusinessBalance = business.BusinessBalance;               //成交金额
                dealInfo.BusinessTime = business.BusinessTime;                     //成交时间
                dealInfo.RealType = business.RealType;                             //成交类别
                dealInfo.RealStatus = business.RealStatus;                         //成交状态
                dealInfo.EntrustNo = business.EntrustNo;                           //委托编号
                dealInfo.OptionName = business.CodeName;                           //合约名称
                // The report number is taken from the fill's RequestID.
                dealInfo.ReportNo = business.RequestID;                            //申报号
                dealInfo.EntrustProp = business.EntrustProp;                       //委托属性
                dealInfo.BusinessId = business.BusinessId;                         //成交编号

                // The originating order is looked up by the fill's user and entrust number. When
                // it is found, it supplies the entrust time, price, amount and underlying code.
                // When it is not, only StockCode is set, to the traded code, and the other three
                // keep their defaults.
                RspQryOrder order = ClientService.GetInstance().GetOrderByUserBaseAndNo(business.UserInfo, business.EntrustNo.ToString());
                if (order != null)
                {
                    dealInfo.EntrustTime = order.EntrustTime;                      //委托时间
                    dealInfo.OptEntrustPrice = order.EntrustPrice;                 //委托价格
                    dealInfo.EntrustAmount = order.EntrustAmount;                  //委托数量
                    dealInfo.StockCode = order.UnderlyingCode;                     //标的证券代码
                }
                else
                {
                    dealInfo.StockCode = business.EntrustCode;
                }

            }

            return dealInfo;
        }


        /// <summary>
        /// 期权资产转接
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static CommonOptionAsset ConvertToOptionAsset(SpeedRspQryTradingAccountField field)
        {
            CommonOptionAsset option = new CommonOptionAsset();
            // A null account record yields an asset object with all defaults. Otherwise only
            // equity, available balance, margin, profit, risk degrees and commission are mapped,
            // and the listed quota and split fields are set to 0.
            if (field != null)
            {
                option.TotalAsset = field.Equity;             //总资产
                option.FundAsset = 0;                       //总资金
                option.EnableBalance = field.AvailableBalance;            //可用资金
                // The same available balance fills both the usable funds and the usable margin.
                option.EnableBailBalance = field.AvailableBalance;        //可用保证金
                option.UsedBailBalance = field.Margin;            //已用保证金
                option.CombBailBalance = 0;                 //组合保证金
                option.UsedPurBalance = 0;                  //已用申购额度
                option.EnablePurBalance = 0;                //可用申购额度
                option.UsedPurQuotaSh = 0;                  //已用申购额度(上海)
                option.EnablePurQuotaSh = 0;                //可用申购额度(上海)
                option.UsedPurQuotaSz = 0;                  //已用申购额度(深圳)
                option.EnablePurQuotaSz = 0;                //可用申购额度(深圳)
                option.PurQuota = 0;                        //比例申购额度
                option.IncomeBalance = field.PositionProfit;              //盈亏
                option.RiskDegree = field.RiskDegree;                  //风险度
                // The same risk degree fills both the risk degree and the real risk degree.
                option.RealRiskDegree = field.RiskDegree;              //实际风险度
                option.DynaMarketValue = 0;                 //动态市值
                option.RealUsedBail = 0; 
                option.ShortBalance = 0;                    //Short余额
                option.HedgeRiskDegree = field.HedgeRiskDegree;            //备兑风险度
                option.SplitMargin = 0;                     //拆分保证金
                option.SplitRiskDegree = 0;                 //拆分风险度
                option.FetchBalance = 0;                    //可取资金
                option.HedgeExchRiskDegree = 0;               //换仓备兑风险度
                option.Commission = field.Commission;
            }
            return option;
        }

        /// <summary>
        /// 证券资产转接
        /// </summary>
        /// <param name="fund"></param>
        /// <returns></returns>
        public static CommonOptionAsset ConvertToStockAsset(RspSecuQryFund fund)
        {
            // Stock funds reuse the option asset model. Only total asset, fund balance, enable
            // balance and market value are set, and a null record yields all defaults.
            CommonOptionAsset stock = new CommonOptionAsset();

            if (fund != null)
            {
                stock.TotalAsset = fund.TotalAsset;
                stock.FundAsset = fund.FundBalance;
                stock.EnableBalance = fund.EnableBalance;
                stock.DynaMarketValue = fund.MarketValue;
            }

            return stock;
        }

    }
}
