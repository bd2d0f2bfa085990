/*
 * Keeps per-account order and holding state for stock, futures and option accounts, plus per-model
 * data, in dictionaries keyed by account ID or model ID. Accounts enter either through AddAccount
 * or implicitly when AddData registers a response key, which stores a null placeholder under that
 * key. Incoming query responses go through UpdateResponse, which picks the account map by the
 * response's runtime type and hands the response to that account's own UpdateResponse. For stock
 * accounts this merges the order record and adjusts holdings from the change in filled and pending
 * amounts. GetResponse and GetInfoMonitor read stored records and monitors back, returning null
 * when nothing matches.
 */
using SELLAFEN;
using System;
using System.Collections.Generic;
using IUV.Common.Models;
using System.Collections.Concurrent;
using Newtonsoft.Json;


namespace SELLAFEN.DataCenter
{
    /// <summary>
    /// 账户数据字典
    /// </summary>
    public class DataCenter
    {
        /// <summary>
        /// 股票账户集合
        /// </summary>
        public Dictionary<string, StockAccountDatas> StockAccounts { get; set; }
        /// <summary>
        /// 期货账户集合
        /// </summary>
        public Dictionary<string, FutuAccountDatas> FutuAccounts { get; set; }

        /// <summary>
        /// 期权账户集合
        /// </summary>
        public Dictionary<string, OptionAccountDates> OptionAccounts { get; set; }

        /// <summary>
        /// 模型数字典
        /// </summary>
        public Dictionary<string, ModelDatas> Models { get; set; }


        /// <summary>
        /// 数据中心初始化
        /// </summary>
        public DataCenter()
        {
            // All four maps start empty; the read methods treat a missing entry as no match and
            // return null.
            StockAccounts = new Dictionary<string, StockAccountDatas>();
            FutuAccounts = new Dictionary<string, FutuAccountDatas>();
            OptionAccounts = new Dictionary<string, OptionAccountDates>();
            Models = new Dictionary<string, ModelDatas>();
        }


        /// <summary>
        /// 增加账户
        /// </summary>
        /// <param name="account"></param>
        public void AddAccount(Account account)
        {
            // The account type decides which map receives the new record; types other than Futu,
            // Stock and Option add nothing. Dictionary.Add throws ArgumentException when the ID is
            // already present, including an account created earlier by AddData, so each account
            // can be added this way only once.
            switch (account.AccountType)
            {
                case OptionGroupAccountType.Futu:
                    FutuAccounts.Add(account.AccountID, new FutuAccountDatas() { Account = account, AccountID = account.AccountID });
                    break; ;
                case OptionGroupAccountType.Stock:
                    StockAccounts.Add(account.AccountID, new StockAccountDatas() { Account = account, AccountID = account.AccountID });
                    break;
                case OptionGroupAccountType.Option:
                    OptionAccounts.Add(account.AccountID, new OptionAccountDates() { Account = account, AccountID = account.AccountID });
                    break;
            }
        }

        /// <summary>
        /// 更新响应
        /// </summary>
        /// <param name="newResponse"></param>
        /// <returns></returns>
        public QueryResponse UpdateResponse(QueryResponse newResponse)
        {
            // Dispatch is on the response's runtime type. A response whose account is not
            // registered, or which the account's UpdateResponse answers with null, comes back as
            // null, so a non-null result signals that the stored record changed.
            if (newResponse is StockEntrustQueryResponse)
            {
                if (StockAccounts.ContainsKey(newResponse.AccountID))
                {
                    return StockAccounts[newResponse.AccountID].UpdateResponse(newResponse as StockEntrustQueryResponse);
                }
            }
            else if (newResponse is FutureEntrustQueryResponse)
            {
                if (FutuAccounts.ContainsKey(newResponse.AccountID))
                {
                    return FutuAccounts[newResponse.AccountID].UpdateResponse(newResponse as FutureEntrustQueryResponse);
                }
            }
            else if (newResponse is OptionEntrustItem)
            {
                //委托返回对象可能为null
                if (newResponse.AccountID == null)
                {
                    return null;
                }
                // The null check above is needed because Dictionary.ContainsKey throws
                // ArgumentNullException for a null key.
                if (OptionAccounts.ContainsKey(newResponse.AccountID))
                {
                    return OptionAccounts[newResponse.AccountID].UpdateResponse(newResponse as OptionEntrustItem);
                }
            }
            // Reached for an unregistered account, a rejected option response, or a response of
            // any other type.
            return null;
        }


        /// <summary>
        /// 增加账户数据
        /// </summary>
        /// <param name="responsekey">响应关键字</param>
        /// <param name="infos">信息</param>
        public void AddData(string responsekey, TriggerInfos infos)
        {
            // Registers a response key before its response arrives: the key is stored with a null
            // value, which StockAccountDatas.UpdateResponse later replaces through TryUpdate
            // against null. An unknown account gets a new data object with a fresh Account
            // carrying only the ID and type. TryAdd leaves an existing key untouched, so
            // registering the same key twice keeps whatever response is already stored.
            switch (infos.AccountType)
            {
                case OptionGroupAccountType.Stock:
                    {
                        if (StockAccounts.ContainsKey(infos.Account))
                        {
                            StockAccounts[infos.Account].EntrustInfos.TryAdd(responsekey, null);
                        }
                        else
                        {
                            var accountdatas = new StockAccountDatas() { AccountID = infos.Account, Account = new Account() { AccountID = infos.Account, AccountType = infos.AccountType } };
                            accountdatas.EntrustInfos.TryAdd(responsekey, null);
                            StockAccounts.Add(infos.Account, accountdatas);
                        }
                        break;
                    }
                case OptionGroupAccountType.Futu:
                    {
                        if (FutuAccounts.ContainsKey(infos.Account))
                        {
                            FutuAccounts[infos.Account].EntrustInfos.TryAdd(responsekey, null);
                        }
                        else
                        {
                            var accountdatas = new FutuAccountDatas() { AccountID = infos.Account, Account = new Account() { AccountID = infos.Account, AccountType = infos.AccountType } };
                            accountdatas.EntrustInfos.TryAdd(responsekey, null);
                            FutuAccounts.Add(infos.Account, accountdatas);
                        }
                        break;
                    }
                case OptionGroupAccountType.Option:
                    {
                        if (OptionAccounts.ContainsKey(infos.Account))
                        {
                            OptionAccounts[infos.Account].OptionEntrustInfos.TryAdd(responsekey, null);
                        }
                        else
                        {
                            var accountdatas = new OptionAccountDates() { AccountID = infos.Account, Account = new Account() { AccountID = infos.Account, AccountType = infos.AccountType } };
                            accountdatas.OptionEntrustInfos.TryAdd(responsekey, null);
                            OptionAccounts.Add(infos.Account, accountdatas);
                        }
                        break;
                    }
            }

            // Model data is kept only when the trigger carries a model ID; the model record is
            // created on first use and then receives the same key and trigger.
            if (infos.ModelId != null)
            {
                if (Models.ContainsKey(infos.ModelId))
                {
                    Models[infos.ModelId].AddData(responsekey, infos);
                }
                else
                {
                    var modelData = new ModelDatas() { ID = infos.ModelId };
                    Models.Add(infos.ModelId, modelData);
                    modelData.AddData(responsekey, infos);
                }
            }
        }

        /// <summary>
        /// 获取响应
        /// </summary>
        /// <param name="key">响应关键字</param>
        /// <returns></returns>
        public QueryResponse GetResponse(string key,UnderlyingTypeEnum underlying)
        {

            // Searches every account of the matching kind and returns the first hit. Futures match
            // only Future and options only Option. Any other underlying type returns
            // null.
            switch (underlying)
            {
                // Stock and ETF lookups both search the stock accounts. The value found may be the
                // null placeholder from AddData, so a registered key with no response yet returns
                // the same null as an unknown key.
                case UnderlyingTypeEnum.SecurityStock:
                case UnderlyingTypeEnum.FundETF:
                    {
                        foreach (var item in StockAccounts.Values)
                        {
                            if (item.EntrustInfos.ContainsKey(key))
                            {
                                return item.EntrustInfos[key];
                            }
                        }
                        break;
                    }
                case UnderlyingTypeEnum.Future:
                    {
                        foreach (var item in FutuAccounts.Values)
                        {
                            if (item.EntrustInfos.ContainsKey(key))
                            {
                                return item.EntrustInfos[key];
                            }
                        }
                        break;
                    }
                case UnderlyingTypeEnum.Option:
                    {
                        foreach (var item in OptionAccounts.Values)
                        {
                            if (item.OptionEntrustInfos.ContainsKey(key))
                            {
                                return item.OptionEntrustInfos[key];
                            }
                        }
                        break;
                    }
            }
            return null;
        }

        /// <summary>
        /// 获取账户监视对象
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public InfoMonitor GetInfoMonitor(Account account)
        {
            // Returns the monitor held by the matching account's data; for stock accounts this is
            // the StockInfoMonitor created in the constructor. Null is returned for an
            // unregistered account or an unhandled type.
            switch (account.AccountType)
            {
                case OptionGroupAccountType.Futu:
                    {
                        if (FutuAccounts.ContainsKey(account.AccountID))
                        {
                            return FutuAccounts[account.AccountID].Monitor;
                        }
                        break;
                    }
                case OptionGroupAccountType.Stock:
                    {
                        if (StockAccounts.ContainsKey(account.AccountID))
                        {
                            return StockAccounts[account.AccountID].Monitor;
                        }
                        break;
                    }
                case OptionGroupAccountType.Option:
                    {
                        if (OptionAccounts.ContainsKey(account.AccountID))
                        {
                            return OptionAccounts[account.AccountID].Monitor;
                        }
                        break;
                    }
            }
            return null;
        }
    }


    /// <summary>
    /// 账户数据
    /// </summary>
    public class AccoutDatas
    {
        /// <summary>
        /// 是否初始化
        /// </summary>
        public bool IsInited { get; set; }

        /// <summary>
        /// 账户
        /// </summary>
        public Account Account { get; set; }

        /// <summary>
        /// 账户ID
        /// </summary>
		public string AccountID { get; set; }
        
        /// <summary>
        /// 情况监视器
        /// </summary>
        public InfoMonitor Monitor { get; set; }

        /// <summary>
        /// 初始化功能
        /// </summary>
        public AccoutDatas()
        {
            IsInited = false;
        }
    }

    /// <summary>
    /// 股票账户数据集
    /// </summary>
    public class StockAccountDatas : AccoutDatas
    {

        /// <summary>
        /// 账户余额信息
        /// </summary>
        public StockQryBalanceResponse AccountBalance { get; set; }


        /// <summary>
        /// 委托记录
        /// </summary>
        public ConcurrentDictionary<string, StockEntrustQueryResponse> EntrustInfos { get; set; }

        /// <summary>
        /// 持仓信息
        /// </summary>
        public ConcurrentDictionary<string, StockHoldInfoQueryResponse> HoldInfos { get; set; }

        /// <summary>
        ///  构造函
        /// </summary>
        public StockAccountDatas()
        {
            // EntrustInfos is keyed by entrust key and HoldInfos by stock code.
            EntrustInfos = new ConcurrentDictionary<string, StockEntrustQueryResponse>();
            HoldInfos = new ConcurrentDictionary<string, StockHoldInfoQueryResponse>();
            // Each stock account starts with a StockInfoMonitor, so GetInfoMonitor finds one for a
            // registered stock account.
            Monitor = new StockInfoMonitor();
        }

        /// <summary>
        /// 更新响应
        /// </summary>
        /// <param name="entrust"></param>
        /// <returns></returns>
        public QueryResponse UpdateResponse(StockEntrustQueryResponse entrust)
        {

            //计算增量
            int newamount = -1, hangamount = -1;
            // Merges one order response into EntrustInfos and returns it when it counts as a
            // change, otherwise null. newamount is the newly filled quantity and hangamount the
            // change in pending quantity, both passed to UpdateOptionHolders; their -1 starting
            // values are never read, because both are overwritten on every path where accepted
            // stays true.
            StockEntrustQueryResponse oldvalue;
            var key = entrust.GetEntrustKey();
            // changetype stays Status for a first-seen record and becomes Business for an accepted
            // update of a known one.
            var changetype = OptionGroupChangeType.Status;
            bool accepted = true;
            //是否存在（开始查询的比较迟，有可能没有），添加
            if (!EntrustInfos.TryGetValue(key, out oldvalue))
            {
                // A key never seen before is inserted directly; oldvalue is then null, so it also
                // takes the new-record branch below, where TryUpdate against null changes nothing
                // because the stored value is already entrust.
                this.EntrustInfos.TryAdd(key, entrust);
            }
            //不存在，新添加
            if (oldvalue == null)
            {
                // A first-seen record or an AddData placeholder counts its whole filled amount as
                // new and its whole pending amount as the pending change; for a placeholder,
                // TryUpdate swaps the null value for this response.
                newamount = entrust.BusinessAmount;
                hangamount = entrust.GetHangAmount();
                this.EntrustInfos.TryUpdate(key, entrust, oldvalue);
                accepted = true;
            }
            else
            {
                //是否更新（里不会出现退补单）
                if (ArbitrageHelper.GetStockStatusLevel(oldvalue) > ArbitrageHelper.GetStockStatusLevel(entrust))
                {
                    // A response whose status level from ArbitrageHelper is lower than the stored
                    // one is dropped, so a record's status level never goes back down.
                    accepted = false;
                }

                if (accepted)
                {
                    //1判断成交数量-有历史成交不更新
                    if (oldvalue.BusinessAmount > entrust.BusinessAmount)
                    {
                        // A smaller filled amount than stored is dropped, keeping the larger fill.
                        accepted = false;
                    }
                    //2判断成交数量和状态是否完全一致，不一致就要更新
                    else if (oldvalue.BusinessAmount == entrust.BusinessAmount && entrust.BusinessAmount > 0 && oldvalue.BusinessBalance - entrust.BusinessBalance < 0.00000001 && Math.Abs(oldvalue.BusinessPrice - entrust.BusinessPrice) < 0.00000001 && oldvalue.EntrustStatus == entrust.EntrustStatus)
                    {
                        // Rule 2 drops a response with the same positive filled amount, the same
                        // status and a price within 1e-8 that also passes the balance tolerance
                        // check. With a zero filled amount this rule never applies, so an
                        // unchanged unfilled order is accepted again, though it then moves no
                        // holdings.
                        accepted = false;
                    }
                }
                if (accepted)
                {
                    // Example: stored fill 100 and pending 400, new fill 300 and pending 200 give
                    // newamount 200 and hangamount -200. TryUpdate replaces the record only if the
                    // stored value is still oldvalue, so a concurrent writer's change is not
                    // overwritten.
                    newamount = entrust.BusinessAmount - oldvalue.BusinessAmount;
                    hangamount = entrust.GetHangAmount() - oldvalue.GetHangAmount();
                    changetype = OptionGroupChangeType.Business;
                    this.EntrustInfos.TryUpdate(key, entrust, oldvalue);
                }
            }

            if (accepted)
            {
                // Holdings are adjusted only for accepted responses, and the response itself is
                // returned as the signal that the record changed.
                this.UpdateOptionHolders(entrust, newamount, hangamount, changetype);
                return entrust;
            }
            return null;
        }



        /// <summary>
        /// 更新组合持仓对象
        /// </summary>
        /// <param name="entrust"></param>
        private void UpdateOptionHolders(StockEntrustQueryResponse entrust, int newamount, int hangamount, OptionGroupChangeType changeType)
        {
            // Nothing changes unless there is a new fill or a change in pending quantity. For a
            // held stock, a buy adds the new fill to CurrentAmount; a sell subtracts it from
            // CurrentAmount and HoldAmount, and only when there is no new fill does it move
            // EnableAmount by the pending change and clamp the amounts.
            if (newamount > 0 || hangamount != 0)
            {
                StockHoldInfoQueryResponse ohitem;
                if (this.HoldInfos.TryGetValue(entrust.StockCode, out ohitem))
                {
                    if (entrust.EntrustBS == EntrustBS.Buy)
                    {
                        ohitem.CurrentAmount = ohitem.CurrentAmount + newamount;
                    }
                    else
                    {
                        ohitem.CurrentAmount = ohitem.CurrentAmount - newamount;
                        ohitem.HoldAmount = ohitem.HoldAmount - newamount;
                        if (newamount == 0)
                        {
                            // Example: EnableAmount 500, CurrentAmount 1000 and a sell whose
                            // pending quantity rose by 200 give EnableAmount 300. The clamps that
                            // follow leave 0 <= EnableAmount <= CurrentAmount and keep
                            // CurrentAmount and HoldAmount from going negative, but only on this
                            // no-fill sell path.
                            ohitem.EnableAmount = ohitem.EnableAmount - hangamount;
                            if (ohitem.EnableAmount > ohitem.CurrentAmount)
                            {
                                ohitem.EnableAmount = ohitem.CurrentAmount;
                            }

                            if (ohitem.EnableAmount < 0)
                            {
                                ohitem.EnableAmount = 0;
                            }


                            if (ohitem.CurrentAmount < 0)
                            {
                                ohitem.CurrentAmount = 0;
                            }
                            if (ohitem.HoldAmount < 0)
                            {
                                ohitem.HoldAmount = 0;
                            }
                        }
                    }
                }
                else
                {
                    // Without an existing holding, only a filled buy creates one, with held and
                    // current amounts and cost taken from this response and EnableAmount 0; sells
                    // and unfilled buys for an unheld stock change nothing.
                    if (entrust.BusinessAmount > 0 && entrust.EntrustBS == EntrustBS.Buy)
                    {
                        ohitem = new StockHoldInfoQueryResponse();
                        ohitem.StockCode = entrust.StockCode;
                        ohitem.HoldAmount = entrust.BusinessAmount;
                        ohitem.CurrentAmount = entrust.BusinessAmount;
                        ohitem.AvBuyPrice = entrust.BusinessPrice;
                        ohitem.CostBalance = entrust.BusinessBalance;
                        ohitem.CostPrice = entrust.BusinessPrice;
                        ohitem.EnableAmount = 0;
                        this.HoldInfos.TryAdd(entrust.StockCode, ohitem);
                    }
                }
            }
        }
    }
}
