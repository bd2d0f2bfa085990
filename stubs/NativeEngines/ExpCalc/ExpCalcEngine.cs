// Stand-in for the native spread-instrument ("exp") calculator inside the 021 bridge: the machine code was in the mixed-mode DLL and cannot be had here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NativeEngines.ExpCalc
{
    public class ExpLeg
    {
        public string ExchangeID;
        public string InstrumentID;
        /// <summary>'1' adds the leg to the spread, any other value subtracts it.</summary>
        public char Direction;
        public double Ratio;
        public double Weight => (Direction == '1' ? 1 : -1) * Ratio;
    }

    public class ExpUserInstrument
    {
        public string TradeAddress, OperatorNo, UserInstrumentID, ExchangeID, InstrumentID, ProductID;
        public List<ExpLeg> Legs = new List<ExpLeg>();
        /// <summary>The user's spread formula over the legs' prices (p1, p2, ... in leg order); null: the weighted sum.</summary>
        public Func<double[], double> Formula;

        /// <summary>The spread's price from one price of each leg, in leg order.</summary>
        public double Price(double[] legPrices) => Formula != null ? Formula(legPrices) : Legs.Select((l, i) => l.Weight * legPrices[i]).Sum();
    }

    public class ExpQuote
    {
        public string TradingDay, ExchangeID, InstrumentID;
        public double LastPrice, PreSettlementPrice, PreClosePrice, BidPrice1, BidVolume1, AskPrice1, AskVolume1;
        public int UpdateTime, UpdateMillisec;
    }

    /// <summary>One K-line bar or one trend point of a leg or of the spread.</summary>
    public class ExpBar
    {
        public string TradingDay, ExchangeID, InstrumentID;
        public int UpdateTime;
        public double OpenPrice, HighestPrice, LowestPrice, ClosePrice, AveragePrice, PreClosePrice, PreSettlementPrice, Turnover;
        public double Volume, TotalVolume, TotalTurnover;
    }

    /// <summary>Callbacks the engine makes (the bridge's SPI side).</summary>
    public interface IExpCalcSpi
    {
        void OnRspCreateUserInstrument(ExpUserInstrument ins, int errorId, string errorMsg, int requestId, bool isLast);
        void OnRspActionUserInstrument(ExpUserInstrument ins, int errorId, string errorMsg, int requestId, bool isLast);
        void OnRspCalcKLine(string exchangeId, string instrumentId, List<ExpBar> bars, int errorId, string errorMsg, int requestId, bool isLast);
        void OnRspCalcTrend(string exchangeId, string instrumentId, List<ExpBar> points, int errorId, string errorMsg, int requestId, bool isLast);
        void OnRtnMarketData(ExpQuote quote);
    }

    /// <summary>Market-data source the engine asks for the legs' quotes.</summary>
    public interface IExpMdAdapter
    {
        int SubscribeQuote(List<KeyValuePair<string, string>> legs);
        int UnSubscribeQuote(List<KeyValuePair<string, string>> legs);
    }

    /// <summary>
    /// Keeps the user instruments and the legs' last quotes. A spread price is the user's formula
    /// over the legs' prices (the weighted sum of the legs' prices when it has none); its bid takes
    /// the added legs at their bid and the subtracted legs at their ask (the ask the other way round).
    /// </summary>
    public class ExpCalcEngine
    {
        public const char ActionDelete = '1';
        private readonly object _lock = new object();
        private readonly Dictionary<string, ExpUserInstrument> _instruments = new Dictionary<string, ExpUserInstrument>();
        private readonly Dictionary<string, ExpQuote> _legQuotes = new Dictionary<string, ExpQuote>();
        private IExpCalcSpi _spi;
        private IExpMdAdapter _md;

        public void Init() { }
        public void RegisterSpi(IExpCalcSpi spi) { _spi = spi; }
        public void RegisterMdAdapter(IExpMdAdapter md) { _md = md; }

        public void Release()
        {
            lock (_lock) { _instruments.Clear(); _legQuotes.Clear(); }
            _spi = null;
            _md = null;
        }

        private static string Key(string exchangeId, string instrumentId) => exchangeId + "." + instrumentId;

        private static List<KeyValuePair<string, string>> LegKeys(IEnumerable<ExpLeg> legs) =>
            legs.Select(l => new KeyValuePair<string, string>(l.ExchangeID, l.InstrumentID)).ToList();

        public int ReqCreateUserInstrument(ExpUserInstrument ins, int requestId)
        {
            int err = 0;
            string msg = null;
            if (ins.Legs == null || ins.Legs.Count == 0)
            {
                err = 1; msg = "user instrument has no legs";
            }
            else
            {
                lock (_lock) { _instruments[ins.UserInstrumentID] = ins; }
                _md?.SubscribeQuote(LegKeys(ins.Legs));
            }
            _spi?.OnRspCreateUserInstrument(ins, err, msg, requestId, true);
            return 0;
        }

        /// <summary>Deletes the instrument (ActionDelete) or replaces its legs (any other flag).</summary>
        public int ReqActionUserInstrument(ExpUserInstrument ins, char actionFlag, int requestId)
        {
            ExpUserInstrument old;
            lock (_lock) { _instruments.TryGetValue(ins.UserInstrumentID, out old); }
            if (old == null)
            {
                _spi?.OnRspActionUserInstrument(ins, 2, "user instrument not found", requestId, true);
                return 0;
            }
            lock (_lock)
            {
                if (actionFlag == ActionDelete) _instruments.Remove(ins.UserInstrumentID);
                else _instruments[ins.UserInstrumentID] = ins;
            }
            _md?.UnSubscribeQuote(LegKeys(old.Legs));
            if (actionFlag != ActionDelete) _md?.SubscribeQuote(LegKeys(ins.Legs));
            _spi?.OnRspActionUserInstrument(ins, 0, null, requestId, true);
            return 0;
        }

        /// <summary>A leg quote arrives: every spread that has a quote for all its legs is recalculated and pushed.</summary>
        public void OnRtnMarketData(ExpQuote quote)
        {
            var pushes = new List<ExpQuote>();
            lock (_lock)
            {
                string key = Key(quote.ExchangeID, quote.InstrumentID);
                _legQuotes[key] = quote;
                foreach (var ins in _instruments.Values)
                {
                    if (ins.Legs.Any(l => Key(l.ExchangeID, l.InstrumentID) == key))
                    {
                        var spread = CalcSpread(ins);
                        if (spread != null) pushes.Add(spread);
                    }
                }
            }
            foreach (var p in pushes) _spi?.OnRtnMarketData(p);
        }

        private ExpQuote CalcSpread(ExpUserInstrument ins)
        {
            var s = new ExpQuote { ExchangeID = ins.ExchangeID, InstrumentID = ins.InstrumentID, BidVolume1 = double.MaxValue, AskVolume1 = double.MaxValue };
            var quotes = new List<ExpQuote>();
            foreach (var leg in ins.Legs)
            {
                if (!_legQuotes.TryGetValue(Key(leg.ExchangeID, leg.InstrumentID), out var q)) return null;
                quotes.Add(q);
                double w = leg.Weight, size = Math.Abs(leg.Ratio);
                if (size > 0)
                {
                    s.BidVolume1 = Math.Min(s.BidVolume1, Math.Floor((w > 0 ? q.BidVolume1 : q.AskVolume1) / size));
                    s.AskVolume1 = Math.Min(s.AskVolume1, Math.Floor((w > 0 ? q.AskVolume1 : q.BidVolume1) / size));
                }
                if (q.UpdateTime > s.UpdateTime || (q.UpdateTime == s.UpdateTime && q.UpdateMillisec > s.UpdateMillisec))
                {
                    s.UpdateTime = q.UpdateTime;
                    s.UpdateMillisec = q.UpdateMillisec;
                }
                s.TradingDay = q.TradingDay;
            }
            if (s.BidVolume1 == double.MaxValue) s.BidVolume1 = 0;
            if (s.AskVolume1 == double.MaxValue) s.AskVolume1 = 0;
            s.LastPrice = ins.Price(quotes.Select(q => q.LastPrice).ToArray());
            s.PreClosePrice = ins.Price(quotes.Select(q => q.PreClosePrice).ToArray());
            s.PreSettlementPrice = ins.Price(quotes.Select(q => q.PreSettlementPrice).ToArray());
            s.BidPrice1 = ins.Price(quotes.Select((q, i) => ins.Legs[i].Weight > 0 ? q.BidPrice1 : q.AskPrice1).ToArray());
            s.AskPrice1 = ins.Price(quotes.Select((q, i) => ins.Legs[i].Weight > 0 ? q.AskPrice1 : q.BidPrice1).ToArray());
            return s;
        }

        /// <summary>
        /// Joins the legs' series (one list per leg, in leg order) on trading day and time; a time
        /// missing from one leg is left out of the spread.
        /// </summary>
        private List<ExpBar> Combine(ExpUserInstrument ins, List<List<ExpBar>> legSeries, string exchangeId, string instrumentId, out int err, out string msg)
        {
            err = 0; msg = null;
            if (legSeries == null || legSeries.Count != ins.Legs.Count)
            {
                err = 3; msg = "leg series do not match the user instrument's legs";
                return new List<ExpBar>();
            }
            var byTime = legSeries.Select(series => (series ?? new List<ExpBar>())
                .GroupBy(b => b.TradingDay + "|" + b.UpdateTime).ToDictionary(g => g.Key, g => g.Last())).ToList();
            var result = new List<ExpBar>();
            foreach (var first in legSeries[0] ?? new List<ExpBar>())
            {
                string t = first.TradingDay + "|" + first.UpdateTime;
                if (byTime.Any(d => !d.ContainsKey(t))) continue;
                var s = new ExpBar { TradingDay = first.TradingDay, UpdateTime = first.UpdateTime, ExchangeID = exchangeId, InstrumentID = instrumentId, Volume = double.MaxValue, TotalVolume = double.MaxValue };
                var bars = byTime.Select(d => d[t]).ToList();
                s.OpenPrice = ins.Price(bars.Select(b => b.OpenPrice).ToArray());
                s.ClosePrice = ins.Price(bars.Select(b => b.ClosePrice).ToArray());
                s.AveragePrice = ins.Price(bars.Select(b => b.AveragePrice).ToArray());
                s.PreClosePrice = ins.Price(bars.Select(b => b.PreClosePrice).ToArray());
                s.PreSettlementPrice = ins.Price(bars.Select(b => b.PreSettlementPrice).ToArray());
                for (int i = 0; i < ins.Legs.Count; i++)
                {
                    var b = byTime[i][t];
                    double size = Math.Abs(ins.Legs[i].Ratio);
                    s.Turnover += b.Turnover;
                    s.TotalTurnover += b.TotalTurnover;
                    if (size > 0)
                    {
                        s.Volume = Math.Min(s.Volume, Math.Floor(b.Volume / size));
                        s.TotalVolume = Math.Min(s.TotalVolume, Math.Floor(b.TotalVolume / size));
                    }
                }
                if (s.Volume == double.MaxValue) s.Volume = 0;
                if (s.TotalVolume == double.MaxValue) s.TotalVolume = 0;
                s.HighestPrice = Math.Max(s.OpenPrice, s.ClosePrice);
                s.LowestPrice = Math.Min(s.OpenPrice, s.ClosePrice);
                result.Add(s);
            }
            return result;
        }

        private ExpUserInstrument Find(string userInstrumentId)
        {
            lock (_lock) { _instruments.TryGetValue(userInstrumentId ?? "", out var ins); return ins; }
        }

        public int ReqCalcUserInstrumentKLine(string userInstrumentId, string exchangeId, string instrumentId, List<List<ExpBar>> legBars, int requestId)
        {
            var ins = Find(userInstrumentId);
            int err = 2; string msg = "user instrument not found";
            var bars = ins == null ? new List<ExpBar>() : Combine(ins, legBars, exchangeId, instrumentId, out err, out msg);
            _spi?.OnRspCalcKLine(exchangeId, instrumentId, bars, err, msg, requestId, true);
            return 0;
        }

        public int ReqCalcUserInstrumentTrend(string userInstrumentId, string exchangeId, string instrumentId, List<List<ExpBar>> legPoints, int requestId)
        {
            var ins = Find(userInstrumentId);
            int err = 2; string msg = "user instrument not found";
            var points = ins == null ? new List<ExpBar>() : Combine(ins, legPoints, exchangeId, instrumentId, out err, out msg);
            _spi?.OnRspCalcTrend(exchangeId, instrumentId, points, err, msg, requestId, true);
            return 0;
        }
    }
}
