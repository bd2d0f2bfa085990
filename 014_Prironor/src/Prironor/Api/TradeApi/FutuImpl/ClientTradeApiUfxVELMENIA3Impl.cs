/*
 * Runs the account queries of the trading API: fund, orders, trades, holdings, single holdings,
 * main account fund, code table and arbitrage combination codes. Each method fills a numbered
 * request from the logged-in User plus the caller's filter, sends it through a RequestHelper on
 * T2Comm and returns Execute's int. Each response record is mapped into the API's own type and
 * passed to the callback with an end flag. The paged queries react when the last record of a
 * response carries a position string and, except for the code queries, the page is full: they
 * write that string into the caller's request, queue it with the current method and callback in
 * PagingData, and report the record as not final. The trade query also keeps its last position
 * string across calls in the inherited dictionary, tied to _businessPositionOwner.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using System;

namespace Prironor.Api.TradeApi.FutuImpl
{
    /// <summary>
    /// Overrides the query methods of ClientTradeApiUfxVELMENIA2Impl with the Req80200xx/Rsp80200xx
    /// message pairs. User, T2Comm, _positionStrDictionary and the code counters are not declared
    /// here, so they are inherited.
    /// </summary>
    class ClientTradeApiUfxVELMENIA3Impl : ClientTradeApiUfxVELMENIA2Impl
    {
        /// <summary>
        /// Key "TraderId|TraderAccount|ExchangeType|FutuCode|PtcombiNo" of the trade query that
        /// last stored a position string; it stays null until a trade query ends with a non-empty
        /// one. The dictionary entry is keyed by function ID alone, so every account and code
        /// shares it, and this key decides whether a new call may reuse it.
        /// </summary>
        private string _businessPositionOwner;
        public ClientTradeApiUfxVELMENIA3Impl(UserBase user, ServerConfig server) : base(user, server)
        {
        }

        #region 交易账户资金查询

        /// <summary>
        /// 查询资金
        /// </summary>
        public override int QryFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
        {
            // Credentials and operator fields come from User and the account filter from the
            // request; req.TradeUnit is sent as the trader account.
            Ufx.VELMENIA.Request.Req8020011 treq = new Ufx.VELMENIA.Request.Req8020011()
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
                UserToken = User.UserToken
            };

            // The lambda runs once for each response record, and isEnd marks the last one.
            return new Ufx.Impl.RequestHelper<Ufx.VELMENIA.Request.Req8020011, Ufx.VELMENIA.Response.Rsp8020011>(treq, (obj, isEnd) =>
            {
                Ufx.VELMENIA.Response.Rsp8020011 rsp = obj as Ufx.VELMENIA.Response.Rsp8020011;
                RspFutuQryFund cb = new RspFutuQryFund();

                // Fields are copied one by one. BranchNo comes from User rather than from the
                // response, and isEnd is passed through unchanged because this query does no
                // paging.
                cb.RequestID = rsp.RequestID;
                cb.ErrorNo = rsp.ErrorNo;
                cb.ErrorInfo = rsp.ErrorInfo;
                cb.TraderId = rsp.TraderId;
                cb.FundAccount = rsp.TraderAccount;
                cb.MoneyType = rsp.MoneyType;
                cb.CurrentBalance = rsp.CurrentBalance;
                cb.EnableBalance = rsp.EnableBalance;
                cb.FrozenBalance = rsp.FrozenBalance;
                cb.UnFrozenBalance = rsp.UnfrozenBalance;
                cb.EntrustBalance = rsp.EntrustBalance;
                cb.HoldIncome = rsp.HoldIncome;
                cb.HoldIncomeFloat = rsp.HoldIncomeFloat;
                cb.BeginEquityBalance = rsp.BeginEquityBalance;
                cb.EquityBalance = rsp.EquityBalance;
                cb.DropIncome = rsp.DropIncome;
                cb.DropIncomeFloat = rsp.DropIncomeFloat;
                cb.BusinessFare = rsp.BusinessFare;
                cb.HoldMargin = rsp.HoldMargin;
                cb.ClientRiskRate = rsp.ClientRiskRate;
                cb.BranchNo = User.BranchNo;

                callback.Invoke(cb, isEnd);
            }
            ).Execute(this.T2Comm);
        }

        #endregion



        #region 交易账户委托查询

        /// <summary>
        /// 委托查询
        /// </summary>
        public override int QryOrder(ReqQryField req, Action<RspQryOrder, bool> callback)
        {
            // Taken outside the lambda so that the frame is QryOrder itself; inside the callback,
            // frame 0 would be the lambda. PagingData receives this method when a follow-up page
            // is queued.
            var method = new System.Diagnostics.StackFrame(0).GetMethod();

            // Session fields come from User, and the filter and paging fields come from req;
            // req.Code becomes FutuCode and req.CombiNo becomes PtcombiNo.
            Ufx.VELMENIA.Request.Req8020012 treq = new Ufx.VELMENIA.Request.Req8020012();
            treq.RequestID = req.RequestID;
            treq.UserToken = this.User.UserToken;
            treq.OpBranchNo = this.User.OpBranchNo;
            treq.OpEntrustWay = this.User.OpEntrustWay;
            treq.BranchNo = this.User.BranchNo;
            treq.OperatorNo = this.User.OperatorNo;
            treq.Password = this.User.Password;
            treq.TraderId = req.TraderId;
            treq.TraderAccount = req.TradeUnit;
            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.Code;
            treq.EnEntrustStatus = req.EnEntrustStatus;
            treq.SortDirection = req.QueryDirection;
            treq.EntrustNo = req.EntrustNo;
            treq.EntrustType = req.EntrustType;
            // A RequestNum of 0 means no page size was given, so 1000 is used. The same number is
            // the full-page threshold checked in the callback.
            treq.RequestNum = req.RequestNum == 0 ? 1000 : req.RequestNum;
            treq.PositionStr = req.PositionStr;
            treq.DirectNo = req.DirectNo;
            treq.EntrustSerialNo = req.SerialNo;
            treq.RetransType = req.RetransType;
            treq.ArbitCode = req.ArbitCode;
            treq.PtcombiNo = req.CombiNo;
            treq.WeaveType = req.WeaveType;
            treq.InitDate = req.InitDate;

            // Captured by the lambda and shared by every record of this call's response; each call
            // to QryOrder starts again at 0.
            int recordCount = 0;
            return new Ufx.Impl.RequestHelper<Ufx.VELMENIA.Request.Req8020012, Ufx.VELMENIA.Response.Rsp8020012>(treq, (obj, isEnd) =>
            {
                Ufx.VELMENIA.Response.Rsp8020012 rsp = obj as Ufx.VELMENIA.Response.Rsp8020012;

                bool bEnd = isEnd;
                recordCount++;
                // A page counts as cut short only when the last record carries a position string
                // and the count has reached the page size. With RequestNum 1000, a 1000th record
                // carrying a position string queues a follow-up and clears bEnd; a response of 400
                // records ends normally even if that string is set.
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr) && recordCount >= treq.RequestNum)
                {
                    bEnd = false;
                    // This changes the caller's req object in place, so afterwards its PositionStr
                    // holds the returned position.
                    req.PositionStr = rsp.PositionStr;
                    Prironor.Api.TradeApi.Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }

                RspQryOrder cb = new RspQryOrder();
                cb.UserInfo = User;
                {
                    cb.OperatorNo = rsp.OperatorNo;
                    cb.EntrustNo = rsp.EntrustNo;
                    cb.EntrustTime = rsp.EntrustTime;
                    cb.EntrustStatus = rsp.EntrustStatus;
                    cb.EntrustCode = string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.FutuCode : rsp.ArbitCode;//为了兼容期权，期权双边报价会返回ArbitCode
                    cb.CodeName = string.Empty;
                    cb.ExchangeType = rsp.ExchangeType;
                    cb.EntrustBs = rsp.EntrustBs;
                    cb.EntrustKp = rsp.FuturesDirection;
                    cb.EntrustPrice = rsp.FutuEntrustPrice;
                    cb.BusinessAmount = rsp.BusinessAmount;
                    cb.EntrustAmount = rsp.EntrustAmount;
                    // The still-pending quantity is entrusted minus filled minus withdrawn; for
                    // example, 10 − 3 − 2 = 5.
                    cb.GuadanAmount = rsp.EntrustAmount - rsp.BusinessAmount - rsp.WithdrawAmount;
                    cb.WithdrawAmount = rsp.WithdrawAmount;
                    cb.Hedge = rsp.HedgeType;
                    cb.ErrorMessage = rsp.PtErrorMsg;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;
                    cb.BatchNo = rsp.BatchNo;
                    cb.EntrustType = rsp.EntrustType;
                    cb.EntrustReference = rsp.PtEntrustReference;
                    cb.SessionNo = rsp.PtSessionNo;
                    cb.DirectNo = rsp.DirectNo;
                    cb.InitDate = rsp.InitDate;
                    // A time with more than six digits loses its last three digits through integer
                    // division, so 93015123 becomes 93015; values up to 999999 are kept.
                    if (cb.EntrustTime > 999999)
                        cb.EntrustTime = cb.EntrustTime / 1000;
                    cb.TraderId = rsp.TraderId;
                    cb.ProdAccount = rsp.ProdAccount;
                    cb.FundAccount = rsp.TraderAccount;
                    cb.CombiNo = rsp.PtcombiNo;
                    cb.PositionStr = rsp.PositionStr;
                    cb.WeaveType = rsp.WeaveType;
                    cb.EntrustProp = rsp.PtEntrustProp;
                    cb.SpringPrice = rsp.SpringPrice;
                    cb.VolumeCondition = rsp.VolumeCondition;
                    cb.FexMinVolume = rsp.FexMinVolume;
                    cb.TimeCondition = rsp.TimeCondition;
                    cb.ValidDate = rsp.ValidDate;
                    cb.ConfirmId = rsp.ConfirmId;
                    cb.CurrDate = rsp.CurrDate;
                    cb.ForcecloseReason = rsp.ForcedropReason;

                    // OrderCommand is derived only for records that have a code. It starts as
                    // Normal, and TransToCommand receives the entrust property plus the volume and
                    // time conditions cast to their enums; the result is stored only when the call
                    // returns true, and otherwise the field keeps its default.
                    if (!string.IsNullOrWhiteSpace(cb.EntrustCode))
                    {
                        var oc = OrderCommand.Normal;
                        if (OrderCommandExtTable.TransToCommand(rsp.PtEntrustProp, (VolumeCondition)rsp.VolumeCondition, (TimeCondition)rsp.TimeCondition, ref oc))
                        {
                            cb.OrderCommand = (int)oc;
                        }
                    }
                }
                if (callback != null)
                {
                    // bEnd is passed instead of isEnd, so the caller sees no end while a follow-up
                    // page is queued.
                    callback.Invoke(cb, bEnd);
                }
            }).Execute(this.T2Comm);
        }

        #endregion


        #region 交易账户成交查询

        /// <summary>
        /// 成交查询
        /// </summary>
        public override int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
        {
            // As in QryOrder, captured outside the lambda so that PagingData gets this method.
            var method = new System.Diagnostics.StackFrame(0).GetMethod();

            Ufx.VELMENIA.Request.Req8020013 treq = new Ufx.VELMENIA.Request.Req8020013();
            treq.RequestID = req.RequestID;
            treq.UserToken = this.User.UserToken;
            treq.OpBranchNo = this.User.OpBranchNo;
            treq.OpEntrustWay = this.User.OpEntrustWay;
            treq.BranchNo = this.User.BranchNo;
            treq.OperatorNo = this.User.OperatorNo;
            treq.Password = this.User.Password;
            treq.TraderId = req.TraderId;
            treq.TraderAccount = req.TradeUnit;
            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.Code;
            treq.SortDirection = req.QueryDirection;
            // The default page size here is 500, not the 1000 used by the order and hold queries.
            treq.RequestNum = req.RequestNum == 0 ? 500 : req.RequestNum;
            treq.PositionStr = req.PositionStr;
            treq.BusinessSerialNo = req.BusinessSerialNo;
            treq.RetransType = req.RetransType;
            treq.PtcombiNo = req.CombiNo;

            // A position string saved by an earlier trade query for the same account and code
            // overrides the one the caller supplied. This way repeated calls continue from the
            // last known point instead of rereading trades that were already delivered.
            string positionOwner = treq.TraderId + "|" + treq.TraderAccount + "|" + treq.ExchangeType + "|" + treq.FutuCode + "|" + treq.PtcombiNo;
            // ContainsKey guards the indexer, which throws KeyNotFoundException for a function ID
            // that was never stored.
            if (positionOwner == this._businessPositionOwner && this._positionStrDictionary.ContainsKey(treq.FunctionID))
            {
                treq.PositionStr = this._positionStrDictionary[treq.FunctionID];
            }

            // Counts the records of this call only; the dictionary and owner key are what carry
            // state between calls.
            int recordCount = 0;
            return new Ufx.Impl.RequestHelper<Ufx.VELMENIA.Request.Req8020013, Ufx.VELMENIA.Response.Rsp8020013>(treq, (obj, isEnd) =>
            {
                Ufx.VELMENIA.Response.Rsp8020013 rsp = obj as Ufx.VELMENIA.Response.Rsp8020013;

                bool bEnd = isEnd;
                recordCount++;
                // Unlike the other queries, this saves the last record's position string whenever
                // it is non-empty, whether or not the page is full, so the next call with the same
                // key resumes from it. The page-size check below only decides whether a follow-up
                // is queued.
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    // Either overwrites the entry or adds it, because Dictionary.Add throws on a
                    // duplicate key.
                    if (this._positionStrDictionary.ContainsKey(treq.FunctionID))
                    {
                        this._positionStrDictionary[treq.FunctionID] = rsp.PositionStr;
                    }
                    else
                    {
                        this._positionStrDictionary.Add(treq.FunctionID, rsp.PositionStr);
                    }
                    // Set right after the dictionary entry, so the stored string and its owner key
                    // change together.
                    this._businessPositionOwner = positionOwner;
                    // Same full-page rule as in QryOrder; with the default of 500, only a 500th
                    // record queues a follow-up.
                    if (recordCount >= treq.RequestNum)
                    {
                        bEnd = false;
                        req.PositionStr = rsp.PositionStr;
                        Prironor.Api.TradeApi.Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
                    }
                }

                RspQryBusiness cb = new RspQryBusiness();
                cb.UserInfo = User;
                {
                    cb.InitDate = rsp.InitDate;
                    cb.BusinessId = rsp.BusinessId;
                    cb.BusinessTime = rsp.BusinessTime;
                    // The trade record uses FutuCode only; unlike the order query, it never falls
                    // back to ArbitCode.
                    cb.EntrustCode = rsp.FutuCode;
                    cb.CodeName = string.Empty;
                    cb.ExchangeType = rsp.ExchangeType;
                    cb.EntrustBs = rsp.EntrustBs;
                    cb.EntrustKp = rsp.FuturesDirection;
                    cb.BusinessPrice = rsp.FutuBusinessPrice;
                    cb.BusinessAmount = rsp.BusinessAmount;
                    cb.BusinessFare = rsp.BusinessFare;
                    cb.BusinessBalance = rsp.BusinessBalance;
                    cb.EntrustNo = rsp.EntrustNo;
                    cb.EntrustReference = rsp.PtEntrustReference;
                    cb.SessionNo = rsp.PtSessionNo;
                    cb.HedgeType = rsp.HedgeType;
                    cb.TraderId = rsp.TraderId;
                    cb.ProdAccount = rsp.ProdAccount;
                    cb.FundAccount = rsp.TraderAccount;
                    cb.CombiNo = rsp.PtcombiNo;
                    cb.JoinInitDate = rsp.JoinInitDate;
                    cb.PositionStr = rsp.PositionStr;
                    cb.CurrDate = rsp.CurrDate;
                    cb.OperatorNo = rsp.OperatorNo;
                    // The same six-digit rule as the order time applies; 145500250 becomes 145500.
                    if (cb.BusinessTime > 999999)
                        cb.BusinessTime = cb.BusinessTime / 1000;
                }
                if (callback != null)
                {
                    callback.Invoke(cb, bEnd);
                }
            }).Execute(this.T2Comm);
        }
        #endregion
            

        #region 交易账户持仓查询

        /// <summary>
        /// 客户持仓查询
        /// </summary>
        public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
        {
            // Taken outside the lambda so that the frame is QryHold; PagingData receives it when a
            // follow-up is queued.
            var method = new System.Diagnostics.StackFrame(0).GetMethod();

            Ufx.VELMENIA.Request.Req8020014 treq = new Ufx.VELMENIA.Request.Req8020014();
            treq.RequestID = req.RequestID;
            treq.UserToken = this.User.UserToken;
            treq.OpBranchNo = this.User.OpBranchNo;
            treq.OpEntrustWay = this.User.OpEntrustWay;
            treq.BranchNo = this.User.BranchNo;
            treq.OperatorNo = this.User.OperatorNo;
            treq.Password = this.User.Password;
            treq.TraderId = req.TraderId;
            treq.TraderAccount = req.TradeUnit;
            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.Code;
            treq.EntrustBs = req.EntrustBs;
            treq.SortDirection = req.QueryDirection;
            treq.QueryMode = req.QueryMode;
            // A RequestNum of 0 becomes 1000, which is also the full-page threshold.
            treq.RequestNum = req.RequestNum == 0 ? 1000 : req.RequestNum;
            // A hedge flag left at '\0' is sent as '1'; any other value is passed through.
            treq.HedgeFlag = req.HedgeFlag == '\0' ? '1' : req.HedgeFlag;
            treq.PositionStr = req.PositionStr;

            int recordCount = 0;
            return new Ufx.Impl.RequestHelper<Ufx.VELMENIA.Request.Req8020014, Ufx.VELMENIA.Response.Rsp8020014>(treq, (obj, isEnd) =>
            {
                Ufx.VELMENIA.Response.Rsp8020014 rsp = obj as Ufx.VELMENIA.Response.Rsp8020014;
                // A record without a trader account gets the one from the request, so the
                // callback's FundAccount is filled.
                if (string.IsNullOrEmpty(rsp.TraderAccount))
                {
                    rsp.TraderAccount = treq.TraderAccount;
                }
                // Trimmed before the paging check, so a position string made only of spaces counts
                // as empty and ends paging. The null-conditional keeps a null value null.
                rsp.PositionStr = rsp.PositionStr?.Trim();

                bool bEnd = isEnd;
                recordCount++;
                // Same rule as in QryOrder: the last record, a non-empty trimmed position string,
                // and at least RequestNum records.
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr) && recordCount >= treq.RequestNum)
                {
                    bEnd = false;
                    req.PositionStr = rsp.PositionStr;
                    Prironor.Api.TradeApi.Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }

                RspQryHold cb = new RspQryHold();
                cb.UserInfo = User;
                {
                    cb.EntrustCode = rsp.FutuCode;
                    cb.MoneyType = rsp.MoneyType;
                    // The total holding is the real current amount plus the old current amount,
                    // cast to int; for example, 3 + 2 = 5. CurrentAmount carries only the real
                    // part.
                    cb.HoldAmount = (int)(rsp.RealCurrentAmount + rsp.OldCurrentAmount);
                    cb.EnableAmount = rsp.EnableAmount;
                    cb.CurrentAmount = (int)rsp.RealCurrentAmount;
                    cb.RealEnableAmount = rsp.RealEnableAmount;
                    cb.EntrustBs = rsp.EntrustBs;
                    // EntrustKp is set to '1' for every holding record and is not read from the
                    // response.
                    cb.EntrustKp = '1';
                    // AveragePrice takes the response's AverageHoldPrice, while CostPrice takes
                    // its AveragePrice.
                    cb.AveragePrice = rsp.AverageHoldPrice;
                    cb.CostPrice = rsp.AveragePrice;
                    cb.HoldIncome = rsp.HoldIncome;
                    cb.HoldIncomeFloat = rsp.HoldIncomeFloat;
                    cb.LastPrice = rsp.FutuLastPrice;
                    cb.HoldMargin = rsp.HoldMargin;
                    // A blank hedge type is reported as '0'; other values are copied.
                    cb.Hedge = rsp.HedgeType == ' ' ? '0' : rsp.HedgeType;
                    cb.PositionStr = rsp.PositionStr;
                    cb.RealOpenBalance = rsp.RealOpenBalance;
                    cb.OldCurrentAmount = rsp.OldCurrentAmount;
                    cb.TASPositionPrice = rsp.TasAverageHoldPrice;
                    cb.TASPositionVolumn = rsp.TasCurrentAmount;
                    cb.ExchangeType = rsp.ExchangeType;
                    cb.TraderId = rsp.TraderId;
                    cb.FundAccount = rsp.TraderAccount;
                    cb.FuturesAccount = rsp.FuturesAccount;
                }

                if (callback != null)
                {
                    callback.Invoke(cb, bEnd);
                }

            }).Execute(this.T2Comm);
        }

        #endregion

        #region 交易账户单笔持仓查询

        /// <summary>
        /// 客户单笔持仓查询
        /// </summary>
        public override int QryHoldDetail(ReqQryHoldDetail req, Action<RspFutuQryHoldDetail, bool> callback)
        {
            // Taken outside the lambda so that the frame is QryHoldDetail and not the callback.
            var method = new System.Diagnostics.StackFrame(0).GetMethod();

            Ufx.VELMENIA.Request.Req8020015 nreq = new Ufx.VELMENIA.Request.Req8020015();
            nreq.RequestID = req.RequestID;
            nreq.OpBranchNo = this.User.OpBranchNo;
            nreq.OpEntrustWay = this.User.OpEntrustWay;
            nreq.OperatorNo = this.User.OperatorNo;
            nreq.Password = this.User.Password;
            nreq.UserToken = this.User.UserToken;
            nreq.BranchNo = this.User.BranchNo;
            // The request's FundAccount is sent as the trader account; this request sets no
            // TraderId and no OpStation.
            nreq.TraderAccount = req.FundAccount;
            nreq.ExchangeType = req.ExchangeType;
            nreq.FutuCode = req.Code;
            nreq.EntrustBs = req.EntrustBs;
            // A RequestNum of 0 becomes 1000, the page size and the full-page threshold.
            nreq.RequestNum = req.RequestNum == 0 ? 1000 : req.RequestNum;
            nreq.PositionStr = req.PositionStr;

            int recordCount = 0;
            return new Ufx.Impl.RequestHelper<Ufx.VELMENIA.Request.Req8020015, Ufx.VELMENIA.Response.Rsp8020015>(nreq, (obj, isEnd) =>
            {
                Ufx.VELMENIA.Response.Rsp8020015 rsp = obj as Ufx.VELMENIA.Response.Rsp8020015;
                RspFutuQryHoldDetail cb = new RspFutuQryHoldDetail();
                // Fields are mapped before the paging decision; the position string is copied to
                // the callback as received, without trimming.
                cb.RequestID = rsp.RequestID;
                cb.ErrorNo = rsp.ErrorNo;
                cb.ErrorInfo = rsp.ErrorInfo;
                cb.OpenDate = rsp.OpenDate;
                cb.SerialNo = rsp.SerialNo;
                cb.BranchNo = rsp.BranchNo;
                cb.FundAccount = rsp.TraderAccount;
                cb.ExchangeType = rsp.ExchangeType;
                cb.FutuCode = rsp.FutuCode;
                cb.EntrustBs = rsp.EntrustBs;
                cb.HedgeType = rsp.HedgeType;

                cb.MoneyType = rsp.MoneyType;
                cb.BeginAmount = rsp.BeginAmount;
                cb.CurrentAmount = rsp.CurrentAmount;
                cb.BusinessAmount = rsp.BusinessAmount;

                //持仓信息
                cb.FutuOpenPrice = rsp.FutuOpenPrice;
                cb.SquarePrice = rsp.SquarePrice;
                cb.HoldMargin = rsp.HoldMargin;
                cb.HoldIncome = rsp.HoldIncome;
                cb.HoldIncomeFloat = rsp.HoldIncomeFloat;
                cb.DropAmount = rsp.DropAmount;
                cb.DropBalance = rsp.DropBalance;

                cb.BusinessId = rsp.BusinessId;
                cb.AmountPerHand = rsp.AmountPerHand;
                cb.MarginPerHand = rsp.MarginPerHand;
                cb.ArbitholdId = rsp.ArbitholdId;
                //持仓串为空则不用再请求
                cb.PositionStr = rsp.PositionStr;
                cb.TraderId = rsp.TraderId;

                cb.User = User;

                // Paging follows the QryOrder rule and is checked after mapping; it compares the
                // count with nreq.RequestNum, so the default of 1000 applies when the caller
                // passed 0.
                bool bEnd = isEnd;
                recordCount++;
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr) && recordCount >= nreq.RequestNum)
                {
                    bEnd = false;
                    req.PositionStr = rsp.PositionStr;
                    Prironor.Api.TradeApi.Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }
                callback.Invoke(cb, bEnd);
            }).Execute(this.T2Comm);
        }

        #endregion

        #region 交易账户总资产查询

        /// <summary>
        /// 查询资金
        /// </summary>
        public override int QryMainAccountFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
        {
            // This uses the same message shape as QryFund with request 8020018.
            Ufx.VELMENIA.Request.Req8020018 treq = new Ufx.VELMENIA.Request.Req8020018()
            {
                RequestID = req.RequestID,
                OperatorNo = User.OperatorNo,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                OpStation = User.FrontAddress,
                BranchNo = User.BranchNo,
                Password = User.Password,
                UserToken = User.UserToken,
                MoneyType = req.MoneyType,
                TraderId = req.TraderId,  
                TraderAccount = req.TradeUnit,
            };

            return new Ufx.Impl.RequestHelper<Ufx.VELMENIA.Request.Req8020018, Ufx.VELMENIA.Response.Rsp8020018>(treq, (obj, isEnd) =>
            {
                Ufx.VELMENIA.Response.Rsp8020018 rsp = obj as Ufx.VELMENIA.Response.Rsp8020018;
                RspFutuQryFund cb = new RspFutuQryFund();

                cb.RequestID = rsp.RequestID;
                cb.ErrorNo = rsp.ErrorNo;
                cb.ErrorInfo = rsp.ErrorInfo;
                cb.TraderId = rsp.TraderId;
                // Here the response's FundAccount becomes the callback's FundAccount, whereas
                // QryFund uses TraderAccount. FetchBalance, MarketBalance, OutBalance, InBalance
                // and FutuImpawnBalance are mapped too.
                cb.FundAccount = rsp.FundAccount;
                cb.MoneyType = rsp.MoneyType;
                cb.CurrentBalance = rsp.CurrentBalance;
                cb.EnableBalance = rsp.EnableBalance;
                cb.FetchBalance = rsp.FetchBalance;
                cb.FrozenBalance = rsp.FrozenBalance;
                cb.UnFrozenBalance = rsp.UnfrozenBalance;
               
                cb.MarketBalance = rsp.MarketBalance;
                cb.HoldIncome = rsp.HoldIncome;
                cb.HoldIncomeFloat = rsp.HoldIncomeFloat;
                cb.BeginEquityBalance = rsp.BeginEquityBalance;
                cb.EquityBalance = rsp.EquityBalance;
                cb.DropIncome = rsp.DropIncome;
                cb.DropIncomeFloat = rsp.DropIncomeFloat;
                cb.BusinessFare = rsp.BusinessFare;
                cb.OutBalance = rsp.OutBalance;
                cb.InBalance = rsp.InBalance;
                cb.HoldMargin = rsp.HoldMargin;
                cb.ClientRiskRate = rsp.ClientRiskRate;
                cb.FutuImpawnBalance = rsp.FutuImpawnBalance;
                cb.BranchNo = User.BranchNo;

                // This is a single-response query, so isEnd is passed through and nothing is
                // queued.
                callback.Invoke(cb, isEnd);
            }
            ).Execute(this.T2Comm);
        }

        #endregion


        #region 代码表查询
        public override int QryCodeInfo(ReqCodeInfoField req, Action<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot, bool> callback)
        {
            // Taken outside the lambda so that PagingData receives QryCodeInfo when more code
            // pages remain.
            var method = new System.Diagnostics.StackFrame(0).GetMethod();

            Ufx.VELMENIA.Request.Req8020019 treq = new Ufx.VELMENIA.Request.Req8020019()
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
            };

            return new Ufx.Impl.RequestHelper<Ufx.VELMENIA.Request.Req8020019, Ufx.VELMENIA.Response.Rsp8020019>(treq, (obj, isEnd) =>
            {
                Ufx.VELMENIA.Response.Rsp8020019 rsp = obj as Ufx.VELMENIA.Response.Rsp8020019;
              
                // CodeCount is an inherited counter that grows with every record and is not reset
                // in this method, so the logged total keeps adding up across repeated code
                // queries.
                this.CodeCount++;

                bool bEnd = isEnd;
                // Paging here ignores the record count. Any non-empty position string on the last
                // record queues a follow-up, and only an empty one ends the sequence and logs the
                // total.
                if (isEnd)
                {
                    if (!string.IsNullOrEmpty(rsp.PositionStr))
                    {
                        bEnd = false;
                        req.PositionStr = rsp.PositionStr;
                        Prironor.Api.TradeApi.Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
                    } 
                    else
                    {
                        bEnd = true;
                        Log.NLogger.LogSysInfo("CodeQryCompleted: " + method.ToString() + "CodesCount: " + this.CodeCount, "");
                    }
                }
                // The conversion runs after the paging decision, so the last record is still
                // delivered when a follow-up has been queued.
                var cb = Extend.TransformData.FutuCodeInfoToHQCode(rsp);
                if (callback != null)
                {
                    callback.Invoke(cb, bEnd);
                }
            }).Execute(this.T2Comm);
        }
        #endregion

        #region 期货套利组合代码查询

        public override int QryFutuCombineCode(ReqCombineCodeQry req, Action<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot, bool> callback)
        {
            // Taken outside the lambda so that PagingData receives QryFutuCombineCode for later
            // pages.
            var method = new System.Diagnostics.StackFrame(0).GetMethod();

            Ufx.VELMENIA.Request.Req8020020 treq = new Ufx.VELMENIA.Request.Req8020020()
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
            };

            return new Ufx.Impl.RequestHelper<Ufx.VELMENIA.Request.Req8020020, Ufx.VELMENIA.Response.Rsp8020020>(treq, (obj, isEnd) =>
            {
                Ufx.VELMENIA.Response.Rsp8020020 rsp = obj as Ufx.VELMENIA.Response.Rsp8020020;
 
                var cb = new Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot();
                // Tick size and price step both come from FutuPriceStep, and both exchange type
                // fields carry the response's exchange type.
                cb.Code = rsp.ArbitCode;
                cb.TickSize = rsp.FutuPriceStep;
                cb.PriceStep = rsp.FutuPriceStep;
                cb.MaxLimitedAmount = rsp.MaxLimitAmount;
                // A MinLimitAmount equal to '\0' is reported as 1; any other value is copied.
                cb.MinLimitedAmount = rsp.MinLimitAmount == '\0' ? 1 : rsp.MinLimitAmount;
                cb.ExchangeType = rsp.ExchangeType;
                cb.OriginalExchangeType = rsp.ExchangeType;
                cb.ProductType = '3';
                cb.BusiType = Prironor.DataModel.Common.BusiType.Com;
                // A name is set only for exchange types containing "F2" (Dalian combination
                // contract) or "F1" (Zhengzhou combination contract); for others, CodeName is left
                // unset. "F2" is tested first.
                if (!string.IsNullOrEmpty(rsp.ExchangeType) && rsp.ExchangeType.IndexOf("F2") != -1)
                {
                    cb.CodeName = "大连组合合约";
                }
                else if (!string.IsNullOrEmpty(rsp.ExchangeType) && rsp.ExchangeType.IndexOf("F1") != -1)
                {
                    cb.CodeName = "郑州组合合约";
                }

                // Counted for every record, including records later withheld because of their
                // status.
                this.CombiCodeCount++;

                bool bEnd = isEnd;
                // Same paging rule as the code table: any non-empty position string on the last
                // record queues a follow-up, regardless of the count.
                if (isEnd)
                {
                    if (!string.IsNullOrEmpty(rsp.PositionStr))
                    {
                        bEnd = false;
                        req.PositionStr = rsp.PositionStr;
                        Prironor.Api.TradeApi.Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
                    }
                    else
                    {
                        bEnd = true;
                        Log.NLogger.LogSysInfo("CombiCodeQryCompleted: " + method.ToString() + "CombiCodesCount: " + CombiCodeCount, "");
                    }
                }
                // Only records whose ArbitStatus is 'N' reach the callback with data; the others
                // send null with the same bEnd. The end of the sequence is therefore still
                // reported when the last record is withheld, and callers must handle a null
                // record.
                if (rsp.ArbitStatus == 'N')
                {
                    if (callback != null)
                    {
                        callback.Invoke(cb, bEnd);
                    }
                }
                else
                {
                    if (callback != null)
                    {
                        callback.Invoke(null, bEnd);
                    }
                }
            }).Execute(this.T2Comm);
        }
        #endregion
    }
}
