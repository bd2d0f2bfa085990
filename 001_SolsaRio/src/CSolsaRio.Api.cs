/*
 * Puts a gateway market-data session behind the SDK-style API. The constructor creates the session
 * and registers a private listener, and RegisterSpi points that listener at the client's
 * callbacks. Requests return the session's code, or -1 once ReleaseApi has dropped the session.
 * Answers arrive on the listener, which converts gateway values into the SDK's field records
 * before calling the SPI; until RegisterSpi runs they are dropped.
 */
using System.Collections.Generic;
using CLRHSInsTraderApi;
using HSInsSDK;

namespace SolsaRio
{
	/// <summary>
	/// The market-data API proxy: each call goes to the SDK's market-data session, and the
	/// session's answers come back to the registered CCLRHSInsMdSpi as field records.
	/// </summary>
	public partial class CSolsaRio
	{
		private MdSession session;
		private SpiBridge bridge;

		public CSolsaRio(string adapterName, string workPath)
		{
			session = new MdSession(adapterName, workPath);
			bridge = new SpiBridge();
			// The listener is registered before any SPI exists; its null checks discard callbacks
			// that come first.
			session.RegisterListener(bridge);
		}

		/// <summary>
		/// Replacing the SPI only swaps the field, so later callbacks go to the new one.
		/// </summary>
		public void RegisterSpi(CCLRHSInsMdSpi spi) => bridge.Spi = spi;

		public void RegisterFront(string address) => session?.RegisterFront(address);

		/// <summary>With a FENS server the front is found through it; here the server itself is the front.</summary>
		public void RegisterFensServer(string address, string accountId) => session?.RegisterFront(address);

		/// <summary>
		/// config and apiParam are not read; the result is the session's Init code, or -1 after
		/// release.
		/// </summary>
		public unsafe int Init(CSHSInsConfigField config, byte* apiParam) => session?.Init() ?? -1;

		public int ReqOperLogin(CSHSInsReqOperLoginField req, int nRequestID) => session?.Login(req.OperatorID, req.Password, nRequestID) ?? -1;

		/// <summary>
		/// Only the first count entries, capped at the array length, are sent: count 5 with a
		/// 3-element array sends 3.
		/// </summary>
		public int ReqDepthMarketDataSubscribe(CSHSInsReqDepthMarketDataField[] reqs, int count, int nRequestID)
			=> session?.Subscribe(Items(reqs, count), nRequestID) ?? -1;

		public int ReqDepthMarketDataCancel(CSHSInsReqDepthMarketDataField[] reqs, int count, int nRequestID)
			=> session?.Unsubscribe(Items(reqs, count), nRequestID) ?? -1;

		public string GetApiErrorMsg(int nErrorCode) => GwSession.ErrorMessage(nErrorCode);

		public void ReleaseApi() => ReleaseNative();

		private void ReleaseNative()
		{
			session?.Release();
			// With session null every later request returns -1, and a second ReleaseApi does
			// nothing.
			session = null;
		}

		private static List<(string, string)> Items(CSHSInsReqDepthMarketDataField[] reqs, int count)
		{
			var items = new List<(string, string)>();
			// A null array throws here, since reqs.Length is read.
			for (int i = 0; i < count && i < reqs.Length; i++) items.Add((reqs[i].ExchangeID, reqs[i].InstrumentID));
			return items;
		}

		private static CSHSInsRspInfoField RspInfo(int error)
			=> new CSHSInsRspInfoField { ErrorID = error, ErrorMsg = GwError.Message(error) };

		/// <summary>The gateway's quote as the SDK's depth record (also 002's quote query answer).</summary>
		public static CSHSInsDepthMarketDataField ToField(GwQuote q) => new CSHSInsDepthMarketDataField
		{
			TradingDay = q.TradingDay,
			ExchangeID = q.ExchangeID,
			InstrumentID = q.InstrumentID,
			LastPrice = q.LastPrice,
			PreClosePrice = q.PreClosePrice,
			PreSettlementPrice = q.PreSettlementPrice,
			BidPrice1 = q.BidPrice,
			BidVolume1 = q.BidVolume,
			AskPrice1 = q.AskPrice,
			AskVolume1 = q.AskVolume,
			TradeVolume = q.Volume,
			UpdateTime = q.UpdateTime,
			BidPrice2 = q.BidPrices[1],
			BidVolume2 = q.BidVolumes[1],
			AskPrice2 = q.AskPrices[1],
			AskVolume2 = q.AskVolumes[1],
			BidPrice3 = q.BidPrices[2],
			BidVolume3 = q.BidVolumes[2],
			AskPrice3 = q.AskPrices[2],
			AskVolume3 = q.AskVolumes[2],
			BidPrice4 = q.BidPrices[3],
			BidVolume4 = q.BidVolumes[3],
			AskPrice4 = q.AskPrices[3],
			AskVolume4 = q.AskVolumes[3],
			BidPrice5 = q.BidPrices[4],
			BidVolume5 = q.BidVolumes[4],
			AskPrice5 = q.AskPrices[4],
			AskVolume5 = q.AskVolumes[4],
		};

		/// <summary>Turns the session's callbacks into the SPI's field records.</summary>
		private sealed class SpiBridge : IGwMdListener
		{
			/// <summary>
			/// Set by RegisterSpi; null until then.
			/// </summary>
			public CCLRHSInsMdSpi Spi;

			public void OnConnected() => Spi?.OnFrontConnected();
			public void OnDisconnected(int reason) => Spi?.OnFrontDisconnected(reason);

			public void OnRspLogin(GwLoginInfo info, int error, int requestId)
			{
				// A null login info gives a null login record, but the error info is still sent.
				CSHSInsRspOperLoginField rsp = info == null ? null : new CSHSInsRspOperLoginField
				{
					OperatorID = info.AccountID,
					UserID = info.AccountID,
					TradingDay = info.TradingDay,
					FrontID = info.FrontID,
					SessionID = info.SessionID,
					MaxOrderRef = info.MaxOrderRef,
				};
				Spi?.OnRspOperLogin(rsp, RspInfo(error), requestId, true);
			}

			/// <summary>
			/// exchangeId and instrumentId are not forwarded; the SPI answer carries only error
			/// info, request id and last flag.
			/// </summary>
			public void OnRspSubscribe(string exchangeId, string instrumentId, int error, int requestId, bool isLast)
				=> Spi?.OnRspDepthMarketDataSubscribe(RspInfo(error), requestId, isLast);

			public void OnRspUnsubscribe(string exchangeId, string instrumentId, int error, int requestId, bool isLast)
				=> Spi?.OnRspDepthMarketDataCancel(RspInfo(error), requestId, isLast);

			/// <summary>
			/// ToField reads indexes 1 to 4 of the gateway's level arrays, so each must hold at
			/// least five entries.
			/// </summary>
			public void OnRtnQuote(GwQuote quote) => Spi?.OnRtnDepthMarketData(ToField(quote));
		}
	}
}
