/*
 * Receives command-engine callbacks through CSCMDSpi, turns each bridge struct into the
 * application's command models and passes them on. Each handler builds a fresh TradeCmd or
 * RspActionTradeCmdFeild field by field. It notifies the CMDService singleton first and then, for
 * insert, action, status and leg-order events, writes to the LocalOverAdptDBImpl singleton. Insert
 * and action replies reach the database only when the response's ErrorID is 0. Status pushes and
 * leg orders are stored on every call, while risk pushes are only notified. Variable-length
 * buffers are read only when their length is positive and their pointer is non-null.
 */
using System;
using CMDBridge;
using Prironor.DataModel.TradeCmd;

namespace Prironor.Business.Cmd.Services
{
    internal unsafe class LocalOverAdptCmdSpiImpl:CSCMDSpi
    {
        private CSCMDApi cmdApi;

        /// <summary>
        /// Keeps the API object that created this callback sink and does no other setup, so the
        /// handlers depend only on the CMDService and LocalOverAdptDBImpl singletons.
        /// </summary>
        public LocalOverAdptCmdSpiImpl(CSCMDApi Sender)
        {
            cmdApi = Sender;
        }

        /// <summary>
        /// Handles the reply to a command insert. The model is built whatever the error code, so
        /// the service receives failed inserts too, with ErrorNo and ErrorInfo taken from pRspInfo;
        /// nRequestID and bIsLast are passed through so the reply can be matched to its request.
        /// </summary>
        public void OnRspCmdInsert(CSSTRspCmdInsertField pRspCmdInsert, CSHSAnsInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var objCmd = new TradeCmd();
            objCmd.ErrorNo = pRspInfo.ErrorID;
            objCmd.ErrorInfo = pRspInfo.ErrorMsg;
            // Every TradeCmd built in this class sets IsServer to false.
            objCmd.IsServer = false;
            objCmd.UserID = pRspCmdInsert.UserID;
            objCmd.MTSystemID = pRspCmdInsert.MTSystemID;
            objCmd.MTBrokerID = pRspCmdInsert.MTBrokerID;
            objCmd.OperatorID = pRspCmdInsert.OperatorID;
            objCmd.AccountID = pRspCmdInsert.AccountID;
            objCmd.CmdId = pRspCmdInsert.CmdID;
            // The exchange identifier goes into ExchangeType and the instrument into EntrustCode;
            // these are the model's names for the same data.
            objCmd.ExchangeType = pRspCmdInsert.ExchangeID;
            objCmd.ProductID = pRspCmdInsert.ProductID;
            objCmd.EntrustCode = pRspCmdInsert.InstrumentID;
            // The bridge's direction, offset and hedge codes are cast to char, so a numeric code
            // of 49 becomes '1'; the model keeps them as single characters.
            objCmd.EntrustBs = (char)pRspCmdInsert.Direction;
            objCmd.EntrustKp = (char)pRspCmdInsert.OffsetFlag;
            objCmd.HedgeType = (char)pRspCmdInsert.HedgeType;
            objCmd.EntrustAmount = pRspCmdInsert.OrderVolume;
            objCmd.EntrustPrice = pRspCmdInsert.OrderPrice;
            objCmd.ExecuteID = pRspCmdInsert.ExecuteID;
            objCmd.ExtraParamLen = pRspCmdInsert.ExtraParamLen;
            // The length is tested before the pointer, so a zero-length buffer is never handed to
            // CopyData. When either test fails, ExtraParam keeps its default while ExtraParamLen
            // still records the reported length.
            if (pRspCmdInsert.ExtraParamLen > 0 && (IntPtr)pRspCmdInsert.ExtraParam != IntPtr.Zero)
            {
                objCmd.ExtraParam = CCmdTools.CopyData(pRspCmdInsert.ExtraParam, pRspCmdInsert.ExtraParamLen);
            }
            objCmd.TriggerID = pRspCmdInsert.TriggerID;
            objCmd.TriggerExtraParamLen = pRspCmdInsert.TriggerExtraParamLen;
            // Same guard for the trigger buffer; the two buffers are handled independently, so one
            // can be filled while the other stays at its default.
            if (pRspCmdInsert.TriggerExtraParamLen > 0 && (IntPtr)pRspCmdInsert.TriggerExtraParam != IntPtr.Zero)
            {
                objCmd.TriggerExtraParam = CCmdTools.CopyData(pRspCmdInsert.TriggerExtraParam, pRspCmdInsert.TriggerExtraParamLen);
            }
            objCmd.TraderId = pRspCmdInsert.TraderId;
            objCmd.ProdAccount = pRspCmdInsert.ProdAccount;
            objCmd.CombiNo = pRspCmdInsert.CombiNo;
            objCmd.Remark = pRspCmdInsert.Remarks;
            objCmd.RunStatus = (char)pRspCmdInsert.CmdRunStatus;
            objCmd.StrategyStatus = (char)pRspCmdInsert.StrategyStatus;
            // Message and the trade, price and cancel amounts are set to empty and zero here
            // instead of being read from the response, so the inserted record starts with no
            // fills; OnRtnCmd later writes these fields from pushes.
            objCmd.Message = "";
            objCmd.InitDate = pRspCmdInsert.TradingDay;
            objCmd.OrderDate = pRspCmdInsert.OrderDate;
            objCmd.OrderTime = pRspCmdInsert.OrderTime;
            objCmd.TradeAmount = 0;
            objCmd.TradePrice = 0;
            objCmd.CancelAmount = 0;
            objCmd.StrategyKey = pRspCmdInsert.StrategyKey;
            objCmd.StrategyInfo = pRspCmdInsert.StrategyInfo;
            // Notification comes before persistence, so subscribers see the reply even if the
            // database write that follows throws.
            CMDService.GetInstance().NtfCreateTradeCmdRsp(objCmd, nRequestID, bIsLast);

            // Only a successful insert (ErrorID 0) is stored; a rejected command is reported but
            // leaves no row.
            if (pRspInfo.ErrorID == 0)
            {
                LocalOverAdptDBImpl.GetInstance().TradeCmdInsert(objCmd);
            }
        }

        /// <summary>
        /// Handles the reply to a command action. When the response struct is null, only the error
        /// fields are set on the model that is sent to CMDService.
        /// </summary>
        public void OnRspCmdAction(CSSTRspCmdActionField pRspCmdAction, CSHSAnsInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var objCmd = new RspActionTradeCmdFeild();
            objCmd.ErrorNo = pRspInfo.ErrorID;
            objCmd.ErrorInfo = pRspInfo.ErrorMsg;
            if (pRspCmdAction != null)
            {
                objCmd.CmdID = pRspCmdAction.CmdID;
                objCmd.UserID = pRspCmdAction.UserID;
                objCmd.MTSystemID = pRspCmdAction.MTSystemID;
                objCmd.MTBrokerID = pRspCmdAction.MTBrokerID;
                objCmd.OperatorID = pRspCmdAction.OperatorID;
                objCmd.AccountID = pRspCmdAction.AccountID;
                objCmd.OrderVolume = pRspCmdAction.OrderVolume;
                objCmd.OrderPrice = pRspCmdAction.OrderPrice;
                objCmd.ExecuteID = pRspCmdAction.ExecuteID;
                objCmd.ExtraParamLen = pRspCmdAction.ExtraParamLen;
                if (pRspCmdAction.ExtraParamLen > 0 && (IntPtr)pRspCmdAction.ExtraParam != IntPtr.Zero)
                {
                    objCmd.ExtraParam = CCmdTools.CopyData(pRspCmdAction.ExtraParam, pRspCmdAction.ExtraParamLen);
                }
                objCmd.TriggerID = pRspCmdAction.TriggerID;
                objCmd.TriggerExtraParamLen = pRspCmdAction.TriggerExtraParamLen;
                if (pRspCmdAction.TriggerExtraParamLen > 0 && (IntPtr)pRspCmdAction.TriggerExtraParam != IntPtr.Zero)
                {
                    objCmd.TriggerExtraParam = CCmdTools.CopyData(pRspCmdAction.TriggerExtraParam, pRspCmdAction.TriggerExtraParamLen);
                }
                objCmd.CmdRunStatus = (char)pRspCmdAction.CmdRunStatus;
                objCmd.StrategyStatus = (char)pRspCmdAction.StrategyStatus;
                objCmd.StrategyKey = pRspCmdAction.StrategyKey;
                objCmd.StrategyInfo = pRspCmdAction.StrategyInfo;
            }
            // Notified without the request ID or last flag, unlike the insert reply.
            CMDService.GetInstance().NtfActionTradeCmdRsp(objCmd);

            if (pRspInfo.ErrorID == 0)
            {
                // On success the database is updated with the ACTION_RSP update type. The record
                // comes from CMDDataConvertOver applied to the raw response, not from the model
                // built above.
                LocalOverAdptDBImpl.GetInstance().TradeCmdUpdate(Persistence.Database.SqlLite.UpdateType.ACTION_RSP, Comm.CMDDataConvertOver.CSSTRspCmdActionFieldToTradeCmd(pRspCmdAction));
            }
        }

        /// <summary>
        /// Handles a pushed command state. Unlike the insert reply, it takes the fill amounts,
        /// message, update time and message buffer from the push. It always updates the stored row
        /// with the STATUS update type, regardless of the error code passed to the notification.
        /// </summary>
        public void OnRtnCmd(CSSTCmdField pCmd, CSHSAnsInfoField pRspInfo)
        {
            var objCmd = new TradeCmd();
            objCmd.IsServer = false;
            objCmd.UserID = pCmd.UserID;
            objCmd.MTSystemID = pCmd.MTSystemID;
            objCmd.MTBrokerID = pCmd.MTBrokerID;
            objCmd.OperatorID = pCmd.OperatorID;
            objCmd.AccountID = pCmd.AccountID;
            objCmd.ProductID = pCmd.ProductID;
            objCmd.CmdId = pCmd.CmdID;
            objCmd.ExchangeType = pCmd.ExchangeID;
            objCmd.EntrustCode = pCmd.InstrumentID;
            objCmd.EntrustBs = (char)pCmd.Direction;
            objCmd.HedgeType = (char)pCmd.HedgeType;
            objCmd.EntrustAmount = pCmd.OrderVolume;
            objCmd.EntrustPrice = pCmd.OrderPrice;
            objCmd.ExecuteID = pCmd.ExecuteID;
            objCmd.ExtraParamLen = pCmd.ExtraParamLen;
            if (pCmd.ExtraParamLen > 0 && (IntPtr)pCmd.ExtraParam != IntPtr.Zero)
            {
                objCmd.ExtraParam = CCmdTools.CopyData(pCmd.ExtraParam, pCmd.ExtraParamLen);
            }
            objCmd.TriggerID = pCmd.TriggerID;
            objCmd.TriggerExtraParamLen = pCmd.TriggerExtraParamLen;
            if (pCmd.TriggerExtraParamLen > 0 && (IntPtr)pCmd.TriggerExtraParam != IntPtr.Zero)
            {
                objCmd.TriggerExtraParam = CCmdTools.CopyData(pCmd.TriggerExtraParam, pCmd.TriggerExtraParamLen);
            }
            // The message buffer appears only on pushed commands and uses the same
            // length-and-pointer guard as the other two buffers.
            objCmd.MessageExtraParamLen = pCmd.MessageExtraParamLen;
            if (pCmd.MessageExtraParamLen > 0 && (IntPtr)pCmd.MessageExtraParam != IntPtr.Zero)
            {
                objCmd.MessageExtraParam = CCmdTools.CopyData(pCmd.MessageExtraParam, pCmd.MessageExtraParamLen);
            }
            objCmd.TraderId = pCmd.TraderId;
            objCmd.ProdAccount = pCmd.ProdAccount;
            objCmd.CombiNo = pCmd.CombiNo;
            objCmd.RunStatus = (char)pCmd.CmdRunStatus;
            objCmd.StrategyStatus = (char)pCmd.StrategyStatus;
            objCmd.Message = pCmd.CmdMessage;
            objCmd.InitDate = pCmd.TradingDay;
            objCmd.OrderDate = pCmd.OrderDate;
            objCmd.OrderTime = pCmd.OrderTime;
            objCmd.TradeAmount = pCmd.TradeAmount;
            objCmd.TradePrice = pCmd.TradePrice;
            objCmd.CancelAmount = pCmd.CancelAmount;
            objCmd.Remark = pCmd.Remarks;
            objCmd.UpdateTime = pCmd.UpdateTime;
            objCmd.StrategyKey = pCmd.StrategyKey;
            objCmd.StrategyInfo = pCmd.StrategyInfo;
            // The error code and message travel as separate arguments rather than inside the
            // model, because ErrorNo is never set in this handler.
            CMDService.GetInstance().NtfCmdRunStatusRsp(objCmd, pRspInfo.ErrorID, pRspInfo.ErrorMsg);
            LocalOverAdptDBImpl.GetInstance().TradeCmdUpdate(Persistence.Database.SqlLite.UpdateType.STATUS, objCmd);
        }

        public void OnRspCmdStatusAction(CSSTCmdStatusField pCmdStatus, CSHSAnsInfoField pRspInfo, int nRequestID, bool bIsLast)
        {

        }

        /// <summary>
        /// Handles a risk push for a command. It builds the same model as OnRtnCmd except that
        /// ProductID is left unset, and it passes the risk type as a char together with the risk
        /// content; nothing is written to the database.
        /// </summary>
        public void OnRtnTradeCmdRisk(CSSTCmdField pCmd, CSHSCmdRiskField pCmdRisk)
        {
            var objCmd = new TradeCmd();
            objCmd.IsServer = false;
            objCmd.UserID = pCmd.UserID;
            objCmd.MTSystemID = pCmd.MTSystemID;
            objCmd.MTBrokerID = pCmd.MTBrokerID;
            objCmd.OperatorID = pCmd.OperatorID;
            objCmd.AccountID = pCmd.AccountID;
            objCmd.CmdId = pCmd.CmdID;
            objCmd.ExchangeType = pCmd.ExchangeID;
            objCmd.EntrustCode = pCmd.InstrumentID;
            objCmd.EntrustBs = (char)pCmd.Direction;
            objCmd.HedgeType = (char)pCmd.HedgeType;
            objCmd.EntrustAmount = pCmd.OrderVolume;
            objCmd.EntrustPrice = pCmd.OrderPrice;
            objCmd.ExecuteID = pCmd.ExecuteID;
            objCmd.ExtraParamLen = pCmd.ExtraParamLen;
            if (pCmd.ExtraParamLen > 0 && (IntPtr)pCmd.ExtraParam != IntPtr.Zero)
            {
                objCmd.ExtraParam = CCmdTools.CopyData(pCmd.ExtraParam, pCmd.ExtraParamLen);
            }
            objCmd.TriggerID = pCmd.TriggerID;
            objCmd.TriggerExtraParamLen = pCmd.TriggerExtraParamLen;
            if (pCmd.TriggerExtraParamLen > 0 && (IntPtr)pCmd.TriggerExtraParam != IntPtr.Zero)
            {
                objCmd.TriggerExtraParam = CCmdTools.CopyData(pCmd.TriggerExtraParam, pCmd.TriggerExtraParamLen);
            }
            objCmd.MessageExtraParamLen = pCmd.MessageExtraParamLen;
            if (pCmd.MessageExtraParamLen > 0 && (IntPtr)pCmd.MessageExtraParam != IntPtr.Zero)
            {
                objCmd.MessageExtraParam = CCmdTools.CopyData(pCmd.MessageExtraParam, pCmd.MessageExtraParamLen);
            }
            objCmd.TraderId = pCmd.TraderId;
            objCmd.ProdAccount = pCmd.ProdAccount;
            objCmd.CombiNo = pCmd.CombiNo;
            objCmd.RunStatus = (char)pCmd.CmdRunStatus;
            objCmd.StrategyStatus = (char)pCmd.StrategyStatus;
            objCmd.Message = pCmd.CmdMessage;
            objCmd.InitDate = pCmd.TradingDay;
            objCmd.OrderDate = pCmd.OrderDate;
            objCmd.OrderTime = pCmd.OrderTime;
            objCmd.TradeAmount = pCmd.TradeAmount;
            objCmd.TradePrice = pCmd.TradePrice;
            objCmd.CancelAmount = pCmd.CancelAmount;
            objCmd.Remark = pCmd.Remarks;
            objCmd.UpdateTime = pCmd.UpdateTime;
            objCmd.StrategyKey = pCmd.StrategyKey;
            objCmd.StrategyInfo = pCmd.StrategyInfo;

            CMDService.GetInstance().NtfCmdRisk(objCmd, (char)pCmdRisk.RiskType, pCmdRisk.RiskContent);
        }

        /// <summary>
        /// Handles one leg order of a command. The converted entrust info goes to CMDService first,
        /// and then the raw bridge struct is inserted into the database.
        /// </summary>
        public void OnRtnCmdOrder(CSSTCmdOrderField pCmdOrder)
        {
            CMDService.GetInstance().NtfCmdLegEntrustRsp(Comm.CMDDataConvertOver.CSHSEntrustToCmdEntrustInfo(pCmdOrder));
            LocalOverAdptDBImpl.GetInstance().TradeCmdOrderInsert(pCmdOrder);
        }
    }
}
