/*
 * Keeps one position-sync trade command per account in the CMD service and steers it as positions
 * change. RegisterTracer asks the service to create an empty command for an account. The create
 * response, filtered to the "SyncCmd" strategy, is queued on _taskQ and stored by account. Sync
 * records the contract's PositionDriver and, while the stored command reports RunStatus '0', sends
 * a modify with the driver's net and target volumes. A run-status report with errorNo 10000 looks
 * up the matching driver and calls its Sync, so each finished round can start the next; Reset
 * stops all stored commands and registers the tracers again.
 */
using HSUCF.WPF.Controls;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Collections.Generic;

namespace Prironor.Plugin.Trade.Model
{
    public class SyncCmdManager
    {
        /// <summary>
        /// Create responses and status-triggered resyncs are handed to this queue instead of being
        /// handled inside the service callbacks.
        /// </summary>
        TaskQueue<TradeCmd> _taskQ;
        //账户-->同步指令 对应关系
        Dictionary<string, TradeCmd> _dicCmd;
        /// <summary>
        /// 账号 + 合约 --->合约驱动
        /// </summary>
        Dictionary<string, PositionDriver> _dicDrivers;
        /// <summary>
        /// Created on the first GetInstance call; the constructor that builds it is where the CMD
        /// service handlers are attached.
        /// </summary>
        static SyncCmdManager _syncCmdManager = null;

        #region 单例模式
        public static SyncCmdManager GetInstance()
        {
            if (_syncCmdManager == null)
            {
                _syncCmdManager = new SyncCmdManager();
            }
            return _syncCmdManager;
        }
        #endregion
        private SyncCmdManager()
        {
            _taskQ = new TaskQueue<TradeCmd>();
            _dicCmd = new Dictionary<string, TradeCmd>();
            _dicDrivers = new Dictionary<string, PositionDriver>();

            // Removing before adding means this instance's handler is never attached twice.
            CMDService.GetInstance().RspCreateTradeCmdNotify -= OnCreateTradeCmdRsp;
            CMDService.GetInstance().RspCreateTradeCmdNotify += OnCreateTradeCmdRsp;

            CMDService.GetInstance().RspActionTradeCmdNotify -= OnActionTradeCmdRsp;
            CMDService.GetInstance().RspActionTradeCmdNotify += OnActionTradeCmdRsp;

            CMDService.GetInstance().RspCmdRiskNotify -= OnCmdCmdRiskRsp;
            CMDService.GetInstance().RspCmdRiskNotify += OnCmdCmdRiskRsp;

            CMDService.GetInstance().RspCmdRunStautsNotify -= OnCmdRunStatusRsp;
            CMDService.GetInstance().RspCmdRunStautsNotify += OnCmdRunStatusRsp;
        }

        /// <summary>
        /// 注册Tracer
        /// 新创建一个指令
        /// </summary>
        /// <param name="tracer"></param>
        public void RegisterTracer(Tracer tracer)
        {
            // A tracer without a user has no account to key a command on, so nothing is created.
            if (tracer.User == null)
            {
                return;
            }
            // _dicCmd is filled only by UpdateCmd when the service's create response arrives, so
            // this check sees only confirmed commands.
            if (_dicCmd.ContainsKey(tracer.User.AccountID))
            {
                return;
            }
            else
            {
                // Creates a command with no contract and zero positions; Sync later gives it a
                // contract by modifying it.
                CreateNullCmd(tracer); 
            }
        }
        /// <summary>
        /// Returns true only when a modify was sent to a command with RunStatus '0'; a missing,
        /// stopped or other-status command returns false and nothing is sent.
        /// </summary>
        public bool Sync(Tracer tracer,RspQryHQSnapshot contract, PositionDriver pDriver)
        {
            TradeCmd cmd = null;
            // Example: account "A1", code "X1" and exchange "E" give key "A1X1E";
            // OnCmdRunStatusRsp builds the same concatenation from a finished command to find this
            // driver.
            string key = tracer.AccountID + contract.Code + contract.ExchangeType;
            //如果合约驱动字典没有保存当前合约驱动则保存

            if (!_dicDrivers.ContainsKey(key))
            {
                // Only the first driver for a key is kept; a later call with another driver for
                // the same account and contract leaves the stored one in place.
                _dicDrivers.Add(key, pDriver);
            }
            if (_dicCmd.TryGetValue(tracer.User.AccountID,out cmd))
            {
                //如果指令正在运行
                if (cmd.RunStatus == '0')
                {
                    NLogger.LogSysInfo($"账户{tracer.User.AccountID}同步指令正在运行，改单", "");
                    //发送改单指令
                    TradeCmdParam param = CreateNewCmd(tracer,contract, pDriver.NetVolume, pDriver.Volume);
                    // The modify addresses the stored command's id and replaces its parameters,
                    // with the driver's NetVolume as net position and Volume as target position.
                    CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.TRADE_CMD_FRAME_SAVEONLY_TACTICS, "", cmd.CmdId, param, 0);
                    return true;
                }
                //如果指令停止
                else if (cmd.RunStatus == '2')
                {

                    NLogger.LogSysInfo($"账户{tracer.User.AccountID}同步指令停止，同步失败", "");
                    // Removing the stopped command lets the next RegisterTracer for this account
                    // create a fresh one.
                    _dicCmd.Remove(tracer.User.AccountID);
                    return false;
                }
                else
                {
                    // Any RunStatus other than '0' or '2' ends here, and unlike the stopped case
                    // the entry is kept.
                    NLogger.LogSysWarn($"账户{tracer.User.AccountID}同步指令被暂停，同步失败", "");
                    return false;
                }
            }
            else
            {
                // No command is stored for the account, for example before its create response
                // arrives or after a stop removed it.
                return false;
            }
        }
        /// <summary>
        /// 创建调仓指令
        /// </summary>
        /// <param name="tracer"></param>
        /// <param name="contract"></param>
        /// <param name="netVol"></param>
        /// <param name="targetVol"></param>
        /// <returns></returns>
        private bool CreateSyncCmd(Tracer tracer, RspQryHQSnapshot contract, int netVol,int targetVol)
        {
            TradeCmdParam param = CreateNewCmd(tracer,  contract, netVol, targetVol);
            // A nonzero return is treated as failure and logged with that number; a created
            // command is stored only later, by UpdateCmd from the create response.
            int nRes = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.TRADE_CMD_FRAME_SAVEONLY_TACTICS, tracer.User.AccountID, param, true, 0);
            if (nRes != 0)
            {
                NLogger.LogBusiError("创建指令失败, 错误号：" + nRes, "");
                return false;
               
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Builds the same parameters as CreateNewCmd but with empty instrument, exchange and
        /// product and zero net and target positions, then requests creation; a failure is only
        /// logged.
        /// </summary>
        private void CreateNullCmd(Tracer tracer)
        {
            TradeCmdParam param = new TradeCmdParam();
            param.UserID = tracer.User.AccountID;
            param.MTSystemID = "";
            param.MTBrokerID = "";
            param.OperatorID = tracer.User.OperatorNo;
            param.Password = tracer.User.Password;
            param.AccountID = tracer.User.AccountID;

            // OnCreateTradeCmdRsp keeps only responses with this StrategyKey, so commands created
            // under other keys are never stored.
            param.StrategyKey = "SyncCmd";
            param.ExecuteID = "TWAPEXE";

            param.EntrustCode = "";
            param.ExchangeType = "";
            param.HedgeType = '0';

            param.EntrustKp = 'A';
            param.TraderId = tracer.User.TraderID; ;

            #region 策略参数
            param.TriggerID = "PositionSyncTrigger";
            UserPositionSyncModel Trigger = new UserPositionSyncModel();
            Trigger.InstrumentID = "";
            Trigger.ExchangeID = "";
            Trigger.ProductID = "";
            Trigger.HedgeType = '0'.ToString();
            Trigger.NetPosition = 0;
            Trigger.TargetPosition = 0;
            // The trigger payload is the protobuf message serialized into a buffer sized by
            // CalculateSize, with that length passed alongside.
            int size = Trigger.CalculateSize();
            byte[] bytetriggerstr = new byte[size];
            Google.Protobuf.CodedOutputStream triggerstrstream = new Google.Protobuf.CodedOutputStream(bytetriggerstr);
            Trigger.WriteTo(triggerstrstream);
            param.TriggerExtraParamLen = size;  //数据区有效长度
            param.TriggerExtraParam = bytetriggerstr; //数据区
            #endregion

            #region 执行参数
            TwapOrderModelProto Execute = new TwapOrderModelProto();
            Execute.Mode = OrderMode.Volume;
            // Order sizing and timing are read from the current FileTraceVM settings each time
            // parameters are built, so changed settings apply to the next create or modify.
            Execute.OrderPercent = (double)FileTraceVM.GetInstance().Setting.OrderPercent;
            Execute.OrderAmount = FileTraceVM.GetInstance().Setting.OrderAmount;
            Execute.OrderInterval = FileTraceVM.GetInstance().Setting.OrderInterval;
            Execute.RetryInterval = FileTraceVM.GetInstance().Setting.RetryInterval;
            Execute.StartTime = DateTime.Now.AddMinutes(-5).TimeToLong();
            Execute.EndTime = 0;
            size = Execute.CalculateSize();
            byte[] bytearr = new byte[size];
            Google.Protobuf.CodedOutputStream stream = new Google.Protobuf.CodedOutputStream(bytearr);
            Execute.WriteTo(stream);
            param.ExtraParamLen = size;  //数据区有效长度
            param.ExtraParam = bytearr; //数据区
            #endregion
            int nRes = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.TRADE_CMD_FRAME_SAVEONLY_TACTICS, tracer.User.AccountID, param, true, 0);
            if (nRes != 0)
            {
                NLogger.LogBusiError("创建指令失败, 错误号：" + nRes, "");
            }
        }
        /// <summary>
        /// Builds the parameters for a sync command on one contract: instrument, exchange and
        /// product come from the snapshot, and the trigger carries netVol as NetPosition and
        /// targetVol as TargetPosition.
        /// </summary>
        private TradeCmdParam CreateNewCmd(Tracer tracer,RspQryHQSnapshot contract, int netVol, int targetVol)
        {
            TradeCmdParam param = new TradeCmdParam();
            param.UserID = tracer.User.AccountID;
            param.MTSystemID = "";
            param.MTBrokerID = "";
            param.OperatorID = tracer.User.OperatorNo;
            param.Password = tracer.User.Password;
            param.AccountID = tracer.User.AccountID;

            param.StrategyKey = "SyncCmd";
            param.ExecuteID = "TWAPEXE";

            param.EntrustCode = contract.Code;
            param.ExchangeType = contract.ExchangeType;
            param.ProductID = contract.HqTypeCode;
            param.HedgeType = '0';

            param.EntrustKp = 'A';
            param.TraderId = tracer.User.TraderID; ;

            #region 策略参数
            param.TriggerID = "PositionSyncTrigger";
            UserPositionSyncModel Trigger = new UserPositionSyncModel();
            Trigger.InstrumentID = contract.Code;
            Trigger.ExchangeID = contract.ExchangeType;
            Trigger.ProductID = contract.HqTypeCode;
            Trigger.HedgeType = '0'.ToString();
            // Example: from Sync, a driver with NetVolume 3 and Volume 5 yields NetPosition 3 and
            // TargetPosition 5.
            Trigger.NetPosition = netVol;
            Trigger.TargetPosition = targetVol;
            int size = Trigger.CalculateSize();
            byte[] bytetriggerstr = new byte[size];
            Google.Protobuf.CodedOutputStream triggerstrstream = new Google.Protobuf.CodedOutputStream(bytetriggerstr);
            Trigger.WriteTo(triggerstrstream);
            param.TriggerExtraParamLen = size;  //数据区有效长度
            param.TriggerExtraParam = bytetriggerstr; //数据区
            #endregion

            #region 执行参数
            TwapOrderModelProto Execute = new TwapOrderModelProto();
            Execute.Mode = OrderMode.Volume;
            Execute.OrderPercent = (double)FileTraceVM.GetInstance().Setting.OrderPercent;
            Execute.OrderAmount = FileTraceVM.GetInstance().Setting.OrderAmount;
            Execute.OrderInterval = FileTraceVM.GetInstance().Setting.OrderInterval;
            Execute.RetryInterval = FileTraceVM.GetInstance().Setting.RetryInterval;
            Execute.StartTime = DateTime.Now.AddMinutes(-5).TimeToLong();
            Execute.EndTime = 0;
            size = Execute.CalculateSize();
            byte[] bytearr = new byte[size];
            Google.Protobuf.CodedOutputStream stream = new Google.Protobuf.CodedOutputStream(bytearr);
            Execute.WriteTo(stream);
            param.ExtraParamLen = size;  //数据区有效长度
            param.ExtraParam = bytearr; //数据区
            #endregion
            return param;
        }
      
        /// <summary>
        /// 指令状态
        /// </summary>
        /// <param name="tradeCmd"></param>
        /// <param name="errorNo"></param>
        /// <param name="message"></param>
        void OnCmdRunStatusRsp(TradeCmd tradeCmd, int errorNo, string message)
        {
            
            // The needed fields are copied into locals so the queued task works from this report's
            // values.
            string CmdId = tradeCmd.CmdId;
            string EntrustCode = tradeCmd.EntrustCode;
            string ExchangeType = tradeCmd.ExchangeType;
            string account = tradeCmd.AccountID;
            
            //指令正常完成，则触发新的调仓
            if (errorNo == 10000)
            {
                // Only a report with errorNo 10000 starts a new round; every other status report
                // is ignored here.
                _taskQ.Call((cmd) =>
                {
                    NLogger.LogSysInfo($"指令{CmdId},账号={account}，合约={EntrustCode}上次同步结束，开始新的同步", "");
                    // The resync is skipped when no last quote exists for the contract.
                    if (Prironor.Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(EntrustCode, ExchangeType) != null)
                    {
                        PositionDriver value;
                        // The key is built as in Sync, so only contracts that have been through
                        // Sync have a driver to call.
                        if (_dicDrivers.TryGetValue(account + EntrustCode + ExchangeType, out value))
                        {
                            value.Sync();
                        }
                    }
                });
            }
        }
        void OnCmdCmdRiskRsp(TradeCmd arg1, RiskType arg2, string arg3)
        {
           
        }

        void OnActionTradeCmdRsp(RspActionTradeCmdFeild rspAction)
        {
          
        }

        /// <summary>
        /// Stops every stored command, forgets them all and registers each given tracer again,
        /// which requests a new empty command for each account with a user; _dicDrivers is left as
        /// is.
        /// </summary>
        internal void Reset(List<Tracer> tracers)
        {
            foreach (TradeCmd item in _dicCmd.Values)
            {
                CMDService.GetInstance().Stop(TradeCmdFrameType.TRADE_CMD_FRAME_SAVEONLY_TACTICS, "", item.CmdId, 0);
            }
            _dicCmd.Clear();
            foreach (Tracer item in tracers)
            {
               
                RegisterTracer(item);
            }
        }
        /// <summary>
        /// Accepts only a response with a nonempty command id, ErrorNo 0 and StrategyKey "SyncCmd",
        /// then hands it to UpdateCmd on the queue.
        /// </summary>
        void OnCreateTradeCmdRsp(TradeCmd tradeCmd, int nRequestID, bool bIsLast)
        {
            if (tradeCmd == null)
            {
                return;
            }
            if (tradeCmd.CmdId == null || tradeCmd.CmdId == string.Empty)
            {
                return;
            }
            if(tradeCmd.ErrorNo!=0||tradeCmd.StrategyKey!= "SyncCmd")
            {
                return;
            }
            _taskQ.Call(UpdateCmd, tradeCmd);
        }
        /// <summary>
        /// Stores the command under UserID, which CreateNullCmd sets to the account id, so
        /// RegisterTracer and Sync find it by AccountID; a later response for the same account
        /// replaces the earlier command.
        /// </summary>
        void UpdateCmd(TradeCmd tradeCmd)
        {
            if (_dicCmd.ContainsKey(tradeCmd.UserID))
            {
                _dicCmd[tradeCmd.UserID] = tradeCmd;
                return;
            }
            else
            {
                _dicCmd.Add(tradeCmd.UserID, tradeCmd);
            }
        }
        
    }
}
