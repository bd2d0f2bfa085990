/*
 * Defines the command operations that a gateway exposes: session start, command insert, modify and
 * price change, status changes, queries and trading-time setup. Each operation returns an int
 * code, and QueryFills delivers its results through a callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;

namespace CmdContracts
{
    interface ICmdRequestHandler
    {
        int InitializeSession(int tradingDay);
        int InsertCmd(string userId, Prironor.DataModel.TradeCmd.TradeCmdParam param, bool cmdTimerFlag, int iRequestID);
        int ActionCmd(string userId, string cmdId, Prironor.DataModel.TradeCmd.TradeCmdParam param, int iRequestID);
        int ModifyOrderPrice(string userId, Prironor.DataModel.TradeCmd.ModifyCmdLegOrder cmdLegOrder, int iRequestID);
        int QueryCmd(string userId, string strPosition, int reqNum);
        int SuspendCmd(string userId, string cmdId, int iRequestID);
        int ResumeCmd(string userId, string cmdId, int iRequestID);
        int TerminateCmd(string userId, string cmdId, int iRequestID);
        int AbortCmd(string userId, string cmdId, int iRequestID);
        int QueryCmdOrder(string userId, string cmdId, string strPosition, int reqNum);
        /// <summary>
        /// Fill results arrive through the callback rather than the return value.
        /// </summary>
        int QueryFills(string userId, string cmdId, Action<Prironor.Business.Cmd.Services.CmdAns, List<Prironor.DataModel.TradeCmd.CmdFillInfo>> cb);
        int SetTradingTime(List<CMDBridge.CSSTSetTradingTimeField> optionTradingTimeFields);
    }
}
