// Stand-in for the native trade-command engine inside the 003/020 bridge: the machine code was in the mixed-mode DLL and cannot be had here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace NativeEngines.TradeCmd
{
    /// <summary>One leg of a user combination, as the command's parameters name it.</summary>
    internal class CombLeg
    {
        public string FundAccount, ExchangeID, InstrumentID;
        public sbyte Direction = (sbyte)'1', OffsetFlag = (sbyte)'1', HedgeType = (sbyte)'0';
        public double BaseSize = 1;
    }

    /// <summary>
    /// A user-combination command (ExecuteID "Strategy_Comb", 017 CMDClientService.EntrustUserComb):
    /// its ExtraParam is the combination (017's UserCombContractModelProto) whose legs (field 16)
    /// name account, exchange, contract, direction, hedge, open/close and size. Running, it sends
    /// one order for each leg: the leg's direction (reversed when the combination is sold), its size
    /// times the command's volume, at the leg's latest price (the legs' quotes are subscribed, and
    /// the orders wait until each leg has one).
    /// </summary>
    public partial class TradeCmdEngine
    {
        public const string UserCombExecuteID = "Strategy_Comb";
        private readonly Dictionary<string, Timer> _legWaits = new Dictionary<string, Timer>();

        private void WorkLegs(Cmd cmd)
        {
            var sends = new List<KeyValuePair<Cmd, CmdOrder>>();
            lock (_lock)
            {
                bool over = cmd.RunStatus != Run || _orders.Any(o => o.CmdID == cmd.CmdID);
                if (over && _legWaits.TryGetValue(cmd.CmdID, out var idle)) { idle.Dispose(); _legWaits.Remove(cmd.CmdID); }
                if (over || !InTradingTime()) return;
                var legs = Legs(cmd.ExtraParam, cmd.ExtraParamLen);
                if (legs.Count == 0) return;
                var prices = legs.Select(l => _lastPrices.TryGetValue(l.ExchangeID + "." + l.InstrumentID, out double p) ? p : 0).ToList();
                if (prices.Any(p => p <= 0))
                {
                    // The legs' quotes are asked for once; the command is worked again until each leg has a price.
                    if (!_legWaits.ContainsKey(cmd.CmdID))
                    {
                        foreach (var l in legs) _md?.SubscribeQuote(l.ExchangeID, l.InstrumentID);
                        _legWaits[cmd.CmdID] = new Timer(_ => Work(cmd), null, 200, 200);
                    }
                    return;
                }
                if (_legWaits.TryGetValue(cmd.CmdID, out var wait)) { wait.Dispose(); _legWaits.Remove(cmd.CmdID); }
                for (int i = 0; i < legs.Count; i++)
                {
                    var leg = legs[i];
                    var legCmd = cmd.Clone();
                    legCmd.AccountID = string.IsNullOrEmpty(leg.FundAccount) ? cmd.AccountID : leg.FundAccount;
                    legCmd.ExchangeID = leg.ExchangeID;
                    legCmd.InstrumentID = leg.InstrumentID;
                    legCmd.Direction = cmd.Direction == (sbyte)'2' ? (leg.Direction == (sbyte)'1' ? (sbyte)'2' : (sbyte)'1') : leg.Direction;
                    legCmd.OffsetFlag = leg.OffsetFlag;
                    legCmd.HedgeType = leg.HedgeType;
                    sends.Add(new KeyValuePair<Cmd, CmdOrder>(legCmd, NewOrder(legCmd, prices[i], leg.BaseSize * cmd.OrderVolume)));
                }
            }
            foreach (var s in sends) SendOrder(s.Key, s.Value);
        }

        /// <summary>The legs (field 16) of the combination in a command's parameters.</summary>
        internal static List<CombLeg> Legs(IntPtr data, int len)
        {
            var legs = new List<CombLeg>();
            if (data == IntPtr.Zero || len <= 0) return legs;
            var b = new byte[len];
            Marshal.Copy(data, b, 0, len);
            foreach (var (field, start, size) in Fields(b, 0, len))
            {
                if (field != 16 || size < 0) continue;
                var leg = new CombLeg();
                foreach (var (f, s, n) in Fields(b, start, start + size))
                {
                    if (n < 0)
                    {
                        if (f == 15) leg.BaseSize = BitConverter.ToDouble(b, s);
                        continue;
                    }
                    string text = Encoding.UTF8.GetString(b, s, n);
                    sbyte first = text.Length > 0 ? (sbyte)text[0] : (sbyte)0;
                    switch (f)
                    {
                        case 6: leg.FundAccount = text; break;
                        case 8: leg.ExchangeID = text; break;
                        case 10: leg.InstrumentID = text; break;
                        case 11: if (first != 0) leg.Direction = first; break;
                        case 13: if (first != 0) leg.HedgeType = first; break;
                        case 14: if (first != 0) leg.OffsetFlag = first; break;
                    }
                }
                legs.Add(leg);
            }
            return legs;
        }

        /// <summary>A protobuf message's fields: number, start and length of a length-delimited value; a double's start with length -1; others skipped.</summary>
        private static IEnumerable<(int, int, int)> Fields(byte[] b, int i, int end)
            => CmdPlan.Walk(b, i, end).Where(f => f.Wire == 1 || f.Wire == 2).Select(f => (f.Field, f.At, f.Wire == 1 ? -1 : (int)f.Value)).ToList();
    }
}
