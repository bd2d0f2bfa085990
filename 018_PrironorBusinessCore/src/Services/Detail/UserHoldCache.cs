/*
 * Keeps one hold object per hold key. The dictionary finds it by key and the queue remembers the
 * order in which holds first arrived, and both hold the same instance.
 */
using Prironor.DataModel.Rsponse;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Prironor.Log;
using System.Linq;

namespace Prironor.Business.Core.Services.Detail
{
    internal class UserHoldCache
    {
        ConcurrentDictionary<string, RspQryHold> holdCoreDataDict;
        ConcurrentQueue<RspQryHold> holdCoreData;
        public UserHoldCache()
        {
            holdCoreDataDict = new ConcurrentDictionary<string, RspQryHold>();
            holdCoreData = new ConcurrentQueue<RspQryHold>();
        }

        public void SetHold(RspQryHold hold)
        {
            RspQryHold orgHold = null;
            var key = RspQryHoldEx.GetHoldKey(hold);
            // An existing hold is updated field by field in place, so the queued reference shows
            // the new values too; any field not copied here keeps its first value.
            if (holdCoreDataDict.TryGetValue(key, out orgHold))
            {
                orgHold.HoldAmount = hold.HoldAmount;
                orgHold.EnableAmount = hold.EnableAmount;
                orgHold.RealEnableAmount = hold.RealEnableAmount;
                orgHold.CurrentAmount = hold.CurrentAmount;
                orgHold.AveragePrice = hold.AveragePrice;
                orgHold.CostPrice = hold.CostPrice;
                orgHold.HoldIncome = hold.HoldIncome;
                orgHold.HoldIncomeFloat = hold.HoldIncomeFloat;
                orgHold.HoldMargin = hold.HoldMargin;
                orgHold.TASPositionPrice = hold.TASPositionPrice;
                orgHold.TASPositionVolumn = hold.TASPositionVolumn;
                orgHold.CanCombAmount = hold.CanCombAmount;
            }
            else
            {
                holdCoreDataDict.TryAdd(key, hold);
                holdCoreData.Enqueue(hold);
            }
        }
        public List<RspQryHold> GetHolds()
        {
            // Returns a snapshot list in first-arrival order, so later SetHold calls that add
            // holds don't change a list already returned.
            return holdCoreData.ToList();
        }
    }
}
