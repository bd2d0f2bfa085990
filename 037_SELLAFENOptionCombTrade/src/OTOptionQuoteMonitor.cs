/*
 * Keeps a 40-row price ladder for one option contract. Rows with negative No hold ask-side levels
 * and rows with positive No hold bid-side levels. Each row carries a price, a quoted amount, an
 * implied volatility and the volume of the user's own resting orders at that price. UpdateSnapshot
 * writes market depth into the ladder and pads empty levels by tick size toward the limit prices;
 * it also fills the BidPrices and SellPrices buffers that UpdateOrderIV turns into per-row IVs.
 * The entrust update methods keep two order caches, buy orders and all other orders, and derive
 * each row's HangAmount from them, either by a full recount or by the change reported for one
 * order. Double-clicking a row either places an order at that row's price or withdraws every
 * cached order resting there, with futures and option accounts sent through different withdraw
 * requests.
 */
using SELLAFEN.CalculateModule;
using SELLAFEN.DataCenter;
using IUV.Common.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using SELLAFEN.Common;
using HSUCF.WPF.Core;
using System.Windows;
using SELLAFEN.OptionCombTrade;
using SELLAFEN.OptionCombTrade.Themes;
using IUV.Component.Quote;
using HSUCF.Log;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 期权组合报价监视器
    /// </summary>
    public class OTOptionQuoteMonitor : Region
    {
        #region 属性

        /// <summary>
        /// 期权合约代码
        /// </summary>
        public string OptionCode
        {
            get { return GetValue(() => OptionCode); }
            set { SetValue(() => OptionCode, value); }
        }


        /// <summary>
        /// 期权合约名称
        /// </summary>
        public string OptionName
        {
            get { return GetValue(() => OptionName); }
            set { SetValue(() => OptionName, value); }
        }

        /// <summary>
        /// 市场代码
        /// </summary>
        public string MarketCode
        {
            get { return GetValue(() => MarketCode); }
            set { SetValue(() => MarketCode, value); }
        }

        /// <summary>
        /// 期权合约代码
        /// </summary>
        private OTOptionCode _OptionCodeObject;
        /// <summary>
        /// 期权合约代码
        /// </summary>
        public OTOptionCode OptionCodeObject
        {
            get
            {
                return this._OptionCodeObject;
            }
            set
            {
                this._OptionCodeObject = value;
            }
        }


        /// <summary>
        /// 最新成交价
        /// </summary>
        public decimal LastPrice
        {
            get { return GetValue(() => LastPrice); }
            set { SetValue(() => LastPrice, value); }
        }

        #region 五档行情
        /// <summary>
        /// 报价列表
        /// </summary>
        public ObservableCollection<OTBidOfferInfo> BidInfos
        {
            // The constructor builds this list once with 40 rows. Index k holds No k-20 for k
            // below 20 and No k-19 from 20 on. So index 19 is the innermost ask row (No -1) and
            // index 20 is the innermost bid row (No 1). Every other method indexes the list
            // directly and depends on this layout.
            get { return GetValue(() => BidInfos); }
            set { SetValue(() => BidInfos, value); }
        }


        /// <summary>
        /// 选择的报价
        /// </summary>
        public OTBidOfferInfo SelBidOfferInfo
        {
            get { return GetValue(() => SelBidOfferInfo); }
            set { SetValue(() => SelBidOfferInfo, value); }
        }

        /// <summary>
        /// 买价列表
        /// </summary>
        private List<double> _bidPrices;
        /// <summary>
        /// 买价列表
        /// </summary>
        private List<double> BidPrices
        {
            // Index i mirrors BidInfos[20 + i]. It holds that row's price as a double, or 0 when
            // the row has no price. UpdateOrderIV passes it to GetOtherIVs.
            get { return _bidPrices; }
            set { _bidPrices = value; }
        }

        /// <summary>
        /// 卖价列表
        /// </summary>
        private List<double> _sellPrices;
        /// <summary>
        /// 卖价列表
        /// </summary>
        private List<double> SellPrices
        {
            // Index i mirrors BidInfos[19 - i]. It holds that row's price as a double, or 0 when
            // the row has no price, and feeds the ask side of UpdateOrderIV.
            get { return _sellPrices; }
            set { _sellPrices = value; }
        }

        /// <summary>
        /// 买入委托
        /// </summary>
        private List<OptionEntrustInfo> _nearBidList;
        /// <summary>
        /// 买入委托
        /// </summary>
        private List<OptionEntrustInfo> NearBidList
        {
            // Cache of buy orders. The full rebuilds choose by the order's EntrustDirection; the
            // single-report updates choose by their EntrustBS argument. GetBidOfferInfos reads
            // this list for rows with No > 0.
            get { return _nearBidList; }
            set { _nearBidList = value; }
        }

        /// <summary>
        /// 卖出委托
        /// </summary>
        private List<OptionEntrustInfo> _farBidList;
        /// <summary>
        /// 卖出委托
        /// </summary>
        private List<OptionEntrustInfo> FarBidList
        {
            // Cache of every order that is not a buy. GetBidOfferInfos reads this list for rows
            // with No of zero or below.
            get { return _farBidList; }
            set { _farBidList = value; }
        }
        #endregion
        #endregion

        #region 公开方法


        #region 构造函数
        public OTOptionQuoteMonitor()
        {
            // Starts in price-entrust mode. Once this is true, DCOperatorCommand passes
            // FastEntrustDirections.PriceList instead of PriceEntrust.
            this.EntrustORList = false;
            //行情界面报盘价初始化
            this.BidInfos = new ObservableCollection<OTBidOfferInfo>()
            {
                new OTBidOfferInfo(){BidOfferNo="-20",No=-20},
                new OTBidOfferInfo(){BidOfferNo="-19",No=-19},
                new OTBidOfferInfo(){BidOfferNo="-18",No=-18},
                new OTBidOfferInfo(){BidOfferNo="-17",No=-17},
                new OTBidOfferInfo(){BidOfferNo="-16",No=-16},
                new OTBidOfferInfo(){BidOfferNo="-15",No=-15},
                new OTBidOfferInfo(){BidOfferNo="-14",No=-14},
                new OTBidOfferInfo(){BidOfferNo="-13",No=-13},
                new OTBidOfferInfo(){BidOfferNo="-12",No=-12},
                new OTBidOfferInfo(){BidOfferNo="-11",No=-11},
                new OTBidOfferInfo(){BidOfferNo="-10",No=-10},
                new OTBidOfferInfo(){BidOfferNo="-9",No=-9},
                new OTBidOfferInfo(){BidOfferNo="-8",No=-8},
                new OTBidOfferInfo(){BidOfferNo="-7",No=-7},
                new OTBidOfferInfo(){BidOfferNo="-6",No=-6},
                new OTBidOfferInfo(){BidOfferNo="-5",No=-5},
                new OTBidOfferInfo(){BidOfferNo="-4",No=-4},
                new OTBidOfferInfo(){BidOfferNo="-3",No=-3},
                new OTBidOfferInfo(){BidOfferNo="-2",No=-2},
                new OTBidOfferInfo(){BidOfferNo="-1",No=-1},
                new OTBidOfferInfo(){BidOfferNo="1",No=1},
                new OTBidOfferInfo(){BidOfferNo="2",No=2},
                new OTBidOfferInfo(){BidOfferNo="3",No=3},
                new OTBidOfferInfo(){BidOfferNo="4",No=4},
                new OTBidOfferInfo(){BidOfferNo="5",No=5},
                new OTBidOfferInfo(){BidOfferNo="6",No=6},
                new OTBidOfferInfo(){BidOfferNo="7",No=7},
                new OTBidOfferInfo(){BidOfferNo="8",No=8},
                new OTBidOfferInfo(){BidOfferNo="9",No=9},
                new OTBidOfferInfo(){BidOfferNo="10",No=10},
                new OTBidOfferInfo(){BidOfferNo="11",No=11},
                new OTBidOfferInfo(){BidOfferNo="12",No=12},
                new OTBidOfferInfo(){BidOfferNo="13",No=13},
                new OTBidOfferInfo(){BidOfferNo="14",No=14},
                new OTBidOfferInfo(){BidOfferNo="15",No=15},
                new OTBidOfferInfo(){BidOfferNo="16",No=16},
                new OTBidOfferInfo(){BidOfferNo="17",No=17},
                new OTBidOfferInfo(){BidOfferNo="18",No=18},
                new OTBidOfferInfo(){BidOfferNo="19",No=19},
                new OTBidOfferInfo(){BidOfferNo="20",No=20},
            };

            // Under the layout built above, index 35 is the row with No 16.
            this.SelBidOfferInfo = this.BidInfos[35];
            #region 行情五档数据保护初始化
            //行情五档数据接收缓冲
            this.BidPrices = new List<double>();
            this.SellPrices = new List<double>();

            //初始化五档行情
            for (int i = 0; i < 20; i++)
            {
                // Both buffers must hold exactly 20 entries before UpdateSnapshot runs, because it
                // writes to them by index rather than adding.
                this.BidPrices.Add(0);
                this.SellPrices.Add(0);
            }
            #endregion

            //委托信息缓存初始化
            this.NearBidList = new List<OptionEntrustInfo>();
            // The caches start empty, so every row's HangAmount computes to 0 until orders arrive.
            this.FarBidList = new List<OptionEntrustInfo>();
        }
        #endregion

        #region 公有属性

        /// <summary>
        /// 委托列表
        /// </summary>
        public bool EntrustORList
        {
            get { return GetValue(() => EntrustORList); }
            set { SetValue(() => EntrustORList, value); }
        }

        /// <summary>
        /// This property is expression-bodied, so each read builds a new RelayCommand. The
        /// parameter must be a two-item list: first the click type as a boxed int matching
        /// DoubleClickType, then the clicked OTBidOfferInfo row. Any other count is ignored.
        /// </summary>
        public ICommand DCOperatorCommand => new RelayCommand<List<object>>((c) => 
        {
            if (c == null || c.Count != 2)//数量错误
            {
                return;
            }
            else
            {
                //获取鼠标双击指令类型
                int type = (int)c[0];
                //获取所在行情档次
                OTBidOfferInfo bidOfferInfo = (OTBidOfferInfo)c[1];
                if (bidOfferInfo == null)
                { return; }
                double _price = Convert.ToDouble(bidOfferInfo.Price);
                if ((int)DoubleClickType.Price == type)
                {
                    if ((bidOfferInfo.Price != null) && (_price>0))
                    {
                        //设置委托价格                       
                        if (!EntrustORList)//价格委托
                        {
                            // Double-clicking a bid-side row (No > 0) sells into it, and
                            // double-clicking an ask-side row buys. This step needs
                            // OptionCodeObject to be set and Container to be an OptionGroupTrade.
                            this.OptionCodeObject.DoPriceEntrust(_price, bidOfferInfo.No > 0 ? EntrustBS.Sell : EntrustBS.Buy, (OptionGroupTrade)this.Container, FastEntrustDirections.PriceEntrust);
                        }
                        else//列表方式委托
                        {
                            this.OptionCodeObject.DoPriceEntrust(_price, bidOfferInfo.No > 0 ? EntrustBS.Sell : EntrustBS.Buy, (OptionGroupTrade)this.Container, FastEntrustDirections.PriceList);
                        }
                    }
                }
                else if ((int)DoubleClickType.Withdraw == type) //双击撤单
                {
                    // Withdraw clicks skip the price checks. QuickWithDraw itself returns when no
                    // cached order matches the row's price.
                    QuickWithDraw(bidOfferInfo);
                }
            }
        });

        #endregion

        #region 公开的方法

        /// <summary>
        /// 更新五档行情的卖位置并重绘
        /// </summary>
        public void UpdateSnapshot(List<IUV.Common.Models.BidOfferInfo> bidInfos, List<IUV.Common.Models.BidOfferInfo> offerInfos,
            double tickSize, double upLimitPrice, double downLimitPrice)
        {
            //档次序号
            int stockNo = 20;
            //当前传入的档位及其价格
            int infoNo = 0;
            // stockNo 20 is the index of the innermost bid row, so bid level infoNo lands at
            // BidInfos[20 + infoNo] and at BidPrices[infoNo]. newPos starts at downLimitPrice so
            // that, when there are no valid bids, padding begins one tick below the limit and
            // blanks every bid row.
            double newPos = downLimitPrice;

            //更新五档买盘
            foreach (var info in bidInfos)
            {
                // Depth is read in order, and reading stops at the first non-positive price; later
                // entries are not examined. bidInfos should hold no more than 20 priced levels,
                // because each level takes a new row and a new buffer slot.
                if (info.Price <= 0m)//如果价格小于期初值
                {
                    break;
                }
                else
                {
                    BidInfos[stockNo + infoNo].Price = info.Price;
                    BidInfos[stockNo + infoNo].Amount = info.Amount;
                    newPos = info.Price.ToDouble();
                    this.BidPrices[infoNo] = newPos;
                    // HangAmount is recomputed after the new price is set, because cached orders
                    // are matched to a row by the row's price.
                    RecalculateBidAndEntrustAmount(BidInfos[stockNo + infoNo]);
                    infoNo++;
                }
            }
            //修改当前档位
            newPos -= tickSize;
            //打包剩余档位
            for (int i = infoNo; i < 20; i++)
            {
                // Padding continues one tick below the last real bid. Example: bids 0.0520 and
                // 0.0515, tick 0.0005, lower limit 0.0498. Rows 22, 23 and 24 get about 0.0510,
                // 0.0505 and 0.0500 with amount 0. From row 25 on, newPos (about 0.0495) is below
                // the limit, so those rows get a null price and amount and a buffer value of 0.
                if (newPos >= downLimitPrice)
                {
                    BidInfos[stockNo + infoNo].Price = (decimal)newPos;
                    BidInfos[stockNo + infoNo].Amount = 0;
                    this.BidPrices[infoNo] = newPos;
                    newPos -= tickSize;
                }
                else
                {
                    // Rows beyond the limit are blanked instead of keeping stale prices from an
                    // earlier snapshot.
                    BidInfos[stockNo + infoNo].Price = null;
                    this.BidPrices[infoNo] = 0;
                    BidInfos[stockNo + infoNo].Amount = null;
                }
                RecalculateBidAndEntrustAmount(BidInfos[stockNo + infoNo]);
                infoNo++;
            }

            //重置档位信息
            infoNo = 0;
            // The ask side starts at index 19 and walks toward index 0, so ask level infoNo lands
            // at BidInfos[19 - infoNo] and at SellPrices[infoNo]. newPos starts at upLimitPrice,
            // so an empty ask list blanks every ask row.
            stockNo = stockNo - 1;
            newPos = upLimitPrice;

            //更新五档供应
            foreach (var info in offerInfos)
            {
                if (info.Price <= 0)//如果价格小于期初值
                {
                    break;
                }
                else
                {
                    BidInfos[stockNo - infoNo].Price = info.Price;
                    BidInfos[stockNo - infoNo].Amount = info.Amount;
                    newPos = info.Price.ToDouble();
                    this.SellPrices[infoNo] = newPos;
                    RecalculateBidAndEntrustAmount(BidInfos[stockNo - infoNo]);
                    infoNo++;
                }

            }
            //修改当前档位
            newPos += tickSize;
            //打包剩余的档位
            for (int i = infoNo; i < 20; i++)
            {
                // Mirrors the bid padding: each further row sits one tick above the last real ask
                // until upLimitPrice is passed.
                if (newPos <= upLimitPrice)
                {
                    BidInfos[stockNo - infoNo].Price = (decimal)newPos;
                    BidInfos[stockNo - infoNo].Amount = 0;
                    this.SellPrices[infoNo] = newPos;
                    newPos += tickSize;
                }
                else
                {
                    this.SellPrices[infoNo] = 0;
                    BidInfos[stockNo - infoNo].Price = null;
                    BidInfos[stockNo - infoNo].Amount = null;
                }
                RecalculateBidAndEntrustAmount(BidInfos[stockNo - infoNo]);
                infoNo++;
            }
        }

        /// <summary>
        /// 根据标的状态更新报价IV
        /// </summary>
        public void UpdateOrderIV(IOptionCalc itemCalculator, double askIV, double bidIV)
        {
            // GetOtherIVs receives all 20 buffered prices for each side, zeros included, together
            // with that side's reference IV. Result element i is written to the same row that
            // SellPrices[i] or BidPrices[i] came from.
            List<double> sellIV = itemCalculator.GetOtherIVs(this.SellPrices, askIV);
            List<double> buyIV = itemCalculator.GetOtherIVs(this.BidPrices, bidIV);
            //更新五档iv
            for (int i = 0; i < 20; i++)
            {
                if (i < sellIV.Count)
                {
                    // Values are scaled by 100 before they are stored on the row, and a row with
                    // no result element is set to -1.
                    this.BidInfos[19 - i].IV = sellIV[i] * 100;
                }
                else
                {
                    this.BidInfos[19 - i].IV = -1;
                }

                if (i < buyIV.Count)
                {
                    this.BidInfos[20 + i].IV = buyIV[i] * 100;
                }
                else
                {
                    this.BidInfos[20 + i].IV = -1;
                }
            }

        }

        /// <summary>
        /// 更新委托信息
        /// </summary>
        public void UpdateAllEntrustInfo(List<FutureEntrustQueryResponse> infos, bool fill)
        {
            //数据保护
            this.NearBidList.Clear();
            // Full rebuild: both caches are emptied first. A null list therefore leaves no cached
            // orders, and with fill set every row's HangAmount then drops to 0.
            this.FarBidList.Clear();

            if (infos != null)
            {
                OptionEntrustInfo entrust;
                string entrustKey;
                foreach (var info in infos)
                {
                    entrust = new OptionEntrustInfo();
                    // The futures key joins SessionId, FrontId and OrderRef with underscores, for
                    // example 3_1_17. UpdateEntrustInfo builds the same key to find this order
                    // again.
                    entrustKey = info.SessionId.ToString() + "_" + info.FrontId.ToString() + "_" + info.OrderRef.ToString();
                    entrust.FutureEntrustInfoResponse2EnturstInfo(info, entrustKey);
                    // Any direction other than Buy goes to FarBidList.
                    if (entrust.EntrustDirection == EntrustBS.Buy)
                    {
                        this.NearBidList.Add(entrust);
                    }
                    else
                    {
                        this.FarBidList.Add(entrust);
                    }
                }
            }
            // Without fill, only the caches change. Row HangAmount values keep their previous
            // totals until fill is set on a later call or UpdateSnapshot recounts each row.
            if (fill)
            {
                for (int i = 0; i < 20; i++)
                {
                    RecalculateBidAndEntrustAmount(BidInfos[20 + i]);
                    RecalculateBidAndEntrustAmount(BidInfos[19 - i]);
                }
            }
        }


        /// <summary>
        /// 更新委托信息
        /// </summary>
        public void UpdateAllStockOptionEntrustInfo(List<OptionEntrustItem> infos, bool fill)
        {
            //数据保护
            this.NearBidList.Clear();
            // Same rebuild as UpdateAllEntrustInfo, except that OptionEntrustItem orders are keyed
            // by EntrustNo alone and converted with StockOptionEntrustInfoResponse2EnturstInfo.
            this.FarBidList.Clear();

            if (infos != null)
            {
                OptionEntrustInfo entrust;
                string entrustKey;
                foreach (var info in infos)
                {
                    entrust = new OptionEntrustInfo();
                    entrustKey = info.EntrustNo.ToString();
                    entrust.StockOptionEntrustInfoResponse2EnturstInfo(info, entrustKey);
                    if (entrust.EntrustDirection == EntrustBS.Buy)
                    {
                        this.NearBidList.Add(entrust);
                    }
                    else
                    {
                        this.FarBidList.Add(entrust);
                    }
                }
            }
            if (fill)
            {
                for (int i = 0; i < 20; i++)
                {
                    RecalculateBidAndEntrustAmount(BidInfos[20 + i]);
                    RecalculateBidAndEntrustAmount(BidInfos[19 - i]);
                }
            }
        }
        /// <summary>
        /// 根据委托回报更新委托情况
        /// </summary>
        public void UpdateEntrustInfo(FutureEntrustQueryResponse info, EntrustBS entrustBS)
        {
            // Incremental path for one futures order report: only the matching row changes, and
            // only by the difference from the cached state, with no full recount. The cache list
            // is chosen by the entrustBS argument, not by the direction inside the report.
            string entrustKey = info.SessionId.ToString() + "_" + info.FrontId.ToString() + "_" + info.OrderRef.ToString();

            List<OptionEntrustInfo> entrusts = entrustBS == EntrustBS.Buy ? this.NearBidList : this.FarBidList;

            // The lookup compares each cached EntrustNo against the composite key built above.
            OptionEntrustInfo entrust = entrusts.FirstOrDefault(e => e.EntrustNo == entrustKey);

            int tmp = 0;

            // An order that was not yet cached adds its full remaining amount to the row's count.
            // tmp becomes the negative of that amount, so subtracting it below adds the volume.
            if (entrust == null)
            {
                entrust = new OptionEntrustInfo();
                entrust.FutureEntrustInfoResponse2EnturstInfo(info, entrustKey);
                entrusts.Add(entrust);
                tmp = -(entrust.EntrustAmount - entrust.BusinessAmount - entrust.CanceledAmount);
            }
            else
            {
                int oldBAmount = entrust.BusinessAmount;
                int oldCAmount = entrust.CanceledAmount;
                entrust.FutureEntrustInfoResponse2EnturstInfo(info, entrustKey);
                // For a known order, the change is the newly filled volume plus the newly
                // cancelled volume. Example: cached amount 10 with 2 filled; a report with 5
                // filled gives tmp 3, so a row showing 8 drops to 5.
                tmp = entrust.BusinessAmount - oldBAmount + entrust.CanceledAmount - oldCAmount;
            }

            OTBidOfferInfo bidInfo = null;

            for (int i = 0; i < 20; i++)
            {
                bidInfo = entrustBS == EntrustBS.Buy ? BidInfos[20 + i] : BidInfos[19 - i];
                // Rows on the side given by entrustBS are matched by price within 0.00001, and
                // only the first match changes. If the price is outside the ladder, no row
                // changes, but the cache is still updated.
                if (Math.Abs(info.EntrustPrice - Convert.ToDouble(bidInfo.Price)) < 0.00001)
                {
                    bidInfo.HangAmount -= tmp;
                    // Clamped at zero so that a change larger than the row's total cannot show
                    // negative volume.
                    if (bidInfo.HangAmount < 0)
                    {
                        bidInfo.HangAmount = 0;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// 根据委托回报更新委托情况
        /// </summary>
        public void UpdateStockOptionEntrustInfo(OptionEntrustItem info, EntrustBS entrustBS)
        {
            // Keyed by EntrustNo alone, the same key UpdateAllStockOptionEntrustInfo uses.
            string entrustKey = info.EntrustNo.ToString();

            List<OptionEntrustInfo> entrusts = entrustBS == EntrustBS.Buy ? this.NearBidList : this.FarBidList;

            OptionEntrustInfo entrust = entrusts.FirstOrDefault(e => e.EntrustNo == entrustKey);

            int tmp = 0;

            if (entrust == null)
            {
                entrust = new OptionEntrustInfo();
                entrust.StockOptionEntrustInfoResponse2EnturstInfo(info, entrustKey);
                entrusts.Add(entrust);
                // A new order yields a negative change equal to its open volume. Example: amount 6
                // with 1 filled gives tmp -5, which raises the row's HangAmount by 5.
                tmp = -(entrust.EntrustAmount - entrust.BusinessAmount - entrust.CanceledAmount);
            }
            else
            {
                int oldBAmount = entrust.BusinessAmount;
                int oldCAmount = entrust.CanceledAmount;
                entrust.StockOptionEntrustInfoResponse2EnturstInfo(info, entrustKey);
                tmp = entrust.BusinessAmount - oldBAmount + entrust.CanceledAmount - oldCAmount;
            }

            OTBidOfferInfo bidInfo = null;

            for (int i = 0; i < 20; i++)
            {
                bidInfo = entrustBS == EntrustBS.Buy ? BidInfos[20 + i] : BidInfos[19 - i];
                // Same row search and zero clamp as the futures report path.
                if (Math.Abs(info.EntrustPrice - Convert.ToDouble(bidInfo.Price)) < 0.00001)
                {
                    bidInfo.HangAmount -= tmp;
                    if (bidInfo.HangAmount < 0)
                    {
                        bidInfo.HangAmount = 0;
                    }
                    break;
                }
            }
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// 重新计算买卖下单的委托数量
        /// </summary>
        private void RecalculateBidAndEntrustAmount(OTBidOfferInfo o)
        {
            // Full recount for one row. HangAmount becomes the sum of open volume (entrusted minus
            // filled minus cancelled) over every cached order at the row's price. Example: an
            // order of 10 with 4 filled plus an order of 5 with 5 cancelled gives 6 + 0 = 6.
            List<OptionEntrustInfo> tmp = GetBidOfferInfos(o);
            o.HangAmount = 0;
            if (tmp != null)
            {
                foreach (var e in tmp)
                {
                    o.HangAmount += (e.EntrustAmount - e.BusinessAmount - e.CanceledAmount);
                }
            }

        }

        /// <summary>
        /// 获取行情档位关联的委托信息
        /// </summary>
        /// <param name="bidOfferInfo"></param>
        /// <returns></returns>
        private List<OptionEntrustInfo> GetBidOfferInfos(OTBidOfferInfo bidOfferInfo)
        {
            List<OptionEntrustInfo> data = null;
            // Bid rows (No > 0) are matched against buy orders, and all other rows against the
            // other cache, each within 0.00001 of the row price. A null row price converts to 0.
            // The result is always a new list, possibly empty.
            if (bidOfferInfo.No > 0)//买盘
            {
                data = this.NearBidList.Where(p => Math.Abs(p.EntrustPrice
                       - Convert.ToDouble(bidOfferInfo.Price)) < 0.00001).ToList();
            }
            else
            {
                data = this.FarBidList.Where(p => Math.Abs(p.EntrustPrice
                       - Convert.ToDouble(bidOfferInfo.Price)) < 0.00001).ToList();
            }
            return data;
        }

        #region 快捷撤单
        /// <summary>
        /// 撤单
        /// </summary>
        /// <param name="bidOfferInfo"></param>
        private void QuickWithDraw(OTBidOfferInfo bidOfferInfo)
        {
            // Only cached orders at the clicked row's price are withdrawn. When none match, the
            // method ends here without a prompt.
            List<OptionEntrustInfo> entrusts = GetBidOfferInfos(bidOfferInfo);
            if (entrusts.Count < 1) return;

            // The confirmation prompt runs only while the container's QuickWithDrawConfirm flag is
            // set.
            if (((OptionGroupTrade)this.Container).commonParam.QuickWithDrawConfirm)
            {
                dynamic settings = new System.Dynamic.ExpandoObject();
                settings.ResizeMode = System.Windows.ResizeMode.NoResize;
                settings.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                settings.Title = "请确认";
                OTConfirm otConfirm = new OTConfirm();
                otConfirm.SetContainer(Container);
                otConfirm.IsConfirm = false;
                entrusts.ForEach(p =>
                {
                    // Adds one text block per order. The volume shown is entrusted minus filled;
                    // cancelled volume is not subtracted.
                    otConfirm.ConfirmInfo += string.Format(" 区分:{0}\r 操作:{1}\r 合约代码:{2}\r 委托数量:{3}\r 委托价格:{4}\r --------------------------",
                       EnumHelper.GetDescription(p.OCDirection),
                       EnumHelper.GetDescription(p.EntrustDirection),
                       this.OptionCode,
                       p.EntrustAmount - p.BusinessAmount,
                        p.EntrustPrice);
                });

                bool? result = WindowHelper.ShowDialog(
                            
                            ((OptionGroupTrade)Container).WindowType,
                            otConfirm,
                            OptionCombTradeThemeKeys.OTConfirmRegionTemplateKey, settings, ((OptionGroupTrade)this.Container).Owner);
                // Only an explicit false result aborts. A true or null result goes on to withdraw,
                // and if IsConfirm is set on the dialog, QuickWithDrawConfirm is cleared so later
                // withdrawals skip the prompt.
                if (result != null && result == false)
                {
                    return;
                }
                else
                {
                    ((OptionGroupTrade)this.Container).commonParam.QuickWithDrawConfirm = !otConfirm.IsConfirm;
                }
            }
            // Each order is sent as its own request, chosen by account type; orders with any other
            // account type are skipped. The boolean results are not collected here; failures are
            // logged inside the called methods.
            foreach (var p in entrusts)
            {
                if (p.AccountType == OptionGroupAccountType.Future)//期货类型
                {
                    this.DoFutuWithDraw(p);
                }
                else if (p.AccountType == OptionGroupAccountType.Options)//期权类型
                {
                    this.DoOptionWithDraw(p);
                }
            }
        }

        /// <summary>
        /// 撤销委托（期货）
        /// </summary>
        /// <param name="entrust"></param>
        /// <returns></returns>
        public bool DoFutuWithDraw(OptionEntrustInfo entrust)
        {

            // The order is identified by its cached FrontId, SessionId, OrderRef and EntrustNo.
            // The contract code comes from OptionCodeObject and the account from the container's
            // futures account, so Container must be an OptionGroupTrade.
            FutureWithdrawRequset request = new FutureWithdrawRequset();
            request.FrontId = entrust.FrontId;
            request.SessionId = entrust.SessionId;
            request.OrderRef = entrust.OrderRef;
            request.EntrustNo = entrust.EntrustNo;
            request.ContractCode = this.OptionCodeObject.OptionCode;
            request.ModelID = "11111110";
            request.Account = ((OptionGroupTrade)this.Container).GetAccount(OptionGroupAccountType.Future).AccountID;
            var reply = SELLAFENContext.EntrustData.FutureWithdraw(request,
               new TriggerInfos(((OptionGroupTrade)this.Container).GetAccount(OptionGroupAccountType.Future))
               {
                   ModelId = "11111110",
                   StrategyID = "111111102",
                   TriggerId = "40050001",
                   TriggerInfo = "手动-期权组合开平"

               });
            //撤单失败时记录日志
            if (reply.HasError)
            {
                ((OptionGroupTrade)Container).LogRegion.AddLog(string.Format("期权组合撤单失败(合约代码:{1},撤单编号:{0}),{2}",
                         entrust.EntrustID,
                         request.ContractCode,
                         reply.ErrorInfo), HSLogLevel.Error);
            }
            // Returns true when the reply carries no error. On error, the entrust ID, contract
            // code and error text have already been logged.
            return !reply.HasError;
        }


        /// <summary>
        /// 撤销委托（期权）
        /// </summary>
        /// <param name="entrust"></param>
        /// <returns></returns>
        public bool DoOptionWithDraw(OptionEntrustInfo entrust)
        {
            StockOptionWithdrawRequest request = new StockOptionWithdrawRequest();
            int outData;
            // EntrustID must parse as an int. If it does not, TryParse leaves 0 and the request
            // carries entrust number 0.
            int.TryParse(entrust.EntrustID, out outData);
            request.EntrustNo = outData;
            request.ExchangeType = entrust.ExchangeType;
            request.ModelID = "11111110";
            var reply = SELLAFENContext.EntrustData.StockOptionWithDraw(request,
                new TriggerInfos(((OptionGroupTrade)this.Container).GetAccount(OptionGroupAccountType.Options))
                {
                    ModelId = "11111110",
                    StrategyID = "1111111010100",
                    TriggerId = "40050001",
                    TriggerInfo = "手动-期权组合开平"
                });
            //撤单失败时记录日志
            if (reply.HasError)
            {
                ((OptionGroupTrade)Container).LogRegion.AddLog(string.Format("期权组合撤单失败(合约代码:{1},撤单编号:{0}),{2}",
                         entrust.EntrustNo,
                         this.OptionCodeObject.OptionCode,
                         reply.ErrorInfo), HSLogLevel.Error);
            }
            // Same result convention as DoFutuWithDraw: true means the reply carried no error.
            return !reply.HasError;
        }
        #endregion

        #endregion

        #region 内部类型
        /// <summary>
        /// 双击选项指明操作类型
        /// </summary>
        private enum DoubleClickType : int
        {
            /// <summary>
            /// 价格
            /// </summary>
            Price = 4,
            /// <summary>
            /// 快速撤单
            /// </summary>
            Withdraw = 5
        }


        #endregion
        #endregion
    }
}
