/*
 * Turns application-level trade-command calls into CMDBridge request structs and sends them
 * through one CSCMDApi instance. Command and order list queries go to the LocalOverAdptDBImpl
 * singleton instead. The constructor only builds the API and three adapters. Init must run first:
 * it sets the trading day, exchange time and last serial number, registers the adapters, then
 * pushes the starting instrument statuses and risk warnings through the market-data adapter. Later
 * quote snapshots come in through NtfMarketRsp and are forwarded the same way. Most request
 * methods return 0; ModifyTradeCmd, ModifyOrderPrice and SetTradingTime return the bridge's own
 * result.
 */
using CMDBridge;
using Google.Protobuf.Collections;
using Prironor.Business.Cmd.Services.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;

using Prironor.DataModel.Rsponse;
using System.Collections.Concurrent;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using Prironor.DataModel.TradeCmd;
using Prironor.Common;
using Prironor.DataModel.Common;
using Prironor.Common.Utilities;
using Prironor.Business.Core.Services;

namespace Prironor.Business.Cmd.Services
{
    /// <summary>
    /// One bridge API with its callback adapters, and shared state read from the PublicDataService,
    /// ClientService and LocalOverAdptDBImpl singletons.
    /// </summary>
    class CMDLocalOver : ICmdApi
    {
         /// <summary>
         /// Every request method sends through this one instance. It is assigned in the
         /// constructor, so it is set for the object's whole life.
         /// </summary>
         CSCMDApi cmdApi = null;

        /// <summary>
        /// Receives cmdApi when it is built and is registered as the bridge's callback target in
        /// Init.
        /// </summary>
        LocalOverAdptCmdSpiImpl cmdAdapter = null;
        /// <summary>
        /// Passed to the bridge together with cmdMdAdpt in Init and then initialised there. Until
        /// Init runs it is only constructed.
        /// </summary>
        LocalOverAdptTraderApiImpl cmdTradeAdpt = null;
       
        /// <summary>
        /// Used directly, not only through the bridge: Init pushes statuses and risk data through
        /// it, and NtfMarketRsp calls its mdAdptSpi member.
        /// </summary>
        LocalOverAdptMdApiImpl cmdMdAdpt = null;
       
        
        /// <summary>
        /// No registration or bridge initialisation happens here, so a new instance cannot serve
        /// requests until Init has been called.
        /// </summary>
        public CMDLocalOver()
        {
            cmdApi =  new CSCMDApi();
            cmdAdapter = new LocalOverAdptCmdSpiImpl(cmdApi);
            cmdTradeAdpt = new LocalOverAdptTraderApiImpl();
            cmdMdAdpt = new LocalOverAdptMdApiImpl();
        }

        
        /// <summary>
        /// 初始化
        /// </summary>
        public int Init(int initDate)
        {
            // The date is set before the restart reset and before GetLastCmdSequence, so both of
            // those calls work on the same trading day as initDate.
            LocalOverAdptDBImpl.GetInstance().InitDate(initDate);
            LocalOverAdptDBImpl.GetInstance().RestartDataReset();

            #region 确定初始最大的交易时间
            System.DateTime exchangeTime;

            // With no exchange time records yet, the local clock is shifted by the NTP offset in
            // ticks. Otherwise the LastTime of the first record is used as the starting exchange
            // time.
            if (PublicDataService.GetInstance().ExchangeTimeInfoList.Count == 0)
            {
                long ntpDiffTicks = NTPTimeHelper.GetNtpDiffTime();

                // A positive offset moves the local time forward and a negative one moves it back,
                // both in 100-nanosecond ticks.
                exchangeTime = System.DateTime.Now.AddTicks(ntpDiffTicks);
                
            }
            else
            {
                exchangeTime = PublicDataService.GetInstance().ExchangeTimeInfoList.FirstOrDefault().LastTime;
            }

            #endregion

            #region 设置操作日期
            CSHSInitCmdField reqInit = new CSHSInitCmdField();
            reqInit.CmdFrameType = (sbyte)49;
            reqInit.TradingDay = initDate;
            // The time is packed as an integer in HHmmssfff form. For example, 09:30:15.123
            // formats as "093015123" and converts to 93015123, losing the leading zero. The
            // largest value, 235959999, still fits in an int.
            reqInit.ExchangeTime = Convert.ToInt32(exchangeTime.ToString("HHmmssfff"));
            // Gives the bridge the highest command sequence already stored for this trading day,
            // so numbering after a restart continues from that value.
            reqInit.MaxSerialID = LocalOverAdptDBImpl.GetInstance().GetLastCmdSequence(initDate);
            // The bridge receives its init fields before any callback target or adapter is
            // registered below.
            cmdApi.Init(reqInit);
            #endregion

            #region 注册回调接口
            // The spi is registered first, then both adapters are handed to the bridge, and only
            // after that is each adapter's own Init called.
            cmdApi.RegisterSpi(cmdAdapter);
            cmdApi.RegisterAdapter(cmdTradeAdpt, cmdMdAdpt);

            cmdTradeAdpt.Init();
            cmdMdAdpt.Init();
            #endregion

            #region 推送品种交易状态
            // CodeTypeInfoDic is nested: each outer value is itself a collection of entries. Every
            // inner entry produces one status message, so an empty dictionary sends nothing.
            foreach (var it in PublicDataService.GetInstance().CodeTypeInfoDic)
            {
                foreach (var it2 in it.Value)
                {
                    // A fresh status object is built for each instrument, carrying only exchange,
                    // code type, code and the trade flag.
                    RspExchangeStatus pExchStatus = new RspExchangeStatus();
                    pExchStatus.ExchangeType = it2.Value.ExchangeType;
                    pExchStatus.CodeType = it2.Value.CodeType;
                    pExchStatus.Code = it2.Value.Code;
                    pExchStatus.EnTradeFlag = it2.Value.EnTradeFlag;

                    cmdMdAdpt.NtfInstrumentStatus(pExchStatus, false);
                }
            }
            #endregion

            #region 推送风控信息
            // Each risk warning returned by ClientService is pushed one by one through the same
            // market-data adapter as the statuses above.
            foreach (var item in ClientService.GetInstance().GetRiskWarnning())
            {
                cmdMdAdpt.NtfTradingAccountRisk(item, false);
            }
            #endregion

            

            // Returns 0 whatever the outcome of the bridge and adapter calls above.
            return 0;
        }

        /// <summary>
        /// 创建交易指令
        /// </summary>
        public unsafe int CreateTradeCmd(string user, TradeCmdParam tradeCmdParam, bool bRun, int nRequestID)
        {
            // Copies the caller's parameters field by field into a new insert request. Nothing is
            // validated here before it is sent.
            CSSTReqCmdInsertField reqCmdInsert = new CSSTReqCmdInsertField();
            reqCmdInsert.UserID = user;
            reqCmdInsert.MTSystemID = tradeCmdParam.MTSystemID;
            reqCmdInsert.MTBrokerID = tradeCmdParam.MTBrokerID;
            reqCmdInsert.OperatorID = tradeCmdParam.OperatorID;
            reqCmdInsert.Password = tradeCmdParam.Password;

            reqCmdInsert.AccountID = tradeCmdParam.AccountID;
            reqCmdInsert.ExchangeID = tradeCmdParam.ExchangeType;
            reqCmdInsert.ProductID = tradeCmdParam.ProductID;
            reqCmdInsert.InstrumentID = tradeCmdParam.EntrustCode;
            // Direction, offset flag and hedge type are narrowed to sbyte, the type the bridge
            // fields use.
            reqCmdInsert.Direction = (sbyte)tradeCmdParam.EntrustBs;
            reqCmdInsert.OffsetFlag = (sbyte)tradeCmdParam.EntrustKp;

            reqCmdInsert.HedgeType = (sbyte)tradeCmdParam.HedgeType;
            // The entrust amount is cast to the int volume field the bridge expects.
            reqCmdInsert.OrderVolume = (int)(tradeCmdParam.EntrustAmount);
            reqCmdInsert.OrderPrice = tradeCmdParam.EntrustPrice;
            reqCmdInsert.TraderId = tradeCmdParam.TraderId;

            reqCmdInsert.ProdAccount = tradeCmdParam.ProdAccount;

            reqCmdInsert.CombiNo = tradeCmdParam.CombiNo;
            reqCmdInsert.Remarks = tradeCmdParam.Remark;

            reqCmdInsert.ExecuteID = tradeCmdParam.ExecuteID;
            reqCmdInsert.StrategyKey = tradeCmdParam.StrategyKey;
            reqCmdInsert.StrategyInfo = tradeCmdParam.StrategyInfo;
            // The extra blob is copied only when both a positive length and an array are present.
            // The fixed block pins the array so the pointer stays valid for the duration of the
            // call.
            if (tradeCmdParam.ExtraParamLen > 0 && tradeCmdParam.ExtraParam != null)
            {
                fixed (byte* p = tradeCmdParam.ExtraParam)
                {
                    reqCmdInsert.SetExtraParamByCopy(tradeCmdParam.ExtraParamLen, p);
                }
            }
            else
            {
                // With no blob, the field is still set explicitly with a zero length and a null
                // pointer, so it always ends up in a defined state.
                reqCmdInsert.SetExtraParamByCopy(0, null);
            }

            reqCmdInsert.TriggerID = tradeCmdParam.TriggerID;
            // Same rule as the extra blob: copy only when the length is positive and the array is
            // present, otherwise set empty.
            if (tradeCmdParam.TriggerExtraParamLen > 0 && tradeCmdParam.TriggerExtraParam != null)
            {
                fixed (byte* p = tradeCmdParam.TriggerExtraParam)
                {
                    reqCmdInsert.SetTriggerExtraParamByCopy(tradeCmdParam.TriggerExtraParamLen, p);
                }
            }
            else
            {
                reqCmdInsert.SetTriggerExtraParamByCopy(0, null);
            }            

            // bRun is passed straight to the bridge. The insert call's outcome is not checked, and
            // 0 is returned below.
            this.cmdApi.ReqCmdInsert(reqCmdInsert, bRun, nRequestID);

            return 0;
        }

        /// <summary>
        /// 修改交易指令
        /// </summary>
        public unsafe int ModifyTradeCmd(string user, string handle, TradeCmdParam tradeCmd, int nRequestID)
        {
            // A modify request names the existing command by handle and carries only volume,
            // price, identity and strategy/trigger data. Instrument, direction and offset are not
            // sent.
            CSSTReqCmdActionField reqCmdActionField = new CSSTReqCmdActionField();
            
            reqCmdActionField.UserID = user;
            
            reqCmdActionField.MTSystemID = tradeCmd.MTSystemID;
            reqCmdActionField.MTBrokerID = tradeCmd.MTBrokerID;
            reqCmdActionField.OperatorID = tradeCmd.OperatorID;
            reqCmdActionField.Password = tradeCmd.Password;
            reqCmdActionField.AccountID = tradeCmd.AccountID;
            reqCmdActionField.CmdID = handle;
            reqCmdActionField.OrderVolume = (int)(tradeCmd.EntrustAmount);
            reqCmdActionField.OrderPrice = tradeCmd.EntrustPrice;

            reqCmdActionField.TriggerID = tradeCmd.TriggerID;
            reqCmdActionField.ExecuteID = tradeCmd.ExecuteID;
            reqCmdActionField.StrategyKey = tradeCmd.StrategyKey;
            reqCmdActionField.StrategyInfo = tradeCmd.StrategyInfo;

            // Blob handling follows the same length-and-null rule as in CreateTradeCmd.
            if (tradeCmd.ExtraParamLen > 0 && tradeCmd.ExtraParam != null)
            {
                fixed (byte* p = tradeCmd.ExtraParam)
                {
                    reqCmdActionField.SetExtraParamByCopy(tradeCmd.ExtraParamLen, p);
                }
            }
            else
            {
                reqCmdActionField.SetExtraParamByCopy(0, null);
            }

            reqCmdActionField.TriggerID = tradeCmd.TriggerID;
            if (tradeCmd.TriggerExtraParamLen > 0 && tradeCmd.TriggerExtraParam != null)
            {
                fixed (byte* p = tradeCmd.TriggerExtraParam)
                {
                    reqCmdActionField.SetTriggerExtraParamByCopy(tradeCmd.TriggerExtraParamLen, p);
                }
            }
            else
            {
                reqCmdActionField.SetTriggerExtraParamByCopy(0, null);
            }
            reqCmdActionField.Remarks = tradeCmd.Remark;

            // Unlike creation, the bridge's result is returned to the caller.
            return cmdApi.ReqCmdAction(reqCmdActionField, nRequestID);
        }
        /// <summary>
        /// 恢复交易指令
        /// </summary>
        public unsafe int RestoreTradeCmd(string user, TradeCmd tradeCmdParam, bool bRun, int nRequestID)
        {
            // Rebuilds a complete command record from a stored TradeCmd, including its existing
            // CmdId. The bridge can then take it up again with the original identity.
            CSSTCmdField reqCmdActionField = new CSSTCmdField();
            reqCmdActionField.CmdID = tradeCmdParam.CmdId;
            reqCmdActionField.UserID = user;

            reqCmdActionField.MTSystemID = tradeCmdParam.MTSystemID;
            reqCmdActionField.MTBrokerID = tradeCmdParam.MTBrokerID;
            reqCmdActionField.OperatorID = tradeCmdParam.OperatorID;
            reqCmdActionField.Password = tradeCmdParam.Password;

            reqCmdActionField.AccountID = tradeCmdParam.AccountID;
            reqCmdActionField.ExchangeID = tradeCmdParam.ExchangeType;
            reqCmdActionField.ProductID = tradeCmdParam.ProductID;
            reqCmdActionField.InstrumentID = tradeCmdParam.EntrustCode;
            reqCmdActionField.Direction = (sbyte)tradeCmdParam.EntrustBs;
            reqCmdActionField.OffsetFlag = (sbyte)tradeCmdParam.EntrustKp;

            reqCmdActionField.HedgeType = (sbyte)tradeCmdParam.HedgeType;
            reqCmdActionField.OrderVolume = (int)(tradeCmdParam.EntrustAmount);
            reqCmdActionField.OrderPrice = tradeCmdParam.EntrustPrice;
            reqCmdActionField.TraderId = tradeCmdParam.TraderId;

            reqCmdActionField.ProdAccount = tradeCmdParam.ProdAccount;

            reqCmdActionField.CombiNo = tradeCmdParam.CombiNo;
            reqCmdActionField.Remarks = tradeCmdParam.Remark;

            reqCmdActionField.ExecuteID = tradeCmdParam.ExecuteID;
            reqCmdActionField.StrategyKey = tradeCmdParam.StrategyKey;
            reqCmdActionField.StrategyInfo = tradeCmdParam.StrategyInfo;

            // The original order date, order time and update time are carried over, so the
            // restored command keeps its stored timestamps.
            reqCmdActionField.OrderDate = tradeCmdParam.OrderDate;
            reqCmdActionField.OrderTime = tradeCmdParam.OrderTime;
            reqCmdActionField.UpdateTime = tradeCmdParam.UpdateTime;
            if (tradeCmdParam.ExtraParamLen > 0 && tradeCmdParam.ExtraParam != null)
            {
                fixed (byte* p = tradeCmdParam.ExtraParam)
                {
                    reqCmdActionField.SetExtraParamByCopy(tradeCmdParam.ExtraParamLen, p);
                }
            }
            else
            {
                reqCmdActionField.SetExtraParamByCopy(0, null);
            }

            reqCmdActionField.TriggerID = tradeCmdParam.TriggerID;
            if (tradeCmdParam.TriggerExtraParamLen > 0 && tradeCmdParam.TriggerExtraParam != null)
            {
                fixed (byte* p = tradeCmdParam.TriggerExtraParam)
                {
                    reqCmdActionField.SetTriggerExtraParamByCopy(tradeCmdParam.TriggerExtraParamLen, p);
                }
            }
            else
            {
                reqCmdActionField.SetTriggerExtraParamByCopy(0, null);
            }

            // Restore also carries a third blob, the message extra parameter, which creation and
            // modification do not send. It follows the same positive-length-and-non-null rule.
            if (tradeCmdParam.MessageExtraParamLen > 0 && tradeCmdParam.MessageExtraParam != null)
            {
                fixed (byte* p = tradeCmdParam.MessageExtraParam)
                {
                    reqCmdActionField.SetMessageExtraParamByCopy(tradeCmdParam.MessageExtraParamLen, p);
                }
            }
            else
            {
                reqCmdActionField.SetMessageExtraParamByCopy(0, null);
            }

            // bRun is forwarded as in CreateTradeCmd, and the method returns 0 whatever the bridge
            // does.
            cmdApi.ReqCmdRestore(reqCmdActionField, bRun, nRequestID);

            return 0;
        }

        /// <summary>
        /// 查询交易指令
        /// </summary>
        public int QryTradeCmdList(string user, string positionStr, int reqNum)
        {
            // The query is served from the local database, and user is not used.
            return LocalOverAdptDBImpl.GetInstance().QryTradeCmd(positionStr, reqNum);
        }

        /// <summary>
        /// 交易指令启动运行
        /// </summary>
        public int Run(string user, string handle, int nRequestID)
        {
            // Run, Pause, Stop and Withdraw build the same status request. System, broker,
            // operator and password are left empty, AccountID is set to the user, and only
            // CmdRunStatus differs between them.
            CSSTReqCmdStatusActionField reqCmdActionField = new CSSTReqCmdStatusActionField();
            reqCmdActionField.UserID = user;
            reqCmdActionField.MTSystemID = "";
            reqCmdActionField.MTBrokerID = "";
            reqCmdActionField.OperatorID = "";
            reqCmdActionField.Password = "";

            reqCmdActionField.AccountID = user;
            reqCmdActionField.CmdID = handle;
            // RUN asks the bridge to start or resume the command named by handle.
            reqCmdActionField.CmdRunStatus = (sbyte)(enSTCmdRunStatus.RUN);

            cmdApi.ReqCmdStatusAction(reqCmdActionField, nRequestID);

            return 0;
        }
        /// <summary>
        /// 交易指令暂停运行
        /// </summary>
        public int Pause(string user, string handle, int nRequestID)
        {
            CSSTReqCmdStatusActionField reqCmdActionField = new CSSTReqCmdStatusActionField();
            reqCmdActionField.UserID = user;
            reqCmdActionField.MTSystemID = "";
            reqCmdActionField.MTBrokerID = "";
            reqCmdActionField.OperatorID = "";
            reqCmdActionField.Password = "";

            reqCmdActionField.AccountID = user;
            reqCmdActionField.CmdID = handle;
            // PAUSE is sent through the same status-action call as Run.
            reqCmdActionField.CmdRunStatus = (sbyte)(enSTCmdRunStatus.PAUSE);

            cmdApi.ReqCmdStatusAction(reqCmdActionField, nRequestID);

            return 0;
        }
        /// <summary>
        /// 终止交易指令
        /// </summary>
        public int Stop(string user, string handle, int nRequestID)
        {

            CSSTReqCmdStatusActionField reqCmdActionField = new CSSTReqCmdStatusActionField();
            reqCmdActionField.UserID = user;
            reqCmdActionField.MTSystemID = "";
            reqCmdActionField.MTBrokerID = "";
            reqCmdActionField.OperatorID = "";
            reqCmdActionField.Password = "";  
            reqCmdActionField.AccountID = user;
            reqCmdActionField.CmdID = handle;
            // TERMINATE ends the command named by handle.
            reqCmdActionField.CmdRunStatus = (sbyte)(enSTCmdRunStatus.TERMINATE);

            cmdApi.ReqCmdStatusAction(reqCmdActionField, nRequestID);

            return 0;
        }


        /// <summary>
        /// 撤回交易指令
        /// </summary>
        public int Withdraw(string user, string handle, int nRequestID)
        {
            CSSTReqCmdStatusActionField reqCmdActionField = new CSSTReqCmdStatusActionField();
            reqCmdActionField.UserID = user;
            reqCmdActionField.MTSystemID = "";
            reqCmdActionField.MTBrokerID = "";
            reqCmdActionField.OperatorID = "";
            reqCmdActionField.Password = "";

            reqCmdActionField.AccountID = user;
            reqCmdActionField.CmdID = handle;
            // Withdraw also sends TERMINATE, so a Withdraw and a Stop for the same handle produce
            // identical requests.
            reqCmdActionField.CmdRunStatus = (sbyte)(enSTCmdRunStatus.TERMINATE);

            cmdApi.ReqCmdStatusAction(reqCmdActionField, nRequestID);

            return 0;
        }
        /// <summary>
        /// 查询委托单
        /// </summary>
        public int QryCmdOrder(string user, string handle, string positionStr, int reqNum)
        {
            // Served from the local database, filtered by command handle and paged by positionStr
            // and reqNum. The user argument is not used.
            return LocalOverAdptDBImpl.GetInstance().QryTradeCmdOrder(handle, positionStr, reqNum);
        }

        /// <summary>
        /// 修改委托单报单
        /// </summary>
        public int ModifyOrderPrice(string user, ModifyCmdLegOrder modifyInfo, int nRequestID)
        {
            // The order to change is identified by command id, child command id, session number
            // and entrust reference. Only price and amount are new values.
            CSHSModifyOrderPrice reqModify = new CSHSModifyOrderPrice();
            reqModify.Amount = modifyInfo.Amount;
            reqModify.CmdId = modifyInfo.CmdId;
            reqModify.ChildCmdId = modifyInfo.ChildCmdId;
            reqModify.SessionNo = modifyInfo.SessionNo;
            reqModify.EntrustRef = modifyInfo.EntrustRef;
            reqModify.Price = modifyInfo.Price;

            return cmdApi.ModifyOrderPrice(user, reqModify);
        }

        /// <summary>
        /// 设置交易时间
        /// </summary>
        public int SetTradingTime(List<CSSTSetTradingTime> reqData)
        {
            // Each requested range is copied into a bridge field in the same order. An empty input
            // list still results in a bridge call with an empty list.
            List<CSSTSetTradingTimeField> reqDataList = new List<CSSTSetTradingTimeField>();

            foreach (CSSTSetTradingTime it in reqData)
            {
                CSSTSetTradingTimeField tmpData = new CSSTSetTradingTimeField();
                tmpData.BeginTime = it.BeginTime;
                tmpData.EndTime = it.EndTime;
                reqDataList.Add(tmpData);
            }

            return cmdApi.SetTradingTime(reqDataList);
        }

        /// <summary>
        /// Maps one quote snapshot into the bridge's depth-market struct. Only the first bid and
        /// ask levels are carried.
        /// </summary>
        public void NtfMarketRsp(RspQryHQSnapshot value)
        {
            CSHSMarketSnapshot pDepthMarketData = new CSHSMarketSnapshot();
            pDepthMarketData.InstrumentID = value.Code;
            pDepthMarketData.ExchangeID = value.ExchangeType;
            pDepthMarketData.LastPrice = value.LastPx;
            pDepthMarketData.PreSettlementPrice = value.PrevSettlement;
            pDepthMarketData.PreClosePrice = value.PreClosePx;
            pDepthMarketData.OpenPrice = value.OpenPx;
            pDepthMarketData.HighestPrice = value.HighPx;
            pDepthMarketData.LowestPrice = value.LowPx;
            // Traded volume, turnover and open interest map from BusinessAmount, BusinessBalance
            // and HoldAmount.
            pDepthMarketData.TradeVolume = value.BusinessAmount;
            pDepthMarketData.TradeBalance = value.BusinessBalance;
            pDepthMarketData.OpenInterest = value.HoldAmount;
            pDepthMarketData.ClosePrice = value.ClosePx;
            pDepthMarketData.SettlementPrice = value.Settlement;
            pDepthMarketData.UpperLimitPrice = value.UpPx;
            pDepthMarketData.LowerLimitPrice = value.DownPx;
            pDepthMarketData.PreDelta = value.PreDelta;
            pDepthMarketData.CurrDelta = value.CurrDelta;
            pDepthMarketData.TickSize = value.TickSize;
            pDepthMarketData.UpdateTime = value.UpdateTime;
            pDepthMarketData.BidPrice1 = value.BuyPx;
            pDepthMarketData.BidVolume1 = value.BuyAmount;
            pDepthMarketData.AskPrice1 = value.SalePx;
            pDepthMarketData.AskVolume1 = value.SaleAmount;
            pDepthMarketData.AveragePrice = value.AvgPx;
            pDepthMarketData.PreOpenInterest = value.PreOpenInterest;
            pDepthMarketData.MinLimitedAmount = value.MinLimitedAmount;

            // The snapshot goes straight to the market-data adapter's callback, not through
            // cmdApi, and nothing is returned to the caller.
            cmdMdAdpt.mdAdptSpi.OnRtnMarketData(pDepthMarketData);
        }
    }
}
