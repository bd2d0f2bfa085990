/*
 * Converts trade-command requests, status changes and market snapshots into CSCMDApi field
 * structures and forwards them, while the two query methods are answered from the
 * LocalOverAdptDBImpl store instead. InitializeSession first prepares that store for the trading
 * day. It then initialises the API with the date, exchange time and last stored command sequence,
 * registers the SPI handler and both adapters, starts their subscriptions and pushes the current
 * exchange statuses and risk warnings into the market-data adapter. Each order, action, restore
 * and status method builds one request field and hands it to the API, passing variable-length byte
 * parameters by pointer while the array is pinned. PushMarketSnapshot skips the API and feeds the
 * market-data adapter's SPI directly, and every method works through the four objects made in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using Prironor.Common.Utilities;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services.Interface;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Business.Cmd;
using CLRStrategyFrame;
using Trading.Adapters;

namespace Trading.CmdBridge
{
    /// <summary>
    /// 交易接口SPI
    /// </summary>
    internal class StrategyCmdBridge : StrategyBase
    {
        /// <summary>
        /// Single API instance shared by every request method. The SPI handler is built around it,
        /// and InitializeSession initialises it and registers the handler and adapters on it.
        /// </summary>
        private CSCMDApi m_CSCmdApi;
        /// <summary>
        /// Callback handler constructed with a reference to m_CSCmdApi. It is attached to the API
        /// only by RegisterSpi in InitializeSession.
        /// </summary>
        private CmdSpiHandler m_CmdSpiEvent;
        /// <summary>
        /// Trade adapter handed to the API in RegisterAdapter. Its notifications are subscribed
        /// only after registration.
        /// </summary>
        private CMDTradeAdapterSpiImpl m_CSCmdAdapterSpiImpl;
        /// <summary>
        /// Market-data adapter. Besides being registered with the API, it receives the exchange
        /// statuses, risk warnings and snapshots that this class pushes into it directly.
        /// </summary>
        private MarketDataAdapter m_CSCmdMdAdapterSpiImpl;


        /// <summary>
        /// Only creates the objects. Nothing is initialised, registered or subscribed here; that
        /// all happens in InitializeSession.
        /// </summary>
        public StrategyCmdBridge()
        {
            // The API is created first because the SPI handler on the next line needs the
            // instance.
            m_CSCmdApi = new CSCMDApi();
            m_CmdSpiEvent = new CmdSpiHandler(m_CSCmdApi);
            m_CSCmdAdapterSpiImpl = new CMDTradeAdapterSpiImpl();
            m_CSCmdMdAdapterSpiImpl = new MarketDataAdapter();
        }

        /// <summary>
        /// 初始化交易服务
        /// </summary>
        /// <param name="lTradingdate">轧差日</param>
        public int InitializeSession(int lTradingdate)
        {
            //设置交易日期
            LocalOverAdptDBImpl.GetInstance().InitDate(lTradingdate);
            //交易命令交换数据重置
            LocalOverAdptDBImpl.GetInstance().RestartDataReset();
            //交易所时间获取
            DateTime dt;
            // With no exchange time cached, the local clock is corrected by the NTP offset in
            // ticks. Otherwise the first cached entry's LastTime is used; the Count check keeps
            // FirstOrDefault from returning null there.
            if (PublicDataService.GetInstance().ExchangeTimeInfoList.Count == 0)
            {
                long difftime = NTPTimeHelper.GetNtpDiffTime();
                dt = DateTime.Now.AddTicks(difftime);
            }
            else
            {
                dt = PublicDataService.GetInstance().ExchangeTimeInfoList.FirstOrDefault().LastTime;
            }
            CSHSInitCmdField initCmdField = new CSHSInitCmdField();
            initCmdField.CmdFrameType = (sbyte)'1';
            initCmdField.TradingDay = lTradingdate;
            // The time is packed as an HHmmss integer, so 09:30:05 becomes the string "093005",
            // which converts to 93005. The date part of dt is dropped.
            initCmdField.ExchangeTime = Convert.ToInt32(dt.ToString("HHmmss"));
            // Seeds MaxSerialID with the last command sequence stored for this trading day, read
            // after RestartDataReset has run on the store.
            initCmdField.MaxSerialID = LocalOverAdptDBImpl.GetInstance().GetLastCmdSequence(lTradingdate);

            // Init runs before RegisterSpi and RegisterAdapter, and subscriptions start only once
            // both adapters are registered.
            m_CSCmdApi.Init(initCmdField);
            m_CSCmdApi.RegisterSpi(m_CmdSpiEvent);
            m_CSCmdApi.RegisterAdapter(m_CSCmdAdapterSpiImpl,m_CSCmdMdAdapterSpiImpl);

            m_CSCmdAdapterSpiImpl.SubscribeNotifications();
            m_CSCmdMdAdapterSpiImpl.SubscribMarketReponse();

            //交易所状态推送
            foreach (KeyValuePair<string, ConcurrentDictionary<string, RspExchangeStatus>> _codeTypeDataDic in PublicDataService.GetInstance().CodeTypeInfoDic)
            {
                // Each stored status is copied into a new RspExchangeStatus with only
                // ExchangeType, CodeType, Code and EnTradeFlag set. Any other members of the new
                // object keep their defaults.
                foreach (KeyValuePair<string, RspExchangeStatus> _codeDataDic in _codeTypeDataDic.Value)
                {
                    RspExchangeStatus _exchangeStatus = new RspExchangeStatus();
                    _exchangeStatus.ExchangeType = _codeDataDic.Value.ExchangeType;
                    _exchangeStatus.CodeType = _codeDataDic.Value.CodeType;
                    _exchangeStatus.Code = _codeDataDic.Value.Code;
                    _exchangeStatus.EnTradeFlag = _codeDataDic.Value.EnTradeFlag;
                    m_CSCmdMdAdapterSpiImpl.OnExchangeStatus(_exchangeStatus, false);
                }
            }
            //风险警示信息推送
            List<RspRiskWarnningInfo> _riskWarnningList = ClientService.GetInstance().GetRiskWarnning();
            // Every warning returned is pushed one by one. An empty list pushes nothing.
            if (_riskWarnningList.Count > 0)
            {
                foreach (RspRiskWarnningInfo _rspInfo in _riskWarnningList)
                {
                    m_CSCmdMdAdapterSpiImpl.OnRiskWarnninginfo(_rspInfo, false);
                }
            }

            // Returns 0 once all the steps complete. No result from Init or the registration calls
            // is passed back.
            return 0;
        }

        /// <summary>
        /// 报单
        /// </summary>
        /// <param name="userID">预约阶段的策略名称</param>
        /// <param name="cmdParam">交易命令参数</param>
        /// <param name="bIsSortAPI">是否排序接口</param>
        /// <param name="operatorNo">操作员编号</param>
        /// <returns></returns>
        public unsafe int InsertOrder(string userID, TradeCmdParam cmdParam, bool bIsSortAPI, int operatorNo)
        {
            // Builds a complete new-order request from cmdParam. Identity, account, instrument,
            // side, offset, hedge, volume, price, strategy and trigger fields are copied straight
            // across; the enum-like values are narrowed to sbyte and the amount to int.
            CSSTReqCmdInsertField cmdInsertField = new CSSTReqCmdInsertField();
            cmdInsertField.UserID = userID;
            cmdInsertField.MTSystemID = cmdParam.MTSystemID;
            cmdInsertField.MTBrokerID = cmdParam.MTBrokerID;
            cmdInsertField.OperatorID = cmdParam.OperatorID;
            cmdInsertField.Password = cmdParam.Password;
            cmdInsertField.AccountID = cmdParam.AccountID;
            cmdInsertField.ExchangeID = cmdParam.ExchangeType;
            cmdInsertField.ProductID = cmdParam.ProductID;
            cmdInsertField.InstrumentID = cmdParam.EntrustCode;
            cmdInsertField.Direction = (sbyte)cmdParam.EntrustBs;
            cmdInsertField.OffsetFlag = (sbyte)cmdParam.EntrustKp;
            cmdInsertField.HedgeType = (sbyte)cmdParam.HedgeType;
            cmdInsertField.OrderVolume = (int)cmdParam.EntrustAmount;
            cmdInsertField.OrderPrice = cmdParam.EntrustPrice;
            cmdInsertField.TraderId = cmdParam.TraderId;
            cmdInsertField.ProdAccount = cmdParam.ProdAccount;
            cmdInsertField.CombiNo = cmdParam.CombiNo;
            cmdInsertField.Remarks = cmdParam.Remark;
            cmdInsertField.ExecuteID = cmdParam.ExecuteID;
            cmdInsertField.StrategyKey = cmdParam.StrategyKey;
            cmdInsertField.StrategyInfo = cmdParam.StrategyInfo;
            // The buffer is passed only when its length is positive and the array exists. In every
            // other case the field is explicitly set to a length of 0 and a null pointer.
            if (cmdParam.ExtraParamLen > 0 && cmdParam.ExtraParam != null)
            {
                // fixed pins the array so the pointer stays valid for the call inside this block.
                // The pointer must not be used once the block exits.
                fixed (byte* extraParamBuffer = cmdParam.ExtraParam)
                {
                    cmdInsertField.SetExtraParamByCopy(cmdParam.ExtraParamLen, extraParamBuffer);
                }
            }
            else
            {
                cmdInsertField.SetExtraParamByCopy(0, null);
            }
            cmdInsertField.TriggerID = cmdParam.TriggerID;
            // Trigger extra data follows the same rule as ExtraParam: a positive length and a
            // non-null array, otherwise (0, null).
            if (cmdParam.TriggerExtraParamLen > 0 && cmdParam.TriggerExtraParam != null)
            {
                fixed (byte* triggerParamBuffer = cmdParam.TriggerExtraParam)
                {
                    cmdInsertField.SetTriggerExtraParamByCopy(cmdParam.TriggerExtraParamLen, triggerParamBuffer);
                }
            }
            else
            {
                cmdInsertField.SetTriggerExtraParamByCopy(0, null);
            }


            // The return value of ReqCmdInsert is not passed on. The method returns 0 once the
            // call completes.
            m_CSCmdApi.ReqCmdInsert(cmdInsertField, bIsSortAPI, operatorNo);

            return 0;
        }

        /// <summary>
        /// 交易命令操作
        /// </summary>
        /// <param name="userID">预约阶段的策略名称</param>
        /// <param name="cmdID">交易命令ID</param>
        /// <param name="cmdParam">交易命令参数</param>
        /// <param name="operatorNo">操作员编号</param>
        /// <returns></returns>
        public unsafe int SendOrderAction(string userID, string cmdID, TradeCmdParam cmdParam, int operatorNo)
        {
            // Unlike InsertOrder, this request names no exchange, instrument, direction or offset.
            // It identifies its target by cmdID and carries only the volume, price, trigger,
            // strategy and extra data to apply.
            CSSTReqCmdActionField cmdActionField = new CSSTReqCmdActionField();
            cmdActionField.UserID = userID;
            cmdActionField.MTSystemID = cmdParam.MTSystemID;
            cmdActionField.MTBrokerID = cmdParam.MTBrokerID;
            cmdActionField.OperatorID = cmdParam.OperatorID;
            cmdActionField.Password = cmdParam.Password;
            cmdActionField.AccountID = cmdParam.AccountID;
            cmdActionField.CmdID = cmdID;
            cmdActionField.OrderVolume = (int)cmdParam.EntrustAmount;
            cmdActionField.OrderPrice = cmdParam.EntrustPrice;
            cmdActionField.TriggerID = cmdParam.TriggerID;
            cmdActionField.ExecuteID = cmdParam.ExecuteID;
            cmdActionField.StrategyKey = cmdParam.StrategyKey;
            cmdActionField.StrategyInfo = cmdParam.StrategyInfo;
            // Same pinning rule as in InsertOrder: the buffer is used only when its length is
            // positive and the array is non-null, otherwise (0, null).
            if (cmdParam.ExtraParamLen > 0 && cmdParam.ExtraParam != null)
            {
                fixed (byte* extraParamBuffer = cmdParam.ExtraParam)
                {
                    cmdActionField.SetExtraParamByCopy(cmdParam.ExtraParamLen, extraParamBuffer);
                }
            }
            else
            {
                cmdActionField.SetExtraParamByCopy(0, null);
            }
            cmdActionField.TriggerID = cmdParam.TriggerID;
            if (cmdParam.TriggerExtraParamLen > 0 && cmdParam.TriggerExtraParam != null)
            {
                fixed (byte* triggerParamBuffer = cmdParam.TriggerExtraParam)
                {
                    cmdActionField.SetTriggerExtraParamByCopy(cmdParam.TriggerExtraParamLen, triggerParamBuffer);
                }
            }
            else
            {
                cmdActionField.SetTriggerExtraParamByCopy(0, null);
            }
            cmdActionField.Remarks = cmdParam.Remark;

            // Unlike InsertOrder, this method returns the API's result directly.
            return m_CSCmdApi.ReqCmdAction(cmdActionField, operatorNo);
        }


        /// <summary>
        /// 重启后补全报价命令
        /// </summary>
        /// <param name="userID">预约阶段的策略名称</param>
        /// <param name="cmd">交易命令</param>
        /// <param name="bIsSortAPI">是否排序接口</param>
        /// <param name="operatorNo">操作员编号</param>
        /// <returns></returns>
        public unsafe int RestoreCmd(string userID, TradeCmd cmd, bool bIsSortAPI, int operatorNo)
        {
            // Rebuilds a full command record from a stored TradeCmd, including its existing CmdId
            // and its order date, order time and update time. New orders from InsertOrder carry
            // none of these.
            CSSTCmdField cmdField = new CSSTCmdField();
            cmdField.CmdID = cmd.CmdId;
            //请求
            cmdField.UserID = userID;
            cmdField.MTSystemID = cmd.MTSystemID;
            cmdField.MTBrokerID = cmd.MTBrokerID;
            cmdField.OperatorID = cmd.OperatorID;
            cmdField.Password = cmd.Password;
            cmdField.AccountID = cmd.AccountID;
            cmdField.ExchangeID = cmd.ExchangeType;
            cmdField.ProductID = cmd.ProductID;
            cmdField.InstrumentID = cmd.EntrustCode;
            cmdField.Direction = (sbyte)cmd.EntrustBs;
            cmdField.OffsetFlag = (sbyte)cmd.EntrustKp;
            cmdField.HedgeType = (sbyte)cmd.HedgeType;
            cmdField.OrderVolume = (int)cmd.EntrustAmount;
            cmdField.OrderPrice = cmd.EntrustPrice;
            cmdField.TraderId = cmd.TraderId;
            cmdField.ProdAccount = cmd.ProdAccount;
            cmdField.CombiNo = cmd.CombiNo;
            cmdField.Remarks = cmd.Remark;
            cmdField.ExecuteID = cmd.ExecuteID;
            cmdField.StrategyKey = cmd.StrategyKey;
            cmdField.StrategyInfo = cmd.StrategyInfo;
            cmdField.OrderDate = cmd.OrderDate;
            cmdField.OrderTime = cmd.OrderTime;
            cmdField.UpdateTime = cmd.UpdateTime;
            // Each of the three byte buffers is passed only when its length is positive and the
            // array is non-null. Otherwise it is set to (0, null).
            if (cmd.ExtraParamLen > 0 && cmd.ExtraParam != null)
            {
                fixed (byte* extraParamBuffer = cmd.ExtraParam)
                {
                    cmdField.SetExtraParamByCopy(cmd.ExtraParamLen, extraParamBuffer);
                }
            }
            else
            {
                cmdField.SetExtraParamByCopy(0, null);
            }
            cmdField.TriggerID = cmd.TriggerID;
            if (cmd.TriggerExtraParamLen > 0 && cmd.TriggerExtraParam != null)
            {
                fixed (byte* triggerParamBuffer = cmd.TriggerExtraParam)
                {
                    cmdField.SetTriggerExtraParamByCopy(cmd.TriggerExtraParamLen, triggerParamBuffer);
                }
            }
            else
            {
                cmdField.SetTriggerExtraParamByCopy(0, null);
            }

            // The message extra data is specific to the restore path; the insert and action
            // requests have no such field.
            if (cmd.MessageExtraParamLen > 0 && cmd.MessageExtraParam != null)
            {
                fixed (byte* messageParamBuffer = cmd.MessageExtraParam)
                {
                    cmdField.SetMessageExtraParamByCopy(cmd.MessageExtraParamLen, messageParamBuffer);
                }
            }
            else
            {
                cmdField.SetMessageExtraParamByCopy(0, null);
            }

            // The result of ReqCmdRestore is not passed on; the method returns 0.
            m_CSCmdApi.ReqCmdRestore(cmdField, bIsSortAPI, operatorNo);

            return 0;
        }

        /// <summary>
        /// 查询交易命令
        /// </summary>
        /// <param name="userID">预约阶段的策略名称</param>
        /// <param name="combiNo">组合编号</param>
        /// <param name="operatorNo">操作员编号</param>
        /// <returns></returns>
        public int QueryTradeCmd(string userID, string combiNo, int operatorNo)
        {
            // Answered from the local store using combiNo and operatorNo. userID is not used in
            // the lookup.
            return LocalOverAdptDBImpl.GetInstance().QryTradeCmd(combiNo, operatorNo);
        }

        /// <summary>
        /// 交易命令执行中
        /// </summary>
        /// <param name="userID">预约阶段的策略名称</param>
        /// <param name="cmdID">交易命令ID</param>
        /// <param name="operatorNo">操作员编号</param>
        /// <returns></returns>
        public int StartCmd(string userID, string cmdID, int operatorNo)
        {
            // Status requests fill only UserID, AccountID (also set to userID), CmdID and
            // CmdRunStatus. The system, broker, operator and password fields are set to empty
            // strings.
            CSSTReqCmdStatusActionField cmdStatusActionField = new CSSTReqCmdStatusActionField();
            cmdStatusActionField.UserID = userID;
            cmdStatusActionField.MTSystemID = "";
            cmdStatusActionField.MTBrokerID = "";
            cmdStatusActionField.OperatorID = "";
            cmdStatusActionField.Password = "";
            cmdStatusActionField.AccountID = userID;
            cmdStatusActionField.CmdID = cmdID;
            // StartCmd sends run status '0', while PauseCmd sends '1' and StopCmd sends '2'.
            cmdStatusActionField.CmdRunStatus = (sbyte)'0';
            m_CSCmdApi.ReqCmdStatusAction(cmdStatusActionField, operatorNo);

            return 0;
        }

        /// <summary>
        /// 交易命令暂停
        /// </summary>
        /// <param name="userID">预约阶段的策略名称</param>
        /// <param name="cmdID">交易命令ID</param>
        /// <param name="operatorNo">操作员编号</param>
        /// <returns></returns>
        public int PauseCmd(string userID, string cmdID, int operatorNo)
        {
            CSSTReqCmdStatusActionField cmdStatusActionField = new CSSTReqCmdStatusActionField();
            cmdStatusActionField.UserID = userID;
            cmdStatusActionField.MTSystemID = "";
            cmdStatusActionField.MTBrokerID = "";
            cmdStatusActionField.OperatorID = "";
            cmdStatusActionField.Password = "";
            cmdStatusActionField.AccountID = userID;
            cmdStatusActionField.CmdID = cmdID;
            // Differs from StartCmd only in the run status character.
            cmdStatusActionField.CmdRunStatus = (sbyte)'1';
            m_CSCmdApi.ReqCmdStatusAction(cmdStatusActionField, operatorNo);

            return 0;
        }

        /// <summary>
        /// 交易命令终止
        /// </summary>
        /// <param name="userID">预约阶段的策略名称</param>
        /// <param name="cmdID">交易命令ID</param>
        /// <param name="operatorNo">操作员编号</param>
        /// <returns></returns>
        public int StopCmd(string userID, string cmdID, int operatorNo)
        {
            CSSTReqCmdStatusActionField cmdStatusActionField = new CSSTReqCmdStatusActionField();
            cmdStatusActionField.UserID = userID;
            cmdStatusActionField.MTSystemID = "";
            cmdStatusActionField.MTBrokerID = "";
            cmdStatusActionField.OperatorID = "";
            cmdStatusActionField.Password = "";
            cmdStatusActionField.AccountID = userID;
            cmdStatusActionField.CmdID = cmdID;
            // Differs from StartCmd only in the run status character.
            cmdStatusActionField.CmdRunStatus = (sbyte)'2';
            m_CSCmdApi.ReqCmdStatusAction(cmdStatusActionField, operatorNo);

            return 0;
        }

        public int CancelCmd(string userID, string cmdID, int operatorNo)
        {
            CSSTReqCmdStatusActionField cmdStatusActionField = new CSSTReqCmdStatusActionField();
            cmdStatusActionField.UserID = userID;
            cmdStatusActionField.MTSystemID = "";
            cmdStatusActionField.MTBrokerID = "";
            cmdStatusActionField.OperatorID = "";
            cmdStatusActionField.Password = "";
            cmdStatusActionField.AccountID = userID;
            cmdStatusActionField.CmdID = cmdID;
            // Sends the same run status '2' as StopCmd, so the request built here is identical to
            // the one StopCmd builds.
            cmdStatusActionField.CmdRunStatus = (sbyte)'2';
            m_CSCmdApi.ReqCmdStatusAction(cmdStatusActionField, operatorNo);

            return 0;
        }

        /// <summary>
        /// 查询报单信息
        /// </summary>
        /// <param name="userID">预约阶段的策略名称</param>
        /// <param name="com_cmd_id">报单引用</param>
        /// <param name="combiNo">组合编号</param>
        /// <param name="operatorNo">操作员编号</param>
        /// <returns></returns>
        public int QueryTradeCmdOrder(string userID, string com_cmd_id, string combiNo, int operatorNo)
        {
            // Answered from the local store by command id and combination number. userID is not
            // used.
            return LocalOverAdptDBImpl.GetInstance().QryTradeCmdOrder(com_cmd_id, combiNo, operatorNo);
        }

        /// <summary>
        /// 修改订单价格（仅断线恢复情况下使用）
        /// </summary>
        /// <param name="userId">预约阶段的策略名称</param>
        /// <param name="childOrder">子订单修改信息</param>
        /// <param name="operatorNo">操作员编号</param>
        /// <returns></returns>
        public int ModifyCmdPrice(string userId, ModifyCmdLegOrder childOrder, int operatorNo)
        {
            // Copies the six leg-order values into the API structure. The API result is returned
            // unchanged.
            CSHSModifyOrderPrice childModify = new CSHSModifyOrderPrice();
            childModify.Amount = childOrder.Amount;
            childModify.CmdId = childOrder.CmdId;
            childModify.ChildCmdId = childOrder.ChildCmdId;
            childModify.SessionNo = childOrder.SessionNo;
            childModify.EntrustRef = childOrder.EntrustRef;
            childModify.Price = childOrder.Price;

            return m_CSCmdApi.ModifyOrderPrice(userId, childModify);
        }

        /// <summary>
        /// 更改交易时间
        /// </summary>
        /// <param name="listCSSTSetTradingTime">交易时间列表</param>
        /// <returns></returns>
        public int SetTradingTimes(List<CSSTSetTradingTime> listCSSTSetTradingTime)
        {
            // Converts each entry into an API field, keeping only its begin and end times and
            // preserving list order. An empty input list produces an empty list for the API.
            List<CSSTSetTradingTimeField> listCSSTSetTradingTimeField = new List<CSSTSetTradingTimeField>();

            foreach (CSSTSetTradingTime singleSetTradingTime in listCSSTSetTradingTime)
            {
                CSSTSetTradingTimeField singleSetTradingTimeField = new CSSTSetTradingTimeField();
                singleSetTradingTimeField.BeginTime = singleSetTradingTime.BeginTime;
                singleSetTradingTimeField.EndTime = singleSetTradingTime.EndTime;

                listCSSTSetTradingTimeField.Add(singleSetTradingTimeField);
            }

            // Returns the API's result for the whole list.
            return m_CSCmdApi.SetTradingTime(listCSSTSetTradingTimeField);
        }

        /// <summary>
        /// Copies a quote snapshot into the API's market-snapshot structure. Code becomes
        /// InstrumentID, and only the first bid and ask levels are filled.
        /// </summary>
        public void PushMarketSnapshot(RspQryHQSnapshot rspQryHQSnapshot)
        {
            CSHSMarketSnapshot marketSnapshot = new CSHSMarketSnapshot();
            marketSnapshot.InstrumentID = rspQryHQSnapshot.Code;
            marketSnapshot.ExchangeID = rspQryHQSnapshot.ExchangeType;
            marketSnapshot.LastPrice = rspQryHQSnapshot.LastPx;
            marketSnapshot.PreSettlementPrice = rspQryHQSnapshot.PrevSettlement;
            marketSnapshot.PreClosePrice = rspQryHQSnapshot.PreClosePx;
            marketSnapshot.OpenPrice = rspQryHQSnapshot.OpenPx;
            marketSnapshot.HighestPrice = rspQryHQSnapshot.HighPx;
            marketSnapshot.LowestPrice = rspQryHQSnapshot.LowPx;
            marketSnapshot.TradeVolume = rspQryHQSnapshot.BusinessAmount;
            marketSnapshot.TradeBalance = rspQryHQSnapshot.BusinessBalance;
            marketSnapshot.OpenInterest = rspQryHQSnapshot.HoldAmount;
            marketSnapshot.ClosePrice = rspQryHQSnapshot.ClosePx;
            marketSnapshot.SettlementPrice = rspQryHQSnapshot.Settlement;
            marketSnapshot.UpperLimitPrice = rspQryHQSnapshot.UpPx;
            marketSnapshot.LowerLimitPrice = rspQryHQSnapshot.DownPx;
            marketSnapshot.PreDelta = rspQryHQSnapshot.PreDelta;
            marketSnapshot.CurrDelta = rspQryHQSnapshot.CurrDelta;
            marketSnapshot.TickSize = rspQryHQSnapshot.TickSize;
            marketSnapshot.UpdateTime = rspQryHQSnapshot.UpdateTime;
            marketSnapshot.BidPrice1 = rspQryHQSnapshot.BuyPx;
            marketSnapshot.BidVolume1 = rspQryHQSnapshot.BuyAmount;
            marketSnapshot.AskPrice1 = rspQryHQSnapshot.SalePx;
            marketSnapshot.AskVolume1 = rspQryHQSnapshot.SaleAmount;
            marketSnapshot.AveragePrice = rspQryHQSnapshot.AvgPx;
            marketSnapshot.PreOpenInterest = rspQryHQSnapshot.PreOpenInterest;
            marketSnapshot.MinLimitedAmount = rspQryHQSnapshot.MinLimitedAmount;

            // Delivered straight to the adapter's MdAdapterSpi, not through m_CSCmdApi. No return
            // value is given to the caller.
            m_CSCmdMdAdapterSpiImpl.MdAdapterSpi.OnRtnMarketData(marketSnapshot);
        }
    }

}
