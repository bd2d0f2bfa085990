using System;
using System.Collections.Generic;

namespace SELLAFEN
{
    /// <summary>
    /// 数据型服务接口
    /// </summary>
    public interface IDataApi
    {
        #region 标的类型相关接口
        /// <summary>
        /// 查询标的，指数类型
        /// </summary>
        List<ContractTypeQueryResponse> QueryIndexType();

        /// <summary>
        /// 查询上证50和商品期货标的
        /// </summary>
        List<ContractCodeQueryResponse> QueryContractCode();

        /// <summary>
        /// 查询上证50,300,500和300主,商品期货,股票的标的
        /// </summary>
        List<ContractCodeQueryResponse> QueryAllContractCode();
        #endregion

        #region ETF相关接口
        /// <summary>
        /// 查询ETF代码列表
        /// </summary>
        List<ETFCodeQueryResponse> QueryETFCode();

        /// <summary>
        /// 查询ETF详细信息 
        /// </summary>
        List<ETFDetailInfoResponse> QueryEtfDetail(ETFDetailInfoRequest eTF);
        #endregion

        #region 查询委托相关接口
        /// <summary>
        /// 查询证券委托 
        /// </summary>
        /// <param name="AccountID">账户ID</param>
        List<StockEntrustQueryResponse> QueryStockEntrust(string AccountID);

        /// <summary>
        /// 查询历史证券委托
        /// </summary>
        /// <param name="start">开始日期，格式如:20160831</param>
        /// <param name="end">结束日期，格式如:20160831</param>
        /// <param name="AccountID">账户</param>
        List<StockHistEntrustQueryResponse> QueryHistStockEntrust(int start, int end, string AccountID);

        /// <summary>
        /// 查询证券委托批次    
        /// </summary>
        /// <param name="BatchNo">批次号</param>
        /// <param name="EntrustNo">委托编号</param>
        List<StockEntrustQueryResponse> QueryStockEntrustByBatchNo(int? BatchNo = null, int? EntrustNo = null);

        /// <summary>
        /// 查询证券成交
        /// </summary>
        List<StockEntrustQueryResponse> QueryStockDeal(int EntrustNo);

        /// <summary>
        /// 查询证券持仓
        /// </summary>
        List<StockHoldInfoQueryResponse> QueryStockHold(string AccountID);

        /// <summary>
        /// Returns futures orders for one account.
        /// </summary>
        List<FutureEntrustQueryResponse> QueryFutureEntrust(string AccountID);

        /// <summary>
        /// 通过委托号查询委托
        /// </summary>
        FutureEntrustQueryResponse QueryFutureEntrustByEntrustNo(FutureQryEntrustRequest request);

        /// <summary>
        /// 查询期货持仓
        /// </summary>
        List<FutureHoldInfoQueryResponse> QueryFutureHold(string AccountID);

        /// <summary>
        /// Returns commodity futures contract codes.
        /// </summary>
        List<ContractCodeQueryResponse> QueryCommodityFuturesContract();
        #endregion

        #region 成交类相关接口
        /// <summary>
        /// 推送证券委托回报事件
        /// </summary>
        event SecuEntrustReturnEventHandler SecuEntrustReturn;

        /// <summary>
        /// 推送证券委托错误事件
        /// </summary>
        event SecuErrorEventHandler SecuErrorResponse;

        /// <summary>
        /// 推送期货委托回报事件
        /// </summary>
        event FutuEntrustReturnEventHandler FutuEntrustReturn;

        /// <summary>
        /// 推送期权委托回报事件
        /// </summary>
        event OptionEntrustReturnEventHandler OptionEntrustReturn;

        /// <summary>
        /// 关闭控件事件
        /// </summary>
        event ControlCloseHandler ControlClosed;
        #endregion

        #region 交易类相关接口

        #region 证券交易
        /// <summary>
        /// 普通证券委托
        /// </summary>
        StockEntrustResponse StockEntrust(StockEntrustRequest request);

        /// <summary>
        /// 普通证券委托撤单
        /// </summary>
        StockWithdrawResponse StockWithdrawEntrust(StockWithdrawEntrustRequest request);

        /// <summary>
        /// 组合普通证券批量委托
        /// </summary>
        /// <param name="ComStockEntrustSeriesNo">组合证券委托流水号</param>
        ComStockEntrustResponse ComStockBatchEntrust(List<StockEntrustRequest> OrderNormalStocks, int ComStockEntrustSeriesNo);

        /// <summary>
        /// 组合证券撤单
        /// </summary>
        ComStockWithdrawResponse ComStockWithdrawEntrust(List<StockWithdrawEntrustRequest> request);
        #endregion

        #region 期货交易
        /// <summary>
        /// 期货委托
        /// </summary>
        FutureEntrustResponse FutureEntrust(FutureEntrustRequest request);

        /// <summary>
        /// 期货委托撤单
        /// </summary>
        FutureWithdrawResponse FutureWithdrawEntrust(FutureWithdrawRequset requset);
        #endregion
          
        #region ETF申赎
        /// <summary>
        /// ETF申购
        /// </summary>
        ETFApplyResonse ETFApply(ETFApplyRequest requset);

        /// <summary>
        /// ETF赎回
        /// </summary>
        ETFRedeemResponse ETFRedeem(ETFRedeemRequest request);
        #endregion

        #region 资金查询
        /// <summary>
        /// 普通交易所账户可用现金查询
        /// </summary>
        FutureQryBalanceResponse QueryFutureBalance(string AccountID);

        /// <summary>
        /// 普通交易所账户资金余额查询
        /// </summary>
        StockQryBalanceResponse QueryStockBalance(string AccountID);
        #endregion

        #region 股票期权交易查询
        /// <summary>
        /// 股票期权交易指定行权通知
        /// </summary>
        List<OptionExeassignResponse> QueryOptionExeassigns(string AccountID);

        /// <summary>
        /// 股票异步委托
        /// </summary>
        /// <param name="request">委托信息</param>
        int StockEntrustAsync(StockEntrustRequest request);

        /// <summary>
        /// 股票异步撤单
        /// </summary>
        /// <param name="entrustNo">委托编号</param>
        int StockWithdrawAsync(int entrustNo);
        #endregion

        #region 股票期权交易查询
        /// <summary>
        /// 股票期权
        /// </summary>
        bool CheckAccount(OptionGroupAccountType type, bool needLogin = true);
        /// <summary>
        /// Returns the option code list.
        /// </summary>
        List<OptionCodeItem> QueryOptionCodes();

        /// <summary>
        /// 期权账户资金信息
        /// </summary>
        OptionAssetItem QueryOptionAsset(string account);

        /// <summary>
        /// 期权持仓信息
        /// </summary>
        List<OptionHoldItem> QueryOptionHolds(string account);

        /// <summary>
        /// 期权委托信息
        /// </summary>
        List<OptionEntrustItem> QueryOptionEntrusts(string account);

        /// <summary>
        /// 期权单独查询
        /// </summary>
        StockOptionEntrustResponse QueryOptioneEntrustByEntrustNo(int entrustNo);

        /// <summary>
        /// 期权委托信息
        /// </summary>
        StockOptionEntrustResponse StockOptionEntrust(StockOptionEntrustRequest entrust);

        /// <summary>
        /// 期权撤单信息
        /// </summary>
        StockOptionWithDrawResponse StockOptionWithdrawEntrust(StockOptionWithdrawRequest request);

        #endregion

        #endregion

        #region 时间相关接口
        /// <summary>
        /// 获取交易服务器时间
        /// </summary>
        DateTime GetTradeServiceTime();

        /// <summary>
        /// 获取行情服务器时间
        /// </summary>
        DateTime GetQuoteServiceTime();
        #endregion

        #region 本地保存接口
        /// <summary>
        /// Persists a JSON string keyed by account, module name and item name; Load reads back with
        /// the same three keys.
        /// </summary>
        void Save(string AccountID, string ModelName, string Name, string objectJson);

        /// <summary>
        /// T must be a reference type.
        /// </summary>
        T Load<T>(string AccountID, string ModelName, string Name) where T : class;
        #endregion

        /// <summary>
        /// 股票备兑锁定
        /// </summary>
        StockCoveredLockResponse StockCoveredLock(StockCoveredLockRequest request);

        /// <summary>
        /// 股票备兑可锁定数量查询
        /// </summary>
        StockCoveredAvalibleAmountQueryResponse StockCoveredAvalibleAmountQuery(StockCoveredAvalibleAmountQueryRequest request);

        /// <summary>
        /// 获取交易账户的股票期权可用张数
        /// </summary>
        OptionEnableAmountResponse OptionEnableAmountQuery(OptionEnableAmountRequest request);
    }
}
