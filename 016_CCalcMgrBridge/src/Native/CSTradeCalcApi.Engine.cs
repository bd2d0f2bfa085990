// The managed half of the bridge that the decompile lost: requests go to the engine stand-in, its pushes come back through CSTradeCalcSpi.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using NativeEngines.TradeCalc;

namespace CCalcMgrBridge
{
    public unsafe partial class CSTradeCalcApi
    {
        /// <summary>
        /// Rebuilds the engine from m_pSpi on every access by reading it as a GCHandle pointer and
        /// casting the handle's target. That works only while the pointer is a live handle to a
        /// TradeCalcEngine, such as the one Module1.CreateTradeCalcApi allocates. Any other target
        /// throws InvalidCastException.
        /// </summary>
        private TradeCalcEngine Engine => (TradeCalcEngine)GCHandle.FromIntPtr((IntPtr)m_pSpi).Target;
        internal CSTradeCalcSpi m_spi;
        internal CCLRTradeCalcAdapterApi m_adapter;
        /// <summary>
        /// Keyed by FundAccount, with a null account stored under "". A later push for the same
        /// account replaces the earlier entry.
        /// </summary>
        internal readonly Dictionary<string, CSCalcAccountField> m_accounts = new Dictionary<string, CSCalcAccountField>();
        /// <summary>
        /// Keyed by ExchangeID + "." + InstrumentID, so exchange "E1" with instrument "A001" gives
        /// "E1.A001". OnRtnDepthMarketData looks quotes up with the same key, so both places must
        /// build it identically.
        /// </summary>
        internal readonly Dictionary<string, CSCalcInstrumentField> m_instruments = new Dictionary<string, CSCalcInstrumentField>();

        /// <summary>
        /// m_spi is set before the bridge is handed to the engine. The bridge reads _api.m_spi on
        /// every push, so engine callbacks reach whichever SPI is stored at that moment, and they
        /// are dropped while it is null.
        /// </summary>
        public void RegisterSpi(CSTradeCalcSpi pSpi)
        {
            m_spi = pSpi;
            Engine.RegisterSpi(new TradeCalcSpiBridge(this));
        }

        /// <summary>
        /// The adapter gets an SPI whose m_api points back here, so counter data it pushes lands in
        /// this object's dictionaries and engine. Adapter callbacks that reach m_api or Engine
        /// throw NullReferenceException if they arrive before this registration.
        /// </summary>
        public void RegisterAdapter(CCLRTradeCalcAdapterApi pAdapter)
        {
            m_adapter = pAdapter;
            pAdapter.RegisterSpi(new CCLRTradeCalcAdapterSpi(null) { m_api = this });
        }

        /// <summary>
        /// m_bIsLoad is set before the engine call, so it is true even when Init returns a non-zero
        /// code. The init type is passed to the engine as a char.
        /// </summary>
        public int Init(CSCalcInitField pInit)
        {
            m_bIsLoad = true;
            return Engine.Init((char)pInit.InitType, pInit.TradingDay);
        }

        /// <summary>
        /// Runs the same engine call as ClearCalc: starting an account's calculation clears what
        /// the engine holds for that broker and account.
        /// </summary>
        public int InitCalc(string sBrokerID, string sAccountID) => Engine.ClearAccount(sBrokerID, sAccountID);

        public int ClearCalc(string sBrokerID, string sAccountID) => Engine.ClearAccount(sBrokerID, sAccountID);

        /// <summary>
        /// Returns the engine's count of pre-frozen orders for the broker.
        /// </summary>
        public int CheckOrderPreFrozen(string sBrokerID) => Engine.PreFrozenCount(sBrokerID);

        public int GetTradingDay() => Engine.TradingDay;

        public void ShowPositionInfo(string sBrokerID) { Engine.ShowPositions(sBrokerID); }

        /// <summary>
        /// Copies the risk rule field by field into the engine's CalcRisk and passes the
        /// add/change/delete flag as a separate argument.
        /// </summary>
        public int SetTradingAccountRisk(CSCalcReqSetTradingAccountRiskField r) => Engine.SetRisk(new CalcRisk
        {
            FundAccount = r.FundAccount, ExchangeID = r.ExchangeID, ProductID = r.ProductID, InstrumentID = r.InstrumentID,
            TradingRiskID = r.TradingRiskID, TradingRiskType = r.TradingRiskType, Threshold = r.Threshold
        }, r.ActionFlagType);

        /// <summary>
        /// OrderVolume becomes CalcOrder.Volume. If the engine rejects the freeze, it answers
        /// through TradeCalcSpiBridge.OnRtnOrderPreFrozenError, which copies the same fields back,
        /// with Volume returned as OrderVolume.
        /// </summary>
        public int OrderPreFrozen(CSCalcOrderFrozenField f) => Engine.OrderPreFrozen(new CalcOrder
        {
            BrokerID = f.BrokerID, FundAccount = f.FundAccount, ExchangeID = f.ExchangeID, InstrumentID = f.InstrumentID, Direction = f.Direction,
            OffsetFlag = f.OffsetFlag, HedgeType = f.HedgeType, Volume = f.OrderVolume, OrderRef = f.OrderRef, SessionID = f.SessionID
        });

        /// <summary>Fills the request's OffsetFlag, when it is none or an automatic one ('A' to 'D'), with the single offset the order should take.</summary>
        public int GetAutoClosePosition(CSCalcAutoOffsetField pAutoOffset)
        {
            // Leaves the request unchanged and returns 0 when a fixed offset is already given. '0'
            // (below 'A') returns here, while '\0' or any of 'A' to 'D' go on to the engine. The
            // engine is asked in AutoSingle mode and only the first part's offset is kept, so it
            // must return at least one part.
            if (pAutoOffset.OffsetFlag != '\0' && (pAutoOffset.OffsetFlag < 'A' || pAutoOffset.OffsetFlag > 'D')) return 0;
            var parts = Engine.AutoOffset(pAutoOffset.FundAccount, pAutoOffset.ExchangeID, pAutoOffset.InstrumentID, pAutoOffset.Direction,
                pAutoOffset.HedgeType, pAutoOffset.OrderVolume, CalcCodes.AutoSingle);
            pAutoOffset.OffsetFlag = parts[0].Key;
            return 0;
        }

        /// <summary>Appends one request per part (close yesterday's, close today's, open the rest).</summary>
        public int GetAutoClosePosition(CSCalcAutoOffsetField pAutoOffset, List<CSCalcAutoOffsetField> pRspField)
        {
            var f = pAutoOffset;
            // The request's own AutoType chooses the split mode. Each part's Key becomes the new
            // request's OffsetFlag and its Value the volume; the other fields are copied from the
            // original. pRspField is appended to, not cleared, and if the engine returns no parts
            // nothing is added and 0 is still returned.
            foreach (var part in Engine.AutoOffset(f.FundAccount, f.ExchangeID, f.InstrumentID, f.Direction, f.HedgeType, f.OrderVolume, (char)f.AutoType))
            {
                pRspField.Add(new CSCalcAutoOffsetField
                {
                    BrokerID = f.BrokerID, BranchNo = f.BranchNo, OperatorNo = f.OperatorNo, FundAccount = f.FundAccount, ExchangeID = f.ExchangeID,
                    InstrumentID = f.InstrumentID, Direction = f.Direction, HedgeType = f.HedgeType, AutoType = f.AutoType,
                    OffsetFlag = part.Key, OrderVolume = part.Value
                });
            }
            return 0;
        }

        /// <summary>The first argument is the operator number, as 048's TradeCalcService names it.</summary>
        public int GetCalcInvestorPosition(string sBrokerID, string sAccountID, List<CSCalcInvestorPositionField> pPositions)
        {
            // Converts each engine position to a field with TradeCalcConvert.ToField and appends
            // it to the caller's list.
            pPositions.AddRange(Engine.GetOperatorPositions(sBrokerID, sAccountID).Select(TradeCalcConvert.ToField));
            return 0;
        }

        /// <summary>
        /// Echoes the request's key fields into the response, so the caller can match it, and then
        /// fills in the engine's action count for the account, exchange and instrument.
        /// </summary>
        public int GetActionCount(CSCalcReqQryActionCountField pReq, ref CSCalcRspQryActionCountField pRsp)
        {
            pRsp.BrokerID = pReq.BrokerID;
            pRsp.BranchNo = pReq.BranchNo;
            pRsp.OperatorNo = pReq.OperatorNo;
            pRsp.FundAccount = pReq.FundAccount;
            pRsp.ExchangeID = pReq.ExchangeID;
            pRsp.InstrumentID = pReq.InstrumentID;
            pRsp.ActionCount = Engine.ActionCount(pReq.FundAccount, pReq.ExchangeID, pReq.InstrumentID);
            return 0;
        }

        /// <summary>
        /// Gives CCLRTradeCalcAdapterSpi access to the engine, because the Engine property is
        /// private to this class.
        /// </summary>
        internal TradeCalcEngine EngineOf() => Engine;
    }

    /// <summary>The counter's data, pushed by the caller into the engine.</summary>
    public partial class CCLRTradeCalcAdapterSpi
    {
        /// <summary>
        /// Set through the object initializer in CSTradeCalcApi.RegisterAdapter. Spi and Engine
        /// below are null while it is unset.
        /// </summary>
        internal CSTradeCalcApi m_api;
        private CSTradeCalcSpi Spi => m_api?.m_spi;
        private TradeCalcEngine Engine => m_api?.EngineOf();

        /// <summary>Quotes go on to the SPI with the instrument's trading figures and the engine's trading day.</summary>
        public void OnRtnDepthMarketData(CSCalDepthMarketDataField pDepthMarketData)
        {
            // Only instruments already pushed through OnRtnInstrument are found. For others, the
            // quote goes on with its own product and tick figures. VolumeMultiple is cast to int,
            // which truncates toward zero.
            if (m_api.m_instruments.TryGetValue(pDepthMarketData.ExchangeID + "." + pDepthMarketData.InstrumentID, out var ins))
            {
                pDepthMarketData.ProductID = ins.ProductID;
                pDepthMarketData.MinMarketOrderVolume = ins.MinMarketOrderVolume;
                pDepthMarketData.MinLimitOrderVolume = ins.MinLimitOrderVolume;
                pDepthMarketData.VolumeMultiple = (int)ins.VolumeMultiple;
                pDepthMarketData.PriceTick = ins.PriceTick;
            }
            // A TradingDay of 0 counts as missing and takes the engine's current trading day.
            if (pDepthMarketData.TradingDay == 0) pDepthMarketData.TradingDay = Engine.TradingDay;
            Spi?.OnRtnDepthMarketData(pDepthMarketData);
        }

        public void OnRtnInstrument(CSCalcInstrumentField pInstrument)
        {
            // A repeated instrument overwrites the stored entry and is sent to the engine again
            // with its volume multiple, so quotes that follow pick up the newest figures.
            m_api.m_instruments[pInstrument.ExchangeID + "." + pInstrument.InstrumentID] = pInstrument;
            Engine.SetInstrument(pInstrument.ExchangeID, pInstrument.InstrumentID, pInstrument.VolumeMultiple);
        }

        /// <summary>The accounts the caller calculates, with their asset property and calc mode.</summary>
        public void OnRtnQryAccount(CSCalcAccountField pAccount) { m_api.m_accounts[pAccount.FundAccount ?? ""] = pAccount; }

        public void OnRtnTradingAccount(CSCalcTradingAccountField pTradingAccount) { Spi?.OnRtnTradingAccount(pTradingAccount); }

        /// <summary>The volume the counter holds out of the free volume goes in as ExerciseFrozen: the engine keeps what its frozen and combined volumes leave of it.</summary>
        public void OnRtnInvestorPosition(CSCalcInvestorPositionField p)
        {
            // The counter's totals are split into yesterday's and today's volumes, and the volume
            // it holds back becomes ExerciseFrozen. With PositionVolume 10, TodayPositionVolume 4
            // and AvailablePositionVolume 7, this gives TodayPosition 4, YdPosition 6 and
            // ExerciseFrozen 3.
            Engine.SetPosition(new CalcPosition
            {
                BrokerID = p.BrokerID, BranchNo = p.BranchNo, OperatorNo = p.OperatorNo, FundAccount = p.FundAccount, ExchangeID = p.ExchangeID,
                InstrumentID = p.InstrumentID, Direction = p.Direction, HedgeType = p.HedgeType, TodayPosition = p.TodayPositionVolume,
                YdPosition = p.PositionVolume - p.TodayPositionVolume, OpenCost = p.OpenCost, PositionCost = p.PositionCost,
                ExerciseFrozen = p.PositionVolume - p.AvailablePositionVolume
            });
        }

        /// <summary>A combined position's volume is held out of its legs' free volume.</summary>
        public void OnRtnInvestorPositionCombine(CSCalInvestorPositionCombineField c)
        {
            Engine.SetCombined(c.FundAccount, c.ExchangeID, c.InstrumentID, c.Direction, c.HedgeType, c.PositionVolume);
        }

        /// <summary>Details are summed into the positions the counter sends; the engine keeps the sums only.</summary>
        public void OnRtnInvestorPositionDetail(CSCalcInvestorPositionDetailField pDetail) { }

        public void OnRspOrderInsert(CSCalcOrderField pOrder, CSCalcRspInfoField pRspInfo)
        {
            // A non-zero ErrorID marks the order rejected before the engine sees it, so the engine
            // and the SPI both get the rejected status. A null pRspInfo passes the order through
            // unchanged. The engine is updated before the SPI is told, so SPI handlers see the
            // engine's state after this order.
            if (pRspInfo != null && pRspInfo.ErrorID != 0) pOrder.OrderStatus = CalcCodes.StatusRejected;
            Engine.OnOrder(TradeCalcConvert.ToEngine(pOrder));
            Spi?.OnRtnOrder(pOrder);
        }

        public void OnRtnOrder(CSCalcOrderField pOrder)
        {
            Engine.OnOrder(TradeCalcConvert.ToEngine(pOrder));
            Spi?.OnRtnOrder(pOrder);
        }

        /// <summary>
        /// The trade is sent to the engine as a CalcOrder carrying only the identifying fields and
        /// BrokerOrderID, with price and volume as separate arguments. The SPI hears about the
        /// trade only after the engine has applied it.
        /// </summary>
        public void OnRtnTrade(CSCalcTradeField t)
        {
            Engine.OnTrade(new CalcOrder
            {
                BrokerID = t.BrokerID, OperatorNo = t.OperatorNo, FundAccount = t.FundAccount, ExchangeID = t.ExchangeID, InstrumentID = t.InstrumentID,
                Direction = t.Direction, OffsetFlag = t.OffsetFlag, HedgeType = t.HedgeType, BrokerOrderID = t.BrokerOrderID
            }, t.TradePrice, t.TradeVolume);
            Spi?.OnRtnTrade(t);
        }

        public void OnRtnExercise(CSCalcExerciseField e)
        {
            // The last argument is true while the exercise order's status has not ended and false
            // once it has.
            Engine.OnExercise(e.FundAccount, e.ExchangeID, e.InstrumentID, e.HedgeType, e.OrderVolume, !CalcCodes.Ended(e.OrderStatus));
        }
    }

    /// <summary>
    /// Turns engine callbacks into the CS field types and forwards them to the SPI currently stored
    /// on the API. While no SPI is stored, each callback is dropped.
    /// </summary>
    internal class TradeCalcSpiBridge : ITradeCalcSpi
    {
        private readonly CSTradeCalcApi _api;
        public TradeCalcSpiBridge(CSTradeCalcApi api) { _api = api; }

        public void OnRtnInvestorPosition(CalcPosition p) => _api.m_spi?.OnRtnInvestorPosition(TradeCalcConvert.ToField(p));

        public void OnRtnOrderPreFrozenError(CalcOrder o, string reason) => _api.m_spi?.OnRtnOrderPreFrozenError(new CSCalcOrderFrozenField
        {
            BrokerID = o.BrokerID, FundAccount = o.FundAccount, ExchangeID = o.ExchangeID, InstrumentID = o.InstrumentID, Direction = o.Direction,
            OffsetFlag = o.OffsetFlag, HedgeType = o.HedgeType, OrderVolume = o.Volume, OrderRef = o.OrderRef, SessionID = o.SessionID
        });

        /// <summary>
        /// reached becomes RiskFlag '1', otherwise '0', and the engine's text is passed on as
        /// RiskContent.
        /// </summary>
        public void OnRtnTradingAccountRisk(CalcRisk r, bool reached, string content) => _api.m_spi?.OnRtnTradingAccountRisk(new CSCalcTradingAccountRiskField
        {
            FundAccount = r.FundAccount, ExchangeID = r.ExchangeID, ProductID = r.ProductID, InstrumentID = r.InstrumentID,
            TradingRiskID = r.TradingRiskID, TradingRiskType = r.TradingRiskType, RiskFlag = reached ? '1' : '0', RiskContent = content
        });
    }

    /// <summary>
    /// Maps between the engine's types and the CS fields, one conversion per direction, used by
    /// both the API and the adapter SPI.
    /// </summary>
    internal static class TradeCalcConvert
    {
        /// <summary>
        /// Position, Available and AvailableToday are taken from the engine's own values rather
        /// than recomputed from the counter's figures.
        /// </summary>
        public static CSCalcInvestorPositionField ToField(CalcPosition p) => new CSCalcInvestorPositionField
        {
            BrokerID = p.BrokerID, BranchNo = p.BranchNo, OperatorNo = p.OperatorNo, FundAccount = p.FundAccount, ExchangeID = p.ExchangeID,
            InstrumentID = p.InstrumentID, Direction = p.Direction, HedgeType = p.HedgeType, YdPositionVolume = p.YdPosition,
            PositionVolume = p.Position, TodayPositionVolume = p.TodayPosition, AvailablePositionVolume = p.Available,
            TodayAvailablePositionVolume = p.AvailableToday, ExerciseFrozenVolume = p.ExerciseFrozen, OpenCost = p.OpenCost, PositionCost = p.PositionCost
        };

        /// <summary>
        /// TotalTradeVolume becomes Traded and CancelVolume becomes Cancelled, so the engine sees
        /// how much of the order is still live.
        /// </summary>
        public static CalcOrder ToEngine(CSCalcOrderField o) => new CalcOrder
        {
            BrokerID = o.BrokerID, FundAccount = o.FundAccount, ExchangeID = o.ExchangeID, InstrumentID = o.InstrumentID, BrokerOrderID = o.BrokerOrderID,
            OrderRef = o.OrderRef, SessionID = o.SessionID, Direction = o.Direction, OffsetFlag = o.OffsetFlag, HedgeType = o.HedgeType,
            Status = o.OrderStatus, Volume = o.OrderVolume, Traded = o.TotalTradeVolume, Cancelled = o.CancelVolume
        };
    }
}
