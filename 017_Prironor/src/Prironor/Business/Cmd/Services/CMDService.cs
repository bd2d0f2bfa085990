/*
 * CMDService is a process-wide singleton that routes trade-command operations to one of two
 * ICmdApi back ends, chosen by TradeCmdFrameType: CMDLocalOver for Local and CMDServers for
 * Server. Any other type gets -1 and is not forwarded. Callers must run Init first: it starts the
 * local back end with the trade date, pushes the configured trading hours to it, prepares risk
 * calculation, and only then starts the server back end. The Ntf and Set methods re-raise
 * responses as events for subscribers. CMDServers turns each call into a request field object and
 * hands it to ClientService.
 */
using System;
using System.Collections.Generic;

using Prironor.Business.Cmd.Services.Interface;
using Prironor.Business.Cmd.Services.Impl;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using Prironor.Business.Core.Services;


namespace Prironor.Business.Cmd.Services
{
    public class CmdAns
    {
        public int ErrorNo;
        public string ErrorMsg;

        public CmdAns()
        {
        }
    }
    /// <summary>
    /// Only one instance exists, created by the static field initializer and reached through
    /// GetInstance; the private constructor blocks any other creation.
    /// </summary>
    public class CMDService
    {
        public static CMDService GetInstance()
        { return cmdService; }
        private static CMDService cmdService = new CMDService();
        /// <summary>
        /// Both back ends are created here, so GetCmdApi and Init only choose between existing
        /// objects and never build new ones.
        /// </summary>
        private CMDService()
        {
            localCmdApi = new CMDLocalOver();
            serversCmdApi = new CMDServers();
        }
        private ICmdApi localCmdApi;
        private ICmdApi serversCmdApi;
        /// <summary>
        /// Returns null for any frame type other than Local or Server; every public operation below
        /// turns that null into a -1 result.
        /// </summary>
        private ICmdApi GetCmdApi(TradeCmdFrameType type)
        {
            if (type == TradeCmdFrameType.Local)
                return localCmdApi;
            else if (type == TradeCmdFrameType.Server)
                return serversCmdApi;
            else
                return null;
        }

        /// <summary>
        /// Forwards the trade date to the chosen back end's Init and returns its result; an unknown
        /// type returns -1 without calling anything.
        /// </summary>
        private int Init(TradeCmdFrameType type,int initDate)
        {
            if (type == TradeCmdFrameType.Local)
                return localCmdApi.Init(initDate);
            else if (type == TradeCmdFrameType.Server)
                return serversCmdApi.Init(initDate);
            else
                return -1;
        }

        /// <summary>
        /// The order matters: the local back end is set up before SetTradingTime sends it the
        /// trading periods and before risk calculation starts, and the server back end comes last.
        /// The results of both private Init calls are discarded, so a failed init does not stop the
        /// later steps.
        /// </summary>
        public void Init()
        {
            Init(TradeCmdFrameType.Local, PBoxContext.TradeDate);
            SetTradingTime();
            Business.Core.Services.CoreCalcService.GetInstance().InitCalcTradingRisk();
            Init(TradeCmdFrameType.Server, PBoxContext.TradeDate);
        }


        /// <summary>
        /// bRun and nRequestID are passed through to the back end; CMDServers ignores bRun and
        /// sends only the parameters and the request id.
        /// </summary>
        public int CreateTradeCmd(TradeCmdFrameType type, String user, TradeCmdParam pTradeCmdParam, bool bRun = true, int nRequestID = 0)
        {
            ICmdApi api = GetCmdApi(type);
            if (api != null)
                return api.CreateTradeCmd(user, pTradeCmdParam, bRun, nRequestID);
            return -1;
        }

        public int ModifyTradeCmd(TradeCmdFrameType type, String user, String handle, TradeCmdParam pTradeCmd, int nRequestID = 0)
        {
            ICmdApi api = GetCmdApi(type);
            if (api != null)
                return api.ModifyTradeCmd(user, handle, pTradeCmd, nRequestID);
            return -1;
        }

        public int RestoreTradeCmd(TradeCmdFrameType type, String user, TradeCmd pTradeCmd, bool bRun, int nRequestID = 0)
        {
            ICmdApi api = GetCmdApi(type);
            if (api != null)
                return api.RestoreTradeCmd(user, pTradeCmd, bRun, nRequestID);
            return -1;
        }

        public int ModifyOrderPrice(TradeCmdFrameType type, String user, ModifyCmdLegOrder modifyInfo, int nRequestID = 0)
        {
            ICmdApi api = GetCmdApi(type);
            if (api != null)
                return api.ModifyOrderPrice(user, modifyInfo, nRequestID);
            return -1;
        }

        /// <summary>
        /// positionStr and reqNum are passed unchanged to the back end; the user argument is
        /// forwarded, but CMDServers fills UserID from the operator number instead.
        /// </summary>
        public int QryTradeCmdList(TradeCmdFrameType type, String user,string positionStr, int reqNum)
        {
            ICmdApi api = GetCmdApi(type);
            if (api != null)
                return api.QryTradeCmdList(user, positionStr, reqNum);
            return -1;
        }

        public int Run(TradeCmdFrameType type, String user, String handle, int nRequestID = 0)
        {
            ICmdApi api = GetCmdApi(type);
            if (api != null)
                return api.Run(user, handle, nRequestID);
            return -1;
        }

        public int Pause(TradeCmdFrameType type, String user, String handle, int nRequestID = 0)
        {
            ICmdApi api = GetCmdApi(type);
            if (api != null)
                return api.Pause(user, handle, nRequestID);
            return -1;
        }

        public int Stop(TradeCmdFrameType type, String user, String handle, int nRequestID = 0)
        {
            ICmdApi api = GetCmdApi(type);
            if (api != null)
                return api.Stop(user, handle, nRequestID);
            return -1;
        }

        public int Withdraw(TradeCmdFrameType type, String user, String handle, int nRequestID = 0)
        {
            ICmdApi api = GetCmdApi(type);
            if (api != null)
                return api.Withdraw(user, handle, nRequestID);
            return -1;
        }

        /// <summary>
        /// Public name for the back end's QryCmdOrder: it queries the orders placed under one
        /// command handle.
        /// </summary>
        public int QryEntrusts(TradeCmdFrameType type, String user, String cmdHandle, string positionStr, int reqNum)
        {
            ICmdApi api = GetCmdApi(type);
            if (api != null)
                return api.QryCmdOrder(user, cmdHandle, positionStr, reqNum);
            return -1;
        }


        /// <summary>
        /// Copies only BeginTime and EndTime from each configured trading period into a request, so
        /// an empty configuration sends an empty list. Only the local back end receives the list;
        /// CMDServers.SetTradingTime returns 0 without sending anything.
        /// </summary>
        public int SetTradingTime()
        {
            if (localCmdApi != null)
            {
                List<TradingTimeConfigInfo> tradingTimeList = ConfigManager.GetInstance().TradingTimeConfig.TradingTimeConfigInfos;
                List<CSSTSetTradingTime> reqTradingTimeList = new List<CSSTSetTradingTime>();

                foreach (TradingTimeConfigInfo tradingTime in tradingTimeList)
                {
                    CSSTSetTradingTime time = new CSSTSetTradingTime();
                    time.BeginTime = tradingTime.BeginTime;
                    time.EndTime = tradingTime.EndTime;

                    reqTradingTimeList.Add(time);
                }

                return localCmdApi.SetTradingTime(reqTradingTimeList);
            }
            return -1;
        }

        /// <summary>
        /// Subscribers are told about command responses through these events; each Ntf method
        /// raises its event only when at least one handler is attached.
        /// </summary>
        public event Action<TradeCmd> OnRspQryCmdNotify;
        public event Action<TradeCmd, int, bool> RspCreateTradeCmdNotify;
        public event Action<RspActionTradeCmdFeild> RspActionTradeCmdNotify;
        public event Action<TradeCmd, RiskType, string> RspCmdRiskNotify;
        public event Action<CmdEntrustInfo, int, string, int, bool> RspQryCmdOrderNotify;
        public event Action<CmdEntrustInfo> RspCmdLegEntrustNotify;
        public event Action<TradeCmd, int, string> RspCmdRunStautsNotify;
        public event Action<string> RspCmdDeletedNotify;

        /// <summary>
        /// A null command is dropped without raising the event.
        /// </summary>
        public void SetOnRspQryCmdNotify(TradeCmd cmd)
        {
            if (cmd != null && OnRspQryCmdNotify != null)
            {
                OnRspQryCmdNotify(cmd);
            }
        }
        /// <summary>
        /// Subscribers are notified before the sound plays. cmd must not be null, because ErrorNo
        /// is read after the event. ErrorNo 0 counts as success; any other value is logged together
        /// with ErrorInfo and plays the failure sound.
        /// </summary>
        public void NtfCreateTradeCmdRsp(TradeCmd cmd, int nRequestID, bool bIsLast)
        {
            if (RspCreateTradeCmdNotify != null)
                RspCreateTradeCmdNotify(cmd, nRequestID, bIsLast);

            if (cmd.ErrorNo == 0)
                SoundUtility.GetInstance().PlayEntrustSucceed();
            else
            {
                NLogger.LogBusiError("[Cmd][Insert][" + cmd.ErrorNo + "]:" + cmd.ErrorInfo, "");
                SoundUtility.GetInstance().PlayEntrustFailed();
            }

        }
        /// <summary>
        /// Raises the event first; a non-zero ErrorNo is then logged but does not change what
        /// subscribers receive.
        /// </summary>
        public void NtfActionTradeCmdRsp(RspActionTradeCmdFeild pActionCmd)
        {
            if (RspActionTradeCmdNotify != null)
                RspActionTradeCmdNotify(pActionCmd);

            if (pActionCmd.ErrorNo != 0)
            {
                NLogger.LogBusiError("[Cmd][Action][" + pActionCmd.ErrorNo + "]:" + pActionCmd.ErrorInfo, "");
            }
        }
        public void NtfQryCmdOrderRsp(CmdEntrustInfo rsp, int errorNo, string message, int nRequestID, bool bIsLast)
        {
            if (RspQryCmdOrderNotify != null)
                RspQryCmdOrderNotify(rsp, errorNo, message, nRequestID, bIsLast);
        }
        public void NtfCmdLegEntrustRsp(CmdEntrustInfo rsp)
        {
            if (RspCmdLegEntrustNotify != null)
                RspCmdLegEntrustNotify(rsp);
        }
        public void NtfCmdRunStatusRsp(TradeCmd cmd, int errorNo, string message)
        {
            if (RspCmdRunStautsNotify != null)
                RspCmdRunStautsNotify(cmd, errorNo, message);
        }
        /// <summary>
        /// The char is cast straight to RiskType, so its character code becomes the enum value: '1'
        /// becomes 49, not 1.
        /// </summary>
        public void NtfCmdRisk(TradeCmd rsp, char riskType, string riskContent)
        {
            if (RspCmdRiskNotify != null)
                RspCmdRiskNotify(rsp, (RiskType)riskType, riskContent);
        }

        /// <summary>
        /// The record is deleted through the local database adapter before subscribers hear of it,
        /// so handlers run after the deletion call has returned.
        /// </summary>
        public void DeleteCmd(string cmdId)
        {
            LocalOverAdptDBImpl.GetInstance().TradeCmdDelete(cmdId);

            if (RspCmdDeletedNotify != null)
                RspCmdDeletedNotify(cmdId);
        }
    }




    ///////////////////////////////////////////////////////
    /// 服务端实现
    /// /////////////////////////////////////////////////////
    internal class CMDServers : ICmdApi
    {
        /// <summary>
        /// Server back end: methods that need a user id read OperatorNo from
        /// ClientService.GetCmdUsers, which must return a non-null object there. QryTradeCmdList is
        /// the exception, since it uses ?. and sends a null UserID instead.
        /// </summary>
        private ServerCmdSpiImpl serverCmdSpi = new ServerCmdSpiImpl();
        public int Init(int initDate)
        {
            return 0;
        }

        /// <summary>
        /// Only tradeCmdParam and nRequestID reach the server; user and bRun are not sent.
        /// </summary>
        public int CreateTradeCmd(String user, TradeCmdParam tradeCmdParam, bool bRun, int nRequestID)
        {
            return ClientService.GetInstance().ReqCreateTradeCmd(tradeCmdParam, nRequestID);
        }
        public int RestoreTradeCmd(String user, TradeCmd tradeCmd, bool bRun, int nRequestID)
        {
            return ClientService.GetInstance().ReqRestoreTradeCmd(tradeCmd, nRequestID);
        }
        /// <summary>
        /// Maps the command parameters onto an action request: EntrustAmount becomes OrderVolume
        /// and EntrustPrice becomes OrderPrice. The extra and trigger parameters go with their
        /// lengths. nRequestID is not part of the request.
        /// </summary>
        public int ModifyTradeCmd(String user, String handle, TradeCmdParam tradeCmd, int nRequestID)
        {
            ReqActionTradeCmdFeild orderInfo = new ReqActionTradeCmdFeild();
            orderInfo.UserID = ClientService.GetInstance().GetCmdUsers().OperatorNo;
            orderInfo.CmdID = handle;
            orderInfo.OrderVolume = tradeCmd.EntrustAmount; ;
            orderInfo.OrderPrice = tradeCmd.EntrustPrice; ;
            orderInfo.ExtraParamLen = tradeCmd.ExtraParamLen;
            orderInfo.ExtraParam = tradeCmd.ExtraParam;
            orderInfo.TriggerExtraParamLen = tradeCmd.TriggerExtraParamLen;
            orderInfo.TriggerExtraParam = tradeCmd.TriggerExtraParam;

            return ClientService.GetInstance().ReqActionTradeCmd(orderInfo);
        }
        public int ModifyOrderPrice(String user, ModifyCmdLegOrder modifyInfo, int nRequestID)
        {
            return 0;
        }
        /// <summary>
        /// Unlike the other requests, UserID here is the caller's user argument and not the
        /// operator number. ExecuteID is sent empty, and CmdID carries the command handle.
        /// </summary>
        public int QryCmdOrder(String user, String handle, string positionStr, int reqNum)
        {
            ReqQryTradeCmdOrderFeild orderInfo = new ReqQryTradeCmdOrderFeild();
            orderInfo.UserID = user;
            orderInfo.ExecuteID = "";
            orderInfo.CmdID = handle;
            orderInfo.ReqNum = reqNum;
            orderInfo.PositionStr = positionStr;

            return ClientService.GetInstance().ReqQryTradeCmdOrder(orderInfo);
        }
        /// <summary>
        /// If GetCmdUsers returns null, UserID is null and the request is still sent.
        /// </summary>
        public int QryTradeCmdList(String user, string positionStr, int reqNum)
        {
            ReqQryTradeCmdFeild CmdInfo = new ReqQryTradeCmdFeild();
            CmdInfo.UserID = ClientService.GetInstance().GetCmdUsers()?.OperatorNo;
            CmdInfo.ReqNum = reqNum;
            CmdInfo.PositionStr = positionStr;
            return ClientService.GetInstance().ReqQryTradeCmd(CmdInfo);
        }
        /// <summary>
        /// Run, Pause and Stop each send a status action for the command handle and differ only in
        /// CmdRunStatus: '0', '1' and '2'. Operator and FundAccount are sent as empty strings.
        /// </summary>
        public int Run(String user, String handle, int nRequestID)
        {
            ReqCmdStatusActionField reqTradeActionField = new ReqCmdStatusActionField();
            reqTradeActionField.UserID = ClientService.GetInstance().GetCmdUsers().OperatorNo;
            reqTradeActionField.Operator = "";
            reqTradeActionField.FundAccount = "";
            reqTradeActionField.CmdID = handle;
            reqTradeActionField.CmdRunStatus = '0';

            return ClientService.GetInstance().ReqCmdStatusAction(reqTradeActionField);
        }
        public int Pause(String user, String handle, int nRequestID)
        {
            ReqCmdStatusActionField reqTradeActionField = new ReqCmdStatusActionField();
            reqTradeActionField.UserID = ClientService.GetInstance().GetCmdUsers().OperatorNo;
            reqTradeActionField.Operator = "";
            reqTradeActionField.FundAccount = "";
            reqTradeActionField.CmdID = handle;
            reqTradeActionField.CmdRunStatus = '1';

            return ClientService.GetInstance().ReqCmdStatusAction(reqTradeActionField);
        }
        public int Stop(String user, String handle, int nRequestID)
        {
            ReqCmdStatusActionField reqTradeActionField = new ReqCmdStatusActionField();
            reqTradeActionField.UserID = ClientService.GetInstance().GetCmdUsers().OperatorNo;
            reqTradeActionField.Operator = "";
            reqTradeActionField.FundAccount = "";
            reqTradeActionField.CmdID = handle;
            reqTradeActionField.CmdRunStatus = '2';

            return ClientService.GetInstance().ReqCmdStatusAction(reqTradeActionField);
        }
        public int Withdraw(String user, String handle, int nRequestID)
        {
            ReqCmdStatusActionField reqTradeActionField = new ReqCmdStatusActionField();
            reqTradeActionField.UserID = ClientService.GetInstance().GetCmdUsers().OperatorNo;
            reqTradeActionField.Operator = "";
            reqTradeActionField.FundAccount = "";
            reqTradeActionField.CmdID = handle;
            reqTradeActionField.CmdRunStatus = '2';

            return ClientService.GetInstance().ReqCmdStatusAction(reqTradeActionField);
        }


        public int SetTradingTime(List<CSSTSetTradingTime> reqData)
        {
            return 0;
        }
    }

}
