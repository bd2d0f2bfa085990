/*
 * Declares the contract for a trade-side handler with two kinds of members. Query and action
 * members return an int to the caller. Notification members return nothing and mostly take a user
 * and account pair plus one response or push record. Beyond the return value, ref parameters and
 * caller-supplied lists give an implementation a way to hand data back.
 */
using System.Collections.Generic;

namespace TradeCallbacks
{
    /// <summary>
    /// Having no access modifier, the interface is internal, so only code in the same assembly can
    /// implement or call it.
    /// </summary>
    interface ITradeEventHandler
    {
        /// <summary>
        /// The user and account are passed as two separate UserBase values, and the same pairing
        /// recurs through the member list.
        /// </summary>
        int QueryPositionLimit(Prironor.DataModel.Common.UserBase user, Prironor.DataModel.Common.UserBase account, int limitType);
        int QueryInstrumentMargin(string investorId, string instrumentId);
        int QueryInstrumentCommission(string investorId, string instrumentId);
        int QueryInstrument(string instrumentId);
        int SetTradingAccountRisk(Prironor.DataModel.Common.UserBase user, Prironor.DataModel.Common.UserBase account, Prironor.DataModel.TradeCalc.CalcSetTradingAccountRisk risk);
        int FreezeOrderFunds(Prironor.DataModel.Common.UserBase user, Prironor.DataModel.TradeCalc.CalcOrderFrozen orderFrozen);
        /// <summary>
        /// The ref overload lets an implementation replace the caller's positionInfo reference, not
        /// just change its fields.
        /// </summary>
        int QueryAutoPosition(Prironor.DataModel.Common.UserBase user, ref Prironor.DataModel.TradeCalc.CalcAutoPositionInfo positionInfo);
        /// <summary>
        /// This overload leaves the caller's reference alone and instead receives a list that the
        /// implementation can add results to.
        /// </summary>
        int QueryAutoPosition(Prironor.DataModel.Common.UserBase user, Prironor.DataModel.TradeCalc.CalcAutoPositionInfo positionInfo, List<Prironor.DataModel.TradeCalc.CalcAutoPositionInfo> positions);
        int LoadInvestorPositions(string investorId, string instrumentId, List<Prironor.DataModel.TradeCalc.CalcInvestorPosition> positions);
        int CountActionOrders(Prironor.DataModel.Common.UserBase user, ref Prironor.DataModel.TradeCalc.CalcActionOrderCount actionOrderCount);
        /// <summary>
        /// Returns void, so a caller gets no direct result from a subscription request.
        /// </summary>
        void SubscribeQuote(string instrumentId);
        int GetConnectionState();
        /// <summary>
        /// Takes the same snapshot type as HandleMarketSnapshot, plus an isSnapshot flag.
        /// </summary>
        void OnRtnDepthMarketData(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot snapshot, bool isSnapshot);
        void HandleMarketSnapshot(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot snapshot);
        void HandleAccountUpdate(Prironor.DataModel.Common.UserBase user, Prironor.DataModel.Common.UserBase account);
        void OnRtnTradingAccount(Prironor.DataModel.Common.UserBase user, Prironor.DataModel.Common.UserBase account, Prironor.DataModel.Rsponse.RspFutuQryFund fund);
        void OnRtnInvestorPosition(Prironor.DataModel.Common.UserBase user, Prironor.DataModel.Common.UserBase account, Prironor.DataModel.Rsponse.RspQryHold hold);
        void HandleCombinedHolding(Prironor.DataModel.Common.UserBase user, Prironor.DataModel.Common.UserBase account, Prironor.DataModel.Rsponse.RspCombHold combHold);
        void HandleHoldingDetail(Prironor.DataModel.Common.UserBase user, Prironor.DataModel.Common.UserBase account, Prironor.DataModel.Rsponse.RspFutuQryHoldDetail holdDetail);
        void HandleEntrustReply(Prironor.DataModel.Common.UserBase user, Prironor.DataModel.Common.UserBase account, Prironor.DataModel.Rsponse.RspEntrust entrust);
        void OnRtnOrder(Prironor.DataModel.Common.UserBase user, Prironor.DataModel.Common.UserBase account, Prironor.DataModel.Rsponse.PushOrderRtn order);
        void OnRtnTrade(Prironor.DataModel.Common.UserBase user, Prironor.DataModel.Common.UserBase account, Prironor.DataModel.Rsponse.PushTradeRtn trade);
        void HandleExpireSerialReply(Prironor.DataModel.Common.UserBase user, Prironor.DataModel.Common.UserBase account, Prironor.DataModel.Rsponse.RspExpireSerialQry expireSerial);
    }
}
