/*
 * Keeps an in-memory cache of trade instructions and their leg orders, fed by CMDService events,
 * and withdraws running local instructions when the application exits. The constructor runs once
 * for the static singleton and subscribes handlers for query results, creations, leg orders and
 * deletions, removing each handler first so a repeat does not attach it twice. Init then registers
 * with ExitTaskManager, subscribes to run-status events and requests instruction and order lists
 * for both the local and server frames. At exit, Work issues withdrawals and records each one in
 * exitWithdraw as -1. Run-status events, handled on background tasks, flip an entry to 0 on
 * CMD_RUN_END, and ExitTaskManager is told the work is complete once no entry remains at -1.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Prironor.Common.Utilities;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.Rsponse;
using Prironor.Common.ResCode;
using Prironor.Business.Core.Services;

namespace Prironor.Business.Cmd.Services
{
    /// <summary>
    /// Acts as an exit task through ITask, so ExitTaskManager calls GetTaskName and Work during
    /// shutdown.
    /// </summary>
    public class CMDCoreDataService : ITask
    {
        /// <summary>
        /// Created eagerly when the type is first used, so the event subscriptions in the
        /// constructor take effect at that point.
        /// </summary>
        private static CMDCoreDataService coreDataService = new CMDCoreDataService();
        /// <summary>
        /// Every leg order received, kept in arrival order; this class only appends to it and never
        /// removes entries.
        /// </summary>
        private ConcurrentQueue<CmdEntrustInfo> entrustInfoColl = null;
        /// <summary>
        /// Instructions keyed by CmdId. TryAdd keeps the first object stored for an id and ignores
        /// later ones, and status events change that stored object in place.
        /// </summary>
        private ConcurrentDictionary<string, TradeCmd> cmdDict = null;

        public static CMDCoreDataService GetInstance()
        {
            return coreDataService;
        }
        
        protected CMDCoreDataService()
        {
            this.entrustInfoColl =  new ConcurrentQueue<CmdEntrustInfo>();
            this.cmdDict = new ConcurrentDictionary<string, TradeCmd>();

            CMDService.GetInstance().OnRspQryCmdNotify -= new Action<TradeCmd>(OnRspQryCmd);
            CMDService.GetInstance().OnRspQryCmdNotify += new Action<TradeCmd>(OnRspQryCmd);

            CMDService.GetInstance().RspCreateTradeCmdNotify -= new Action<TradeCmd, int, bool>(OnCreateTradeCmdRsp);
            CMDService.GetInstance().RspCreateTradeCmdNotify += new Action<TradeCmd, int, bool>(OnCreateTradeCmdRsp);

            CMDService.GetInstance().RspQryCmdOrderNotify -= new Action<CmdEntrustInfo, int, string, int, bool>(OnQryCmdOrderRsp);
            CMDService.GetInstance().RspQryCmdOrderNotify += new Action<CmdEntrustInfo, int, string, int, bool>(OnQryCmdOrderRsp);

            CMDService.GetInstance().RspCmdLegEntrustNotify -= new Action<CmdEntrustInfo>(OnCmdLegEntrustRsp);
            CMDService.GetInstance().RspCmdLegEntrustNotify += new Action<CmdEntrustInfo>(OnCmdLegEntrustRsp);

            CMDService.GetInstance().RspCmdDeletedNotify -= new Action<string>(OnCmdDeletedNotifyRsp);
            CMDService.GetInstance().RspCmdDeletedNotify += new Action<string>(OnCmdDeletedNotifyRsp);
        }

        /// <summary>
        /// Instructions withdrawn at exit: -1 while waiting for the final status, 0 once the
        /// instruction has ended.
        /// </summary>
        private ConcurrentDictionary<string, int> exitWithdraw = new ConcurrentDictionary<string, int>();

        /// <summary>
        /// The instruction is only flagged as deleted and stays in the dictionary; unknown ids are
        /// ignored.
        /// </summary>
        private void OnCmdDeletedNotifyRsp(string cmdId)
        {
            TradeCmd tradecmd = this.GetTradeCmd(cmdId);
            if (tradecmd != null)
            {
                tradecmd.Deleted = true;
            }
        }

        /// <summary>
        /// CMDService.Init runs before any query. The run-status handler is attached with += only,
        /// so Init should be called once or every status event would be handled twice.
        /// </summary>
        public void Init()
        {
            CMDService.GetInstance().Init();
            ExitTaskManager.GetInstance().AddTask(this);
            CMDService.GetInstance().RspCmdRunStautsNotify += new Action<TradeCmd, int, string>(OnCmdRunStatusRsp);
            // Each list request asks for up to 1000 records from the start position.
            int reqNum = 1000;
            CMDService.GetInstance().QryTradeCmdList(TradeCmdFrameType.Local, "", "",reqNum);
            CMDService.GetInstance().QryTradeCmdList(TradeCmdFrameType.Server, "", "",reqNum);
            ReqCmdEntrust(TradeCmdFrameType.Local, "");
            ReqCmdEntrust(TradeCmdFrameType.Server, "");
        }

        public TradeCmd GetTradeCmd(string cmdId) 
        {
            TradeCmd tradeCmd = null;
            // Returns null when the id is not cached; a null cmdId makes ConcurrentDictionary
            // throw ArgumentNullException.
            this.cmdDict.TryGetValue(cmdId, out tradeCmd);
            return tradeCmd;
        }

        public void OnRspQryCmd(TradeCmd cmd) 
        {
            // Null or failed responses are dropped, and a repeated CmdId keeps the object that was
            // cached first.
            if (cmd != null && cmd.ErrorNo == (int)UfxResCode.NO_ERROR) 
            {
                this.cmdDict.TryAdd(cmd.CmdId, cmd);
            }
        }

        public void OnCreateTradeCmdRsp(TradeCmd rsp, int nRequestID, bool bIsLast)
        {
            if (rsp.ErrorNo == (int)(UfxResCode.NO_ERROR)) 
            {
                this.cmdDict.TryAdd(rsp.CmdId, rsp);
            }
        }

        public void OnCmdRunStatusRsp(TradeCmd tradecmd, int errorNo, string message) 
        {
            TradeCmd tradeCmd;
            // Only an instruction already in the cache is updated; the incoming object itself is
            // never stored.
            if (this.cmdDict.TryGetValue(tradecmd.CmdId, out tradeCmd) && tradeCmd != null) 
            {
                tradeCmd.RunStatus = tradecmd.RunStatus;
                tradeCmd.StrategyStatus = tradecmd.StrategyStatus;
                // An empty message leaves the previously stored message in place.
                if (message != "") 
                {
                    tradeCmd.Message = message;
                }
                tradeCmd.TradeAmount = tradecmd.TradeAmount;
                tradeCmd.TradePrice = tradecmd.TradePrice;
                tradeCmd.CancelAmount = tradecmd.CancelAmount;
                tradeCmd.UpdateTime = tradecmd.UpdateTime;
            }
            // The exit check runs on a separate task for every status event, whether or not the
            // instruction was cached. The lambda captures the incoming tradecmd, not the cached
            // one.
            Task task = new Task(() => {
                this.exiting(tradecmd.CmdId, (CmdRunStatus)tradecmd.RunStatus, (StrategyStatus)tradecmd.StrategyStatus);
            });

            task.Start();

        }

        public void OnQryCmdOrderRsp(CmdEntrustInfo cmdLegEntrust, int errorNo, string message, int nRequestID, bool bIsLast) 
        {
            // The end-of-list call carries a null record, which is skipped here.
            if (cmdLegEntrust != null)
            {
                this.entrustInfoColl.Enqueue(cmdLegEntrust);
                CmdTradeOrderData.GetInstance().AddCmdEntrustInfo(cmdLegEntrust);
            }
        }

        public void OnCmdLegEntrustRsp(CmdEntrustInfo cmdLegEntrust)
        {
            Prironor.Log.NLogger.LogSysInfo(String.Format("CMDCoreDataService Recv CmdLegOrder: CmdId={0}, EntrustNo={1}, FundAccount={2}, Code={3}, Bs={4}, Price={5}, Amount={6}",
                        cmdLegEntrust.CmdId, cmdLegEntrust.EntrustNo, cmdLegEntrust.FundAccount,
                        cmdLegEntrust.Code, cmdLegEntrust.EntrustBs, cmdLegEntrust.EntrustPrice,
                        cmdLegEntrust.EntrustAmount), "");

            // Live leg orders go into the same queue and order store as queried ones, so
            // GetCmdEntrusts sees both.
            this.entrustInfoColl.Enqueue(cmdLegEntrust);
            CmdTradeOrderData.GetInstance().AddCmdEntrustInfo(cmdLegEntrust);
        }
        
        public void ReqCmdEntrust(TradeCmdFrameType type, string positionStr = "") 
        {
            int reqNum = 1000;
            CMDService.GetInstance().QryEntrusts(type, "", "", positionStr, reqNum);
        }

        public List<CmdEntrustInfo> GetCmdEntrusts(string cmdId) 
        {
            // Returns a new list built by a linear scan of the queue, so later arrivals do not
            // change the result.
            return new List<CmdEntrustInfo>(from x in this.entrustInfoColl where x.CmdId == cmdId select x);
        }

        private void exiting(string cmdHandle, CmdRunStatus cmdRunStatus, StrategyStatus strategyStatus) 
        {
            int exiting = -1;
            // Only instructions withdrawn by Work are tracked here, and status events for any
            // other instruction return without effect.
            if(exitWithdraw.TryGetValue(cmdHandle, out exiting))
            {
                if (cmdRunStatus == CmdRunStatus.CMD_RUN_END)
                {
                    // Marks the instruction done once it has ended, withdrawn or otherwise (e.g.
                    // fully traded); it is set from -1 to 0 at most once.
                    exitWithdraw.TryUpdate(cmdHandle, 0, exiting);
                }

                // For example, if Work withdrew A and B, both start at -1. A ending sets A to 0
                // and leaves a count of 1; B ending then gives 0, and completion is reported.
                int remainCount = (from x in exitWithdraw where x.Value == -1 select x).Count();
                if (remainCount == 0)
                {
                    ExitTaskManager.GetInstance().Notify(this, WorkResult.Completed, "");
                }
            }
            
        }

        //名称
        public string GetTaskName()
        {
            // The task name comes from the resource key strCmdWithdraw.
            return ResourceUtility.LoadString("strCmdWithdraw");
        }

        //执行
        public WorkResult Work(ref string msg)
        {
            // Picks cached instructions whose RunStatus is '0' and which are not server-side, so
            // server instructions are never withdrawn here.
            List<KeyValuePair<string, TradeCmd>> cmdLst = (from x in cmdDict where x.Value.RunStatus == '0' && x.Value.IsServer == false select x).ToList();
            if (cmdLst.Count == 0)
            {
                // With nothing to withdraw, the exit task finishes at once.
                return WorkResult.Completed;
            }
            else 
            {
                foreach (KeyValuePair<string, TradeCmd> cmd in cmdLst)
                {
                    // The entry is added before the withdraw call, so a status event that arrives
                    // quickly still finds it and can be counted.
                    this.exitWithdraw.TryAdd(cmd.Key, -1);
                    CMDService.GetInstance().Withdraw(TradeCmdFrameType.Local, "", cmd.Value.CmdId, 0);
                }
                // Completion is reported later, from exiting, through ExitTaskManager.Notify.
                return WorkResult.Executing;
            }
        }
    }
}
