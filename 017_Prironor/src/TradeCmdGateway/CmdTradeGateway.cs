/*
 * Turns the application's trade-command requests into native field structures and forwards them to
 * one shared CSCMDApi instance. The constructor only creates that API, a callback handler built
 * around it, a database adapter, and trade and market-data adapters. InitializeSession initializes
 * the API with the trading day and an exchange date, registers the handler and adapters, and logs
 * both adapters in. It then pushes every instrument's trading status to the market-data adapter.
 * Most request methods return 0 without inspecting the API call; SendCmdAction,
 * ModifyLegOrderPrice and SetTradingTimes return the API's own result instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CMDBridge;
using Prironor.Business.Core;
using Prironor.Cmd.Bridge.CoreAPI;
using Prironor.DataModel.Common.Respones;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services.Interface;
using Prironor.DataModel.Hq.Respones;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse.BaseInfo;
using Prironor.DataModel.Rsponse;
using Prironor.Api.Ufx;
using System.Collections.Concurrent;
using Prironor.Common.Utilities;
using Prironor.Common.Tools;
using Prironor.DataModel.Common;
using TradeCmdMapping;

namespace TradeCmdGateway
{
    /// <summary>
    /// 底层Api实现
    /// </summary>
    internal class CmdTradeGateway : CmdTradeServiceBase
    {
 
        #region 全局变量


        /// <summary>
        /// Every request method uses this single API instance. The constructor also hands it to the
        /// callback handler, and InitializeSession registers the handler and adapters on it.
        /// </summary>
        CSCMDApi csCmdApi;
        private CmdSpiHandler _traderSpiImp;
        private CmdDbAdapter _tradeCmdDbAdapter;
        private CmdTradeAdapter cmdTradeAdapter;
        private CmdMdAdapter cmdMdAdapter;
        #endregion

        /// <summary>
        /// Only creates objects; no API call happens here, so the API is first initialized in
        /// InitializeSession.
        /// </summary>
        public CmdTradeGateway()
        {
            csCmdApi = new CSCMDApi();
            _traderSpiImp = new CmdSpiHandler(csCmdApi);
            _tradeCmdDbAdapter = new CmdDbAdapter();
            cmdTradeAdapter = new CmdTradeAdapter();
            cmdMdAdapter = new CmdMdAdapter();
        }

        /// <summary>
        /// The exchange date comes from the first entry of the shared exchange-time list when that
        /// list is non-empty. Otherwise it is the local clock shifted by the NTP helper's offset.
        /// Only the date part of either time is passed on.
        /// </summary>
        public int InitializeSession(int TradingDay)
        {
            DateTime localTime;
            if (PublicDataService.GetInstance().ExchangeTimeInfoList.Count == 0)
            {
                // The offset is applied through AddTicks, so the helper's return value is taken as
                // a count of 100-nanosecond ticks.
                long ns = NTPTimeHelper.GetNtpDiffTime();
                localTime = DateTime.Now.AddTicks(ns);
            }
            else
            {
                // Count is non-zero on this branch, so FirstOrDefault yields the first entry's
                // LastTime.
                localTime = PublicDataService.GetInstance().ExchangeTimeInfoList.FirstOrDefault().LastTime;
            }

            CSHSInitCmdField field = new CSHSInitCmdField();
            //CMD 策略类型设置 0 非黑匣子  1 黑匣子
            field.CmdFrameType = ((sbyte)'1');
            field.TradingDay = TradingDay;
            // The date is packed into an eight-digit integer by formatting it as yyyyMMdd and
            // parsing the digits back. The time of day is dropped.
            field.ExchangeTime = Convert.ToInt32(localTime.ToString("yyyyMMdd"));
            // The sequence here is Init, then registration of the handler and adapters, then the
            // two adapter logins, then the status push.
            csCmdApi.Init(field);

            csCmdApi.RegisterSpi(_traderSpiImp, _tradeCmdDbAdapter);
            csCmdApi.RegisterAdapter(cmdTradeAdapter, cmdMdAdapter);

            cmdTradeAdapter.LoginIn();
            cmdMdAdapter.Login();

            //初始化时需要把所有的品种交易状态下发
            foreach (var pair0 in PublicDataService.GetInstance().CodeTypeInfoDic)
            {
                // CodeTypeInfoDic is nested, and each inner entry yields one status object. Its
                // exchange type, code type, code and trade flag are copied and delivered directly
                // to the market-data adapter.
                foreach (var pair in pair0.Value)
                {
                    RspExchangeStatus st = new RspExchangeStatus();
                    st.ExchangeType = pair.Value.ExchangeType;
                    st.CodeType = pair.Value.CodeType;
                    st.Code = pair.Value.Code;
                    st.EnTradeFlag = pair.Value.EnTradeFlag;
                    cmdMdAdapter.OnRtnExchangeStatus(st);
                }
            }


            return 0;
        }
       
        #region 交易指令相关

        /// <summary>
        /// The request carries the user, exchange, code, direction, volume, price, trader, product
        /// account, combination, remark and strategy key. Address, operator and account are sent as
        /// empty strings. EntrustBs is narrowed to sbyte and EntrustAmount to Int32 by explicit
        /// casts. bCalCmdKey and nRequestID pass through unchanged.
        /// </summary>
        public int InsertOrder(string InUserID, TradeCmdParam obj, bool bCalCmdKey, int nRequestID)
        {
            CSSTReqCmdInsertField cSSTReqCmdInsertField = new CSSTReqCmdInsertField()
            {
                UserID = InUserID,
                TradeAddress = "",
                OperatorID = "",
                AccountID = "",
                ExchangeID=obj.ExchangeType,
                InstrumentID = obj.EntrustCode,
                Direction = (sbyte)obj.EntrustBs,
                OrderVolume = (Int32)obj.EntrustAmount,
                OrderPrice = obj.EntrustPrice,
                TraderId = obj.TraderId,
                ProdAccount = obj.ProdAccount,
                CombiNo = obj.CombiNo,
                Remarks = obj.Remark,
                StrategyID = obj.StrategyKey,
            };

            unsafe
            {
                // Extra parameters are sent only when the length is positive and the array is
                // non-null. ExtraParamLen, not ExtraParam.Length, is the length handed over.
                if (obj.ExtraParamLen > 0 && obj.ExtraParam!=null)
                {
                    // fixed pins the managed array so the pointer stays valid for the duration of
                    // this call.
                    fixed (byte* dp = obj.ExtraParam)
                    {
                        cSSTReqCmdInsertField.SetExtraParamByCopy(obj.ExtraParamLen, dp);
                    }
                }
                else
                {
                    // A zero length with a null pointer is passed when there are no extra
                    // parameters.
                    cSSTReqCmdInsertField.SetExtraParamByCopy(0, null);
                }
            }

            csCmdApi.ReqCmdInsert(cSSTReqCmdInsertField, bCalCmdKey, nRequestID);
            return 0;
        }

        /// <summary>
        /// Targets an existing command by InCmdID and carries only the new volume, price, strategy
        /// key, extra parameters and remark. The return value is whatever ReqCmdAction returns.
        /// </summary>
        public int SendCmdAction(string InUserID, string InCmdID, TradeCmdParam obj, int RequestID)
        {           
            CSSTReqCmdActionField cSSTReqInsertField = new CSSTReqCmdActionField()
            {
                UserID = InUserID,
                TradeAddress = "",
                OperatorID = "",
                AccountID = "",
                CmdID = InCmdID,
                OrderVolume = (Int32)obj.EntrustAmount,
                OrderPrice = obj.EntrustPrice,
                StrategyID = obj.StrategyKey,
            };


            unsafe
            {
                if (obj.ExtraParamLen > 0 && obj.ExtraParam != null)
                {
                    fixed (byte* dp = obj.ExtraParam)
                    {
                        cSSTReqInsertField.SetExtraParamByCopy(obj.ExtraParamLen, dp);
                    }
                }
                else
                {
                    cSSTReqInsertField.SetExtraParamByCopy(0, null);
                }
            }
            cSSTReqInsertField.Remarks = obj.Remark;
            return csCmdApi.ReqCmdAction(cSSTReqInsertField, RequestID);
        }

        /// <summary>
        /// The four status methods differ only in CmdRunStatus. This method and StopCmd both send
        /// '2', PauseCmd sends '0' and ResumeCmd sends '1'.
        /// </summary>
        public int TerminateCmd(string InUserID, string InCmdID, int RequestID)
        {
            CSSTReqCmdStatusActionField field = new CSSTReqCmdStatusActionField();
            field.UserID = InUserID;
            field.TradeAddress = "";
            field.OperatorID = "";
            field.AccountID = "";
            field.CmdID = InCmdID;
            field.CmdRunStatus = ((sbyte)'2');
            csCmdApi.ReqCmdStatusAction(field, RequestID);
            return 0;
        }

        public int PauseCmd(string InUserID, string InCmdID, int RequestID)
        {
            CSSTReqCmdStatusActionField field = new CSSTReqCmdStatusActionField();
            field.UserID = InUserID;
            field.TradeAddress = "";
            field.OperatorID = "";
            field.AccountID = "";
            field.CmdID = InCmdID;
            field.CmdRunStatus = ((sbyte)'0');
            csCmdApi.ReqCmdStatusAction(field, RequestID);
            return 0;
        }

        public int ResumeCmd(string InUserID, string InCmdID, int RequestID)
        {
            CSSTReqCmdStatusActionField field = new CSSTReqCmdStatusActionField();
            field.UserID = InUserID;
            field.TradeAddress = "";
            field.OperatorID = "";
            field.AccountID = "";
            field.CmdID = InCmdID;
            field.CmdRunStatus = ((sbyte)'1');
            csCmdApi.ReqCmdStatusAction(field, RequestID);
            return 0;
        }

        public int StopCmd(string InUserID, string InCmdID, int RequestID)
        {
            CSSTReqCmdStatusActionField field = new CSSTReqCmdStatusActionField();
            field.UserID = InUserID;
            field.TradeAddress = "";
            field.OperatorID = "";
            field.AccountID = "";
            field.CmdID = InCmdID;
            field.CmdRunStatus = ((sbyte)'2');
            csCmdApi.ReqCmdStatusAction(field, RequestID);
            return 0;
        }
        

        //查询策略
        public int QueryCmd(string InUserID, string positionStr, int reqNum)
        {
            // Only the user, position string and request count are filled in, and strategy and
            // command ids are empty strings. The API call uses request id 0.
            CSSTReqQryCmdField field = new CSSTReqQryCmdField()
            {
                UserID = InUserID,
                StrategyID = "",
                TradeAddress = "",
                OperatorID = "",
                AccountID = "",
                CmdID = "",
                ReqNum=reqNum,
                PositionStr=positionStr,
            };

            csCmdApi.ReqQryCmd(field, 0);
            return 0;
        }
        //查询策略订单
        public int QueryCmdOrder(string InUserID, string InCmdID,string PositionStr,int ReqCount)
        {
            // Scoped to one command by InCmdID and paged by PositionStr and ReqCount. Like
            // QueryCmd, it uses request id 0.
            CSSTReqQryCmdOrderField field = new CSSTReqQryCmdOrderField()
            {
                UserID = InUserID,
                StrategyID = "",
                TradeAddress = "",
                OperatorID = "",
                AccountID = "",
                CmdID = InCmdID,
                ReqNum=ReqCount,
                PositionStr=PositionStr,
            };
            csCmdApi.ReqQryCmdOrder(field, 0);
            return 0;
        }

        //获取成交列表
        public int QueryFillsAsync(string InUserID, string InOrderID, Action<CmdAns, List<CmdFillInfo>> action)
        {
            // Fills are read synchronously into ls, and res decides whether the callback runs.
            // When res is 0, each fill is converted and the list is passed to action through
            // BeginInvoke with a default CmdAns, so this method returns before action runs. On any
            // other result action is never called, and the method still returns 0.
            List<CSHSFill> ls = new List<CSHSFill>();
            int res = csCmdApi.QryFills(InUserID, InOrderID, ls);

            CmdAns ans = new CmdAns();
            if (res == 0)
            {
                List<CmdFillInfo> objls = new List<CmdFillInfo>();
                foreach (CSHSFill fill in ls)
                {
                    objls.Add(TradeCmdConverter.ToFillInfo(fill));
                }

                action.BeginInvoke(ans, objls, null, null);
            }
            return 0;
        }

        /// <summary>
        /// 修改对冲策略腿挂单价
        /// </summary>
        public int ModifyLegOrderPrice(string InUserID, ModifyCmdLegOrder obj, int nRequestID)
        {
            // The leg order is identified by CmdId, ChildCmdId, SessionNo and EntrustRef, and
            // Amount and Price are its new values. The return value is the API's own result.
            CSHSModifyOrderPrice field = new CSHSModifyOrderPrice()
            {

                Amount = obj.Amount,              
                CmdId = obj.CmdId,
                ChildCmdId = obj.ChildCmdId,
                SessionNo = obj.SessionNo,
                EntrustRef = obj.EntrustRef,
                Price = obj.Price,
            };
            return csCmdApi.ModifyOrderPrice(InUserID, field);
        }


        public int SetTradingTimes(List<CSSTSetTradingTime> obj)
        {
            // Each begin and end pair is copied in input order into a new list. An empty input
            // sends an empty list.
            List<CSSTSetTradingTimeField> field = new List<CSSTSetTradingTimeField>();
            foreach(CSSTSetTradingTime tte in obj)
            {
                CSSTSetTradingTimeField item = new CSSTSetTradingTimeField
                {
                    BeginTime = tte.BeginTime,
                    EndTime = tte.EndTime,
                };
                field.Add(item);
            }
            return csCmdApi.SetTradingTime(field);
        }


        #endregion

        #region 交易指令行情灌数相关

        /// <summary>
        /// Copies a quote snapshot field by field and calls OnRtnMarketData on the market-data
        /// adapter's _cSCMDSpi directly. The snapshot does not go through csCmdApi.
        /// </summary>
        public void PushMarketSnapshot(RspQryHQSnapshot data)
        {
            CSHSMarketSnapshot field = new CSHSMarketSnapshot();
            field.InstrumentID = data.Code;
            field.ExchangeID = data.ExchangeType;
            field.LastPrice = data.LastPx;
            field.PreSettlementPrice = data.PrevSettlement;
            field.PreClosePrice = data.PreClosePx;
            field.OpenPrice = data.OpenPx;
            field.HighestPrice = data.HighPx;
            field.LowestPrice = data.LowPx;
            field.TradeVolume = data.BusinessAmount;
            field.TradeBalance = data.BusinessBalance;
            field.OpenInterest = data.HoldAmount;
            field.ClosePrice = data.ClosePx;
            field.SettlementPrice = data.Settlement;
            field.UpperLimitPrice = data.UpPx;
            field.LowerLimitPrice = data.DownPx;
            field.PreDelta = data.PreDelta;
            field.CurrDelta = data.CurrDelta;
            field.TickSize = data.TickSize;
            field.UpdateTime = data.UpdateTime;
            // Only the first book level is mapped: buy price and amount become bid level 1, and
            // sale price and amount become ask level 1.
            field.BidPrice1 = data.BuyPx;
            field.BidVolume1= data.BuyAmount;
            field.AskPrice1 = data.SalePx;
            field.AskVolume1 = data.SaleAmount;
            field.AveragePrice = data.AvgPx;
            field.PreOpenInterest = data.PreOpenInterest;
            field.MinLimitedAmount = data.MinLimitedAmount;

            cmdMdAdapter._cSCMDSpi.OnRtnMarketData(field);
        }

        #endregion
    }
}
