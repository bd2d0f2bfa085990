/*
 * Keeps a lookup of child-command entrust records so that order and trade query results can be
 * tagged with the command ids they belong to. Callers queue records, and one background thread
 * moves them into a dictionary keyed by entrust number, session number and entrust reference. That
 * thread also notifies TradeOrderMgr of each record. Matching reads the dictionary directly, so a
 * record that is queued but not yet processed is not found.
 */
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Prironor.Business.Core.Services
{
    public class CmdTradeOrderData
    {
        /// <summary>
        /// Joins the three key fields with hyphens; for example, entrust 100, session 2 and
        /// reference 7 give "100-2-7".
        /// </summary>
        public const string CmdOrderFormat = "{0}-{1}-{2}";

        Thread thdDealCmdEntrsut;

        /// <summary>
        /// Created when the type is initialized, so the consumer thread starts once, on first use.
        /// </summary>
        private static CmdTradeOrderData cmdOrderDataInstance = new CmdTradeOrderData();

        protected CmdTradeOrderData()
        {
            thdDealCmdEntrsut = new Thread(dealCmdEntrust);
            // As a background thread, it does not keep the process alive while it waits for
            // records.
            thdDealCmdEntrsut.IsBackground = true;
            thdDealCmdEntrsut.Start();
        }

        public static CmdTradeOrderData GetInstance()
        {
            return cmdOrderDataInstance;
        }

        BlockingCollection<CmdEntrustInfo> addingCmdEntrust = new BlockingCollection<CmdEntrustInfo>();
        ConcurrentDictionary<string, CmdEntrustInfo> cmdEntrustColl = new ConcurrentDictionary<string, CmdEntrustInfo>();

        /// <summary>
        /// 添加子指令
        /// </summary>
        public void AddCmdEntrustInfo(CmdEntrustInfo value)
        {
            // Returns at once; the record can be matched only after the worker thread has
            // processed it.
            addingCmdEntrust.Add(value);
        }

        private void doAddCmdEntrustInfo(CmdEntrustInfo value)
        {
            string key = string.Format(CmdOrderFormat, value.EntrustNo, value.SessionNo, value.EntrustReference);
            // TryAdd keeps the first record for a key; a later duplicate is dropped but is still
            // passed on to the notification.
            cmdEntrustColl.TryAdd(key, value);

            TradeOrderMgr.GetInstance().NotifyCmdLegEntrustAdd(value);
        }

        private void dealCmdEntrust()
        {
            // Blocks until a record arrives and handles records one at a time, in the order they
            // were queued.
            foreach (CmdEntrustInfo value in addingCmdEntrust.GetConsumingEnumerable())
            {
                doAddCmdEntrustInfo(value);
            }
        }

        public bool MatchCmdId(RspQryOrder order)
        {
            CmdEntrustInfo value;
            string key = string.Format(CmdOrderFormat, order.EntrustNo, order.SessionNo, order.EntrustReference);

            // On a hit, copies both command ids onto the order and returns true; on a miss, leaves
            // the order unchanged.
            if (cmdEntrustColl.TryGetValue(key, out value))
            {
                order.CmdId = value.CmdId;
                order.ChildCmdId = value.ChildCmdId;
                return true;
            }
            return false;
        }

        public bool MatchCmdId(RspQryBusiness business)
        {
            CmdEntrustInfo value;
            string key = string.Format(CmdOrderFormat, business.EntrustNo, business.SessionNo, business.EntrustReference);

            // Uses the same key and lookup as the order overload, here for trade results.
            if (cmdEntrustColl.TryGetValue(key, out value))
            {
                business.CmdId = value.CmdId;
                business.ChildCmdId = value.ChildCmdId;
                return true;
            }
            return false;
        }
    }
}
