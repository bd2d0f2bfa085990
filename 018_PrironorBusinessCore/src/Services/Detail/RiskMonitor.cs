/*
 * Turns client fund pushes and quote snapshots into local risk events. RiskMonitor.Init hands one
 * new RiskWarnningConfig to each IFundMonitor in its list and hooks the futures, securities and
 * Sopt fund notifications of the ClientService instance. Every push is offered to the monitors in
 * list order, and each monitor that reports a hit has its warning raised through RiskNotify.
 * HoldStopLossProfitMgr groups holdings under an exchange-and-code key, checks each quote for that
 * key against the holdings' stop prices, and logs only a holding's first trigger.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Prironor.Api.CmdApi;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Business.Core.Services.Detail
{
    /// <summary>
    /// 本地风控预警
    /// </summary>
    public class LocalRiskWarnningInfo
    {
    }

    /// <summary>
    /// 风控队列中的一项（查询结果或推送）
    /// </summary>
    internal class RiskActionInfo
    {
        public RiskAcionType ActionType { get; set; }
        public RspRiskWarnningInfo RiskWarnningInfo { get; set; }
    }

    /// <summary>
    /// 本地资金风控：客户资金推送交给各指标监控，命中的预警经 RiskNotify 发出
    /// </summary>
    internal class RiskMonitor
    {
        private readonly List<IFundMonitor> fundMonitors = new List<IFundMonitor>();

        public event Action<LocalRiskWarnningInfo> RiskNotify;

        /// <summary>
        /// Must run before fund pushes are expected, and all monitors share the one config object.
        /// Each handler is removed before it is added, so a second Init leaves one subscription per
        /// event and a push is not checked twice.
        /// </summary>
        public void Init()
        {
            var cfg = new RiskWarnningConfig();
            foreach (var monitor in fundMonitors)
            {
                monitor.SetRiskWarnningConfig(cfg);
            }
            var client = ClientService.GetInstance();
            client.RspFutuQryFundNotify -= OnFutuFund;
            client.RspFutuQryFundNotify += OnFutuFund;
            client.RspSecuQryFundNotify -= OnSecuFund;
            client.RspSecuQryFundNotify += OnSecuFund;
            client.SoptFundNotify -= OnSoptFund;
            client.SoptFundNotify += OnSoptFund;
        }

        /// <summary>
        /// A monitor returns true with its warning in the out value, and that warning is raised at
        /// once, so hits from several monitors on one push give several RiskNotify calls.
        /// </summary>
        private void OnFutuFund(RspFutuQryFund fund, UserBase user)
        {
            foreach (var monitor in fundMonitors)
            {
                LocalRiskWarnningInfo info;
                if (monitor.FutuFund(user, fund, out info)) Notify(info);
            }
        }

        private void OnSecuFund(RspSecuQryFund fund, UserBase user)
        {
            foreach (var monitor in fundMonitors)
            {
                LocalRiskWarnningInfo info;
                if (monitor.SecuFund(user, fund, out info)) Notify(info);
            }
        }

        private void OnSoptFund(SpeedRspQryTradingAccountField fund, UserBase user)
        {
            foreach (var monitor in fundMonitors)
            {
                LocalRiskWarnningInfo info;
                if (monitor.SoptFund(user, fund, out info)) Notify(info);
            }
        }

        private void Notify(LocalRiskWarnningInfo info)
        {
            RiskNotify?.Invoke(info);
        }
    }

    /// <summary>
    /// 持仓止损止盈：持仓带有止损/止盈价时，行情越过该价即触发（每个持仓只触发一次）
    /// </summary>
    internal class HoldStopLossProfitMgr
    {
        /// <summary>
        /// Holdings under the key "exchange|code", e.g. "X|ABC". The key built from a holding must
        /// equal the one built from a quote's ExchangeType and Code, or the holding is never
        /// checked. Each list is locked on itself because List is not thread-safe.
        /// </summary>
        private readonly ConcurrentDictionary<string, List<RspQryHold>> holdsByCode = new ConcurrentDictionary<string, List<RspQryHold>>();
        /// <summary>
        /// Holdings that have already fired, with their trigger type. Nothing is removed, so a
        /// holding fires once for the life of this object.
        /// </summary>
        private readonly ConcurrentDictionary<RspQryHold, StopTriggerType> triggered = new ConcurrentDictionary<RspQryHold, StopTriggerType>();

        public void AddHoldStopLossProfit(RspQryHold hold)
        {
            var list = holdsByCode.GetOrAdd(hold.ExchangeType + "|" + hold.EntrustCode, k => new List<RspQryHold>());
            lock (list)
            {
                list.Add(hold);
            }
        }

        public void PushQuote(RspQryHQSnapshot quote)
        {
            List<RspQryHold> list;
            if (quote == null || !holdsByCode.TryGetValue(quote.ExchangeType + "|" + quote.Code, out list))
            {
                return;
            }
            RspQryHold[] holds;
            lock (list)
            {
                // The snapshot lets checking and logging run outside the lock, so a concurrent
                // AddHoldStopLossProfit cannot break the loop.
                holds = list.ToArray();
            }
            foreach (var hold in holds)
            {
                var type = Check(hold, quote.LastPx);
                // TryAdd keeps only the first trigger, so after a stop-loss a later stop-profit on
                // the same holding is not logged either.
                if (type != StopTriggerType.None && triggered.TryAdd(hold, type))
                {
                    NLogger.LogBusiInfo(string.Format("Stop {0} triggered: {1} {2} bs={3} amount={4} price={5}",
                        type, hold.FundAccount, hold.EntrustCode, hold.EntrustBs, hold.TriggerAmount, quote.LastPx));
                }
            }
        }

        /// <summary>
        /// Buy with stop-loss 95 and stop-profit 110: price 94 gives StopLoss, 111 gives
        /// StopProfit, 100 gives None. Sell with stop-loss 105 and stop-profit 90: 106 gives
        /// StopLoss, 89 gives StopProfit. A zero stop price is off, stop-loss is tested first, and
        /// a non-positive price or amount never triggers.
        /// </summary>
        private static StopTriggerType Check(RspQryHold hold, double price)
        {
            if (price <= 0 || hold.HoldAmount <= 0)
            {
                return StopTriggerType.None;
            }
            bool buy = hold.EntrustBs == EntrustBsType.BSBS_Buy;
            if (hold.StopLossPrice > 0 && (buy ? price <= hold.StopLossPrice : price >= hold.StopLossPrice))
            {
                return StopTriggerType.StopLoss;
            }
            if (hold.StopProfitPrice > 0 && (buy ? price >= hold.StopProfitPrice : price <= hold.StopProfitPrice))
            {
                return StopTriggerType.StopProfit;
            }
            return StopTriggerType.None;
        }
    }
}
