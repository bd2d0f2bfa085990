/*
 * Bridges the application's user, quote, fund, holding, order and trade models into the
 * CCalcMgrBridge calculation API, and returns its results as the application's TradeCalc model
 * types. The constructor builds one CSTradeCalcApi and registers a TradeCalcSpiListener and a
 * TradeCalcAdapter with it, and every later call goes through that instance. Request-style methods
 * copy caller values into a CS...Field, call calcApi, and copy answers back into caller-owned
 * objects or lists only when the call returns 0. Push-style handlers build a field from one
 * incoming record and hand it to adapter.Spi, and for instruments and trading accounts to the
 * adapter's own handler first. The trading day stored by QueryPositionLimit is the only state kept
 * between calls, and it stamps every depth-market field built afterwards.
 */
using CCalcMgrBridge;
using Prironor.DataModel.Common;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TradeCalcAdapters;
using TradeCalcNotifications;

namespace TradeCalc.Adapter
{
    /// <summary>
    /// 交易计算接口
    /// </summary>
    class TradeCalcGateway : TradeCallbacks.ITradeEventHandler
    {
        /// <summary>
        /// Registered with calcApi in the constructor. Every push handler below sends its field
        /// through adapter.Spi, and the instrument and trading-account handlers also call the
        /// adapter's own On... methods before that.
        /// </summary>
        TradeCalcAdapter adapter;
        /// <summary>
        /// Registered with calcApi as its SPI. This class never calls it again after registration.
        /// </summary>
        TradeCalcSpiListener spiListener;

        /// <summary>
        /// The one calculation API instance, created in the constructor. Every query and command in
        /// this class goes through it.
        /// </summary>
        CSTradeCalcApi calcApi;
        /// <summary>
        /// Trading day saved by QueryPositionLimit and copied into every depth-market field. Until
        /// that method runs it holds the int default 0, so quotes pushed earlier carry trading day
        /// 0.
        /// </summary>
        int tradingDay;

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TradeCalcGateway()
        {
            adapter = new TradeCalcAdapter();
            spiListener = new TradeCalcSpiListener();
            // The API is created after both callback objects and both are registered before the
            // constructor returns, so every other method works on an already wired API.
            calcApi = new CSTradeCalcApi();
            calcApi.RegisterSpi(spiListener);
            calcApi.RegisterAdapter(adapter);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="loggedUser">加载登录的账户</param>
        /// <param name="accountUser">加载账户</param>
        /// <param name="nTradingDay"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QueryPositionLimit(UserBase loggedUser, UserBase accountUser, int nTradingDay)
        {
            // Stored before Init is called, so later quotes carry the same trading day that Init
            // receives.
            tradingDay = nTradingDay;
            CSCalcInitField loCalcInitField = new CSCalcInitField();
            // InitType is taken from loggedUser when one is given, otherwise from accountUser. On
            // that fallback path accountUser must be non-null, or reading SysAction throws
            // NullReferenceException.
            if (loggedUser != null)
            {
                // Either of the two SysAction values gives InitType '1', and any other value gives
                // '0'. For example, loggedUser null and accountUser.SysAction CE_TransRelay leads
                // to '1'.
                if (loggedUser.SysAction == SysAction.CE_StockReEnter || loggedUser.SysAction == SysAction.CE_TransRelay)
                {
                    loCalcInitField.InitType = (sbyte)'1';
                }
                else
                {
                    loCalcInitField.InitType = (sbyte)'0';
                }
            }
            else
            {
                if (accountUser.SysAction == SysAction.CE_StockReEnter || accountUser.SysAction == SysAction.CE_TransRelay)
                {
                    loCalcInitField.InitType = (sbyte)'1';
                }
                else
                {
                    loCalcInitField.InitType = (sbyte)'0';
                }
            }

            loCalcInitField.TradingDay = nTradingDay;                       
            // Init is called only after InitType and TradingDay are both set. The method then
            // returns 0 in every case, whatever Init does.
            calcApi.Init(loCalcInitField);
            return 0;
        }

        /// <summary>
        /// 清理计算字段数据
        /// </summary>
        /// <param name="sBrokerId"></param>
        /// <param name="sAccountId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QueryInstrumentMargin(string sBrokerId, string sAccountId)
        {
            // Broker and account go straight to ClearCalc, and its return code reaches the caller
            // unchanged. No null or empty check is made here, so such input reaches the API as
            // given.
            return calcApi.ClearCalc(sBrokerId, sAccountId);
        }

        /// <summary>
        /// 资产初始化前，清理相关的交易计算资产
        /// </summary>
        /// <param name="sBrokerId"></param>
        /// <param name="sAccountId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QueryInstrumentCommission(string sBrokerId, string sAccountId)
        {
            // Same pass-through shape, calling InitCalc for one broker and account and returning
            // its code untouched.
            return calcApi.InitCalc(sBrokerId, sAccountId);
        }

        /// <summary>
        /// 检查是否存在已经预冻结的报单单相同的报单信息
        /// </summary>
        /// <param name="sBrokerId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QueryInstrument(string sBrokerId)
        {
            // Only the broker ID is sent. The code from CheckOrderPreFrozen is returned as is.
            return calcApi.CheckOrderPreFrozen(sBrokerId);
        }

        /// <summary>
        /// 设置交易账户风控
        /// </summary>
        /// <param name="user"></param>
        /// <param name="accountUser"></param>
        /// <param name="pField"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SetTradingAccountRisk(UserBase user, UserBase accountUser, Prironor.DataModel.TradeCalc.CalcSetTradingAccountRisk pField)
        {
            // Broker, branch and operator come from user when present, otherwise from accountUser.
            // The fund account always comes from accountUser, so accountUser must be non-null even
            // when user is supplied.
            CSCalcReqSetTradingAccountRiskField req = new CSCalcReqSetTradingAccountRiskField();

            if (user != null)
            {
                req.BrokerID = user.BrokerID;
                req.BranchNo = user.BranchNo;
                req.OperatorNo = user.OperatorNo;
            }
            else
            {
                req.BrokerID = accountUser.BrokerID;
                req.BranchNo = accountUser.BranchNo;
                req.OperatorNo = accountUser.OperatorNo;
            }
            req.FundAccount = accountUser.AccountID;
            // The remaining risk settings are copied one-to-one from pField, including
            // ActionFlagType and Threshold. No range check is made here before they reach the API.
            req.ExchangeID = pField.ExchangeID;
            req.ProductID = pField.ProductID;
            req.InstrumentID = pField.InstrumentID;
            req.ActionFlagType = pField.ActionFlagType;
            req.TradingRiskID = pField.TradingRiskID;
            req.TradingRiskType = pField.TradingRiskType;
            req.Threshold = pField.Threshold;

            // The API's return code is passed back unchanged.
            return calcApi.SetTradingAccountRisk(req);
        }

        /// <summary>
        /// 委托前先行冻结
        /// </summary>
        /// <param name="user"></param>
        /// <param name="pField"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FreezeOrderFunds(UserBase user, Prironor.DataModel.TradeCalc.CalcOrderFrozen pField)
        {
            // There is no fallback to an account user here. user is read directly, so a null user
            // throws NullReferenceException before the API is called. The fund account comes from
            // pField, not from user.
            CSCalcOrderFrozenField loOrderFrozen = new CSCalcOrderFrozenField();
            loOrderFrozen.BrokerID = user.BrokerID;
            loOrderFrozen.BranchNo = user.BranchNo;
            loOrderFrozen.OperatorNo = user.OperatorNo;
            loOrderFrozen.FundAccount = pField.FundAccount;
            loOrderFrozen.ExchangeID = pField.ExchangeID;
            loOrderFrozen.InstrumentID = pField.InstrumentID;
            loOrderFrozen.Direction = pField.Direction;
            loOrderFrozen.OffsetFlag = pField.OffsetFlag;
            loOrderFrozen.HedgeType = pField.HedgeType;
            loOrderFrozen.OrderVolume = pField.OrderVolume;
            loOrderFrozen.OrderRef = pField.OrderRef;
            loOrderFrozen.SessionID = pField.SessionID;
            loOrderFrozen.RequestID = pField.RequestID;
            // OrderCommand and SwapOrderFlag are copied as given. OnRtnOrder later fills the same
            // two fields on the order field from the order push.
            loOrderFrozen.OrderCommand = pField.OrderCommand;
            loOrderFrozen.SwapOrderFlag = pField.SwapOrderFlag;
            // The pre-freeze result code is returned unchanged.
            return calcApi.OrderPreFrozen(loOrderFrozen);
        }

        /// <summary>
        /// 自动平仓方向，计算指定的合约按最大优先规则得到应该平仓方向
        /// </summary>
        /// <param name="user"></param>
        /// <param name="pField"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QueryAutoPosition(UserBase user, ref Prironor.DataModel.TradeCalc.CalcAutoPositionInfo pField)
        {
            // As with FreezeOrderFunds, user must be non-null because its identity is read without
            // a fallback.
            CSCalcAutoOffsetField pPosition = new CSCalcAutoOffsetField();
            pPosition.BrokerID = user.BrokerID;
            pPosition.BranchNo = user.BranchNo;
            pPosition.OperatorNo = user.OperatorNo;
            pPosition.FundAccount = pField.FundAccount;
            pPosition.ExchangeID = pField.ExchangeID;
            pPosition.InstrumentID = pField.InstrumentID;
            pPosition.Direction = pField.Direction;
            pPosition.OffsetFlag = pField.OffsetFlag;
            pPosition.HedgeType = pField.HedgeType;
            pPosition.OrderVolume = pField.OrderVolume;
            // AutoType is narrowed to sbyte by an explicit cast, so only values in -128..127 reach
            // the API unchanged. A char such as '1' becomes 49, which fits.
            pPosition.AutoType = (sbyte)pField.AutoType;
            // Only OffsetFlag is read back from pPosition after this call. Any other field the API
            // might change is ignored.
            int nRet = calcApi.GetAutoClosePosition(pPosition);
            // On 0 the computed flag replaces the caller's flag through the ref parameter. On any
            // other code the caller's flag is overwritten with '1' and the API's code is still
            // returned. For example, a return of -1 with an incoming flag '0' leaves
            // pField.OffsetFlag as '1' and returns -1.
            if (nRet == 0)
            {
                pField.OffsetFlag = pPosition.OffsetFlag;
            }
            else
            {
                pField.OffsetFlag = '1';
            }
            return nRet;
        }

        /// <summary>
        /// 自动平仓方向，计算指定的合约按最大优先规则得到应该平仓方向（T0平仓方向）
        /// </summary>
        /// <param name="user"></param>
        /// <param name="pPosition"></param>
        /// <param name="pField"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QueryAutoPosition(UserBase user, Prironor.DataModel.TradeCalc.CalcAutoPositionInfo pPosition, List<Prironor.DataModel.TradeCalc.CalcAutoPositionInfo> pField)
        {
            // The request is built exactly as in the single-result overload, and user again must
            // be non-null.
            CSCalcAutoOffsetField pAutoOffsetPosition = new CSCalcAutoOffsetField();
            pAutoOffsetPosition.BrokerID = user.BrokerID;
            pAutoOffsetPosition.BranchNo = user.BranchNo;
            pAutoOffsetPosition.OperatorNo = user.OperatorNo;
            pAutoOffsetPosition.FundAccount = pPosition.FundAccount;
            pAutoOffsetPosition.ExchangeID = pPosition.ExchangeID;
            pAutoOffsetPosition.InstrumentID = pPosition.InstrumentID;
            pAutoOffsetPosition.Direction = pPosition.Direction;
            pAutoOffsetPosition.OffsetFlag = pPosition.OffsetFlag;
            pAutoOffsetPosition.HedgeType = pPosition.HedgeType;
            pAutoOffsetPosition.OrderVolume = pPosition.OrderVolume;
            pAutoOffsetPosition.AutoType = (sbyte)pPosition.AutoType;

            // The API fills this fresh list. Only its entries are converted; the caller's list is
            // not handed to the API.
            List<CSCalcAutoOffsetField> pRspField = new List<CSCalcAutoOffsetField>();
            int nRet = calcApi.GetAutoClosePosition(pAutoOffsetPosition, pRspField);
            // Conversion runs only on 0, so on failure pField is left as it was. Entries are
            // appended after whatever the caller's list already holds, so reusing one list across
            // calls accumulates results.
            if (nRet == 0)
            {
                foreach (var item in pRspField)
                {
                    Prironor.DataModel.TradeCalc.CalcAutoPositionInfo loAutoPosition = new Prironor.DataModel.TradeCalc.CalcAutoPositionInfo();
                    loAutoPosition.BrokerID = item.BrokerID;
                    loAutoPosition.BranchNo = item.BranchNo;
                    // OperatorNo lands in the model's Operator property. AutoType is not copied
                    // back, so each converted entry keeps the AutoType a new CalcAutoPositionInfo
                    // starts with.
                    loAutoPosition.Operator = item.OperatorNo;
                    loAutoPosition.FundAccount = item.FundAccount;
                    loAutoPosition.ExchangeID = item.ExchangeID;
                    loAutoPosition.InstrumentID = item.InstrumentID;
                    loAutoPosition.Direction = item.Direction;
                    loAutoPosition.OffsetFlag = item.OffsetFlag;
                    loAutoPosition.HedgeType = item.HedgeType;
                    loAutoPosition.OrderVolume = item.OrderVolume;
                    pField.Add(loAutoPosition);
                }
            }
            return nRet;
        }

        /// <summary>
        /// 获取计算中投资者持仓
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int LoadInvestorPositions(string sBrokerId, string sAccountId, List<Prironor.DataModel.TradeCalc.CalcInvestorPosition> pStruct)
        {
            // Reads the API's current positions for one broker and account into a temporary list.
            List<CSCalcInvestorPositionField> pField = new List<CSCalcInvestorPositionField>();
            int nRet= calcApi.GetCalcInvestorPosition(sBrokerId, sAccountId,pField);
            // Same append-on-success rule: a non-zero code leaves pStruct untouched, and 0 appends
            // one model per API entry after any entries already present.
            if (nRet == 0)
            {
                foreach (var item in pField)
                {
                    Prironor.DataModel.TradeCalc.CalcInvestorPosition loCalcPosition = new Prironor.DataModel.TradeCalc.CalcInvestorPosition();
                    loCalcPosition.BrokerID = item.BrokerID;
                    loCalcPosition.BranchNo = item.BranchNo;
                    loCalcPosition.OperatorNo = item.OperatorNo;
                    loCalcPosition.FundAccount = item.FundAccount;
                    loCalcPosition.ExchangeID = item.ExchangeID;
                    loCalcPosition.InstrumentID = item.InstrumentID;
                    loCalcPosition.Direction = item.Direction;
                    loCalcPosition.HedgeType = item.HedgeType;
                    // The volume fields drop their Volume suffix in the model: YdPositionVolume
                    // becomes YdPosition, PositionVolume becomes Position and TodayPositionVolume
                    // becomes TodayPosition. This is the reverse of the mapping
                    // OnRtnInvestorPosition uses when it pushes positions in.
                    loCalcPosition.YdPosition = item.YdPositionVolume;
                    loCalcPosition.Position = item.PositionVolume;
                    loCalcPosition.TodayPosition = item.TodayPositionVolume;
                    loCalcPosition.AvailablePositionVolume = item.AvailablePositionVolume;
                    loCalcPosition.TodayAvailablePositionVolume = item.TodayAvailablePositionVolume;
                    loCalcPosition.OpenCost = item.OpenCost;
                    loCalcPosition.PositionCost = item.PositionCost;
                    pStruct.Add(loCalcPosition);
                }
            }
            return nRet;
        }

        /// <summary>
        /// 查询报单操作次数
        /// </summary>
        /// <param name="user"></param>
        /// <param name="placInfo"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CountActionOrders(UserBase user, ref Prironor.DataModel.TradeCalc.CalcActionOrderCount placInfo)
        {
            // The query is keyed by user identity plus fund account, exchange and instrument. user
            // must be non-null.
            CSCalcReqQryActionCountField pField = new CSCalcReqQryActionCountField();
            pField.BrokerID = user.BrokerID;
            pField.BranchNo = user.BranchNo;
            pField.OperatorNo = user.OperatorNo;
            pField.FundAccount = placInfo.FundAccount;
            pField.ExchangeID = placInfo.ExchangeID;
            pField.InstrumentID = placInfo.InstrumentID;

            // The response object is created here and passed by ref, so the API can fill or
            // replace it.
            CSCalcRspQryActionCountField pRspField = new CSCalcRspQryActionCountField();
            int nRet = calcApi.GetActionCount(pField, ref pRspField);
            // ActionCount is written back only on success. On failure placInfo keeps its previous
            // count, so callers need the return code to tell a fresh count from a stale one.
            if (nRet == 0)
            {
                placInfo.ActionCount = pRspField.ActionCount;
            }

            return nRet;
        }

        /// <summary>
        /// 刷新持仓
        /// </summary>
        /// <param name="sBrokerID"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubscribeQuote(string sBrokerID)
        {
            // ShowPositionInfo is called for the broker and nothing is returned, so a failure
            // cannot be seen through this method.
            calcApi.ShowPositionInfo(sBrokerID);
        }

        /// <summary>
        /// 获取交易日
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetConnectionState()
        {
            // Returns the API's trading day as an int. The tradingDay field of this class is not
            // consulted.
            return calcApi.GetTradingDay();
        }

        /// <summary>
        /// 接收行情信息
        /// </summary>
        /// <param name="depthMarketData"></param>
        /// <param name="bCheck"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnDepthMarketData(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot depthMarketData, bool bCheck)
        {
            // Converts one quote snapshot into the API's depth field and pushes it through
            // adapter.Spi. Nothing is returned to the caller.
            CSCalDepthMarketDataField pField = new CSCalDepthMarketDataField();
            // bCheck true gives DataType '0', and false gives '1'.
            if (bCheck)
            {
                pField.DataType = (sbyte)'0';
            }
            else
            {
                pField.DataType = (sbyte)'1';
            }
            // The quote is stamped with the stored trading day, not with any date from the
            // snapshot.
            pField.TradingDay = tradingDay;
            pField.InstrumentID = depthMarketData.Code;
            pField.ExchangeID = depthMarketData.ExchangeType;
            pField.LastPrice = depthMarketData.LastPx;
            pField.PreSettlementPrice = depthMarketData.PrevSettlement;
            pField.PreClosePrice = depthMarketData.PreClosePx;
            pField.PreOpenInterest = depthMarketData.PreOpenInterest;
            pField.OpenPrice = depthMarketData.OpenPx;
            pField.HighestPrice = depthMarketData.HighPx;
            pField.LowestPrice = depthMarketData.LowPx;
            // Convert.ToInt32 is used for the volume and the level-one amounts. It throws
            // OverflowException when an amount does not fit in int. For a fractional floating or
            // decimal value it rounds to the nearest integer, with ties going to the even number
            // (2.5 becomes 2, 3.5 becomes 4).
            pField.Volume = Convert.ToInt32(depthMarketData.BusinessAmount);
            pField.Turnover = depthMarketData.BusinessBalance;
            pField.OpenInterest = depthMarketData.OpenInterest;
            pField.ClosePrice = depthMarketData.ClosePx;
            pField.SettlementPrice = depthMarketData.Settlement;
            pField.UpperLimitPrice = depthMarketData.UpPx;
            pField.LowerLimitPrice = depthMarketData.DownPx;
            pField.PreDelta = depthMarketData.PreDelta;
            pField.CurrDelta = depthMarketData.CurrDelta;
            pField.UpdateTime = depthMarketData.UpdateTime;
            // Level one comes from the snapshot's own BuyPx, BuyAmount, SalePx and SaleAmount.
            // Index 0 of OfferGrp and BidGrd is never read.
            pField.BidPrice1 = depthMarketData.BuyPx;
            pField.BidVolume1 = Convert.ToInt32(depthMarketData.BuyAmount);
            pField.AskPrice1 = depthMarketData.SalePx;
            pField.AskVolume1 = Convert.ToInt32(depthMarketData.SaleAmount);
            // Levels two to five are filled only when both sides hold at least five entries. If
            // either side has four or fewer, all deeper levels on both sides keep the new field's
            // initial values. For example, OfferGrp with 5 entries and BidGrd with 3 sets level
            // one only. Both lists must be non-null, or reading Count throws.
            if (depthMarketData.OfferGrp.Count >= 5 && depthMarketData.BidGrd.Count >= 5)
            {
                pField.AskPrice2 = depthMarketData.OfferGrp[1].EntrustPx;
                // The depth counts use an explicit int cast rather than Convert.ToInt32. A
                // fractional count is therefore truncated toward zero (2.9 becomes 2) instead of
                // rounded.
                pField.AskVolume2 = (int)depthMarketData.OfferGrp[1].EntrustCount;
                pField.BidPrice2 = depthMarketData.BidGrd[1].EntrustPx;
                pField.BidVolume2 = (int)depthMarketData.BidGrd[1].EntrustCount;
                pField.AskPrice3 = depthMarketData.OfferGrp[2].EntrustPx;
                pField.AskVolume3 = (int)depthMarketData.OfferGrp[2].EntrustCount;
                pField.BidPrice3 = depthMarketData.BidGrd[2].EntrustPx;
                pField.BidVolume3 = (int)depthMarketData.BidGrd[2].EntrustCount;
                pField.AskPrice4 = depthMarketData.OfferGrp[3].EntrustPx;
                pField.AskVolume4 = (int)depthMarketData.OfferGrp[3].EntrustCount;
                pField.BidPrice4 = depthMarketData.BidGrd[3].EntrustPx;
                pField.BidVolume4 = (int)depthMarketData.BidGrd[3].EntrustCount;
                pField.AskPrice5 = depthMarketData.OfferGrp[4].EntrustPx;
                pField.AskVolume5 = (int)depthMarketData.OfferGrp[4].EntrustCount;
                pField.BidPrice5 = depthMarketData.BidGrd[4].EntrustPx;
                pField.BidVolume5 = (int)depthMarketData.BidGrd[4].EntrustCount;
            }
            // Quotes go to adapter.Spi only. Unlike instruments and trading accounts, the
            // adapter's own handler is not called.
            adapter.Spi.OnRtnDepthMarketData(pField);
        }

        /// <summary>
        /// 接收标的物信息
        /// </summary>
        /// <param name="instrument"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleMarketSnapshot(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot instrument)
        {
            // Copies the instrument's static data out of the snapshot record: limits, multiplier,
            // tick, dates and underlying.
            CSCalcInstrumentField pField = new CSCalcInstrumentField();
            pField.InstrumentID = instrument.Code;
            pField.ExchangeID = instrument.ExchangeType;
            pField.InstrumentName = instrument.CodeName;
            pField.ProductID = instrument.HqTypeCode;
            pField.MaxMarketOrderVolume = instrument.MaxMarketAmount;
            pField.MinMarketOrderVolume = instrument.MinMarketAmount;
            pField.MaxLimitOrderVolume = instrument.MaxLimitedAmount;
            pField.MinLimitOrderVolume = instrument.MinLimitedAmount;
            pField.VolumeMultiple = instrument.ContractUnit;
            pField.PriceTick = instrument.TickSize;
            pField.OpenDate = instrument.MarketDate;
            pField.ExpireDate = instrument.ExeDate;
            // ProductType is narrowed to sbyte by an explicit cast.
            pField.ProductType = (sbyte)instrument.ProductType;
            pField.UnderlyingInstrID = instrument.UnderlyingCode;
            // The same field goes first to the adapter's OnRtnInstrument and then to
            // adapter.Spi.OnRtnInstrument, in that order.
            adapter.OnRtnInstrument(pField);
            adapter.Spi.OnRtnInstrument(pField);
        }

        /// <summary>
        /// 客户信息
        /// </summary>
        /// <param name="user"></param>
        /// <param name="accountUser"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleAccountUpdate(UserBase user, UserBase accountUser)
        {
            // Identity falls back to accountUser when user is null. accountUser is read below for
            // AccountID and BusiType in every case, so it must always be non-null.
            CSCalcAccountField pField = new CSCalcAccountField();
            if (user != null)
            {
                pField.BrokerID = user.BrokerID;
                pField.BranchNo = user.BranchNo;
                pField.OperatorNo = user.OperatorNo;
            }
            else
            {
                pField.BrokerID = accountUser.BrokerID;
                pField.BranchNo = accountUser.BranchNo;
                pField.OperatorNo = accountUser.OperatorNo;
            }

            // CalcMode is fixed at '1' for every account pushed from here.
            pField.CalcMode = (sbyte)'1';
            pField.FundAccount = accountUser.AccountID;
            // AssetProperty is set to '9' only for the CE_FUTU_COLLATERAL business type. Any other
            // type keeps the new field's initial value.
            if (accountUser.BusiType == BusiType.CE_FUTU_COLLATERAL)
            {
                pField.AssetProperty = '9';
            }

            // The account goes to adapter.Spi only.
            adapter.Spi.OnRtnQryAccount(pField);
        }

        /// <summary>
        /// 接收快速资金信息
        /// </summary>
        /// <param name="fund"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnTradingAccount(UserBase user, UserBase accountUser, Prironor.DataModel.Rsponse.RspFutuQryFund fund)
        {
            // Identity uses user when given, otherwise accountUser. accountUser is read only on
            // that fallback path, because the fund account below comes from the fund record.
            CSCalcTradingAccountField pField = new CSCalcTradingAccountField();
            if (user != null)
            {
                pField.BrokerID = user.BrokerID;
                pField.BranchNo = user.BranchNo;
                pField.OperatorNo = user.OperatorNo;
            }
            else
            {
                pField.BrokerID = accountUser.BrokerID;
                pField.BranchNo = accountUser.BranchNo;
                pField.OperatorNo = accountUser.OperatorNo;
            }
            pField.FundAccount = fund.FundAccount;
            // The Yd* fields are filled from the record's Begin* values. The remaining balances
            // map one-to-one below.
            pField.YdBalance = fund.BeginBalance;
            pField.YdPositionMargin = fund.BeginHoldMargin;
            pField.YdFundEquity = fund.BeginEquityBalance;
            pField.YdWarrantMortgage = fund.BeginFutuImpawnBalance;
            pField.FundEquity = fund.EquityBalance;
            pField.OptionsMarketValue = fund.DynaMarketValue;
            pField.Equity = fund.MarketBalance;
            pField.AvailableBalance = fund.EnableBalance;
            pField.WithdrawBalance = fund.FetchBalance;
            pField.Margin = fund.HoldMargin;
            pField.FrozenMargin = fund.FrozenMargin;
            pField.Premium = fund.Premium;
            pField.FrozenPremium = fund.FrozenPremium;
            pField.Commission = fund.BusinessFare;
            pField.FrozenCommission = fund.FrozenCommission;
            pField.CloseProfit = fund.DropIncomeFloat;
            pField.PositionProfit = fund.HoldIncomeFloat;
            pField.CloseProfitByDate = fund.DropIncome;
            pField.PositionProfitByDate = fund.HoldIncome;
            pField.Deposit = fund.InBalance;
            pField.Withdraw = fund.OutBalance;
            pField.FundMortgage = fund.InImpawnBalance;
            pField.WarrantMortgage = fund.FutuImpawnBalance;
            pField.FrozenBalance = fund.FrozenBalance;
            pField.UnFrozenBalance = fund.UnFrozenBalance;
            // Only the first character of MoneyType is kept, and a null, empty or whitespace-only
            // MoneyType gives '0'. For example, "12" yields '1', "  " yields '0', and " 1" yields
            // a space.
            pField.CurrencyID = string.IsNullOrWhiteSpace(fund.MoneyType) ? '0' : fund.MoneyType[0];
            // The adapter's own handler receives the field before adapter.Spi does.
            adapter.OnRtnTradingAccount(pField);
            adapter.Spi.OnRtnTradingAccount(pField);
        }

        /// <summary>
        /// 接收T0持仓信息
        /// </summary>
        /// <param name="hold"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnInvestorPosition(UserBase user, UserBase accountUser, Prironor.DataModel.Rsponse.RspQryHold hold)
        {
            // Builds one position field per holding record. The identity fallback is the same as
            // in the other handlers.
            CSCalcInvestorPositionField pField = new CSCalcInvestorPositionField();
            if (user != null)
            {
                pField.BrokerID = user.BrokerID;
                pField.BranchNo = user.BranchNo;
                pField.OperatorNo = user.OperatorNo;
            }
            else
            {
                pField.BrokerID = accountUser.BrokerID;
                pField.BranchNo = accountUser.BranchNo;
                pField.OperatorNo = accountUser.OperatorNo;
            }

            // The fund account comes from the holding record, not from either user.
            pField.FundAccount = hold.FundAccount;
            // 交易所代码
            pField.ExchangeID = hold.ExchangeType;
            // 期权代码
            pField.InstrumentID = hold.EntrustCode;
            // 持仓方向
            pField.Direction = hold.EntrustBs;
            // 套保类型
            pField.HedgeType = hold.Hedge;
            // 昨持
            pField.YdPositionVolume = hold.OldCurrentAmount;
            // 持仓
            pField.PositionVolume = hold.HoldAmount;
            // 今日持仓
            pField.TodayPositionVolume = hold.CurrentAmount;
            // 可用可平
            pField.AvailablePositionVolume = hold.EnableAmount;
            // 可用可平(今日可平)
            pField.TodayAvailablePositionVolume = hold.RealEnableAmount;
            // 持仓均价
            pField.OpenCost = hold.OpenCost;
            //持仓成本
            pField.PositionCost = hold.CostBalace;

            // Positions go to adapter.Spi only.
            adapter.Spi.OnRtnInvestorPosition(pField);
        }

        /// <summary>
        /// 接收组合持仓信息
        /// </summary>
        /// <param name="hold"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleCombinedHolding(UserBase user, UserBase accountUser, Prironor.DataModel.Rsponse.RspCombHold hold)
        {
            // Combined holdings use the same identity fallback. Hedge type is read from
            // hold.HedgeType here, while single positions read hold.Hedge.
            CSCalInvestorPositionCombineField pField = new CSCalInvestorPositionCombineField();
            if (user != null)
            {
                pField.BrokerID = user.BrokerID;
                pField.BranchNo = user.BranchNo;
                pField.OperatorNo = user.OperatorNo;
            }
            else
            {
                pField.BrokerID = accountUser.BrokerID;
                pField.BranchNo = accountUser.BranchNo;
                pField.OperatorNo = accountUser.OperatorNo;
            }
            pField.FundAccount = hold.FundAccount;
            pField.ExchangeID = hold.ExchangeType;
            pField.InstrumentID = hold.EntrustCode;
            pField.Direction = hold.EntrustBs;
            pField.HedgeType = hold.HedgeType;
            pField.PositionVolume = hold.HoldAmount;
            pField.PositionMargin = hold.HoldMargin;
            // Only volume and margin are carried for a combined position, with no cost fields.
            adapter.Spi.OnRtnInvestorPositionCombine(pField);
        }

        /// <summary>
        /// 接收投资者持仓明细
        /// </summary>
        /// <param name="hold"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleHoldingDetail(UserBase user, UserBase accountUser, Prironor.DataModel.Rsponse.RspFutuQryHoldDetail hold)
        {
            // Position detail record. Identity falls back to accountUser when user is null.
            CSCalcInvestorPositionDetailField pField = new CSCalcInvestorPositionDetailField();
            if (user != null)
            {
                pField.BrokerID = user.BrokerID;
                pField.BranchNo = user.BranchNo;
                pField.OperatorNo = user.OperatorNo;
            }
            else
            {
                pField.BrokerID = accountUser.BrokerID;
                pField.BranchNo = accountUser.BranchNo;
                pField.OperatorNo = accountUser.OperatorNo;
            }
            pField.FundAccount = hold.FundAccount;
            pField.ExchangeID = hold.ExchangeType;
            // The instrument comes from FutuCode here, whereas the other holding handlers read
            // EntrustCode.
            pField.InstrumentID = hold.FutuCode;
            pField.Direction = hold.EntrustBs;
            pField.HedgeType = hold.HedgeType;
            pField.OpenDate = hold.OpenDate;
            pField.SerialID = hold.SerialNo;
            pField.TradeID = hold.BusinessId;
            pField.Volume = hold.CurrentAmount;
            pField.OpenPrice = hold.FutuOpenPrice;
            pField.Margin = hold.HoldMargin;
            pField.CloseVolume = hold.DropAmount;
            pField.ArbitPositionID = hold.ArbitholdId;
            pField.LegID = hold.FutulegNo;
            // PreSettlementPrice is filled from the record's SquarePrice.
            pField.PreSettlementPrice = hold.SquarePrice;
            adapter.Spi.OnRtnInvestorPositionDetail(pField);
        }

        /// <summary>
        /// 委托信息
        /// </summary>
        /// <param name="user"></param>
        /// <param name="accountUser"></param>
        /// <param name="rspEntrust"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleEntrustReply(UserBase user, UserBase accountUser, Prironor.DataModel.Rsponse.RspEntrust rspEntrust)
        {
            // The reply's error number and text travel in a separate response-info field that is
            // passed with the order to OnRspOrderInsert.
            CSCalcRspInfoField pRspInfo = new CSCalcRspInfoField();
            pRspInfo.ErrorID = rspEntrust.ErrorNo;
            pRspInfo.ErrorMsg = rspEntrust.ErrorInfo;

            // The entrust reply carries no fill, cancel or confirmation data, so those fields are
            // set below to zero or empty.
            CSCalcOrderField pField = new CSCalcOrderField();
            if (user != null)
            {
                pField.BrokerID = user.BrokerID;
                pField.BranchNo = user.BranchNo;
                pField.OperatorNo = user.OperatorNo;
            }
            else
            {
                pField.BrokerID = accountUser.BrokerID;
                pField.BranchNo = accountUser.BranchNo;
                pField.OperatorNo = accountUser.OperatorNo;
            }
            pField.FundAccount = rspEntrust.FundAccount;
            // EntrustNo is turned into a string for BrokerOrderID. OnRtnOrder and OnRtnTrade use
            // the same conversion, so all three paths give the API the same ID for one entrust
            // number.
            pField.BrokerOrderID = rspEntrust.EntrustNo.ToString();             // 委托编号
            pField.ExchangeID = rspEntrust.ExchangeType;                        // 市场类型
            pField.InstrumentID = rspEntrust.EntrustCode;                       // 期权代码
            pField.Direction = rspEntrust.EntrustBs;                            // 买卖方向
            pField.OffsetFlag = rspEntrust.EntrustKp;                           // 开平方向
            pField.HedgeType = rspEntrust.HedgeType;                            // 投机套保标
            pField.OrderVolume = rspEntrust.EntrustAmount;                      // 委托数量
            pField.TotalTradeVolume = 0;                                        // 总成数量
            pField.CancelVolume = 0;                                            // 撤单数量
            pField.OrderPrice = rspEntrust.EntrustPrice;                        // 委托价
            pField.OrderStatus = rspEntrust.EntrustStatus;                      // 委托状态
            // (char)0 is the NUL character, not the digit '0'.
            pField.ForceCloseReason = (char)0;                     // 强平原因
            pField.TradingDay = rspEntrust.InitDate;                            // 交易日
            pField.InsertDate = 0;                                              // 委托日期
            pField.InsertTime = rspEntrust.EntrustTime;                         // 委托时间
            pField.ConfirmId = "";                                      // 确认号
            pField.OrderCommand = 0;                                            // 请求标志
            pField.OrderRef = rspEntrust.EntrustReference;                      // 委托引用
            pField.ErrorMsg = "";                                               // 状态信息
            pField.SessionID = rspEntrust.SessionNo;                            // 委托会话号

            // The order is delivered as an insert response, not as an order push.
            adapter.Spi.OnRspOrderInsert(pField, pRspInfo);
        }

        /// <summary>
        /// 接收订单信息
        /// </summary>
        /// <param name="pushOrderRtn"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnOrder(UserBase user, UserBase accountUser, Prironor.DataModel.Rsponse.PushOrderRtn pushOrderRtn)
        {
            // Order push record. Identity falls back to accountUser when user is null.
            CSCalcOrderField pField = new CSCalcOrderField();
            if (user != null)
            {
                pField.BrokerID = user.BrokerID;
                pField.BranchNo = user.BranchNo;
                pField.OperatorNo = user.OperatorNo;
            }
            else
            {
                pField.BrokerID = accountUser.BrokerID;
                pField.BranchNo = accountUser.BranchNo;
                pField.OperatorNo = accountUser.OperatorNo;
            }
            pField.FundAccount = pushOrderRtn.FundAccount;
            pField.BrokerOrderID = pushOrderRtn.EntrustNo.ToString();       // 委托编号
            pField.ExchangeID = pushOrderRtn.ExchangeType;                  // 市场类型
            pField.InstrumentID = pushOrderRtn.Code;                        // 期权代码
            pField.Direction = pushOrderRtn.EntrustBs;                       // 买卖方向
            // The offset flag comes from FuturesDirection here, while the entrust reply reads
            // EntrustKp.
            pField.OffsetFlag = pushOrderRtn.FuturesDirection;                  // 开平方向
            pField.HedgeType = pushOrderRtn.HedgeType;                      // 投机套保标
            pField.OrderVolume = pushOrderRtn.EntrustAmount;                // 委托数量
            pField.TradePrice = pushOrderRtn.BusinessPrice;                 // 成交价格
            pField.TotalTradeVolume = pushOrderRtn.BusinessAmount;          // 总成数量
            pField.CancelVolume = pushOrderRtn.WithdrawAmount;              // 撤单数量
            pField.OrderPrice = pushOrderRtn.EntrustPrice;                  // 委托价
            pField.OrderStatus = pushOrderRtn.EntrustStatus;                // 委托状态
            pField.ForceCloseReason = pushOrderRtn.ForcedropReason;         //强平原因
            pField.TradingDay = pushOrderRtn.InitDate;                      // 交易日
            pField.InsertDate = 0;                                          // 委托日期
            pField.InsertTime = pushOrderRtn.EntrustTime;                   // 委托时间
            pField.ConfirmId = pushOrderRtn.ConfirmId;                      // 确认号
            pField.SessionID = pushOrderRtn.SessionNo;                      // 委托会话号
            pField.OrderRef = pushOrderRtn.EntrustReference;                // 委托引用
            pField.ErrorMsg = pushOrderRtn.ErrorMessage;                    // 状态信息
            pField.OrderCommand = pushOrderRtn.OrderCommand;                   // 请求标志
            pField.MinVolume = pushOrderRtn.FexMinVolume;                   //最小成交量
            pField.SpringPrice = pushOrderRtn.SpringPrice;                  //触发价
            // WeaveType '6' maps to SwapOrderFlag '1', and any other value maps to '0'. This is
            // the same flag FreezeOrderFunds sends with a pre-freeze.
            if (pushOrderRtn.WeaveType == '6')
            {
                pField.SwapOrderFlag = '1';
            }
            else
            {
                pField.SwapOrderFlag = '0';
            }

            // This runs after all copying, so it overrides the TotalTradeVolume taken from
            // BusinessAmount whenever anything was cancelled. For example, OrderVolume 10,
            // CancelVolume 4 and BusinessAmount 5 give TotalTradeVolume 6. With CancelVolume 0 the
            // BusinessAmount value stays.
            if (pField.CancelVolume > 0)//解决服务端撤单后的成交量不准问题
            {
                pField.TotalTradeVolume = pField.OrderVolume - pField.CancelVolume;
            }

            // The order goes to adapter.Spi only.
            adapter.Spi.OnRtnOrder(pField);
        }

        /// <summary>
        /// 接收成交信息
        /// </summary>
        /// <param name="pushTradeRtn"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnTrade(UserBase user, UserBase accountUser, Prironor.DataModel.Rsponse.PushTradeRtn pushTradeRtn)
        {
            // Trade push record. Identity falls back to accountUser when user is null.
            CSCalcTradeField pField = new CSCalcTradeField();
            if (user != null)
            {
                pField.BrokerID = user.BrokerID;
                pField.BranchNo = user.BranchNo;
                pField.OperatorNo = user.OperatorNo;
            }
            else
            {
                pField.BrokerID = accountUser.BrokerID;
                pField.BranchNo = accountUser.BranchNo;
                pField.OperatorNo = accountUser.OperatorNo;
            }
            pField.FundAccount = pushTradeRtn.FundAccount;
            pField.BrokerOrderID = pushTradeRtn.EntrustNo.ToString();              //委托编号
            // TradeID comes from BusinessId, while the order ID uses the same EntrustNo-to-string
            // conversion as the order paths.
            pField.TradeID = pushTradeRtn.BusinessId;                              //成交编号
            pField.ExchangeID = pushTradeRtn.ExchangeType;                         // 市场类型
            pField.InstrumentID = pushTradeRtn.Code;                               // 期权代码
            pField.Direction = pushTradeRtn.EntrustBs;                             // 买卖方向
            pField.OffsetFlag = pushTradeRtn.FuturesDirection;                         // 开平方向
            pField.HedgeType = pushTradeRtn.HedgeType;                             // 投机套保标
            pField.TradePrice = pushTradeRtn.BusinessPrice;                        // 成交价格
            pField.TradeVolume = pushTradeRtn.BusinessAmount;                      //成交数量
            pField.OrderVolume = pushTradeRtn.EntrustAmount;                       //委托数量
            pField.OrderPrice = pushTradeRtn.EntrustPrice;                         //委托价
            // BusinessAmountTot is narrowed to int with an explicit cast.
            pField.TotalTradeVolume = (int)pushTradeRtn.BusinessAmountTot;         // 总成数量
            pField.OrderStatus = pushTradeRtn.EntrustStatus;                      // 委托状态
            pField.TradingDay = pushTradeRtn.InitDate;                          // 交易日
            // TradeDate is always 0. Only TradeTime is taken from the record.
            pField.TradeDate = 0;                              // 成交日期
            pField.TradeTime = pushTradeRtn.BusinessTime;                          // 成交时间
            pField.Commission = pushTradeRtn.BusinessFare;                         //手续费
            // OrderSysID is filled from ConfirmId, the value OnRtnOrder stores as ConfirmId on the
            // order field.
            pField.OrderSysID = pushTradeRtn.ConfirmId;                                // 确认号
            pField.OrderRef = pushTradeRtn.EntrustReference;                            // 委托引用
            pField.SessionID = pushTradeRtn.SessionNo;                            // 委托会话号

            // The trade goes to adapter.Spi only.
            adapter.Spi.OnRtnTrade(pField);
        }

        /// <summary>
        /// 接收行权流水信息
        /// </summary>
        /// <param name="user"></param>
        /// <param name="accountUser"></param>
        /// <param name="expireSerial"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleExpireSerialReply(UserBase user, UserBase accountUser, Prironor.DataModel.Rsponse.RspExpireSerialQry expireSerial)
        {
            // Exercise record. Identity falls back to accountUser when user is null.
            CSCalcExerciseField pField = new CSCalcExerciseField();
            if (user != null)
            {
                pField.BrokerID = user.BrokerID;
                pField.BranchNo = user.BranchNo;
                pField.OperatorNo = user.OperatorNo;
            }
            else
            {
                pField.BrokerID = accountUser.BrokerID;
                pField.BranchNo = accountUser.BranchNo;
                pField.OperatorNo = accountUser.OperatorNo;
            }
            // The fund account comes from the record's AccountID, not from either user.
            pField.FundAccount = expireSerial.AccountID;
            pField.ExerciseOrderSysID = expireSerial.ExerciseOrderSysID;
            pField.BrokerOrderID = expireSerial.BrokerOrderID;
            pField.SessionID = expireSerial.SessionID;
            pField.ExerciseRef = expireSerial.ExerciseRef;
            pField.ExchangeID = expireSerial.ExchangeID;
            pField.InstrumentID = expireSerial.InstrumentID;
            pField.ExerciseType = expireSerial.ExerciseType;
            pField.HedgeType = expireSerial.HedgeType;
            // OrderVolume is narrowed to int with an explicit cast.
            pField.OrderVolume = (int)expireSerial.OrderVolume;
            pField.OrderStatus = expireSerial.OrderStatus;
            pField.InsertDate = expireSerial.InsertDate;
            pField.InsertTime = expireSerial.InsertTime;
            pField.UnderlyingInstrID = expireSerial.UnderlyingInstrID;
            pField.ErrorMsg = expireSerial.ErrorMsg;
            pField.CloseFlag = expireSerial.CloseFlag;
            pField.OffsetFlag = expireSerial.OffsetFlag;
            // The record's frozen margin and commission fill the exercise pre-frozen fields.
            pField.ExercisePreFrozenMargin = expireSerial.FrozenMargin;
            pField.ExercisePreFrozenCommission = expireSerial.FrozenCommission;
            // The exercise goes to adapter.Spi only.
            adapter.Spi.OnRtnExercise(pField);
        }
    }
}
