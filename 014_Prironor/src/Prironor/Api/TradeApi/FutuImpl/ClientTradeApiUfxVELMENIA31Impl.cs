/*
 * Turns trade API queries into numbered request objects sent over T2Comm, and subscribes to
 * numbered push topics over T2Suber. Each query method fills a request with login fields from User
 * and values from the caller's request, then runs it through RequestHelper. RequestHelper's lambda
 * turns each raw response into the caller's response type and passes it to the callback. For paged
 * queries, a final response that still carries a position string is not reported as the end: the
 * next start point is saved and the request is handed to the PagingData queue. The subscription
 * methods first split the user's fund accounts into groups whose joined length fits 255
 * characters.
 */
using System;
using System.Collections.Generic;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.VELMENIA.Request;
using Prironor.Api.Ufx.VELMENIA.Response;
using Prironor.DataModel.Common;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.Api.TradeApi.Extend;
using Req8020010 = Prironor.Api.Ufx.VELMENIA.Request.Req8020010;
using Req8021008 = Prironor.Api.Ufx.VELMENIA.Request.Req8021008;
using System.Resources;
using System.Reflection;
using System.Diagnostics;

namespace Prironor.Api.TradeApi.FutuImpl
{
    /// <summary>
    /// Inherits from ClientTradeApiUfxVELMENIA2Impl and replaces several of its queries and
    /// subscriptions; User, T2Comm, T2Suber and _positionStrDictionary come from that base.
    /// </summary>
    class ClientTradeApiUfxVELMENIA31Impl : ClientTradeApiUfxVELMENIA2Impl
    {
        public ClientTradeApiUfxVELMENIA31Impl(UserBase user, ServerConfig server)
            : base(user, server)
        {

        }
        /// <summary>
        /// Queries the trader accounts linked to the operator with request Req8020010. The callback
        /// may run several times, and only its last call carries true.
        /// </summary>
        public override int ReqAccInfoRelation(ReqAccInfoRelation req, Action<RspAccInfoRelation, bool> callback)
        {
            // Captures this method's own MethodBase so that PagingData can be handed the same
            // method when a further page is queued.
            MethodBase methodInfo = new StackFrame(0).GetMethod();
            var nreq = new Req8020010();
            nreq.RequestID = req.RequestID;
            nreq.OpBranchNo = User.OpBranchNo;
            nreq.OpEntrustWay = User.OpEntrustWay;
            nreq.BranchNo = User.BranchNo;
            nreq.OperatorNo = User.OperatorNo;
            nreq.Password = User.Password;
            nreq.UserToken = User.UserToken;
            // The page size here is always 1000, unlike the other paged queries, which take the
            // caller's RequestNum when it is positive.
            nreq.RequestNum = 1000;
            // The caller's position string is the start point; an empty one starts from the first
            // record.
            nreq.PositionStr = req.PositionStr;

            // RequestHelper calls this lambda for each response record, with isEnd telling whether
            // it is the last record of the current reply.
            return new RequestHelper<Req8020010, Rsp8020010>(nreq, (rsp, isEnd) =>
            {
                Rsp8020010 rspLite = rsp as Rsp8020010;

                #region convert rsp lite ==> rsp simple
                RspAccInfoRelation rsp_simple = new RspAccInfoRelation();

                rsp_simple.RequestID = rspLite.RequestID;
                rsp_simple.ErrorNo = rspLite.ErrorNo;
                rsp_simple.ErrorInfo = rspLite.ErrorInfo;

                rsp_simple.ServiceConfigIP = User.ServiceConfigIP;
                // A blank operator number in the reply falls back to the logged-in operator, so
                // OperatorNo is never left blank when User has one.
                rsp_simple.OperatorNo = string.IsNullOrWhiteSpace(rspLite.OperatorNo) ? User.OperatorNo : rspLite.OperatorNo;
                // The password is copied from the outgoing request, not from the reply.
                rsp_simple.Password = nreq.Password;
                rsp_simple.BranchNo = rspLite.BranchNo;
                rsp_simple.AccountName = rspLite.TraderAccountName;
                rsp_simple.AssetProp = rspLite.EnAssetProp;
                rsp_simple.PtunitStatus = rspLite.TraderacctStatus;

                // No broker ID comes back from this function, so an empty string is set
                // explicitly.
                rsp_simple.BrokerId = "";
                rsp_simple.FundAccount = rspLite.TraderAccount;
                rsp_simple.ClientName = rspLite.TraderAccountName;

                rsp_simple.SubsysId = rspLite.SubsysId;

                #endregion

                // The end flag passed to the callback starts as the reply's own end flag and is
                // cleared when another page follows.
                bool cb = isEnd;
                // The reply's end, together with a non-empty position string, means more records
                // remain. The caller's request object is updated in place with the new start point
                // and handed to PagingData with this method and the same callback, so the caller
                // sees one long stream that ends with a single true.
                if (isEnd && !string.IsNullOrEmpty(rspLite.PositionStr))
                {
                    cb = false;
                    req.PositionStr = rspLite.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, methodInfo, req, callback);
                }

                // The position string is set after the paging decision, so every record, including
                // the last of a page, reports where the next page starts.
                rsp_simple.PositionStr = rspLite.PositionStr;
                callback(rsp_simple, cb);
            }).Execute(T2Comm);
        }
        /// <summary>
        /// Queries account-group relations with request Req8020021 but reports them in the same
        /// RspAccInfoRelation shape, putting the group code and name into TraderId and TraderName.
        /// </summary>
        public int ReqAccGroupRelation(ReqAccInfoRelation req, Action<RspAccInfoRelation, bool> callback)
        {
            MethodBase methodInfo = new StackFrame(0).GetMethod();
            var nreq = new Req8020021();
            nreq.RequestID = req.RequestID;
            nreq.OpBranchNo = User.OpBranchNo;
            nreq.OpEntrustWay = User.OpEntrustWay;
            nreq.BranchNo = User.BranchNo;
            nreq.OperatorNo = User.OperatorNo;
            nreq.PasswordType = User.PasswordType;
            nreq.Password = User.Password;
            nreq.UserToken = User.UserToken;
            // Takes the caller's page size when positive, otherwise 1000; for example, RequestNum
            // 0 or -5 gives 1000, and 200 stays 200.
            nreq.RequestNum = req.RequestNum > 0 ? req.RequestNum : 1000;
            nreq.PositionStr = req.PositionStr;
            return new RequestHelper<Req8020021, Rsp8020021>(nreq, (rsp, isEnd) =>
            {
                Rsp8020021 rspLite = rsp as Rsp8020021;

                #region convert rsp lite ==> rsp simple
                RspAccInfoRelation rsp_simple = new RspAccInfoRelation();

                rsp_simple.RequestID = rspLite.RequestID;
                rsp_simple.ErrorNo = rspLite.ErrorNo;
                rsp_simple.ErrorInfo = rspLite.ErrorInfo;

                rsp_simple.ServiceConfigIP = User.ServiceConfigIP;
                // Unlike ReqAccInfoRelation, there is no fallback to User.OperatorNo here, so a
                // blank value in the reply stays blank.
                rsp_simple.OperatorNo = rspLite.OperatorNo;
                rsp_simple.Password = nreq.Password;

                rsp_simple.TraderId = rspLite.AccountGroupCode;
                rsp_simple.TraderName = rspLite.AccountGroupName;
                rsp_simple.BrokerId = "";
                rsp_simple.FundAccount = rspLite.TraderAccount;

                #endregion
                // Same paging rule as ReqAccInfoRelation: true reaches the callback only on the
                // last record of the last page.
                bool cb = isEnd;
                if (isEnd && !string.IsNullOrEmpty(rspLite.PositionStr))
                {
                    cb = false;
                    req.PositionStr = rspLite.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, methodInfo, req, callback);
                }
                rsp_simple.PositionStr = rspLite.PositionStr;
                callback(rsp_simple, cb);
            }).Execute(T2Comm);
        }
        /// <summary>
        /// Queries the combinations available to the operator with request Req8020023. Each record
        /// gives one trader account and combination number pair.
        /// </summary>
        public override int QryAvailableStrategyInfo(ReqStrategyInfo req, Action<RspStrategy, bool> callback)
        {
            MethodBase methodInfo = new StackFrame(0).GetMethod();
            var nreq = new Req8020023();
            nreq.RequestID = req.RequestID;
            nreq.OpBranchNo = User.OpBranchNo;
            nreq.OpEntrustWay = User.OpEntrustWay;
            nreq.UserToken = User.UserToken;
            nreq.BranchNo = User.BranchNo;
            nreq.OperatorNo = User.OperatorNo;
            nreq.BranchNo = User.BranchNo;
            nreq.PasswordType = User.PasswordType;
            nreq.Password = User.Password;
            // Page size defaults to 1000 when the caller gives zero or a negative count.
            nreq.RequestNum = req.RequestNum > 0 ? req.RequestNum : 1000;
            nreq.PositionStr = req.PositionStr;
            return new RequestHelper<Req8020023, Rsp8020023>(nreq, (rsp, isEnd) =>
            {
                Rsp8020023 rspLite = rsp as Rsp8020023;

                #region convert lite==> simple

                RspStrategy simple = new RspStrategy();

                simple.ErrorNo = rspLite.ErrorNo;
                simple.ErrorInfo = rspLite.ErrorInfo;
                simple.OperatorNo = rspLite.OperatorNo;

                simple.TradeAccount = rspLite.TraderAccount;
                simple.CombiNo = rspLite.PtcombiNo;
                // The position string is copied before the paging check, so it is present even on
                // records where the callback gets false.
                simple.PositionStr = rspLite.PositionStr;

                #endregion

                // A final record with a non-empty position string queues the next page through
                // PagingData, and the callback gets false for it.
                bool cb = isEnd;
                if (isEnd && !string.IsNullOrEmpty(rspLite.PositionStr))
                {
                    cb = false;
                    req.PositionStr = rspLite.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, methodInfo, req, callback);
                }
                callback(simple, cb);
            }).Execute(T2Comm);
        }
        /// <summary>
        /// 查询组合信息
        /// </summary>
        /// <param name="req">查询组合信息请求</param>
        /// <param name="callback">回调</param>
        /// <returns></returns>
        public override int QryStrategyInfo(ReqStrategyInfo req, Action<RspStrategy, bool> callback)
        {
            MethodBase methodInfo = new StackFrame(0).GetMethod();
            // Maps the caller's TraderId onto the product account field and CombiNo onto the
            // combination number, narrowing the query to that product and combination.
            return new RequestHelper<Req8021008, Rsp8021008>(new Req8021008()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                UserToken = User.UserToken,
                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                ProdAccount = req.TraderId,
                PtcombiNo = req.CombiNo,
                RequestNum = req.RequestNum > 0 ? req.RequestNum : 1000,
                PositionStr = req.PositionStr
            }, (rsp, isEnd) =>
            {
                Rsp8021008 rspLite = rsp as Rsp8021008;
                #region convert lite==> simple
                RspStrategy simple = new RspStrategy();
                simple.ErrorNo = rspLite.ErrorNo;
                simple.ErrorInfo = rspLite.ErrorInfo;
                simple.OperatorNo = rspLite.OperatorNo;
                simple.BranchNo = rspLite.BranchNo;
                simple.ProductAccount = rspLite.ProdAccount;
                simple.ProductName = rspLite.ProductName;
                simple.CombiName = rspLite.CombiName;
                simple.CombiNo = rspLite.PtcombiNo;
                simple.PositionStr = rspLite.PositionStr;
                #endregion

                // Same continuation rule as the other paged queries; req is changed in place, so
                // the caller's object ends up holding the last position string seen.
                bool cb = isEnd;
                if (isEnd && !string.IsNullOrEmpty(rspLite.PositionStr))
                {
                    cb = false;
                    req.PositionStr = rspLite.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, methodInfo, req, callback);
                }
                callback(simple, cb);
            }).Execute(T2Comm);
        }
        /// <summary>
        /// Queries details of the person linked to one fund account with request Req8020027. There
        /// is no paging and no end flag, so the callback runs once for each record RequestHelper
        /// delivers.
        /// </summary>
        public override int ReqQryDictaterInfo(ReqDictaterInfo req, Action<RspDictaterInfo> callback)
        {
            // The caller's FundAccount is sent as the trader account, and the reply's
            // TraderAccount is mapped back to FundAccount.
            return new RequestHelper<Req8020027, Rsp8020027>(new Req8020027()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,
                TraderAccount = req.FundAccount
            }, (rsp, isEnd) =>
            {
                Rsp8020027 rspLite = rsp as Rsp8020027;
                #region convert lite==> simple
                RspDictaterInfo simple = new RspDictaterInfo();
                simple.RequestID = rspLite.RequestID;
                simple.ErrorNo = rspLite.ErrorNo;
                simple.ErrorInfo = rspLite.ErrorInfo;

                simple.FundAccount = rspLite.TraderAccount;
                simple.FundAccountName = rspLite.TraderAccountName;
                simple.DictaterName = rspLite.DictaterName;
                simple.IdNo = rspLite.IdNo;
                simple.Telephone = rspLite.Telephone;
                simple.AuthCode = rspLite.AuthCode;
                #endregion
                callback(simple);
            }).Execute(T2Comm);
        }
        /// <summary>
        /// Queries risk warnings with request Req8300590, sending only the operator number and the
        /// request ID. The start point is kept in _positionStrDictionary under the function ID, not
        /// in the caller's request.
        /// </summary>
        public override int ReqQryRiskWarnningInfo(ReqRiskWarnningInfo req, Action<RspRiskWarnningInfo, bool> callback)
        {
            MethodBase methodInfo = new StackFrame(0).GetMethod();
            var nreq = new Req8300590();
            nreq.RequestID = req.RequestID;
            nreq.OperatorNo = this.User.OperatorNo;
            // Resumes from the position string saved by an earlier page of this function, if one
            // is stored; otherwise the query starts from the beginning.
            if (_positionStrDictionary.ContainsKey(nreq.FunctionID))
            {
                nreq.PositionStr = _positionStrDictionary[nreq.FunctionID];
            }

            // The two -1 arguments are passed to RequestHelper as they stand; the other queries in
            // this class do not pass them.
            return new RequestHelper<Req8300590, Rsp8300590>(nreq, (rsp, isEnd) =>
            {
                var rspL = rsp as Rsp8300590;


                bool cb = isEnd;
                // More pages remain. The position string is stored under the function ID, and the
                // unchanged req is queued, so the next run picks up the start point at the
                // dictionary lookup above.
                if (isEnd && !string.IsNullOrEmpty(rspL.PositionStr))
                {
                    cb = false;

                    // The key is updated in place when present and added otherwise, so repeated
                    // pages never add a duplicate key.
                    if (_positionStrDictionary.ContainsKey(nreq.FunctionID))
                    {
                        _positionStrDictionary[nreq.FunctionID] = rspL.PositionStr;
                    }
                    else
                    {
                        _positionStrDictionary.Add(nreq.FunctionID, rspL.PositionStr);
                    }
                    PagingData.GetInstance().EnterQueue(this, methodInfo, req, callback);

                }
                else if (isEnd)
                {
                    // On the true last page the saved start point is dropped, so the next fresh
                    // query starts from the first record again.
                    _positionStrDictionary.Remove(nreq.FunctionID);
                }
                var rspRiskWarnningInfo = new RspRiskWarnningInfo();

                rspRiskWarnningInfo.TraderAccount = rspL.TraderAccount;
                rspRiskWarnningInfo.ExchangeType = rspL.ExchangeType;
                rspRiskWarnningInfo.FutuCode = rspL.FutuCode;
                rspRiskWarnningInfo.FutucodeType = rspL.FutucodeType;
                rspRiskWarnningInfo.FutuRiskId = rspL.FutuRiskId;
                rspRiskWarnningInfo.FutuRiskFlag = rspL.FutuRiskFlag;
                rspRiskWarnningInfo.FutuRiskType = rspL.FutuRiskType;
                rspRiskWarnningInfo.FutuRiskContent = rspL.FutuRiskContent;
                rspRiskWarnningInfo.PositionStr = rspL.PositionStr;



                // A null callback is tolerated: paging state is still updated, but nothing is
                // reported.
                if (callback != null)
                    callback(rspRiskWarnningInfo, cb);

            }, -1, -1).Execute(T2Comm);

        }

        /// <summary>
        /// Subscribes to order pushes (10000) and trade pushes (10001) for every fund-account
        /// group, then to exchange status pushes (10012) once. Returns -1 if T2Suber is missing or
        /// any Subscriber call returns zero or less, and 0 when all succeed.
        /// </summary>
        public override int Subscribe(
            Action<PushOrderRtn> orderRtn,
            Action<PushTradeRtn> tradeRtn,
            Action<RspExchangeStatus> exchStatusRtn,
      Action<RspClientNotice> noticeRtn
            )
        {
            // Without a subscriber connection nothing is attempted.
            if (T2Suber == null)
                return -1;

            //委托
            List<string> accs = User.GetFundAccountInfo();
            // The account list is split so that each subscription's joined account list stays
            // within 255 characters, counting one separator character per account.
            List<List<string>> accGroups = spliteSubscribeAccount(accs, 255);

            foreach (var accG in accGroups)
            {
                var subscriberAuth2 = new Sub10000();
                subscriberAuth2.BranchNo = User.BranchNo;
                subscriberAuth2.OpBranchNo = User.OpBranchNo;
                subscriberAuth2.OpEntrustWay = User.OpEntrustWay;
                subscriberAuth2.Password = User.Password;
                subscriberAuth2.UserToken = User.UserToken;
                subscriberAuth2.OperatorNo = User.OperatorNo;
                subscriberAuth2.FundAccounts = accG;
                // Order pushes are converted by Push10000ToPushOrderRtn; a push that is not a
                // Push10000Ext is ignored without calling orderRtn.
                if (T2Suber.Subscriber<Push10000Ext>(subscriberAuth2, (rsppush) =>
                {
                    var ex = rsppush as Push10000Ext;
                    if (ex != null)
                    {
                        PushOrderRtn ntfy = Push10000ToPushOrderRtn(ex);
                        if (orderRtn != null)
                            orderRtn(ntfy);
                    }

                }) <= 0)
                {
                    // An early return leaves any subscriptions already made for earlier groups, or
                    // for orders in this group, in place.
                    return -1;
                }

                //成交
                var subscriberAuth3 = new Sub10001();
                subscriberAuth3.BranchNo = User.BranchNo;
                subscriberAuth3.OpBranchNo = User.OpBranchNo;
                subscriberAuth3.OpEntrustWay = User.OpEntrustWay;
                subscriberAuth3.Password = User.Password;
                subscriberAuth3.UserToken = User.UserToken;
                subscriberAuth3.OperatorNo = User.OperatorNo;
                subscriberAuth3.FundAccounts = accG;
                if (
                T2Suber.Subscriber<Push10001>(subscriberAuth3, (rsppush) =>
                {
                    var ex = rsppush as Push10001;

                    // Each trade push is copied field by field into a PushTradeRtn; several fields
                    // are renamed on the way, such as FutuCode to Code, PtSessionNo to SessionNo
                    // and InstrNoStr to InstructNo.
                    var ntfy = new PushTradeRtn();
                    ntfy.TopicName = ex.TopicName;
                    ntfy.IssueType = ex.IssueType;
                    ntfy.InitDate = ex.InitDate;
                    ntfy.TraderId = ex.TraderId;
                    ntfy.BrokerId = ex.BrokerId;
                    ntfy.ProdAccount = ex.ProdAccount;
                    ntfy.FundAccount = ex.FundAccount;
                    ntfy.AccessPlatType = ex.AccessPlatType;
                    ntfy.BranchNo = ex.BranchNo;
                    ntfy.Code = ex.FutuCode;
                    ntfy.CodeName = ex.FutuName;
                    ntfy.EntrustStatus = ex.EntrustStatus;

                    ntfy.BusinessAmountTot = ex.BusinessAmountTot;
                    ntfy.EntrustBs = ex.EntrustBs;
                    ntfy.HedgeType = ex.HedgeType;
                    ntfy.FuturesDirection = ex.FuturesDirection;

                    ntfy.EntrustNo = ex.EntrustNo;
                    ntfy.BusinessId = ex.BusinessId;
                    ntfy.BusinessTime = ex.BusinessTime;

                    ntfy.CurrDate = ex.CurrDate;
                    ntfy.CurrTime = ex.CurrTime;

                    ntfy.EntrustAmount = ex.EntrustAmount;
                    ntfy.EntrustPrice = ex.FutuEntrustPrice;
                    ntfy.BusinessPrice = ex.FutuBusinessPrice;
                    ntfy.BusinessAmount = ex.BusinessAmount;
                    ntfy.BusinessFare = ex.BusinessFare;
                    ntfy.BusinessMargin = ex.BusinessMargin;
                    ntfy.CodeType = ex.FutucodeType;
                    ntfy.SerialNo = ex.SerialNo;

                    ntfy.MoneyType = ex.MoneyType;
                    ntfy.BusinessBalance = ex.BusinessBalance;

                    ntfy.ExchangeType = ex.ExchangeType;
                    ntfy.PtinvestAccount = ex.PtinvestAccount;
                    ntfy.OperatorNo = ex.OperatorNo;
                    ntfy.OrganProp = ex.OrganProp;

                    ntfy.ErrorNo = ex.ErrorNo;
                    ntfy.ErrorInfo = ex.ErrorInfo;


                    ntfy.RequestID = ex.RequestID;

                    ntfy.EntrustReference = ex.PtEntrustReference;
                    ntfy.BusinessSerialNo = ex.BusinessSerialNo;
                    ntfy.SessionNo = ex.PtSessionNo;
                    ntfy.EntrustSerialNo = ex.EntrustSerialNo;

                    ntfy.CombiNo = ex.CombiNo;
                    ntfy.InstructNo = ex.InstrNoStr;


                    ntfy.JoinInitDate = ex.JoinInitDate;
                    ntfy.DeltaDropIncomeFloat = ex.DeltaDropIncomeFloat;
                    ntfy.DeltaDropIncome = ex.DeltaDropIncome;
                    ntfy.FuturesAccount = ex.FuturesAccount;
                    if (tradeRtn != null)
                        tradeRtn(ntfy);
                }) <= 0)
                {
                    return -1;
                }
            }



            // The exchange status subscription carries no account or login fields, so it is made
            // once, outside the group loop.
            var subscriberAuth4 = new Sub10012();
            //状态
            if (T2Suber.Subscriber<Push10012>(subscriberAuth4, (rsppush) =>
            {
                // A direct cast is used here, so a push of any other type throws, unlike the "as"
                // checks used for orders.
                Push10012 push10012 = (Push10012)rsppush;

                var exStatus = new RspExchangeStatus()
                {
                    EnTradeFlag = push10012.EntradeFlag,
                    ExchStatus = push10012.ExchStatus,
                    CodeType = push10012.FutucodeType,
                    ExchangeType = push10012.ExchangeType,
                    ProductType = push10012.FutuProductType,
                };
                if (exchStatusRtn != null)
                    exchStatusRtn(exStatus);
            }) <= 0)
            {
                return -1;
            }

            return 0;


        }
        /// <summary>
        /// Subscribes to risk pushes (10016) for each fund-account group, setting only the account
        /// list on each subscription. Returns -1 when T2Suber is missing, otherwise 0.
        /// </summary>
        public override int SubscribeRisk(Action<PushRiskRtn> riskRtn)
        {
            if (T2Suber == null)
                return -1;

            int ret = 0;
            List<string> accs = User.GetFundAccountInfo();
            List<List<string>> accGroups = spliteSubscribeAccount(accs, 255);
            foreach (var accG in accGroups)
            {
                var subscriberAuth = new Sub10016();
                subscriberAuth.FundAccounts = accG;

                // Risk pushes that are not Push10016 are skipped, and riskRtn is called only when
                // it is set.
                ret += T2Suber.Subscriber<Push10016>(subscriberAuth, (rsppush) =>
                {
                    var push10016 = rsppush as Push10016;
                    if (push10016 != null)
                    {
                        var rtn = new PushRiskRtn();
                        rtn.TraderAccount = push10016.TraderAccount;
                        rtn.ExchangeType = push10016.ExchangeType;
                        rtn.FutuCode = push10016.FutuCode;
                        rtn.FutucodeType = push10016.FutucodeType;
                        rtn.FutuRiskId = push10016.FutuRiskId;
                        rtn.FutuRiskFlag = push10016.FutuRiskFlag;
                        rtn.FutuRiskType = push10016.FutuRiskType;
                        rtn.FutuRiskContent = push10016.FutuRiskContent;
                        if (riskRtn != null)
                            riskRtn(rtn);
                    }
                });


            }
            return 0;
        }

        /// <summary>
        /// Packs accounts, in their original order, into groups where the sum of (length + 1) stays
        /// within maxCharLen. The +1 counts a separator per account.
        /// </summary>
        private List<List<string>> spliteSubscribeAccount(List<string> accounts, int maxCharLen)
        {
            int singleCharLen = 1;

            List<List<string>> accGroups = new List<List<string>>();
            int tCount = 0;
            int charCount = 0;
            List<string> accG = new List<string>();
            foreach (var acc in accounts)
            {
                // Example with maxCharLen 255 and 10-character accounts: each counts 11, so 23
                // accounts use 253; the 24th would make 264, so it starts a new group.
                charCount = acc.Length + singleCharLen;
                // When the very first account alone exceeds the limit, the check fires with an
                // empty accG, so an empty group is added before it. An oversized account later in
                // the list ends up alone in its own group.
                if (tCount + charCount > maxCharLen)
                {
                    // A copy is added because accG is cleared and reused for the next group.
                    accGroups.Add(new List<string>(accG));
                    accG.Clear();
                    tCount = 0;
                }

                accG.Add(acc);
                tCount += charCount;
            }
            // The last group is always added, so an empty account list yields one empty group, and
            // callers still make one subscription for it.
            accGroups.Add(accG);
            return accGroups;

        }
    }
}
