/*
 * Sets and lists the account's option self-close settings through the gateway that OnGateway
 * supplies after the login check.
 */
using HSInsSDK;

namespace CLRHSInsTraderApi
{
	/// <summary>The account's option self-close (hedging) settings, kept by the gateway: an insert sets one, the query lists them.</summary>
	public partial class CCLRHSInsTraderApi
	{
		int SetSelfClose(CSHSInsReqOptionSelfCloseInsertField req, int nRequestID)
			=> OnGateway((gw, s, err) =>
			{
				// The gateway's result replaces the login error; the kept setting is discarded, so
				// the reply only echoes the request.
				if (gw != null) err = gw.SetSelfClose(s.AccountID, req.ExchangeID, req.InstrumentID, req.OrderVolume, req.SelfCloseType, out _);
				var rsp = Echo<CSHSInsRspOptionSelfCloseInsertField>(req);
				rsp.AccountID = s.AccountID;
				Spi?.OnRspOptionSelfCloseInsert(rsp, RspInfo(err), nRequestID, true);
			});

		/// <summary>
		/// Every listed setting is reported as Filled, with its setting id as BrokerOrderID.
		/// </summary>
		int QrySelfCloses(CSHSInsReqQryOptionSelfCloseField req, int nRequestID)
			=> OnGateway((gw, s, err) => Reply(gw?.SelfCloses(s.AccountID, req.ExchangeID, req.InstrumentID), c => new CSHSInsOptionSelfCloseField
			{
				AccountID = c.AccountID,
				BrokerOrderID = c.SettingID,
				ExchangeID = c.ExchangeID,
				InstrumentID = c.InstrumentID,
				OrderVolume = c.Volume,
				SelfCloseType = c.SelfCloseType,
				OrderStatus = Filled,
			}, err, nRequestID, (r, i, n, l) => Spi?.OnRspQryOptionSelfClose(r, i, n, l)));
	}
}
