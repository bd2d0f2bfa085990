/*
 * Works out which holds have disappeared during a refresh. It starts from a copy of the known
 * holds and crosses off each hold that SetHold reports. When the last report arrives, it passes a
 * cleared copy of every hold left over to the delete callback. CombHoldZeroDeal does the same for
 * combination holds, using its own key and clear helpers.
 */
using System;
using System.Collections.Concurrent;
using Prironor.DataModel.Rsponse;

namespace Prironor.Business.Core.Services.Detail
{
    public class HoldZeroDeal
    {
        private ConcurrentDictionary<string, RspQryHold> holds;
        private Action<RspQryHold> delHoldAction;
        public HoldZeroDeal(ConcurrentDictionary<string, RspQryHold> orgHolds,Action<RspQryHold> delHold)
        {
            // Copying the dictionary means that removals here never touch the caller's collection.
            holds = new ConcurrentDictionary<string, RspQryHold>(orgHolds);
            delHoldAction = delHold;
        }


        public void SetHold(RspQryHold hold,bool bEnd)
        {
            var key = RspQryHoldEx.GetHoldKey(hold);
            RspQryHold tmp;
            // Removing an absent key does nothing, so a repeated or unknown hold is harmless.
            holds.TryRemove(RspQryHoldEx.GetHoldKey(hold),out tmp);

            if (bEnd)
            {
                // Example: start with keys A, B and C, then call SetHold(A,false) and
                // SetHold(B,true); C is left, so a cleared copy of C goes to the callback. The
                // clear is applied to the Copy result, not to the stored entry.
                foreach (var kp in holds)
                {
                    var h = kp.Value.Copy();
                    RspQryHoldEx.ClearHoldData(h);
                    if (delHoldAction!=null)
                    {
                        delHoldAction(h);
                    }
                }
            }
        }
    }
    
    public class CombHoldZeroDeal
    {
        private ConcurrentDictionary<string, RspCombHold> holds;
        private Action<RspCombHold> delHoldAction;

        public CombHoldZeroDeal(ConcurrentDictionary<string,RspCombHold> orgHolds, Action<RspCombHold> delHold)
        {
            holds = new ConcurrentDictionary<string, RspCombHold>(orgHolds);
            delHoldAction = delHold;
        }

        public void SetHold(RspCombHold hold, bool bEnd)
        {
            var key = RspExchCombHoldEx.GetHoldKey(hold);
            RspCombHold tmp;
            holds.TryRemove(RspExchCombHoldEx.GetHoldKey(hold), out tmp);

            if (bEnd)
            {
                foreach (var kp in holds)
                {
                    var h = kp.Value.Copy();
                    RspExchCombHoldEx.ClearHoldData(h);
                    if (delHoldAction != null)
                    {
                        delHoldAction(h);
                    }
                }
            }
        }
    }
}
