/*
 * Declares the operations of a trade-command backend: initialize with a date, create, restore and
 * modify commands, change leg order prices, run, pause, stop or withdraw a command by handle,
 * query commands and their orders from a position string with a requested count, and set trading
 * times.
 */
using System.Collections.Generic;
using Prironor.DataModel.TradeCmd;
using CMDBridge;

namespace Prironor.Business.Cmd.Services.Interface
{
    interface ICmdApi
    {
        int Init(int initDate);

        int CreateTradeCmd(string user, TradeCmdParam tradeCmdParam, bool bRun, int nRequestID);

        /// <summary>
        /// Unlike CreateTradeCmd, this takes a full TradeCmd rather than a TradeCmdParam.
        /// </summary>
        int RestoreTradeCmd(string user, TradeCmd tradeCmdParam, bool bRun, int nRequestID);

        int ModifyTradeCmd(string user, string handle, TradeCmdParam tradeCmd, int nRequestID);

        int ModifyOrderPrice(string user, ModifyCmdLegOrder modifyInfo, int nRequestID);

        int QryTradeCmdList(string user, string positionStr, int reqNum);

        int Run(string user, string handle, int nRequestID);

        int Pause(string user, string handle, int nRequestID);

        int Stop(string user, string handle, int nRequestID);

        int Withdraw(string user, string handle, int nRequestID);

        int QryCmdOrder(string user, string handle, string positionStr, int reqNum);

        int SetTradingTime(List<CSSTSetTradingTime> reqData);
    }
}
