/*
 * Defines the base trading connection: virtual request, query and subscription methods that each
 * take a request object and usually a callback and return an int, plus connection-state getters,
 * Init and Release, and three connection events. Every body here is a default. Subscribe and the
 * request, query and certificate methods return -841701 without invoking their callback. The other
 * Subscribe variants, Init and Release return 0, the status getters report Disconnected or null,
 * and GetApiErrorMsg returns an empty string. A concrete connection derives from this class and
 * overrides only the members it serves, so a member it leaves alone answers with these defaults.
 * No member here reads or writes User, CodeCount or CombiCodeCount, and no code here raises the
 * three events.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Generic;

namespace Prironor.Api.TradeApi.Api
{
    /// <summary>
    /// Abstract only so it cannot be created directly; it declares no abstract members, so a
    /// derived class compiles without overriding anything and inherits every default below, and
    /// ClientTradeApiMgr stores each derived connection through this type.
    /// </summary>
    public abstract class ClientTradeApi
    {
        /// <summary>
        /// 客户普通
        /// </summary>
        protected UserBase User { get; set; }

        /// <summary>
        /// 获取连接状态
        /// </summary>
        /// <returns></returns>
        public virtual ApiStatus GetConnectStatus()
        {
            // Default link state when a derived class does not report its own, so callers gating
            // on ApiStatus see Disconnected rather than an error or exception.
            return ApiStatus.Disconnected;
        }

        /// <summary>
        /// 获取连接状态
        /// </summary>
        /// <returns></returns>
        public virtual ConnectStatus GetStatus()
        {
            // Returns null, not an empty ConnectStatus, so a caller that reads fields of the
            // result must null-check it for any connection that does not override this method.
            return null;
        }

        /// <summary>
        /// 初始化配置
        /// </summary>
        public virtual int Init(string Pincode = "", bool IsGmInit = false)
        {
            // Ignores Pincode and IsGmInit and reports 0; both parameters have defaults, so
            // callers may omit them and get an empty Pincode and IsGmInit false.
            return 0;
        }

        /// <summary>
        /// 释放配置
        /// </summary>
        public virtual int Release()
        {
            // Returns 0 with nothing to free. ClientTradeApiMgr.ReleaseApi invokes this inside
            // Task.Factory.StartNew, so an override runs on a thread-pool thread, not on the
            // thread that asked for the release.
            return 0;
        }
        /// <summary>
        /// 初始化api通知
        /// </summary>
        public virtual event Action<ConnectStatus> OnConnected;

        /// <summary>
        /// api断开通知
        /// </summary>
        public virtual event Action<ConnectStatus> OnDisconnected;

        /// <summary>
        /// 心跳回调
        /// </summary>
        public virtual event Action<ConnectStatus> OnHeartCalled;

        /// <summary>
        /// 组合合约代码成功增加的数量
        /// </summary>
        public int CombiCodeCount { get; set; }

        /// <summary>
        /// 代码成功增加的数量
        /// </summary>
        public int CodeCount { get; set; }

        /// <summary>
        /// 认证
        /// </summary>
        public virtual int ReqAuthenticate(ReqAuthenticateField req, Action<RspAuthenticateField, bool> callback)
        {
            // The first of many requests sharing this default: nothing is sent, the callback is
            // never invoked and -841701 comes back at once, so a caller that waits for its
            // callback must also check this return value or it gets no reply at all.
            return -841701;
        }
   

        /// <summary>
        /// 登录
        /// </summary>
        public virtual int ReqLogin(ReqLoginField req, Action<RspLogin, bool> callback)
        {
            // Like ReqAuthenticate, the callback takes the response plus a bool; the base never
            // produces either, so what that bool means is set entirely by the overriding
            // connection.
            return -841701;
        }


        /// <summary>
        /// 退出登录
        /// </summary>
        public virtual int ReqLogout()
        {
            // Takes no request and no callback, so the int returned here is the only result a
            // caller ever receives from a logout.
            return -841701;
        }

        /// <summary>
        /// 请求投资者信息
        /// </summary>
        public virtual int ReqInvestorInfo(int requestID, Action<RspQryInvestorInfo> callback)
        {
            // Unlike most requests, the caller supplies requestID itself and the callback has no
            // bool argument; the base ignores both and returns -841701.
            return -841701;
        }

        /// <summary>
        /// 更新密码
        /// </summary>
        public virtual int ClientPwdMod(ReqClientPwdMod req, Action<RspClientPwdMod, bool> callback)
        {
            // Nothing is sent on this default path, so a stored password stays as it was and the
            // callback never fires.
            return -841701;
        }

        /// <summary>
        /// 可开手数查询
        /// </summary>
        public virtual int ReqCheckAmount(ReqCheckAmountField req, Action<RspCheckAmount, bool> callback)
        {
            // Same default as the other queries: -841701, with the callback never invoked.
            return -841701;
        }

        /// <summary>
        /// 检查合约
        /// </summary>
        public virtual int ReqCheckCode(ReqCheckCodeField req, Action<RspCheckCode, bool> callback)
        {
            // Same default; a caller validating a contract before ordering receives only -841701
            // and no RspCheckCode.
            return -841701;
        }

        /// <summary>
        /// 期货资金查询
        /// </summary>
        public virtual int QryFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
        {
            // QryFund has three overloads that differ only in the callback's response type,
            // futures, securities and speed fund records. The compiler picks one from the
            // callback's parameter types, so a lambda with untyped parameters is ambiguous unless
            // its body compiles against just one response type; naming the parameter type avoids
            // this.
            return -841701;
        }

        /// <summary>
        /// 股票期权资金查询
        /// </summary>
        public virtual int QryMainAccountFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
        {
            // Reports through RspFutuQryFund, the same response type as the futures QryFund
            // overload, yet it is a separate method and needs its own override.
            return -841701;
        }

        /// <summary>
        /// 证券资金查询
        /// </summary>
        public virtual int QryFund(ReqQryField req, Action<RspSecuQryFund, bool> callback)
        {
            // Securities overload of QryFund. Overriding one overload does not override the
            // others, so a connection serving only securities funds still returns -841701 for the
            // futures and speed variants.
            return -841701;
        }

        /// <summary>
        /// 速度资金查询
        /// </summary>
        public virtual int QryFund(ReqQryField req, Action<SpeedRspQryTradingAccountField, bool> callback)
        {
            // Speed-record overload of QryFund, with the same -841701 default as its two siblings.
            return -841701;
        }

        /// <summary>
        /// 持仓查询
        /// </summary>
        public virtual int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
        {
            // Same default for the holdings query; no RspQryHold is delivered.
            return -841701;
        }

        /// <summary>
        /// 组合信息查询
        /// </summary>
        public virtual int QryStrategyInfo(ReqStrategyInfo req, Action<RspStrategy, bool> callback)
        {
            // Shares its request and callback types with QryAvailableStrategyInfo, but the two are
            // separate virtual methods, so each must be overridden on its own.
            return -841701;
        }

        /// <summary>
        /// 可平组合信息查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public virtual int QryAvailableStrategyInfo(ReqStrategyInfo req, Action<RspStrategy, bool> callback)
        {
            // Same types as QryStrategyInfo and the same -841701 default.
            return -841701;
        }

        /// <summary>
        /// 组合持仓查询
        /// </summary>
        public virtual int QryStrategyHold(ReqQryField req, Action<RspStrategyHold, bool> callback)
        {
            // Same default for combination holdings.
            return -841701;
        }

        /// <summary>
        /// 当日委托查询
        /// </summary>
        public virtual int QryOrder(ReqQryField req, Action<RspQryOrder, bool> callback)
        {
            // Same default for today's orders.
            return -841701;
        }

        /// <summary>
        /// 当日成交查询
        /// </summary>
        public virtual int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
        {
            // Same default for today's trades.
            return -841701;
        }

        /// <summary>
        /// Reports through Action&lt;RspQryHQSnapshot, bool&gt;, as do QryCodeQuote,
        /// QryFutuCombineCode and QryCombineCodeQuote, so one handler can be passed to all four,
        /// though each still needs its own override to deliver anything.
        /// </summary>
        public virtual int QryCodeInfo(ReqCodeInfoField req, Action<RspQryHQSnapshot, bool> callback)
        {
            // Same -841701 default with no callback.
            return -841701;
        }

        /// <summary>
        /// 新单委托
        /// </summary>
        public virtual int ReqEntrust(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            // ReqEntrust, ReqOrderInsert and EntrustChange all take ReqEntrustField and answer
            // through RspEntrust; a connection may override any subset, and the rest keep
            // returning -841701.
            return -841701;
        }

        /// <summary>
        /// 新单委托(组合期权)
        /// </summary>
        public virtual int ReqOrderInsert(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            // Same request and response types as ReqEntrust, kept as a separate entry point with
            // its own default.
            return -841701;
        }

        /// <summary>
        /// 撤销委托
        /// </summary>
        public virtual int ReqWithdraw(ReqWithdrawField req, Action<RspWithdraw, bool> callback)
        {
            // Same default: no withdrawal is sent and no RspWithdraw arrives.
            return -841701;
        }

        /// <summary>
        /// 历史委托查询
        /// </summary>
        public virtual int QryHisOrder(ReqHisOrderField req, Action<RspHisOrder, bool> callback)
        {
            // Same default for historical orders.
            return -841701;
        }

        /// <summary>
        /// 历史成交查询
        /// </summary>
        public virtual int QryHisTrade(ReqHisTradeField req, Action<RspHisTrade, bool> callback)
        {
            // Same default for historical trades.
            return -841701;
        }

        /// <summary>
        /// 历史资金查询
        /// </summary>
        public virtual int QryHisTransfer(ReqHisTransferQry req, Action<RspHisTransfer, bool> callback)
        {
            // Same default for historical transfers.
            return -841701;
        }

        /// <summary>
        /// 行情查询
        /// </summary>
        public virtual int QryCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            // Snapshot query sharing its callback type with QryCodeInfo; same -841701 default.
            return -841701;
        }

        /// <summary>
        /// 银期转账
        /// </summary>
        public virtual int ReqBankTransfer(ReqBankTransfer req, Action<RspBankTransfer, bool> callback)
        {
            // Same default: no transfer is started, so no funds move on this path.
            return -841701;
        }

        /// <summary>
        /// 系统管理员登录
        /// </summary>
        public virtual int ReqSysLogin(ReqSysLogin req, Action<RspSysLogin, bool> callback)
        {
            // Same default for the administrator login.
            return -841701;
        }

        /// <summary>
        /// 期货交易所查询
        /// </summary>
        public virtual int ReqExchangeQry(ReqExchangeQry req, Action<RspFutuExchangeQry, bool> callback)
        {
            // Same default for the exchange list.
            return -841701;
        }


        /// <summary>
        /// 客户结算单查询
        /// </summary>
        public virtual int ReqBillInfoQry(ReqBillInfoQry req, Action<RspBillInfoQry, bool> callback)
        {
            // Same default for settlement statement queries.
            return -841701;
        }

        /// <summary>
        /// 客户结算单确认
        /// </summary>
        public virtual int ReqBillInfoConfirm(ReqBillInfoConfirm req, Action<RspBillInfoConfirm, bool> callback)
        {
            // Same default; a confirmation made through a connection that does not override this
            // is never sent.
            return -841701;
        }

        /// <summary>
        /// 客户通知查询
        /// </summary>
        public virtual int QryClientNotice(ReqClientNotice req, Action<RspClientNotice, bool> callback)
        {
            // Same default for notice queries.
            return -841701;
        }

        /// <summary>
        /// 报价查询
        /// </summary>
        public virtual int ReqQryQuote(ReqQryQuoteField req, Action<RspQryQuoteField, bool> callback)
        {
            // Same default for quote queries.
            return -841701;
        }

        /// <summary>
        /// 订阅
        /// 注意在onConnect之后订阅
        /// </summary>
        public virtual int Subscribe(Action<PushOrderRtn> orderRtn,
            Action<PushTradeRtn> tradeRtn,
            Action<RspExchangeStatus> exchStatusRtn,
            Action<RspClientNotice> noticeRtn)
        {
            // Unlike SubscribeEx, SubscribeRisk, SubscribeFundTransfer, SubscribeInstruct and
            // SubscribeOpt, which return 0 by default, this returns -841701. A caller treating
            // nonzero as failure therefore sees base Subscribe fail while the other subscriptions
            // report 0, although none of them keeps its handlers.
            return -841701;
        }
      
        /// <summary>
        /// 组合合约查询
        /// </summary>
        public virtual int QryFutuCombineCode(ReqCombineCodeQry req, Action<RspQryHQSnapshot, bool> callback)
        {
            // Combination contract lookup reporting through the shared snapshot callback type;
            // same default.
            return -841701;
        }

        /// <summary>
        /// 组合合约行情查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public virtual int QryCombineCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            // Same snapshot callback type and the same -841701 default.
            return -841701;
        }

        /// <summary>
        /// 入出金交易
        /// </summary>
        public virtual int ReqFunddDrawer(ReqFundDrawer req, Action<RspFundDrawer, bool> callback)
        {
            // Same default; no deposit or withdrawal is made.
            return -841701;
        }

        /// <summary>
        /// 期权资金查询
        /// </summary>
        public virtual int ReqOptFundQry(ReqOptFundQry req, Action<RspOptFundQry, bool> callback)
        {
            // Same default for option funds.
            return -841701;
        }

        /// <summary>
        /// 申请/执行/获配委托
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public virtual int ReqExecOrderInsert(ReqExecOrderInsert req, Action<RspExerciseOrderInsertField, bool> callback)
        {
            // Same default; no exercise order is placed.
            return -841701;
        }

        /// <summary>
        /// 执行指令撤单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public virtual int ReqExecOrderAction(ReqExerciseOrderActionField req, Action<RspExerciseOrderActionField, bool> callback)
        {
            // Same default for cancelling an exercise order.
            return -841701;
        }

        /// <summary>
        /// 执行指令查询
        /// </summary>
        public virtual int ReqQryExercise(ReqExpireSerialQry req, Action<RspExpireSerialQry, bool> callback)
        {
            // Same default for exercise queries.
            return -841701;
        }

        /// <summary>
        /// 做市商询价录入
        /// </summary>
        public virtual int ReqForQuoteInsert(ReqForQuoteInsert req, Action<RspFutuForQuoteInsert, bool> callback)
        {
            // Same default for quote requests.
            return -841701;
        }

        /// <summary>
        /// 报价录入
        /// </summary>
        public virtual int ReqQuoteInsert(ReqQuoteInsert req, Action<RspQuoteInsert, bool> callback)
        {
            // Same default for quote entry.
            return -841701;
        }

        /// <summary>
        /// 报价操作
        /// </summary>
        public virtual int ReqQuoteAction(ReqQuoteAction req, Action<RspQuoteAction, bool> callback)
        {
            // Same default for quote actions.
            return -841701;
        }

        /// <summary>
        /// 报价查询
        /// </summary>
        public virtual int ReqQuoteQry(ReqQuoteQry req, Action<RspFutuQuoteQry, bool> callback)
        {
            // Same default for the quote query.
            return -841701;
        }

        /// <summary>
        /// 批量委托
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public virtual int BatchEntrust(ReqBatchEntrust req, Action<RspBatchEntrust, bool> callback)
        {
            // Same default; none of the orders in the batch is sent and the callback never fires.
            return -841701;
        }

        /// <summary>
        /// 持仓明细查询
        /// </summary>
        public virtual int QryHoldDetail(ReqQryHoldDetail req, Action<RspFutuQryHoldDetail, bool> callback)
        {
            // Same default for holding details.
            return -841701;
        }

        /// <summary>
        /// 保证金查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public virtual int QryFutuMarginInfo(ReqQryMarginInfo req, Action<RspFutuQryMarginInfo, bool> callback)
        {
            // Same default for margin queries.
            return -841701;
        }

        /// <summary>
        /// 手续费查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public virtual int QryFutuAccountFares(ReqAccountFares req, Action<RspFutuAccountFares, bool> callback)
        {
            // Same default for fee queries.
            return -841701;
        }

        /// <summary>
        /// 相关委托方式查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public virtual int ClientEntrustwayQry(ReqClientEntrustwayQry req, Action<RspFutuClientEntrustwayQry, bool> callback)
        {
            // Same default for order-channel queries.
            return -841701;
        }

        /// <summary>
        /// 银期转帐
        /// </summary>
        public virtual int ReqBanktransferQry(ReqBanktransferQry req, Action<RspBanktransferQry, bool> callback)
        {
            // Same default for bank transfer queries.
            return -841701;
        }

        /// <summary>
        /// 银期转账总金额查询
        /// </summary>
        public virtual int ReqAmtQry(ReqamtQry req, Action<RspamtQry, bool> callback)
        {
            // Same default for transfer totals.
            return -841701;
        }

        /// <summary>
        /// 客户银行账号查询
        /// </summary>
        public virtual int ReqClientBankAccountQry(ReqClientBankacctQry req, Action<RspClientBankacctQry, bool> callback)
        {
            // Same default for bank account queries.
            return -841701;
        }

        /// <summary>
        /// 清算流水查询
        /// </summary>
        public virtual int ReqJourQry(ReqjourQry req, Action<RspjourQry, bool> callback)
        {
            // Same default for clearing records.
            return -841701;
        }

        /// <summary>
        /// 客户综合查询
        /// </summary>
        public virtual int ReqClientInfoQry(ReqClientInfoQry req, Action<RspFutuClientAllQry, bool> callback)
        {
            // Same default for the combined client query.
            return -841701;
        }

        /// <summary>
        /// 汇率查询
        /// </summary>
        public virtual int ReqExchangeRateQry(ReqExchangeRateQry req, Action<RspFutuExchangeRateQry, bool> callback)
        {
            // Same default for exchange rates.
            return -841701;
        }

        /// <summary>
        /// 设置登录日志
        /// </summary>
        public virtual int ReqLoginLogInsert(ReqLoginLogInsert req, Action<RspFutuLoginLogInsert, bool> callback)
        {
            // Same default; no login log entry is written.
            return -841701;
        }

        /// <summary>
        /// 实时清算流水查询
        /// </summary>
        public virtual int ReqHisRealjourQry(ReqHisRealjourQry req, Action<RspFutuHisRealjourQry, bool> callback)
        {
            // Same default for real-time clearing records.
            return -841701;
        }

        /// <summary>
        /// 交易所时间查询
        /// </summary>
        public virtual int ReqExchangeTimeQry(ReqExchangeTimeQry req, Action<RspFutuExchangeTimeQry, bool> callback)
        {
            // Same default for exchange times.
            return -841701;
        }

        /// <summary>
        /// 请求查询资金账户密钥
        /// </summary>
        public virtual int ReqCFMMCTradingAccountKeyQry(ReqCFMMCTradingAccountKeyQry req, Action<RspCFMMCTradingAccountKeyQry, bool> callback)
        {
            // Same default for the account key query.
            return -841701;
        }

        /// <summary>
        /// 客户密码校验
        /// </summary>
        public virtual int ReqCheckPassword(ReqCheckPassword req, Action<RspCheckPassword, bool> callback)
        {
            // Same default; no password check is performed, so a caller must not read -841701 as a
            // match or a mismatch.
            return -841701;
        }

        /// <summary>
        /// 交易编码查询
        /// </summary>
        public virtual int ReqTradingCodeQry(ReqTradingCodeQry req, Action<RspFutuTradingCodeQry, bool> callback)
        {
            // Same default for trading codes.
            return -841701;
        }

        /// <summary>
        /// 银行卡信息查询
        /// </summary>
        public virtual int ReqBankInfoQry(ReqBankinfoQry req, Action<RspBankinfoQry, bool> cb)
        {
            // Same default; the callback parameter is named cb here, which matters only to callers
            // passing it by name.
            return -841701;
        }

        /// <summary>
        /// 检查组合合约
        /// </summary>
        public virtual int ReqCheckCombineCode(ReqCheckCombineCode req, Action<RspCheckCombineCode, bool> callback)
        {
            // Same default for combination contract checks.
            return -841701;
        }

        /// <summary>
        /// 查询最大报单数量
        /// </summary>
        public virtual int ReqCombMaxOrderVolumeGet(ReqCombMaxOrderVolumeGet req, Action<RspFutuCombMaxOrderVolumeGet, bool> callback)
        {
            // Same default for maximum order volume.
            return -841701;
        }

        /// <summary>
        /// 系统前置信息查询
        /// </summary>
        public virtual int ReqSysInfoQry(ReqSysinfoQry req, Action<RspFutuSysinfoQry, bool> callback)
        {
            // Same default for front-end system info.
            return -841701;
        }

        /// <summary>
        /// 原始持仓查询
        /// </summary>
        public virtual int ReqInvestorpositioninitQry(ReqBeginningHoldQry req, Action<RspFutuInvestorpositioninitQry, bool> callback)
        {
            // Same default for opening holdings.
            return -841701;
        }

        /// <summary>
        /// 组合持仓查询
        /// </summary>
        public virtual int ReqCombActionInstrument(ReqCombActionInstrumentField req, Action<RspQryCombActionInstrumentField, bool> callback)
        {
            // Same default for combination instrument queries.
            return -841701;
        }

        /// <summary>
        /// 历史资金查询
        /// </summary>
        public virtual int ReqHisTradingAccountQry(ReqHisTradingAccountQry req, Action<RspFutuHisTradingAccountQry, bool> callback)
        {
            // Same default for historical account funds.
            return -841701;
        }

        /// <summary>
        /// 报价的时候优先报价合约查询
        /// </summary>
        public virtual int ReqHighSidePrefercodeQry(ReqHighSidePreferFutucodeQry req, Action<RspHighSidePreferFutucodeQry, bool> callback)
        {
            // Same default for preferred quote contracts.
            return -841701;
        }

        /// <summary>
        /// 系统参数查询
        /// </summary>
        public virtual int ReqSysConfigQry(ReqSysConfigQry req, Action<RspFutuSysConfigQry, bool> callback)
        {
            // Same default for system parameters.
            return -841701;
        }

        /// <summary>
        /// 交易所状态查询
        /// </summary>
        public virtual int ReqExchangeStatusQry(ReqExchangeStatusQry req, Action<RspFutuExchangeStatusQry, bool> callback)
        {
            // Same default for exchange status queries.
            return -841701;
        }

        /// <summary>
        /// 当日分钟负载查询
        /// </summary>
        public virtual int ReqFensMinloadsQry(ReqFensMinloadsQry req, Action<RspFutuFensMinloadsQry, bool> callback)
        {
            // Same default for per-minute load queries.
            return -841701;
        }

        /// <summary>
        /// 历史清算流水查询
        /// </summary>
        public virtual int ReqHisjourQry(ReqHisjourQry req, Action<RspFutuHisjourQry, bool> callback)
        {
            // Same default for historical clearing records.
            return -841701;
        }

        /// <summary>
        /// 换汇操作
        /// </summary>
        public virtual int ReqSwapAction(ReqSwapAction req, Action<RspSwapAction, bool> callback)
        {
            // Same default; no currency swap is placed.
            return -841701;
        }

        /// <summary>
        /// 换汇查询
        /// </summary>
        public virtual int ReqSwapQry(ReqSwapQry req, Action<RspSwapQry, bool> callback)
        {
            // Same default for swap queries.
            return -841701;
        }

        /// <summary>
        /// 换汇撤单
        /// </summary>
        public virtual int ReqSwapCancel(RspSwapCancel req, Action<RspSwapCancel, bool> callback)
        {
            // Same default; the request parameter is typed RspSwapCancel, the same type the
            // callback receives.
            return -841701;
        }

        /// <summary>
        /// 申请组合合约
        /// </summary>
        public virtual int ReqCombActionInsert(ReqCombActionInsertField req, Action<RspCombActionInsertField, bool> callback)
        {
            // Same default; no combination is requested.
            return -841701;
        }

        /// <summary>
        /// 查询合约申请
        /// </summary>
        public virtual int ReqQryCombAction(ReqQryCombActionField req, Action<RspQryCombActionField, bool> callback)
        {
            // Same default for combination request queries.
            return -841701;
        }

        /// <summary>
        /// 查询套利组合占用保证金
        /// </summary>
        public virtual int ReqQryCombVolume(ReqQryCombVolumeField req, Action<RspQryCombVolumeField, bool> callback)
        {
            // Same default for combination margin queries.
            return -841701;
        }

        /// <summary>
        /// 铺锁
        /// </summary>
        public virtual int ReqLockInsert(ReqLockInsertField req, Action<RspLockInsertField, bool> callback)
        {
            // Same default; no lock is placed.
            return -841701;
        }

        /// <summary>
        /// 查询锁仓占用保证金
        /// </summary>
        public virtual int ReqQryLockVolume(ReqQryLockVolumeField req, Action<RspQryLockVolumeField, bool> callback)
        {
            // Same default for lock margin queries.
            return -841701;
        }

        /// <summary>
        /// 锁仓单查询
        /// </summary>
        public virtual int ReqQryLock(ReqQryLockField req, Action<RspQryLockField, bool> callback)
        {
            // Same default for lock queries.
            return -841701;
        }

        /// <summary>
        /// 备兑单查询
        /// </summary>
        public virtual int ReqQryCoveredShort(ReqQryCoveredShortField req, Action<RspQryCoveredShortField, bool> callback)
        {
            // Same default for covered position queries.
            return -841701;
        }

        /// <summary>
        /// 执行分配查询
        /// </summary>
        public virtual int ReqQryExerciseAssign(ReqQryExerciseAssignField req, Action<RspQryExerciseAssignField, bool> callback)
        {
            // Same default for exercise assignment queries.
            return -841701;
        }

        /// <summary>
        /// 执行业务查询
        /// </summary>
        public virtual int ReqQueryExerciseVolume(ReqQueryExerciseVolumeField req, Action<RspQueryExerciseVolumeField, bool> callback)
        {
            // Same default for exercise volume queries.
            return -841701;
        }

        /// <summary>
        /// 持仓组合明细查询
        /// </summary>
        public virtual int ReqQryPositionCombineDetail(ReqQryPositionCombineDetailField req, Action<RspQryPositionCombineDetailField, bool> callback)
        {
            // Same default for combination holding details.
            return -841701;
        }

        /// <summary>
        /// 跨中心资金转账(指令)
        /// </summary>
        public virtual int ReqMultiCenterFundTrans(ReqMultiCenterFundTransField req, Action<RspMultiCenterFundTransField, bool> callback)
        {
            // Same default; no cross-center transfer is sent.
            return -841701;
        }

        /// <summary>
        /// 跨中心资金转账错误
        /// </summary>
        public virtual int ReqFundTrans(ReqFundTransField req, Action<RspFundTransField, bool> callback)
        {
            // Same default for cross-center transfers.
            return -841701;
        }

        /// <summary>
        /// 跨中心资金转账查询
        /// </summary>
        public virtual int ReqQryFundTrans(ReqQryFundTransField req, Action<RspQryFundTransField, bool> callback)
        {
            // Same default for cross-center transfer queries.
            return -841701;
        }

        /// <summary>
        /// 期权垂直持仓组合合约查询
        /// </summary>
        public virtual int ReqQryOptUnderly(ReqQryOptUnderlyField req, Action<RspQryOptUnderlyField, bool> callback)
        {
            // Same default for option underlying combinations.
            return -841701;
        }

        /// <summary>
        /// 详细权利仓对冲平仓线下设定
        /// </summary>
        public virtual int ReqOptOffsetSet(ReqOptOffsetSet req, Action<RspOptOffsetSet, bool> callback)
        {
            // Same default; no offset setting is stored.
            return -841701;
        }

        /// <summary>
        /// 详细权利仓对冲平仓操作
        /// </summary>
        public virtual int ReqOptOffsetAction(ReqOptOffsetAction req, Action<RspOptOffsetAction, bool> callback)
        {
            // Same default; no offset action is taken.
            return -841701;
        }

        /// <summary>
        /// 执行对冲结果查询
        /// </summary>
        public virtual int ReqOptOffsetResultQry(ReqOptOffsetResultQry req, Action<RspOptOffsetResultQry, bool> callback)
        {
            // Same default for offset results.
            return -841701;
        }

        /// <summary>
        /// 对冲平仓设置查询
        /// </summary>
        public virtual int ReqOptOffsetSerialQry(ReqOptOffsetSerialQry req, Action<RspOptOffsetSerialQry, bool> callback)
        {
            // Same default for offset setting queries.
            return -841701;
        }

        /// <summary>
        /// 深度行情
        /// </summary>
        public virtual int ReqQrySecuDepthMarket(ReqQrySecuDepthMarketField req, Action<RspQrySecuDepthMarketField, bool> callback)
        {
            // Same default for depth quotes.
            return -841701;
        }

        /// <summary>
        ///订阅组合相关
        /// </summary>
        public virtual int SubscribeEx(
            Action<RspCombActionField> RtnCombActionField,
            Action<RspExpireSerialQry> RtnExerciseField,
            Action<RspQryLockField> RtnLockField,
            Action<PushQuoteField> QryQuoteRtn = null)
        {
            // Returns 0 but keeps none of the four handlers, so no combination, exercise, lock or
            // quote push reaches them; QryQuoteRtn defaults to null, so callers may leave it out.
            return 0;
        }

        /// <summary>
        /// 订阅
        /// 注意在onConnect之后订阅
        /// </summary>
        public virtual int SubscribeRisk(Action<PushRiskRtn> riskRtn)
        {
            // Returns 0 and drops riskRtn, so nothing is pushed to it unless a derived class
            // overrides this method.
            return 0;
        }

        /// <summary>
        /// 订阅
        /// 注意在onConnect之后订阅
        /// </summary>
        public virtual int SubscribeFundTransfer(Action<PushFundTransfer> fundTransferRtn)
        {
            // Returns 0 and drops fundTransferRtn in the same way.
            return 0;
        }

        /// <summary>
        /// 订阅指令推送（期货 10018）
        /// </summary>
        public virtual int SubscribeInstruct(Action<RspInstruct> instructRtn)
        {
            // Returns 0 by default: only the UFX futures connection carries instructions.
            return 0;
        }

        /// <summary>
        /// 订阅详细权利仓对冲平仓结果回报
        /// </summary>
        public virtual int SubscribeOpt(Action<RspOptOffsetSerialQry> OPtOffsetRtnField)
        {
            // Returns 0 and drops the offset result handler in the same way.
            return 0;
        }

        /// <summary>
        /// 交易单元查询
        /// </summary>
        public virtual int QryTradeUnit(ReqTradeUnit req, Action<RspTradeUnit, bool> callback)
        {
            // Same -841701 default for trading units.
            return -841701;
        }


        /// <summary>
        /// 可用账户持仓查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public virtual int QryEnableAccount(ReqQryEnableAccount req, Action<RspQryEnableAccount, bool> callback)
        {
            // Same default for available account holdings.
            return -841701;
        }

        /// <summary>
        /// 查询下单限制
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public virtual int ReqQryOperatorLimit(ReqOperatorLimitQry req, Action<RspOperatorLimitQry, bool> callback)
        {
            // Same default for order limits.
            return -841701;
        }

        /// <summary>
        /// 用户委托记录查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public virtual int ReqOrderOperatorNoQry(ReqOrderOperatorQry req, Action<RspOrderOperatorQry, bool> callback)
        {
            // Same default for per-user order records.
            return -841701;
        }

        /// <summary>
        /// 360有效数据查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public virtual int ReqAccInfoRelation(ReqAccInfoRelation req, Action<RspAccInfoRelation, bool> callback)
        {
            // Same default for this relation query.
            return -841701;
        }

        /// <summary>
        /// 客户指定单查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public virtual int ReqQryDictaterInfo(ReqDictaterInfo req, Action<RspDictaterInfo> callback)
        {
            // Callback takes only the response, with no bool, unlike most queries; the default
            // still returns -841701 and never calls it.
            return -841701;
        }

        /// <summary>
        /// 查询用户/合约风控信息
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public virtual int ReqQryRiskWarnningInfo(ReqRiskWarnningInfo req, Action<RspRiskWarnningInfo, bool> callback)
        {
            return -841701;
        }

        // Instructions (018 InstructionService): served by the UFX futures connection; others answer as not served.
        public virtual int ReqQryInstruct(ReqQryInstruct req, Action<RspInstruct, bool> callback)
        {
            // Paired callback takes the response and a bool, like most queries.
            return -841701;
        }

        /// <summary>
        /// Insert, audit and cancel use single-argument callbacks, unlike ReqQryInstruct; all three
        /// answer -841701 here.
        /// </summary>
        public virtual int ReqInsertInstruct(ReqInsertInstruct req, Action<RspInstruct> callback)
        {
            return -841701;
        }

        /// <summary>
        /// Callback receives RspOperateInstruct, the same type ReqCancelInstruct uses.
        /// </summary>
        public virtual int ReqAuditInstruct(ReqAuditInstruct req, Action<RspOperateInstruct> callback)
        {
            return -841701;
        }

        /// <summary>
        /// Same default as the audit call above.
        /// </summary>
        public virtual int ReqCancelInstruct(ReqCancelInstruct req, Action<RspOperateInstruct> callback)
        {
            return -841701;
        }

        /// <summary>
        /// 交割信息查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public virtual int ReqHisFundStockAllQry(ReqHisFundStockAllQry req, Action<RspHisFundStockAllQry, bool> callback)
        {
            // Same default for delivery queries.
            return -841701;
        }
        /// <summary>
        /// 历史交割查询
        /// </summary>
        public virtual int ReqHisDeliverQry(ReqHisDeliver req, Action<RspHisDeliver, bool> callback)
        {
            // Same default for historical deliveries.
            return -841701;
        }

        /// <summary>
        /// 历史委托查询(原始查询)
        /// </summary>
        public virtual int ReqHisEntrustQry(ReqHisEntrust req, Action<RspHisEntrust, bool> callback)
        {
            // Same default for raw historical orders.
            return -841701;
        }

        /// <summary>
        /// 交割信息查询
        /// </summary>
        public virtual int ReqHisRealtimeQry(ReqHisRealtime req, Action<RspHisRealtime, bool> callback)
        {
            // Same default for real-time delivery queries.
            return -841701;
        }

        /// <summary>
        /// 不可用资金、证券变更
        /// </summary>
        public virtual int EntrustChange(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            // Same request and response types as ReqEntrust, with its own -841701 default.
            return -841701;
        }

        /// <summary>
        /// 国密证书延期。
        /// </summary>
        public virtual int ReqGmCertDelay()
        {
            // The certificate calls take no callback, so the int returned is their only result;
            // each returns -841701 here.
            return -841701;
        }

        /// <summary>
        /// 国密证书生成。
        /// </summary>
        public virtual int ReqGmCertEnroll()
        {
            // Same default; no certificate is generated.
            return -841701;
        }

        /// <summary>
        /// 国密证书查询。
        /// </summary>
        public virtual int ReqGmCertQuery(List<RspGmCertQry> csCertList)
        {
            // Leaves csCertList exactly as passed in, so a caller reading it afterwards sees only
            // the entries it already held.
            return -841701;
        }

        /// <summary>
        /// 国密证书重置。
        /// </summary>
        public virtual int ReqGmCertReset(string pszNewPIN)
        {
            // pszNewPIN is ignored and -841701 returned.
            return -841701;
        }

        /// <summary>
        /// 国密证书吊销。
        /// </summary>
        public virtual int ReqGmCertRevoke(string pszCertID)
        {
            // pszCertID is ignored and -841701 returned.
            return -841701;
        }

        /// <summary>
        /// Returns an empty string for every code, -841701 included, so a caller that shows this
        /// text after a failed request displays nothing unless the connection overrides it.
        /// </summary>
        public virtual string GetApiErrorMsg(int nErrorCode)
        {
            return "";
        }


        /// <summary>
        /// 查询组合持仓明细
        /// </summary>
        public virtual int ReqQryInvestorPositionCombine(ReqCombHold req, Action<RspCombHold, bool> callback)
        {
            // Same -841701 default as the other queries, with the callback never invoked.
            return -841701;
        }
    }
}
