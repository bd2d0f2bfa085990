// The managed half of the bridge that the decompile lost: requests go to the engine stand-in (with the user's spread formula compiled by 023), its answers come back through CCLRExpCalcSpi.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using NativeEngines.ExpCalc;
using Prironor.DataModel.UserComb.Spread;

namespace CExpCalcMgrBridge
{
    public partial class CCLRExpCalcApi
    {
        /// <summary>
        /// m_srcExpCalcApi holds a GCHandle value for the ExpCalcEngine, and each use resolves it
        /// again. Every member below therefore needs the handle that Release frees; once Release
        /// has nulled the pointer, resolving it throws.
        /// </summary>
        private unsafe ExpCalcEngine Engine => (ExpCalcEngine)GCHandle.FromIntPtr((IntPtr)m_srcExpCalcApi).Target;

        public void Init() { Engine.Init(); }

        public void RegisterAdapter(CCLRExpMdAdptApi pAdapter)
        {
            // The engine is resolved once, so that both directions of the wiring below reach the
            // same object.
            var engine = Engine;
            // Outgoing direction: the engine's subscribe and unsubscribe requests reach the
            // caller's adapter through ExpMdAdapterBridge.
            engine.RegisterMdAdapter(new ExpMdAdapterBridge(pAdapter));
            // Incoming direction: the adapter's quotes reach the engine through this SPI, whose
            // m_engine is set here. Its constructor takes a native pointer, which is passed as
            // null, so the call must sit in an unsafe block.
            unsafe { pAdapter.RegisterSpi(new CCLRExpMdAdptSpi(null) { m_engine = engine }); }
        }

        public void RegisterSpi(CCLRExpCalcSpi pSpi) { Engine.RegisterSpi(new ExpCalcSpiBridge(pSpi)); }

        public unsafe void Release()
        {
            // A second Release returns at this check, because the first one nulls the pointer at
            // the end.
            if (m_srcExpCalcApi == null) return;
            var handle = GCHandle.FromIntPtr((IntPtr)m_srcExpCalcApi);
            ((ExpCalcEngine)handle.Target).Release();
            // The engine is released while the handle still keeps it alive. The handle is freed
            // only after that, and the pointer is nulled last.
            handle.Free();
            m_srcExpCalcApi = null;
        }

        public int ReqCreateUserInstrument(CSExpReqUserInstrumentField pUserInstrument, int nRequestID)
        {
            // ToEngine also compiles the spread formula here, so a formula that does not compile
            // reaches the engine as null rather than failing this call.
            return Engine.ReqCreateUserInstrument(ExpCalcConvert.ToEngine(pUserInstrument), nRequestID);
        }

        public int ReqActionUserInstrument(CSExpReqUserInstrumentField pUserInstrument, int nRequestID)
        {
            // The action flag is not part of the converted instrument, so it is passed as a
            // separate argument.
            return Engine.ReqActionUserInstrument(ExpCalcConvert.ToEngine(pUserInstrument), pUserInstrument.ActionFlagType, nRequestID);
        }

        public int ReqCalcUserInstrumentKLine(CSExpReqCalcKLineField pReqCalcKLine, int nRequestID)
        {
            // The result has one inner list per leg, in the request's order, and a null list
            // counts as empty. For example, two legs with 3 bars each become two lists of 3
            // ExpBar.
            var legs = (pReqCalcKLine.KLineList ?? new List<CSExpKLineListField>())
                .Select(l => (l.KLineData ?? new List<CSExpKLineDataField>()).Select(ExpCalcConvert.ToEngine).ToList()).ToList();
            return Engine.ReqCalcUserInstrumentKLine(pReqCalcKLine.UserInstrumentID, pReqCalcKLine.ExchangeID, pReqCalcKLine.InstrumentID, legs, nRequestID);
        }

        public int ReqCalcUserInstrumentTrend(CSExpReqCalcTrendField pReqCalcTrend, int nRequestID)
        {
            // Trend points are flattened the same way as the K-line bars above, each converted to
            // an ExpBar.
            var legs = (pReqCalcTrend.TrendList ?? new List<CSExpTrendListField>())
                .Select(l => (l.TrendData ?? new List<CSExpTrendDataField>()).Select(ExpCalcConvert.ToEngine).ToList()).ToList();
            return Engine.ReqCalcUserInstrumentTrend(pReqCalcTrend.UserInstrumentID, pReqCalcTrend.ExchangeID, pReqCalcTrend.InstrumentID, legs, nRequestID);
        }
    }

    public partial class CCLRExpMdAdptSpi
    {
        /// <summary>
        /// Set only by CCLRExpCalcApi.RegisterAdapter. Until then it is null, and quotes are
        /// dropped.
        /// </summary>
        internal ExpCalcEngine m_engine;

        /// <summary>A leg quote from the caller's market data goes into the engine.</summary>
        public void OnRtnMarketData(CSExpDepthMarketDataField pDepthMarketData)
        {
            m_engine?.OnRtnMarketData(ExpCalcConvert.ToEngine(pDepthMarketData));
        }
    }

    /// <summary>The engine's market-data requests, passed on to the caller's adapter.</summary>
    internal class ExpMdAdapterBridge : IExpMdAdapter
    {
        private readonly CCLRExpMdAdptApi _adapter;
        public ExpMdAdapterBridge(CCLRExpMdAdptApi adapter) { _adapter = adapter; }

        /// <summary>
        /// Each pair's Key becomes ExchangeID and its Value becomes InstrumentID, so a pair
        /// (exchange, instrument) becomes one request field.
        /// </summary>
        private static List<CSExpReqDepthMarketDataField> ToFields(List<KeyValuePair<string, string>> legs) =>
            legs.Select(l => new CSExpReqDepthMarketDataField { ExchangeID = l.Key, InstrumentID = l.Value }).ToList();

        /// <summary>
        /// The adapter's int result goes back to the engine unchanged.
        /// </summary>
        public int SubscribeQuote(List<KeyValuePair<string, string>> legs) => _adapter.SubscribeQuote(ToFields(legs));
        public int UnSubscribeQuote(List<KeyValuePair<string, string>> legs) => _adapter.UnSubscribeQuote(ToFields(legs));
    }

    /// <summary>The engine's answers, turned into the bridge's field classes for the caller's SPI.</summary>
    internal class ExpCalcSpiBridge : IExpCalcSpi
    {
        private readonly CCLRExpCalcSpi _spi;
        public ExpCalcSpiBridge(CCLRExpCalcSpi spi) { _spi = spi; }

        /// <summary>
        /// A null message becomes an empty string, so the SPI always gets a non-null ErrorMsg.
        /// </summary>
        private static CSExpRspInfoField RspInfo(int errorId, string errorMsg) => new CSExpRspInfoField { ErrorID = errorId, ErrorMsg = errorMsg ?? "" };

        /// <summary>
        /// Only the identifying fields are copied, so legs and formula are not part of the
        /// response.
        /// </summary>
        private static CSExpRspUserInstrumentField Rsp(ExpUserInstrument i) => new CSExpRspUserInstrumentField
        {
            TradeAddress = i.TradeAddress, OperatorNo = i.OperatorNo, UserInstrumentID = i.UserInstrumentID,
            ExchangeID = i.ExchangeID, InstrumentID = i.InstrumentID, ProductID = i.ProductID
        };

        public void OnRspCreateUserInstrument(ExpUserInstrument ins, int errorId, string errorMsg, int requestId, bool isLast) =>
            _spi.OnRspCreateUserInstrument(Rsp(ins), RspInfo(errorId, errorMsg), requestId, isLast);

        public void OnRspActionUserInstrument(ExpUserInstrument ins, int errorId, string errorMsg, int requestId, bool isLast) =>
            _spi.OnRspActionUserInstrument(Rsp(ins), RspInfo(errorId, errorMsg), requestId, isLast);

        public void OnRspCalcKLine(string exchangeId, string instrumentId, List<ExpBar> bars, int errorId, string errorMsg, int requestId, bool isLast)
        {
            // The bar carries no last price of its own, so LastPrice repeats ClosePrice. Volume is
            // narrowed to int.
            var list = new CSExpKLineListField
            {
                ExchangeID = exchangeId, InstrumentID = instrumentId,
                KLineData = bars.Select(b => new CSExpKLineDataField
                {
                    TradingDay = b.TradingDay, UpdateTime = b.UpdateTime, ExchangeID = b.ExchangeID, InstrumentID = b.InstrumentID,
                    LastPrice = b.ClosePrice, OpenPrice = b.OpenPrice, HighestPrice = b.HighestPrice, LowestPrice = b.LowestPrice,
                    ClosePrice = b.ClosePrice, AveragePrice = b.AveragePrice, PreClosePrice = b.PreClosePrice,
                    PreSettlementPrice = b.PreSettlementPrice, Volume = (int)b.Volume, Turnover = b.Turnover
                }).ToList()
            };
            _spi.OnRspCalcUserInstrumentKLine(list, RspInfo(errorId, errorMsg), requestId, isLast);
        }

        public void OnRspCalcTrend(string exchangeId, string instrumentId, List<ExpBar> points, int errorId, string errorMsg, int requestId, bool isLast)
        {
            // BusinessPrice is the point's close. Change is close minus previous close; ChangePct
            // divides by the absolute previous close. For example, close 105 and previous close
            // 100 give 5 and 5; close -45 and previous close -50 give 5 and 10. A previous close
            // of 0 gives a ChangePct of 0, not a division error.
            var list = new CSExpTrendListField
            {
                ExchangeID = exchangeId, InstrumentID = instrumentId,
                TrendData = points.Select(p => new CSExpTrendDataField
                {
                    TradingDay = p.TradingDay, UpdateTime = p.UpdateTime, ExchangeID = p.ExchangeID, InstrumentID = p.InstrumentID,
                    BusinessPrice = p.ClosePrice, AveragePrice = p.AveragePrice, PreClosePrice = p.PreClosePrice,
                    PreSettlementPrice = p.PreSettlementPrice, Change = p.ClosePrice - p.PreClosePrice,
                    ChangePct = p.PreClosePrice == 0 ? 0 : (p.ClosePrice - p.PreClosePrice) / Math.Abs(p.PreClosePrice) * 100,
                    Volume = (int)p.Volume, Turnover = p.Turnover, TotalVolume = (int)p.TotalVolume, TotalTurnover = p.TotalTurnover
                }).ToList()
            };
            _spi.OnRspCalcUserInstrumentTrend(list, RspInfo(errorId, errorMsg), requestId, isLast);
        }

        /// <summary>
        /// The quote is copied field for field, matching the inbound conversion in ExpCalcConvert.
        /// </summary>
        public void OnRtnMarketData(ExpQuote q) => _spi.OnRtnMarketData(new CSExpDepthMarketDataField
        {
            TradingDay = q.TradingDay, ExchangeID = q.ExchangeID, InstrumentID = q.InstrumentID, LastPrice = q.LastPrice,
            PreClosePrice = q.PreClosePrice, PreSettlementPrice = q.PreSettlementPrice, UpdateTime = q.UpdateTime, UpdateMillisec = q.UpdateMillisec,
            BidPrice1 = q.BidPrice1, BidVolume1 = q.BidVolume1, AskPrice1 = q.AskPrice1, AskVolume1 = q.AskVolume1
        });
    }

    internal static class ExpCalcConvert
    {
        /// <summary>
        /// A null leg list becomes an empty one, and each leg's VolumeMultiple becomes its Ratio.
        /// </summary>
        public static ExpUserInstrument ToEngine(CSExpReqUserInstrumentField f) => new ExpUserInstrument
        {
            TradeAddress = f.TradeAddress, OperatorNo = f.OperatorNo, UserInstrumentID = f.UserInstrumentID,
            ExchangeID = f.ExchangeID, InstrumentID = f.InstrumentID, ProductID = f.ProductID,
            Legs = (f.LegInstrument ?? new List<CSExpLegInstrumentField>()).Select(l => new ExpLeg
            {
                ExchangeID = l.ExchangeID, InstrumentID = l.InstrumentID, Direction = l.Direction, Ratio = l.VolumeMultiple
            }).ToList(),
            Formula = ToFormula(f.SpreadFormula)
        };

        /// <summary>The user's spread formula compiled by 023's SpreadCalcCompiler (p1..p12: the legs' prices); null when there is none or it does not compile.</summary>
        private static Func<double[], double> ToFormula(string formula)
        {
            // No formula or a failed compile gives null. The compiler's error output is discarded.
            if (string.IsNullOrWhiteSpace(formula) || !new SpreadCalcCompiler().Compile(formula, out IUserCombSpreadCalc calc, out _)) return null;
            return p =>
            {
                // Missing prices count as 0, and only the first 12 are used. For example, p = [a,
                // b] calls Calculate(a, b, 0, …, 0).
                double P(int i) => i < p.Length ? p[i] : 0;
                return calc.Calculate(P(0), P(1), P(2), P(3), P(4), P(5), P(6), P(7), P(8), P(9), P(10), P(11));
            };
        }

        /// <summary>
        /// The quote is copied one to one, with no derived fields.
        /// </summary>
        public static ExpQuote ToEngine(CSExpDepthMarketDataField f) => new ExpQuote
        {
            TradingDay = f.TradingDay, ExchangeID = f.ExchangeID, InstrumentID = f.InstrumentID, LastPrice = f.LastPrice,
            PreClosePrice = f.PreClosePrice, PreSettlementPrice = f.PreSettlementPrice, UpdateTime = f.UpdateTime, UpdateMillisec = f.UpdateMillisec,
            BidPrice1 = f.BidPrice1, BidVolume1 = f.BidVolume1, AskPrice1 = f.AskPrice1, AskVolume1 = f.AskVolume1
        };

        /// <summary>
        /// A K-line bar carries no totals, so TotalVolume and TotalTurnover keep their defaults.
        /// </summary>
        public static ExpBar ToEngine(CSExpKLineDataField k) => new ExpBar
        {
            TradingDay = k.TradingDay, UpdateTime = k.UpdateTime, ExchangeID = k.ExchangeID, InstrumentID = k.InstrumentID,
            OpenPrice = k.OpenPrice, HighestPrice = k.HighestPrice, LowestPrice = k.LowestPrice, ClosePrice = k.ClosePrice,
            AveragePrice = k.AveragePrice, PreClosePrice = k.PreClosePrice, PreSettlementPrice = k.PreSettlementPrice,
            Volume = k.Volume, Turnover = k.Turnover
        };

        /// <summary>
        /// BusinessPrice is stored as ClosePrice, which OnRspCalcTrend maps back. Open, high and
        /// low keep their defaults.
        /// </summary>
        public static ExpBar ToEngine(CSExpTrendDataField t) => new ExpBar
        {
            TradingDay = t.TradingDay, UpdateTime = t.UpdateTime, ExchangeID = t.ExchangeID, InstrumentID = t.InstrumentID,
            ClosePrice = t.BusinessPrice, AveragePrice = t.AveragePrice, PreClosePrice = t.PreClosePrice,
            PreSettlementPrice = t.PreSettlementPrice, Volume = t.Volume, Turnover = t.Turnover,
            TotalVolume = t.TotalVolume, TotalTurnover = t.TotalTurnover
        };
    }
}
