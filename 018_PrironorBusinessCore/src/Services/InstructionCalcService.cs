/*
 * Holds one InstructOrderInfo per instruction number and routes order, trade, insert-result and
 * instruction pushes to it; GetUnPendingVol then reports how much of an instruction's volume is
 * still free. A single shared instance is reached through GetInstance. InitCalc must run before
 * order data arrives: it subscribes the handlers and replays all existing orders and trades.
 * Pre-freezes placed by OrderPreFrozen are cleared across every instruction whenever ClientService
 * signals that data is initialised.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 指令口径计算
    /// </summary>
    public class InstructionCalcService
    {
        /// <summary>
        /// Created once by the static initializer. The constructor is protected, so other code goes
        /// through GetInstance.
        /// </summary>
        private static InstructionCalcService _CalcService = new InstructionCalcService();

        private ConcurrentDictionary<string, InstructOrderInfo> InstructColl;

        public static InstructionCalcService GetInstance()
        {
            return _CalcService;
        }

        protected InstructionCalcService()
        {
            InstructColl = new ConcurrentDictionary<string, InstructOrderInfo>();
        }

        /// <summary> 初始化计算模块 </summary>
        public void InitCalc()
        {
            // 固定计算模块的响应顺序，必须要第一个注册,计算模块要在数据响应前注册
            ClientService.GetInstance().RspEntrustNotice -= OnRspOrderInsert;
            // Each handler is removed before it is added, so calling InitCalc again does not
            // register it twice.
            ClientService.GetInstance().RspEntrustNotice += OnRspOrderInsert;

            ClientService.GetInstance().OrderNotify -= OnRspOrder;
            ClientService.GetInstance().OrderNotify += OnRspOrder;            // 响应Order

            ClientService.GetInstance().TradeNotify -= OnRspTrade;
            ClientService.GetInstance().TradeNotify += OnRspTrade;            // 响应Trade

            InstructionService.GetInstance().InstructionNotify -= OnInstruct;
            InstructionService.GetInstance().InstructionNotify += OnInstruct;
            ClientService.GetInstance().DataInitedNotify -= DataInitedNotify;
            ClientService.GetInstance().DataInitedNotify += DataInitedNotify;

            // Replaying the orders and trades ClientService already holds rebuilds the
            // per-instruction state from existing data.
            var orders = ClientService.GetInstance().GetAllOrders("");
            foreach (var item in orders)
            {
                OnRspOrder(item);
            }

            var trades = ClientService.GetInstance().GetAllTrades("");
            foreach (var item in trades)
            {
                OnRspTrade(item);
            }
        }

        public double GetUnPendingVol(string instructNo)
        {
            InstructOrderInfo instructInfo;
            if (InstructColl.TryGetValue(instructNo, out instructInfo))
            {
                return instructInfo.GetUnPendingVol();
            }
            // An instruction that is not yet tracked reports 0 free volume.
            return 0;
        }

        /// <summary> 清空预冻结数据 </summary>
        public void CheckOrderPreFrozen()
        {
            // Clears pre-freezes for every tracked instruction. Orders, trades and instruction
            // volumes are kept.
            foreach(var kv in InstructColl)
            {
                kv.Value.CheckOrderPreFrozen();
            }
        }

        /// <summary> 下单预冻结 </summary>
        public int OrderPreFrozen(CalcInstructOrderFrozen OrderFrozen)
        {
            // Returns 1 only for a blank instruction number. It returns 0 even when the
            // instruction is not tracked, and in that case nothing is frozen.
            if (string.IsNullOrWhiteSpace(OrderFrozen.InstructNo))
            {
                return 1;
            }

            InstructOrderInfo instructInfo;
            if (InstructColl.TryGetValue(OrderFrozen.InstructNo, out instructInfo))
            {
                instructInfo.PreFrozen(OrderFrozen);
            }
            return 0;
        }

        /// <summary> 撤单预冻结 </summary>
        public int CancelPreFrozen(CalcInstructOrderFrozen OrderFrozen)
        {
            if (string.IsNullOrWhiteSpace(OrderFrozen.InstructNo))
            {
                return 1;
            }

            InstructOrderInfo instructInfo;
            if (InstructColl.TryGetValue(OrderFrozen.InstructNo, out instructInfo))
            {
                instructInfo.CancelPreFrozen(OrderFrozen);
            }
            return 0;
        }

        public void OnInstruct(RspInstruct instruct)
        {
            if (instruct == null || string.IsNullOrWhiteSpace(instruct.InstructNo))
            {
                return;
            }

            var instructInfo = CheckedInstruct(instruct.InstructNo);
            if (instructInfo != null)
            {
                // Instruction pushes create the entry if it is missing and overwrite its
                // instruction volume and starting traded volume.
                instructInfo.SetInstructInfo(instruct.InstructAmount, instruct.BeginBusinessAmount);
            }
        }

        public void OnRspOrderInsert(RspEntrust value)
        {
            if (string.IsNullOrWhiteSpace(value.InstructNo))
            {
                return;
            }

            InstructOrderInfo instructInfo;
            // Insert results apply only to instructions already tracked and never create an entry.
            if (InstructColl.TryGetValue(value.InstructNo, out instructInfo))
            {
                instructInfo.OnRspOrderInsert(value);
            }
        }

        public void OnRspOrder(RspQryOrder orderInfo)
        {
            if (orderInfo == null)
            {
                return;
            }

            // Orders and trades create the entry through CheckedInstruct, so they accumulate even
            // before the instruction itself is seen. Its instruction volume stays 0 until
            // OnInstruct sets it.
            var instructInfo = CheckedInstruct(orderInfo.InstructNo);
            if (instructInfo != null)
            {
                instructInfo.OnRspOrder(orderInfo);
            }
        }

        public void OnRspTrade(RspQryBusiness tradeInfo)
        {
            if (tradeInfo == null)
            {
                return;
            }

            var instructInfo = CheckedInstruct(tradeInfo.InstructNo);
            if (instructInfo != null)
            {
                instructInfo.OnRspTrade(tradeInfo);
            }
        }

        private InstructOrderInfo CheckedInstruct(string instructNo)
        {
            // A blank instruction number returns null, which every caller treats as nothing to
            // update.
            if (string.IsNullOrWhiteSpace(instructNo))
            {
                return null;
            }
            InstructOrderInfo instructInfo;
            if (!InstructColl.TryGetValue(instructNo, out instructInfo))
            {
                instructInfo = new InstructOrderInfo(instructNo);
                // If another thread added the key first, GetOrAdd returns that registered object
                // instead of this one.
                instructInfo = InstructColl.GetOrAdd(instructNo, instructInfo);
            }
            return instructInfo;
        }
        /// <summary> 主、资登录时，预冻结数据清空，以主、资返回数据为准 </summary>
        private void DataInitedNotify(UserBase user)
        {
            CheckOrderPreFrozen();
        }
    }
}
