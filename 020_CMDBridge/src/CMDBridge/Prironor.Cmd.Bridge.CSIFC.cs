/*
 * Declares the contracts between the managed side and the market-data, trading, command and
 * storage layers. Request methods return int results, callback interfaces receive the record
 * types, and a storage interface persists commands and their orders. CSHSTradeCmd extends the
 * trade parameters with command run state.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CMDBridge
{
    public interface CCLRMdAdapterApi
    {
        void RegisterSpi(CCLRMdAdapterSpi pSpi);

        int SubscribeTrade(List<CSHSSubscribeTradeField> reqData);

        int UnSubscribeTrade(List<CSHSSubscribeTradeField> reqData);

        int SubscribeQuote(List<CSHSSubscribeMarketField> reqData);

        int UnSubscribeQuote(List<CSHSSubscribeMarketField> reqData);
    }

    public interface CCLRTradeAdapterApi
    {
        int UserConnection(CSHSUserInfoField pUser);

        int GetUserConnectionSessionID(CSHSUserInfoField pUser);

        void RegisterSpi(CCLRTradeAdapterSpi pSpi);

        int ReqQryMarketData(CSHSReqMarketSnapshotField pReqMarket);

        int ReqOrderInsert(CSHSReqEntrustField pReqEntrust, int nRequestID);

        int ReqOrderAction(CSHSReqWithdrawField pReqWithdraw, int nRequestID);
    }

    public interface CSCMDSpi
    {
        /// <summary>
        /// bIsLast is marshaled as one byte (U1).
        /// </summary>
        void OnRspCmdInsert(CSSTRspCmdInsertField pRspCmdInsert, CSHSAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

        void OnRspCmdAction(CSSTRspCmdActionField pRspCmdAction, CSHSAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

        /// <summary>
        /// Has an empty default body, so implementers may leave it out. OnRspQryCmdOrder is the
        /// only other member with a default body.
        /// </summary>
        void OnRspQryCmd(CSSTCmdField pCmd, CSHSAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) { }

        void OnRtnCmd(CSSTCmdField pCmd, CSHSAnsInfoField pRspInfo);

        void OnRtnTradeCmdRisk(CSSTCmdField pCmd, CSHSCmdRiskField pCmdRisk);

        void OnRspCmdStatusAction(CSSTCmdStatusField pCmdStatus, CSHSAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

        void OnRspQryCmdOrder(CSSTCmdOrderField pCmdOrder, CSHSAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) { }

        void OnRtnCmdOrder(CSSTCmdOrderField pCmdOrder);
    }

    public interface CSDBAdapter
    {
        int GetLastCmdSequence(int initDate);

        int GetLastCmdSerialID();

        int InitDate(int initDate);

        int RestartDataReset();

        int TradeCmdInsert(CSSTCmdDBField cmdDB, CSSTCmdField pCmd);

        int TradeCmdUpdate(CSSTCmdDBField cmdDB, CSSTCmdField pCmd);

        /// <summary>
        /// Takes a caller-supplied list next to the record and a separate reqNum.
        /// </summary>
        int QryTradeCmd(CSSTCmdDBField cmdDB, int reqNum, List<CSSTCmdField> tradeCmdList);

        int TradeCmdOrderInsert(CSSTCmdDBField cmdDB, CSSTCmdOrderField csEntrust);

        int QryTradeCmdOrder(CSSTCmdDBField cmdDB, int reqNum, List<CSSTCmdOrderField> legEntrustList);
    }

    public enum CSHSActionFlag
    {
        /// <summary>
        /// Values after afInsert are implicit, so afDelete is 49 and afModify is 50. Inserting a
        /// member would shift the later values.
        /// </summary>
        afInsert = 48,
        afDelete,
        afModify
    }

    /// <summary>
    /// Inherits the public trade fields of CSHSTradeCmdParam, but has no access to its private
    /// buffer fields.
    /// </summary>
    public class CSHSTradeCmd : CSHSTradeCmdParam
    {
        public string CmdId;

        public string PositionStr;

        public sbyte RunStatus;

        public sbyte StrategyStatus;

        public string Message;

        public int InitDate;

        public int Sequence;

        public int OrderDate;

        public int OrderTime;

        public int TradeAmount;

        public int CancelAmount;

        public double TradePrice;
    }
}
