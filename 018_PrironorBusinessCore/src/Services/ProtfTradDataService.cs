#region using

using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using HSUCF.WPF.Core;
using Prironor.Business.Calc;
using Prironor.Common;
using Prironor.Common.Extend;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;

#endregion

namespace Prironor.Business.Core.Services
{
  
    /// <summary>
    /// Shared cache service; data lives only in the fields below and is lost when the process ends.
    /// </summary>
    public class ProtfTradDataService : IProtfTradDataService
    {
        /// <summary>
        /// Created by the first call to GetProtfTradInstance; because this static field references
        /// it, the instance stays reachable for the rest of the process.
        /// </summary>
        private static ProtfTradDataService _ProtfTradDataService = null;

        /// <summary>
        /// 回调id.
        /// </summary>
        public string SubID
        {
            // Same literal that the constructor passes to EventAggregator.Subscribe, so both
            // always name the same subscription.
            get { return "SubProtfTradeDataService"; }
        }
        /// <summary>
        /// 产品账户信息
        /// </summary>
        private Dictionary<string, Product> ProductDic = new Dictionary<string, Product>();        
        /// <summary>
        /// 暂存交易单元（等获取账户信息以后才可设置）
        /// </summary>
        private ConcurrentDictionary<string, List<RspTradeUnit>> AccountTradeUnit = new ConcurrentDictionary<string, List<RspTradeUnit>>();
        /// <summary>
        /// 投资经理产品
        /// </summary>
        private ConcurrentDictionary<string, List<Product>> AccountProduct = new ConcurrentDictionary<string, List<Product>>();
        /// <summary>
        /// 产品管理人员
        /// </summary>
        private ConcurrentDictionary<string, List<string>> ProductAccount = new ConcurrentDictionary<string, List<string>>();

        /// <summary>
        /// Product account to trade units; SetProductTradeUnit fills it with entries where only
        /// TradeUnit is set.
        /// </summary>
        private ConcurrentDictionary<string, List<RspTradeUnit>> ProductTradeUnit = new ConcurrentDictionary<string, List<RspTradeUnit>>();

        /// <summary>
        /// Keyed by user; GetCombiTemp adds an empty collection for a user seen for the first time.
        /// </summary>
        private ConcurrentDictionary<string, ObservableCollection<RspCombiTempQry>> CombiTemps = new ConcurrentDictionary<string, ObservableCollection<RspCombiTempQry>>();
        
        /// <summary>
        /// Keyed by model code; each entry holds at most one record per StockCode when only
        /// SetCombiTempStocks adds to it.
        /// </summary>
        private ConcurrentDictionary<string, ObservableCollection<RspCombiTempStockQry>> CombiTempStocks = new ConcurrentDictionary<string, ObservableCollection<RspCombiTempStockQry>>();
     
        /// <summary>
        /// Keyed by product account; SetCombiProdInfo keeps one record per CombiNo within each
        /// product.
        /// </summary>
        private ConcurrentDictionary<string, ObservableCollection<RspCombiProcInfo>> CombiProcInfos = new ConcurrentDictionary<string, ObservableCollection<RspCombiProcInfo>>();

        /// <summary>
        /// 条件单持久化集合
        /// </summary>
        private ConcurrentDictionary<string, ObservableCollection<ConditionInfo>> ConditionInfos = new ConcurrentDictionary<string, ObservableCollection<ConditionInfo>>();
        
        /// <summary>
        /// 主力监控数据同ConditionInfos，为防止索引越界出现异常，特此单独立一个集合
        /// </summary>
        private ConcurrentDictionary<string, ObservableCollection<ConditionInfo>> PriceMonitorInfos = new ConcurrentDictionary<string, ObservableCollection<ConditionInfo>>();

        /// <summary>
        /// 本地组合关系（组合号 → 子项）
        /// </summary>
        private ConcurrentDictionary<string, List<string>> LocalCombRelations = new ConcurrentDictionary<string, List<string>>();

        /// <summary>
        /// GetOrAdd creates the list at most once per combNo, and the lock guards the append
        /// because List&lt;T&gt; is not thread-safe; nothing checks for duplicates, so calling
        /// ("C1","A") twice leaves ["A","A"] under C1.
        /// </summary>
        public void LoadLocalCombReation(string combNo, string combT)
        {
            var lst = LocalCombRelations.GetOrAdd(combNo, k => new List<string>());
            lock (lst) { lst.Add(combT); }
        }

        /// <summary>
        /// Private so that instances are made only through GetProtfTradInstance.
        /// </summary>
        private ProtfTradDataService()
        {
            UcfContext.EventAggregator.Subscribe(this, "SubProtfTradeDataService");
        }

        /// <summary>
        /// Finalizer that removes the event subscription; since the static field holds the
        /// instance, it runs only after that reference is gone.
        /// </summary>
        ~ProtfTradDataService()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// 获取委托交易类实例
        /// </summary>
        /// <returns></returns>
        public static ProtfTradDataService GetProtfTradInstance()
        {
            // Lazy creation: the instance is built on the first call, and every later call returns
            // that same object.
            if (_ProtfTradDataService == null)
            {
                _ProtfTradDataService = new ProtfTradDataService();
            }

            return _ProtfTradDataService;
        }

        /// <summary>
        /// 缓存数据：产品
        /// </summary>
        /// <param name="prd"></param>
        public void SetProduct(Product prd)
        {
            // A null product or one with an empty ProductAccount is ignored, because
            // ProductAccount is the dictionary key.
            if (prd == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(prd.ProductAccount))
            {
                return;
            }

            // On a repeat key the first cached Product object is kept and only its ProductName is
            // overwritten, so references already handed out see the new name; other fields of prd
            // are dropped.
            if (ProductDic.ContainsKey(prd.ProductAccount))
            {
                ProductDic[prd.ProductAccount].ProductName = prd.ProductName;
            }
            else
            {
                ProductDic.Add(prd.ProductAccount, prd);
            }
        }

        /// <summary>
        /// 获取产品xinxi
        /// </summary>
        /// <param name="prdaccount"></param>
        /// <returns></returns>
        public Product GetProduct(string prdaccount)
        {
            // Null for an empty account or an unknown account; ProductDic is read without a lock.
            if (string.IsNullOrEmpty(prdaccount))
            {
                return null;
            }

            if (ProductDic.ContainsKey(prdaccount))
            {
                return ProductDic[prdaccount];
            }

            return null;
        }

        /// <summary>
        /// 获取账户交易单元
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public List<RspTradeUnit> GetAccountTradeUnit(string account)
        {
            // Starts from a fresh empty list so that a miss returns an empty list, not null; a hit
            // returns the stored list itself, so changes the caller makes also change the cache.
            List<RspTradeUnit> retlst = new List<RspTradeUnit>();
            if (string.IsNullOrEmpty(account))
            {
                return retlst;
            }

            if (AccountTradeUnit.ContainsKey(account))
            {
                retlst = AccountTradeUnit[account];
            }

            return retlst;
        }

        /// <summary>
        /// 根据资产性质和账户获取对应的交易单元
        /// </summary>
        /// <param name="account"></param>
        /// <param name="assetprop"></param>
        /// <returns></returns>
        public List<RspTradeUnit> GetAccountTradeUnit(string account, char assetprop)
        {
            // Unlike the one-argument overload, this returns null for an empty or unknown account,
            // and a new filtered list for a known one; for example, units with AssetProp 'a' and
            // 'b' asked for 'b' give a one-item list, and asked for 'c' give an empty list.
            lock (AccountTradeUnit)
            {
                if (string.IsNullOrEmpty(account))
                {
                    return null;
                }

                //遍历获取
                List<RspTradeUnit> retlst = new List<RspTradeUnit>();
                if (AccountTradeUnit.ContainsKey(account))
                {
                    foreach (RspTradeUnit item in AccountTradeUnit[account].Where(r => r.AssetProp == assetprop))
                    {
                        retlst.Add(item);
                    }

                    return retlst;
                }
            }
            return null;
        }

        /// <summary>
        /// 设置账户交易单元
        /// </summary>
        /// <param name="account"></param>
        /// <param name="tradeunit"></param>
        public void SetAccountTradeUnit(string account, RspTradeUnit tradeunit)
        {
            // The lock spans the existence check, duplicate check and add, so two callers cannot
            // both create or extend the same account's list at once.
            lock (AccountTradeUnit)
            {
                // A unit without a TradeUnit code is rejected, since that code is what duplicates
                // are matched on.
                if (string.IsNullOrEmpty(account) || tradeunit == null || string.IsNullOrEmpty(tradeunit.TradeUnit))
                {
                    return;
                }

                if (AccountTradeUnit.ContainsKey(account))
                {
                    //重复不计
                    if (AccountTradeUnit[account].Where(r => r.TradeUnit == tradeunit.TradeUnit).Count() != 0)
                    {
                        return;
                    }

                    AccountTradeUnit[account].Add(tradeunit);
                }
                else
                {
                    List<RspTradeUnit> lstunit = new List<RspTradeUnit>();
                    lstunit.Add(tradeunit);
                    // Inside the lock, ContainsKey was false, so TryAdd is expected to succeed
                    // here.
                    AccountTradeUnit.TryAdd(account, lstunit);
                }
            }
        }

        /// <summary>
        /// 获取产品交易单元
        /// </summary>
        /// <param name="prodacc"></param>
        /// <returns></returns>
        public List<RspTradeUnit> GetProductTradeUnit(string prodacc)
        {
            // Returns the stored list (not a copy), or null when prodacc is empty or has no units.
            lock (ProductTradeUnit)
            {
                if (string.IsNullOrEmpty(prodacc))
                {
                    return null;
                }

                if (ProductTradeUnit.ContainsKey(prodacc))
                {
                    return ProductTradeUnit[prodacc];
                }
            }

            return null;
        }

        /// <summary>
        /// 设置产品交易单元
        /// </summary>
        /// <param name="prodacc"></param>
        /// <param name="tradeunit"></param>
        public void SetProductTradeUnit(string prodacc, string tradeunit)
        {
            lock (ProductTradeUnit)
            {
                // A new RspTradeUnit is made on every call, with only TradeUnit set; it is stored
                // only if both arguments pass the check and the code is not already listed.
                RspTradeUnit unit = new RspTradeUnit();
                unit.TradeUnit = tradeunit;
                if (string.IsNullOrEmpty(prodacc) || string.IsNullOrEmpty(tradeunit))
                {
                    return;
                }

                if (ProductTradeUnit.ContainsKey(prodacc))
                {
                    //重复不计
                    if (ProductTradeUnit[prodacc].Where(r => r.TradeUnit == tradeunit).Count() != 0)
                    {
                        return;
                    }

                    ProductTradeUnit[prodacc].Add(unit);
                }
                else
                {
                    List<RspTradeUnit> lstunit = new List<RspTradeUnit>();
                    lstunit.Add(unit);
                    ProductTradeUnit.TryAdd(prodacc, lstunit);
                }
            }
        }

        /// <summary>
        /// 获取产品管理人员
        /// </summary>
        /// <param name="prodacc"></param>
        /// <returns></returns>
        private List<string> GetProductAccount(string prodacc)
        {
            // Returns the live list of manager accounts for a product, or null when the product
            // has none.
            lock (ProductAccount)
            {
                if (ProductAccount.ContainsKey(prodacc))
                {
                    return ProductAccount[prodacc];
                }
            }

            return null;
        }

        /// <summary>
        /// 缓存数据：产品管理人员
        /// </summary>
        /// <param name="prodacc"></param>
        /// <param name="account"></param>
        public void SetProductAccount(string prodacc, string account)
        {
            lock (ProductAccount)
            {
                // Only null is rejected here, so an empty string is accepted as a product account
                // or a manager account.
                if (prodacc == null || account == null)
                {
                    return;
                }

                if (ProductAccount.ContainsKey(prodacc))
                {
                    //重复不记
                    if (ProductAccount[prodacc].Where(r => r == account).Count() != 0)
                    {
                        return;
                    }

                    ProductAccount[prodacc].Add(account);
                }
                else
                {
                    List<string> list = new List<string>();
                    list.Add(account);
                    ProductAccount.TryAdd(prodacc, list);
                }
            }
        }

        /// <summary>
        /// 删除投资经理-产品/产品-投资经理关系
        /// </summary>
        /// <param name="prodid"></param>
        /// <param name="user"></param>
        public void RemoveProdAndAccRelation(string prodid, string user)
        {
            // Removes the link from both sides: the manager from the product's list in
            // ProductAccount, and the product from the manager's list in AccountProduct; neither
            // dictionary is locked here.
            if (string.IsNullOrEmpty(prodid) || string.IsNullOrEmpty(user))
            {
                return;
            }

            if (ProductAccount.ContainsKey(prodid))
            {
                // List.Remove drops only the first equal string; SetProductAccount prevents
                // repeats, so that is the only one.
                if (ProductAccount[prodid].IndexOf(user) != -1)
                {
                    ProductAccount[prodid].Remove(user);
                }
            }

            if (AccountProduct.ContainsKey(user))
            {
                // Only the first Product whose ProductAccount matches is removed from the
                // manager's list.
                var ite = from o in AccountProduct[user] where o.ProductAccount == prodid select o;
                if (ite.Count() != 0)
                {
                    AccountProduct[user].Remove(ite.ToList()[0]);
                }
            }
        }

        /// <summary>
        /// 移除产品结束交易界面
        /// </summary>
        /// <param name="prodid"></param>
        public void RemoveProduct(string prodid)
        {
            // Removes only the ProductDic entry; trade units, manager relations and combination
            // data for the product stay cached.
            if (string.IsNullOrEmpty(prodid))
            {
                return;
            }

            if (ProductDic.ContainsKey(prodid))
            {
                ProductDic.Remove(prodid);
            }
        }

        /// <summary>
        /// 获取投资经理产品
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public List<Product> GetAccountProduct(string account)
        {
            // Returns the manager's live product list, or null for an empty or unknown account.
            lock (AccountProduct)
            {
                if (string.IsNullOrEmpty(account))
                {
                    return null;
                }

                if (AccountProduct.ContainsKey(account))
                {
                    return AccountProduct[account];
                }
            }

            return null;
        }

        /// <summary>
        /// 缓存数据：投资经理产品
        /// </summary>
        /// <param name="account"></param>
        /// <param name="prd"></param>
        public void SetAccountProduct(string account, Product prd)
        {
            lock (AccountProduct)
            {
                // A product without a ProductAccount cannot be matched later, so it is rejected
                // along with an empty account.
                if (string.IsNullOrEmpty(account) || prd == null || string.IsNullOrEmpty(prd.ProductAccount))
                {
                    return;
                }

                if (AccountProduct.ContainsKey(account))
                {
                    // If the manager already has this product account, the stored object takes
                    // prd's values and the method returns at once, so prd itself is not added and
                    // each product account appears once per manager.
                    foreach (var item in AccountProduct[account].Where(r => r.ProductAccount == prd.ProductAccount))
                    {
                        item.ProductAccount = prd.ProductAccount;
                        item.ProductName = prd.ProductName;
                        return;
                    }

                    AccountProduct[account].Add(prd);
                }
                else
                {
                    List<Product> lst = new List<Product>();
                    lst.Add(prd);
                    AccountProduct.TryAdd(account, lst);
                }
            }
        }

        /// <summary>
        /// 组合模型临时数据
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public ObservableCollection<RspCombiTempQry> GetCombiTemp(String user)
        {
            // A miss stores a new empty collection under the user before returning it, so later
            // calls, and any UI bound to it, share one collection.
            if (CombiTemps.ContainsKey(user))
            {
                return CombiTemps[user];
            }
            else
            {
                ObservableCollection<RspCombiTempQry> ss = new ObservableCollection<RspCombiTempQry>();
                CombiTemps[user] = ss;
                return ss;
            }
        }

        public void SetCombiTemp(RspCombiTempQry value)
        {
        }

        /// <summary>
        /// 删除临时模型持仓数据
        /// </summary>
        /// <param name="user"></param>
        /// <param name="modelCode"></param>
        public void DelCombiTemp(string user,string modelCode)
        {
            // Unknown users are a no-op.
            ObservableCollection<RspCombiTempQry> records = null;
            if (CombiTemps.ContainsKey(user))
            {
                records = CombiTemps[user];
            }
            else
            {
                return;
            }
            
           // The query is lazy, so ToList takes a snapshot before removing; removing items from an
           // ObservableCollection while enumerating a query over it would throw
           // InvalidOperationException.
           IEnumerable<RspCombiTempQry> saved= from a in records where a.ModelCode == modelCode select a;
           if (saved.Count() > 0)
           {
               foreach (var item in saved.ToList())
               {
                   records.Remove(item);
               }
           }
           
        }

        /// <summary>
        /// Same create-on-miss behaviour as GetCombiTemp, keyed by product account.
        /// </summary>
        public ObservableCollection<RspCombiProcInfo> GetCombiProdInfo(string prodAccount)
        {
            if (CombiProcInfos.ContainsKey(prodAccount))
            {
                return CombiProcInfos[prodAccount];
            }
            else
            {
                ObservableCollection<RspCombiProcInfo> ss = new ObservableCollection<RspCombiProcInfo>();
                CombiProcInfos[prodAccount] = ss;
                return ss;
            }
        }
        /// <summary>
        /// Removes every record with the given combination number; ToList snapshots the matches
        /// first for the same reason as in DelCombiTemp.
        /// </summary>
        public void DelCombiProdInfo(string prodAccount,string combiNo)
        {
            if (CombiProcInfos.ContainsKey(prodAccount))
            {
                var infos = CombiProcInfos[prodAccount];
                var records = from a in infos where a.CombiNo == combiNo select a;
                foreach (var item in records.ToList())
                {
                    infos.Remove(item);
                }
            }
        }

        public void SetCombiProdInfo(RspCombiProcInfo info)
        {
            // The record's ProdAccount is the dictionary key, so a record without one is ignored.
            if (info == null || info.ProdAccount == null)
            {
                return;
            }

            lock (CombiProcInfos)
            {
                if (CombiProcInfos.ContainsKey(info.ProdAccount))
                {
                    var combis = CombiProcInfos[info.ProdAccount];

                    // The lazy query is enumerated twice, once by Count and once by the loop; the
                    // loop only changes properties and does not add or remove items, so
                    // enumerating the collection stays valid.
                    var records = from a in combis where a.CombiNo == info.CombiNo select a;
                    if (records.Count() > 0)
                    {
                        // Copies the incoming values onto each stored record with the same
                        // CombiNo, so existing objects (and UI bound to them) keep their identity.
                        foreach (var item in records)
                        {
                            item.BranchNo = info.BranchNo;
                            item.CombiName = info.CombiName;
                            item.CombiNo = info.CombiNo;
                            item.ProdAccount = info.ProdAccount;
                            item.ProductName = info.ProductName;
                            item.EstablishDate = info.EstablishDate;
                            item.Remark=info.Remark;
                        }
                    }
                    else
                    {
                        combis.Add(info);
                    }
                }
                else
                {
                    // First record for this product account: a new collection is created and
                    // stored, and the record is added to it.
                    CombiProcInfos[info.ProdAccount] = new ObservableCollection<RspCombiProcInfo>();
                    CombiProcInfos[info.ProdAccount].Add(info);
                }
            }
        }

        /// <summary>
        /// Create-on-miss getter keyed by model code, matching GetCombiTemp.
        /// </summary>
        public ObservableCollection<RspCombiTempStockQry> GetCombiTempStocks(string modelCode)
        {
            if (CombiTempStocks.ContainsKey(modelCode))
            {
                return CombiTempStocks[modelCode];
            }
            else
            {
                ObservableCollection<RspCombiTempStockQry> nvc = new ObservableCollection<RspCombiTempStockQry>();
                CombiTempStocks[modelCode] = nvc;
                return nvc;
            }
        }

        public void SetCombiTempStocks(string modelCode, RspCombiTempStockQry rtsq)
        {
            // Within one model code, records are matched on StockCode: a match gets the new
            // Amount, and a new stock code is appended.
            lock (CombiTempStocks)
            {
               
                if (CombiTempStocks.ContainsKey(modelCode))
                {
                    var records = CombiTempStocks[modelCode];
                    var saveRecords = from a in records where a.StockCode == rtsq.StockCode select a;
                    if (saveRecords.Count() > 0)
                    {
                        foreach (var item in saveRecords)
                        {
                            item.Amount = rtsq.Amount;
                            item.ExchangeType = item.ExchangeType;
                            item.ModelCode = item.ModelCode;
                        }
                    }
                    else
                    {
                        records.Add(rtsq);
                    }
                }
                else
                {
                    // First stock for this model code: a new collection is stored and then filled
                    // through the dictionary.
                    ObservableCollection<RspCombiTempStockQry> records = new ObservableCollection<RspCombiTempStockQry>();
                    CombiTempStocks[modelCode] = records;
                    CombiTempStocks[modelCode].Add(rtsq);
                }
            }
            
        }

        /// <summary>
        /// The filter is defined outside the lock but runs inside it through ToList, and the
        /// removals then work on that snapshot.
        /// </summary>
        public void DelCombiTempStocks(string modelCode, string code)
        {
            if (CombiTempStocks.ContainsKey(modelCode))
            {
                var records = CombiTempStocks[modelCode];
                var saveRecords = from a in records where a.StockCode == code select a;
                lock (CombiTempStocks)
                {
                    foreach (var item in saveRecords.ToList())
                    {
                        records.Remove(item);
                    }
                }
                
            }
        }

        /// <summary>
        /// 获取交易单元
        /// </summary>
        /// <param name="op"></param>
        /// <param name="asspro"></param>
        /// <param name="balence"></param>
        /// <returns></returns>
        public string GetTradeUnit(string op,char asspro,double balence)
        {
           
            // Returns the code of the first trade unit of account op whose AssetProp equals
            // asspro, in insertion order; an unknown account or no match returns an empty string,
            // not null.
            lock (AccountTradeUnit)
            {
                if (AccountTradeUnit.ContainsKey(op))
                {
                    foreach (var item in AccountTradeUnit[op])
                    {
                        if (item.AssetProp == asspro)
                        {
                            return item.TradeUnit;
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Nothing is stored unless the info is non-null and both account and ConditionID are
        /// non-empty.
        /// </summary>
        public void SetConditionInfo(String account, ConditionInfo coninfo)
        {
            if (coninfo == null || String.IsNullOrEmpty(coninfo.ConditionID) || String.IsNullOrEmpty(account))
            {
                return;
            }
            //判断是否坐席
            if (coninfo.BookType == BooksType.SeatStk || coninfo.BookType == BooksType.SeatCrd)
            {
                lock (ConditionInfos)
                {
                    if (ConditionInfos.ContainsKey(account))
                    {
                        foreach (var item in ConditionInfos[account].Where(r => coninfo.ConditionID == r.ConditionID))
                        {
                            // When a record with the same ConditionID already exists, it is passed
                            // to coninfo.AutoCopy and the method returns without adding, which
                            // keeps one entry per ID in the collection.
                            coninfo.AutoCopy(item);
                            return ;
                        }

                        ConditionInfos[account].Add(coninfo);
                    }
                    else
                    {
                        var lstunit = new ObservableCollection<ConditionInfo>();
                        lstunit.Add(coninfo);
                        ConditionInfos[account] = lstunit;
                    }
                }
            }
            else
            {
                // For non-seat books, a record already Finished whose GenerateData differs from
                // today's date (written as yyyyMMdd and read as an integer) is dropped, so
                // finished monitors carried over from other days are not loaded.
                if (coninfo.GenerateData != int.Parse(DateTime.Now.ToString("yyyyMMdd")) && coninfo.CDStatu == ConditionStatu.Finished)
                {
                    return;
                }

                // The same find-or-append logic as the seat branch, applied to the separate
                // PriceMonitorInfos collection.
                lock (PriceMonitorInfos)
                {
                    if (PriceMonitorInfos.ContainsKey(account))
                    {
                        foreach (var item in PriceMonitorInfos[account].Where(r => coninfo.ConditionID == r.ConditionID))
                        {
                            coninfo.AutoCopy(item);
                            return;
                        }

                        PriceMonitorInfos[account].Add(coninfo);
                    }
                    else
                    {
                        var lstmonitor = new ObservableCollection<ConditionInfo>();
                        lstmonitor.Add(coninfo);
                        PriceMonitorInfos[account] = lstmonitor;
                    }
                }
            }
        }

        /// <summary>
        /// 获取条件单列表Tips:通过投资经理登录账户获取
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public ObservableCollection<ConditionInfo> GetConditionInfoByAcc(string account)
        {
            // Returns the live seat-book condition collection, or null for an empty account or one
            // that has no seat-book conditions.
            if (String.IsNullOrEmpty(account))
            {
                return null;
            }
            lock (ConditionInfos)
            {
                if (ConditionInfos.ContainsKey(account))
                {
                    return ConditionInfos[account];
                }
            }
            return null;
        }

        /// <summary>
        /// 主力监控列表Tips:通过投资经理登录账户获取
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public ObservableCollection<ConditionInfo> GetPriceMonitorInfoByAcc(string account)
        {
            if (String.IsNullOrEmpty(account))
            {
                return null;
            }

            // Unlike GetConditionInfoByAcc, a known non-empty account always gets a collection: an
            // empty one is created and stored on a miss, so a UI can bind before any monitor
            // arrives.
            lock (PriceMonitorInfos)
            {
                if (!PriceMonitorInfos.ContainsKey(account))
                {
                    PriceMonitorInfos.TryAdd(account, new ObservableCollection<ConditionInfo>());
                }
                return PriceMonitorInfos[account];
            }
        }

        /// <summary>
        /// 根据条件单ID获取条件记录
        /// </summary>
        /// <param name="account"></param>
        /// <param name="conditionID"></param>
        /// <returns></returns>
        public ConditionInfo GetConditionInfoByID(string account,String conditionID)
        {
            // Searches only ConditionInfos, so IDs stored under PriceMonitorInfos are not found
            // here.
            if (String.IsNullOrEmpty(account) ||String.IsNullOrEmpty(conditionID))
            {
                return null;
            }
            lock (ConditionInfos)
            {
                if (ConditionInfos.ContainsKey(account))
                {
                    // Returns the first match; SetConditionInfo adds at most one record per
                    // ConditionID for each account.
                    foreach (var item in ConditionInfos[account].Where(r=>r.ConditionID==conditionID))
                    {
                        return item;//理论上一个ID只对应有一个记录
                    }
                }
                return null;
            }
        
        }

    }

    /// <summary>
    /// 任务类回填对象
    /// </summary>
    public class RspTaskInfo
    {
        /// <summary>
        /// 返回错误编号
        /// </summary>
        public int ErrorNo;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo;

        /// <summary>
        /// 是否完成
        /// </summary>
        public bool Finish;

    }
}
