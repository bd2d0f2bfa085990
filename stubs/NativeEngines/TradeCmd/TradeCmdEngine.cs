// Stand-in for the native trade-command engine inside the 003/020 bridge: the machine code was in the mixed-mode DLL and cannot be had here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace NativeEngines.TradeCmd
{
    public class Cmd
    {
        public string UserID, TradeAddress, OperatorID, AccountID, StrategyID, CmdID, ExchangeID, InstrumentID;
        public string TraderId, ProdAccount, CombiNo, Remarks, Message;
        public string MTSystemID, MTBrokerID, Password, ProductID, ExecuteID, TriggerID, StrategyKey, StrategyInfo;
        public sbyte Direction, OffsetFlag, HedgeType, RunStatus, StrategyStatus;
        public double OrderPrice, TradePrice;
        public int OrderVolume, TradeAmount, CancelAmount, TradingDay, OrderDate, OrderTime, UpdateTime;
        public int ExtraParamLen, TriggerExtraParamLen, MessageExtraParamLen;
        public IntPtr ExtraParam, TriggerExtraParam, MessageExtraParam;
        public Cmd Clone() => (Cmd)MemberwiseClone();
    }

    public class CmdOrder
    {
        public string CmdID, ChildCmdID, EntrustReference, ConfirmNo, FundAccount, ExchangeID, InstrumentID, ErrorMsg;
        public int RequestID, EntrustNo, SessionNo, EntrustTime, TradingDay;
        public sbyte Direction, OffsetFlag, HedgeType, Status;
        public double Price, Amount, BusinessAmount, WithdrawAmount;
        internal DateTime SentAt;
        // Set when the order is cancelled to be replaced: its cancel is neither counted nor worked again.
        internal bool Replaced;
        public CmdOrder Clone() => (CmdOrder)MemberwiseClone();
    }

    public class CmdFill
    {
        public string CmdID, FundAccount, InstrumentID;
        public sbyte Direction;
        public double Price, Amount;
        public int Time;
    }

    /// <summary>Callbacks the engine makes (the bridge's SPI side).</summary>
    public interface ICmdSpi
    {
        void OnRspCmdInsert(Cmd cmd, int errorId, string errorMsg, int requestId, bool isLast);
        void OnRspCmdAction(Cmd cmd, int errorId, string errorMsg, int requestId, bool isLast);
        void OnRspCmdStatusAction(Cmd cmd, int errorId, string errorMsg, int requestId, bool isLast);
        void OnRspQryCmd(Cmd cmd, int errorId, string errorMsg, int requestId, bool isLast);
        void OnRspQryCmdOrder(CmdOrder order, int errorId, string errorMsg, int requestId, bool isLast);
        void OnRtnCmd(Cmd cmd, int errorId, string errorMsg);
        void OnRtnTradeCmdRisk(Cmd cmd, sbyte riskType, string riskContent);
        void OnRtnCmdOrder(CmdOrder order);
    }

    /// <summary>Where the engine sends the commands' orders.</summary>
    public interface ICmdTradeAdapter
    {
        int ReqOrderInsert(Cmd cmd, CmdOrder order, int requestId);
        int ReqOrderAction(CmdOrder order, int requestId);
    }

    public interface ICmdMdAdapter
    {
        int SubscribeQuote(string exchangeId, string instrumentId);
        int UnSubscribeQuote(string exchangeId, string instrumentId);
    }

    /// <summary>Where the engine keeps its commands and their orders.</summary>
    public interface ICmdStore
    {
        int TradeCmdInsert(Cmd cmd);
        int TradeCmdUpdate(Cmd cmd);
        int TradeCmdOrderInsert(CmdOrder order);
    }

    /// <summary>
    /// How a command is worked, from what the algorithmic orders send: StrategyKey "TwapOrder" is a
    /// TWAP (ExtraParam: mode, slice percent or amount, interval and retry in seconds, start and end
    /// as yyyyMMddHHmmss; ExecuteID "TWAPEXE" the same); ExecuteID "FIXEDLIMIT" an iceberg (ExtraParam: min and max shown amount);
    /// TriggerID "TOP" waits until the latest price reaches the order price (a buy at or below it,
    /// a sell at or above). Any other command sends its rest at once.
    /// </summary>
    internal class CmdPlan
    {
        public bool Twap, Iceberg, OnLastPrice;
        public double SlicePercent, SliceAmount, MinShow, MaxShow;
        public TimeSpan Interval, Retry;
        public DateTime Start = DateTime.MinValue, End = DateTime.MaxValue, NextSlice;

        public static CmdPlan Of(Cmd c)
        {
            var p = new CmdPlan { Twap = c.StrategyKey == "TwapOrder" || c.ExecuteID == "TWAPEXE", Iceberg = c.ExecuteID == "FIXEDLIMIT", OnLastPrice = c.TriggerID == "TOP" };
            var f = Fields(c.ExtraParam, c.ExtraParamLen);
            if (p.Twap)
            {
                // Mode 0 slices by percent of the volume, 1 by amount.
                if (Num(f, 1) == 0) p.SlicePercent = Num(f, 2); else p.SliceAmount = Num(f, 3);
                p.Interval = TimeSpan.FromSeconds(Num(f, 4));
                p.Retry = TimeSpan.FromSeconds(Num(f, 5));
                p.Start = Time((long)Num(f, 6), DateTime.MinValue);
                p.End = Time((long)Num(f, 7), DateTime.MaxValue);
            }
            if (p.Iceberg) { p.MinShow = Num(f, 13); p.MaxShow = Num(f, 14); }
            return p;
        }

        private static double Num(Dictionary<int, double> f, int field) => f.TryGetValue(field, out var v) ? v : 0;

        private static DateTime Time(long t, DateTime none)
        {
            return t > 0 && DateTime.TryParseExact(t.ToString(), "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out var d) ? d : none;
        }

        /// <summary>The numeric fields of a protobuf message (varints, doubles and floats) by field number.</summary>
        private static Dictionary<int, double> Fields(IntPtr data, int len)
        {
            var f = new Dictionary<int, double>();
            if (data == IntPtr.Zero || len <= 0) return f;
            var b = new byte[len];
            Marshal.Copy(data, b, 0, len);
            foreach (var (field, wire, value, at) in Walk(b, 0, len))
            {
                if (wire == 0) f[field] = value;
                if (wire == 1) f[field] = BitConverter.ToDouble(b, at);
                if (wire == 5) f[field] = BitConverter.ToSingle(b, at);
            }
            return f;
        }

        /// <summary>
        /// The fields of the protobuf message in b from i to end, in order: number, wire type, value
        /// (a varint's own; a length-delimited one's length) and where the value's bytes start.
        /// </summary>
        internal static IEnumerable<(int Field, int Wire, long Value, int At)> Walk(byte[] b, int i, int end)
        {
            ulong Varint() { ulong v = 0; for (int s = 0; i < end; s += 7) { byte x = b[i++]; v |= (ulong)(x & 0x7f) << s; if (x < 0x80) break; } return v; }
            while (i < end)
            {
                ulong tag = Varint();
                int field = (int)(tag >> 3);
                switch ((int)(tag & 7))
                {
                    case 0: yield return (field, 0, (long)Varint(), i); break;
                    case 1: yield return (field, 1, 0, i); i += 8; break;
                    case 2: { int n = (int)Varint(); yield return (field, 2, n, i); i += n; break; }
                    case 5: yield return (field, 5, 0, i); i += 4; break;
                    default: yield break;
                }
            }
        }
    }

    /// <summary>
    /// Runs each command as working orders for its remaining volume, one at a time, as its plan
    /// says (CmdPlan): run ('0') sends, pause ('1') stops sending, terminate ('2') cancels what is
    /// working. Fills add up on the command, which ends (terminated) once its whole volume has
    /// traded.
    /// </summary>
    public partial class TradeCmdEngine
    {
        public const sbyte Run = (sbyte)'0', Pause = (sbyte)'1', Terminate = (sbyte)'2';
        // Order states as the trade adapters report them.
        public const sbyte OrderSending = (sbyte)'1', OrderCancelled = (sbyte)'6', OrderPartCancelled = (sbyte)'5', OrderFilled = (sbyte)'8', OrderRejected = (sbyte)'9';

        private readonly object _lock = new object();
        private readonly Dictionary<string, Cmd> _cmds = new Dictionary<string, Cmd>();
        private readonly List<CmdOrder> _orders = new List<CmdOrder>();
        private readonly List<CmdFill> _fills = new List<CmdFill>();
        private readonly Dictionary<string, double> _lastPrices = new Dictionary<string, double>();
        // The day's lower and upper limit prices by instrument, from its quotes.
        private readonly Dictionary<string, KeyValuePair<double, double>> _limits = new Dictionary<string, KeyValuePair<double, double>>();
        private readonly HashSet<string> _halted = new HashSet<string>();
        private readonly Dictionary<string, CmdPlan> _plans = new Dictionary<string, CmdPlan>();
        // Pushes of orders whose answer has not come yet, by entrust number.
        private readonly Dictionary<int, List<Action>> _early = new Dictionary<int, List<Action>>();
        private Timer _timer;
        private readonly List<KeyValuePair<int, int>> _tradingTimes = new List<KeyValuePair<int, int>>();
        private ICmdSpi _spi;
        private ICmdStore _store;
        private ICmdTradeAdapter _trade;
        private ICmdMdAdapter _md;
        private int _tradingDay, _serial, _nextOrderRequest = 1;

        public bool MdConnected { get; private set; }

        public void Init(int tradingDay, int exchangeTime, int maxSerialId)
        {
            lock (_lock) { _tradingDay = tradingDay; _serial = Math.Max(_serial, maxSerialId); }
        }

        public void RegisterSpi(ICmdSpi spi, ICmdStore store) { _spi = spi; if (store != null) _store = store; }
        public void RegisterAdapter(ICmdTradeAdapter trade, ICmdMdAdapter md) { _trade = trade; _md = md; }

        public int SetTradingTime(IEnumerable<KeyValuePair<int, int>> beginEnd)
        {
            lock (_lock) { _tradingTimes.Clear(); _tradingTimes.AddRange(beginEnd); }
            return 0;
        }

        private static int Now() => int.Parse(DateTime.Now.ToString("HHmmss"));

        private Cmd Find(string cmdId)
        {
            lock (_lock) { _cmds.TryGetValue(cmdId ?? "", out var c); return c; }
        }

        public int ReqCmdInsert(Cmd req, bool run, int requestId)
        {
            Cmd cmd = req.Clone();
            lock (_lock)
            {
                _serial++;
                cmd.CmdID = string.Format("{0}{1:D6}", _tradingDay, _serial);
                cmd.TradingDay = _tradingDay;
                cmd.OrderDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                cmd.OrderTime = Now();
                cmd.UpdateTime = cmd.OrderTime;
                cmd.RunStatus = run ? Run : Pause;
                cmd.TradeAmount = cmd.CancelAmount = 0;
                cmd.TradePrice = 0;
                _cmds[cmd.CmdID] = cmd;
                _plans[cmd.CmdID] = CmdPlan.Of(cmd);
                Retarget(cmd, null);
            }
            _store?.TradeCmdInsert(cmd.Clone());
            _spi?.OnRspCmdInsert(cmd.Clone(), 0, null, requestId, true);
            _md?.SubscribeQuote(cmd.ExchangeID, cmd.InstrumentID);
            if (run) Work(cmd);
            return 0;
        }

        /// <summary>Takes back a stored command (after a restart) under its own id.</summary>
        public int ReqCmdRestore(Cmd stored, bool run, int requestId)
        {
            Cmd cmd = stored.Clone();
            lock (_lock) { _cmds[cmd.CmdID] = cmd; _plans[cmd.CmdID] = CmdPlan.Of(cmd); }
            _md?.SubscribeQuote(cmd.ExchangeID, cmd.InstrumentID);
            Notify(cmd);
            if (run && cmd.RunStatus == Run) Work(cmd);
            return 0;
        }

        /// <summary>
        /// Takes the new price, volume, remarks, parameters and strategy of the command from change;
        /// a price outside the day's limits (from the instrument's quote) is refused. A working
        /// order at another price, or larger than the new remaining volume, is replaced at the new
        /// price and size, as ModifyOrderPrice does.
        /// </summary>
        public int ReqCmdAction(Cmd change, int requestId)
        {
            Cmd cmd = Find(change.CmdID);
            if (cmd == null)
            {
                _spi?.OnRspCmdAction(change.Clone(), 1, "command not found", requestId, true);
                return -1;
            }
            KeyValuePair<double, double> limits;
            bool limited;
            lock (_lock) { limited = _limits.TryGetValue(cmd.ExchangeID + "." + cmd.InstrumentID, out limits); }
            if (limited && change.OrderPrice > 0 && (change.OrderPrice < limits.Key || change.OrderPrice > limits.Value))
            {
                _spi?.OnRspCmdAction(cmd.Clone(), 3, "price outside the day's limits", requestId, true);
                return -1;
            }
            List<CmdOrder> repriced;
            double rest;
            lock (_lock)
            {
                rest = change.OrderVolume - Traded(cmd);
                repriced = LiveOrders(cmd.CmdID).Where(o => o.Price != change.OrderPrice || o.Amount - o.BusinessAmount > rest).ToList();
                cmd.OrderPrice = change.OrderPrice;
                cmd.OrderVolume = change.OrderVolume;
                if (change.Remarks != null) cmd.Remarks = change.Remarks;
                if (change.ExtraParamLen > 0) { cmd.ExtraParamLen = change.ExtraParamLen; cmd.ExtraParam = change.ExtraParam; }
                if (change.TriggerExtraParamLen > 0) { cmd.TriggerExtraParamLen = change.TriggerExtraParamLen; cmd.TriggerExtraParam = change.TriggerExtraParam; }
                if (change.TriggerID != null) cmd.TriggerID = change.TriggerID;
                if (change.ExecuteID != null) cmd.ExecuteID = change.ExecuteID;
                if (change.StrategyKey != null) cmd.StrategyKey = change.StrategyKey;
                if (change.StrategyInfo != null) cmd.StrategyInfo = change.StrategyInfo;
                cmd.UpdateTime = Now();
                _plans.TryGetValue(cmd.CmdID, out var before);
                _plans[cmd.CmdID] = CmdPlan.Of(cmd);
                Retarget(cmd, before);
            }
            _spi?.OnRspCmdAction(cmd.Clone(), 0, null, requestId, true);
            Notify(cmd);
            foreach (var o in repriced)
            {
                if (rest > 0) ModifyOrderPrice(cmd.CmdID, o.ChildCmdID, o.SessionNo, o.EntrustReference, cmd.OrderPrice, rest);
                else _trade?.ReqOrderAction(o.Clone(), NextRequest());
            }
            if (cmd.RunStatus == Run) Work(cmd);
            return 0;
        }

        public int ReqCmdStatusAction(string cmdId, sbyte runStatus, int requestId)
        {
            Cmd cmd = Find(cmdId);
            if (cmd == null)
            {
                _spi?.OnRspCmdStatusAction(new Cmd { CmdID = cmdId, RunStatus = runStatus }, 1, "command not found", requestId, true);
                return -1;
            }
            if (cmd.RunStatus == Terminate)
            {
                _spi?.OnRspCmdStatusAction(cmd.Clone(), 2, "command has ended", requestId, true);
                return -1;
            }
            lock (_lock) { cmd.RunStatus = runStatus; cmd.UpdateTime = Now(); }
            _spi?.OnRspCmdStatusAction(cmd.Clone(), 0, null, requestId, true);
            if (runStatus == Terminate)
            {
                foreach (var o in LiveOrders(cmd.CmdID)) _trade?.ReqOrderAction(o.Clone(), NextRequest());
                _md?.UnSubscribeQuote(cmd.ExchangeID, cmd.InstrumentID);
            }
            Notify(cmd);
            if (runStatus == Run) Work(cmd);
            return 0;
        }

        public int ReqQryCmd(string userId, string cmdId, int requestId)
        {
            List<Cmd> found;
            lock (_lock)
            {
                found = _cmds.Values.Where(c => (string.IsNullOrEmpty(userId) || c.UserID == userId) && (string.IsNullOrEmpty(cmdId) || c.CmdID == cmdId))
                    .Select(c => c.Clone()).ToList();
            }
            if (found.Count == 0) _spi?.OnRspQryCmd(null, 0, null, requestId, true);
            for (int i = 0; i < found.Count; i++) _spi?.OnRspQryCmd(found[i], 0, null, requestId, i == found.Count - 1);
            return 0;
        }

        public int ReqQryCmdOrder(string cmdId, int requestId)
        {
            List<CmdOrder> found;
            lock (_lock) { found = _orders.Where(o => string.IsNullOrEmpty(cmdId) || o.CmdID == cmdId).Select(o => o.Clone()).ToList(); }
            if (found.Count == 0) _spi?.OnRspQryCmdOrder(null, 0, null, requestId, true);
            for (int i = 0; i < found.Count; i++) _spi?.OnRspQryCmdOrder(found[i], 0, null, requestId, i == found.Count - 1);
            return 0;
        }

        public List<CmdFill> QryFills(string userId, string cmdId)
        {
            lock (_lock)
            {
                return _fills.Where(f => f.CmdID == cmdId && (string.IsNullOrEmpty(userId) || (Find(f.CmdID)?.UserID ?? userId) == userId)).ToList();
            }
        }

        /// <summary>
        /// Cancels the working order and sends the rest again at the new price (no more than amount,
        /// when one is given). The new order is booked before the cancel goes out.
        /// </summary>
        public int ModifyOrderPrice(string cmdId, string childCmdId, int sessionNo, string entrustRef, double price, double amount)
        {
            Cmd cmd = Find(cmdId);
            CmdOrder order, next;
            lock (_lock)
            {
                order = LiveOrders(cmdId).FirstOrDefault(o => !o.Replaced && (o.ChildCmdID == childCmdId || (o.SessionNo == sessionNo && o.EntrustReference == entrustRef)));
                if (cmd == null || order == null) return -1;
                order.Replaced = true;
                double rest = order.Amount - order.BusinessAmount;
                next = NewOrder(cmd, price, amount > 0 ? Math.Min(amount, rest) : rest);
            }
            _trade?.ReqOrderAction(order.Clone(), NextRequest());
            SendOrder(cmd, next);
            return 0;
        }

        private int NextRequest() { lock (_lock) { return _nextOrderRequest++; } }

        private static bool Ended(sbyte status) => status == OrderCancelled || status == OrderPartCancelled || status == OrderFilled || status == OrderRejected;

        private List<CmdOrder> LiveOrders(string cmdId) => _orders.Where(o => o.CmdID == cmdId && !Ended(o.Status)).ToList();

        private bool InTradingTime()
        {
            if (_tradingTimes.Count == 0) return true;
            int now = Now();
            return _tradingTimes.Any(t => now >= t.Key && now <= t.Value);
        }

        /// <summary>The command's traded volume, under _lock: fills are counted from the orders too, as an order's push may come before its fill.</summary>
        private double Traded(Cmd cmd) => Math.Max(cmd.TradeAmount, _orders.Where(o => o.CmdID == cmd.CmdID).Sum(o => o.BusinessAmount));

        /// <summary>
        /// A running command with no working order sends the next one its plan allows: a TWAP a
        /// slice once its interval has passed (within its start and end), an iceberg its shown
        /// amount (the whole rest when less than the minimum would be left), a command on the
        /// latest price its rest once that price is reached, any other its rest. A command without
        /// a price sends its orders without one (at the market).
        /// </summary>
        private void Work(Cmd cmd)
        {
            if (cmd.ExecuteID == UserCombExecuteID) { WorkLegs(cmd); return; }
            CmdOrder order;
            lock (_lock)
            {
                if (cmd.RunStatus != Run || LiveOrders(cmd.CmdID).Count > 0 || !InTradingTime() || _halted.Contains(cmd.ExchangeID + "." + cmd.InstrumentID)) return;
                double rest = cmd.OrderVolume - Traded(cmd);
                if (rest <= 0) return;
                _plans.TryGetValue(cmd.CmdID, out var plan);
                plan = plan ?? new CmdPlan();
                _lastPrices.TryGetValue(cmd.ExchangeID + "." + cmd.InstrumentID, out double last);
                DateTime now = DateTime.Now;
                double amount = rest;
                if (plan.Twap)
                {
                    StartTimer();
                    if (now < plan.Start || now > plan.End || now < plan.NextSlice) return;
                    double slice = plan.SliceAmount > 0 ? plan.SliceAmount : Math.Ceiling(cmd.OrderVolume * plan.SlicePercent / 100);
                    if (slice > 0) amount = Math.Min(rest, slice);
                    plan.NextSlice = now + plan.Interval;
                }
                if (plan.Iceberg && plan.MaxShow > 0 && rest - plan.MaxShow >= Math.Max(plan.MinShow, 1)) amount = plan.MaxShow;
                if (plan.OnLastPrice && (last <= 0 || (cmd.Direction == (sbyte)'1' ? last > cmd.OrderPrice : last < cmd.OrderPrice))) return;
                order = NewOrder(cmd, cmd.OrderPrice, amount);
            }
            SendOrder(cmd, order);
        }

        /// <summary>Books a new order of the command (called with the lock held).</summary>
        private CmdOrder NewOrder(Cmd cmd, double price, double amount)
        {
            var order = new CmdOrder
            {
                CmdID = cmd.CmdID, RequestID = NextRequest(), FundAccount = cmd.AccountID, ExchangeID = cmd.ExchangeID,
                InstrumentID = cmd.InstrumentID, Direction = cmd.Direction, OffsetFlag = cmd.OffsetFlag, HedgeType = cmd.HedgeType, Price = price, Amount = amount, Status = OrderSending,
                EntrustTime = Now(), TradingDay = cmd.TradingDay, SentAt = DateTime.Now
            };
            order.ChildCmdID = cmd.CmdID + "-" + (_orders.Count(o => o.CmdID == cmd.CmdID) + 1);
            _orders.Add(order);
            return order;
        }

        /// <summary>
        /// Ticks while a TWAP runs: sends the slices that are due and withdraws a slice still
        /// working after its retry interval (its rest goes into the later slices).
        /// </summary>
        private void StartTimer()
        {
            if (_timer == null) _timer = new Timer(_ => Tick(), null, 100, 100);
        }

        private void Tick()
        {
            List<Cmd> due;
            List<CmdOrder> stale;
            lock (_lock)
            {
                var twaps = _cmds.Values.Where(c => c.RunStatus == Run && _plans.TryGetValue(c.CmdID, out var p) && p.Twap).ToList();
                if (twaps.Count == 0) { _timer?.Dispose(); _timer = null; return; }
                due = twaps.Where(c => LiveOrders(c.CmdID).Count == 0).ToList();
                stale = twaps.SelectMany(c => LiveOrders(c.CmdID).Where(o => o.EntrustNo != 0 && _plans[c.CmdID].Retry > TimeSpan.Zero && DateTime.Now - o.SentAt >= _plans[c.CmdID].Retry)).ToList();
                foreach (var o in stale) o.SentAt = DateTime.MaxValue;
            }
            foreach (var o in stale) _trade?.ReqOrderAction(o.Clone(), NextRequest());
            foreach (var c in due) Work(c);
        }

        private void SendOrder(Cmd cmd, CmdOrder order)
        {
            _store?.TradeCmdOrderInsert(order.Clone());
            _spi?.OnRtnCmdOrder(order.Clone());
            _trade?.ReqOrderInsert(cmd.Clone(), order.Clone(), order.RequestID);
        }

        private void Notify(Cmd cmd)
        {
            _store?.TradeCmdUpdate(cmd.Clone());
            _spi?.OnRtnCmd(cmd.Clone(), 0, cmd.Message);
        }

        // ---- answers from the trade adapter ----

        public void OnRspOrderInsert(int requestId, int entrustNo, int sessionId, string orderRef, int errorId, string errorMsg)
        {
            CmdOrder order;
            Cmd cmd;
            List<Action> early = null;
            lock (_lock)
            {
                order = _orders.FirstOrDefault(o => o.RequestID == requestId);
                if (order == null) return;
                cmd = Find(order.CmdID);
                if (errorId != 0)
                {
                    order.Status = OrderRejected;
                    order.ErrorMsg = errorMsg;
                    if (cmd != null) cmd.Message = errorMsg;
                }
                else
                {
                    order.EntrustNo = entrustNo;
                    order.SessionNo = sessionId;
                    order.EntrustReference = orderRef;
                }
                if (_early.TryGetValue(entrustNo, out early)) _early.Remove(entrustNo);
                if (!_orders.Any(o => o.EntrustNo == 0 && o.Status == OrderSending)) _early.Clear();
            }
            _spi?.OnRtnCmdOrder(order.Clone());
            if (errorId != 0 && cmd != null) Notify(cmd);
            if (errorId == 0) early?.ForEach(a => a());
        }

        /// <summary>
        /// A push for no known order is kept while orders wait for their answer: the answer that
        /// gives its number may come after it.
        /// </summary>
        private void KeepEarly(int entrustNo, Action again)
        {
            if (entrustNo == 0 || !_orders.Any(o => o.EntrustNo == 0 && o.Status == OrderSending)) return;
            if (!_early.TryGetValue(entrustNo, out var list)) _early[entrustNo] = list = new List<Action>();
            list.Add(again);
        }

        /// <summary>
        /// Numbers and references are counted per trade server and session, so an order is looked
        /// for within the report's fund account (when it names one), by number, or by reference
        /// when the report has no number.
        /// </summary>
        private CmdOrder FindOrder(string account, int entrustNo, string orderRef) =>
            _orders.FirstOrDefault(o => (string.IsNullOrEmpty(account) || o.FundAccount == account)
                && (entrustNo != 0 ? o.EntrustNo == entrustNo : !string.IsNullOrEmpty(orderRef) && o.EntrustReference == orderRef));

        /// <summary>A refused cancel leaves the order working; the command carries the reason.</summary>
        public void OnRspOrderAction(string account, int entrustNo, string orderRef, int errorId, string errorMsg)
        {
            if (errorId == 0) return;
            Cmd cmd;
            lock (_lock)
            {
                var order = FindOrder(account, entrustNo, orderRef);
                cmd = order == null ? null : Find(order.CmdID);
                if (cmd == null) return;
                cmd.Message = errorMsg;
            }
            Notify(cmd);
        }

        public void OnRtnOrder(string account, int entrustNo, string orderRef, sbyte status, double businessAmount, double withdrawAmount, string confirmNo)
        {
            CmdOrder order;
            Cmd cmd;
            lock (_lock)
            {
                order = FindOrder(account, entrustNo, orderRef);
                if (order == null) { KeepEarly(entrustNo, () => OnRtnOrder(account, entrustNo, orderRef, status, businessAmount, withdrawAmount, confirmNo)); return; }
                cmd = Find(order.CmdID);
                // Reports may come out of order: one without a status, or one for an order that has
                // ended, changes no state, and the traded amount only grows.
                if (status != 0 && !Ended(order.Status)) order.Status = status;
                businessAmount = Math.Max(order.BusinessAmount, businessAmount);
                order.BusinessAmount = businessAmount;
                // A cancelled order's unfilled rest is what was withdrawn.
                if (status == OrderCancelled || status == OrderPartCancelled) withdrawAmount = Math.Max(withdrawAmount, order.Amount - businessAmount);
                if (cmd != null && !order.Replaced && withdrawAmount > order.WithdrawAmount) cmd.CancelAmount += (int)(withdrawAmount - order.WithdrawAmount);
                order.WithdrawAmount = Math.Max(order.WithdrawAmount, withdrawAmount);
                if (!string.IsNullOrEmpty(confirmNo)) order.ConfirmNo = confirmNo;
            }
            _spi?.OnRtnCmdOrder(order.Clone());
            if (cmd != null && (status == OrderCancelled || status == OrderPartCancelled || status == OrderRejected))
                Notify(cmd);
            // An ended order makes room for the command's next one.
            if (cmd != null && Ended(status) && !order.Replaced)
                Work(cmd);
        }

        public void OnRtnTrade(string account, int entrustNo, string orderRef, double price, double amount, int time)
        {
            Cmd cmd;
            lock (_lock)
            {
                var order = FindOrder(account, entrustNo, orderRef);
                if (order == null) { KeepEarly(entrustNo, () => OnRtnTrade(account, entrustNo, orderRef, price, amount, time)); return; }
                cmd = Find(order.CmdID);
                if (cmd == null) return;
                _fills.Add(new CmdFill { CmdID = cmd.CmdID, FundAccount = order.FundAccount, InstrumentID = order.InstrumentID, Direction = order.Direction, Price = price, Amount = amount, Time = time });
                double value = cmd.TradePrice * cmd.TradeAmount + price * amount;
                cmd.TradeAmount += (int)amount;
                cmd.TradePrice = cmd.TradeAmount == 0 ? 0 : value / cmd.TradeAmount;
                cmd.UpdateTime = Now();
                if (cmd.TradeAmount >= cmd.OrderVolume && cmd.TriggerID != PositionSync) cmd.RunStatus = Terminate;
            }
            Notify(cmd);
            if (cmd.TriggerID == PositionSync && cmd.TradeAmount >= cmd.OrderVolume && cmd.TradeAmount - (int)amount < cmd.OrderVolume) _spi?.OnRtnCmd(cmd.Clone(), SyncDone, "position synced");
            if (cmd.RunStatus == Terminate) _md?.UnSubscribeQuote(cmd.ExchangeID, cmd.InstrumentID);
        }

        // ---- pushes from the market-data adapter ----

        public void OnMdConnected(bool connected) { MdConnected = connected; }

        /// <summary>Trading status per instrument; a command waits while its instrument is reported not trading.</summary>
        public void OnRtnInstrumentStatus(string exchangeId, string instrumentId, bool trading)
        {
            List<Cmd> waiting;
            lock (_lock)
            {
                string key = exchangeId + "." + instrumentId;
                if (trading) _halted.Remove(key); else _halted.Add(key);
                waiting = trading ? _cmds.Values.Where(c => c.ExchangeID + "." + c.InstrumentID == key && c.RunStatus == Run).ToList() : new List<Cmd>();
            }
            foreach (var c in waiting) Work(c);
        }

        /// <summary>Keeps the latest price; the running commands that wait for it are worked.</summary>
        public void OnRtnMarketData(string exchangeId, string instrumentId, double lastPrice, double upperLimit = 0, double lowerLimit = 0)
        {
            List<Cmd> waiting;
            lock (_lock)
            {
                string key = exchangeId + "." + instrumentId;
                if (lastPrice > 0) _lastPrices[key] = lastPrice;
                if (upperLimit > 0) _limits[key] = new KeyValuePair<double, double>(lowerLimit, upperLimit);
                waiting = _cmds.Values.Where(c => c.ExchangeID + "." + c.InstrumentID == key && c.RunStatus == Run && _plans.TryGetValue(c.CmdID, out var p) && p.OnLastPrice).ToList();
            }
            foreach (var c in waiting) Work(c);
        }

        /// <summary>A risk notice for an account goes to each of its commands that has not ended.</summary>
        public void OnRtnTradingAccountRisk(string accountId, string instrumentId, sbyte riskType, string riskContent)
        {
            List<Cmd> hit;
            lock (_lock)
            {
                hit = _cmds.Values.Where(c => c.AccountID == accountId && c.RunStatus != Terminate
                    && (string.IsNullOrEmpty(instrumentId) || c.InstrumentID == instrumentId)).Select(c => c.Clone()).ToList();
            }
            foreach (var c in hit) _spi?.OnRtnTradeCmdRisk(c, riskType, riskContent);
        }
    }
}
