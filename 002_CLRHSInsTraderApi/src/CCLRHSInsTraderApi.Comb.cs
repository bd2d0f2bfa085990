using HSInsSDK;

namespace CLRHSInsTraderApi
{
	public partial class CCLRHSInsTraderApi
	{
		/// <summary>
		/// The most a combination could take now (its legs' free volume, CombDirection '0') or a
		/// split (the combined position's volume, '1'), as the gateway answers it.
		/// </summary>
		int QueryCombVolume(CSHSInsReqQryCombVolumeField req, int nRequestID)
			=> session?.QueryCombMaxVolume(new GwCombRequest
			{
				ExchangeID = req.ExchangeID,
				InstrumentID = req.InstrumentID,
				CombStrategyID = req.CombStrategyID,
				CombPositionID = req.CombPositionID,
				Split = req.CombDirection == (sbyte)'1',
			}, (volume, err) =>
			{
				var rsp = Echo<CSHSInsRspQryCombVolumeField>(req);
				rsp.AccountID = session?.AccountID;
				rsp.MaxOrderVolumeUnit = volume;
				Spi?.OnRspQryCombVolume(rsp, RspInfo(err), nRequestID, true);
			}) ?? Closed;
	}
}
