/*
 * Tracks the hedging position of one underlying code as integer counters plus display strings.
 * Each counter's setter rebuilds a companion string (HoldAmount, EnableAmount, HedgingAmount,
 * CloseHangAmount or OpenHangAmount). When OptionClass is set and the market of UnderlyingCode is
 * HS or COMMODITY, that string is a single figure; otherwise it is a "buy/sell" pair. UpdateHold
 * and GetHedgingAmount convert between a signed net amount and the buy/sell split tracked by
 * BSDirection. FrozenHold adds pending order quantities and UpdateHedgingHold removes filled or
 * withdrawn ones, both under holdLocker, and ClearFrozenHang zeroes the frozen and open counters.
 */
using HSUCF.WPF.Core;
using Newtonsoft.Json;

namespace SELLAFEN.OptionRiskManager
{
    /// <summary>
    /// 对冲标的代码
    /// </summary>
    public class ORHedgingUnderlyingCode: Region
    {
        /// <summary>
        /// 持仓量锁
        /// </summary>
        public readonly object holdLocker;

        /// <summary>
        /// 代码
        /// </summary>
        public string SubjectCode
        {
            // Values are kept in the base class's store through GetValue/SetValue, and the amount
            // setters below read each other back through these getters.
            get { return GetValue(() => SubjectCode); }
            set { SetValue(() => SubjectCode, value); }
        }

        /// <summary>
        /// 持仓量
        /// </summary>
        public string HoldAmount
        {
            get { return GetValue(() => HoldAmount); }
            set { SetValue(() => HoldAmount, value); }
        }

        /// <summary>
        /// 买持仓量
        /// </summary>
        public int BuyHoldAmount
        {
            get { return GetValue(() => BuyHoldAmount); }
            set
            {
                SetValue(() => BuyHoldAmount, value);

                // The single-figure form applies only when OptionClass is set and the market is HS
                // or COMMODITY. In every other case, including whenever OptionClass is null, the
                // pair form is written: for example, buy 5 and sell 2 gives "5/2".
                if (OptionClass != null)
                {
                    if (UnderlyingCode.MarketType == ORMarketType.HS ||
                        UnderlyingCode.MarketType == ORMarketType.COMMODITY)
                    {
                        HoldAmount = BuyHoldAmount.ToString();
                        return;
                    }
                }

                // SellHoldAmount is read after this setter has stored the new buy figure, so
                // whichever of the two is assigned last leaves HoldAmount matching both current
                // values.
                HoldAmount = BuyHoldAmount.ToString() + "/" + SellHoldAmount.ToString();
            }
        }

        /// <summary>
        /// 卖持仓量
        /// </summary>
        public int SellHoldAmount
        {
            get { return GetValue(() => SellHoldAmount); }
            set
            {
                SetValue(() => SellHoldAmount, value);

                // This follows the same rule as BuyHoldAmount. In the single-figure markets only
                // the buy figure is shown, so a sell hold of 3 with buy 0 displays "0".
                if (OptionClass != null)
                {
                    if (UnderlyingCode.MarketType == ORMarketType.HS ||
                        UnderlyingCode.MarketType == ORMarketType.COMMODITY)
                    {
                        HoldAmount = BuyHoldAmount.ToString();
                        return;
                    }
                }

                HoldAmount = BuyHoldAmount.ToString() + "/" + SellHoldAmount.ToString();
            }
        }

        /// <summary>
        /// 可对冲持仓量
        /// </summary>
        public string EnableAmount
        {
            get { return GetValue(() => EnableAmount); }
            set { SetValue(() => EnableAmount, value); }
        }

        /// <summary>
        /// 可对冲买持仓量
        /// </summary>
        public int BuyEnableAmount
        {
            get { return GetValue(() => BuyEnableAmount); }
            set
            {
                SetValue(() => BuyEnableAmount, value);

                // This mirrors the hold setters: for HS or COMMODITY with OptionClass set,
                // EnableAmount is the buy figure alone; otherwise it is "buy/sell".
                if (OptionClass != null)
                {
                    if (UnderlyingCode.MarketType == ORMarketType.HS ||
                        UnderlyingCode.MarketType == ORMarketType.COMMODITY)
                    {
                        EnableAmount = BuyEnableAmount.ToString();
                        return;
                    }
                }

                EnableAmount = BuyEnableAmount.ToString() + "/" + SellEnableAmount.ToString();
            }
        }

        /// <summary>
        /// 可对冲卖持仓量
        /// </summary>
        public int SellEnableAmount
        {
            get { return GetValue(() => SellEnableAmount); }
            set
            {
                SetValue(() => SellEnableAmount, value);

                if (OptionClass != null)
                {
                    if (UnderlyingCode.MarketType == ORMarketType.HS ||
                        UnderlyingCode.MarketType == ORMarketType.COMMODITY)
                    {
                        EnableAmount = BuyEnableAmount.ToString();
                        return;
                    }
                }

                EnableAmount = BuyEnableAmount.ToString() + "/" + SellEnableAmount.ToString();
            }
        }

        /// <summary>
        /// 在途对冲量
        /// </summary>
        public int TransitAmount
        {
            get { return GetValue(() => TransitAmount); }
            set
            {
                SetValue(() => TransitAmount, value);

                // In HS or COMMODITY markets with OptionClass set, the shown hedging amount is the
                // buy enable figure plus the transit amount: for example, 4 + 2 gives "6". Any
                // other case writes the fixed text "0/0". HedgingAmount is refreshed only here, so
                // a later change to BuyEnableAmount is not reflected until TransitAmount is
                // assigned again.
                if (OptionClass != null)
                {
                    if (UnderlyingCode.MarketType == ORMarketType.COMMODITY ||
                        UnderlyingCode.MarketType == ORMarketType.HS)
                    {
                        HedgingAmount = (BuyEnableAmount + TransitAmount).ToString();
                        return;
                    }
                }

                HedgingAmount = "0/0";
            }
        }

        /// <summary>
        /// 对冲量(买量/卖量)
        /// </summary>
        public string HedgingAmount
        {
            get { return GetValue(() => HedgingAmount); }
            set { SetValue(() => HedgingAmount, value); }
        }

        /// <summary>
        /// 挂单中的开仓量(买开/卖开)
        /// </summary>
        public string OpenHangAmount
        {
            get { return GetValue(() => OpenHangAmount); }
            set { SetValue(() => OpenHangAmount, value); }
        }

        /// <summary>
        /// 挂单中的平仓量(买平/卖平)
        /// </summary>
        public string CloseHangAmount
        {
            get { return GetValue(() => CloseHangAmount); }
            set { SetValue(() => CloseHangAmount, value); }
        }

        /// <summary>
        /// 在途对冲的方向
        /// </summary>
        public EntrustBS? BSDirection
        {
            get { return GetValue(() => BSDirection); }
            set { SetValue(() => BSDirection, value); }
        }

        /// <summary>
        /// 冻结买持仓量
        /// </summary>
        public int FrozenBuyHoldAmount
        {
            get { return GetValue(() => FrozenBuyHoldAmount); }
            set
            {
                // The sell-frozen figure is listed first because a buy-to-close order freezes sell
                // holdings and a sell-to-close order freezes buy holdings (see FrozenHold). The
                // pair therefore reads buy-close/sell-close: for example, sell-frozen 3 and
                // buy-frozen 1 gives "3/1".
                SetValue(() => FrozenBuyHoldAmount, value);

                //同时更新平仓挂单量
                CloseHangAmount = FrozenSellHoldAmount.ToString() + "/" + FrozenBuyHoldAmount.ToString();
            }
        }

        /// <summary>
        /// 冻结卖持仓量
        /// </summary>
        public int FrozenSellHoldAmount
        {
            get { return GetValue(() => FrozenSellHoldAmount); }
            set
            {
                SetValue(() => FrozenSellHoldAmount, value);

                //同时更新平仓挂单量
                CloseHangAmount = FrozenSellHoldAmount.ToString() + "/" + FrozenBuyHoldAmount.ToString();
            }
        }

        /// <summary>
        /// 买开量
        /// </summary>
        public int BuyOpenAmount
        {
            get { return GetValue(() => BuyOpenAmount); }
            set
            {
                // OpenHangAmount is rebuilt as "buyOpen/sellOpen" on every assignment, including
                // the intermediate values that UpdateHedgingHold writes before its clamp.
                SetValue(() => BuyOpenAmount, value);

                //同时更新开仓挂单量
                OpenHangAmount = BuyOpenAmount.ToString() + "/" + SellOpenAmount.ToString();
            }
        }

        /// <summary>
        /// 卖开量
        /// </summary>
        public int SellOpenAmount
        {
            get { return GetValue(() => SellOpenAmount); }
            set
            {
                SetValue(() => SellOpenAmount, value);

                //同时更新开仓挂单量
                OpenHangAmount = BuyOpenAmount.ToString() + "/" + SellOpenAmount.ToString();
            }
        }

        /// <summary>
        /// 股票代码
        /// </summary>
        [JsonIgnore]
        public ORSubjectCode UnderlyingCode
        {
            // Supplies the MarketType that the amount setters check whenever OptionClass is
            // non-null.
            get { return GetValue(() => UnderlyingCode); }
            set { SetValue(() => UnderlyingCode, value); }
        }

        /// <summary>
        /// 所属期权类型
        /// </summary>
        [JsonIgnore]
        public OROptionClass OptionClass { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ORHedgingUnderlyingCode()
        {
            // Each instance gets its own lock, so FrozenHold and UpdateHedgingHold are serialized
            // only against each other on this object.
            holdLocker = new object();
            BuyHoldAmount = 0;
            SellHoldAmount = 0;
            // These assignments run while OptionClass is still null, so HoldAmount and
            // HedgingAmount start in pair form ("0/0") whatever the market.
            TransitAmount = 0;
        }

        /// <summary>
        /// 复制函数
        /// </summary>
        /// <returns></returns>
        public ORHedgingUnderlyingCode CopyCode()
        {
            // Only identity is carried over. The copy gets its own lock and zeroed amounts from
            // the constructor, and its strings stay in "0/0" form until an amount is set again,
            // because OptionClass is assigned only after those constructor setters ran.
            return new ORHedgingUnderlyingCode()
            {
                SubjectCode = this.SubjectCode,
                UnderlyingCode = this.UnderlyingCode,
                OptionClass = this.OptionClass
            };
        }

        /// <summary>
        /// 更新持仓量
        /// </summary>
        /// <param name="nHedgingAmount"></param>
        public void UpdateHold(int nHedgingAmount)
        {
            // Splits a signed net amount: a negative value becomes a sell-side hold and a positive
            // value a buy-side hold. Buy is assigned before sell, so the sell setter's
            // recalculation sees both new values. For example, -3 gives buy 0, sell 3, HoldAmount
            // "0/3" (or "0" in HS/COMMODITY markets) and direction ES_SELL.
            if (nHedgingAmount < 0)
            {
                BuyHoldAmount = 0;
                SellHoldAmount = -nHedgingAmount;
                BSDirection = EntrustBS.ES_SELL;
            }
            else if (nHedgingAmount > 0)
            {
                BuyHoldAmount = nHedgingAmount;
                SellHoldAmount = 0;
                BSDirection = EntrustBS.ES_BUY;
            }
            else
            {
                BuyHoldAmount = 0;
                SellHoldAmount = 0;
                BSDirection = null;
            }
        }

        /// <summary>
        /// 获取对冲量
        /// </summary>
        /// <returns></returns>
        public int GetHedgingAmount()
        {
            // This is the inverse of UpdateHold: the direction picks which side to return, and the
            // sell side comes back negated, so UpdateHold(-3) followed by this call returns -3. A
            // null direction gives 0 even if the counters were set directly.
            if(BSDirection == null)
            {
                return 0;
            }
            else
            {
                if(EntrustBS.ES_BUY == (EntrustBS)BSDirection)
                {
                    return BuyHoldAmount;
                }
                else
                {
                    return -SellHoldAmount;
                }
            }
        }

        /// <summary>
        /// 清空冻结量和挂单
        /// </summary>
        public void ClearFrozenHang()
        {
            //清空冻结量
            this.FrozenBuyHoldAmount = 0;
            // Each frozen assignment goes through its setter, so CloseHangAmount ends as "0/0",
            // and the open counters below do the same for OpenHangAmount. This method does not
            // take holdLocker.
            this.FrozenSellHoldAmount = 0;

            //清空挂单
            this.BuyOpenAmount = 0;
            this.SellOpenAmount = 0;
        }

        /// <summary>
        /// 冻结相应量
        /// </summary>
        /// <param name="entrustBS">委托买卖方向</param>
        /// <param name="ocDirection">开平仓方向</param>
        /// <param name="nAmount">委托变化量</param>
        public void FrozenHold(EntrustBS entrustBS, FuturesDirection ocDirection, int nAmount)
        {
            // The lock makes each read-add-write on a counter atomic with respect to
            // UpdateHedgingHold. Closing orders freeze the opposite side's holdings, since buying
            // closes a sell hold and selling closes a buy hold. Any direction other than OC_CLOSE
            // is counted as opening and adds to the same side's open amount.
            lock (holdLocker)
            {
                if (FuturesDirection.OC_CLOSE == ocDirection)
                {
                    if (EntrustBS.ES_BUY == entrustBS)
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
                    if (EntrustBS.ES_BUY == entrustBS)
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
        /// 更新对冲量
        /// </summary>
        /// <param name="entrustBS">委托买卖方向</param>
        /// <param name="ocDirection">开平仓方向</param>
        /// <param name="nDiffAmount">差额变化量</param>
        /// <param name="nWithDrawAmount">撤单量</param>
        public void UpdateHedgingHold(EntrustBS entrustBS, FuturesDirection ocDirection, int nDiffAmount, int nWithDrawAmount)
        {
            // This reverses FrozenHold: the filled difference and the withdrawn amount are both
            // subtracted from the counter that FrozenHold added to, and the result is floored at
            // zero. For example, BuyOpenAmount 5 with nDiffAmount 2 and nWithDrawAmount 4 gives 3,
            // then -1, then 0. Here any direction other than OC_OPEN is counted as closing.
            lock (holdLocker)
            {
                //买方向
                if (EntrustBS.ES_BUY == entrustBS)
                {
                    //开仓
                    if (FuturesDirection.OC_OPEN == ocDirection)
                    {
                        this.BuyOpenAmount -= nDiffAmount;
                        this.BuyOpenAmount -= nWithDrawAmount;
                        // Each subtraction passes through the setter, so the hang string can
                        // briefly show a negative value before this clamp rewrites it; the same
                        // holds for the three branches below.
                        if (this.BuyOpenAmount < 0)
                        {
                            this.BuyOpenAmount = 0;
                        }
                    }
                    else//平仓
                    {
                        this.FrozenSellHoldAmount -= nDiffAmount;
                        this.FrozenSellHoldAmount -= nWithDrawAmount;
                        if (this.FrozenSellHoldAmount < 0)
                        {
                            this.FrozenSellHoldAmount = 0;
                        }
                    }
                }
                else//卖方向
                {
                    //开仓
                    if (FuturesDirection.OC_OPEN == ocDirection)
                    {
                        this.SellOpenAmount -= nDiffAmount;
                        this.SellOpenAmount -= nWithDrawAmount;
                        if (this.SellOpenAmount < 0)
                        {
                            this.SellOpenAmount = 0;
                        }
                    }
                    else//平仓
                    {
                        this.FrozenBuyHoldAmount -= nDiffAmount;
                        this.FrozenBuyHoldAmount -= nWithDrawAmount;
                        if (this.FrozenBuyHoldAmount < 0)
                        {
                            this.FrozenBuyHoldAmount = 0;
                        }
                    }
                }
            }
        }
    }
}
