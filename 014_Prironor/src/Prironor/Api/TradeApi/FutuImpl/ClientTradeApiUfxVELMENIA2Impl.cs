/*
 * Translates the program's trading and market-data requests into numbered request objects, sends
 * each through RequestHelper over T2Comm, and maps every response row back into the program's own
 * response types before calling the caller's callback with an end flag. Paged queries capture
 * their own MethodBase, write the returned PositionStr back into the caller's request, and hand
 * instance, method, request and callback to the PagingData singleton, so one query spans several
 * sends. Most calls take branch, operator and credential fields from the shared User, and
 * _server.Version picks between plain and extended order decoders. Subscribe registers push
 * handlers on T2Suber, and private converters at the end turn quote, order-query and order-push
 * records into the shared models.
 */
using System;
using System.Collections.Generic;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.VELMENIA.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.VELMENIA.Response;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Hq.Request;
using Prironor.Api.Ufx;
using Prironor.Log;
using Prironor.DataModel.Hq;
using Prironor.Api.TradeApi.Extend;

namespace Prironor.Api.TradeApi.FutuImpl
{
    /// <summary>
    /// Futures trading adapter for servers that use the 8xxxxxx function set. It replaces the
    /// request and push mappings of ClientTradeApiUfxVELMENIAImpl. Paged queries keep reporting isEnd =
    /// false until the server returns an empty PositionStr.
    /// </summary>
    class ClientTradeApiUfxVELMENIA2Impl : ClientTradeApiUfxVELMENIAImpl
    {
        /// <summary>
        /// Adds no state of its own: User, _server, T2Comm, T2Suber and the code counters used
        /// below are inherited, and the constructor only passes user and server to the base type,
        /// so anything they need must be set up there before a request method runs.
        /// </summary>
        public ClientTradeApiUfxVELMENIA2Impl(UserBase user, ServerConfig server)
            : base(user, server)
        { }

        #region 请求响应方法
        /// <summary>
        /// 获取系统初始化状态
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override int ReqSysLogin(ReqSysLogin req, Action<RspSysLogin, bool> callback)
        {
            // Sends the system-status request with only the request id and the user's operating
            // branch and entrust way; unlike the other calls here it carries no operator number,
            // password or token. The RequestID in the result is copied from the response, not from
            // req.
            return new RequestHelper<Prironor.Api.Ufx.Request.Req330000, Prironor.Api.Ufx.Response.Rsp330000>(
                        new Prironor.Api.Ufx.Request.Req330000()
                        {
                            RequestID = req.RequestID,
                            OpBranchNo = User.OpBranchNo,
                            OpEntrustWay = User.OpEntrustWay
                        },
                        (obj, isEnd) =>
                        {
                            // obj arrives untyped from RequestHelper and is cast with as; the
                            // mapping below reads rsp directly, so a response of any other type
                            // ends in a NullReferenceException rather than an empty result.
                            Prironor.Api.Ufx.Response.Rsp330000 rsp = obj as Prironor.Api.Ufx.Response.Rsp330000;
                            RspSysLogin rinfo = new RspSysLogin();
                            rinfo.RequestID = rsp.RequestID;
                            rinfo.ErrorNo = rsp.ErrorNo;
                            rinfo.ErrorInfo = rsp.ErrorInfo;
                            rinfo.InitDate = rsp.InitDate;
                            rinfo.SysStatus = rsp.SysStatus;
                            rinfo.CurrDate = rsp.CurrDate;
                            rinfo.CurrTime = rsp.CurrTime;

                            // The callback is invoked without a null check, so callers must pass
                            // one; isEnd is forwarded unchanged because this query sends no
                            // cursor.
                            callback(rinfo, isEnd);
                        })
                        .Execute(T2Comm);
        }

        /// <summary>
        /// 获取用户可操作的策略的信息
        /// </summary>
        /// <param name="callback"></param>
        public override int QryAvailableStrategyInfo(
            ReqStrategyInfo req, 
            Action<RspStrategy, bool> callback)
        {
            return -1;
        }

        /// <summary>
        /// 获取用户可操作的策略的信息
        /// </summary>
        /// <param name="callback"></param>
        public override int QryStrategyInfo(
            ReqStrategyInfo req,
            Action<RspStrategy, bool> callback)
        {
            // The MethodBase has to be taken here in the outer method: a StackFrame(0) read inside
            // the response lambda would name the lambda's own method, not this override, and it is
            // this MethodBase that PagingData receives with the request.
            var method = new System.Diagnostics.StackFrame(0).GetMethod();
            // RequestNum falls back to 1000 when the caller passes zero or a negative number, e.g.
            // 0 → 1000 and 200 → 200. ProdAccount is filled from req.TraderId while TraderId comes
            // from User.TraderID.
            return new RequestHelper<Req8021008, Rsp8021008>(
                        new Req8021008()
                        {
                            //公共字段
                            RequestID = req.RequestID,
                            OpBranchNo = User.OpBranchNo,
                            OpEntrustWay = User.OpEntrustWay,
                            UserToken = User.UserToken,
                            BranchNo = User.BranchNo,
                            OperatorNo = User.OperatorNo,
                            Password = User.Password,
                            TraderId = User.TraderID,
                            ProdAccount = req.TraderId,
                            PtcombiNo = req.CombiNo,
                            RequestNum = req.RequestNum > 0 ? req.RequestNum : 1000,
                            PositionStr = req.PositionStr
                        },
                        (obj, isEnd) =>
                        {
                            Rsp8021008 rsp = obj as Rsp8021008;
                            RspStrategy rinfo = new RspStrategy();
                            rinfo.ErrorNo = rsp.ErrorNo;
                            rinfo.ErrorInfo = rsp.ErrorInfo;
                            rinfo.OperatorNo = rsp.OperatorNo;
                            rinfo.BranchNo = rsp.BranchNo;
                            rinfo.TraderId = rsp.TraderId;
                            rinfo.ProductAccount = rsp.ProdAccount;
                            rinfo.ProductName = rsp.ProductName;
                            rinfo.CombiName = rsp.CombiName;
                            rinfo.CombiNo = rsp.PtcombiNo;
                            rinfo.PositionStr = rsp.PositionStr;

                            // Only a row that closes a response batch can end the query: cb starts
                            // as isEnd, and when that closing row still carries a cursor, cb is
                            // forced to false, the cursor is copied into req and the query is
                            // queued on PagingData. Example: a batch ending with PositionStr "A"
                            // gives the callback false and sets req.PositionStr to "A"; a later
                            // batch ending with an empty PositionStr gives true.
                            bool cb = isEnd;
                            if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                            {
                                cb = false;
                                // req is the caller's own object, so after paging its PositionStr
                                // no longer holds what the caller passed in; reusing that object
                                // for a fresh query would start from the last cursor.
                                req.PositionStr = rsp.PositionStr;
                                PagingData.GetInstance().EnterQueue(this, method, req, callback);
                            }
                            // The callback runs after the next page has been queued, and it still
                            // receives the row that triggered that page.
                            callback(rinfo, cb);
                        })
                        .Execute(T2Comm);
        }

        /// <summary>
        /// 获取账户与交易单位关系
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqAccInfoRelation(ReqAccInfoRelation req, Action<RspAccInfoRelation, bool> callback)
        {
            // Taken outside the lambda for the same reason as in QryStrategyInfo, so PagingData
            // receives ReqAccInfoRelation rather than the lambda's method.
            var method = new System.Diagnostics.StackFrame(0).GetMethod();
            var nreq = new Req8020010();
            nreq.RequestID = req.RequestID;
            nreq.OpBranchNo = User.OpBranchNo;
            nreq.OpEntrustWay = User.OpEntrustWay;
            nreq.BranchNo = User.BranchNo;
            nreq.OperatorNo = User.OperatorNo;
            nreq.Password = User.Password;
            nreq.UserToken = User.UserToken;
            nreq.TraderId = req.TraderId;
            // The page size is fixed at 1000 here; req.RequestNum is not read, so a caller cannot
            // change the page size of this query.
            nreq.RequestNum = 1000;
            nreq.PositionStr = req.PositionStr;

            return new RequestHelper<Req8020010, Rsp8020010>(nreq,
                        (obj, isEnd) =>
                        {
                            var rsp = obj as Rsp8020010;
                            RspAccInfoRelation info = new RspAccInfoRelation();
                            info.RequestID = rsp.RequestID;
                            info.ErrorNo = rsp.ErrorNo;
                            info.ErrorInfo = rsp.ErrorInfo;
                            // ServiceConfigIP and Password come from the session and the outgoing
                            // request, not from the reply, so every relation row carries the
                            // current session's values.
                            info.ServiceConfigIP = User.ServiceConfigIP;
                            info.OperatorNo = rsp.OperatorNo;
                            info.Password = nreq.Password;
                            info.TraderId = rsp.TraderId;
                            info.TraderName = rsp.TraderName;
                            info.BranchNo = rsp.BranchNo;
                            info.AccountName = rsp.TraderAccountName;
                            info.AssetProp = rsp.EnAssetProp;
                            info.PtunitStatus = rsp.TraderacctStatus;
                            // BrokerId is always the empty string in this mapping, and AccountName
                            // and ClientName both receive TraderAccountName, so the two cannot
                            // differ in rows built here.
                            info.BrokerId = "";
                            info.FundAccount = rsp.TraderAccount;
                            info.ClientName = rsp.TraderAccountName;
                            info.SubsysId = rsp.SubsysId;
                            info.PositionStr = rsp.PositionStr;

                            // Same cursor rule as QryStrategyInfo: a closing row with a non-empty
                            // PositionStr reports false and queues the next page with that cursor
                            // copied into req.
                            bool cb = isEnd;
                            if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                            {
                                cb = false;
                                req.PositionStr = rsp.PositionStr;
                                PagingData.GetInstance().EnterQueue(this, method, req, callback);
                            }
                            callback(info, cb);
                        })
                        .Execute(T2Comm);
        }

        /// <summary>
        /// 查询历史委托单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryHisOrder(ReqHisOrderField req, Action<RspHisOrder, bool> callback)
        {
            // Order history between BeginDate and EndDate is fetched 500 rows a page; the page
            // size is fixed and req.RequestNum is not consulted. The request id is read from
            // req.RequestId, the member name ReqHisOrderField uses.
            var method = new System.Diagnostics.StackFrame(0).GetMethod();
            return new RequestHelper<Req8020008, Rsp8020008>(new Req8020008()
            {
                RequestID = req.RequestId,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                Password = User.Password,
                OperatorNo = User.OperatorNo,

                TraderId = req.TraderId,
                TraderAccount = req.FundAccount,
                ProdAccount = req.ProdAccount,
                PtcombiNo = req.CombiNo,

                BeginDate = req.BeginDate,
                EndDate = req.EndDate,
                RequestNum = 500,
                PositionStr = req.PositionStr
            },
             (obj, isEnd) =>
             {
                 Rsp8020008 rsp = obj as Rsp8020008;
                 bool cb = isEnd;
                 // The end test is split so the last page can be logged: an empty cursor sets cb
                 // to true explicitly and writes a completion line carrying this method's
                 // signature, while a non-empty cursor queues the next page as in the other paged
                 // queries.
                 if (isEnd)
                 {
                     if (!string.IsNullOrEmpty(rsp.PositionStr))
                     {
                         cb = false;
                         req.PositionStr = rsp.PositionStr;
                         PagingData.GetInstance().EnterQueue(this, method, req, callback);
                     }
                     else
                     {
                         cb = true;
                         NLogger.LogSysInfo("QryHisOrderCompleted: " + method.ToString(), "");
                     }
                 }

                 // The history row is built after the paging decision, so the next page is already
                 // queued, or the completion already logged, before the caller sees this row.
                 // ErrorMessage takes rsp.ErrorInfo, so a per-row error text reaches the caller
                 // inside the record itself.
                 RspHisOrder hs = new RspHisOrder();
                 hs.RequestID = rsp.RequestID;
                 hs.ExchageType = rsp.ExchangeType;
                 hs.InitDate = rsp.InitDate;
                 hs.ClearDate = rsp.ClearDate;
                 hs.EntrustTime = rsp.EntrustTime;
                 hs.EntrustNo = rsp.EntrustNo;
                 hs.Code = rsp.FutuCode;
                 hs.EntrustBs = rsp.EntrustBs;
                 hs.FuturesDirection = rsp.FuturesDirection;
                 hs.EntrustPrice = rsp.FutuEntrustPrice;
                 hs.EntrustAmount = rsp.EntrustAmount;
                 hs.BusinessAmount = rsp.BusinessAmount;
                 hs.BusinessBalance = rsp.BusinessBalance;
                 hs.EntrustStatus = rsp.EntrustStatus;
                 hs.CurrEntrustMargin = rsp.CurrEntrustMargin;
                 hs.HedgeType = rsp.HedgeType;
                 hs.ForcedropReason = rsp.ForcedropReason;
                 hs.ErrorMessage = rsp.ErrorInfo;
                 hs.EntrustProp = rsp.PtEntrustProp;
                 hs.EntrustType = rsp.EntrustType;
                 hs.ArbitCode = rsp.ArbitCode;
                 hs.FexMinVolume = rsp.FexMinVolume;
                 hs.TraderId = rsp.TraderId;
                 hs.FundAccount = rsp.TraderAccount;
                 hs.ProdAccount = rsp.ProdAccount;
                 hs.CombiNo = rsp.PtcombiNo;
                 hs.WeaveType = rsp.WeaveType;
                 // callback is null-checked here, but the same delegate, null or not, was passed
                 // to PagingData above, so later pages use it too.
                 if (callback != null)
                 {
                     callback(hs, cb);
                 }
             })
             .Execute(T2Comm);
        }

        /// <summary>
        /// 查询历史成交
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryHisTrade(ReqHisTradeField req, Action<RspHisTrade, bool> callback)
        {
            // Trade history uses the same fixed 500-row paging as QryHisOrder but sends no
            // ProdAccount or PtcombiNo filter; the rows still report both from the reply.
            var method = new System.Diagnostics.StackFrame(0).GetMethod();
            return new RequestHelper<Req8020009, Rsp8020009>(new Req8020009()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                Password = User.Password,
                OperatorNo = User.OperatorNo,

                TraderId = req.TraderId,
                TraderAccount = req.FundAccount,
                BeginDate = req.BeginDate,
                EndDate = req.EndDate,
                RequestNum = 500,
                PositionStr = req.PositionStr

            },
             (obj, isEnd) =>
             {
                 Rsp8020009 rsp = obj as Rsp8020009;
                 bool cb = isEnd;
                 if (isEnd)
                 {
                     if (!string.IsNullOrEmpty(rsp.PositionStr))
                     {
                         cb = false;
                         req.PositionStr = rsp.PositionStr;
                         PagingData.GetInstance().EnterQueue(this, method, req, callback);
                     }
                     else
                     {
                         cb = true;
                         // The message appends method.ToString(), the QryHisTrade signature, after
                         // the fixed prefix, which is what tells this query's completion apart
                         // from QryHisOrder's in the log.
                         NLogger.LogSysInfo("QryHisOrderCompleted: " + method.ToString(), "");
                     }
                 }

                 RspHisTrade hs = new RspHisTrade();
                 hs.RequestID = rsp.RequestID;
                 hs.InitDate = rsp.InitDate;
                 hs.ClearDate = rsp.ClearDate;
                 hs.BusinessId = rsp.BusinessId;
                 hs.BusinessTime = rsp.BusinessTime;
                 hs.EntrustNo = rsp.EntrustNo;
                 hs.Code = rsp.FutuCode;
                 hs.EntrustBs = rsp.EntrustBs;
                 hs.FuturesDirection = rsp.FuturesDirection;
                 hs.HedgeType = rsp.HedgeType;
                 hs.BusinessPrice = rsp.FutuBusinessPrice;
                 hs.BusinessAmount = rsp.BusinessAmount;
                 hs.BusinessAmount = rsp.BusinessAmount;
                 hs.BusinessFare = rsp.BusinessFare;
                 hs.TraderId = rsp.TraderId;
                 hs.FundAccount = rsp.TraderAccount;
                 hs.ProdAccount = rsp.ProdAccount;
                 hs.CombiNo = rsp.PtcombiNo;
                 if (callback != null)
                 {
                     callback(hs, cb);
                 }

             })
             .Execute(T2Comm);
        }

        /// <summary>
        /// 委 托
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqEntrust(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            // Builds the order-entry request from session credentials and the order fields; the
            // WeaveType set in this initializer is provisional, because it is overwritten below
            // with whatever the order-command translation leaves in tmpWeaveType.
            var treq = new Req8105002()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,

                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,

                ExchangeType = req.ExchangeType,
                WeaveType = req.Weave_type,
                ArbitCode = req.ArbitCode,
                FutuCode = req.EntrustCode,
                SecondCode = req.SecondCode,
                EntrustBs = req.EntrustBs,
                FuturesDirection = req.EntrustKp,
                HedgeType = req.Hedge,
                EntrustAmount = req.EntrustAmount,
                FutuEntrustPrice = req.EntrustPrice,
                SpringPrice = req.SpringPrice,
            };
            // The four temporaries are in/out buffers for TransFromOrderCommand: the FAK defaults
            // and the empty entrust property are only sent if the translation succeeds and leaves
            // them untouched, while tmpWeaveType starts from the caller's Weave_type so that value
            // survives when the translator does not change it.
            var tmpPtEntrustProp = string.Empty;
            var tmpVolumeCondition = VolumeCondition.FAK;
            var tmpTimeCondition = TimeCondition.FAK;
            var tmpWeaveType = (WeaveType)req.Weave_type;
            // The code handed to the translator is the arbitrage code when one is given and the
            // single-leg code otherwise; an ArbitCode of only spaces counts as absent, so
            // EntrustCode is used.
            if (OrderCommandExtTable.TransFromOrderCommand(req.ExchangeType,
                string.IsNullOrWhiteSpace(req.ArbitCode) ? req.EntrustCode : req.ArbitCode,
                req.OrderCommand,
                ref tmpPtEntrustProp,
                ref tmpVolumeCondition,
                ref tmpTimeCondition,
                ref tmpWeaveType))
            {
                // On a successful translation the order command wins: the enum results are sent as
                // their char codes, and any EntrustProp, Time_condition or Volume_condition the
                // caller set directly is ignored.
                treq.PtEntrustProp = tmpPtEntrustProp;
                treq.VolumeCondition = (char)tmpVolumeCondition;
                treq.TimeCondition = (char)tmpTimeCondition;
            }
            else
            {
                // Without a translation the caller's raw property and condition fields go out
                // unchanged, so a caller whose OrderCommand is not recognised must fill these
                // three fields itself.
                treq.PtEntrustProp = req.EntrustProp;
                treq.TimeCondition = req.Time_condition;
                treq.VolumeCondition = req.Volume_condition;
            }
            // WeaveType is taken from tmpWeaveType in both branches, since TransFromOrderCommand
            // receives it by ref and may replace it; the value from the initializer above never
            // reaches the request.
            treq.WeaveType = (char)tmpWeaveType;
            treq.FexMinVolume = req.Fex_min_volume;
            treq.ValidDate = req.ValidDate;
            treq.PtcombiNo = req.CombiNo;
            treq.PtEntrustReference = req.EntrustReference;
            treq.TraderId = req.TraderId;
            treq.TraderAccount = req.FundAccount;
            treq.ProdAccount = req.ProdAccount;
            treq.InstructNo = req.InstructNo;
            // Enum-typed caller fields are narrowed to the primitive types the request declares:
            // ManualOrderIndicator to char and MifidAlgorithmIdType to int.
            treq.ManualOrderIndicator = (char)req.ManualOrderIndicator;
            treq.MifidAlgorithmId = req.MifidAlgorithmId;
            treq.MifidAlgorithmIdType = (int)req.MifidAlgorithmIdType;
            treq.TelePhone = req.TelePhone;


            // RequestHelper is given req.SubSysId as its sub-system number, as in ReqWithdraw and
            // EntrustChange; the query methods in this class pass none.
            return new RequestHelper<Req8105002, Rsp8105002>(
                        treq,
                        (obj, isEnd) =>
                        {
                            // The reply is merged with the request: EntrustReference and
                            // EntrustCode fall back to the caller's values when the reply leaves
                            // them blank, and FundAccount, TraderId, BrokerId, ProdAccount and
                            // CombiNo are never read from the reply, only from req.
                            Rsp8105002 rsp = obj as Rsp8105002;
                            RspEntrust rinfo = new RspEntrust();
                            rinfo.RequestID = rsp.RequestID;
                            rinfo.ErrorInfo = rsp.ErrorInfo; ;
                            rinfo.ErrorNo = rsp.ErrorNo;
                            rinfo.EntrustNo = rsp.EntrustNo;
                            rinfo.EntrustReference = rsp.PtEntrustReference;
                            if (string.IsNullOrWhiteSpace(rinfo.EntrustReference))
                            {
                                rinfo.EntrustReference = req.EntrustReference;
                            }
                            rinfo.ExchangeType = rsp.ExchangeType;
                            rinfo.EntrustCode = rsp.FutuCode;
                            rinfo.EntrustBs = rsp.EntrustBs;
                            rinfo.EntrustKp = rsp.FuturesDirection;
                            rinfo.HedgeType = rsp.HedgeType;
                            rinfo.EntrustAmount = rsp.EntrustAmount;
                            rinfo.EntrustPrice = rsp.FutuEntrustPrice;
                            rinfo.EntrustStatus = rsp.EntrustStatus;
                            rinfo.EntrustTime = rsp.EntrustTime;
                            rinfo.SecondCode = rsp.SecondCode;
                            rinfo.ArbitCode = rsp.ArbitCode;
                            rinfo.FundAccount = req.FundAccount;
                            rinfo.TraderId = req.TraderId;
                            rinfo.BrokerId = req.BrokerId;
                            rinfo.ProdAccount = req.ProdAccount;
                            rinfo.CombiNo = req.CombiNo;
                            if (string.IsNullOrWhiteSpace(rinfo.EntrustCode))
                            {
                                rinfo.EntrustCode = req.EntrustCode;
                            }
                            rinfo.WeaveType = rsp.WeaveType;
                            
                            if (callback != null)
                            {
                                callback(rinfo, isEnd);
                            }
                        },
                        _subSystemNo: req.SubSysId)
                        .Execute(T2Comm);
        }

        /// <summary>
        /// 撤单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqWithdraw(ReqWithdrawField req, Action<RspWithdraw, bool> callback)
        {
            // A cancel names its target by EntrustNo, EntrustReference with SessionNo, ConfirmId
            // and InitDate; all are forwarded as given, and none is checked or defaulted here.
            var treq = new Req8105003()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,

                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,

                ExchangeType = req.ExchangeType,
                EntrustNo = req.EntrustNo,
                PtEntrustReference = req.EntrustReference,
                PtSessionNo = req.SessionNo,
                ConfirmId = req.ConfirmId,
                InitDate = req.InitDate,

                TraderId = req.TraderId,
                TraderAccount = req.FundAccount,
                ProdAccount = req.ProdAccount,
                ManualOrderIndicator = (char)req.ManualOrderIndicator,
                MifidAlgorithmId = req.MifidAlgorithmId,
                MifidAlgorithmIdType = (int)req.MifidAlgorithmIdType,
                Telephone = req.TelePhone,
            };

            return new RequestHelper<Req8105003, Rsp8105003>(
                        treq,
                        (obj, isEnd) =>
                        {
                            Rsp8105003 rsp = obj as Rsp8105003;

                            RspWithdraw tinfo = new RspWithdraw();
                            tinfo.RequestID = rsp.RequestID;
                            // A reply EntrustNo of 0 is treated as missing and replaced by the
                            // order number being cancelled: with req.EntrustNo 1207, reply 0 gives
                            // 1207 and reply 1300 gives 1300, while OldEntrustNo is 1207 either
                            // way.
                            tinfo.EntrustNo = rsp.EntrustNo == 0 ? req.EntrustNo : rsp.EntrustNo;
                            tinfo.OldEntrustNo = req.EntrustNo;
                            // EntrustReference carries the reply's WithdrawReference, not the
                            // reference the caller sent; EntrustCode falls back to req.EntrustCode
                            // when the reply's FutuCode is blank.
                            tinfo.EntrustReference = rsp.WithdrawReference;
                            tinfo.ExchangeType = rsp.ExchangeType;
                            tinfo.EntrustCode = string.IsNullOrWhiteSpace(rsp.FutuCode) ? req.EntrustCode : rsp.FutuCode;
                            tinfo.WithdrawAmount = rsp.WithdrawAmount;
                            tinfo.EntrustStatus = rsp.EntrustStatus;
                            tinfo.EntrustTime = rsp.EntrustTime;
                            tinfo.ErrorNo = rsp.ErrorNo;
                            tinfo.ErrorInfo = rsp.ErrorInfo;

                            if (callback != null)
                            {
                                callback(tinfo, isEnd);
                            }
                        },
                        _subSystemNo: req.SubSysId)
                        .Execute(T2Comm);
        }

        #endregion

        /// <summary>
        /// 变更委托单
        /// </summary>
        public override int EntrustChange(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            // Sends an order amendment with the new amount, price and trigger price plus the
            // identifiers of the order being changed; like ReqEntrust it is routed with
            // req.SubSysId, but it does no order-command translation.
            return new RequestHelper<Req8105008, Rsp8105008>(
                new Req8105008
                {
                    //公共字段
                    RequestID = req.RequestID,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    BranchNo = User.BranchNo,
                    OperatorNo = User.OperatorNo,
                    Password = User.Password,
                    UserToken = User.UserToken,
                    ExchangeType = req.ExchangeType,
                    EntrustNo = req.EntrustNo,
                    PtEntrustReference = req.EntrustReference,
                    PtSessionNo = req.SessionNo,
                    WithdrawReference = req.WithdrawReference,
                    InitDate = req.InitDate,
                    EntrustAmount = req.EntrustAmount,
                    FutuEntrustPrice = req.EntrustPrice,
                    SpringPrice = req.SpringPrice,
                    ConfirmId = req.ConfirmId,
                    TraderId = req.TraderId,
                    TraderAccount = req.FundAccount,
                    ProdAccount = req.ProdAccount,
                    ManualOrderIndicator = (char)req.ManualOrderIndicator,
                    MifidAlgorithmId = req.MifidAlgorithmId,
                    MifidAlgorithmIdType = (int)req.MifidAlgorithmIdType,
                },
            (obj, b) =>
            {
                Rsp8105008 rsp = obj as Rsp8105008;
                RspEntrust rinfo = new RspEntrust();

                rinfo.RequestID = rsp.RequestID;
                rinfo.ErrorInfo = rsp.ErrorInfo;
                rinfo.ErrorNo = rsp.ErrorNo;
                // EntrustNo keeps the caller's original order number while NewEntrustNo takes the
                // number from the reply, so a caller can link the amended order to the one it
                // replaced.
                rinfo.EntrustNo = req.EntrustNo;
                rinfo.NewEntrustNo = rsp.EntrustNo;
                rinfo.EntrustReference = rsp.PtEntrustReference;
                if (string.IsNullOrWhiteSpace(rinfo.EntrustReference))
                {
                    rinfo.EntrustReference = req.EntrustReference;
                }
                rinfo.ExchangeType = rsp.ExchangeType;
                rinfo.EntrustCode = rsp.FutuCode;
                // Direction, open/close, hedge, amount and price are echoed from the request
                // rather than read from the reply, so they report what was asked for; InitDate and
                // the account fields also come from req, SessionNo from the reply.
                rinfo.EntrustBs = req.EntrustBs;
                rinfo.EntrustKp = req.EntrustKp;
                rinfo.HedgeType = req.Hedge;
                rinfo.EntrustAmount = req.EntrustAmount;
                rinfo.EntrustPrice = req.EntrustPrice;
                rinfo.EntrustStatus = rsp.EntrustStatus;
                rinfo.EntrustTime = rsp.EntrustTime;
                rinfo.SessionNo = rsp.PtSessionNo;
                rinfo.FundAccount = req.FundAccount;
                rinfo.BrokerId = req.BrokerId;
                rinfo.TraderId = req.TraderId;
                rinfo.ProdAccount = req.ProdAccount;
                rinfo.CombiNo = req.CombiNo;
                rinfo.InitDate = req.InitDate;
                
                if (string.IsNullOrWhiteSpace(rinfo.EntrustCode))
                {
                    rinfo.EntrustCode = req.EntrustCode;
                }

                if (callback != null)
                {
                    callback(rinfo, b);
                }
            }, _subSystemNo: req.SubSysId)
        .Execute(T2Comm);
        }

        /// <summary>
        /// 查询账户资金
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
        {
            // Single fund query for one trader account with no cursor, so isEnd from the server is
            // passed straight through; OpStation is filled from User.FrontAddress.
            return new RequestHelper<Req8106000, Rsp8106000>(
                        new Req8106000()
                        {
                            RequestID = req.RequestID,
                            MoneyType = req.MoneyType,
                            TraderId = req.TraderId,
                            TraderAccount = req.TradeUnit,

                            OperatorNo = User.OperatorNo,
                            OpBranchNo = User.OpBranchNo,
                            OpEntrustWay = User.OpEntrustWay,
                            OpStation = User.FrontAddress,
                            BranchNo = User.BranchNo,
                            Password = User.Password,
                            UserToken = User.UserToken,
                        },
                        (obj, isEnd) =>
                        {
                            Rsp8106000 rsp = obj as Rsp8106000;
                            RspFutuQryFund rinfo = new RspFutuQryFund();
                            rinfo.RequestID = rsp.RequestID;
                            rinfo.ErrorNo = rsp.ErrorNo;
                            rinfo.ErrorInfo = rsp.ErrorInfo;
                            rinfo.TraderId = rsp.TraderId;
                            rinfo.FundAccount = rsp.TraderAccount;
                            rinfo.MoneyType = rsp.MoneyType;
                            rinfo.CurrentBalance = rsp.CurrentBalance;
                            rinfo.EnableBalance = rsp.EnableBalance;
                            rinfo.FrozenBalance = rsp.FrozenBalance;
                            rinfo.UnFrozenBalance = rsp.UnfrozenBalance;
                            rinfo.EntrustBalance = rsp.EntrustBalance;
                            rinfo.HoldIncome = rsp.HoldIncome;
                            rinfo.HoldIncomeFloat = rsp.HoldIncomeFloat;
                            rinfo.BeginEquityBalance = rsp.BeginEquityBalance;
                            rinfo.EquityBalance = rsp.EquityBalance;
                            rinfo.DropIncome = rsp.DropIncome;
                            rinfo.DropIncomeFloat = rsp.DropIncomeFloat;
                            rinfo.BusinessFare = rsp.BusinessFare;
                            rinfo.HoldMargin = rsp.HoldMargin;
                            rinfo.ClientRiskRate = rsp.ClientRiskRate;
                            rinfo.PreEntrustBalance = rsp.PreEntrustBalance;
                            rinfo.FetchBalance = rsp.FetchBalance;
                            rinfo.FutuImpawnBalance = rsp.FutuImpawnBalance;
                            rinfo.InPremium = rsp.InPremium;
                            rinfo.OutPremium = rsp.OutPremium;
                            // Premium is derived rather than read: InPremium minus OutPremium,
                            // e.g. 300 in and 120 out gives 180; a negative difference is kept as
                            // is.
                            rinfo.Premium = rsp.InPremium - rsp.OutPremium;
                            rinfo.EntrustFare = rsp.EntrustFare;

                            rinfo.MarketBalance = rsp.MarketBalance;
                            rinfo.DynaMarketValue = rsp.DynaMarketValue;
                            rinfo.InBalance = rsp.InBalance;
                            rinfo.OutBalance = rsp.OutBalance;
                            rinfo.BeginFutuImpawnBalance = rsp.BeginFutuImpawnBalance;
                            // The frozen amounts reuse entrust-time figures: FrozenMargin from
                            // EntrustMargin, FrozenPremium from EntrustPremium and
                            // FrozenCommission from EntrustFare, which also fills EntrustFare
                            // above.
                            rinfo.FrozenMargin = rsp.EntrustMargin;
                            rinfo.FrozenPremium = rsp.EntrustPremium;
                            rinfo.FrozenCommission = rsp.EntrustFare;
                            // BranchNo is the session's branch, not a reply field, and the
                            // callback is invoked without a null check.
                            rinfo.BranchNo = User.BranchNo;
                            callback(rinfo, isEnd);
                        })
                        .Execute(T2Comm);
        }

        /// <summary>
        /// 查询委托单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryOrder(ReqQryField req, Action<RspQryOrder, bool> callback)
        {
            // All request fields are copied onto treq before the version check, so both decode
            // branches send the identical request and differ only in the response type they decode
            // into.
            var method = new System.Diagnostics.StackFrame(0).GetMethod();
            var treq = new Req8106001();
            treq.RequestID = req.RequestID;
            treq.UserToken = User.UserToken;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.TraderId = req.TraderId;
            treq.TraderAccount = req.TradeUnit;
            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.Code;
            treq.EnEntrustStatus = req.EnEntrustStatus;
            treq.SortDirection = req.QueryDirection;
            treq.EntrustNo = req.EntrustNo;
            treq.EntrustType = req.EntrustType;
            treq.RequestNum = 500;
            treq.PositionStr = req.PositionStr;
            treq.DirectNo = req.DirectNo;
            treq.EntrustSerialNo = req.SerialNo;
            treq.RetransType = req.RetransType;
            treq.ArbitCode = req.ArbitCode;
            treq.PtcombiNo = req.CombiNo;
            treq.WeaveType = req.WeaveType;
            treq.InitDate = req.InitDate;

            // The version test is an exact string comparison: "3" and "3.1" select the extended
            // response Rsp8106001Ext, while "3.0", "3.10" or a null version take the plain branch.
            if (_server.Version == "3" || _server.Version == "3.1")
            {
                return new RequestHelper<Req8106001, Rsp8106001Ext>(
                        treq,
                        (obj, isEnd) =>
                        {
                            Rsp8106001Ext rsp = obj as Rsp8106001Ext;
                            bool cb = isEnd;
                            if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                            {
                                cb = false;
                                req.PositionStr = rsp.PositionStr;
                                PagingData.GetInstance().EnterQueue(this, method, req, callback);
                            }

                            // The Ext response is accepted by the converter that takes Rsp8106001,
                            // so both branches build RspQryOrder the same way; the cursor logic
                            // before it is the same as in the plain branch.
                            var info = Rsp8106001ToRspQryOrder(rsp);
                            if (callback != null)
                            {
                                callback(info, cb);
                            }

                        })
                .Execute(T2Comm);
            }
            else
            {
                return new RequestHelper<Req8106001, Rsp8106001>(
                treq,
                (obj, isEnd) =>
                {
                    var rsp = obj as Rsp8106001;
                    bool cb = isEnd;
                    if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                    {
                        cb = false;
                        req.PositionStr = rsp.PositionStr;
                        PagingData.GetInstance().EnterQueue(this, method, req, callback);
                    }

                    var info = Rsp8106001ToRspQryOrder(rsp);
                    if (callback != null)
                    {
                        callback(info, cb);
                    }
                })
                .Execute(T2Comm);
            }


        }

        /// <summary>
        /// 查询成交
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
        {
            var method = new System.Diagnostics.StackFrame(0).GetMethod();
            var treq = new Req8106002();
            treq.RequestID = req.RequestID;
            treq.UserToken = User.UserToken;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.TraderId = req.TraderId;
            treq.TraderAccount = req.TradeUnit;
            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.Code;
            treq.SortDirection = req.QueryDirection;
            treq.RequestNum = 500;
            treq.PositionStr = req.PositionStr;
            treq.BusinessSerialNo = req.BusinessSerialNo;
            treq.RetransType = req.RetransType;
            treq.PtcombiNo = req.CombiNo;



            // Every call starts from req.PositionStr; no cursor is kept between calls.
            return new RequestHelper<Req8106002, Rsp8106002>(
                treq,
                (obj, isEnd) =>
                {
                    Rsp8106002 rsp = obj as Rsp8106002;

                    bool cb = isEnd;
                    // Another page follows only when the server returns a cursor.
                    if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                    {
                        cb = false;
                        req.PositionStr = rsp.PositionStr;
                        PagingData.GetInstance().EnterQueue(this, method, req, callback);
                    }

                    // Each row copies the session User into UserInfo and leaves CodeName empty;
                    // the instrument name is not taken from this reply.
                    RspQryBusiness tinfo = new RspQryBusiness();
                    tinfo.UserInfo = User;
                    tinfo.InitDate = rsp.InitDate;
                    tinfo.BusinessId = rsp.BusinessId;
                    tinfo.BusinessTime = rsp.BusinessTime;
                    tinfo.EntrustCode = rsp.FutuCode;
                    tinfo.CodeName = string.Empty;
                    tinfo.ExchangeType = rsp.ExchangeType;
                    tinfo.EntrustBs = rsp.EntrustBs;
                    tinfo.EntrustKp = rsp.FuturesDirection;
                    tinfo.BusinessPrice = rsp.FutuBusinessPrice;
                    tinfo.BusinessAmount = rsp.BusinessAmount;
                    tinfo.BusinessFare = rsp.BusinessFare;
                    tinfo.BusinessBalance = rsp.BusinessBalance;
                    tinfo.EntrustNo = rsp.EntrustNo;
                    tinfo.EntrustReference = rsp.PtEntrustReference;
                    tinfo.SessionNo = rsp.PtSessionNo;
                    tinfo.HedgeType = rsp.HedgeType;
                    tinfo.TraderId = rsp.TraderId;
                    tinfo.ProdAccount = rsp.ProdAccount;
                    tinfo.FundAccount = rsp.TraderAccount;
                    tinfo.BrokerId = rsp.BrokerId;
                    tinfo.AccessPlatType = rsp.AccessPlatType;
                    tinfo.CombiNo = rsp.PtcombiNo;
                    tinfo.InstructNo = rsp.InstrNoStr;

                    tinfo.JoinInitDate = rsp.JoinInitDate;
                    tinfo.PositionStr = rsp.PositionStr;
                    tinfo.CurrDate = rsp.CurrDate;
                    // CloseProfit takes the reply's DropIncomeFloat and CloseProfitByDate takes
                    // DropIncome.
                    tinfo.CloseProfit = rsp.DropIncomeFloat;
                    tinfo.CloseProfitByDate = rsp.DropIncome;
                    tinfo.OperatorNo = rsp.OperatorNo;

                    // Times above 999999 are taken to carry milliseconds and are cut to six digits
                    // by integer division, e.g. 93015123 → 93015 and 145959999 → 145959, while
                    // 93015 is left as is.
                    if (tinfo.BusinessTime > 999999)
                    {
                        tinfo.BusinessTime = tinfo.BusinessTime / 1000;
                    }

                    if (callback != null)
                    {
                        callback(tinfo, cb);
                    }
                })
                .Execute(T2Comm);
        }

        /// <summary>
        /// 查询持仓
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
        {
            // Position query, 500 rows a page, filtered by account, exchange, code, side and
            // QueryMode; the request is kept in treq so the response lambda can read back the
            // account it asked for.
            var method = new System.Diagnostics.StackFrame(0).GetMethod();
            var treq = new Req8106003();
            treq.RequestID = req.RequestID;
            treq.UserToken = User.UserToken;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.TraderId = req.TraderId;
            treq.TraderAccount = req.TradeUnit;
            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.Code;
            treq.EntrustBs = req.EntrustBs;
            treq.SortDirection = req.QueryDirection;
            treq.QueryMode = req.QueryMode;
            treq.RequestNum = 500;
            // A HedgeFlag equal to the zero char is replaced by '1'; any other value is sent as
            // given.
            treq.HedgeFlag = req.HedgeFlag == 0 ? '1' : req.HedgeFlag;
            treq.PositionStr = req.PositionStr;

            return new RequestHelper<Req8106003, Rsp8106003>(
                treq,
                (obj, isEnd) =>
                {
                    Rsp8106003 rsp = obj as Rsp8106003;

                    // An empty TraderAccount in the reply is filled with the account this query
                    // asked for, so FundAccount on the row below names an account.
                    if (string.IsNullOrEmpty(rsp.TraderAccount))
                    {
                        rsp.TraderAccount = treq.TraderAccount;
                    }
                    // The cursor is trimmed before the end test, so a PositionStr made only of
                    // spaces counts as empty and finishes the query instead of asking for another
                    // page; a null cursor stays null.
                    rsp.PositionStr = rsp.PositionStr?.Trim();

                    bool cb = isEnd;
                    if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                    {
                        cb = false;
                        req.PositionStr = rsp.PositionStr;
                        PagingData.GetInstance().EnterQueue(this, method, req, callback);
                    }

                    RspQryHold tinfo = new RspQryHold();
                    tinfo.UserInfo = User;
                    tinfo.EntrustCode = rsp.FutuCode;
                    tinfo.MoneyType = rsp.MoneyType;
                    // HoldAmount adds today's and earlier positions and drops any fractional part:
                    // RealCurrentAmount 3 plus OldCurrentAmount 5 gives 8, and 2.6 plus 1 gives 3.
                    // CurrentAmount is the truncated RealCurrentAmount alone.
                    tinfo.HoldAmount = (int)(rsp.RealCurrentAmount + rsp.OldCurrentAmount);
                    tinfo.EnableAmount = rsp.EnableAmount;
                    tinfo.CurrentAmount = (int)rsp.RealCurrentAmount;
                    tinfo.RealEnableAmount = rsp.RealEnableAmount;
                    tinfo.EntrustBs = rsp.EntrustBs;
                    // EntrustKp is always '1' for holding rows; no direction from the reply is
                    // consulted.
                    tinfo.EntrustKp = '1';
                    // AveragePrice takes AverageHoldPrice while CostPrice takes the reply's
                    // AveragePrice, so the two similarly named fields come from different reply
                    // fields.
                    tinfo.AveragePrice = rsp.AverageHoldPrice;
                    tinfo.CostPrice = rsp.AveragePrice;
                    tinfo.HoldIncome = rsp.HoldIncome;
                    tinfo.HoldIncomeFloat = rsp.HoldIncomeFloat;
                    tinfo.LastPrice = rsp.FutuLastPrice;
                    tinfo.HoldMargin = rsp.HoldMargin;
                    // A blank hedge type ' ' is reported as '0'; any other char passes through.
                    tinfo.Hedge = rsp.HedgeType == ' ' ? '0' : rsp.HedgeType;
                    tinfo.PositionStr = rsp.PositionStr;
                    tinfo.RealOpenBalance = rsp.RealOpenBalance;
                    tinfo.OldCurrentAmount = rsp.OldCurrentAmount;
                    tinfo.TASPositionPrice = rsp.TasAverageHoldPrice;
                    tinfo.TASPositionVolumn = rsp.TasCurrentAmount;
                    tinfo.ExchangeType = rsp.ExchangeType;
                    tinfo.TraderId = rsp.TraderId;
                    tinfo.BrokerId = rsp.BrokerId;
                    tinfo.ProdAccount = rsp.ProdAccount;
                    tinfo.FundAccount = rsp.TraderAccount;
                    tinfo.AccessPlatType = rsp.AccessPlatType;

                    if (callback != null)
                    {
                        callback(tinfo, cb);
                    }
                })
                .Execute(T2Comm);
        }

        /// <summary>
        /// 查询持仓明细
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryHoldDetail(ReqQryHoldDetail req, Action<RspFutuQryHoldDetail, bool> callback)
        {
            // Hold-detail pages are filtered by exchange, code and side only, with no trader or
            // account sent; each row is stamped with the session User.
            var method = new System.Diagnostics.StackFrame(0).GetMethod();
            return new RequestHelper<Req8106004, Rsp8106004>(new Req8106004()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,
                BranchNo = User.BranchNo,
                ExchangeType = req.ExchangeType,
                FutuCode = req.Code,
                EntrustBs = req.EntrustBs,
                RequestNum = 500,
                PositionStr = req.PositionStr
            },
            (obj, isEnd) =>
            {
                Rsp8106004 rsp = obj as Rsp8106004;

                RspFutuQryHoldDetail tinfo = new RspFutuQryHoldDetail();
                tinfo.RequestID = rsp.RequestID;
                tinfo.ErrorNo = rsp.ErrorNo;
                tinfo.ErrorInfo = rsp.ErrorInfo;
                tinfo.OpenDate = rsp.OpenDate;
                tinfo.SerialNo = rsp.SerialNo;
                tinfo.BranchNo = rsp.BranchNo;
                tinfo.FundAccount = rsp.TraderAccount;
                tinfo.ExchangeType = rsp.ExchangeType;
                tinfo.FutuCode = rsp.FutuCode;
                tinfo.EntrustBs = rsp.EntrustBs;
                tinfo.HedgeType = rsp.HedgeType;
                tinfo.MoneyType = rsp.MoneyType;
                tinfo.BeginAmount = rsp.BeginAmount;
                tinfo.CurrentAmount = rsp.CurrentAmount;
                tinfo.BusinessAmount = rsp.BusinessAmount;
                tinfo.FutuOpenPrice = rsp.FutuOpenPrice;
                tinfo.SquarePrice = rsp.SquarePrice;
                tinfo.HoldMargin = rsp.HoldMargin;
                tinfo.HoldIncome = rsp.HoldIncome;
                tinfo.HoldIncomeFloat = rsp.HoldIncomeFloat;
                tinfo.DropAmount = rsp.DropAmount;
                tinfo.DropBalance = rsp.DropBalance;
                tinfo.BusinessId = rsp.BusinessId;
                tinfo.AmountPerHand = rsp.AmountPerHand;
                tinfo.MarginPerHand = rsp.MarginPerHand;
                tinfo.ArbitholdId = rsp.ArbitholdId;

                tinfo.PositionStr = rsp.PositionStr;
                tinfo.TraderId = rsp.TraderId;
                tinfo.ProdAccount = rsp.ProdAccount;
                tinfo.User = User;

                bool bCb = isEnd;
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    bCb = false;
                    req.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }
                // The callback is invoked without a null check here, so a caller must pass a
                // delegate; the cursor rule above is the same as for the other paged queries.
                callback(tinfo, bCb);
            })
            .Execute(T2Comm);
        }

        /// <summary>
        /// 查询品种行情信息
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            // Snapshot quote for one code: only credentials and FutuCode are sent, no exchange
            // type, and the reply is flattened by Rsp8020022ToRspQryHQSnapshot.
            return new RequestHelper<Req8020022, Rsp8020022>(new Req8020022
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,
                FutuCode = req.Code
            }, (obj, isEnd) =>
            {
                var rinfo = Rsp8020022ToRspQryHQSnapshot(obj as Rsp8020022);
                if (callback != null)
                {
                    callback(rinfo, isEnd);
                }

            })
           .Execute(T2Comm);
        }

        /// <summary>
        /// 查询组合合约行情信息
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryCombineCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            // Sends exactly the same request as QryCodeQuote, with req.Code as FutuCode, so a
            // combined contract's quote is requested by putting its code in that field.
            return new RequestHelper<Req8020022, Rsp8020022>(new Req8020022
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,
                FutuCode = req.Code
            }, (obj, isEnd) =>
            {
                var rinfo = Rsp8020022ToRspQryHQSnapshot(obj as Rsp8020022);
                if (callback != null)
                {
                    callback(rinfo, isEnd);
                }

            })
           .Execute(T2Comm);
        }

        /// <summary>
        /// 查询主资金账户
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryMainAccountFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
        {
            // Unlike QryFund, this sends no TraderId, reads FundAccount from the reply's
            // FundAccount, and sets no premium, entrust-balance or frozen fields on the result.
            return new RequestHelper<Req8106010, Rsp8106010>(
                        new Req8106010()
                        {
                            RequestID = req.RequestID,
                            MoneyType = req.MoneyType,
                            TraderAccount = req.TradeUnit,

                            OperatorNo = User.OperatorNo,
                            OpBranchNo = User.OpBranchNo,
                            OpEntrustWay = User.OpEntrustWay,
                            OpStation = User.FrontAddress,
                            BranchNo = User.BranchNo,
                            Password = User.Password,
                            UserToken = User.UserToken,
                        },
                        (obj, isEnd) =>
                        {
                            Rsp8106010 rsp = obj as Rsp8106010;
                            RspFutuQryFund rinfo = new RspFutuQryFund();
                            rinfo.RequestID = rsp.RequestID;
                            rinfo.ErrorNo = rsp.ErrorNo;
                            rinfo.ErrorInfo = rsp.ErrorInfo;
                            rinfo.TraderId = rsp.TraderId;
                            rinfo.FundAccount = rsp.FundAccount;
                            rinfo.MoneyType = rsp.MoneyType;
                            rinfo.CurrentBalance = rsp.CurrentBalance;
                            rinfo.EnableBalance = rsp.EnableBalance;
                            rinfo.FetchBalance = rsp.FetchBalance;
                            rinfo.FrozenBalance = rsp.FrozenBalance;
                            rinfo.UnFrozenBalance = rsp.UnfrozenBalance;
                            rinfo.MarketBalance = rsp.MarketBalance;
                            rinfo.HoldIncome = rsp.HoldIncome;
                            rinfo.HoldIncomeFloat = rsp.HoldIncomeFloat;
                            rinfo.BeginEquityBalance = rsp.BeginEquityBalance;
                            rinfo.EquityBalance = rsp.EquityBalance;
                            rinfo.DropIncome = rsp.DropIncome;
                            rinfo.DropIncomeFloat = rsp.DropIncomeFloat;
                            rinfo.BusinessFare = rsp.BusinessFare;
                            rinfo.OutBalance = rsp.OutBalance;
                            rinfo.InBalance = rsp.InBalance;
                            rinfo.HoldMargin = rsp.HoldMargin;
                            rinfo.ClientRiskRate = rsp.ClientRiskRate;
                            rinfo.FutuImpawnBalance = rsp.FutuImpawnBalance;
                            rinfo.BranchNo = User.BranchNo;
                            callback(rinfo, isEnd);
                        })
                        .Execute(T2Comm);
        }


        /// <summary>
        ///获取委托合约属性信息
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryCodeInfo(ReqCodeInfoField req, Action<RspQryHQSnapshot, bool> callback)
        {
            // Contract attributes are paged with the caller's RequestNum passed straight through,
            // with no fallback like QryStrategyInfo's 1000, so a zero reaches the server as zero.
            var method = new System.Diagnostics.StackFrame(0).GetMethod();
            return new RequestHelper<Req8106011, Rsp8106011>(new Req8106011
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,
                ExchangeType = req.ExchangeType,
                FutuCode = req.Code,
                RequestNum = req.RequestNum,
                PositionStr = req.PositionStr
            }, (obj, isEnd) =>
            {
                var response = obj as Rsp8106011;
                var bCb = isEnd;
                // CodeCount goes up once per row across every page and nothing in this class
                // resets it, so the total logged at completion includes rows from earlier runs
                // unless it is reset elsewhere.
                CodeCount++;
                if (isEnd)
                {
                    if (!string.IsNullOrEmpty(response.PositionStr))
                    {
                        bCb = false;
                        req.PositionStr = response.PositionStr;
                        PagingData.GetInstance().EnterQueue(this, method, req, callback);
                    }
                    else
                    {
                        bCb = true;
                        NLogger.LogSysInfo("CodeQryCompleted: " + method.ToString() + "CodesCount: " + CodeCount, "");
                    }
                }

                // Each row is converted by TransformData.FutuCodeInfoToHQCode; here cb is the
                // converted record and bCb the end flag.
                var cb = TransformData.FutuCodeInfoToHQCode(response);

                if (callback != null)
                {
                    callback(cb, bCb);
                }
            })
            .Execute(T2Comm);
        }

        /// <summary>
        /// 查询组合合约
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryFutuCombineCode(ReqCombineCodeQry req, Action<RspQryHQSnapshot, bool> callback)
        {
            var method = new System.Diagnostics.StackFrame(0).GetMethod();
            return new RequestHelper<Req8106012, Rsp8106012>(new Req8106012()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,
                ExchangeType = req.ExchangeType,
                ArbitCode = req.ArbitCode,
                RequestNum = req.RequestNum,
                PositionStr = req.PositionStr
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8106012;
                RspQryHQSnapshot tinfo = new RspQryHQSnapshot();

                tinfo.Code = rsp.ArbitCode;
                tinfo.TickSize = rsp.FutuPriceStep;
                tinfo.PriceStep = rsp.FutuPriceStep;
                tinfo.MaxLimitedAmount = rsp.MaxLimitAmount;
                // A MinLimitAmount of 0 is reported as 1, e.g. reply 0 → 1 and reply 5 → 5;
                // MaxLimitAmount passes through, and TickSize and PriceStep both take
                // FutuPriceStep.
                tinfo.MinLimitedAmount = rsp.MinLimitAmount == 0 ? 1 : rsp.MinLimitAmount;
                tinfo.ExchangeType = rsp.ExchangeType;
                tinfo.OriginalExchangeType = rsp.ExchangeType;
                // Every combined contract is marked with ProductType '3' and BusiType.Fut_Combo,
                // and OriginalExchangeType keeps the reply's exchange type.
                tinfo.ProductType = '3';
                tinfo.BusiType = BusiType.Fut_Combo;
                // CodeName is a fixed label chosen by substring: an exchange type containing "F2"
                // gets the first label, otherwise one containing "F1" gets the second; any other
                // or empty exchange type leaves CodeName unset.
                if (!string.IsNullOrEmpty(rsp.ExchangeType))
                {
                    if (rsp.ExchangeType.IndexOf("F2") != -1)
                    {
                        tinfo.CodeName = "大连组合合约";
                    }
                    else if (rsp.ExchangeType.IndexOf("F1") != -1)
                    {
                        tinfo.CodeName = "郑州组合合约";
                    }
                }

                bool bCb = isEnd;
                // CombiCodeCount counts every row, including rows later withheld because their
                // ArbitStatus is not 'N', so the logged total can exceed the number of records
                // delivered.
                CombiCodeCount++;
                if (isEnd)
                {
                    if (!string.IsNullOrEmpty(rsp.PositionStr))
                    {
                        bCb = false;
                        req.PositionStr = rsp.PositionStr;
                        PagingData.GetInstance().EnterQueue(this, method, req, callback);
                    }
                    else
                    {
                        bCb = true;
                        NLogger.LogSysInfo("CombiCodeQryCompleted: " + method.ToString() + "CombiCodesCount: " + CombiCodeCount, "");
                    }
                }

                // Only rows with ArbitStatus 'N' are delivered as records; any other status still
                // invokes the callback, with null, so the end flag bCb reaches the caller even
                // when the closing row is withheld. Callers must therefore accept null records.
                if (rsp.ArbitStatus == 'N')
                {
                    if (callback != null)
                    {
                        callback(tinfo, bCb);
                    }
                }
                else
                {
                    callback?.Invoke(null, bCb);
                }
            })
           .Execute(T2Comm);
        }

        /// <summary>
        /// 登录信息客户端风控限额查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqQryOperatorLimit(ReqOperatorLimitQry req, Action<RspOperatorLimitQry, bool> callback)
        {
            // Sends fixed dimension values (DimLevel 1, DimType '3', RiskIndexId "1101",
            // RiskQryFlag '0') with the caller's TraderId as DimId, and no session credentials or
            // branch fields.
            return new RequestHelper<Req8302400, Rsp8302400>(
                new Req8302400 { RequestID = req.RequestID, DimLevel = 1, DimType = '3', DimId = req.TraderId, RiskIndexId = "1101", RiskQryFlag = '0' },
                (obj, isEnd) =>
                {
                    var rsp = obj as Rsp8302400;
                    var rinfo = new RspOperatorLimitQry();
                    rinfo.RequestID = rsp.RequestID;
                    rinfo.ErrorNo = rsp.ErrorNo;
                    rinfo.ErrorInfo = rsp.ErrorInfo;
                    rinfo.TraderId = rsp.DimId;
                    rinfo.TradeLimit = rsp.ThresholdValue;
                    // The enabled limit is threshold minus warning value, e.g. ThresholdValue
                    // 1,000,000 and RiskWarnValue 200,000 give 800,000, while TradeLimit keeps the
                    // full threshold; the callback is invoked without a null check.
                    rinfo.EnanbleLimit = rsp.ThresholdValue - rsp.RiskWarnValue;
                    callback(rinfo, isEnd);
                })
                .Execute(T2Comm);
        }

        /// <summary>
        /// 查询交易所状态
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqExchangeStatusQry(ReqExchangeStatusQry req,
            Action<RspFutuExchangeStatusQry, bool> callback)
        {
            return new RequestHelper<Req8020026, Rsp8020026>(new Req8020026()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,
                ExchangeType = req.ExchangeType,
                FutucodeType = req.FutuCodeType
            }, (obj, isEnd) =>
             {
                 var response = obj as Rsp8020026;
                 RspFutuExchangeStatusQry rinfo = new RspFutuExchangeStatusQry();
                 rinfo.RequestID = response.RequestID;
                 rinfo.ErrorNo = response.ErrorNo;
                 rinfo.ErrorInfo = response.ErrorInfo;
                 rinfo.ExchangeType = response.ExchangeType;
                 rinfo.CodeType = response.FutucodeType;
                 rinfo.EnTradeFlag = response.EntradeFlag;
                 // A zero ExchStatus is filled from the trade flag: EntradeFlag '1' gives '5' and
                 // any other flag gives '7'; a non-zero ExchStatus such as '2' passes through
                 // unchanged.
                 rinfo.ExchStatus = response.ExchStatus == 0 ? (response.EntradeFlag == '1' ? '5' : '7') : response.ExchStatus;

                 if (callback != null)
                 {
                     callback(rinfo, isEnd);
                 }

             })
           .Execute(T2Comm);
        }

        /// <summary>
        /// 查询交易所时间
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqExchangeTimeQry(ReqExchangeTimeQry req, Action<RspFutuExchangeTimeQry, bool> callback)
        {
            // Only the request id is set; no credentials or exchange filter are sent, and each
            // reply row carries its own FutuExchType.
            var request = new Req8106014();
            request.RequestID = req.RequestID;

            return new RequestHelper<Req8106014, Rsp8106014>(request, (obj, isEnd) =>
            {
                // The local clock is read as each reply row is handled, and only its date is used;
                // the time of day comes from the reply.
                var rDateTime = DateTime.Now;
                var response = obj as Rsp8106014;
                RspFutuExchangeTimeQry rsp = new RspFutuExchangeTimeQry();
                rsp.RequestID = response.RequestID;
                rsp.ErrorNo = response.ErrorNo;
                rsp.ErrorInfo = response.ErrorInfo;
                rsp.FutuExchType = response.FutuExchType;
                rsp.CurrTime = response.CurrTime;
                rsp.DiffTime = response.DiffTime;
                // CurrTime is split as HHMMSSmmm by division and remainder. Example 93015250: ms
                // 250, sec 93015 % 100 = 15, min 930 % 100 = 30, hour 9, giving 09:30:15.250 on
                // today's date. A part outside DateTime's ranges, such as minute 75, makes the
                // constructor throw ArgumentOutOfRangeException.
                var ms = rsp.CurrTime % 1000;
                var sec = (rsp.CurrTime / 1000) % 100;
                var min = (rsp.CurrTime / 100000) % 100;
                var hour = rsp.CurrTime / 10000000;
                //获取当时系统时间和交易所时间的值
                rsp.ServerTime = new DateTime(rDateTime.Year, rDateTime.Month, rDateTime.Day, hour, min, sec, ms, DateTimeKind.Local);
                // ExchangeTime shifts the server time by DiffTime milliseconds; e.g. 09:30:15.250
                // with DiffTime -1500 gives 09:30:13.750, and a large shift can cross midnight
                // into another date.
                rsp.ExchangeTime = rsp.ServerTime.AddMilliseconds(rsp.DiffTime);

                // Logs exchange, both times and the difference for every row, before the callback
                // runs.
                NLogger.LogSysInfo("交易所查询初始时间>>：" + "交易所：" + rsp.FutuExchType + "  服务器时间：" + rsp.ServerTime.ToLongTimeString()
                    + "   差值：" + rsp.DiffTime + "  交易所时间：" + rsp.ExchangeTime.ToLongTimeString(), "");

                if (callback != null)
                {
                    callback(rsp, isEnd);
                }
            })
            .Execute(T2Comm);
        }


        /// <summary>
        /// This subscribes order, trade and exchange-status pushes in that order, then the client
        /// notices (whose answer is only logged). It returns -1 at the first failure, and any
        /// subscription already made before that point is not undone here.
        /// </summary>
        public override int Subscribe(
            Action<PushOrderRtn> orderRtn,
            Action<PushTradeRtn> tradeRtn,
            Action<RspExchangeStatus> exchStatusRtn,
            Action<RspClientNotice> noticeRtn)
        {
            // Without a subscriber connection no subscription is attempted and -1 is returned at
            // once.
            if (T2Suber == null)
            {
                return -1;
            }

            // ret holds each Subscriber result; zero or less counts as failure, and on full
            // success the method returns 0, not ret.
            int ret = 0;

            //订阅Sub 委托推送 10000 
            var order = new Prironor.Api.Ufx.Request.Sub10000();
            // The order-push subscription carries the session's branch, credentials and operator
            // number; the exchange-status subscription below carries none of these.
            order.BranchNo = User.BranchNo;
            order.OpBranchNo = User.OpBranchNo;
            order.OpEntrustWay = User.OpEntrustWay;
            order.Password = User.Password;
            order.UserToken = User.UserToken;
            order.OperatorNo = User.OperatorNo;
            // The same exact version strings as in QryOrder pick the push type: "3" and "3.1"
            // decode Push10000Ext, others Push10000. Both handlers drop pushes that fail the cast,
            // skip a null orderRtn, and convert with Push10000ToPushOrderRtn, which also accepts
            // the Ext type.
            if (_server.Version == "3" || _server.Version == "3.1")
            {
                ret = T2Suber.Subscriber<Push10000Ext>(order, rsppush =>
                {
                    var push10000 = rsppush as Push10000Ext;
                    if (push10000 != null)
                    {
                        var pushOrderRtn = Push10000ToPushOrderRtn(push10000);
                        if (orderRtn != null)
                        {
                            orderRtn(pushOrderRtn);
                        }
                    }
                }, true);
            }
            else
            {
                ret = T2Suber.Subscriber<Push10000>(order, rsppush =>
                {
                    var push10000 = rsppush as Push10000;
                    if (push10000 != null)
                    {
                        var pushOrderRtn = Push10000ToPushOrderRtn(push10000);
                        if (orderRtn != null)
                        {
                            orderRtn(pushOrderRtn);
                        }
                    }
                }, true);
            }
                if (ret <= 0)
                {
                    return -1;
                }

            //订阅Sub 成交推送 10001 客户端成交
            var trade = new Prironor.Api.Ufx.Request.Sub10001();
            trade.BranchNo = User.BranchNo;
            trade.OpBranchNo = User.OpBranchNo;
            trade.OpEntrustWay = User.OpEntrustWay;
            trade.Password = User.Password;
            trade.UserToken = User.UserToken;
            trade.OperatorNo = User.OperatorNo;
            ret = T2Suber.Subscriber<Push10001>(trade, rsppush =>
            {
                // The cast result is used without a null test, so this handler relies on every
                // push on this subscription being a Push10001.
                var push10001 = rsppush as Push10001;

                // Each push is copied field by field into a new PushTradeRtn: Code and CodeName
                // take FutuCode and FutuName, EntrustReference and SessionNo take the Pt-prefixed
                // fields, and InstructNo takes InstrNoStr.
                var itrade = new PushTradeRtn();
                itrade.TopicName = push10001.TopicName;
                itrade.IssueType = push10001.IssueType;
                itrade.InitDate = push10001.InitDate;
                itrade.TraderId = push10001.TraderId;
                itrade.BrokerId = push10001.BrokerId;
                itrade.ProdAccount = push10001.ProdAccount;
                itrade.FundAccount = push10001.FundAccount;
                itrade.AccessPlatType = push10001.AccessPlatType;
                itrade.BranchNo = push10001.BranchNo;
                itrade.Code = push10001.FutuCode;
                itrade.CodeName = push10001.FutuName;
                itrade.EntrustStatus = push10001.EntrustStatus;
                itrade.BusinessAmountTot = push10001.BusinessAmountTot;
                itrade.EntrustBs = push10001.EntrustBs;
                itrade.HedgeType = push10001.HedgeType;
                itrade.FuturesDirection = push10001.FuturesDirection;
                itrade.EntrustNo = push10001.EntrustNo;
                itrade.BusinessId = push10001.BusinessId;
                itrade.BusinessTime = push10001.BusinessTime;
                itrade.CurrDate = push10001.CurrDate;
                itrade.CurrTime = push10001.CurrTime;
                itrade.EntrustAmount = push10001.EntrustAmount;
                itrade.EntrustPrice = push10001.FutuEntrustPrice;
                itrade.BusinessPrice = push10001.FutuBusinessPrice;
                itrade.BusinessAmount = push10001.BusinessAmount;
                itrade.BusinessFare = push10001.BusinessFare;
                itrade.BusinessMargin = push10001.BusinessMargin;
                itrade.CodeType = push10001.FutucodeType;
                itrade.SerialNo = push10001.SerialNo;
                itrade.MoneyType = push10001.MoneyType;
                itrade.BusinessBalance = push10001.BusinessBalance;
                itrade.ExchangeType = push10001.ExchangeType;
                itrade.PtinvestAccount = push10001.PtinvestAccount;
                itrade.OperatorNo = push10001.OperatorNo;
                itrade.OrganProp = push10001.OrganProp;
                itrade.ErrorNo = push10001.ErrorNo;
                itrade.ErrorInfo = push10001.ErrorInfo;
                itrade.RequestID = push10001.RequestID;
                itrade.EntrustReference = push10001.PtEntrustReference;
                itrade.BusinessSerialNo = push10001.BusinessSerialNo;
                itrade.SessionNo = push10001.PtSessionNo;
                itrade.EntrustSerialNo = push10001.EntrustSerialNo;
                itrade.CombiNo = push10001.CombiNo;
                itrade.InstructNo = push10001.InstrNoStr;
                itrade.FuturesAccount = push10001.FuturesAccount;
                itrade.JoinInitDate = push10001.JoinInitDate;

                if (tradeRtn != null)
                {
                    tradeRtn(itrade);
                 }
            }, true);

            if (ret <= 0)
            {
                return -1;
            }



            //订阅Sub 交易所状态推送 10012 
            var exchange = new Sub10012();
            // Sub10012 is sent with no fields set. The handler uses a direct cast, so a push of
            // another type throws InvalidCastException inside the handler instead of being
            // skipped.
            ret = T2Suber.Subscriber<Push10012>(exchange, rsppush =>
            {
                var push10012 = (Push10012)rsppush;
                var iexchange = new RspExchangeStatus()
                {
                    EnTradeFlag = push10012.EntradeFlag,
                    ExchStatus = push10012.ExchStatus,
                    CodeType = push10012.FutucodeType,
                    ExchangeType = push10012.ExchangeType,
                    ProductType = push10012.FutuProductType,
                };
                if (exchStatusRtn != null)
                {
                    exchStatusRtn(iexchange);
                }
            }, true);

            if (ret <= 0)
            {
                return -1;
            }

            // Client notices (33113) over the MC1.0 subscription, as ClientTradeApiUfxFutuImpl subscribes them.
            ClientTradeApiUfxFutuImpl.SubscribeNotice(T2Comm, User, noticeRtn);

            // Success is reported as 0 once the notice subscription has been requested; its
            // outcome does not change the return value.
            return 0;
        }

        #region 结构转换
        /// <summary>
        /// Flattens a quote reply into RspQryHQSnapshot. Level one of each side appears twice:
        /// HighBuyPrice and HighBuyAmount fill BuyPx, BuyAmount and the first BidGrd entry, and
        /// LowSellPrice and LowSellAmount fill SalePx, SaleAmount and the first OfferGrp entry.
        /// </summary>
        private RspQryHQSnapshot Rsp8020022ToRspQryHQSnapshot(Rsp8020022 rsp)
        {
            var rinfo = new RspQryHQSnapshot();
            rinfo.ExchangeType = rsp.ExchangeType;
            rinfo.Code = rsp.FutuCode;
            rinfo.UpPx = rsp.UplimitedPrice;
            rinfo.DownPx = rsp.DownlimitedPrice;
            rinfo.PrevSettlement = rsp.PreSquarePrice;
            rinfo.Settlement = rsp.SquarePrice;
            rinfo.OpenPx = rsp.FutuOpenPrice;
            rinfo.LastPx = rsp.FutuLastPrice;
            rinfo.BuyPx = rsp.HighBuyPrice;
            rinfo.BuyAmount = rsp.HighBuyAmount;
            rinfo.SalePx = rsp.LowSellPrice;
            rinfo.SaleAmount = rsp.LowSellAmount;
            rinfo.HighPx = rsp.FutuHighPrice;
            rinfo.LowPx = rsp.FutuLowPrice;
            rinfo.ClosePx = rsp.FutuClosePrice;
            rinfo.PreClosePx = rsp.PreClosePrice;
            rinfo.BusinessAmount = rsp.BusinessAmount;
            // BearAmount feeds both OpenInterest and HoldAmount; the long cast drops any
            // fractional part, e.g. 12345.7 → 12345.
            rinfo.OpenInterest = rsp.BearAmount;
            rinfo.HoldAmount = (long)rsp.BearAmount;
            rinfo.PreOpenInterest = rsp.PreBearAmount;
            rinfo.BusinessBalance = rsp.BusinessBalance;
            rinfo.PreDelta = rsp.PreDelta;
            rinfo.CurrDelta = rsp.CurrDelta;
            rinfo.UpdateTime = rsp.UpdateTime;
            // BidGrd and OfferGrp are always built with exactly five entries, levels one to five
            // in reply-field order, even when deeper prices are zero. Amounts are cast to uint, so
            // in an unchecked context a negative amount would wrap to a large value.
            rinfo.BidGrd = new List<FiveRangeHQ>();
            rinfo.BidGrd.Add(new FiveRangeHQ() { EntrustPx = rsp.HighBuyPrice, EntrustCount = (uint)rsp.HighBuyAmount });
            rinfo.BidGrd.Add(new FiveRangeHQ() { EntrustPx = rsp.BuyPrice2, EntrustCount = (uint)rsp.BuyAmount2 });
            rinfo.BidGrd.Add(new FiveRangeHQ() { EntrustPx = rsp.BuyPrice3, EntrustCount = (uint)rsp.BuyAmount3 });
            rinfo.BidGrd.Add(new FiveRangeHQ() { EntrustPx = rsp.BuyPrice4, EntrustCount = (uint)rsp.BuyAmount4 });
            rinfo.BidGrd.Add(new FiveRangeHQ() { EntrustPx = rsp.BuyPrice5, EntrustCount = (uint)rsp.BuyAmount5 });
            rinfo.OfferGrp = new List<FiveRangeHQ>();
            rinfo.OfferGrp.Add(new FiveRangeHQ() { EntrustPx = rsp.LowSellPrice, EntrustCount = (uint)rsp.LowSellAmount });
            rinfo.OfferGrp.Add(new FiveRangeHQ() { EntrustPx = rsp.SalePrice2, EntrustCount = (uint)rsp.SaleAmount2 });
            rinfo.OfferGrp.Add(new FiveRangeHQ() { EntrustPx = rsp.SalePrice3, EntrustCount = (uint)rsp.SaleAmount3 });
            rinfo.OfferGrp.Add(new FiveRangeHQ() { EntrustPx = rsp.SalePrice4, EntrustCount = (uint)rsp.SaleAmount4 });
            rinfo.OfferGrp.Add(new FiveRangeHQ() { EntrustPx = rsp.SalePrice5, EntrustCount = (uint)rsp.SaleAmount5 });

            return rinfo;
        }

        /// <summary>
        /// Used by both QryOrder branches. EntrustCode prefers the arbitrage code and falls back to
        /// FutuCode when ArbitCode is blank, the same choice ReqEntrust makes for the code it
        /// translates.
        /// </summary>
        private RspQryOrder Rsp8106001ToRspQryOrder(Rsp8106001 rsp)
        {
            var rinfo = new RspQryOrder();
            rinfo.UserInfo = User;

            rinfo.OperatorNo = rsp.OperatorNo;
            rinfo.EntrustNo = rsp.EntrustNo;
            rinfo.EntrustTime = rsp.EntrustTime;
            rinfo.EntrustStatus = rsp.EntrustStatus;
            rinfo.EntrustCode = string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.FutuCode : rsp.ArbitCode;
            rinfo.CodeName = string.Empty;
            rinfo.ExchangeType = rsp.ExchangeType;
            rinfo.EntrustBs = rsp.EntrustBs;
            rinfo.EntrustKp = rsp.FuturesDirection;
            rinfo.EntrustPrice = rsp.FutuEntrustPrice;
            rinfo.BusinessAmount = rsp.BusinessAmount;
            rinfo.EntrustAmount = rsp.EntrustAmount;
            // GuadanAmount is the still-open quantity, entrusted minus filled minus withdrawn,
            // e.g. 10 − 3 − 2 = 5; it is not clamped, so reply figures that do not add up give a
            // negative value.
            rinfo.GuadanAmount = rsp.EntrustAmount - rsp.BusinessAmount - rsp.WithdrawAmount;
            rinfo.WithdrawAmount = rsp.WithdrawAmount;
            rinfo.Hedge = rsp.HedgeType;
            rinfo.ErrorMessage = rsp.PtErrorMsg;
            rinfo.ErrorNo = rsp.ErrorNo;
            rinfo.ErrorInfo = rsp.ErrorInfo;
            rinfo.BatchNo = rsp.BatchNo;
            rinfo.EntrustType = rsp.EntrustType;
            rinfo.EntrustReference = rsp.PtEntrustReference;
            rinfo.SessionNo = rsp.PtSessionNo;
            rinfo.DirectNo = rsp.DirectNo;
            rinfo.InitDate = rsp.InitDate;
            // Same millisecond trim as in QryBusiness: 93015123 → 93015, while 93015 stays as is.
            if (rinfo.EntrustTime > 999999)
            {
                rinfo.EntrustTime = rinfo.EntrustTime / 1000;
            }
            rinfo.TraderId = rsp.TraderId;
            rinfo.ProdAccount = rsp.ProdAccount;
            rinfo.FundAccount = rsp.TraderAccount;
            rinfo.BrokerId = rsp.BrokerId;
            rinfo.AccessPlatType = rsp.AccessPlatType;
            rinfo.CombiNo = rsp.PtcombiNo;
            rinfo.InstructNo = rsp.InstrNoStr;
            rinfo.PositionStr = rsp.PositionStr;
            rinfo.WeaveType = rsp.WeaveType;
            rinfo.EntrustProp = rsp.PtEntrustProp;
            rinfo.VolumeCondition = rsp.VolumeCondition;
            rinfo.FexMinVolume = rsp.FexMinVolume;
            rinfo.TimeCondition = rsp.TimeCondition;
            rinfo.ValidDate = rsp.ValidDate;
            rinfo.SpringPrice = rsp.SpringPrice;
            // OrderCommand is set only when TransToCommand recognises the property,
            // volume-condition and time-condition triple; otherwise the result keeps its own
            // default and tmp's LimitOrder start value is not copied.
            Prironor.DataModel.Common.OrderCommand tmp = OrderCommand.LimitOrder;
            if (OrderCommandExtTable.TransToCommand(
                rsp.PtEntrustProp, (VolumeCondition)rsp.VolumeCondition, (TimeCondition)rsp.TimeCondition, ref tmp))
            {
                rinfo.OrderCommand = (int)tmp;
            }
            
            rinfo.ConfirmId = rsp.ConfirmId;
            rinfo.CurrDate = rsp.CurrDate;
            rinfo.ForcecloseReason = rsp.ForcedropReason;

            return rinfo;
        }

        /// <summary>
        /// 10000 委托推送结果转2.0的委托推送结果
        /// </summary>
        protected PushOrderRtn Push10000ToPushOrderRtn(Push10000 push)
        {
            // Protected, so subclasses can reuse it for their order pushes; the code choice and
            // order-command back-translation follow the same rules as Rsp8106001ToRspQryOrder,
            // while SerialNo takes EntrustSerialNo and EntrustReference takes PtEntrustReference.
            PushOrderRtn rs = new PushOrderRtn();
            rs.TopicName = push.TopicName;
            rs.IssueType = push.IssueType;
            rs.InitDate = push.InitDate;
            rs.TraderId = push.TraderId;
            rs.BrokerId = push.BrokerId;
            rs.ProdAccount = push.ProdAccount;
            rs.FundAccount = push.FundAccount;
            rs.AccessPlatType = push.AccessPlatType;
            rs.BranchNo = push.BranchNo;
            rs.EntrustNo = push.EntrustNo;
            rs.MoneyType = push.MoneyType;
            rs.FuturesDirection = push.FuturesDirection;
            rs.EntrustBs = push.EntrustBs;
            rs.HedgeType = push.HedgeType;
            rs.EntrustStatus = push.EntrustStatus;
            rs.EntrustType = push.EntrustType;
            rs.ForcedropReason = push.ForcedropReason;
            rs.VolumeCondition = push.VolumeCondition;
            rs.TimeCondition = push.TimeCondition;
            rs.BatchNo = push.BatchNo;
            rs.OrigEntrustNo = push.OrigEntrustNo;
            rs.EntrustTime = push.EntrustTime;
            rs.ReportTime = push.ReportTime;
            rs.FeedbackTime = push.FeedbackTime;
            rs.EntrustMargin = push.EntrustMargin;
            rs.EntrustFare = push.EntrustFare;
            rs.ExchEntrustMargin = push.ExchEntrustMargin;
            rs.CurrEntrustMargin = push.CurrEntrustMargin;
            rs.CurrEntrustFare = push.CurrEntrustFare;
            rs.CurrExchEntrustMargin = push.CurrExchEntrustMargin;
            rs.EntrustPrice = push.FutuEntrustPrice;
            rs.BusinessBalance = push.BusinessBalance;
            rs.EntrustPrice2 = push.EntrustPrice2;
            rs.EntrustAmount = push.EntrustAmount;
            rs.BusinessAmount = push.BusinessAmount;
            rs.WithdrawAmount = push.WithdrawAmount;
            rs.FexMinVolume = push.FexMinVolume;
            rs.OperatorNo = push.OperatorNo;
            rs.ExchangeType = push.ExchangeType;
            rs.PtinvestAccount = push.PtinvestAccount;
            // A non-blank ArbitCode replaces FutuCode as Code and is also kept in ArbitCode, so
            // combined orders are keyed by their combined code.
            rs.Code = string.IsNullOrWhiteSpace(push.ArbitCode) ? push.FutuCode : push.ArbitCode;
            rs.CodeName = push.FutuName;
            rs.EntrustProp = push.EntrustProp;
            rs.ConfirmId = push.ConfirmId;
            rs.ErrorMessage = push.ErrorMessage;
            rs.OrganProp = push.OrganProp;
            rs.DirectNo = push.DirectNo;
            rs.WeaveType = push.WeaveType;
            rs.ArbitCode = push.ArbitCode;
            rs.SecondCode = push.SecondCode;
            rs.SpringPrice = push.SpringPrice;
            rs.ValidData = push.ValidData;
            rs.RealMode = push.RealMode;
            rs.ErrorNo = push.ErrorNo;
            rs.ErrorInfo = push.ErrorInfo;
            rs.RequestID = push.RequestID;
            rs.EntrustReference = push.PtEntrustReference;
            rs.SessionNo = push.PtSessionNo;
            rs.SerialNo = push.EntrustSerialNo;
            rs.CombiNo = push.CombiNo;
            rs.InstructNo = push.InstrNoStr;
            rs.CurrDate = push.CurrDate;
            // OrderCommand stays unset when TransToCommand does not recognise the push's
            // EntrustProp together with its volume and time conditions.
            Prironor.DataModel.Common.OrderCommand tmp = OrderCommand.LimitOrder;
            if (OrderCommandExtTable.TransToCommand(
                push.EntrustProp, (VolumeCondition)push.VolumeCondition, (TimeCondition)push.TimeCondition, ref tmp))
            {
                rs.OrderCommand = (int)tmp;
            }
            rs.FuturesAccount = push.FuturesAccount;
            return rs;
        }
        #endregion
    }
    
}
