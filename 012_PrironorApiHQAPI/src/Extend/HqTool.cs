/*
 * Converts two vendor snapshot formats into the common RspQryHQSnapshot model as extension
 * methods, each building and returning a new object. The UfxRspQryHQSnapshot overload copies
 * fields almost one-to-one, derives BusiType from ProductType and copies the bid and offer depth
 * lists. The Push11 overload fills a smaller set of price and volume fields, stamps a fixed
 * ProductType and builds five depth levels per side from parallel price and volume arrays. Fields
 * not named in a method keep the defaults of the new object.
 */
using Prironor.Api.Ufx.Response;
using MtDm = Prironor.DataModel;
using TDM = Prironor.DataModel.Hq.Rsponse;
namespace Prironor.Api.HQAPI.Extend
{
    public static class HqTool
    {
        public static TDM.RspQryHQSnapshot HQTranstfer(this UfxRspQryHQSnapshot rsp)
        {
            var nRsp = new TDM.RspQryHQSnapshot();

            nRsp.CurrMonth = rsp.CurrMonth; //	真实月份
            nRsp.BuyOrSale = rsp.BuyOrSale; //	买卖方向

            nRsp.ProductType = rsp.ProductType;

            // Only '1' and '2' map to a business type. Any other ProductType leaves BusiType at
            // whatever the new object holds by default. The two checks are separate ifs, but one
            // char can match at most one of them, so the outcome equals an else-if.
            if (nRsp.ProductType == '1')
            {
                nRsp.BusiType = Prironor.DataModel.Common.BusiType.OPTION; //期权
            }

            if (nRsp.ProductType == '2')
            {
                nRsp.BusiType = Prironor.DataModel.Common.BusiType.FUTURE; //期货
            }

            nRsp.ExePrice = rsp.ExePrice; //	期权为行权价

            nRsp.SoptExePric = rsp.SoptExePric; //	组合为行权价2

            nRsp.Eps = rsp.Eps; //	每股收益
            nRsp.ActivityDegree = rsp.ActivityDegree; //	成交活跃度
            nRsp.IntrinsicValue = rsp.IntrinsicValue; //	内在价值
            nRsp.TimeValue = rsp.TimeValue; //	时间价值

            nRsp.OriginalExchangeType = rsp.OriginalExchangeType; //	实际行情所属交易所

            nRsp.TickSize = rsp.TickSize;

            nRsp.DeltaBusinessAmount = rsp.DeltaBusinessAmount;
            nRsp.DeltaHoldAmount = rsp.DeltaHoldAmount; //	持仓量增减
            nRsp.DeltaBusinessScale = rsp.DeltaBusinessScale;

            nRsp.DataTimestamp = rsp.DataTimestamp; //	行情时间戳

            nRsp.Amplitude = rsp.Amplitude; //	振幅
            nRsp.BusinessAmountIn = rsp.BusinessAmountIn;
            nRsp.BusinessAmountOut = rsp.BusinessAmountOut;
            nRsp.CirculationAmount = rsp.CirculationAmount;
            nRsp.TotalShares = rsp.TotalShares;
            nRsp.EntrustDiff = rsp.EntrustDiff;
            nRsp.Bps = rsp.Bps;


            nRsp.Code = rsp.Code; //	证券代码
            nRsp.CodeName = rsp.CodeName; //	证券名称
            nRsp.UnderlyingCode = rsp.UnderlyingCode; //	合约标的代码

            nRsp.PxChangeRate = rsp.PxChangeRate;
            nRsp.LastPx = rsp.LastPx;
            nRsp.BuyPx = rsp.BuyPx;
            nRsp.SalePx = rsp.SalePx;
            nRsp.LastAmount = rsp.LastAmount;
            nRsp.Speed = rsp.Speed;
            nRsp.BuyAmount = rsp.BuyAmount;
            nRsp.SaleAmount = rsp.SaleAmount;
            nRsp.PxChange = rsp.PxChange;
            nRsp.BusinessAmount = rsp.BusinessAmount;
            nRsp.BusinessBalance = rsp.BusinessBalance;
            nRsp.HoldAmount = rsp.HoldAmount; //	行情持仓量
            nRsp.WHouseBad = rsp.WHouseBad;
            nRsp.PrevSettlement = rsp.PrevSettlement;
            nRsp.Premium = rsp.Premium;
            nRsp.PrecFunds = rsp.PrecFunds;
            nRsp.TurnoverRatio = rsp.TurnoverRatio;
            nRsp.OpenPx = rsp.OpenPx;
            nRsp.HighPx = rsp.HighPx;
            nRsp.LowPx = rsp.LowPx;
            nRsp.PreClosePx = rsp.PreClosePx;
            nRsp.VolRatio = rsp.VolRatio;
            nRsp.LastAndOpenPx = rsp.LastAndOpenPx;
            nRsp.ExchangeType = rsp.ExchangeType;
            nRsp.MicAbbr = rsp.MicAbbr;
            nRsp.FinanceName = rsp.FinanceName;
            nRsp.HqLevel = rsp.HqLevel; //	行情层级 LEVEL1 LEVEL2
            nRsp.HqTypeCode = rsp.HqTypeCode;
            nRsp.TradeStatus = rsp.TradeStatus;
            nRsp.ClosePx = rsp.ClosePx;
            nRsp.AvgPx = rsp.AvgPx;
            nRsp.DynPbRate = rsp.DynPbRate;
            nRsp.WavgPx = rsp.WavgPx;
            nRsp.BusinessCount = rsp.BusinessCount;
            nRsp.UpPx = rsp.UpPx;
            nRsp.DownPx = rsp.DownPx;
            nRsp.EntrustRate = rsp.EntrustRate;
            nRsp.TradeSection = rsp.TradeSection;
            nRsp.MarketValue = rsp.MarketValue;
            nRsp.CirculationValue = rsp.CirculationValue;
            nRsp.PrevAmount = rsp.PrevAmount;
            nRsp.AmountDelta = rsp.AmountDelta;
            nRsp.Settlement = rsp.Settlement;
            nRsp.PriceStep = rsp.PriceStep;


            nRsp.WeaveType = rsp.WeaveType;

            nRsp.ContractUnit = (double)rsp.ContractUnit;
            nRsp.ExerciseType = rsp.ExerciseType; //	行权类型：EUR/AME
            nRsp.TotalOfferqty = rsp.TotalOfferqty;
            nRsp.TotalBidqty = rsp.TotalBidqty;
            nRsp.TotalOfferTurnover = rsp.TotalOfferTurnover; //	委卖总额
            nRsp.TotalBidTurnover = rsp.TotalBidTurnover; //	委买总额
            nRsp.SubType = rsp.SubType;
            nRsp.PreDelta = rsp.PreDelta; //	昨虚实度
            nRsp.CurrDelta = rsp.CurrDelta; //	今虚实度
            nRsp.UpdateTime = rsp.UpdateTime;

            nRsp.OpenRestriction = rsp.OpenRestriction;
            nRsp.OpenInterest = rsp.OpenInterest; //	当前持仓量
            nRsp.PreOpenInterest = rsp.PreOpenInterest; //	昨持仓量
            nRsp.ChangeDirection = rsp.ChangeDirection; //	变化方向
            nRsp.MaxMarketAmount = rsp.MaxMarketAmount; //	市价申报数量上限
            nRsp.MaxLimitedAmount = rsp.MaxLimitedAmount; //	 限价申报数量上限
            nRsp.CombTye = rsp.CombTye; //	组合类型
            nRsp.SpOrArb = rsp.SpOrArb; //	是否为套利
            nRsp.Hedge = rsp.Hedge; //	是否为保值合约


            nRsp.CombCodeId = rsp.CombCodeId; //	套利合约代码

            nRsp.ReportFlag = rsp.ReportFlag;

            // Depth levels are copied in source order, so BidGrd[0] here comes from BidGrd[0] of
            // the input. Only EntrustCount and EntrustPx are carried over, so TotalEntrustAmount
            // on each new level keeps its default. A null BidGrd or OfferGrp on the input makes
            // foreach throw NullReferenceException.
            foreach (var hq in rsp.BidGrd)
            {
                var result = new TDM.FiveRangeHQ();
                result.EntrustCount = hq.EntrustCount;
                result.EntrustPx = hq.EntrustPx;
                nRsp.BidGrd.Add(result);
            }

            foreach (var hq in rsp.OfferGrp)
            {
                var result = new TDM.FiveRangeHQ();
                result.EntrustCount = hq.EntrustCount;
                result.EntrustPx = hq.EntrustPx;
                nRsp.OfferGrp.Add(result);
            }


            return nRsp;
        }

        public static TDM.RspQryHQSnapshot HQTranstfer(this Push11 rsp)
        {
            var result = new TDM.RspQryHQSnapshot();

            // Every snapshot converted from a Push11 gets the same ProductType '6', and BusiType
            // is never assigned on this path.
            result.ProductType = '6';


            // ExStatus is cast to int to fit TradeSection, so callers see the numeric value of the
            // status.
            result.TradeSection = (int)rsp.ExStatus; //	交易时间段

            result.LastPx = rsp.LatestPrice;
            result.PreClosePx = rsp.YdClosePrice; //	行情昨收盘价

            result.HighPx = rsp.HighPrice;

            result.LowPx = rsp.LowPrice;
            result.BusinessBalance = rsp.BusinessBalance;
            result.BusinessAmount = rsp.BusinessAmount; //	成交总量

            result.ExchangeType = rsp.ExchangeType;

            result.Code = rsp.Code;

            // Best bid and best ask come from index 0 of the price and volume arrays. With
            // BuyPrice[0]=10.5 and BuyVolume[0]=300, the snapshot gets BuyPx 10.5 and BuyAmount
            // 300, and the same pair appears again as the first BidGrd level below.
            result.BuyPx = rsp.BuyPrice[0];
            result.BuyAmount = (uint)rsp.BuyVolume[0];

            result.SalePx = rsp.SellPrice[0];

            result.SaleAmount = (uint)rsp.SellVolume[0];


            // The loop reads indexes 0 through 4 without checking, so BuyVolume and BuyPrice must
            // each hold at least five entries or the indexing throws. Entries past the fifth are
            // ignored.
            for (var i = 0; i < 5; i++)
            {
                var hq = new TDM.FiveRangeHQ();
                hq.EntrustCount = (uint)rsp.BuyVolume[i];

                hq.EntrustPx = rsp.BuyPrice[i];


                // EntrustCount and TotalEntrustAmount are both filled from the same volume entry.
                // With BuyVolume[i]=300, both fields read 300.
                hq.TotalEntrustAmount = (uint)rsp.BuyVolume[i];
                result.BidGrd.Add(hq);
            }

            // The offer side repeats the bid construction against SellVolume and SellPrice, with
            // the same five-entry requirement. Levels are added in index order, so OfferGrp[0]
            // matches SalePx and SaleAmount set above.
            for (var i = 0; i < 5; i++)
            {
                var hq = new TDM.FiveRangeHQ();
                hq.EntrustCount = (uint)rsp.SellVolume[i];

                hq.EntrustPx = rsp.SellPrice[i];


                hq.TotalEntrustAmount = (uint)rsp.SellVolume[i];

                result.OfferGrp.Add(hq);
            }
            return result;
        }
    }
}
