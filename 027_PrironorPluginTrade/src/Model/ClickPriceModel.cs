/*
 * Builds a vertical price ladder for one account and one contract from a quote snapshot. It then
 * lays two kinds of volume on each rung: market depth from later snapshots and the account's own
 * open orders. The constructor checks its inputs and builds the ladder with InitPriceList, and
 * SetVolume refreshes depth per rung, rebuilding the ladder first if it has at most one rung.
 * StartMonitor seeds per-rung order volumes and subscribes to the client service's order
 * notifications, which OrderNotify applies to the matching rung before recomputing TotalBuyVolume
 * and TotalSaleVolume; StopMonitor removes that subscription. Prices are matched with a fixed
 * tolerance of 0.000001 throughout.
 */
using Prironor.Common.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;

using Prironor.Business.Core.Services;


namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// PriceList is ordered from the highest price at index 0 downward, so positions returned by
    /// GetPricePos count from the top of the ladder.
    /// </summary>
    class ClickPriceModel : ViewModelBase
    {
        /// <summary>
        /// 构建点价窗口的Key：账户ID+合同代码
        /// </summary>
        public string Key { get { return this.User.AccountID + this.HQ.Code; } }

        private UserBase _user;

        public UserBase User
        {
            get { return _user; }
            set
            {
                if (_user != value)
                {
                    _user = value;
                    OnPropertyChanged("User");
                }
            }
        }

        private RspQryHQSnapshot _hq;
        public RspQryHQSnapshot HQ
        {
            get { return _hq; }
            set
            {
                if (_hq != value)
                {
                    _hq = value;
                    OnPropertyChanged("HQ");
                }
            }
        }

        public ObservableCollection<PriceUnit> PriceList { get; set; }

        private int _totalBuyVolume;
        public int TotalBuyVolume
        {
            get
            {
                return _totalBuyVolume;
            }
            set
            {
                if (_totalBuyVolume != value)
                {
                    _totalBuyVolume = value;
                    OnPropertyChanged("TotalBuyVolume");
                }
                // StrTotalBuyVolume is notified even when the total is unchanged, so assigning the
                // same total still refreshes the bound text.
                OnPropertyChanged("StrTotalBuyVolume");
            }
        }

        public string StrTotalBuyVolume
        {
            get
            {
                string ret = "";
                // A total of 5 yields "(5)"; zero or a negative total yields an empty string.
                if (TotalBuyVolume > 0)
                {
                    ret = "(" + this.TotalBuyVolume.ToString() + ")";
                }
                return ret;
            }
        }


        private int _totalSaleVolume;
        public int TotalSaleVolume
        {
            get
            {
                return _totalSaleVolume;
            }
            set
            {
                if (_totalSaleVolume != value)
                {
                    _totalSaleVolume = value;
                    OnPropertyChanged("TotalSaleVolume");
                }
                OnPropertyChanged("StrTotalSaleVolume");
            }
        }

        public string StrTotalSaleVolume
        {
            get
            {
                string ret = "";
                // Same rule as the buy side: only a positive total is shown, in parentheses.
                if (TotalSaleVolume > 0)
                {
                    ret = "(" + this.TotalSaleVolume.ToString() + ")";
                }

                return ret;
            }
        }


        public ClickPriceModel(UserBase userBase, RspQryHQSnapshot hq)
        {
            // Both arguments are required because Key, OrderNotify, StartMonitor and the ladder
            // all dereference User and HQ.
            if (userBase == null || hq == null)
            {
                throw new Exception("用户或行情为空，创建失败");
            }

            this.User = userBase;
            this.HQ = hq;

            PriceList = new ObservableCollection<PriceUnit>();
            // InitPriceList may return early, which leaves PriceList as the empty collection
            // created just above.
            InitPriceList(hq);
        }

        private void InitPriceList(RspQryHQSnapshot hq)
        {
            // With a zero step the descending loop below would never end, so no ladder is built.
            if (IsZero(hq.PriceStep))
            {
                return;
            }
            // With no last price and no usable limit range there is nothing to base the ladder on.
            if (this.IsZero(hq.LastPx) && this.IsZero(hq.UpPx - hq.DownPx))
            {
                return;
            }

            decimal upPrice;
            decimal downPrice;

            ObservableCollection<PriceUnit> priceList = new ObservableCollection<PriceUnit>();

            // Equal limits are treated as missing, and the ladder spans 100 steps on each side of
            // the last price: LastPx 100 and PriceStep 0.2 give 120 down to 80, which is 201
            // rungs.
            if (IsZero(hq.UpPx - hq.DownPx))
            {
                upPrice = (decimal)hq.LastPx + 100 * (decimal)hq.PriceStep;
                downPrice = (decimal)hq.LastPx - 100 * (decimal)hq.PriceStep;
            }
            else
            {
                // Otherwise the ladder spans the limit range: UpPx 11, DownPx 9 and PriceStep 0.5
                // give 11, 10.5, 10, 9.5, 9.
                upPrice = (decimal)hq.UpPx;
                downPrice = (decimal)hq.DownPx;
            }

            // Stepping in decimal means repeated subtraction adds no rounding drift, so every rung
            // sits a whole number of steps below the top price.
            decimal priceStep = (decimal)hq.PriceStep;
            decimal curPrice = upPrice;

            // The bottom price is included when the range is an exact multiple of the step;
            // otherwise the last rung is the lowest step above it.
            while (curPrice >= downPrice)
            {
                PriceUnit priceUnit = new PriceUnit();
                priceUnit.Price = curPrice;
                priceList.Add(priceUnit);

                curPrice = curPrice - priceStep;
            }

            // A new collection replaces the old one instead of being filled in place.
            this.PriceList = priceList;
        }

        #region 我的挂单

        private void OrderNotify(RspQryOrder order)
        {
            // Notifications for other contracts or other users are ignored.
            if (order.EntrustCode != HQ.Code || order.GetUserKey() != User.GetUserKey())
            {
                return;
            }

            try
            {
                // Single throws when no rung, or more than one, matches the entrust price within
                // tolerance; the empty catch then drops the notification, and the totals keep
                // their previous values.
                PriceList.Single(p => IsZero((double)p.Price - order.EntrustPrice)).UpdateOrder(order);
                int totBuyVolume = 0;
                int totSaleVolume = 0;

                // Totals are summed again over every rung rather than adjusted by a delta, so
                // after a successful update they equal the per-rung values.
                for (int i = 0; i < PriceList.Count; i++)
                {
                    totBuyVolume += PriceList[i].OrderBuyVolume;
                    totSaleVolume += PriceList[i].OrderSaleVolume;
                }

                TotalBuyVolume = totBuyVolume;
                TotalSaleVolume = totSaleVolume;
            }
            catch
            {
            }
        }

        public void StartMonitor()
        {
            // The handler is attached before seeding, so notifications that arrive while current
            // orders are being read are still applied.
            ClientService.GetInstance().OrderNotify += new Action<RspQryOrder>(OrderNotify);

            try
            {
                int totBuyVolume = 0;
                int totSaleVolume = 0;

                // Only orders for this contract that are not in a final state are counted, grouped
                // by entrust price so that each rung can pick out its own group.
                System.Collections.Generic.IEnumerable<System.Linq.IGrouping<double, Prironor.DataModel.Rsponse.RspQryOrder>> curOrderList =
                    ClientService.GetInstance().GetOrderByUserBase(User, User.TraderID).Where(order => order.EntrustCode == HQ.Code && !order.IsFinalState).GroupBy(order => order.EntrustPrice);

                for (int i = 0; i < PriceList.Count; i++)
                {
                    // Fresh dictionaries and zero volumes are set on every rung, so a rung with no
                    // matching orders is cleared of any earlier state.
                    System.Collections.Generic.Dictionary<BusinessOrderKey, RspQryOrder> buyOrders = new System.Collections.Generic.Dictionary<BusinessOrderKey, RspQryOrder>();
                    System.Collections.Generic.Dictionary<BusinessOrderKey, RspQryOrder> saleOrders = new System.Collections.Generic.Dictionary<BusinessOrderKey, RspQryOrder>();
                    int orderBuyVolume = 0;
                    int orderSaleVolume = 0;

                    if (curOrderList != null && curOrderList.Count() > 0)
                    {
                        // SingleOrDefault picks the group whose price is within tolerance of this
                        // rung; two such groups would throw and end seeding through the catch.
                        System.Linq.IGrouping<double, Prironor.DataModel.Rsponse.RspQryOrder> subOrderList = curOrderList.SingleOrDefault(g => IsZero(g.Key - (double)PriceList[i].Price));

                        if (subOrderList != null)
                        {
                            // Within the group, EntrustBs '1' counts as buy and any other value as
                            // sale, each adding its GuadanAmount; a repeated order Key makes Add
                            // throw, and the catch then skips the remaining rungs.
                            foreach (var item in subOrderList)
                            {
                                //买
                                if (item.EntrustBs == '1')
                                {
                                    buyOrders.Add(item.Key, item);
                                    orderBuyVolume += item.GuadanAmount;
                                }
                                else
                                {
                                    saleOrders.Add(item.Key, item);
                                    orderSaleVolume += item.GuadanAmount;
                                }
                            }
                        }
                    }

                    PriceList[i].OrderBuyVolume = orderBuyVolume;
                    PriceList[i].OrderSaleVolume = orderSaleVolume;
                    PriceList[i].BuyOrders = buyOrders;
                    PriceList[i].SaleOrders = saleOrders;

                    totBuyVolume += PriceList[i].OrderBuyVolume;
                    totSaleVolume += PriceList[i].OrderSaleVolume;
                }

                // The totals are assigned only if every rung was seeded without an exception.
                TotalBuyVolume = totBuyVolume;
                TotalSaleVolume = totSaleVolume;
            }
            catch
            {
            }
        }

        public void StopMonitor()
        {
            // A new delegate for the same method and instance compares equal, so this removes the
            // handler added in StartMonitor.
            ClientService.GetInstance().OrderNotify -= new Action<RspQryOrder>(OrderNotify);
        }
        #endregion

        /// <summary>
        /// 返回相应的PriceList位置。
        /// 按照收盘价返回。
        /// 收盘价为空，则返回最中间位置
        /// </summary>
        /// <returns></returns>
        public int GetPricePos(double price)
        {
            // Returns the index of the rung equal to price, 0 for an empty ladder, and otherwise
            // the middle: 5 rungs give Floor(6/2) = 3, and 4 rungs give 2.
            int count = PriceList.Count;
            if (count <= 0)
            {
                return 0;
            }
            for (int i = 0; i < count; i++)
            {
                if (Math.Abs(PriceList[i].Price - (decimal)price) < ((decimal)0.000001))
                {
                    return i;
                }
            }
            return (int)Math.Floor((double)(count + 1) / 2);
        }

        internal void SetVolume(RspQryHQSnapshot curHQ)
        {
            if (PriceList.Count <= 1) //如果行情获取不到，先手动设置一下PriceList
            {
                // A ladder of at most one rung is rebuilt from the newer snapshot, which covers a
                // constructor snapshot that had no step or no prices.
                InitPriceList(curHQ);
            }
            for (int i = 0; i < PriceList.Count; i++)
            {
                bool matched = false;
                if (curHQ.OfferGrp.Count >= 1) //卖方有挂单才能进行价格匹配
                {
                    foreach (var item in curHQ.OfferGrp)
                    {
                        if (Math.Abs(PriceList[i].Price - (decimal)item.EntrustPx) < ((decimal)0.000001))
                        {
                            PriceList[i].SaleVolume = item.EntrustCount;
                            PriceList[i].BuyVolume = 0;
                            matched = true;
                            break;
                        }
                    }
                }
                // Bid levels are checked after offer levels, so when a price is on both sides the
                // bid volume wins and SaleVolume is reset to 0.
                if (curHQ.BidGrd.Count >= 1) //买方有挂单才能进行价格匹配
                {
                    foreach (var item in curHQ.BidGrd)
                    {
                        if (Math.Abs(PriceList[i].Price - (decimal)item.EntrustPx) < ((decimal)0.000001))
                        {
                            PriceList[i].BuyVolume = item.EntrustCount;
                            PriceList[i].SaleVolume = 0;
                            matched = true;
                            break;
                        }
                    }
                }
                // Rungs on neither side are zeroed so that volume from an earlier snapshot does
                // not remain.
                if (!matched)
                {
                    PriceList[i].SaleVolume = 0;
                    PriceList[i].BuyVolume = 0;
                }
            }
        }

        private bool IsZero(double d)
        {
            // Shared tolerance for double comparisons: values closer than 0.000001 count as equal.
            return Math.Abs(d) < 0.000001;
        }
    }
}
