using System;
using System.Collections.Concurrent;
using IUV.Common.Models;
using Prironor.Api.HQAPI.Api;
using Prironor.Common.Extend;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;


namespace Prironor.Api.HQIUV
{
    public class HqTool
    {
        /// <summary>
        /// Fills a fresh RspQryHQSnapshot field by field from quoteShot and returns it.
        /// QuoteApiIUVImpl calls it for each pushed snapshot of a subscribed contract. Fields are
        /// set in order, so if any cast or conversion throws, every field assigned before that
        /// point keeps its value and the rest keep their defaults.
        /// </summary>
        public static RspQryHQSnapshot ConvertFromQuoteShot(QuoteSnapshot quoteShot)
        {
            RspQryHQSnapshot rspQryHQSnapshot = new RspQryHQSnapshot();

            try
            {
                rspQryHQSnapshot.DeltaBusinessAmount = (ulong)quoteShot.CurrentAmount;
                rspQryHQSnapshot.DeltaHoldAmount = quoteShot.AmountDelta;
                rspQryHQSnapshot.Code = quoteShot.ProdCode;
                rspQryHQSnapshot.CodeName = quoteShot.Name;
                // H5TypeToSelf maps the snapshot's market code into the platform's own
                // exchange-type string. The value is overwritten further down by a trimmed form,
                // and the untrimmed form is kept in OriginalExchangeType.
                rspQryHQSnapshot.ExchangeType = quoteShot.MarketCode.H5TypeToSelf();

                rspQryHQSnapshot.TradeStatus = quoteShot.TradeStatus.ToString();
                rspQryHQSnapshot.PreClosePx = Convert.ToDouble(quoteShot.PreClose);
                rspQryHQSnapshot.OpenPx = Convert.ToDouble(quoteShot.OpenPrice);
                rspQryHQSnapshot.LastPx = Convert.ToDouble(quoteShot.LastPrice);
                rspQryHQSnapshot.HighPx = Convert.ToDouble(quoteShot.HighPrice);
                rspQryHQSnapshot.LowPx = Convert.ToDouble(quoteShot.LowPrice);

                rspQryHQSnapshot.Bps = quoteShot.BPS;
                rspQryHQSnapshot.EntrustDiff = (long)quoteShot.EntrustDiff;


                rspQryHQSnapshot.Amplitude = (double)quoteShot.Amplitude;
                rspQryHQSnapshot.TotalShares = (ulong)quoteShot.TotalShares;
                rspQryHQSnapshot.CirculationAmount = (long)quoteShot.CirculationShares;
                rspQryHQSnapshot.BusinessAmountIn = (ulong)quoteShot.InAmount;
                rspQryHQSnapshot.BusinessAmountOut = (ulong)quoteShot.OutAmount;
                rspQryHQSnapshot.ClosePx = (double)quoteShot.ClosePrice;
                rspQryHQSnapshot.DataTimestamp = (uint)quoteShot.TimeStamp;
                rspQryHQSnapshot.AvgPx = (double)quoteShot.AvgPrice;
                rspQryHQSnapshot.WavgPx = Convert.ToDouble(quoteShot.WAvgPrice);
                rspQryHQSnapshot.BusinessCount = (uint)quoteShot.TotalAmount;

                rspQryHQSnapshot.BusinessAmount = (uint)quoteShot.TotalAmount;


                rspQryHQSnapshot.BusinessBalance = Convert.ToDouble(quoteShot.TotalBalance);
                rspQryHQSnapshot.UpPx = Convert.ToDouble(quoteShot.UpPrice);
                rspQryHQSnapshot.DownPx = Convert.ToDouble(quoteShot.DownPrice);
                rspQryHQSnapshot.EntrustRate = Convert.ToDouble(quoteShot.EntrustRate);
                rspQryHQSnapshot.PxChange = Convert.ToDouble(quoteShot.Change);
                rspQryHQSnapshot.PxChangeRate = Convert.ToDouble(quoteShot.ChangePct);
                rspQryHQSnapshot.MarketValue = (long)quoteShot.MarketValue;
                rspQryHQSnapshot.VolRatio = Convert.ToDouble(quoteShot.VolRatio);
                rspQryHQSnapshot.TurnoverRatio = Convert.ToDouble(quoteShot.TurnoverRatio);
                rspQryHQSnapshot.HoldAmount = quoteShot.Position;
                rspQryHQSnapshot.AmountDelta = quoteShot.AmountDelta;
                rspQryHQSnapshot.PrevSettlement = Convert.ToDouble(quoteShot.PreSettlementPrice);
                rspQryHQSnapshot.Settlement = (double)quoteShot.SettlementPrice;
                rspQryHQSnapshot.DynPbRate = (int)quoteShot.PB;
                rspQryHQSnapshot.PeRate = Convert.ToDouble(quoteShot.PE);
                rspQryHQSnapshot.TickSize = Convert.ToDouble(quoteShot.TickSize);
                rspQryHQSnapshot.CirculationValue = (long)quoteShot.CirculationValue;
                rspQryHQSnapshot.ContractUnit = (double)quoteShot.ContractUnit;
                rspQryHQSnapshot.ExerciseType = quoteShot.ExerciseType;
                rspQryHQSnapshot.TotalOfferqty = (long)quoteShot.TotalOffer;
                rspQryHQSnapshot.TotalBidqty = (long)quoteShot.TotalBid;
                rspQryHQSnapshot.Speed = Convert.ToDouble(quoteShot.ChangePctMin5);// 涨速 
                // AmountDelta is the day's change of the position, so the previous position is
                // the position less it.
                rspQryHQSnapshot.PrevAmount = quoteShot.Position - quoteShot.AmountDelta;
                // Because PrevAmount is Position minus AmountDelta, this difference works back to
                // AmountDelta. For example, Position 1000 and AmountDelta 50 give PrevAmount 950
                // and WHouseBad 50.
                rspQryHQSnapshot.WHouseBad = rspQryHQSnapshot.HoldAmount - rspQryHQSnapshot.PrevAmount; // 仓差

                // 以下几个数据暂时给了默认值"-"


                rspQryHQSnapshot.TimeValue = "-"; //  时间价值
                rspQryHQSnapshot.IntrinsicValue = "-"; // 内含价值
                rspQryHQSnapshot.ActivityDegree = "-"; //合约活跃度
                rspQryHQSnapshot.Eps = (double)quoteShot.EPS;

                rspQryHQSnapshot.BuyPx = Convert.ToDouble(quoteShot.BuyPrice);
                rspQryHQSnapshot.SalePx = Convert.ToDouble(quoteShot.SellPrice);


                //IUV  买卖档
                foreach (BidOfferInfo bidInfo in quoteShot.BidInfos)
                {
                    // Bid levels are appended in the order BidInfos yields them, and both
                    // EntrustCount and TotalEntrustAmount take the level's Amount.
                    FiveRangeHQ model = new FiveRangeHQ();
                    model.EntrustPx = Convert.ToDouble(bidInfo.Price);
                    model.EntrustCount = bidInfo.Amount;
                    model.TotalEntrustAmount = bidInfo.Amount;
                    rspQryHQSnapshot.BidGrd.Add(model);
                }

                foreach (BidOfferInfo askInfo in quoteShot.OfferInfos)
                {
                    // Offer levels go into OfferGrp in OfferInfos order, filled the same way as
                    // the bid side.
                    FiveRangeHQ model = new FiveRangeHQ();
                    model.EntrustCount = askInfo.Amount;
                    model.EntrustPx = Convert.ToDouble(askInfo.Price);
                    model.TotalEntrustAmount = askInfo.Amount;
                    rspQryHQSnapshot.OfferGrp.Add(model);
                }


                /*
                原始的行情接口出来是市场1，市场2  正常是3位数，需要取前面4位  行情市场采用的是业务市场
                 */
                rspQryHQSnapshot.OriginalExchangeType = rspQryHQSnapshot.ExchangeType;
                // Keeps at most the first four characters of the exchange type. A six-character
                // value "123456" becomes "1234", while a short value such as "1" passes through
                // unchanged.
                rspQryHQSnapshot.ExchangeType = rspQryHQSnapshot.ExchangeType.Length > 4 ? rspQryHQSnapshot.ExchangeType.Substring(0, 4) : rspQryHQSnapshot.ExchangeType;


                // Only the trimmed exchange types "1" and "2" get lot-size scaling, which runs
                // after the trim above. For example, TotalAmount 30 with SharesPerHand 100 turns
                // BusinessAmount 30 into 3000, and BuySize 5 gives BuyAmount 500.
                if (rspQryHQSnapshot.ExchangeType == ("1") || rspQryHQSnapshot.ExchangeType == ("2"))
                {
                    rspQryHQSnapshot.BusinessAmount = rspQryHQSnapshot.BusinessAmount * quoteShot.SharesPerHand;


                    rspQryHQSnapshot.BuyAmount = Convert.ToDouble(quoteShot.BuySize * quoteShot.SharesPerHand);
                    rspQryHQSnapshot.SaleAmount = Convert.ToDouble(quoteShot.SellSize * quoteShot.SharesPerHand);
                }
            }
            catch (Exception e)
            {
                //IUV报文数据转换异常
                NLogger.LogSysError("转换失败 ProdCode:" + quoteShot.ProdCode + " error:" + e.Message + "\n" + e.StackTrace, "HqTool.ConvertFromQuoteShot");

            }

            // The exception is logged and not rethrown, so a failed conversion still returns the
            // partly filled snapshot.
            return rspQryHQSnapshot;
        }
    }
}
