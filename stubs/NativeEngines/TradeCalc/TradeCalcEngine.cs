// Stand-in for the native trade-calculation engine inside the 016 bridge: the machine code was in the mixed-mode DLL and cannot be had here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NativeEngines.TradeCalc
{
    /// <summary>Codes the engine works with: direction '1' buy/long, '2' sell/short; offset '1' open, '2' close, '4' close today, '6' close a combined leg.</summary>
    public static class CalcCodes
    {
        public const char Buy = '1', Sell = '2', Open = '1', Close = '2', CloseToday = '4', CombClose = '6';
        public const char AutoSingle = '1', AutoBothClose = '2', AutoAll = '3';
        public const char StatusPartCancelled = '5', StatusCancelled = '6', StatusFilled = '8', StatusRejected = '9';
        public static bool Ended(char status) => status == StatusPartCancelled || status == StatusCancelled || status == StatusFilled || status == StatusRejected;
        public static char Opposite(char direction) => direction == Buy ? Sell : Buy;
    }

    public class CalcPosition
    {
        public string BrokerID, OperatorNo, FundAccount, ExchangeID, InstrumentID;
        public int BranchNo;
        public char Direction, HedgeType;
        public int YdPosition, TodayPosition, ExerciseFrozen;
        public int FrozenYd, FrozenToday;
        /// <summary>Volume held in combined positions: yesterday's first, as the gateway's position query counts it.</summary>
        public int Combined;
        /// <summary>Combined volume that working combined-leg closes ('6') keep frozen.</summary>
        public int FrozenCombined;
        public double OpenCost, PositionCost;
        public int Position => YdPosition + TodayPosition;
        public int CombinedYd => Math.Min(Combined, YdPosition);
        /// <summary>Yesterday's volume that no close and no combination holds (exercises come out of it first).</summary>
        public int FreeYd => Math.Max(0, YdPosition - FrozenYd - CombinedYd);
        public int AvailableYd => Math.Max(0, FreeYd - ExerciseFrozen);
        /// <summary>Today's free volume: exercises take what yesterday's free volume cannot give.</summary>
        public int AvailableToday => Math.Max(0, TodayPosition - FrozenToday - (Combined - CombinedYd) - Math.Max(0, ExerciseFrozen - FreeYd));
        public int Available => AvailableYd + AvailableToday;
        public CalcPosition Clone() => (CalcPosition)MemberwiseClone();
    }

    public class CalcOrder
    {
        public string BrokerID, OperatorNo, FundAccount, ExchangeID, InstrumentID, BrokerOrderID, OrderRef;
        public int SessionID;
        public char Direction, OffsetFlag, HedgeType, Status;
        public int Volume, Traded, Cancelled;
    }

    public class CalcRisk
    {
        public string FundAccount, ExchangeID, ProductID, InstrumentID, TradingRiskID;
        public char TradingRiskType;
        public double Threshold;
    }

    /// <summary>Pushes from the engine (the bridge's SPI side).</summary>
    public interface ITradeCalcSpi
    {
        void OnRtnInvestorPosition(CalcPosition position);
        void OnRtnOrderPreFrozenError(CalcOrder order, string reason);
        void OnRtnTradingAccountRisk(CalcRisk risk, bool reached, string content);
    }

    /// <summary>
    /// Keeps positions per account, instrument, direction and hedge type; working close orders
    /// freeze the position they close; combined positions hold their legs' volume; trades move
    /// it; cancels are counted per instrument and checked against the account's risk thresholds.
    /// </summary>
    public class TradeCalcEngine
    {
        private readonly object _lock = new object();
        private readonly Dictionary<string, CalcPosition> _positions = new Dictionary<string, CalcPosition>();
        private readonly Dictionary<string, CalcOrder> _orders = new Dictionary<string, CalcOrder>();
        private readonly Dictionary<string, CalcOrder> _preFrozen = new Dictionary<string, CalcOrder>();
        private readonly Dictionary<string, int> _actionCounts = new Dictionary<string, int>();
        private readonly Dictionary<string, double> _multipliers = new Dictionary<string, double>();
        private readonly Dictionary<string, CalcRisk> _risks = new Dictionary<string, CalcRisk>();
        private readonly Dictionary<string, (List<string> Legs, int Volume)> _combined = new Dictionary<string, (List<string> Legs, int Volume)>();
        private ITradeCalcSpi _spi;
        public int TradingDay { get; private set; }
        public char InitType { get; private set; }

        public void RegisterSpi(ITradeCalcSpi spi) { _spi = spi; }

        public int Init(char initType, int tradingDay) { InitType = initType; TradingDay = tradingDay; return 0; }

        private static string PosKey(string account, string exchange, string instrument, char direction, char hedge) =>
            string.Join("|", account, exchange, instrument, direction, hedge);
        private static string InsKey(string exchange, string instrument) => exchange + "." + instrument;
        private static string RefKey(int session, string orderRef) => session + "|" + orderRef;

        /// <summary>Drops what the engine holds for the account (before its assets are loaded again).</summary>
        public int ClearAccount(string brokerId, string account)
        {
            lock (_lock)
            {
                foreach (var k in _positions.Where(p => p.Value.FundAccount == account && (string.IsNullOrEmpty(brokerId) || p.Value.BrokerID == brokerId)).Select(p => p.Key).ToList())
                    _positions.Remove(k);
                foreach (var k in _orders.Where(o => o.Value.FundAccount == account).Select(o => o.Key).ToList()) _orders.Remove(k);
                foreach (var k in _preFrozen.Where(o => o.Value.FundAccount == account).Select(o => o.Key).ToList()) _preFrozen.Remove(k);
                foreach (var k in _actionCounts.Keys.Where(k => k.StartsWith(account + "|")).ToList()) _actionCounts.Remove(k);
                foreach (var k in _combined.Keys.Where(k => k.StartsWith(account + "|")).ToList()) _combined.Remove(k);
            }
            return 0;
        }

        public void SetInstrument(string exchange, string instrument, double volumeMultiple)
        {
            lock (_lock) { _multipliers[InsKey(exchange, instrument)] = volumeMultiple; }
        }

        private double Multiplier(string exchange, string instrument) =>
            _multipliers.TryGetValue(InsKey(exchange, instrument), out var m) && m > 0 ? m : 1;

        /// <summary>
        /// A position from the counter replaces the engine's; frozen and combined volumes are kept. The
        /// counter's held-out volume (in ExerciseFrozen) beyond them is what its exercises hold; a position
        /// new to the engine starts with none, as its combined volume comes after it.
        /// </summary>
        public void SetPosition(CalcPosition p)
        {
            CalcPosition pos;
            lock (_lock)
            {
                string key = PosKey(p.FundAccount, p.ExchangeID, p.InstrumentID, p.Direction, p.HedgeType);
                pos = p.Clone();
                if (_positions.TryGetValue(key, out var old)) { pos.FrozenYd = old.FrozenYd; pos.FrozenToday = old.FrozenToday; pos.ExerciseFrozen = Math.Max(0, p.ExerciseFrozen - old.FrozenYd - old.FrozenToday - old.Combined); pos.Combined = old.Combined; pos.FrozenCombined = old.FrozenCombined; }
                else pos.ExerciseFrozen = 0;
                _positions[key] = pos;
                pos = pos.Clone();
            }
            _spi?.OnRtnInvestorPosition(pos);
        }

        /// <summary>
        /// A combined position from the counter (its legs' instruments joined by '&amp;') at its new
        /// volume. Its legs are the first position of each instrument with enough free volume, as the
        /// gateway combines; more volume is taken out of their free volume, less gives it back.
        /// </summary>
        public void SetCombined(string account, string exchange, string instrument, char direction, char hedge, int volume)
        {
            var changed = new List<CalcPosition>();
            lock (_lock)
            {
                string key = string.Join("|", account, exchange, instrument, direction, hedge);
                _combined.TryGetValue(key, out var comb);
                int more = volume - comb.Volume;
                var legs = comb.Legs ?? new List<string>();
                if (comb.Legs == null)
                {
                    foreach (string code in (instrument ?? "").Split('&'))
                    {
                        string leg = _positions.FirstOrDefault(q => q.Value.FundAccount == account && q.Value.ExchangeID == exchange && q.Value.InstrumentID == code && q.Value.Available >= more && !legs.Contains(q.Key)).Key;
                        if (leg == null) return;
                        legs.Add(leg);
                    }
                }
                foreach (string leg in legs)
                {
                    if (more == 0 || !_positions.TryGetValue(leg, out var p)) continue;
                    p.Combined += more;
                    changed.Add(p.Clone());
                }
                _combined[key] = (legs, volume);
            }
            foreach (var p in changed) _spi?.OnRtnInvestorPosition(p);
        }

        public List<CalcPosition> GetPositions(string brokerId, string account)
        {
            lock (_lock)
            {
                return _positions.Values.Where(p => (string.IsNullOrEmpty(account) || p.FundAccount == account) && (string.IsNullOrEmpty(brokerId) || p.BrokerID == brokerId))
                    .Select(p => p.Clone()).ToList();
            }
        }

        /// <summary>The account's positions under the operator number the caller names (none named: all of them).</summary>
        public List<CalcPosition> GetOperatorPositions(string operatorNo, string account)
        {
            lock (_lock)
            {
                return _positions.Values.Where(p => (string.IsNullOrEmpty(account) || p.FundAccount == account) && (string.IsNullOrEmpty(operatorNo) || p.OperatorNo == operatorNo))
                    .Select(p => p.Clone()).ToList();
            }
        }

        /// <summary>Pushes the broker's positions again.</summary>
        public void ShowPositions(string brokerId)
        {
            foreach (var p in GetPositions(brokerId, null)) _spi?.OnRtnInvestorPosition(p);
        }

        private CalcPosition ClosedPosition(CalcOrder o)
        {
            _positions.TryGetValue(PosKey(o.FundAccount, o.ExchangeID, o.InstrumentID, CalcCodes.Opposite(o.Direction), o.HedgeType), out var p);
            return p;
        }

        /// <summary>Volume a close order keeps frozen: yesterday's first, except close-today orders.</summary>
        private void Freeze(CalcOrder o, int volume)
        {
            var p = ClosedPosition(o);
            if (p == null || o.OffsetFlag == CalcCodes.Open) return;
            if (o.OffsetFlag == CalcCodes.CombClose) { p.FrozenCombined += volume; return; }
            if (o.OffsetFlag == CalcCodes.CloseToday) { p.FrozenToday += volume; return; }
            int yd = Math.Min(volume, p.FreeYd);
            p.FrozenYd += yd;
            p.FrozenToday += volume - yd;
        }

        private void Unfreeze(CalcOrder o, int volume)
        {
            var p = ClosedPosition(o);
            if (p == null || o.OffsetFlag == CalcCodes.Open) return;
            if (o.OffsetFlag == CalcCodes.CombClose) { p.FrozenCombined = Math.Max(0, p.FrozenCombined - volume); return; }
            if (o.OffsetFlag == CalcCodes.CloseToday) { p.FrozenToday = Math.Max(0, p.FrozenToday - volume); return; }
            int today = Math.Min(volume, p.FrozenToday);
            p.FrozenToday -= today;
            p.FrozenYd = Math.Max(0, p.FrozenYd - (volume - today));
        }

        /// <summary>Freezes a close order before it is sent; refuses it when the position cannot cover it.</summary>
        public int OrderPreFrozen(CalcOrder o)
        {
            lock (_lock)
            {
                if (o.OffsetFlag != CalcCodes.Open)
                {
                    var p = ClosedPosition(o);
                    // A combined-leg close takes combined lots; until the next combined-position query tells the engine of a new combination, its lots still count as free.
                    int available = p == null ? 0 : (o.OffsetFlag == CalcCodes.CombClose ? p.Available + p.Combined - p.FrozenCombined : o.OffsetFlag == CalcCodes.CloseToday ? p.AvailableToday : p.Available);
                    if (available < o.Volume)
                    {
                        _spi?.OnRtnOrderPreFrozenError(o, string.Format("not enough position to close: {0} available, {1} ordered", available, o.Volume));
                        return -1;
                    }
                }
                Freeze(o, o.Volume);
                _preFrozen[RefKey(o.SessionID, o.OrderRef)] = o;
            }
            return 0;
        }

        /// <summary>How many pre-frozen orders of the broker are still waiting for their order.</summary>
        public int PreFrozenCount(string brokerId)
        {
            lock (_lock) { return _preFrozen.Values.Count(o => string.IsNullOrEmpty(brokerId) || o.BrokerID == brokerId); }
        }

        /// <summary>An order from the counter: takes over its pre-freeze, keeps its working close volume frozen and counts its cancel.</summary>
        public void OnOrder(CalcOrder o)
        {
            CalcPosition changed = null;
            CalcRisk risk = null;
            int count = 0;
            lock (_lock)
            {
                string key = o.FundAccount + "|" + (string.IsNullOrEmpty(o.BrokerOrderID) || o.BrokerOrderID == "0" ? RefKey(o.SessionID, o.OrderRef) : o.BrokerOrderID);
                string refKey = RefKey(o.SessionID, o.OrderRef);
                int frozenBefore;
                if (_orders.TryGetValue(key, out var old)) frozenBefore = CalcCodes.Ended(old.Status) ? 0 : old.Volume - old.Traded - old.Cancelled;
                else if (_preFrozen.TryGetValue(refKey, out var pre)) { frozenBefore = pre.Volume; _preFrozen.Remove(refKey); }
                else frozenBefore = 0;
                int frozenNow = CalcCodes.Ended(o.Status) ? 0 : Math.Max(0, o.Volume - o.Traded - o.Cancelled);
                if (frozenNow > frozenBefore) Freeze(o, frozenNow - frozenBefore);
                else if (frozenNow < frozenBefore) Unfreeze(o, frozenBefore - frozenNow);
                bool newlyCancelled = (o.Status == CalcCodes.StatusCancelled || o.Status == CalcCodes.StatusPartCancelled)
                    && (old == null || (old.Status != CalcCodes.StatusCancelled && old.Status != CalcCodes.StatusPartCancelled));
                _orders[key] = o;
                if (o.OffsetFlag != CalcCodes.Open) changed = ClosedPosition(o)?.Clone();
                if (newlyCancelled)
                {
                    string countKey = o.FundAccount + "|" + InsKey(o.ExchangeID, o.InstrumentID);
                    _actionCounts.TryGetValue(countKey, out count);
                    _actionCounts[countKey] = ++count;
                    risk = _risks.Values.FirstOrDefault(r => r.FundAccount == o.FundAccount && (string.IsNullOrEmpty(r.InstrumentID) || r.InstrumentID == o.InstrumentID)
                        && (string.IsNullOrEmpty(r.ExchangeID) || r.ExchangeID == o.ExchangeID) && r.Threshold > 0 && count >= r.Threshold);
                }
            }
            if (changed != null) _spi?.OnRtnInvestorPosition(changed);
            if (risk != null) _spi?.OnRtnTradingAccountRisk(risk, true, string.Format("{0} cancels on {1}, threshold {2}", count, o.InstrumentID, risk.Threshold));
        }

        /// <summary>A trade opens today's position or closes the opposite one (close-today from today's, otherwise yesterday's first).</summary>
        public void OnTrade(CalcOrder o, double price, int volume)
        {
            CalcPosition changed;
            lock (_lock)
            {
                double amount = price * volume * Multiplier(o.ExchangeID, o.InstrumentID);
                if (o.OffsetFlag == CalcCodes.Open)
                {
                    string key = PosKey(o.FundAccount, o.ExchangeID, o.InstrumentID, o.Direction, o.HedgeType);
                    if (!_positions.TryGetValue(key, out var p))
                    {
                        p = new CalcPosition { BrokerID = o.BrokerID, OperatorNo = o.OperatorNo, FundAccount = o.FundAccount, ExchangeID = o.ExchangeID, InstrumentID = o.InstrumentID, Direction = o.Direction, HedgeType = o.HedgeType };
                        _positions[key] = p;
                    }
                    p.TodayPosition += volume;
                    p.OpenCost += amount;
                    p.PositionCost += amount;
                    changed = p.Clone();
                }
                else
                {
                    var p = ClosedPosition(o);
                    if (p == null) return;
                    double avgOpen = p.Position == 0 ? 0 : p.OpenCost / p.Position, avgPos = p.Position == 0 ? 0 : p.PositionCost / p.Position;
                    int fromToday = o.OffsetFlag == CalcCodes.CloseToday ? Math.Min(volume, p.TodayPosition) : Math.Max(0, volume - p.YdPosition);
                    int fromYd = Math.Min(volume - fromToday, p.YdPosition);
                    p.TodayPosition -= fromToday;
                    p.YdPosition -= fromYd;
                    p.OpenCost = Math.Max(0, p.OpenCost - avgOpen * (fromToday + fromYd));
                    p.PositionCost = Math.Max(0, p.PositionCost - avgPos * (fromToday + fromYd));
                    changed = p.Clone();
                }
            }
            _spi?.OnRtnInvestorPosition(changed);
        }

        /// <summary>Exercise requests keep the position frozen while they are working: yesterday's first, then today's.</summary>
        public void OnExercise(string account, string exchange, string instrument, char hedge, int volume, bool working)
        {
            CalcPosition changed = null;
            lock (_lock)
            {
                if (_positions.TryGetValue(PosKey(account, exchange, instrument, CalcCodes.Buy, hedge), out var p))
                {
                    p.ExerciseFrozen = Math.Max(0, p.ExerciseFrozen + (working ? volume : -volume));
                    changed = p.Clone();
                }
            }
            if (changed != null) _spi?.OnRtnInvestorPosition(changed);
        }

        public int ActionCount(string account, string exchange, string instrument)
        {
            lock (_lock) { _actionCounts.TryGetValue(account + "|" + InsKey(exchange, instrument), out var n); return n; }
        }

        /// <summary>ActionFlag '1' removes the threshold, any other value sets it.</summary>
        public int SetRisk(CalcRisk risk, char actionFlag)
        {
            lock (_lock)
            {
                string key = string.Join("|", risk.FundAccount, risk.ExchangeID, risk.ProductID, risk.InstrumentID, risk.TradingRiskID);
                if (actionFlag == '1') _risks.Remove(key); else _risks[key] = risk;
            }
            return 0;
        }

        /// <summary>
        /// Splits an order of the given direction into close and open parts: yesterday's closable
        /// position, then today's, then (AutoAll, or AutoSingle when nothing can be closed) an open
        /// for the rest. AutoSingle gives one part only.
        /// </summary>
        public List<KeyValuePair<char, int>> AutoOffset(string account, string exchange, string instrument, char direction, char hedge, int volume, char autoType)
        {
            int yd = 0, today = 0;
            lock (_lock)
            {
                if (_positions.TryGetValue(PosKey(account, exchange, instrument, CalcCodes.Opposite(direction), hedge), out var p)) { yd = p.AvailableYd; today = p.AvailableToday; }
            }
            var parts = new List<KeyValuePair<char, int>>();
            if (autoType == CalcCodes.AutoSingle)
            {
                char offset = yd >= volume ? CalcCodes.Close : today >= volume ? CalcCodes.CloseToday : yd + today >= volume ? CalcCodes.Close : CalcCodes.Open;
                parts.Add(new KeyValuePair<char, int>(offset, volume));
                return parts;
            }
            int rest = volume;
            int n = Math.Min(rest, yd); if (n > 0) { parts.Add(new KeyValuePair<char, int>(CalcCodes.Close, n)); rest -= n; }
            n = Math.Min(rest, today); if (n > 0) { parts.Add(new KeyValuePair<char, int>(CalcCodes.CloseToday, n)); rest -= n; }
            if (rest > 0 && autoType != CalcCodes.AutoBothClose) parts.Add(new KeyValuePair<char, int>(CalcCodes.Open, rest));
            return parts;
        }
    }
}
