/*
 * Declares the callbacks a market-data client implements: connection changes, answers to login,
 * logout, account, instrument and quote queries, subscription results and pushed quotes.
 */
using CLRHSInsTraderApi;

namespace SolsaRio
{
	/// <summary>
	/// Market-data callbacks the bridge hands to managed code (implemented by the quote API).
	/// </summary>
	public interface CCLRHSInsMdSpi
	{
		void OnFrontConnected();
		void OnFrontDisconnected(int nReason);
		/// <summary>
		/// Answers end with the request id and a last flag; the bridge in CSolsaRio always passes
		/// true for login, since it sends one login answer.
		/// </summary>
		void OnRspOperLogin(CSHSInsRspOperLoginField pRspOperLogin, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspOperLogout(CSHSInsRspOperLogoutField pRspOperLogout, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryAccount(CSHSInsRspQryAccountField pRspQryAccount, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryInstrument(CSHSInsRspQryInstrumentField pRspQryInstrument, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryDepthMarketData(CSHSInsDepthMarketDataField pRspQryDepthMarketData, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspDepthMarketDataSubscribe(CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspDepthMarketDataCancel(CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		/// <summary>
		/// Pushed quotes carry no request id or error info.
		/// </summary>
		void OnRtnDepthMarketData(CSHSInsDepthMarketDataField pDepthMarketData);
	}
}
