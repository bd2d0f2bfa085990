/*
 * Tracks one instruction's order flow to work out how much of its volume is still free to place.
 * Three maps share the key "SessionNo-OrderRef": pre-freezes recorded when an order is submitted,
 * live orders from order pushes, and cumulative traded volume from trade pushes. An order's
 * pre-freeze is dropped when its insert fails or its first order push arrives, and from then on
 * its volume counts as pending instead. GetUnPendingVol subtracts all three from the instruction
 * volume set by SetInstructInfo.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Business.Core.Services
{
    /// <summary> 每个委托指令的运算资料 </summary>
    internal class InstructOrderInfo
    {
        private static readonly char[] FinalState = new char[] { '5'
            , '6'
            , '8'
            , '9'
            , 'V' };           // 最终状态

        /// <summary> 委托常态报单 </summary>
        private ConcurrentDictionary<string, OrderField> Orders;

        /// <summary> 预冻结状态 </summary>
        private ConcurrentDictionary<string, CalcInstructOrderFrozen> OrderPreFrozen;

        /// <summary>成交状态</summary>
        private ConcurrentDictionary<string, double> TradeVolInfos;    // 手数

        /// <summary> 指令数量 </summary>
        private double InstructVol;

        /// <summary> 开仓成交 </summary>
        private double BeginTradeVol;

        public InstructOrderInfo(string instructNo)
        {
            Orders = new ConcurrentDictionary<string, OrderField>();
            OrderPreFrozen = new ConcurrentDictionary<string, CalcInstructOrderFrozen>();
            TradeVolInfos = new ConcurrentDictionary<string, double>();
        }

        public InstructOrderInfo(string instructNo, double instructAmount, double beginTradeAmount)
        {
            Orders = new ConcurrentDictionary<string, OrderField>();
            OrderPreFrozen = new ConcurrentDictionary<string, CalcInstructOrderFrozen>();
            TradeVolInfos = new ConcurrentDictionary<string, double>();
            SetInstructInfo(instructAmount, beginTradeAmount);
        }

        /// <summary>
        /// Example: instruction volume 10, one pre-freeze of 2, traded total 3, and one live order
        /// of 4 with 1 traded and 0 cancelled (pending 3) gives 10 - 2 - 3 - 3 = 2. Orders in a
        /// final state leave Orders, so their traded part is counted only through TradeVolInfos.
        /// </summary>
        public double GetUnPendingVol()
        {
            // 委托数量 - 成交数量 - 撤单数量 - 有效报单中的数量
            var frezenVol = OrderPreFrozen.Sum(x => x.Value.OrderVolume);

            // The summed traded volume is truncated to int before it is subtracted.
            var tradeVol = (int)TradeVolInfos.Sum(x => x.Value);

            var pendingVol = Orders.Sum(x => x.Value.GetPendingVol());
            NLogger.LogSysInfo(string.Format("GetUnPendingVol InstructVol={0}, frezenVol={1}, tradeVol={2}, pendingVol={3}", InstructVol
                    , frezenVol
                    , tradeVol
                    , pendingVol), "");
            return InstructVol - frezenVol - tradeVol - pendingVol;
        }

        public void SetInstructInfo(double instructAmount, double beginTradeAmount)
        {
            InstructVol = instructAmount;
            BeginTradeVol = beginTradeAmount;
        }

        /// <summary> 清空预冻结数据 </summary>
        public void CheckOrderPreFrozen()
        {
            OrderPreFrozen.Clear();
        }

        /// <summary>
        /// The key matches the one built from order and trade responses. A second pre-freeze with
        /// the same session and reference is ignored, and the first is kept.
        /// </summary>
        public void PreFrozen(CalcInstructOrderFrozen orderFrozen)
        {
            var key = string.Format("{0}-{1}", orderFrozen.SessionID, orderFrozen.OrderRef);
            OrderPreFrozen.TryAdd(key, orderFrozen);
        }

        public void CancelPreFrozen(CalcInstructOrderFrozen orderFrozen)
        {
            var key = string.Format("{0}-{1}", orderFrozen.SessionID, orderFrozen.OrderRef);
            CalcInstructOrderFrozen value;
            OrderPreFrozen.TryRemove(key, out value);
        }

        public void OnRspOrderInsert(RspEntrust value)
        {
            var orderKey = string.Format("{0}-{1}", value.SessionNo, value.EntrustReference);
            // A rejected insert never becomes a live order, so its pre-freeze is released here. An
            // accepted insert stays frozen until its order push arrives.
            if (value.ErrorNo != 0)
            {
                CalcInstructOrderFrozen oldOrder;
                OrderPreFrozen.TryRemove(orderKey, out oldOrder);
            }
        }

        public void OnRspOrder(RspQryOrder orderInfo)
        {
            var orderKey = string.Format("{0}-{1}", orderInfo.SessionNo, orderInfo.EntrustReference);

            CalcInstructOrderFrozen frozenOrder;
            // Any order push ends the pre-freeze, and from here the volume is counted through
            // Orders instead.
            OrderPreFrozen.TryRemove(orderKey, out frozenOrder);

            OrderField orgOrder;
            // Orders in a final state drop out of the pending count entirely. An unknown order
            // first seen in a final state is never added.
            if (IsFinalState(orderInfo.EntrustStatus))
            {
                Orders.TryRemove(orderKey, out orgOrder);
                return;
            }

            if (Orders.TryGetValue(orderKey, out orgOrder))
            {
                // An existing order is rewritten only when IsOrderChange accepts the push, so a
                // repeated or older push leaves it unchanged.
                if (IsOrderChange(orgOrder, orderInfo.EntrustAmount, orderInfo.BusinessAmount, orderInfo.EntrustStatus))
                {
                    UpdateOrder(orgOrder, orderInfo);
                    return;
                }
            }
            else
            {
                var order = new OrderField();
                UpdateOrder(order, orderInfo);
                Orders.TryAdd(orderKey, order);
            }
        }

        public void OnRspTrade(RspQryBusiness tradeInfo)
        {
            var tradeKey = string.Format("{0}-{1}", tradeInfo.SessionNo, tradeInfo.EntrustReference);

            double oldVol = 0;
            // Keeps the largest cumulative traded volume seen per order. If 3 is stored, a push of
            // 5 stores 5, and a later push of 4 is ignored. TryUpdate succeeds only if the value
            // is still oldVol.
            if (TradeVolInfos.TryGetValue(tradeKey, out oldVol))
            {
                if (tradeInfo.BusinessAmountTot > oldVol)
                {
                    TradeVolInfos.TryUpdate(tradeKey, tradeInfo.BusinessAmountTot, oldVol);
                }
            }
            else
            {
                TradeVolInfos.TryAdd(tradeKey, tradeInfo.BusinessAmountTot);
            }
        }

        #region 私有方法
        private void UpdateOrder(OrderField orgOrder, RspQryOrder orderInfo)
        {
            orgOrder.InstructNo = orderInfo.InstructNo;
            orgOrder.SessionNo = orderInfo.SessionNo;
            orgOrder.OrderRef = orderInfo.EntrustReference;
            orgOrder.OrderVolume = orderInfo.EntrustAmount;
            orgOrder.TradeVolume = orderInfo.BusinessAmount;
            orgOrder.CancelVolume = orderInfo.WithdrawAmount;
            orgOrder.OrderStatus = orderInfo.EntrustStatus;
        }

        private bool IsOrderChange(OrderField orgOrder, int nOrderVolume, int nTotalTradeVolume, char orderStatus)
        {
            // A status change is accepted whenever RspQryOrder.IsNewStatus allows it. With the
            // same status, only a higher traded volume or a changed order volume counts as a
            // change.
            if (RspQryOrder.IsNewStatus(orgOrder.OrderStatus, orderStatus))
            {
                return true;
            }
            return orgOrder.OrderStatus == orderStatus && (orgOrder.TradeVolume < nTotalTradeVolume || orgOrder.OrderVolume != nOrderVolume);
        }

        private static bool IsFinalState(char orderState)
        {
            return FinalState.Contains(orderState);
        }
        #endregion
    }
}
