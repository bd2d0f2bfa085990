/*
 * Scores put-call parity arbitrage on a call, a put and their shared underlying at one strike,
 * using the spread underlying − (strike + call − put). FindBestGroups scans candidate strikes from
 * live quotes and picks the lowest forward (BUY) and reverse (SELL) spreads. CreateOpenGroup turns
 * a chosen strike into three order legs. GetOpenBusinessDiff and GetCloseDiff price opening and
 * closing from quotes, and GetBusinessDiff prices the same spread from fills. The pricing methods
 * expect a list holding exactly one OAOptionTCode, return NaN otherwise, and round results to n_f
 * decimals with the base Round.
 */
using SELLAFEN.OptionArbitrage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SELLAFEN.OptionArbitrage
{

    public class OAPutCallParityStrategy : OAStrategyBase
    {
        /// <summary>
        /// 计算平仓的差额
        /// </summary>
        /// <param name="optionCodes">期权信息</param>
        /// <param name="entrustBS">委托方向</param>
        /// <returns>套利差额值</returns>
        public override double GetCloseDiff(List<OAOptionTCode> optionCodes, EntrustBS entrustBS)
        {
            // Only single-strike groups apply here: a null list, or one with zero or several
            // entries, yields NaN instead of throwing, so callers detect it with double.IsNaN.
            if (optionCodes == null || optionCodes.Count != 1)
            {
                return double.NaN;
            }

            var call = optionCodes[0].COptionCode;
            var put = optionCodes[0].POptionCode;
            // The underlying is read from the call only; the put's own underlying is not
            // consulted.
            var underlying = optionCodes[0].COptionCode.Underlying;

            if (call == null || put == null || underlying == null)
            {
                return double.NaN;
            }

            // SELL uses the underlying's BuyPrice, the call's SellPrice and the put's BuyPrice,
            // the same quote sides as revvalue in FindBestGroups. Unrounded, this equals
            // -revvalue, the CloseDiff stored for the forward group.
            if (entrustBS == EntrustBS.SELL)
            {
                return Round((double)underlying.BuyPrice - (optionCodes[0].ExercisePrice + (double)call.SellPrice - (double)put.BuyPrice));
            }
            else
            {
                // The other direction uses the opposite quote sides and negates, giving -value,
                // the CloseDiff stored for the reverse group. Negating after rounding matches
                // rounding the negation because Round is symmetric about zero.
                return -1 * Round((double)underlying.SellPrice - (optionCodes[0].ExercisePrice + (double)call.BuyPrice - (double)put.SellPrice));
            }
        }

        /// <summary>
        /// 计算成交数据中的成交差额
        /// </summary>
        /// <param name="groupTradeSum">组合成交数据</param>
        /// <param name="optionTCodes">期权信息</param>
        /// <returns>平均成交差额</returns>
        public override double GetBusinessDiff(OAGroupTradeSum groupTradeSum, List<OAOptionTCode> optionTCodes)
        {
            //判断传入数据是否正确
            if (groupTradeSum == null || groupTradeSum.OTGroupTradeCodes.Count != 3 || optionTCodes == null || optionTCodes.Count != 1)
            {
                // Exactly three trade rows are required, one per leg. Any other count, or an
                // option list that isn't a single strike, gives NaN.
                return double.NaN;
            }
            //查找认购、认沽和标的的成交数据
            var call = groupTradeSum.OTGroupTradeCodes.Where(q => q.GroupCode == optionTCodes[0].COptionCode.OptionCode).FirstOrDefault();
            var put = groupTradeSum.OTGroupTradeCodes.Where(q => q.GroupCode == optionTCodes[0].POptionCode.OptionCode).FirstOrDefault();
            var underlying = groupTradeSum.OTGroupTradeCodes.Where(q => q.GroupCode == optionTCodes[0].COptionCode.Underlying.SubjectCode).FirstOrDefault();

            //判断查找关键字段是否成功
            if (call == null || put == null || underlying == null)
            {
                // If any leg has no matching fill row, the result is NaN.
                return double.NaN;
            }

            //需要判断买入卖出方向，计算差额，得出最终值
            if (groupTradeSum.GroupOCDirection == OptionGroupOCDirection.OPEN)
            {
                // Opening BUY and closing SELL share the unnegated spread, and the other two cases
                // take its negation, so fills are signed like GetOpenBusinessDiff(BUY) and
                // GetCloseDiff(SELL). Example: underlying 3.000, strike 2.9, call 0.15 and put
                // 0.06 give 3.000 − 2.99 = 0.01 for an opening BUY and −0.01 for an opening SELL.
                if (groupTradeSum.GroupBSDirection == EntrustBS.BUY)
                {
                    return Round(underlying.BusinessPrice - (optionTCodes[0].ExercisePrice + call.BusinessPrice - put.BusinessPrice));
                }
                else
                {
                    return -1 * Round(underlying.BusinessPrice - (optionTCodes[0].ExercisePrice + call.BusinessPrice - put.BusinessPrice));
                }
            }
            else
            {
                if (groupTradeSum.GroupBSDirection == EntrustBS.SELL)
                {
                    return Round(underlying.BusinessPrice - (optionTCodes[0].ExercisePrice + call.BusinessPrice - put.BusinessPrice));
                }
                else
                {
                    return -1 * Round(underlying.BusinessPrice - (optionTCodes[0].ExercisePrice + call.BusinessPrice - put.BusinessPrice));
                }
            }

        }


        /// <summary>
        /// 找出最优策略组合
        /// </summary>
        /// <param name="optionTCodes">合约列表</param>
        /// <returns></returns>
        public override bool FindBestGroups(List<OAOptionTCode> optionTCodes, out BestGroup bestGroup, out BestGroup bestRevGroup)
        {
            // Both result objects are created before any check, so the out parameters are set even
            // when false is returned. Their OptionTCodes stay null unless a candidate is accepted.
            bestGroup = new BestGroup() { Strategy = this, BSDirection = EntrustBS.BUY };
            bestRevGroup = new BestGroup() { Strategy = this, BSDirection = EntrustBS.SELL };
            if (optionTCodes == null || optionTCodes.Count < 1)
            {
                return false;
            }
            // Minimums start at positive infinity so the first priced candidate always wins;
            // amounts start at zero for the tie-break.
            double bestval = double.PositiveInfinity;
            double bestrevval = double.PositiveInfinity;
            double bestvalClose = 0.0;
            double bestrevvalClose = 0.0;
            long bestTotalAmount = 0;
            long bestRevTotalAmount = 0;
            OAOptionTCode bestract = null;
            OAOptionTCode bestrevact = null;

            //寻找最佳的组合
            foreach (var act in optionTCodes)
            {
                // A candidate is skipped unless its call, put and underlying all have a positive
                // BuyPrice and SellPrice. If every candidate is skipped, the method still returns
                // true with both groups unfilled.
                if (!CheckPrice(act.COptionCode) || !CheckPrice(act.POptionCode) || !CheckPrice(act.COptionCode.Underlying))
                {
                    continue;
                }
                // Forward spread for buying the underlying and put and selling the call:
                // underlying SellPrice − (strike + call BuyPrice − put SellPrice). Example: 3.000
                // − (2.9 + 0.15 − 0.06) = 0.01. Lower is better.
                double value = (double)act.COptionCode.Underlying.SellPrice - (act.ExercisePrice + (double)act.COptionCode.BuyPrice - (double)act.POptionCode.SellPrice);
                // The reverse spread takes the opposite quote side of each leg and is negated, so
                // it too is minimised.
                double revvalue = -1 * ((double)act.COptionCode.Underlying.BuyPrice - (act.ExercisePrice + (double)act.COptionCode.SellPrice - (double)act.POptionCode.BuyPrice));
                //成交量取三者的平均值
                long amount = (act.COptionCode.TotalAmount + act.POptionCode.TotalAmount + act.COptionCode.Underlying.TotalAmount) / 3;
                // Strict < keeps the earlier candidate on an exact tie, unless the later one has a
                // larger amount. The amount is the integer mean of the three TotalAmounts, e.g.
                // 100, 200 and 301 give 601 / 3 = 200.
                if (value < bestval || (value == bestval && amount > bestTotalAmount))
                {
                    bestval = value;
                    // The close spread stored with the forward winner is the same strike's reverse
                    // spread with its sign flipped, which is what GetCloseDiff(SELL) returns for
                    // it.
                    bestvalClose = -revvalue;
                    bestract = act;
                    bestTotalAmount = amount;
                }
                if (revvalue < bestrevval || (revvalue == bestrevval && amount > bestRevTotalAmount))
                {
                    bestrevval = revvalue;
                    bestrevvalClose = -value;
                    bestrevact = act;
                    bestRevTotalAmount = amount;
                }
            }

            //最佳正向
            if (bestract != null)
            {
                bestGroup.OptionTCodes = new List<OAOptionTCode>() { bestract };
                // Only the stored values are rounded; the comparisons above used unrounded
                // spreads.
                bestGroup.OpenDiff = Round(bestval);
                bestGroup.CloseDiff = Round(bestvalClose);
                bestGroup.AvgAmount = bestTotalAmount;
            }
            //最佳反向
            if (bestrevact != null)
            {
                bestRevGroup.OptionTCodes = new List<OAOptionTCode>() { bestrevact };
                bestRevGroup.OpenDiff = Round(bestrevval);
                bestRevGroup.CloseDiff = Round(bestrevvalClose);
                bestRevGroup.AvgAmount = bestRevTotalAmount;
            }
            return true;
        }


        /// <summary>
        /// 按照策略生成开仓组合
        /// </summary>
        /// <param name="optionTCodes">期权对信息</param>
        /// <param name="entrustBS">委托方向</param>
        /// <returns>开仓组合</returns>
        public override List<OAGroupCode> CreateOpenGroup(List<OAOptionTCode> optionTCodes, EntrustBS entrustBS)
        {
            // Invalid input yields an empty list, not null.
            List<OAGroupCode> groupCodes = new List<OAGroupCode>();
            if (optionTCodes == null || optionTCodes.Count != 1)
            {
                return groupCodes;
            }
            // Legs are added as underlying, call, put. The underlying and put follow entrustBS and
            // the call takes the opposite side, so BUY buys the underlying and put and sells the
            // call.
            var underlyingGroupCode = SubjectCode2GroupCode(optionTCodes[0].COptionCode.Underlying, entrustBS);
            var callGroupCode = OptionCode2GroupCode(optionTCodes[0].COptionCode, entrustBS == EntrustBS.BUY ? EntrustBS.SELL : EntrustBS.BUY);
            var putGroupCode = OptionCode2GroupCode(optionTCodes[0].POptionCode, entrustBS);
            groupCodes.Add(underlyingGroupCode);
            groupCodes.Add(callGroupCode);
            groupCodes.Add(putGroupCode);
            return groupCodes;
        }

        /// <summary>
        /// 计算开仓差额
        /// </summary>
        /// <param name="optionTCodes">期权信息</param>
        /// <param name="entrustBS">委托方向</param>
        /// <returns>差额套利数据</returns>
        public override double GetOpenBusinessDiff(List<OAOptionTCode> optionTCodes, EntrustBS entrustBS)
        {
            if (optionTCodes == null || optionTCodes.Count != 1)
            {
                return double.NaN;
            }

            // BUY reproduces value and SELL reproduces revvalue from FindBestGroups, rounded.
            var call = optionTCodes[0].COptionCode;
            var put = optionTCodes[0].POptionCode;
            var underlying = call.Underlying;
            //开仓方向的修正值计算公式
            if (entrustBS == EntrustBS.BUY)
            {
                return Round((double)underlying.SellPrice - (optionTCodes[0].ExercisePrice + (double)call.BuyPrice - (double)put.SellPrice));
            }
            else
            {
                return -1 * Round((double)underlying.BuyPrice - (optionTCodes[0].ExercisePrice + (double)call.SellPrice - (double)put.BuyPrice));
            }
        }

        /// <summary>
        /// Runs the same search as the three-argument overload and also appends one formatted line
        /// per candidate to str, timestamped to milliseconds. A new builder is created on every
        /// call.
        /// </summary>
        public override bool FindBestGroups(List<OAOptionTCode> optionTCodes, out BestGroup bestGroup, out BestGroup bestRevGroup, out StringBuilder str)
        {
            str = new StringBuilder();
            bestGroup = new BestGroup() { Strategy = this, BSDirection = EntrustBS.BUY };
            bestRevGroup = new BestGroup() { Strategy = this, BSDirection = EntrustBS.SELL };
            if (optionTCodes == null || optionTCodes.Count < 1)
            {
                return false;
            }
            double bestval = double.PositiveInfinity;
            double bestrevval = double.PositiveInfinity;
            double bestvalClose = 0.0;
            double bestrevvalClose = 0.0;
            long bestTotalAmount = 0;
            long bestRevTotalAmount = 0;
            OAOptionTCode bestract = null;
            OAOptionTCode bestrevact = null;

            //寻找最佳的组合
            foreach (var act in optionTCodes)
            {
                if (!CheckPrice(act.COptionCode) || !CheckPrice(act.POptionCode) || !CheckPrice(act.COptionCode.Underlying))
                {
                    // Skipped candidates are still logged with their raw quotes, with empty
                    // strings in the value, reverse and amount slots.
                    str.AppendLine(string.Format(OALanguages.GetLanguageDesc("K01617"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"), "FindBestGroups", act.ExercisePrice,
                        StrategyName,"","","",
                        act.COptionCode.Underlying.BuyPrice, act.COptionCode.Underlying.SellPrice,
                        act.COptionCode.BuyPrice, act.COptionCode.SellPrice,
                        act.POptionCode.BuyPrice, act.POptionCode.SellPrice));
                    continue;
                }
                double value = (double)act.COptionCode.Underlying.SellPrice - (act.ExercisePrice + (double)act.COptionCode.BuyPrice - (double)act.POptionCode.SellPrice);
                double revvalue = -1 * ((double)act.COptionCode.Underlying.BuyPrice - (act.ExercisePrice + (double)act.COptionCode.SellPrice - (double)act.POptionCode.BuyPrice));
                //成交量取三者的平均值
                long amount = (act.COptionCode.TotalAmount + act.POptionCode.TotalAmount + act.COptionCode.Underlying.TotalAmount) / 3;
                if (value < bestval || (value == bestval && amount > bestTotalAmount))
                {
                    bestval = value;
                    bestvalClose = -revvalue;
                    bestract = act;
                    bestTotalAmount = amount;
                }
                if (revvalue < bestrevval || (revvalue == bestrevval && amount > bestRevTotalAmount))
                {
                    bestrevval = revvalue;
                    bestrevvalClose = -value;
                    bestrevact = act;
                    bestRevTotalAmount = amount;
                }
                // Priced candidates are logged in list order with value, revvalue and amount,
                // after the best-so-far update.
                str.AppendLine(string.Format(OALanguages.GetLanguageDesc("K01618"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"), "FindBestGroups", act.ExercisePrice,
                        StrategyName, value, revvalue, amount,
                        act.COptionCode.Underlying.BuyPrice, act.COptionCode.Underlying.SellPrice,
                        act.COptionCode.BuyPrice, act.COptionCode.SellPrice,
                        act.POptionCode.BuyPrice, act.POptionCode.SellPrice));
            }

            //最佳正向
            if (bestract != null)
            {
                bestGroup.OptionTCodes = new List<OAOptionTCode>() { bestract };
                bestGroup.OpenDiff = Round(bestval);
                bestGroup.CloseDiff = Round(bestvalClose);
                bestGroup.AvgAmount = bestTotalAmount;
            }
            //最佳反向
            if (bestrevact != null)
            {
                bestRevGroup.OptionTCodes = new List<OAOptionTCode>() { bestrevact };
                bestRevGroup.OpenDiff = Round(bestrevval);
                bestRevGroup.CloseDiff = Round(bestrevvalClose);
                bestRevGroup.AvgAmount = bestRevTotalAmount;
            }
            return true;
        }
    }
}
