/*
 * Sends the three combination requests through RequestHelper on T2Comm. Each request is filled
 * from the logged-in User and paired with a callback that copies every reply row into the client's
 * field type and passes isEnd through. The instrument query sends only branch and entrust-way
 * fields with the exchange and code. The insert and the hold query also send account, password and
 * user token.
 */
using System;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Response;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;

namespace Prironor.Api.TradeApi.FutuImpl
{
    /// <summary>
    /// Futures combinations (the 20100 combine and split screens): the arbitrage combinations
    /// offered (338329, as ClientTradeApiUfxFutuImpl asks them), combining and splitting (338224)
    /// and the combined holds (338323), each reply copied into the client's own type.
    /// </summary>
    public partial class ClientTradeApiUfxVELMENIAImpl
    {
        /// <summary>
        /// The reply's RequestID comes from the client request, because Req338329 is built here
        /// without one. PriorityLevel is widened to double and WeaveType turned into text to fit
        /// the client field's types.
        /// </summary>
        public override int ReqCombActionInstrument(ReqCombActionInstrumentField req, Action<RspQryCombActionInstrumentField, bool> callback)
        {
            return new RequestHelper<Req338329, Rsp338329>(new Req338329()
            {
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                FutuExchType = req.ExchangeID,
                ArbitCode = req.InstrumentID
            },
                (obj, isEnd) =>
                {
                    var rsp = (Rsp338329)obj;
                    var cb = new RspQryCombActionInstrumentField();
                    cb.RequestID = req.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;
                    cb.ExchangeID = rsp.FutuExchType;
                    cb.InstrumentID = rsp.ArbitCode;
                    cb.Direction = rsp.EntrustBs;
                    cb.SecondDirection = rsp.SecondEntrustBs;
                    cb.CombMarginCoeff = rsp.CombMarginCoeff;
                    cb.PriorityLevel = (double)rsp.PriorityLevel;
                    cb.CombStrategyID = rsp.WeaveType.ToString();
                    callback(cb, isEnd);
                }).Execute(T2Comm);
        }

        /// <summary>CombDirection '0' combines, '1' splits.</summary>
        public override int ReqCombActionInsert(ReqCombActionInsertField req, Action<RspCombActionInsertField, bool> callback)
        {
            // EntrustAmount takes the volume cast to int, so 3.0 stays 3 and 2.7 becomes 2. The
            // combine-or-split code passes through unchanged as Combdirection.
            return new RequestHelper<Req338224, Rsp338224>(new Req338224()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = User.UserToken,
                FutuExchType = req.ExchangeID,
                EntrustBs = req.Direction,
                HedgeType = req.HedgeType,
                SecondHedgeType = req.SecondHedgeType,
                Combdirection = req.CombDirection,
                EntrustAmount = (int)req.OrderVolume,
                ArbitCode = req.InstrumentID
            },
                (obj, isEnd) =>
                {
                    var rsp = (Rsp338224)obj;
                    var cb = new RspCombActionInsertField();
                    cb.RequestID = req.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;
                    cb.AccountID = User.AccountID;
                    // Only the entrust number (as text) and the status come from the reply. Every
                    // other field echoes the client request, so the callback reports what was
                    // asked even when the reply carries an error.
                    cb.CombOrderSysID = rsp.EntrustNo.ToString();
                    cb.OrderStatus = rsp.EntrustStatus;
                    cb.ExchangeID = req.ExchangeID;
                    cb.InstrumentID = req.InstrumentID;
                    cb.CombStrategyID = req.CombStrategyID;
                    cb.CombDirection = req.CombDirection;
                    cb.Direction = req.Direction;
                    cb.OrderVolume = req.OrderVolume;
                    cb.HedgeType = req.HedgeType;
                    cb.SecondHedgeType = req.SecondHedgeType;
                    callback(cb, isEnd);
                }).Execute(T2Comm);
        }

        /// <summary>
        /// The request carries no instrument code, only exchange and direction. Every hold row the
        /// reply yields goes to the callback, with the User object attached.
        /// </summary>
        public override int ReqQryInvestorPositionCombine(ReqCombHold req, Action<RspCombHold, bool> callback)
        {
            return new RequestHelper<Req338323, Rsp338323>(new Req338323()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = User.UserToken,
                FutuExchType = req.ExchangeType,
                EntrustBs = req.EntrustBs
            },
                (obj, isEnd) =>
                {
                    var rsp = (Rsp338323)obj;
                    var cb = new RspCombHold();
                    cb.RequestID = req.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;
                    cb.UserInfo = User;
                    cb.FundAccount = User.AccountID;
                    cb.ExchangeType = rsp.FutuExchType;
                    cb.EntrustCode = rsp.ArbitCode;
                    cb.EntrustBs = rsp.EntrustBs;
                    cb.HedgeType = rsp.HedgeType;
                    // HoldAmount and EnableAmount both take the reply's EnableAmount.
                    cb.HoldAmount = rsp.EnableAmount;
                    cb.EnableAmount = rsp.EnableAmount;
                    cb.HoldMargin = rsp.HoldMargin;
                    callback(cb, isEnd);
                }).Execute(T2Comm);
        }
    }
}
