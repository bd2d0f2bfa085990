/*
 * Bridges the application's command requests to a CSCMDApi instance, using a spi handler, a
 * database adapter, a trade adapter and a market-data adapter that it owns. InitializeSession
 * configures the API, registers the handler and adapters, starts both adapters and seeds exchange
 * status. The request methods then copy caller data into API request fields and forward them. Most
 * request methods return 0 whatever the API reports; ActionCmd, ModifyOrderPrice and
 * SetTradingTime return the API's own result. PushMarketSnapshot feeds quotes straight into the
 * market-data adapter's spi.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CMDBridge;
using CmdContracts;
using DbAdapterLib;
using FillMapping;
using MdAdapterLib;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using SpiLib;
using TradeAdapterLib;

namespace CmdBridge
{
    class CmdTradeGateway : ICmdRequestHandler
    {
        /// <summary>
        /// The API that InitializeSession configures and that every request method forwards to.
        /// </summary>
        private readonly CSCMDApi _cSCmdApi;
        private readonly CmdSpiHandler _cSCmdSpi;
        /// <summary>
        /// Registered with the API together with the spi handler, in InitializeSession.
        /// </summary>
        private readonly DbAdapter _ptrAdpter;
        private readonly TradeAdapter _ptrTrdAdapter;
        /// <summary>
        /// Receives exchange statuses during initialisation and the snapshots sent by
        /// PushMarketSnapshot.
        /// </summary>
        private readonly MdAdapter _ptrMdAdapter;

        /// <summary>
        /// Only builds the five objects; nothing is initialised, registered or started until
        /// InitializeSession runs.
        /// </summary>
        public CmdTradeGateway()
        {
            _cSCmdSpi = new CmdSpiHandler();
            _ptrAdpter = new DbAdapter();
            _ptrTrdAdapter = new TradeAdapter();
            _ptrMdAdapter = new MdAdapter();
            _cSCmdApi = new CSCMDApi();
        }
        
        /// <summary>
        /// Steps run in this order: Init, RegisterSpi, RegisterAdapter, start both adapters, then
        /// push exchange statuses. Always returns 0.
        /// </summary>
        public int InitializeSession(int tradingDay)
        {
            DateTime outTime;
            // With no exchange time known, the local clock is shifted by the NTP offset in ticks;
            // otherwise the first entry's LastTime is used.
            if (PublicDataService.GetInstance().ExchangeTimeInfoList.Count == 0)
            {
                long timeDiff = NTPTimeHelper.GetNtpDiffTime();
                outTime = DateTime.Now.AddTicks(timeDiff);
            }
            else
            {
                outTime = PublicDataService.GetInstance().ExchangeTimeInfoList.FirstOrDefault().LastTime;
            }

            var param = new CSHSInitCmdField();
            param.CmdFrameType = (sbyte)'1';
            param.TradingDay = tradingDay;
            // The time is packed as an HHmmss integer, so 09:30:05 gives "093005", which parses to
            // 93005.
            param.ExchangeTime = Convert.ToInt32(outTime.ToString("HHmmss"));
            _cSCmdApi.Init(param);

            _cSCmdApi.RegisterSpi(_cSCmdSpi, _ptrAdpter);

            _cSCmdApi.RegisterAdapter(_ptrTrdAdapter, _ptrMdAdapter);
            _ptrTrdAdapter.Start();
            _ptrMdAdapter.Start();

            // The outer dictionary maps to inner dictionaries of code info, and each inner value
            // becomes one status sent to the market-data adapter.
            foreach (var keyValuePair in PublicDataService.GetInstance().CodeTypeInfoDic)
            {
                foreach (var keyValPair in keyValuePair.Value)
                {
                    var tmp = new RspExchangeStatus()
                    {
                        ExchangeType = keyValPair.Value.ExchangeType,
                        CodeType = keyValPair.Value.CodeType,
                        Code = keyValPair.Value.Code,
                        EnTradeFlag = keyValPair.Value.EnTradeFlag,
                    };
                    _ptrMdAdapter.SetExchangeStatus(tmp);
                }
            }
            
            return 0;
        }

        /// <summary>
        /// Returns 0 even though the result of ReqCmdInsert is ignored.
        /// </summary>
        public int InsertCmd(string userId, TradeCmdParam param, bool cmdTimerFlag, int iRequestID)
        {
            //制造子腿委托
            var CmdInserField = new CSSTReqCmdInsertField();
            CmdInserField.UserID = userId;
            CmdInserField.StrategyID = param.StrategyKey;
            // Trade address, operator and account are always sent as empty strings.
            CmdInserField.TradeAddress = "";
            CmdInserField.OperatorID = "";
            CmdInserField.AccountID = "";
            CmdInserField.ExchangeID = param.ExchangeType;
            CmdInserField.InstrumentID = param.EntrustCode;
            CmdInserField.Direction = (sbyte)param.EntrustBs;
            // The amount is cast to int before it is sent.
            CmdInserField.OrderVolume = (int)param.EntrustAmount;
            CmdInserField.OrderPrice = param.EntrustPrice;
            CmdInserField.TraderId = param.TraderId;
            CmdInserField.ProdAccount = param.ProdAccount;
            CmdInserField.CombiNo = param.CombiNo;
            CmdInserField.Remarks = param.Remark;
            // The extra bytes are copied only when the length is positive and the array exists;
            // otherwise an empty extra parameter (length 0, null pointer) is set.
            if (param.ExtraParamLen > 0 && param.ExtraParam != null)
            {
                unsafe
                {
                    // Pinning keeps the array from moving while the native copy reads through the
                    // pointer.
                    fixed (byte* buff = param.ExtraParam)
                    {
                        CmdInserField.SetExtraParamByCopy(param.ExtraParamLen, buff);
                    }
                }
            }
            else
            {
                CmdInserField.SetExtraParamByCopy(0, null);
            }

            _cSCmdApi.ReqCmdInsert(CmdInserField, cmdTimerFlag, iRequestID);

            return 0;
        }

        /// <summary>
        /// Modifies an existing command identified by cmdId with a new volume, price, remark and
        /// extra bytes, and returns the API's result.
        /// </summary>
        public int ActionCmd(string userId, string cmdId, TradeCmdParam param, int iRequestID)
        {
            //制造子腿委托
            var CmdActionField = new CSSTReqCmdActionField();
            CmdActionField.UserID = userId;
            CmdActionField.StrategyID = param.StrategyKey;
            CmdActionField.TradeAddress = "";
            CmdActionField.OperatorID = "";
            CmdActionField.AccountID = "";
            CmdActionField.CmdID = cmdId;
            CmdActionField.OrderVolume = (int)param.EntrustAmount;
            CmdActionField.OrderPrice = param.EntrustPrice;
            if (param.ExtraParamLen > 0 && param.ExtraParam != null)
            {
                unsafe
                {
                    fixed (byte* buff = param.ExtraParam)
                    {
                        CmdActionField.SetExtraParamByCopy(param.ExtraParamLen, buff);
                    }
                }
            }
            else
            {
                CmdActionField.SetExtraParamByCopy(0, null);
            }

            CmdActionField.Remarks = param.Remark;

            return _cSCmdApi.ReqCmdAction(CmdActionField, iRequestID);
        }

        /// <summary>
        /// Queries the user's commands, passing the caller's position string and request count
        /// through unchanged. The strategy and command filters are empty and the request id is
        /// fixed at 0.
        /// </summary>
        public int QueryCmd(string userId, string strPosition, int reqNum)
        {
            var reqQryCmdField = new CSSTReqQryCmdField();
            reqQryCmdField.UserID = userId;
            reqQryCmdField.StrategyID = "";
            reqQryCmdField.TradeAddress = "";
            reqQryCmdField.OperatorID = "";
            reqQryCmdField.AccountID = "";
            reqQryCmdField.CmdID = "";
            reqQryCmdField.ReqNum = reqNum;
            reqQryCmdField.PositionStr = strPosition;
            _cSCmdApi.ReqQryCmd(reqQryCmdField, 0);

            return 0;
        }

        /// <summary>
        /// Sends a status action with run status '0'. The same request type is used by ResumeCmd,
        /// TerminateCmd and AbortCmd, which differ only in this value.
        /// </summary>
        public int SuspendCmd(string userId, string cmdId, int iRequestID)
        {
            var cmdstatusField = new CSSTReqCmdStatusActionField();
            cmdstatusField.UserID = userId;
            cmdstatusField.TradeAddress = "";
            cmdstatusField.OperatorID = "";
            cmdstatusField.AccountID = "";
            cmdstatusField.CmdID = cmdId;
            cmdstatusField.CmdRunStatus = '0';

            _cSCmdApi.ReqCmdStatusAction(cmdstatusField, iRequestID);

            return 0;
        }
        /// <summary>
        /// Sends run status '1' for the given command.
        /// </summary>
        public int ResumeCmd(string userId, string cmdId, int iRequestID)
        {
            var cmdstatusField = new CSSTReqCmdStatusActionField();
            cmdstatusField.UserID = userId;
            cmdstatusField.TradeAddress = "";
            cmdstatusField.OperatorID = "";
            cmdstatusField.AccountID = "";
            cmdstatusField.CmdID = cmdId;
            cmdstatusField.CmdRunStatus = '1';

            _cSCmdApi.ReqCmdStatusAction(cmdstatusField, iRequestID);

            return 0;
        }

        /// <summary>
        /// Sends run status '2' for the given command.
        /// </summary>
        public int TerminateCmd(string userId, string cmdId, int iRequestID)
        {
            var cmdstatusField = new CSSTReqCmdStatusActionField();
            cmdstatusField.UserID = userId;
            cmdstatusField.TradeAddress = "";
            cmdstatusField.OperatorID = "";
            cmdstatusField.AccountID = "";
            cmdstatusField.CmdID = cmdId;
            cmdstatusField.CmdRunStatus = '2';

            _cSCmdApi.ReqCmdStatusAction(cmdstatusField, iRequestID);

            return 0;
        }

        /// <summary>
        /// Sends run status '2' for the given command.
        /// </summary>
        public int AbortCmd(string userId, string cmdId, int iRequestID)
        {
            var cmdstatusField = new CSSTReqCmdStatusActionField();
            cmdstatusField.UserID = userId;
            cmdstatusField.TradeAddress = "";
            cmdstatusField.OperatorID = "";
            cmdstatusField.AccountID = "";
            cmdstatusField.CmdID = cmdId;
            cmdstatusField.CmdRunStatus = '2';

            _cSCmdApi.ReqCmdStatusAction(cmdstatusField, iRequestID);

            return 0;
        }

        /// <summary>
        /// Queries the orders of one command. It uses the same position and count parameters as
        /// QueryCmd, and the request id is fixed at 0.
        /// </summary>
        public int QueryCmdOrder(string userId, string cmdId, string strPosition, int reqNum)
        {

            var QryCmdOrderField = new CSSTReqQryCmdOrderField();
            QryCmdOrderField.UserID = userId;
            QryCmdOrderField.StrategyID = "";
            QryCmdOrderField.TradeAddress = "";
            QryCmdOrderField.OperatorID = "";
            QryCmdOrderField.AccountID = "";
            QryCmdOrderField.CmdID = cmdId;
            QryCmdOrderField.ReqNum = reqNum;
            QryCmdOrderField.PositionStr = strPosition;
            _cSCmdApi.ReqQryCmdOrder(QryCmdOrderField, 0);

            return 0;
        }

        /// <summary>
        /// Fills are read synchronously into a list and then mapped one by one. The callback runs
        /// only when QryFills returns 0. It receives a freshly constructed CmdAns and is started
        /// with BeginInvoke, so it runs asynchronously. The method itself always returns 0.
        /// </summary>
        public int QueryFills(string userId, string cmdId, Action<CmdAns, List<CmdFillInfo>> cb)
        {
            var CSFills = new List<CSHSFill>();
            var result = _cSCmdApi.QryFills(userId, cmdId, CSFills);
            var ans = new CmdAns();
            if (result == 0)
            {
                var ansFills = new List<CmdFillInfo>();
                foreach (var fill in CSFills)
                {
                    ansFills.Add(FillMapper.MapFill(fill));
                }

                cb.BeginInvoke(ans, ansFills, null, null);
            }

            return 0;
        }

        /// <summary>
        /// Copies the leg order's identifiers, amount and price into the API's modify structure and
        /// returns the API result.
        /// </summary>
        public int ModifyOrderPrice(string userId, ModifyCmdLegOrder cmdLegOrder, int iRequestID)
        {
            var modify = new CSHSModifyOrderPrice();
            modify.Amount = cmdLegOrder.Amount;
            modify.CmdId = cmdLegOrder.CmdId;
            modify.ChildCmdId = cmdLegOrder.ChildCmdId;
            modify.SessionNo = cmdLegOrder.SessionNo;
            modify.EntrustRef = cmdLegOrder.EntrustRef;
            modify.Price = cmdLegOrder.Price;
            return _cSCmdApi.ModifyOrderPrice(userId, modify);
        }

        public int SetTradingTime(List<CSSTSetTradingTimeField> optionTradingTimeFields)
        {
            return _cSCmdApi.SetTradingTime(optionTradingTimeFields);
        }

        /// <summary>
        /// Maps an HQ snapshot to the API's market snapshot and hands it straight to the
        /// market-data adapter's spi, as if the adapter had received it. Only the first bid and ask
        /// levels are carried over.
        /// </summary>
        public void PushMarketSnapshot(RspQryHQSnapshot field)
        {
            var item = new CSHSMarketSnapshot();
            item.InstrumentID = field.Code;
            item.ExchangeID = field.ExchangeType;
            item.LastPrice = field.LastPx;
            item.PreSettlementPrice = field.PrevSettlement;
            item.PreClosePrice = field.PreClosePx;
            item.OpenPrice = field.OpenPx;
            item.HighestPrice = field.HighPx;
            item.LowestPrice = field.LowPx;
            item.TradeVolume = field.BusinessAmount;
            item.TradeBalance = field.BusinessBalance;
            item.OpenInterest = field.HoldAmount;
            item.ClosePrice = field.ClosePx;
            item.SettlementPrice = field.Settlement;
            item.UpperLimitPrice = field.UpPx;
            item.LowerLimitPrice = field.DownPx;
            item.PreDelta = field.PreDelta;
            item.CurrDelta = field.CurrDelta;
            item.TickSize = field.TickSize;
            item.UpdateTime = field.UpdateTime;
            item.BidPrice1 = field.BuyPx;
            item.BidVolume1 = field.BuyAmount;
            item.AskPrice1 = field.SalePx;
            item.AskVolume1 = field.SaleAmount;
            item.AveragePrice = field.AvgPx;
            item.PreOpenInterest = field.PreOpenInterest;
            item.MinLimitedAmount = field.MinLimitedAmount;
            _ptrMdAdapter._markertSpi.OnRtnMarketData(item);
        }
    }
}
