// Stand-in for the native trade-command engine inside the 003/020 bridge: the machine code was in the mixed-mode DLL and cannot be had here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace NativeEngines.TradeCmd
{
    /// <summary>
    /// The position sync trigger (TriggerID "PositionSyncTrigger") of the file trace (027's
    /// SyncCmdManager): the command is created without instrument or volume, and each modify names
    /// them in its TriggerExtraParam (017's UserPositionSyncModel: 1 exchange, 2 product,
    /// 3 instrument, 5 net position, 6 target position). The command then trades the target less
    /// the net (a buy when the target is more, a sell when less) in the slices of its plan, and keeps
    /// running for the next modify: a round that has traded its volume is reported with SyncDone.
    /// </summary>
    public partial class TradeCmdEngine
    {
        public const string PositionSync = "PositionSyncTrigger";
        /// <summary>The run status error number with which the caller starts its next sync.</summary>
        public const int SyncDone = 10000;

        /// <summary>
        /// Takes a sync command's instrument and round from its trigger (called with the lock held):
        /// its volume becomes what it has traded so far plus the gap. The slice timing of the plan
        /// before the modify is kept; a new instrument or side withdraws the orders still working.
        /// </summary>
        private void Retarget(Cmd cmd, CmdPlan before)
        {
            if (cmd.TriggerID != PositionSync) return;
            var f = SyncFields(cmd.TriggerExtraParam, cmd.TriggerExtraParamLen);
            f.TryGetValue(1, out object exchange);
            f.TryGetValue(2, out object product);
            f.TryGetValue(3, out object instrument);
            f.TryGetValue(5, out object net);
            f.TryGetValue(6, out object target);
            int gap = (int)(long)(target ?? 0L) - (int)(long)(net ?? 0L);
            sbyte side = gap < 0 ? (sbyte)'2' : (sbyte)'1';
            if ((instrument as string ?? "") != (cmd.InstrumentID ?? "") || (gap != 0 && side != cmd.Direction))
                foreach (var o in LiveOrders(cmd.CmdID)) _trade?.ReqOrderAction(o.Clone(), NextRequest());
            cmd.ExchangeID = exchange as string ?? "";
            cmd.ProductID = product as string ?? "";
            cmd.InstrumentID = instrument as string ?? "";
            if (gap != 0) cmd.Direction = side;
            cmd.OrderVolume = (int)Traded(cmd) + Math.Abs(gap);
            if (before != null) _plans[cmd.CmdID].NextSlice = before.NextSlice;
        }

        /// <summary>The fields of a protobuf message by number: varints as long, length-delimited ones as UTF-8 text.</summary>
        private static Dictionary<int, object> SyncFields(IntPtr data, int len)
        {
            var f = new Dictionary<int, object>();
            if (data == IntPtr.Zero || len <= 0) return f;
            var b = new byte[len];
            Marshal.Copy(data, b, 0, len);
            foreach (var (field, wire, value, at) in CmdPlan.Walk(b, 0, len))
            {
                if (wire == 0) f[field] = value;
                if (wire == 2) f[field] = Encoding.UTF8.GetString(b, at, Math.Min((int)value, len - at));
            }
            return f;
        }
    }
}
