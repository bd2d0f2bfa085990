/*
 * Keeps one hedging underlying's position as separate buy and sell hold amounts. It also counts
 * quantity frozen by pending close orders and reserved by pending open orders. UpdateHold sets
 * both sides from one signed net amount, and GetHedgingAmount reads the net back. FrozenHold adds
 * a pending order's quantity to the right counter when the order is placed. UpdateHedgingHold
 * later moves filled quantity into the hold amounts, releases filled and withdrawn quantity from
 * those counters, and recomputes BSDirection and the HoldAmount text. ClearFrozenHang zeroes all
 * four pending counters at once.
 */
using SELLAFEN.DataCenter;
using Newtonsoft.Json;
using IUV.Common.Models;
using IUV.Core;

namespace SELLAFEN.MultipleCombRiskManager
{
    public class MComHedgingUnderlyingCode : Region
    {
        /// <summary>
        /// Only FrozenHold and UpdateHedgingHold take this lock; UpdateHold, ClearFrozenHang and
        /// the property setters change the same amounts without it.
        /// </summary>
        public readonly object holdLocker = new object();

        /// <summary>
        /// Newtonsoft.Json skips this when serializing, so the quote snapshot never goes out with
        /// the code's data.
        /// </summary>
        [JsonIgnore]
        public QuoteSnapshot UnderlyingSnapshot { set; get; }

        public string SubjectCode
        {
            get { return GetValue(() => SubjectCode); }
            set { SetValue(() => SubjectCode, value); }
        }

        /// <summary>
        /// 资金乘数，
        /// 转换为整数是为了确保数值的唯一性
        /// 因为浮点数判断等于会有近似问题
        /// </summary>
        public int MoneyMultiplier
        {
            get;
            set;
        }

        /// <summary>
        /// 数量乘数
        /// </summary>
        public int Multiplier { get; set; }

        /// <summary>
        /// 用于联动买单敞口计算  
        /// </summary>
        public int BuyHoldAmount { get { return GetValue(() => BuyHoldAmount); } set { SetValue(() => BuyHoldAmount, value); } }

        /// <summary>
        /// 用于联动卖单敞口计算  
        /// </summary>
        public int SellHoldAmount { get { return GetValue(() => SellHoldAmount); } set { SetValue(() => SellHoldAmount, value); } }

        /// <summary>
        /// Display text only, written by UpdateHedgingHold in the form "买{buy}手/卖{sell}手"; no
        /// calculation here reads it.
        /// </summary>
        public string HoldAmount { get { return GetValue(() => HoldAmount); } set { SetValue(() => HoldAmount, value); } }

        /// <summary>
        /// Null means flat (both sides equal or unset); BUY when buy hold exceeds sell hold, SELL
        /// when it is lower.
        /// </summary>
        public EntrustBS? BSDirection { get { return GetValue(() => BSDirection); } set { SetValue(() => BSDirection, value); } }

        /// <summary>
        /// 用于联动买单挂单冻结敞口提交计算
        /// </summary>
        public int FrozenBuyHoldAmount { get; set; }

        /// <summary>
        /// 用于联动卖单挂单冻结敞口提交计算
        /// </summary>
        public int FrozenSellHoldAmount { get; set; }

        /// <summary>
        /// 用于联动买单开仓额度计算  
        /// </summary>
        public int BuyOpenAmount { get; set; }

        /// <summary>
        /// 用于联动卖单开仓额度计算  
        /// </summary>
        public int SellOpenAmount { get; set; }

        public string Market { get; set; }

        public string Bread { get; set; }

        /// <summary>
        /// BSDirection is left null here, which matches the two zero sides.
        /// </summary>
        public MComHedgingUnderlyingCode()
        {
            BuyHoldAmount = 0;
            SellHoldAmount = 0;
        }

        public MComHedgingUnderlyingCode CopyCode()
        {
            // Only SubjectCode is carried over; the copy starts with zero amounts, zero
            // multipliers and no snapshot.
            return new MComHedgingUnderlyingCode() { SubjectCode = this.SubjectCode };
        }

        public void UpdateHold(int nHedgingAmount)
        {
            // Only one side is nonzero afterwards: -3 gives sell 3, buy 0, SELL; 5 gives buy 5,
            // sell 0, BUY; 0 clears both and the direction.
            if (nHedgingAmount < 0)
            {
                BuyHoldAmount = 0;
                SellHoldAmount = -nHedgingAmount;
                BSDirection = EntrustBS.SELL;
            }
            else if (nHedgingAmount > 0)
            {
                BuyHoldAmount = nHedgingAmount;
                SellHoldAmount = 0;
                BSDirection = EntrustBS.BUY;
            }
            else
            {
                BuyHoldAmount = 0;
                SellHoldAmount = 0;
                BSDirection = null;
            }
        }

        /// <summary>
        /// Inverse of UpdateHold: the net of both sides, which BSDirection also follows.
        /// </summary>
        public int GetHedgingAmount()
        {
            // A null direction returns 0 without subtracting; after UpdateHold or
            // UpdateHedgingHold that only happens when the sides are equal anyway.
            if (BSDirection == null)
            {
                return 0;
            }
            return BuyHoldAmount - SellHoldAmount;
        }

        /// <summary>
        /// Stored on its own; no method in this class writes it from the hold amounts or from
        /// GetHedgingAmount.
        /// </summary>
        public int HedgingAmount
        {
            get { return GetValue(() => HedgingAmount); }
            set { SetValue(() => HedgingAmount, value); }
        }

        //-------------以下方法用于挂单下单时进行对冲标的冻结、并在成交时对对冲标的进行更新-------------

        public void ClearFrozenHang()
        {
            // Hold amounts and BSDirection are left as they are; only pending-order bookkeeping is
            // reset.
            FrozenBuyHoldAmount = 0;
            FrozenSellHoldAmount = 0;
            BuyOpenAmount = 0;
            SellOpenAmount = 0;
        }

        /// <summary>
        /// 指定对冲开仓方向，冻结对冲头寸
        /// </summary>
        public void FrozenHold(EntrustBS entrustBS, FuturesDirection ocDirection, int nAmount)
        {
            lock (holdLocker)
            {
                // A close reduces the opposite side's hold, so a buy close freezes sell hold and a
                // sell close freezes buy hold. Opens reserve quantity on their own side.
                if (FuturesDirection.CLOSE == ocDirection || FuturesDirection.CLOSETODAY == ocDirection)
                {
                    if (EntrustBS.BUY == entrustBS)//买平  卖下单 平仓  卖单可以对周边的对冲敞口进行冻结 可以对应买单效果
                    {
                        this.FrozenSellHoldAmount += nAmount;
                    }
                    else
                    {
                        this.FrozenBuyHoldAmount += nAmount;
                    }
                }
                else
                {
                    if (EntrustBS.BUY == entrustBS)
                    {
                        this.BuyOpenAmount += nAmount;
                    }
                    else
                    {
                        this.SellOpenAmount += nAmount;
                    }
                }
            }
        }

        /// <summary>
        /// nDiffAmount moves into or out of the hold amounts, while both nDiffAmount and
        /// nWithDrawAmount are released from the pending counter. Example: BuyOpenAmount 10, buy
        /// open fill 4, withdrawal 2, so BuyHoldAmount rises by 4 and BuyOpenAmount drops to 4.
        /// </summary>
        public void UpdateHedgingHold(EntrustBS entrustBS, FuturesDirection ocDirection, int nDiffAmount, int nWithDrawAmount)
        {
            lock (holdLocker)
            {
                if (EntrustBS.BUY == entrustBS)
                {
                    if (FuturesDirection.OPEN == ocDirection)
                    {
                        this.BuyHoldAmount += nDiffAmount;
                        this.BuyOpenAmount -= nDiffAmount;
                        this.BuyOpenAmount -= nWithDrawAmount;
                        if (this.BuyOpenAmount < 0)
                        {
                            this.BuyOpenAmount = 0;
                        }
                    }
                    else
                    {
                        // Only the frozen counter is clamped at zero; the hold amount is reduced
                        // by the full nDiffAmount.
                        this.SellHoldAmount -= nDiffAmount;
                        this.FrozenSellHoldAmount -= nDiffAmount;
                        this.FrozenSellHoldAmount -= nWithDrawAmount;
                        if (this.FrozenSellHoldAmount < 0)
                        {
                            this.FrozenSellHoldAmount = 0;
                        }
                    }
                }
                else
                {
                    if (FuturesDirection.OPEN == ocDirection)
                    {
                        this.SellHoldAmount += nDiffAmount;
                        this.SellOpenAmount -= nDiffAmount;
                        this.SellOpenAmount -= nWithDrawAmount;
                        if (this.SellOpenAmount < 0)
                        {
                            this.SellOpenAmount = 0;
                        }
                    }
                    else
                    {
                        this.BuyHoldAmount -= nDiffAmount;
                        this.FrozenBuyHoldAmount -= nDiffAmount;
                        this.FrozenBuyHoldAmount -= nWithDrawAmount;
                        if (this.FrozenBuyHoldAmount < 0)
                        {
                            this.FrozenBuyHoldAmount = 0;
                        }
                    }
                }
                // Direction follows the net of both sides, e.g. buy 3, sell 5 gives -2 and SELL.
                int diffAmount = this.BuyHoldAmount - this.SellHoldAmount;
                if (diffAmount == 0)
                {
                    this.BSDirection = null;
                }
                else if (diffAmount > 0)
                {
                    this.BSDirection = EntrustBS.BUY;
                }
                else if (diffAmount < 0)
                {
                    this.BSDirection = EntrustBS.SELL;
                }
                this.HoldAmount = string.Format("买{0}手/卖{1}手", this.BuyHoldAmount, this.SellHoldAmount);
            }
        }
    }
}
