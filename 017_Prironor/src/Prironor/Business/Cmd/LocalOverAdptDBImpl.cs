/*
 * Routes trade-instruction persistence through SqlQueueService. Each request is tagged with the
 * current operator number from ClientService and an integer code chosen per operation. Writes pass
 * either the entity itself or a CmdUpdateParam, which pairs an UpdateType with a payload, to Add,
 * Update or UpdateSync. The two query methods do not return their rows; they push each one to
 * CMDService, so results reach whoever subscribes there, such as CMDCoreDataService. All methods
 * except GetLastCmdSequence and GetInstance return a constant 0.
 */
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.TradeCmd;
using System.Collections.Concurrent;
using CMDBridge;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Log;
using Prironor.DataModel.Rsponse;
using Prironor.Common.Utilities;
using Prironor.Common.ResCode;

namespace Prironor.Business.Cmd
{
    /// <summary>
    /// Holds no state of its own; every call reads the operator number afresh from ClientService.
    /// </summary>
    public class LocalOverAdptDBImpl
    {
        /// <summary>
        /// Created lazily by the first GetInstance call and reused afterwards.
        /// </summary>
        static LocalOverAdptDBImpl _AdptDB = null;

        public static LocalOverAdptDBImpl GetInstance()
        {
            if (_AdptDB == null)
            {
                _AdptDB = new LocalOverAdptDBImpl();
            }
            return _AdptDB;
        }

        public int GetLastCmdSequence(int initDate)
        {
            // The Select result is cast straight to int, so the query under code 19 must produce a
            // boxed int; a null or a value of another type throws at the cast.
            return (int)SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, 19, initDate);
        }

        public int InitDate(int initDate)
        {
            CmdUpdateParam cup = new CmdUpdateParam();

            cup.UpdateType = UpdateType.INIT_DATE_UPDATE;
            // The payload is the raw date value, and unlike the other writes the operator argument
            // passed below is an empty string.
            cup.Param = initDate;

            // Initialising the date, resetting on restart and deleting go through UpdateSync,
            // while inserts use Add and general updates use Update.
            SqlQueueService.GetInstance().UpdateSync(cup, "", 18);
            return 0;
        }

        public int RestartDataReset()
        {
            CmdUpdateParam cup = new CmdUpdateParam();

            cup.UpdateType = UpdateType.RESTART_DATA_RESET;

            SqlQueueService.GetInstance().UpdateSync(cup, ClientService.GetInstance().CurOperatorNo, 18);
            return 0;
        }

        public int TradeCmdInsert(TradeCmd tradeCmd)
        {
            // The TradeCmd object is handed to the queue as it is, with no copy or conversion.
            SqlQueueService.GetInstance().Add(tradeCmd,  ClientService.GetInstance().CurOperatorNo, 18);
            return 0;
        }

        /// <summary>
        /// The caller chooses the update kind, and the whole TradeCmd is carried as the payload.
        /// </summary>
        public int TradeCmdUpdate(UpdateType nUpdateType, TradeCmd tradeCmd)
        {
            CmdUpdateParam cup = new CmdUpdateParam();

            cup.UpdateType = nUpdateType;
            cup.Param = tradeCmd;

            SqlQueueService.GetInstance().Update(cup, ClientService.GetInstance().CurOperatorNo, 18);
            return 0;
        }

        public int TradeCmdDelete(string cmdId)
        {
            CmdUpdateParam cup = new CmdUpdateParam();

            cup.UpdateType = UpdateType.CMD_DELETE;
            // Only the instruction id travels as the payload, not the TradeCmd.
            cup.Param = cmdId;

            SqlQueueService.GetInstance().UpdateSync(cup, ClientService.GetInstance().CurOperatorNo, 18);
            return 0;
        }

        public int QryTradeCmd(string positionStr, int reqNum)
        {
            QryCmdAddition qryCmd = new QryCmdAddition();

            qryCmd.CmdId = "";
            // The query carries the paging start position and the maximum row count.
            qryCmd.PositionStr = positionStr;
            qryCmd.ReqNum = reqNum;

            // The `as` cast yields null when the select returns anything other than a
            // List<TradeCmd>, and the check below treats that as no rows.
            List<TradeCmd> LocalCmdList = SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, 18, qryCmd) as List<TradeCmd>;
            if (LocalCmdList != null)
            {
                foreach (TradeCmd tradeCmd in LocalCmdList)
                {
                    // Rows are delivered one at a time through CMDService instead of being
                    // returned, and no end-of-list call follows, unlike QryTradeCmdOrder.
                    CMDService.GetInstance().SetOnRspQryCmdNotify(tradeCmd);
                }
            }
            return 0;
        }

        /// <summary>
        /// Converts a bridge order record into a CmdLegEntrustInfo and queues it under code 20.
        /// </summary>
        public int TradeCmdOrderInsert(CSSTCmdOrderField csEntrust)
        {
            CmdLegEntrustInfo cmdLegEntrust = new CmdLegEntrustInfo();

            cmdLegEntrust.CmdId = csEntrust.CmdId;
            cmdLegEntrust.ChildCmdId = csEntrust.ChildCmdId;
            cmdLegEntrust.EntrustNo = csEntrust.EntrustNo;
            cmdLegEntrust.SessionNo = csEntrust.SessionNo;
            cmdLegEntrust.EntrustReference = csEntrust.EntrustReference;
            cmdLegEntrust.ConfirmId = csEntrust.ConfirmNo;
            cmdLegEntrust.ExchangeType = csEntrust.ExchangeType;
            cmdLegEntrust.EntrustCode = csEntrust.Code;
            cmdLegEntrust.FundAccount = csEntrust.FundAccount;
            cmdLegEntrust.EntrustPrice = csEntrust.EntrustPrice;
            // The explicit (int) casts narrow the amounts; for a floating value such as 100.7 the
            // stored amount would be 100.
            cmdLegEntrust.EntrustAmount = (int)(csEntrust.EntrustAmount);
            cmdLegEntrust.BusinessAmount = (int)(csEntrust.BusinessAmount);
            cmdLegEntrust.WithdrawAmount = (int)(csEntrust.WithdrawAmount);
            // The direction, open/close, hedge and status values are cast to char. Field names
            // differ between the two types: FuturesDirection goes to EntrustKp and ConfirmNo goes
            // to ConfirmId.
            cmdLegEntrust.EntrustBs = (char)csEntrust.EntrustBs;
            cmdLegEntrust.EntrustKp = (char)csEntrust.FuturesDirection;
            cmdLegEntrust.Hedge = (char)csEntrust.HedgeType;
            cmdLegEntrust.EntrustStatus = (char)csEntrust.EntrustStatus;
            cmdLegEntrust.InitDate = csEntrust.InitDate;
            cmdLegEntrust.EntrustTime = csEntrust.EntrustTime;
            SqlQueueService.GetInstance().Add(cmdLegEntrust, ClientService.GetInstance().CurOperatorNo, 20);
            return 0;
        }

        public int QryTradeCmdOrder(string cmdID, string positionStr, int reqNum)
        {
            QryCmdAddition qryCmd = new QryCmdAddition();

            qryCmd.CmdId = cmdID;
            qryCmd.PositionStr = positionStr;
            qryCmd.ReqNum = reqNum;

            // Unlike QryTradeCmd, this query filters by the given instruction id, together with
            // position and count, and reads under code 21.
            List<CmdLegEntrustInfo> QryOrderList = SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, 21, qryCmd) as List<CmdLegEntrustInfo>;
            foreach (CmdLegEntrustInfo orderInfo in QryOrderList)
            {
                CmdEntrustInfo cmdOrder = new CmdEntrustInfo();

                cmdOrder.CmdId = orderInfo.CmdId;
                cmdOrder.ChildCmdId = orderInfo.ChildCmdId;
                cmdOrder.EntrustNo = orderInfo.EntrustNo;
                cmdOrder.SessionNo = orderInfo.SessionNo;
                cmdOrder.EntrustReference = orderInfo.EntrustReference;
                cmdOrder.ConfirmId = orderInfo.ConfirmId;

                cmdOrder.FundAccount = orderInfo.FundAccount;
                cmdOrder.ExchType = orderInfo.ExchangeType;
                cmdOrder.Code = orderInfo.EntrustCode;
                cmdOrder.EntrustBs = orderInfo.EntrustBs;
                cmdOrder.EntrustPrice = orderInfo.EntrustPrice;
                cmdOrder.EntrustAmount = orderInfo.EntrustAmount;
                cmdOrder.BusinessAmount = orderInfo.BusinessAmount;
                cmdOrder.WithdrawAmount = orderInfo.WithdrawAmount;
                cmdOrder.EntrustStatus = orderInfo.EntrustStatus;
                cmdOrder.InitDate = orderInfo.InitDate;
                cmdOrder.EntrustTime = orderInfo.EntrustTime;
                // PositionStr is copied from the stored row, so each record reports where it sits
                // for further paging.
                cmdOrder.PositionStr = orderInfo.PositionStr;

                // Each row is sent as a success with bIsLast false.
                CMDService.GetInstance().NtfQryCmdOrderRsp(cmdOrder, (int)UfxResCode.NO_ERROR, "", 0, false);
            }
            // A null record with bIsLast true marks the end, and it is sent even when the list is
            // empty. CMDCoreDataService.OnQryCmdOrderRsp skips null records, so the marker adds
            // nothing to its cache.
            CMDService.GetInstance().NtfQryCmdOrderRsp(null, (int)UfxResCode.NO_ERROR, "", 0, true);
            return 0;
        }
    }
}
