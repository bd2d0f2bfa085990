/*
 * Runs loop orders that alternate forward and reverse submissions: a forward order at
 * EntrustPrice, then, once its trade command finishes with strategy status Done, a reverse order
 * at ReversePrice, repeating until TriggerTimes forward legs have run. Each order moves through
 * three dictionaries: by handle when added, by request ID when submitted, and by command ID once
 * the create-command response succeeds. Responses from CMDService are handled on the WPF
 * dispatcher thread. Any failure, cancellation or normal completion sets RunStatus to Exceptioned,
 * which makes RunLoopOrder stop issuing further legs.
 */
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.UserComb;
using Prironor.Log;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class LoopOrderModel
    {
        /// <summary>
        /// 循环单唯一序列号
        /// </summary>
        private int LoopOrderID = 1;
        /// <summary>
        /// 递增的请求ID
        /// </summary>
        private int nRequestID = 1;
        /// <summary>
        /// key：循环单编号
        /// </summary>
        private ConcurrentDictionary<string, LoopOrder> AllLoopOrderDic;
        /// <summary>
        /// key:报单请求ID
        /// </summary>
        private ConcurrentDictionary<int, LoopOrder> SendOrderDic;
        /// <summary>
        /// key:交易指令句柄
        /// </summary>
        private ConcurrentDictionary<string, LoopOrder> RunOrderDic;
        /// <summary>
        /// The shared instance subscribes to CMDService in its constructor; removing each handler
        /// before adding it keeps one subscription per handler for this instance.
        /// </summary>
        private static LoopOrderModel _instance = new LoopOrderModel();
        public static LoopOrderModel GetInstance()
        {
            return _instance;
        }
        public LoopOrderModel()
        {
            AllLoopOrderDic = new ConcurrentDictionary<string, LoopOrder>();
            SendOrderDic = new ConcurrentDictionary<int, LoopOrder>();
            RunOrderDic = new ConcurrentDictionary<string, LoopOrder>();
            CMDService.GetInstance().RspCreateTradeCmdNotify -= OnCreateTradeCmdRsp;
            CMDService.GetInstance().RspCreateTradeCmdNotify += OnCreateTradeCmdRsp;

            CMDService.GetInstance().RspCmdRunStautsNotify -= OnCmdRunStatusRsp;
            CMDService.GetInstance().RspCmdRunStautsNotify += OnCmdRunStatusRsp;
        }

        /// <summary>
        /// Raised by AddLoopOrder with the new order, null and false, after its first submission
        /// attempt, so listeners may already see a failed status.
        /// </summary>
        public event Action<LoopOrder, LoopOrder, bool> OnRspLoopOrdersNotify;

        /// <summary>
        /// 添加一个循环单
        /// </summary>
        /// <param name="info"></param>
        internal void AddLoopOrder(DataModel.TradeCmd.LoopOrder info)
        {
            // Invalid input returns silently: no handle is assigned, nothing is submitted and no
            // event is raised.
            if (info == null || string.IsNullOrWhiteSpace(info.EntrustCode) || string.IsNullOrWhiteSpace(info.ExchangeType))
            {
                return;
            }

            // The handle is today's date as yyyyMMdd followed by the padded counter, e.g. counter
            // 12 gives the date followed by 0012.
            info.EntrustHandle = $"{DateTime.Now.ToString("yyyyMMdd")}{LoopOrderID.ToString().PadLeft(4, '0')}";
            info.RunStatus = CmdRunStatus.Started;
            info.EntrustDate = Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd"));
            info.EntrustTime = Convert.ToInt32(DateTime.Now.ToString("HHmmss"));
            LoopOrderID++;
            AllLoopOrderDic[info.EntrustHandle] = info;
            NLogger.LogSysInfo($"[LoopOrder]创建循环单:{info.EntrustHandle},合约:{info.EntrustCode},{info.EntrustBs.ToString()},价格:{info.EntrustPrice},数量:{info.EntrustAmount},反向:{info.ReversePrice},次数:{info.TriggerTimes}");
            // RunLoopOrder takes the forward branch only when RunDirection differs from EntrustBs,
            // so the RunDirection the caller sets decides whether the first leg is forward or
            // reverse.
            RunLoopOrder(info);
            OnRspLoopOrdersNotify?.Invoke(info, null, false);
        }

        /// <summary>
        /// 创建交易指令请求的应答
        /// </summary>
        /// <param name="rsp"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        public void OnCreateTradeCmdRsp(DataModel.TradeCmd.TradeCmd rsp, int nRequestID, bool bIsLast)
        {
            // Invoke runs the body synchronously on the UI thread, so every change to a loop order
            // made by these responses happens on that one thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                LoopOrder info = GetLoopOrderByRequestID(nRequestID);
                if (info == null) { return; } //如果没有对应的委托，就不处理了
                // RunCmdID is stored even when creation fails, so the failed command ID stays
                // visible on the order.
                info.RunCmdID = rsp.CmdId;
     
                NLogger.LogSysInfo($"[LoopOrder]应答-循环单:{info.EntrustHandle},交易指令,请求编号:{info.RequestID}交易指令:{info.RunCmdID}");
                if (rsp.ErrorNo == 0)
                {
                    // Only a successful response registers the command ID, which is the only way
                    // OnCmdRunStatusRsp can find this order later.
                    RunOrderDic[rsp.CmdId] = info;
                }
                else
                {
                    info.RunStatus = CmdRunStatus.Exceptioned;
                    info.ErrorMessage = $"第{info.RunTimes}次，创建指令失败[{rsp.ErrorInfo}].";
                    NLogger.LogSysInfo($"[LoopOrder]循环单:{info.EntrustHandle},{info.ErrorMessage}");
                }
            }), null);
        }

        /// <summary>
        /// 通知交易指令的变化
        /// </summary>
        /// <param name="cmd"></param>
        public void OnCmdRunStatusRsp(DataModel.TradeCmd.TradeCmd cmd, int errorNo, string message)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                LoopOrder info = GetLoopOrderByCmdID(cmd.CmdId);
                if (info == null) { return; } //如果没有对应的委托，就不处理了
                NLogger.LogSysInfo($"[LoopOrder]循环单:{info.EntrustHandle}-交易指令:{cmd.CmdId},成交数量:{cmd.TradeAmount},cmdRunStatus:{cmd.RunStatus.ToString()},strategyStatus:{cmd.StrategyStatus.ToString()},message:{message}");

                // Only Finished commands affect the loop; for any other run status the update is
                // just logged.
                if ((char)CmdRunStatus.Finished == cmd.RunStatus)
                {
                    if ((char)StrategyStatus.Done == cmd.StrategyStatus)
                    {
                        RunLoopOrder(info);
                    }
                    else if ((char)StrategyStatus.Cancel == cmd.StrategyStatus || (char)StrategyStatus.Ready == cmd.StrategyStatus)
                    {

                        info.RunStatus = CmdRunStatus.Exceptioned;
                        info.ErrorMessage = $"第{info.RunTimes}次，指令已撤单.";
                        NLogger.LogSysInfo($"[LoopOrder]循环单:{info.EntrustHandle},{info.ErrorMessage}");

                    }
                    else
                    {

                        info.RunStatus = CmdRunStatus.Exceptioned;
                        info.ErrorMessage = $"第{info.RunTimes}次，指令执行失败[{message}].";
                        NLogger.LogSysInfo($"[LoopOrder]循环单:{info.EntrustHandle},{info.ErrorMessage}");
                    }
                }
            }), null);
        }

        /// <summary>
        /// 根据请求ID获取循环单信息
        /// </summary>
        /// <param name="nRequestID"></param>
        /// <returns></returns>
        private LoopOrder GetLoopOrderByRequestID(int nRequestID)
        {
            LoopOrder info;
            SendOrderDic.TryGetValue(nRequestID, out info);
            if (info != null)
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// 根据交易指令获取循环单信息
        /// </summary>
        /// <param name="cmdHandle"></param>
        /// <returns></returns>
        private LoopOrder GetLoopOrderByCmdID(string cmdHandle)
        {
            LoopOrder info;
            RunOrderDic.TryGetValue(cmdHandle, out info);
            if (info != null)
            {
                return info;
            }
            return null;
        }


        /// <summary>
        /// Advances one step: when RunDirection is not EntrustBs, it starts the next forward leg or
        /// completes; otherwise it sends the reverse leg. Trace with Buy and TriggerTimes 2:
        /// forward Buy (RunTimes 1), reverse Sell, forward Buy (RunTimes 2), reverse Sell, then 2
        /// &gt;= 2 completes.
        /// </summary>
        private void RunLoopOrder(LoopOrder info)
        {
            if (CmdRunStatus.Exceptioned == info.RunStatus)
            {
                return;
            }

            if (info.RunDirection != info.EntrustBs)
            {
                // Completion reuses the Exceptioned status, because that is the state the early
                // return checks to stop any further legs.
                if (info.RunTimes >= info.TriggerTimes) //执行完成
                {
                    info.RunStatus = CmdRunStatus.Exceptioned;
                    info.ErrorMessage = $"共执行{info.RunTimes}次，已全部完成.";
                    NLogger.LogSysInfo($"[LoopOrder]循环单:{info.EntrustHandle},{info.ErrorMessage}");

                }
                else//正向未成交
                {
                    info.RunDirection = info.EntrustBs;
                    // RunTimes counts forward legs only; the reverse leg keeps the same count.
                    info.RunTimes++;
                    if (EntrustLoopOrder(info, info.EntrustPrice))
                    {
                        info.ErrorMessage = $"第{info.RunTimes}次，正向执行.";
                    }
                    else
                    {
                        info.RunStatus = CmdRunStatus.Exceptioned;
                        info.ErrorMessage = $"第{info.RunTimes}次，正向报单失败.";
                    }
                    NLogger.LogSysInfo($"[LoopOrder]循环单:{info.EntrustHandle},{info.ErrorMessage}");

                }
                return;
            }

            if (EntrustBsType.Buy == info.EntrustBs)
            {
                info.RunDirection = EntrustBsType.Sell;
            }
            else if (EntrustBsType.Sell == info.EntrustBs)
            {
                info.RunDirection = EntrustBsType.Buy;
            }
            else
            {
                // With a side that is neither Buy nor Sell, nothing is submitted and the status is
                // left unchanged.
                return;
            }
            if (EntrustLoopOrder(info, info.ReversePrice))
            {
                info.ErrorMessage = $"第{info.RunTimes}次，反向执行.";
            }
            else
            {
                info.RunStatus = CmdRunStatus.Exceptioned;
                info.ErrorMessage = $"第{info.RunTimes}次，反向报单失败.";
            }
            NLogger.LogSysInfo($"[LoopOrder]循环单:{info.EntrustHandle},{info.ErrorMessage}");
        }
        /// <summary>
        /// 使用当前方向和价格申报一个循环单
        /// </summary>
        /// <param name="info"></param>
        /// <param name="EntrustPrice"></param>
        /// <returns></returns>
        private bool EntrustLoopOrder(LoopOrder info, double EntrustPrice)
        {
            UserCombEntrust order = new UserCombEntrust();
            order.IsCmdServer = false;
            order.EntrustCode = info.EntrustCode;
            order.ExchangeType = info.ExchangeType;
            order.EntrustBs = info.RunDirection;
            order.EntrustAmount = info.EntrustAmount;
            order.EntrustPrice = EntrustPrice;
            order.combContract = info.combContract;
            order.StrategyNo = info.CombiNo;
            order.ProductNo = info.ProdAccount;
            order.TraderId = ClientService.GetInstance().TraderInfo?.TraderID;
            order.entrustLegInfo = new List<CombEntrustLeg>();
            foreach (var item in info.entrustLegInfo)
            {
                order.entrustLegInfo.Add(item.Clone());
            }
     
            // The request ID is registered before sending so that OnCreateTradeCmdRsp can match
            // the response; because the increment is postfix, the first request uses ID 1.
            info.RequestID = nRequestID++;
            SendOrderDic[info.RequestID] = info;
            NLogger.LogSysInfo($"[LoopOrder]请求循环单:{info.EntrustHandle}-交易指令,请求编号:{info.RequestID}");
            return CMDClientService.GetInstance().EntrustUserComb(order, info.RequestID, true, false);
        }


    }
}
