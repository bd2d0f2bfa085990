/*
 * Adapts a trading client service and a market-data service to the IDataApi interface for options,
 * futures and stocks. The constructor reads the market snapshot list and all current orders. It
 * then subscribes handlers to the client service's order, entrust, withdraw and code-info events;
 * one handler refreshes the snapshot list and another routes order notices to futures or option
 * events by product type. Queries map snapshots, orders, holds and fund records into response
 * items, classifying each code through Product, which reads the product type of the code's latest
 * quote. Stock and option orders and stock cancels send a request and block until the matching
 * answer arrives or a timeout passes, while the option cancel reads the latest withdraw outcome
 * stored by a handler. Separate lock objects serialize callers of several order, hold, asset, ETF
 * and contract queries.
 */
using SELLAFEN;
using EntrustStatus = SELLAFEN.EntrustStatus;
using Prironor.DataModel;
using Prironor.Business.Core.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using System.Threading;
using Prironor.DataModel.Request;
using Prironor.Message;
using Prironor.DataModel.Common;
using Prironor.Business.Core.Encodes;

namespace Prironor.Adapter
{
    /// <summary>
    /// 期权交易业务
    /// </summary>
    public partial class OptionAdapter: IDataApi
    {
        #region 公共方法

        /// <summary>
        /// 期权合约列表
        /// </summary>
        /// <returns></returns>
        public List<OptionCodeItem> QueryOptionCodes()
        {
            // Locks the snapshot collection object held by the field at entry. The code-info
            // handler replaces the field with a new collection, so a call that starts after that
            // swap locks the new one.
            lock (rspQryHQSnapshots)
            {
                // Today's date formatted as yyyyMMdd and read as an integer. For such eight-digit
                // values integer order matches calendar order, so it can be compared directly with
                // the contract's EndDate number.
                var now = Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd"));
                var options = new List<OptionCodeItem>();
                foreach (var code in rspQryHQSnapshots)
                {
                    // Only snapshots of product type '7' are turned into option items; the comment
                    // below gives '7' as options on the Shanghai market.
                    if (code.ProductType == '7')
                    {
                        //ProductType 2是股票期权，1是，4是ETF        上海市场，1是股票/ETF  2是基金  3是债券  6是权证   7是期权
                        //8是股息（计算股息收益，下的股息代码）
                        var optionitem = Converts.OptionConvert.ConvertToOption(code);
                        // The converter may return null, and such snapshots are skipped. A
                        // contract whose EndDate equals today still passes because the test is <=;
                        // only contracts with earlier end dates drop out.
                        if (optionitem != null && now <= optionitem.EndDate)
                        {
                            options.Add(optionitem);
                        }
                    }
                }
                return options;
            }
        }

        /// <summary>
        /// 账户期权资产
        /// </summary>
        /// <returns></returns>
        public OptionAssetItem QueryOptionAsset()
        {
            // Starts from a fresh item, so a missing fund record yields an item with default
            // values rather than null.
            var result = new OptionAssetItem();
            // Reads the futures fund record for exchange type B of the adapter's user. The
            // overload taking an account reads the stock-option fund record instead.
            var fund = ClientService.GetInstance().GetFutuFundInfoByUserBase(user, ExchangeTypeConvert.B);
            if (fund != null)
            {
                result.EnableBalance = fund.EnableBalance;//可用金额
                result.FetchBalance = fund.FetchBalance;// 可取资金;
                result.IncomeBalance = fund.HoldIncome;// 总收益.
                result.UsedBailBalance = fund.HoldMargin;//已用保证金
                result.TotalAsset = fund.EquityBalance;//我的总资产 可用资金+持仓市值-持仓成本
                result.RiskDegree = fund.ClientRiskRate;//风险度
            }
            return result;
        }

        /// <summary>
        /// 持仓期权资金查询
        /// </summary>
        /// <returns></returns>
        public List<OptionHoldItem> QueryOptionHolds()
        {
            // Serializes callers of both QueryOptionHolds overloads. The list is rebuilt from the
            // client service on each call rather than cached.
            lock (holdsLocker)
            {
                List<OptionHoldItem> result = new List<OptionHoldItem>();
                // Holds come from GetAllHolds with an empty filter and are kept only when Product
                // reports type '7' for the code. Product is called without an exchange here, so
                // the quote lookup uses an empty exchange.
                foreach (var item in ClientService.GetInstance().GetAllHolds("").Where(x => Product(x.EntrustCode) == '7' /*PROD_NATURE_OPT*/))
                {
                    // ContractCode and OptionName both take CodeName, and CostBalance and
                    // CostPrice both take CostPrice, so each pair carries the same value.
                    var temp = new OptionHoldItem()
                    {
                        HoldAmount = item.HoldAmount,  //总持仓 10
                        ContractCode = item.CodeName,    // 600060742
                        CostBalance = item.CostPrice,
                        CostPrice = item.CostPrice,
                        CurrentAmount = item.CurrentAmount,
                        EnableAmount = item.EnableAmount,
                        ExchangeType = item.ExchangeType,
                        IncomeBalance = item.HoldIncomeFloat,
                        MarketValue = item.MarketValue,
                        OptionCode = item.EntrustCode,
                        StockCode = item.UnderlyingCode,
                        OptionName = item.CodeName,
                        //实际持仓保证金
                        RealHoldMargin = item.HoldMargin
                    };
                    result.Add(temp);
                }
                return result;
            }
        }

        /// <summary>
        /// 查询期权委托信息
        /// </summary>
        /// <returns></returns>
        public List<OptionEntrustItem> QueryOptionEntrusts()
        {
            // Shares ordersLocker with the futures order queries and GetFutureKey, so these
            // lookups don't overlap with each other.
            lock (ordersLocker)
            {
                // Orders are fetched afresh from the client service for the adapter's user, not
                // taken from the rspQryOrders list read at construction.
                List<RspQryOrder> orders = ClientService.GetInstance().GetOrderByUserBase(user, "");
                List<OptionEntrustItem> optionEntrusts = new List<OptionEntrustItem>();
                foreach (var order in orders)
                {
                    // Product is called twice with the order's own exchange. An order passes when
                    // its quote's product type is '2' or '7'; a code with no quote gets '1' from
                    // Product and is left out.
                    if (Product(order.EntrustCode, order.ExchangeType) == '2' || Product(order.EntrustCode, order.ExchangeType) == '7')
                    {
                        optionEntrusts.Add(new OptionEntrustItem()
                        {
                            BusinessPrice = order.BusinessPrice,//成交价格
                            BatchNo = order.BatchNo,
                            BusinessAmount = order.BusinessAmount,//成交数量
                            BusinessBalance = order.BusinessBalance,//成交金额
                            CancelInfo = order.WithdrawReason.ToString(),
                            ExchangeType = order.ExchangeType,
                            EntrustAmount = order.EntrustAmount,
                            EntrustBS = Converts.OptionConvert.ConvertEntrustBS(order.EntrustBs),
                            EntrustPrice = order.EntrustPrice,
                            EntrustNo = order.EntrustNo,
                            EntrustStatus = Converts.OptionConvert.ConvertEntrustStatus(order.EntrustStatus),
                            EntrustTime = order.EntrustTime,
                            EntrustOC = Converts.OptionConvert.ConvertFuturesDirection(order.EntrustKp),
                            OptionCode = order.EntrustCode,
                            OptionName = order.CodeName,
                            StockCode = order.UnderlyingCode
                        });
                    }
                }
                return optionEntrusts;
            }
        }

        /// <summary>
        /// 期权委托
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public StockOptionEntrustResponse StockOptionEntrust(StockOptionEntrustRequest entrust)
        {
            // Any side other than EntrustBuy is sent as '2'. The open/close flag and the exchange
            // are mapped back to the server's codes by the converter, and the fund account is null
            // when there is no user.
            var entrust_item = new ReqEntrustField
            {
                EntrustCode = entrust.OptionCode,
                EntrustBs = (entrust.EntrustBS == EntrustBS.EntrustBuy ? '1' : '2'),
                EntrustPrice = entrust.EntrustPrice,
                EntrustAmount = entrust.EntrustAmount,
                EntrustKp = Converts.OptionConvert.ConvertBackFuturesDirection(entrust.EntrustOC),
                EntrustProp = entrust.EntrustProp,
                ExchangeType = Converts.OptionConvert.ConvertBackExchange(entrust.ExchangeType),
                FundAccount = user?.AccountID
            };
            // As in StockEntrust, the order is reported by its own answer; without one it failed.
            RspEntrust answer = EntrustAndWait(entrust_item);
            // An order counts as accepted only when an answer arrived in time and its ErrorNo is
            // 0. A null answer covers both a failed send and a timeout.
            bool accepted = answer != null && answer.ErrorNo == 0;
            var result = new StockOptionEntrustResponse();
            if (accepted)
            {
                result.HasError = !accepted;
                result.EntrustNo = answer.EntrustNo;
                // On acceptance the response carries the server's order number and the Comitted
                // status.
                result.EntrustStatus = EntrustStatus.Comitted;
                return result;
            }
            else
            {
                result.HasError = !accepted;
                // When no answer came, ErrorInfo is null and only HasError and the Invalid status
                // report the failure.
                result.ErrorInfo = answer?.ErrorInfo;
                result.EntrustStatus = EntrustStatus.Invalid;
                return result;
            }
        }

        /// <summary>
        /// 期权撤单
        /// </summary>
        /// <param name="entrust"></param>
        /// <returns></returns>
        public StockOptionWithDrawResponse StockOptionWithdrawEntrust(StockOptionWithdrawRequest request)
        {
            var withdraw = new ReqWithdrawField();
            // Finds the first of the user's current orders with the requested number. When none
            // matches, the result is null and the cancel is sent anyway.
            var entrust = ClientService.GetInstance().GetOrderByUserBase(user, "").FirstOrDefault(e => e.EntrustNo == request.EntrustNo);
            // Orders in status '8', '6' or '5' are already finished, so the call reports success
            // without sending a cancel.
            if (entrust != null && (entrust.EntrustStatus == '8' || entrust.EntrustStatus == '6' || entrust.EntrustStatus == '5'))
            {
                //8,成交状态   6，已报废  5， 已撤单
                var resulTemp = new StockOptionWithDrawResponse();
                resulTemp.HasError = false;
                return resulTemp;
            }
            // The order number travels as ConfirmId text, and the exchange is mapped back to the
            // server's code.
            withdraw.ConfirmId = request.EntrustNo.ToString();
            withdraw.EntrustCode = request.Code;
            withdraw.ExchangeType = Converts.OptionConvert.ConvertBackExchange(request.ExchangeType);
            // Cleared before sending, so the value read after the wait comes from a withdraw
            // notice that arrived after this point. That notice may belong to this order or any
            // other, because the handler keeps only the latest one.
            optionWithdrawInfo = "";
            ClientService.GetInstance().Withdraw(withdraw, user);
            // Gives the withdraw notice 500 ms to arrive. The return value of Withdraw is not
            // consulted; the outcome comes only from what ClientService_RspWithdrawNotice stored.
            Thread.Sleep(500);
            var result = new StockOptionWithDrawResponse();
            // Success only when the handler stored Status.P000, which it does for ErrorNo 0;
            // otherwise the stored text becomes ErrorInfo.
            result.HasError = optionWithdrawInfo != Status.P000;
            result.ErrorInfo = optionWithdrawInfo;
            return result;
        }

        /// <summary>
        /// 获取交易服务器时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetTradeServiceTime() {
            // Uses the local machine clock.
            return DateTime.Now;
        }
        /// <summary>
        /// 获取行情服务器时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetQuoteServiceTime() {
            // The local clock shifted by serviceTimeSpan.
            return DateTime.Now.Add(serviceTimeSpan);
        }
        #endregion

        TimeSpan serviceTimeSpan;
        #region 构造
        public OptionAdapter(UserBase user) {
            // Snapshot of all market codes. It is replaced whenever a code-info init notice
            // arrives.
            rspQryHQSnapshots = PublicDataService.GetInstance().GetAllMarketCode();
            // Orders of all users, read once here. The futures order queries and GetFutureKey read
            // this list, while the option order queries fetch orders again on each call.
            rspQryOrders = ClientService.GetInstance().GetAllOrders("");
            // Each handler is removed before it is added, so this instance holds at most one
            // subscription per event. Delegates bound to other instances compare unequal and stay
            // subscribed.
            ClientService.GetInstance().OrderNotify -= new Action<RspQryOrder>(ClientService_OrderNotify);
            ClientService.GetInstance().OrderNotify += new Action<RspQryOrder>(ClientService_OrderNotify);
            ClientService.GetInstance().RspEntrustNotice -= new Action<RspEntrust>(ClientService_RspEntrustNotice);
            ClientService.GetInstance().RspEntrustNotice += new Action<RspEntrust>(ClientService_RspEntrustNotice);
            ClientService.GetInstance().RspOrderNotify -= new Action<RspQryOrder>(ClientService_RspOrderNotify);
            ClientService.GetInstance().RspOrderNotify += new Action<RspQryOrder>(ClientService_RspOrderNotify);
            ClientService.GetInstance().RspWithdrawNotice -= new Action<RspWithdraw>(ClientService_RspWithdrawNotice);
            ClientService.GetInstance().RspWithdrawNotice += new Action<RspWithdraw>(ClientService_RspWithdrawNotice);
            ClientService.GetInstance().CodeInfoInitNotify -= new Action<CodeInfoInit>(OMainWindow_CodeInfoInitNotify);
            ClientService.GetInstance().CodeInfoInitNotify += new Action<CodeInfoInit>(OMainWindow_CodeInfoInitNotify);
            this.user = user;
        }   
        
        private void OMainWindow_CodeInfoInitNotify(CodeInfoInit obj)
        {
            // Replaces the reference instead of editing the old collection, so a query already
            // iterating keeps the collection it started with.
            rspQryHQSnapshots = PublicDataService.GetInstance().GetAllMarketCode();
        }
        //回调函数
        private void ClientService_OrderNotify(RspQryOrder order)
        {
           // Product uses the latest quote of the order's code. A code without a quote counts as
           // '1' and is reported as a futures order.
           var type= Product(order.EntrustCode);
            // Product types other than '1', '2' and '7' raise no event.
            switch (type)
            {
                case '1'://统一交易期货
                    var futuOrder = Converts.OptionConvert.ConvertToFutuEntrust(order);
                    // When there are no subscribers, the null-conditional call does nothing.
                    FutuEntrustReturn?.Invoke(futuOrder);
                    break;
                case '2':  //个股期权
                case '7':  //OPT_PROD_TYPE_TGIT统一交易期权
                    var optionOrder = Converts.OptionConvert.ConvertToOptionEntrust(order);
                    OptionEntrustReturn?.Invoke(optionOrder);
                    break;
            }
        }


        private void ClientService_RspEntrustNotice(Prironor.DataModel.Rsponse.RspEntrust rspEntrust)
        {
            // Keeps whether the latest answer of any order was accepted (ErrorNo 0) and its text.
            // StockOptionEntrust reads its own order's answer, not these fields.
            hasOptionEntrust = rspEntrust.ErrorNo == 0;
            optionEntrustInfo = rspEntrust.ErrorInfo;
        }


        private void ClientService_RspOrderNotify(RspQryOrder rspOrder)
        {
            // Keeps the number of the latest order notice of any order. StockOptionEntrust takes
            // its order's number from that order's own answer.
            hasOptionEntrust = true;
            optionEntrustNo = rspOrder.EntrustNo;
        }

        private void ClientService_RspWithdrawNotice(Prironor.DataModel.Rsponse.RspWithdraw rspWithdraw)
        {
            // Keeps only the latest withdraw answer of any order: Status.P000 when ErrorNo is 0,
            // otherwise the error text. StockOptionWithdrawEntrust compares this value with
            // Status.P000 after its wait.
            optionWithdrawInfo = rspWithdraw.ErrorNo == 0 ? Status.P000 : rspWithdraw.ErrorInfo;
        }

        #endregion



        #region 私有成员
       
        /// <summary>
        /// Market snapshots used by the option, ETF and contract list queries.
        /// OMainWindow_CodeInfoInitNotify replaces the whole collection.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> rspQryHQSnapshots;
        /// <summary>
        /// Orders captured at construction, read under ordersLocker by the futures order queries
        /// and GetFutureKey.
        /// </summary>
        private List<RspQryOrder> rspQryOrders = new List<RspQryOrder>();
        /// <summary>
        /// Guards the order queries; none of the event handlers in this class take it.
        /// </summary>
        private readonly object ordersLocker = new object();
        /// <summary>
        /// Guards both QueryOptionHolds overloads.
        /// </summary>
        private readonly object holdsLocker = new object();
        /// <summary>
        /// Guards the account-taking QueryOptionAsset.
        /// </summary>
        private readonly object assetLocker = new object();
        private UserBase user;
        /// <summary>
        /// Answers that FutureEntrust scans for a match on code and order reference; a reported
        /// answer is removed from this list.
        /// </summary>
        private List<RspEntrust> rspEntrusts = new List<RspEntrust>();
        /// <summary>
        /// The answer FutureEntrust found, cleared once it has been reported.
        /// </summary>
        private RspEntrust rspEntrust;
        /// <summary>
        /// Written by the entrust and order notice handlers from answers to any order.
        /// </summary>
        private string optionEntrustInfo;
        private int optionEntrustNo;
        private bool hasOptionEntrust;
        /// <summary>
        /// Latest withdraw outcome, written by ClientService_RspWithdrawNotice and read by
        /// StockOptionWithdrawEntrust after its wait.
        /// </summary>
        private string optionWithdrawInfo;
        #endregion

        #region 委托成员
        public event SecuEntrustReturnEventHandler SecuEntrustReturn;
        public event SecuErrorEventHandler SecuErrorResponse;
        /// <summary>
        /// FutuEntrustReturn and OptionEntrustReturn are raised from ClientService_OrderNotify
        /// according to the code's product type.
        /// </summary>
        public event FutuEntrustReturnEventHandler FutuEntrustReturn;
        public event OptionEntrustReturnEventHandler OptionEntrustReturn;
        public event ControlCloseHandler ControlClosed;
        #endregion
        #region 私有成员
        #region 通用
        /// <summary>
        /// 根据委托代码查询是否存在于行情中
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private char Product(string code, string exchange = "")
        {
            // Looks up the latest quote for the code, using exchange "" when callers omit it. Its
            // ProductType drives how orders, holds and contracts are classified across this class.
            var rsp = PublicDataService.GetInstance().GetLastHQ(code, exchange);
            if (rsp != null)
            {
                return rsp.ProductType;
            }
            else
            {
                //没有从行情携带商品类型，默认为期货
                return '1';
            }
        }
        #endregion

        #region ETF
        /// <summary>
        /// 交易商品行情合约标的关系 (期权标的合约相关-ETF)
        /// </summary>       
        public List<ETFCodeQueryResponse> QueryETFCode()
        {
            var list = new List<ETFCodeQueryResponse>();
            // Shares locker with the contract list queries. The query pairs every snapshot with
            // every snapshot, so the work grows with the square of the count. The match is a
            // substring test, so an underlying code that contains several ETF codes yields one
            // identical row per ETF.
            lock (locker)
            {
                 // Each snapshot p whose underlying is an ETF r. A snapshot with no underlying
                 // (null) relates to none.
                 var rsptfs = from p in rspQryHQSnapshots
                            from r in rspQryHQSnapshots
                            where r.BusiType == Prironor.DataModel.Common.BusiType.E_TF &&
                            p.UnderlyingCode?.Contains(r.Code) == true
                            select new ETFCodeQueryResponse
                            {
                                // FundCode is the matched snapshot's own code, and StockCode is
                                // its underlying code, not the ETF's code.
                                FundCode = p.Code,
                                StockCode = p.UnderlyingCode
                              
                            };
                // The query is deferred; ToList runs it here, while locker is still held.
                list= rsptfs.ToList();
            }
            return list;
        }
        #endregion

        #region ETF篮子
        /// <summary>
        /// ETF合约篮子查询
        /// </summary>
        private readonly object locker = new object();

        /// <summary>
        /// ETF合约篮子查询
        /// </summary>
        /// <param name="eTF"></param>
        /// <returns></returns>
        public List<ETFDetailInfoResponse> QueryEtfDetail(ETFDetailInfoRequest eTF)
        {
            AutoResetEvent auto = new AutoResetEvent(false);
            return new List<ETFDetailInfoResponse>();
        }
        #endregion

        #region 期权合约列表(期权到期月查询，)
        /// <summary>
        /// 期权合约列表
        /// </summary>
        /// <returns></returns>
        public List<ContractTypeQueryResponse> QueryIndexType()
        {
            var list = new List<ContractTypeQueryResponse>();
            lock (locker)
            {
                // Each snapshot is converted and kept when its exchange type is "4" and its
                // contract type starts with "9999". Matches are not deduplicated, so snapshots
                // sharing a contract type give repeated entries.
                foreach (var code in rspQryHQSnapshots)
                {
                    var codeinfo = Converts.OptionConvert.ConvertToContract(code);
                    if (codeinfo.ExchangeType == "4"/*OPT_TYPE_GOPT*/ && codeinfo.ContractType.StartsWith("9999"))
                    {
                        list.Add(new ContractTypeQueryResponse()
                        {
                            ContractType = codeinfo.ContractType
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 期权合约列表查询
        /// </summary>
        /// <returns></returns>
        public List<ContractCodeQueryResponse> QueryContractCode()
        {
            var list = new List<ContractCodeQueryResponse>();
            lock (locker)
            {
                foreach (var code in rspQryHQSnapshots)
                {
                    var codeinfo = Converts.OptionConvert.ConvertToContract(code);
                    // Null conversions are skipped first. Beyond the exchange type and the "9999"
                    // prefix, the code must be exactly six characters: "999901" passes, while
                    // "9999010" and "99990" don't.
                    if (codeinfo != null && codeinfo.ExchangeType == "4"/*OPT_TYPE_GOPT*/ && codeinfo.ContractCode.StartsWith("9999") && codeinfo.ContractCode.Length == 6)
                    {
                        list.Add(codeinfo);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 所有合约列表
        /// </summary>
        /// <returns></returns>
        public List<ContractCodeQueryResponse> QueryAllContractCode()
        {
            lock (locker)
            {
                var codes = new List<ContractCodeQueryResponse>();
                foreach (var code in rspQryHQSnapshots)
                {
                    // Keeps product types '1' and '2' only, and drops snapshots the converter
                    // can't turn into a contract.
                    if (code.ProductType == '1'  /*OPT_PROD_TYPE_FUTU期货*/|| code.ProductType == '2' /*OPT_PROD_TYPE_STGQ股票期权*/)
                    {
                        var datax = Converts.OptionConvert.ConvertToContract(code);
                        if (datax != null)
                        {
                            codes.Add(datax);
                        }
                    }
                }
                return codes;
            }
        }
        #endregion

        #region 股票委托
        /// <summary>
        /// 股票持仓委托批次查询
        /// </summary>
        /// <returns></returns>
        public List<StockEntrustQueryResponse> QueryStockEntrust(string AccountID)
        {
            return new List<StockEntrustQueryResponse>();
        }

        /// <summary>
        /// 股票历史委托批次查询
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public List<StockHistEntrustQueryResponse> QueryHistStockEntrust(int start, int end, string AccountID)
        {
            return new List<StockHistEntrustQueryResponse>();
        }

      
        /// <summary>
        /// 批次号委托查询
        /// </summary>
        /// <param name="job"></param>
        /// <returns></returns>
        public List<StockEntrustQueryResponse> QueryStockEntrustByBatchNo(int? BatchNo = null, int? EntrustNo = null)
        {
            return new List<StockEntrustQueryResponse>();
        }

        /// <summary>
        /// 成交查询
        /// </summary>
        /// <param name="job"></param>
        /// <returns></returns>
        public List<StockEntrustQueryResponse> QueryStockDeal(int EntrustNo)
        {
            return new List<StockEntrustQueryResponse>();
        }
        #endregion
        #region 股票持仓
        /// <summary>
        /// 股票持仓
        /// </summary>
        /// <returns></returns>
        public List<StockHoldInfoQueryResponse> QueryStockHold(string AccountID)
        {
            return new List<StockHoldInfoQueryResponse>();
        }

        #endregion



        #region 股票委托
        /// <summary>
        /// 备兑证券批量委托 2008
        /// </summary>
        /// <returns></returns>
        public ComStockEntrustResponse ComStockBatchEntrust(List<StockEntrustRequest> OrderNormalStocks, int ComStockEntrustSeriesNo)
        {
            var result = new ComStockEntrustResponse();
            var req = new ComStockEntrustRequest();
            req.EntrustNum = OrderNormalStocks.Count();
            return result;
        }


        /// <summary>
        /// 股票撤单请求，查询证券公司的委托流水号
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public ComStockWithdrawResponse ComStockWithdrawEntrust(List<StockWithdrawEntrustRequest> request)
        {
            AutoResetEvent auto = new AutoResetEvent(false);
            return new ComStockWithdrawResponse();
        }
        #endregion


        #region 期货查询
        /// <summary>
        /// 期货委托查询
        /// </summary>
        /// <returns></returns>
        public List<FutureEntrustQueryResponse> QueryFutureEntrust()
        {
            // Reads rspQryOrders, filled in the constructor. Only codes of product type '1' are
            // kept, which includes codes with no quote, since Product reports those as '1'.
            lock (ordersLocker)
            {
                var entrusts = new List<FutureEntrustQueryResponse>();
                foreach (var order in rspQryOrders)
                {
                    //只取期货类型
                    if (Product(order.EntrustCode) == '1')
                    {
                        entrusts.Add(Converts.OptionConvert.ConvertToFutuEntrust(order));
                    }
                }
                return entrusts;
            }
        }

        /// <summary>
        /// 期货历史委托查询
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public List<FutureHistEntrustQueryResponse> QueryHistFutureEntrust(int start, int end)
        {
            var histEntrusts = new List<FutureHistEntrustQueryResponse>();
            var hisOrderRequest = new ReqHisOrderField
            {
                BeginDate = start,
                EndDate = end
            };
            ClientService.GetInstance().ReqHisOrder(hisOrderRequest, user);
            return histEntrusts;
        }

        /// <summary>
        /// 查询期货持仓
        /// </summary>
        /// <returns></returns>
        public List<FutureHoldInfoQueryResponse> QueryFutureHold()
        {
            // The filter is lazy, and Product runs when ToList enumerates: once per hold, and a
            // second time when the first test fails. Holds of type '1' or '2' pass.
            var holds = ClientService.GetInstance().GetAllHolds("").Where(h => Product(h.EntrustCode) == '1' || Product(h.EntrustCode) == '2' /*期权、期货*/);
            // The Old amounts are the parts not from today. With HoldAmount 10 and CurrentAmount
            // 4, OldHoldAmount is 6; with EnableAmount 8 and RealEnableAmount 3, OldEnableAmount
            // is 5. EntrustBs '1' maps to buy and any other value to sell.
            return holds.Select(hold => new FutureHoldInfoQueryResponse()
            {
                ContractCode = hold.EntrustCode,
                EntrustBS = hold.EntrustBs == '1' ? EntrustBS.EntrustBuy : EntrustBS.EntrustSell,
                HoldAmount = hold.HoldAmount,
                EnableAmount = hold.EnableAmount,
                OpenPrice = hold.CostPrice,
                Margin = hold.HoldMargin,
                HoldProfit = hold.HoldIncome,
                TodayHoldAmount = hold.CurrentAmount,
                TodayEnableAmount = hold.RealEnableAmount,
                OldHoldAmount = hold.HoldAmount - hold.CurrentAmount,//历史持仓量
                OldEnableAmount = hold.EnableAmount - hold.RealEnableAmount,//历史可用持仓量
                HedgeType = hold.Hedge
            }).ToList();
        }

        /// <summary>
        /// 期货资金查询
        /// </summary>
        /// <returns></returns>
        public FutureQryBalanceResponse QueryFutureBalance()
        {
            // Returns a response with default values when no fund record exists. HoldBanlance
            // takes the held margin, and both balance fields take EnableBalance.
            var balance = new FutureQryBalanceResponse();
            var fund = ClientService.GetInstance().GetFutuFundInfoByUserBase(user, ExchangeTypeConvert.B);
            if (fund != null)
            {
                balance.EnableBalance = fund.EnableBalance;
                balance.HoldBanlance = fund.HoldMargin;
                balance.TotalBalance = fund.EnableBalance;
            }
            return balance;
        }
        #endregion


        /// <summary>
        /// 根据会话号查询期货委托
        /// </summary>
        /// <param name="entrust"></param>
        public FutureEntrustQueryResponse GetFutureKey(FutureEntrustRequest entrust)
        {
            FutureEntrustQueryResponse result = new FutureEntrustQueryResponse();
            lock (ordersLocker)
            {
                // Takes the first order in the construction-time list with the request's session
                // id. The response is empty, not null, when none matches.
                var entrustTemp = rspQryOrders.FirstOrDefault(en => en.SessionNo == entrust.SessionId);
                if (entrustTemp != null)
                {
                    result = Converts.OptionConvert.ConvertToFutuEntrust(entrustTemp);
                }
            }
            return result;
        }


        /// <summary>
        /// 期货委托
        /// </summary>
        /// <param name="entrust"></param>
        public FutureEntrustResponse FutureEntrust(FutureEntrustRequest entrust)
        {
            // SessionNo, the order reference and FrontId (sent as EntrustNo) come from the
            // request. The property flag is sent as text, and any side other than buy becomes '2'.
            var entrust_item=new ReqEntrustField
            {
                SessionNo=entrust.SessionId,
                EntrustCode=entrust.ContractCode,
                EntrustBs=entrust.EntrustBS == EntrustBS.EntrustBuy ? '1' : '2',
                EntrustPrice=entrust.EntrustPrice,
                EntrustAmount=entrust.EntrustAmount,
                EntrustKp=Converts.OptionConvert.ConvertBackFuturesDirection(entrust.FuturesDirection),
                EntrustProp=entrust.EntrustProp.ToString(),
                ExchangeType=Converts.OptionConvert.ConvertBackExchange(entrust.ExchangeType),
                EntrustReference=entrust.OrderRef,
                EntrustNo=entrust.FrontId
            };

          var result = ClientService.GetInstance().Entrust(entrust_item, user);
            if (!result)
            {
                var start = Environment.TickCount;
                //等待委托
                while (Environment.TickCount - start < 500)
                {                   
                    foreach (var item in rspEntrusts)
                    {
                        if (item.EntrustCode == entrust_item.EntrustCode && item.EntrustReference == entrust_item.EntrustReference)
                        {
                            this.rspEntrust = item;
                            break;
                        }
                    }
                }
            }
            //返回成功
            if (rspEntrust != null)
            {
                // A stored answer is reported with its session, number, reference and status. It
                // is then removed from rspEntrusts and the field is cleared, so a later call can't
                // report it again.
                var optionResult = new FutureEntrustResponse();
                optionResult.SessionId = rspEntrust.SessionNo;
                optionResult.FrontId = rspEntrust.EntrustNo;
                optionResult.OrderRef = rspEntrust.EntrustReference;
                optionResult.CancleInfo = rspEntrust.WithdrawReason.ToString();
                optionResult.EntrustStatus = Converts.OptionConvert.ConvertEntrustStatus(rspEntrust.EntrustStatus);
                rspEntrusts.Remove(rspEntrust);
                rspEntrust = null;
                return optionResult;
            }
                    FutureEntrustResponse optionErrorResult = new FutureEntrustResponse();
            // Without a stored answer, HasError mirrors the result of the send.
            optionErrorResult.HasError = !result;
            return optionErrorResult;
        }

        /// <summary>
        /// 期货撤单
        /// </summary>
        /// <param name="requset"></param>
        /// <returns></returns>
        public FutureWithdrawResponse FutureWithdrawEntrust(FutureWithdrawRequset requset)
        {
            var result = new FutureWithdrawResponse();
            var withdrawrequest = new ReqWithdrawField
            {
                EntrustCode = requset.ContractCode,
                SessionNo = requset.SessionId,
                EntrustReference = requset.OrderRef
            };
            // The cancel is keyed by code, session and order reference. HasError reflects only
            // whether Withdraw returned true, since no withdraw answer is awaited.
            var resp = ClientService.GetInstance().Withdraw(withdrawrequest, user);
            result.HasError = !resp;
            return result;
        }

        /// <summary>
        /// 股票委托
        /// </summary>
        /// <param name="request"></param>
        public StockEntrustResponse StockEntrust(StockEntrustRequest entrust)
        {
            var entrust_item = new ReqEntrustField
            {
                EntrustCode = entrust.StockCode,
                EntrustBs = (entrust.EntrustBS == EntrustBS.EntrustBuy ? '1' : '2'),
                EntrustPrice = entrust.EntrustPrice,
                EntrustAmount = entrust.EntrustAmount,
                EntrustProp = entrust.EntrustProp,
                ExchangeType = Converts.OptionConvert.ConvertBackExchange(entrust.ExchangeType),
                FundAccount = user?.AccountID
            };
            // The response echoes the request's fields, so they are present whatever the outcome.
            var result = new StockEntrustResponse
            {
                ExchangeType = entrust.ExchangeType,
                StockCode = entrust.StockCode,
                StockName = entrust.StockName,
                EntrustBS = entrust.EntrustBS,
                EntrustAmount = entrust.EntrustAmount,
                EntrustPrice = entrust.EntrustPrice,
                BatchNo = entrust.BatchNo
            };
            //等待委托
            RspEntrust answer = EntrustAndWait(entrust_item);
            // An error is flagged when no answer came, through a failed send or a timeout, or when
            // ErrorNo is nonzero. With no answer EntrustNo is 0, and any error sets the Invalid
            // state.
            result.HasError = answer == null || answer.ErrorNo != 0;
            result.ErrorInfo = answer?.ErrorInfo;
            result.EntrustNo = answer?.EntrustNo ?? 0;
            result.EntrustState = result.HasError ? EntrustStatus.Invalid : EntrustStatus.Comitted;
            return result;
        }

        /// <summary>
        /// Sends the order and returns its answer, matched by account and order reference (answers
        /// of every account come here, references are per account); null when the send fails or no
        /// answer comes within WaitAnswer.
        /// </summary>
        private RspEntrust EntrustAndWait(ReqEntrustField entrust_item)
        {
            // Signalled by the handler below once the matching answer arrives.
            AutoResetEvent auto = new AutoResetEvent(false);
            RspEntrust answer = null;
            // Answers to all orders pass through this handler; only the one with this account and
            // reference is kept.
            Action<RspEntrust> onAnswer = rsp =>
            {
                if (rsp.FundAccount == entrust_item.FundAccount && rsp.EntrustReference == entrust_item.EntrustReference)
                {
                    answer = rsp;
                    auto.Set();
                }
            };
            // Subscribing before sending means an answer that arrives right after Entrust returns
            // is still caught.
            ClientService.GetInstance().RspEntrustNotice += onAnswer;
            // The && skips the wait when Entrust returns false, so a failed send returns null at
            // once. Otherwise the wait ends at the answer or after WaitAnswer.
            bool answered = ClientService.GetInstance().Entrust(entrust_item, user) && auto.WaitOne(WaitAnswer);
            // Unsubscribing stops the lambda, which holds this call's locals, from catching later
            // answers. An answer arriving after the timeout but before this line is stored but not
            // returned, because answered is already false.
            ClientService.GetInstance().RspEntrustNotice -= onAnswer;
            return answered ? answer : null;
        }

        /// <summary>How long a stock or option order, or a stock cancel, waits for the server's answer.</summary>
        private static readonly TimeSpan WaitAnswer = TimeSpan.FromSeconds(5);




        /// <summary>
        /// 股票撤单
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public StockWithdrawResponse StockWithdrawEntrust(StockWithdrawEntrustRequest request)
        {
            var result = new StockWithdrawResponse();
            AutoResetEvent auto = new AutoResetEvent(false);
            // The event is set by the answer to the cancel of this order (its old entrust number).
            RspWithdraw answer = null;
            // Only the answer whose OldEntrustNo equals the cancelled order's number is taken.
            Action<RspWithdraw> onAnswer = rsp =>
            {
                if (rsp.OldEntrustNo == request.EntrustNo)
                {
                    answer = rsp;
                    auto.Set();
                }
            };
            // Subscribed before Withdraw is sent, so a quick answer is not missed.
            ClientService.GetInstance().RspWithdrawNotice += onAnswer;
            var withdraw = new ReqWithdrawField
            {
                EntrustNo = request.EntrustNo,
                EntrustCode = request.Code,
                ExchangeType = Converts.OptionConvert.ConvertBackExchange(request.Market)
            };
            // A failed send skips the wait; otherwise it waits at most WaitAnswer.
            bool answered = ClientService.GetInstance().Withdraw(withdraw, user) && auto.WaitOne(WaitAnswer);
            ClientService.GetInstance().RspWithdrawNotice -= onAnswer;
            // answer is dereferenced only when answered is true, and answered implies the handler
            // stored answer before setting the event.
            result.HasError = !answered || answer.ErrorNo != 0;
            result.ErrorInfo = answer?.ErrorInfo;
            // Falls back to the request's order number when no answer came.
            result.EntrustNo = answer?.EntrustNo ?? request.EntrustNo;
            return result;
        }




        #region 账户信息查询

        /// <summary>
        /// 账户信息查询 
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool CheckAccount(OptionGroupAccountType type, bool needLogin = true)
        {
            bool blExitsType = false;
            // Maps the account type to the BusiType the user must have, and any other type gives
            // false. user must be set, because its BusiType is read directly.
            switch (type)
            {
                case OptionGroupAccountType.OptionAccount:
                    blExitsType = (user.BusiType == BusiType.STOCK_OPTION);
                    break;
                case OptionGroupAccountType.FutuAccount:
                    blExitsType = (user.BusiType == BusiType.FUTURE_OPTION);
                    break;
                case OptionGroupAccountType.StockAccount:
                    blExitsType = (user.BusiType == BusiType.E_TF);
                    break;
                default:
                    break;
            }
            return blExitsType;
        } 
        #endregion

        /// <summary>
        /// 期货合约列表(其他所有)
        /// </summary>
        /// <returns></returns>
        public List<ContractCodeQueryResponse> QueryCommodityFuturesContract()
        {
            var list = new List<ContractCodeQueryResponse>();
            lock (locker)
            {
                foreach (var code in rspQryHQSnapshots)
                {
                    var codeinfo = Converts.OptionConvert.ConvertToContract(code);
                    // Keeps every converted contract whose exchange type isn't "4", the opposite
                    // of the filter in QueryContractCode and QueryIndexType.
                    if (codeinfo != null && codeinfo.ExchangeType != "4"/*OPT_TYPE_GOPT*/)
                    {
                        list.Add(codeinfo);
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// 期货资金查询
        /// </summary>
        /// <returns></returns>
        public FutureQryBalanceResponse QueryFutureBalance(string AccountID)
        {
            var res = new FutureQryBalanceResponse();
            // Uses the same mapping as the parameterless overload, from the futures fund record of
            // exchange type B; defaults remain when there is no record.
            var fund = ClientService.GetInstance().GetFutuFundInfoByUserBase(user, ExchangeTypeConvert.B);
            if (fund != null)
            {
                res.EnableBalance = fund.EnableBalance;
                res.HoldBanlance = fund.HoldMargin;
                res.TotalBalance = fund.EnableBalance;
            }

            return res;
        }



        /// <summary>
        ///  期权行权查询
        /// </summary>
        /// <returns></returns>
        public List<OptionExeassignResponse> QueryOptionExeassigns(string AccountID)
        {
            var OptionExeassign = new List<OptionExeassignResponse>();
            // Each row reaches the callback along with a last-row flag. A row is kept when any of
            // its account, exchange or underlying code is non-blank; rows with all three blank are
            // dropped.
            ClientService.GetInstance().ReqQryExerciseAssign(new ReqQryExerciseAssignField(), user, (rsp, isend) =>
            {
                if ((!string.IsNullOrWhiteSpace(rsp.AccountID)
                || !string.IsNullOrWhiteSpace(rsp.ExchangeID)
                || !string.IsNullOrWhiteSpace(rsp.UnderlyingInstrID)))
                {
                    var temp = new OptionExeassignResponse();
                    temp.ExchangeType = rsp.ExchangeID;
                    temp.ExefrozenBalance = rsp.ExerciseFrozenBalance;
                    temp.ExerciseAmount = rsp.ExerciseVolume;
                    temp.ExercisePrice = rsp.ExercisePrice;
                    temp.FundAccount = rsp.AccountID;
                    temp.OptionCode = rsp.InstrumentID;
                    // Every kept row gets the hold type OHoldAdjust.
                    temp.OptionHoldType = OptionHoldDirection.OHoldAdjust;
                    temp.OptionType = rsp.OptionsType;
                    temp.SettleAmount = (int)rsp.DeliveryVolume;
                    temp.SettleBalance = rsp.SettlementBalance;
                    temp.StockCode = rsp.UnderlyingInstrID;
                    OptionExeassign.Add(temp);
                }
            });
            return OptionExeassign;
        }
        /// <summary>
        /// 账户期权资产
        /// </summary>
        /// <returns></returns>
        public OptionAssetItem QueryOptionAsset(string account)
        {
            lock (assetLocker)
            {
                var result = new OptionAssetItem();
                // Reads the stock-option fund record, unlike the parameterless overload, which
                // reads futures fund info for exchange B.
                var fund =     ClientService.GetInstance().GetSoptFundInfoByUserBase(user);
                // EnableBalance, EnableBailBalance and FetchBalance all take AvailableBalance, and
                // both used-margin fields take Margin.
                result.EnableBalance = fund.AvailableBalance;//可用金额
                      result.TotalAsset = fund.Equity;//我的总资产 可用资金+持仓市值-持仓成本
                        result.RiskDegree = fund.RiskDegree;//风险度                                                            
                result.RealUsedBail = fund.Margin;//已用保证金
                result.UsedBailBalance = fund.Margin;//已用保证金
                result.EnableBailBalance = fund.AvailableBalance;
                result.FetchBalance = fund.AvailableBalance;// 可取资金;              
                result.FundAsset = fund.FundEquity;// 基金账户总资产
                result.IncomeBalance = fund.PositionProfit;        // 总收益.                                           
                result.RealRiskDegree = fund.HedgeRiskDegree;//实际真实风险度                                            
                return result;
            }
        }

        /// <summary>
        /// 持仓期权资金查询
        /// </summary>
        /// <returns></returns>
        public List<OptionHoldItem> QueryOptionHolds(string account)
        {
            lock (holdsLocker)
            {
                List<OptionHoldItem> result = new List<OptionHoldItem>();
                // Holds are filtered only by fund account, with no product-type test, and the
                // account string is copied into each item.
                foreach (var item in ClientService.GetInstance().GetAllHolds("").Where(h => h.FundAccount == account))
                {
                    var temp = new OptionHoldItem()
                    {
                        AccountID = account,
                        HoldAmount = item.HoldAmount,  //总持仓 10
                        ContractCode = item.CodeName,    // 600060742
                        CostBalance = item.CostPrice,
                        CostPrice = item.CostPrice,
                        CurrentAmount = item.CurrentAmount,
                        EnableAmount = item.EnableAmount,
                        ExchangeType = item.ExchangeType,           
                        HoldType = Converts.OptionConvert.ConvertHoldType(item), //当前持仓规则
                        IncomeBalance = item.HoldIncomeFloat,
                        MarketValue = item.MarketValue,
                        OptionCode = item.EntrustCode,
                        StockCode = item.UnderlyingCode,
                        OptionName = item.CodeName,
                        //实际持仓保证金
                        RealHoldMargin = item.HoldMargin
                    };
                    // Holdings of zero or less are left out.
                    if (temp.HoldAmount > 0)
                    {
                        result.Add(temp);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// 查询期权委托信息
        /// </summary>
        /// <returns></returns>
        public List<OptionEntrustItem> QueryOptionEntrusts(string account)
        {
            lock (ordersLocker)
            {
                List<RspQryOrder> orders = ClientService.GetInstance().GetOrderByUserBase(user, "");
                List<OptionEntrustItem> optionEntrusts = new List<OptionEntrustItem>();
                foreach (var order in orders)
                {
                    if (Product(order.EntrustCode, order.ExchangeType) == '2' || Product(order.EntrustCode, order.ExchangeType) == '7')
                    {
                        // Unlike the parameterless overload, ExchangeType goes through
                        // ConvertToExchange, and the item also carries the contract code, account
                        // and withdrawn amount.
                        optionEntrusts.Add(new OptionEntrustItem()
                        {
                            BusinessPrice = order.BusinessPrice,//成交价格
                            BatchNo = order.BatchNo,
                            BusinessAmount = order.BusinessAmount,//成交数量
                            BusinessBalance = order.BusinessBalance,//成交金额
                            CancelInfo = order.WithdrawReason.ToString(),
                            ExchangeType = Converts.OptionConvert.ConvertToExchange(order.ExchangeType),
                            EntrustAmount = order.EntrustAmount,
                            EntrustBS = Converts.OptionConvert.ConvertEntrustBS(order.EntrustBs),
                            EntrustPrice = order.EntrustPrice,
                            EntrustNo = order.EntrustNo,
                            EntrustStatus = Converts.OptionConvert.ConvertEntrustStatus(order.EntrustStatus),
                            EntrustTime = order.EntrustTime,
                            EntrustOC = Converts.OptionConvert.ConvertFuturesDirection(order.EntrustKp),
                            OptionCode = order.EntrustCode,
                            OptionName = order.CodeName,
                            StockCode = order.UnderlyingCode,
                            ContractCode = order.EntrustCode,//合约代码
                            AccountID = order.FundAccount,//账户ID
                            WithdrawAmount=order.WithdrawAmount //撤销数量
                        });
                    } 
                }
                // Sorted by order number, highest first. OrderByDescending keeps the fetch order
                // for equal numbers.
                optionEntrusts = optionEntrusts.OrderByDescending(item => item.EntrustNo).ToList();
                return optionEntrusts;
            }
        }

        #region 期货委托
        /// <summary>
        /// 期货历史委托批次查询
        /// </summary>
        /// <returns></returns>
        public List<FutureEntrustQueryResponse> QueryFutureEntrust(string AccountID)
        {
            lock (ordersLocker)
            {
                var e = new List<FutureEntrustQueryResponse>();
                // Applies the same product-type '1' filter as the parameterless QueryFutureEntrust
                // over the construction-time orders.
                foreach (var code in rspQryOrders)
                {
                    //不是期货类型，不支持
                    if (Product(code.EntrustCode) == /*OPT_PROD_TYPE_FUTU期货*/'1')
                    {
                        e.Add(Converts.OptionConvert.ConvertToFutuEntrust(code));
                    }

                }
                return e;
            }
        }
        #endregion
        #region 期货持仓
        /// <summary>
        /// 查询期货持仓
        /// </summary>
        /// <returns></returns>
        public List<FutureHoldInfoQueryResponse> QueryFutureHold(string AccountID)
        {
            AutoResetEvent auto = new AutoResetEvent(false);
            List<FutureHoldInfoQueryResponse> holdtask = new List<FutureHoldInfoQueryResponse>();
            // The query is lazy: ToList below runs Product for each hold and builds the same
            // fields as the parameterless QueryFutureHold.
            var datahold = from hold in ClientService.GetInstance().GetAllHolds("").Where(e => Product(e.EntrustCode) == '1' || Product(e.EntrustCode) == '2' /*期权、期货*/)
                           select new FutureHoldInfoQueryResponse()
                           {
                               ContractCode = hold.EntrustCode,
                               EntrustBS = hold.EntrustBs == '1' ? EntrustBS.EntrustBuy : EntrustBS.EntrustSell,
                               HoldAmount = hold.HoldAmount,
                               EnableAmount = hold.EnableAmount,
                               OpenPrice = hold.CostPrice,
                               Margin = hold.HoldMargin,
                               HoldProfit = hold.HoldIncome,
                               TodayHoldAmount = hold.CurrentAmount,
                               TodayEnableAmount = hold.RealEnableAmount,
                               OldHoldAmount = hold.HoldAmount - hold.CurrentAmount,//历史持仓量
                               OldEnableAmount = hold.EnableAmount - hold.RealEnableAmount,//历史可用持仓量
                               HedgeType = hold.Hedge
                           };
            return datahold.ToList();
        }
        #endregion
        #endregion
    }
}
