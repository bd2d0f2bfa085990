using System;
using System.Collections.Generic;

namespace SELLAFEN.DataCenter
{
    /// <summary>
    /// Receives a callback when a holding changes. The direction is null where the holding has no
    /// futures direction, as with stocks.
    /// </summary>
    public interface IHoldNotify
    {
        void HoldChanged(string code, EntrustBS entrustBS, FuturesDirection? direction);
    }
    /// <summary>
    /// Single trading gateway for stocks, ETFs, futures and stock options. Callers query, place and
    /// cancel orders through it, and they receive holding and balance pushes through the Action
    /// properties.
    /// </summary>
    public interface ITradeApi
    {
        /// <summary>
        /// Registers an account with the gateway. This does not subscribe it for pushes;
        /// SubscribeAccount does that.
        /// </summary>
        void AddAccount(Account account);

        /// <summary>
        /// Binds each listener in the list to the given entrust number, keyed by the kind of key
        /// named by keyType.
        /// </summary>
        void AddSubscriber(string entrustNo, List<IUpdateResponse> Keys, EntrustKeyType entrustKeyType);
        /// <summary>
        /// Same as the list overload, for a single listener.
        /// </summary>
        void AddSubscriber(string entrustNo, IUpdateResponse Key, EntrustKeyType keyType);

        /// <summary>
        /// Supplies the data source the gateway uses.
        /// </summary>
        void SetDataApi(IDataApi dataApi);

        /// <summary>
        /// Registers a listener under an id at one subscriber level. CancelSubscriber removes it
        /// again, given the same id, key and level.
        /// </summary>
        void AddSubscriber(string id, IUpdateResponse key, SubscriberLevel level);
        /// <summary>
        /// Undoes AddSubscriber. The id, key and level should match the registration being removed.
        /// </summary>
        void CancelSubscriber(string id, IUpdateResponse key, SubscriberLevel level);

        /// <summary>
        /// Starts change notifications for the account. Pair each call with UnSubscribeAccount.
        /// </summary>
        void SubscribeAccount(Account account);

        /// <summary>
        /// Stops the notifications started by SubscribeAccount.
        /// </summary>
        void UnSubscribeAccount(Account account);

        /// <summary>
        /// Returns a batch number for the given key. The length is the size of the batch, such as
        /// the request count passed to ComStockEntrust.
        /// </summary>
        int GetBatchNo(int key,  int length);
        /// <summary>
        /// Returns the info monitor for the given account.
        /// </summary>
        InfoMonitor GetInfoMonitor(Account account);

        /// <summary>
        /// Saves a settings object under the account, model and name. Load reads it back with the
        /// same three keys and the same type T.
        /// </summary>
        void Save<T>(string AccountID, string ModelName, string Name, T objectJson) where T : class;
        /// <summary>
        /// Reads back an object stored by Save under the same three keys.
        /// </summary>
        T Load<T>(string AccountID, string ModelName, string Name) where T : class;

        /// <summary>
        /// IUV处理代码
        /// </summary>
        /// <param name="IuvProdCode"></param>
        /// <param name="IuvMarket"></param>
        /// <returns></returns>
        OrderCoder GetOrderCoder(string IuvProdCode, string IuvMarket);

        #region 期货属性及方法
        /// <summary>
        /// Pushed when one futures holding changes. It may be null when nobody listens, so check it
        /// before invoking.
        /// </summary>
        Action<FutureHoldInfoQueryResponse, Account> FutuHoldUpdate { get; set; }
        /// <summary>
        /// Pushed with the full futures holding list for an account.
        /// </summary>
        Action<List<FutureHoldInfoQueryResponse>, Account> AllFutuHoldUpdate { get; set; }

        /// <summary>
        /// Pushed when the futures balance of an account changes.
        /// </summary>
        Action<FutureQryBalanceResponse, Account> FutuBalanceUpdate { get; set; }
        /// <summary>
        /// ContractCode and AllContractCode keep the results of QueryContractCode and
        /// QueryAllContractCode, so the lists can be read again without a new query.
        /// </summary>
        List<ContractCodeQueryResponse> ContractCode { get; set; }
        List<ContractCodeQueryResponse> AllContractCode { get; set; }

        /// <summary>
        /// 期货委托下单
        /// </summary>
        /// <param name="stockEntrust"></param>
        /// <param name="account"></param>
        /// <param name="needRisk"></param>
        /// <returns></returns>
        FutureEntrustResponse FutuEntrust(FutureEntrustRequest stockEntrust, TriggerInfos account, bool needRisk = true);

        /// <summary>
        /// 期货撤单
        /// </summary>
        /// <param name="stockEntrust"></param>
        /// <param name="account"></param>
        /// <returns></returns>
        FutureWithdrawResponse FutureWithdraw(FutureWithdrawRequset stockEntrust, TriggerInfos account);

        /// <summary>
        /// 查询期货合约代码
        /// </summary>
        /// <returns></returns>
        List<ContractCodeQueryResponse> QueryContractCode();
        /// <summary>
        /// 查询所有合约代码
        /// </summary>
        /// <returns></returns>
        List<ContractCodeQueryResponse> QueryAllContractCode();

        /// <summary>
        /// 查询期货委托
        /// </summary>
        /// <param name="account"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        FutureEntrustQueryResponse QueryFutureEntrustByEntrustNo(Account account, FutureQryEntrustRequest request);


        /// <summary>
        /// 期货合约持仓
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        List<FutureHoldInfoQueryResponse> GetFutuHoldInfos(Account account, HashSet<string> CodesList = null);

        /// <summary>
        /// 获取委托列表
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        List<FutureEntrustQueryResponse> GetFutuEntrusts(Account account);
        /// <summary>
        /// 期货资金
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        FutureQryBalanceResponse QueryFutureBalance(Account account);

        /// <summary>
        /// 拆分持仓下单
        /// </summary>
        /// <param name="futuEntrust"></param>
        /// <param name="account"></param>
        /// <param name="isAiOpen"></param>
        /// <returns></returns>
        List<FutureEntrustResponse> SmartFutuEntrust(FutureEntrustRequest futuEntrust, TriggerInfos account, bool isAiOpen, bool NeedCheckHold = false);


        #endregion

        #region 个股期权属性及方法

        /// <summary>
        /// Pushed when the option asset of an account changes.
        /// </summary>
        Action<OptionAssetItem, Account> OptionBalanceUpdate { get; set; }

        /// <summary>
        /// 期权合约代码
        /// </summary>
        List<OptionCodeItem> StockOptionCodes { get; set; }


        /// <summary>
        /// 期权下单
        /// </summary>
        /// <param name="account"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        StockOptionEntrustResponse StockOptionEntrust(StockOptionEntrustRequest request, TriggerInfos account, bool needRisk = true);

        /// <summary>
        /// 期权撤单
        /// </summary>
        /// <param name="account"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        StockOptionWithDrawResponse StockOptionWithDraw(StockOptionWithdrawRequest request, TriggerInfos account);

        /// <summary>
        /// 查询期权代码
        /// </summary>
        /// <returns></returns>
        List<OptionCodeItem> QueryOptionCodes();

        /// <summary>
        /// 期权持仓
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        List<OptionHoldItem> GetOptionHoldInfos(Account account, HashSet<string> CodesList = null);
        /// <summary>
        /// 期权资金
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        OptionAssetItem GetOptionBalance(Account account);
        /// <summary>
        /// 获取期权委托列表
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        List<OptionEntrustItem> GetOptionEntrusts(Account account);
        /// <summary>
        /// 合约委托错讯息，使用全量时做替代
        /// </summary>
        /// <param name="account"></param>
        /// <param name="entrustNo"></param>
        /// <returns></returns>
        StockOptionEntrustResponse QueryOptioneEntrustByEntrustNo(Account account, Int32 entrustNo);

        /// <summary>
        /// 备兑锁券解券
        /// </summary>
        /// <param name="account"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        StockCoveredLockResponse StockCoveredLock(Account account, StockCoveredLockRequest request);

        /// <summary>
        /// 可备兑证券数量查询
        /// </summary>
        /// <param name="account"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        StockCoveredAvalibleAmountQueryResponse StockCoveredAvalibleAmountQuery(Account account, StockCoveredAvalibleAmountQueryRequest request);


        /// <summary>
        /// 期权可用数量查询
        /// </summary>
        /// <param name="account"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        OptionEnableAmountResponse OptionEnableAmountQuery(Account account, OptionEnableAmountRequest request);
        /// <summary>
        /// 行权分配指示查询
        /// </summary>
        /// <param name="AccountID"></param>
        /// <returns></returns>
        List<OptionExeassignResponse> QueryOptionExeassigns(string AccountID);

        #endregion

        #region 股票属性和方法

        /// <summary>
        /// 股票合约持仓
        /// </summary>
        /// <param name="account"></param>
        /// <param name="CodesList"></param>
        /// <returns></returns>
        List<StockHoldInfoQueryResponse> GetStockHoldInfos(Account account, HashSet<string> CodesList = null);

        /// <summary>
        /// Pushed when one stock holding changes.
        /// </summary>
        Action<StockHoldInfoQueryResponse, Account> StockHoldUpdate { get; set; }
        /// <summary>
        /// Pushed with the full stock holding list for an account.
        /// </summary>
        Action<List<StockHoldInfoQueryResponse>, Account> AllStockHoldUpdate { get; set; }
        /// <summary>
        /// 获取股票委托列表
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        List<StockEntrustQueryResponse> GetStockEntrustInfos(Account account);
        /// <summary>
        /// ETF 单个合约详情查询
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        ETFDetailInfoResponse GetETFDetailInfo(ETFDetailInfoRequest request);
        /// <summary>
        /// 查询ETF 合约
        /// </summary>
        /// <returns></returns>
        List<ETFCodeQueryResponse> QueryETFCode();
        /// <summary>
        /// Pushed when the stock balance of an account changes.
        /// </summary>
        Action<StockQryBalanceResponse, Account> StockBalanceUpdate { get; set; }
        /// <summary>
        /// 股票委托下单
        /// </summary>
        /// <param name="stockEntrust"></param>
        /// <param name="account"></param>
        /// <param name="needRisk"></param>
        /// <returns></returns>
        StockEntrustResponse StockEntrust(StockEntrustRequest stockEntrust, TriggerInfos account, bool needRisk = true);

        /// <summary>
        /// 股票异步委托下单
        /// </summary>
        /// <param name="stockEntrust"></param>
        /// <param name="account"></param>
        /// <param name="needRisk"></param>
        /// <param name="response"></param>
        void StockEntrustAsyc(StockEntrustRequest stockEntrust, TriggerInfos account, bool needRisk = true, Action<StockEntrustResponse> response = null);
        /// <summary>
        /// 股票组合委托下单
        /// </summary>
        /// <param name="stockEntrust"></param>
        /// <param name="account"></param>
        /// <param name="needRisk"></param>
        /// <returns></returns>
        ComStockEntrustResponse ComStockEntrust(List<StockEntrustRequest> stockEntrust, int BatchNo, TriggerInfos account, bool needRisk = true);
        /// <summary>
        /// 股票撤单
        /// </summary>
        /// <param name="request"></param>
        /// <param name="triggerInfo"></param>
        /// <returns></returns>
        StockWithdrawResponse StockWithdraw(StockWithdrawEntrustRequest request, TriggerInfos triggerInfo);

        /// <summary>
        /// 股票异步撤单
        /// </summary>
        /// <param name="EntrustNo"></param>
        /// <param name="triggerInfo"></param>
        /// <param name="response"></param>
        void StockWithdrawAsyc(StockWithdrawEntrustRequest EntrustNo, TriggerInfos triggerInfo, Action<StockWithdrawResponse> response = null);

        /// <summary>
        /// 申购赎回
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        ETFApplyResonse ETFApply(ETFApplyRequest request, TriggerInfos triggerInfo);

        /// <summary>
        /// 赎回
        /// </summary>
        /// <param name="request"></param>
        /// <param name="triggerInfo"></param>
        /// <returns></returns>
        ETFRedeemResponse ETFRedeem(ETFRedeemRequest request, TriggerInfos triggerInfo);


        /// <summary>
        /// 股票资金
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        StockQryBalanceResponse QueryStockBalance(Account account);

        /// <summary>
        /// 历史委托查询
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        List<StockHistEntrustQueryResponse> QueryHistStockEntrust(Int32 startDate, Int32 EndDate, Account account);

        #endregion


        /// <summary>
        /// Returns the stored response for a key within an account. The isManual flag marks a
        /// request made by the user rather than an automatic one.
        /// </summary>
        QueryResponse GetResponse(string key, Account account, bool isManual = false);
    }

    /// <summary>
    /// Scope of a subscription, from the widest to the narrowest. The member names are keys of
    /// registrations made through AddSubscriber, so renaming or reordering them changes those keys.
    /// </summary>
    public enum SubscriberLevel
    {
        All,
        Account,
        Model,
        Stragtegy,
        Trigger,
        // Names the trading modules pass to AddSubscriber/CancelSubscriber (034, 037, 039).
        Low,
        Normal,
        Middle,
        SuperHigh
    }
}
