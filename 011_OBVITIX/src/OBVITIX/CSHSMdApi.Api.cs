/*
 * Forwards market-data calls to an SDK MdSession and sends the session's events back through a
 * private listener bridge to whichever CSHSMdSpi is registered. The constructor creates the
 * session and attaches the bridge at once, so the bridge exists before any spi does; RegisterSpi
 * only fills in its Spi field. After ReleaseApi sets the session to null, subscribe, cancel and
 * Init return GwError.NotConnected, and RegisterFront does nothing.
 */
using System.Collections.Generic;
using HSInsSDK;

namespace OBVITIX
{
	/// <summary>
	/// The market-data API proxy: each call goes to the SDK's market-data session, and its answers
	/// come back to the registered CSHSMdSpi.
	/// </summary>
	public partial class CSHSMdApi
	{
		private MdSession session;
		/// <summary>
		/// Events that arrive while Spi is still null are dropped by the bridge's null-conditional
		/// calls.
		/// </summary>
		private readonly SpiBridge bridge = new SpiBridge();

		public CSHSMdApi(string workPath)
		{
			session = new MdSession("md", workPath);
			session.RegisterListener(bridge);
		}

		public void RegisterSpi(CSHSMdSpi spi) => bridge.Spi = spi;
		public void RegisterFront(string address) => session?.RegisterFront(address);

		/// <summary>Licence and start-up settings of the native SDK; the session needs none of them.</summary>
		public int Init(string licenseFile, string offline, string solid, string businessId, string cpuType) => session?.Init() ?? GwError.NotConnected;

		public int ReqDepthMarketDataSubscribe(CSHSReqDepthMarketDataField[] reqs, int count, int nRequestID) => session?.Subscribe(Items(reqs, count), nRequestID) ?? GwError.NotConnected;
		public int ReqDepthMarketDataCancel(CSHSReqDepthMarketDataField[] reqs, int count, int nRequestID) => session?.Unsubscribe(Items(reqs, count), nRequestID) ?? GwError.NotConnected;
		public string GetApiErrorMsg(int nErrorCode) => GwSession.ErrorMessage(nErrorCode);
		public void ReleaseApi() => Y();

		/// <summary>Releases the native API (the session).</summary>
		private void Y()
		{
			session?.Release();
			session = null;
		}

		/// <summary>
		/// Takes at most count entries and never reads past the array. For example, count 5 over 3
		/// entries gives 3 (exchange, instrument) pairs, and count 0 gives an empty list.
		/// </summary>
		private static List<(string, string)> Items(CSHSReqDepthMarketDataField[] reqs, int count)
		{
			var items = new List<(string, string)>();
			for (int i = 0; i < count && i < reqs.Length; i++) items.Add((reqs[i].ExchangeID, reqs[i].InstrumentID));
			return items;
		}

		private sealed class SpiBridge : IGwMdListener
		{
			public CSHSMdSpi Spi;

			public void OnConnected() => Spi?.OnFrontConnected();
			public void OnDisconnected(int reason) => Spi?.OnFrontDisconnected(reason);
			/// <summary>
			/// Login answers are not passed on, because the market-data spi has no login callback
			/// here.
			/// </summary>
			public void OnRspLogin(GwLoginInfo info, int error, int requestId) { }
			public void OnRspSubscribe(string exchangeId, string instrumentId, int error, int requestId, bool isLast) => Spi?.OnRspDepthMarketDataSubscribe(GatewayFields.RspInfo(error), requestId, isLast);
			public void OnRspUnsubscribe(string exchangeId, string instrumentId, int error, int requestId, bool isLast) => Spi?.OnRspDepthMarketDataCancel(GatewayFields.RspInfo(error), requestId, isLast);
			public void OnRtnQuote(GwQuote quote) => Spi?.OnRtnDepthMarketData(GatewayFields.ToDepthMarketData(quote));
		}
	}
}
