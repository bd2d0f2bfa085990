/*
 * Loads the futures, stock and option holdings of the container's accounts into three collections.
 * SetContainer first creates empty collections and then starts one background task that runs the
 * futures, stock and option queries in that order. Each query runs only when the matching account
 * exists. Each one replaces its collection with a new one built from the result, under a lock of
 * its own, instead of editing the existing collection in place. The futures query polls until
 * holdings appear or its retries run out, while the stock and option queries make a single
 * attempt.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SELLAFEN.DataCenter;
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using IUV.Component.Quote.Model;

namespace SELLAFEN.MultipleCombRiskManager
{
    public class McombHoldMonitor : Region
    {
        /// <summary>
        /// 对冲持仓数据委托
        /// </summary>
        public event Action<List<StockHoldInfoQueryResponse>> OnStockHoldReflash;

        public event Action<List<FutureHoldInfoQueryResponse>> OnFutuHoldReflash;

        public event Action<List<OptionHoldItem>> OnStockOptionHolReflash;

        /// <summary>
        /// 标的持仓 与数据中心对应
        /// </summary>
        public ObservableCollection<StockHoldInfoQueryResponse> StockHoldInfos
        {
            get { return GetValue(() => StockHoldInfos); }
            set { SetValue(() => StockHoldInfos, value); }
        }

        /// <summary>
        /// 期货持仓表 与数据中心对应
        /// </summary>
        public ObservableCollection<FutureHoldInfoQueryResponse> FutuHoldInfos
        {
            get { return GetValue(() => FutuHoldInfos); }
            set { SetValue(() => FutuHoldInfos, value); }
        }

        /// <summary>
        /// 期权持仓 与数据中心对应
        /// </summary>
        public ObservableCollection<OptionHoldItem> StockOptionHoldInfos
        {
            get { return GetValue(() => StockOptionHoldInfos); }
            set { SetValue(() => StockOptionHoldInfos, value); }
        }

        /// <summary>
        /// Each lock guards only the swap of one collection property and is taken only by the
        /// matching query method.
        /// </summary>
        private readonly object _queryFutuHolds = new object();
        private readonly object _queryStockHolds = new object();
        private readonly object _queryOptionHolds = new object();

        /// <summary>
        /// Returns at once. Because the queries run one after another on the same task, a slow
        /// futures poll delays the stock and option results.
        /// </summary>
        public void OnQueryHolds()
        {
            Task.Factory.StartNew(() =>
            {
                QueryFutuHolds();
                QueryStockHolds();
                QueryOptionHolds();
            });
        }

        /// <summary>
        /// 查询期货信息
        /// </summary>
        public void QueryFutuHolds()
        {
            if (((QCControl)Container).GetAccount(OptionGroupAccountType.FutureAccount) != null)
            {
                var count = 0;
                // Retries until the collection is non-empty or count passes 5. With no futures
                // holdings this runs 7 times with a 500 ms sleep each, about 3.5 s in total,
                // before giving up.
                while (true)
                {
                    if (FutuHoldInfos != null || (FutuHoldInfos.Count == 0))
                    {
                        var holds =
                            SELLAFENContext.EntrustData.GetFutuHoldInfos(
                                ((QCControl)this.Container).GetAccount(OptionGroupAccountType.FutureAccount), null);
                        if (holds != null)
                        {
                            lock (_queryFutuHolds)
                            {
                                // The property is first set to null and then to a new collection
                                // holding the query result.
                                this.FutuHoldInfos = null;
                                this.FutuHoldInfos = new ObservableCollection<FutureHoldInfoQueryResponse>(holds);
                            }
                        }
                    }
                    System.Threading.Thread.Sleep(500);
                    // Reads Count directly, which relies on SetContainer having assigned a
                    // non-null collection and on a null query result leaving the previous
                    // collection in place.
                    if (FutuHoldInfos.Count > 0 || count > 5)
                    {
                        break;
                    }
                    count++;
                }
            }
        }

        /// <summary>
        /// 查询股票信息
        /// </summary>
       private void QueryStockHolds()
        {
            // Unlike the futures query, a single attempt is made. A null result keeps the
            // previous, possibly empty, collection.
            if (((QCControl)Container).GetAccount(OptionGroupAccountType.StockAccount) != null)
            {
                var stockHoldInfoQueryResponse = SELLAFENContext.EntrustData.GetStockHoldInfos(
                    ((QCControl)Container).GetAccount(OptionGroupAccountType.StockAccount), null);
                if (stockHoldInfoQueryResponse != null)
                {
                    lock (_queryStockHolds)
                    {
                        this.StockHoldInfos = null;
                        this.StockHoldInfos = new ObservableCollection<StockHoldInfoQueryResponse>(stockHoldInfoQueryResponse);
                    }
                }
            }
        }

        /// <summary>
        /// 查询期权信息
        /// </summary>
        public void QueryOptionHolds()
        {
            // Follows the same single-attempt pattern as the stock query, using the option
            // account.
            if (((QCControl)Container).GetAccount(OptionGroupAccountType.OptionAccount) != null)
            {
                var optionHoldItems = SELLAFENContext.EntrustData.GetOptionHoldInfos(
                    ((QCControl)Container).GetAccount(OptionGroupAccountType.OptionAccount), null);
                if (optionHoldItems != null)
                {
                    lock (_queryOptionHolds)
                    {
                        this.StockOptionHoldInfos = null;
                        this.StockOptionHoldInfos = new ObservableCollection<OptionHoldItem>(
                            optionHoldItems);
                    }
                }
            }
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="container"></param>
        public override void SetContainer(IContainer container)
        {
            // The order matters: the base call sets Container, which the queries cast to
            // QCControl, and the empty collections must exist before the futures poll reads their
            // Count.
            base.SetContainer(container);
            this.StockOptionHoldInfos = new ObservableCollection<OptionHoldItem>();// 期权
            StockHoldInfos = new ObservableCollection<StockHoldInfoQueryResponse>(); //标的持仓
            FutuHoldInfos  = new ObservableCollection<FutureHoldInfoQueryResponse>();// 期货
            this.OnQueryHolds();
        }
    }
}
