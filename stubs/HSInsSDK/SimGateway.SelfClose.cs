// Stand-in for the native trading and market-data SDK behind the C++/CLI bridges (001, 002, 011): the vendor's native libraries and gateway cannot be had here.
using System.Collections.Generic;
using System.Linq;

namespace HSInsSDK
{
	/// <summary>An option self-close (hedging) setting: its type, and the volume it covers.</summary>
	public sealed class GwSelfClose
	{
		public string SettingID;
		public string AccountID;
		public string ExchangeID;
		/// <summary>Empty: the setting covers the whole exchange.</summary>
		public string InstrumentID;
		public int Volume;
		public sbyte SelfCloseType;
		public int InsertDate;
		public int InsertTime;
	}

	/// <summary>The accounts' self-close settings, one an instrument (a new one replaces the old).</summary>
	public sealed partial class SimGateway
	{
		readonly List<GwSelfClose> selfCloses = new List<GwSelfClose>();
		int lastSelfCloseId;

		/// <summary>Keeps a setting of a listed instrument (no instrument: of an exchange that lists one).</summary>
		public int SetSelfClose(string accountId, string exchangeId, string instrumentId, int volume, sbyte selfCloseType, out GwSelfClose kept)
		{
			kept = null;
			lock (sync)
			{
				bool listed = string.IsNullOrEmpty(instrumentId) ? instruments.Values.Any(i => i.ExchangeID == exchangeId) : instruments.ContainsKey(Key(exchangeId, instrumentId));
				if (!listed) return GwError.NoInstrument;
				if (volume < 0) return GwError.BadVolume;
				selfCloses.RemoveAll(s => s.AccountID == accountId && s.ExchangeID == exchangeId && s.InstrumentID == (instrumentId ?? ""));
				kept = new GwSelfClose { SettingID = (++lastSelfCloseId).ToString(), AccountID = accountId, ExchangeID = exchangeId, InstrumentID = instrumentId ?? "", Volume = volume, SelfCloseType = selfCloseType, InsertDate = Today, InsertTime = Now };
				selfCloses.Add(kept);
				return GwError.None;
			}
		}

		/// <summary>The account's settings, optionally of one exchange and one instrument.</summary>
		public List<GwSelfClose> SelfCloses(string accountId, string exchangeId, string instrumentId)
		{
			lock (sync)
			{
				return selfCloses.Where(s => s.AccountID == accountId && (string.IsNullOrEmpty(exchangeId) || s.ExchangeID == exchangeId)
					&& (string.IsNullOrEmpty(instrumentId) || s.InstrumentID == instrumentId)).ToList();
			}
		}
	}
}
