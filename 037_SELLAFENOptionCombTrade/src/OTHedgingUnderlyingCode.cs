/*
 * Tracks one hedging underlying's position for a combination-strategy group. It holds the buy and
 * sell holdings, the display text built from them, the long/short direction, and the frozen-close
 * and pending-open counts that orders move between. An order first records its quantity through
 * FrozenHold. Each later fill or cancellation report goes through UpdateHedgingHold, which moves
 * that quantity out of the frozen or pending count into the holdings and re-derives the direction;
 * both methods take holdLocker. UpdateHold instead overwrites the holdings from one signed net
 * figure. The amount setters rebuild HoldAmount only once OptionClass is assigned.
 */
using HSUCF.Core;
using Newtonsoft.Json;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 对冲代码对象，对冲代码+持仓数量+持仓方向+报价类别代码对象
    /// </summary>
    public class OTHedgingUnderlyingCode: Region
    {
        /// <summary>
        /// 锁
        /// </summary>
        public readonly object holdLocker;

        /// <summary>
        /// 对冲品种代码
        /// </summary>
        public string SubjectCode
        {
            get { return GetValue(() => SubjectCode); }
            set { SetValue(() => SubjectCode, value); }
        }
        /// <summary>
        /// 对冲持仓买量
        /// </summary>
        public int BuyHoldAmount
        {
            get { return GetValue(() => BuyHoldAmount); }
            set
            {
                SetValue(() => BuyHoldAmount, value);
                // HoldAmount is rebuilt only when OptionClass is set. For commodity or financial
                // option markets, or the futures code in Constants, it shows the net, so buy 13
                // and sell 25 give "-12". Otherwise it shows both sides as "13/25".
                if (OptionClass != null)
                {
                    if (UnderlyingCode.MarketType == HqUcfMarketType.大宗商品期权
                        || UnderlyingCode.MarketType == HqUcfMarketType.金融期权
                        || SubjectCode == Constants.STOCK_QH_MARKET_CODE)
                    {
                        HoldAmount = (BuyHoldAmount - SellHoldAmount).ToString();
                    }
                    else
                    {
                        HoldAmount = BuyHoldAmount + "/" + SellHoldAmount;
                    }
                }
            }
        }
        /// <summary>
        /// 对冲持仓卖量
        /// </summary>
        public int SellHoldAmount
        {
            get { return GetValue(() => SellHoldAmount); }
            set
            {
                SetValue(() => SellHoldAmount, value);
                // This applies the same rule as the buy setter and reads the already stored buy
                // value, so whichever side is assigned last leaves the text matching both amounts.
                if (OptionClass != null)
                {
                    if (UnderlyingCode.MarketType == HqUcfMarketType.大宗商品期权
                        || UnderlyingCode.MarketType == HqUcfMarketType.金融期权
                        || SubjectCode == Constants.STOCK_QH_MARKET_CODE)
                    {
                        HoldAmount = (BuyHoldAmount - SellHoldAmount).ToString();
                    }
                    else
                    {
                        HoldAmount = BuyHoldAmount + "/" + SellHoldAmount;
                    }
                }
            }
        }
        /// <summary>
        /// 对冲持仓（如果有买、用/分割（13/25）；如果对冲持仓无买，仅显示对冲持仓卖数量（25））
        /// </summary>
        public string HoldAmount
        {
            get { return GetValue(() => HoldAmount); }
            set { SetValue(() => HoldAmount, value); }
        }
        /// <summary>
        /// 对冲多头/空头方向
        /// </summary>
        public EntrustBS? BSDirection
        {
            get { return GetValue(() => BSDirection); }
            set { SetValue(() => BSDirection, value); }
        }
        /// <summary>
        /// 买冻结数量
        /// </summary>
        public int FrozenBuyHoldAmount { get; set; }
        /// <summary>
        /// 卖冻结数量
        /// </summary>
        public int FrozenSellHoldAmount { get; set; }
        /// <summary>
        /// 买挂单数量
        /// </summary>
        public int BuyOpenAmount { get; set; }
        /// <summary>
        /// 卖挂单数量
        /// </summary>
        public int SellOpenAmount { get; set; }
        /// <summary>
        /// 对冲合约 
        /// </summary>
        [JsonIgnore]
        public OTSubjectCode UnderlyingCode { get; set; }
        /// <summary>
        /// 期权类别
        /// </summary>
        [JsonIgnore]
        public OTOptionClass OptionClass { get; set; }
        /// <summary>
        /// 无参构造
        /// </summary>
        public OTHedgingUnderlyingCode()
        {
            // The lock object is created here and shared by FrozenHold and UpdateHedgingHold.
            // OptionClass is still null when the two amounts are zeroed, so these assignments set
            // the numbers but not HoldAmount.
            holdLocker=new object();
            BuyHoldAmount = 0;
            SellHoldAmount = 0;
        }


        /// <summary>
        /// 组合策略用 复制代码信息不包括持仓数量
        /// </summary>
        /// <returns></returns>
        public OTHedgingUnderlyingCode CopyCode()
        {
            // The object initializer runs after the constructor, so the copy starts with zero
            // holdings, no frozen or pending counts and no direction. Because OptionClass is
            // assigned last, the copy also has no HoldAmount text. The underlying and the option
            // class are the same references as in the source.
            return new OTHedgingUnderlyingCode
            {
                SubjectCode = SubjectCode,
                UnderlyingCode = UnderlyingCode,
                OptionClass = OptionClass
            };
        }

        /// <summary>
        /// 更新对冲持仓
        /// </summary>
        /// <param name="nHedgingAmount"></param>
        public void UpdateHold(int nHedgingAmount)
        {
            // A signed net maps to one side only: -5 gives buy 0, sell 5 and Ask; 7 gives buy 7,
            // sell 0 and Bid; 0 clears both amounts and the direction. Any earlier mix of buy and
            // sell holdings is discarded.
            if (nHedgingAmount < 0)
            {
                BuyHoldAmount = 0;
                SellHoldAmount = -nHedgingAmount;
                BSDirection = EntrustBS.Ask;
            }
            else if (nHedgingAmount > 0)
            {
                BuyHoldAmount = nHedgingAmount;
                SellHoldAmount = 0;
                BSDirection = EntrustBS.Bid;
            }
            else
            {
                BuyHoldAmount = 0;
                SellHoldAmount = 0;
                BSDirection = null;
            }
        }

        /// <summary>
        /// 获取对冲持仓数 带正负场
        /// </summary>
        /// <returns></returns>
        public int GetHedgingAmount()
        {
            // The net of both sides is returned, matching the direction and the displayed amount.
            if (BSDirection == null)
                return 0;

            // With buy 3 and sell 5 this returns -2. A position whose direction is null returns 0
            // without reading the amounts.
            return BuyHoldAmount - SellHoldAmount;
                
        }
        /// <summary>
        /// 清空冻结及挂单对冲
        /// </summary>
        public void ClearFrozenHang()
        {
            // Only the frozen-close and pending-open counters are reset; the holdings, HoldAmount
            // and direction keep their values.
            FrozenBuyHoldAmount = 0;
            FrozenSellHoldAmount = 0;
            BuyOpenAmount = 0;
            SellOpenAmount = 0;
        }
        /// <summary>
        /// 下单冻结对冲
        /// </summary>
        public void FrozenHold(EntrustBS entrustBS,FuturesDirection ocDirection,int nAmount)
        {
            // A close order freezes the opposite side's holding, because buying closes a short and
            // selling closes a long. An open order adds to the pending count on its own side.
            // Amounts accumulate here until UpdateHedgingHold takes them out.
            lock (holdLocker)
            {
                if (FuturesDirection.Close == ocDirection)
                {
                    if (entrustBS == EntrustBS.Bid)
                    {
                        FrozenSellHoldAmount += nAmount;
                    }
                    else
                    {
                        FrozenBuyHoldAmount += nAmount;
                    }
                }
                else
                {
                    if (entrustBS == EntrustBS.Bid)
                    {
                        BuyOpenAmount += nAmount;
                    }
                    else
                    {
                        SellOpenAmount += nAmount;
                    }
                }
            }
        }
        /// <summary>
        /// 更新对冲持仓数量
        /// </summary>
        /// <param name="entrustBS">委托买卖方向</param>
        /// <param name="ocDirection">开平方向</param>
        /// <param name="nDiffAmount">本次成交数量</param>
        /// <param name="nWithDrawAmount">撤单数量</param>
        public void UpdateHedgingHold(EntrustBS entrustBS, FuturesDirection ocDirection, int nDiffAmount,int nWithDrawAmount)
        {
            // Each report moves the filled quantity into or out of the holdings. It also removes
            // both the filled and the withdrawn quantities from the matching pending or frozen
            // counter, clamping that counter at zero. Example: a Bid open with 10 pending, 4
            // filled and 2 withdrawn leaves 4 pending and adds 4 to the buy holding.
            lock (holdLocker)
            {
                if (entrustBS == EntrustBS.Bid)
                {
                    if (ocDirection == FuturesDirection.Open)
                    {
                        BuyHoldAmount += nDiffAmount;
                        BuyOpenAmount -= nDiffAmount;
                        BuyOpenAmount -= nWithDrawAmount;
                        if (BuyOpenAmount < 0)
                            BuyOpenAmount = 0;
                    }
                    else
                    {
                        // Buying to close reduces the short (sell) holding and releases the
                        // sell-side freeze recorded by FrozenHold.
                        SellHoldAmount -= nDiffAmount;
                        FrozenSellHoldAmount -= nDiffAmount;
                        FrozenSellHoldAmount -= nWithDrawAmount;
                        if (FrozenSellHoldAmount < 0)
                            FrozenSellHoldAmount = 0;
                    }
                }
                else
                {
                    if (ocDirection == FuturesDirection.Open)
                    {
                        SellHoldAmount += nDiffAmount;
                        SellOpenAmount -= nDiffAmount;
                        SellOpenAmount -= nWithDrawAmount;
                        if (SellOpenAmount < 0)
                            SellOpenAmount = 0;
                    }
                    else
                    {
                        // Selling to close reduces the long (buy) holding and releases the
                        // buy-side freeze.
                        BuyHoldAmount -= nDiffAmount;
                        FrozenBuyHoldAmount -= nDiffAmount;
                        FrozenBuyHoldAmount -= nWithDrawAmount;
                        if (FrozenBuyHoldAmount < 0)
                            FrozenBuyHoldAmount = 0;
                    }
                }

                // The direction follows the net after the update: buy 3 and sell 5 give -2 and
                // Ask, while equal sides give null. The holdings were changed through their
                // setters, so HoldAmount has already been refreshed above.
                var changeVol = BuyHoldAmount - SellHoldAmount;
                if (changeVol == 0)
                {
                    BSDirection = null;
                    return;
                }

                if (changeVol > 0)
                {
                    BSDirection = EntrustBS.Bid;
                    return;
                }

                if (changeVol < 0)
                    BSDirection = EntrustBS.Ask;
            }
        }


    }
}
