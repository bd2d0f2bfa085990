/*
 * Bridges the client connection layer to the command service: the constructor subscribes this
 * instance to eight ClientService events, and each handler passes its payload on to a matching
 * CMDService notification. Insert, action, query, return and risk callbacks are forwarded as they
 * arrive. Order records from both the order query reply and the real-time order return are first
 * converted to CmdEntrustInfo by the shared mapper. A connect event sends a new trade command
 * query, so command state is reloaded after each connection.
 */
using System;
using CMDBridge;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services.Interface;

namespace Prironor.Business.Cmd.Services.Impl
{
    public class ServerCmdSpiImpl
    {
        /// <summary>
        /// Each handler is removed before it is added. The removal only drops a delegate bound to
        /// this same instance and method, so handlers of earlier instances stay attached to the
        /// ClientService singleton.
        /// </summary>
        public ServerCmdSpiImpl()
        { 
            ClientService.GetInstance().RspTradeCmdInsertNotify -= OnRspCmdInsert;
            ClientService.GetInstance().RspTradeCmdInsertNotify += OnRspCmdInsert;

            ClientService.GetInstance().RspActionTradeCmdNotify -= OnRspCmdAction;
            ClientService.GetInstance().RspActionTradeCmdNotify += OnRspCmdAction;

            ClientService.GetInstance().RspQryTradeCmdNotify -= OnRspQryTradeCmd;
            ClientService.GetInstance().RspQryTradeCmdNotify += OnRspQryTradeCmd;

            ClientService.GetInstance().RspQryTradeCmdOrderNotify -= OnRspQryTradeCmdOrder;
            ClientService.GetInstance().RspQryTradeCmdOrderNotify += OnRspQryTradeCmdOrder;
            
            ClientService.GetInstance().RtnCmdNotify -= OnRtnCmd;
            ClientService.GetInstance().RtnCmdNotify += OnRtnCmd;

            ClientService.GetInstance().RtnCmdOrderNotify -= OnRtnCmdOrder;
            ClientService.GetInstance().RtnCmdOrderNotify += OnRtnCmdOrder;

            ClientService.GetInstance().RtnCmdRiskNotify -= OnRtnCmdRisk;
            ClientService.GetInstance().RtnCmdRiskNotify += OnRtnCmdRisk;

            ClientService.GetInstance().CmdConnected -= OnCmdConnected;
            ClientService.GetInstance().CmdConnected += OnCmdConnected;

        }

        /// <summary>
        /// The request id and last-reply flag are passed on unchanged, so the receiver can match
        /// replies to its request and detect the final one.
        /// </summary>
        public void OnRspCmdInsert(TradeCmd pTradeCmd, int nRequestID, bool bIsLast)
        {
            CMDService.GetInstance().NtfCreateTradeCmdRsp(pTradeCmd, nRequestID, bIsLast);
        }
        public void OnRspCmdAction(RspActionTradeCmdFeild pActionCmd)
        {
            CMDService.GetInstance().NtfActionTradeCmdRsp(pActionCmd);
        }

        /// <summary>
        /// Query replies arrive one command per call, and each is handed on at once.
        /// </summary>
        public void OnRspQryTradeCmd(TradeCmd pTradeCmd)
        {
            CMDService.GetInstance().SetOnRspQryCmdNotify(pTradeCmd);
        }

        /// <summary>
        /// The order query reply and OnRtnCmdOrder use the same conversion and the same CMDService
        /// call, so downstream code cannot tell which of them produced an entry.
        /// </summary>
        public  void OnRspQryTradeCmdOrder(TradeCmdOrder pTradeCmdOrder)
        {
            CMDService.GetInstance().NtfCmdLegEntrustRsp(TradeCmdOrderToCmdEntrustInfo(pTradeCmdOrder));
        }
        public void OnRtnCmd(TradeCmd pTradeCmd)
        {
            // The error number and message are read from the returned command itself, not passed
            // separately.
            CMDService.GetInstance().NtfCmdRunStatusRsp(pTradeCmd, pTradeCmd.ErrorNo, pTradeCmd.Message);
        }
        /// <summary>
        /// 报单回调
        /// </summary>
        /// <param name="pTradeCmdOrder"></param>
        public  void OnRtnCmdOrder(TradeCmdOrder pTradeCmdOrder)
        {
            CMDService.GetInstance().NtfCmdLegEntrustRsp(TradeCmdOrderToCmdEntrustInfo(pTradeCmdOrder));
        }

        public  void OnRtnCmdRisk(TradeCmd pTradeCmd, char riskType, string riskContent)
        {
            CMDService.GetInstance().NtfCmdRisk(pTradeCmd, riskType, riskContent);
        }
        
        /// <summary>
        /// The connect status argument is not read. Every connect event sends a freshly constructed
        /// query request with no fields set.
        /// </summary>
        public void OnCmdConnected(ConnectStatus info)
        {
            ReqQryTradeCmdFeild pTrdeCmdQry = new ReqQryTradeCmdFeild();
            ClientService.GetInstance().ReqQryTradeCmd(pTrdeCmdQry); 
        }

        /// <summary>
        /// Copies the order fields one-to-one into the entrust record. Only EntrustNo is converted:
        /// a null, empty or whitespace BrokerOrderID becomes 0, and "12345" becomes 12345.
        /// Convert.ToInt32 throws FormatException on non-numeric text and OverflowException beyond
        /// the int range, and the exception escapes the event handler.
        /// </summary>
        private CmdEntrustInfo TradeCmdOrderToCmdEntrustInfo(TradeCmdOrder pTradeCmdOrder)
        {
            return new CmdEntrustInfo
            {
                CmdId = pTradeCmdOrder.CmdID,
                ChildCmdId = pTradeCmdOrder.ChildCmdID,
                EntrustNo = string.IsNullOrWhiteSpace(pTradeCmdOrder.BrokerOrderID) ? 0 : Convert.ToInt32(pTradeCmdOrder.BrokerOrderID),
                SessionNo = pTradeCmdOrder.SessionID,
                EntrustReference = pTradeCmdOrder.OrderRef,
                ConfirmId = pTradeCmdOrder.OrderSysID,
                FundAccount = pTradeCmdOrder.AccountID,
                ExchType = pTradeCmdOrder.ExchangeID,
                Code =pTradeCmdOrder.InstrumentID,
                EntrustBs = pTradeCmdOrder.Direction,
                EntrustPrice = pTradeCmdOrder.OrderPrice,
                EntrustAmount = pTradeCmdOrder.OrderVolume,
                BusinessAmount = pTradeCmdOrder.TradeVolume,
                WithdrawAmount = pTradeCmdOrder.CancelVolume,
                EntrustStatus = pTradeCmdOrder.OrderStatus,
                EntrustTime = pTradeCmdOrder.InsertTime
            };
        }
        
    }
}
