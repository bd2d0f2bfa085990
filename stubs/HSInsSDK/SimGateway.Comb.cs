// Stand-in for the native trading and market-data SDK behind the C++/CLI bridges (001, 002, 011): the vendor's native libraries and gateway cannot be had here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HSInsSDK
{
	public sealed partial class SimGateway
	{
		/// <summary>
		/// The legs each option strategy takes, in the order the request names them ("leg1&amp;leg2"):
		/// long (buy) or short (sell), call or put; and how the first leg's strike stands to the
		/// second's (-1 lower, 0 equal, 1 higher). Two legs are of one underlying and one expiry.
		/// </summary>
		static readonly Dictionary<string, ((GwSide Side, bool Put)[] Legs, int Strikes)> strategies = new Dictionary<string, ((GwSide Side, bool Put)[] Legs, int Strikes)>
		{
			{ "CNSJC", (new[] { (GwSide.Buy, false), (GwSide.Sell, false) }, -1) },	// bull call spread: long the lower strike, short the higher
			{ "CXSJC", (new[] { (GwSide.Sell, false), (GwSide.Buy, false) }, -1) },	// bear call spread: short the lower strike, long the higher
			{ "PNSJC", (new[] { (GwSide.Buy, true), (GwSide.Sell, true) }, -1) },	// bull put spread: long the lower strike, short the higher
			{ "PXSJC", (new[] { (GwSide.Sell, true), (GwSide.Buy, true) }, -1) },	// bear put spread: short the lower strike, long the higher
			{ "KS", (new[] { (GwSide.Sell, false), (GwSide.Sell, true) }, 0) },		// short straddle: a call and a put of one strike
			{ "KKS", (new[] { (GwSide.Sell, false), (GwSide.Sell, true) }, 1) },	// short strangle: the call's strike above the put's
			{ "ZBD", (new[] { (GwSide.Sell, false) }, 0) },							// a short call turned covered: one leg
		};

		/// <summary>
		/// The leg positions of a combination as its strategy takes them; refused (WrongLegs) when
		/// the instruments or the sides held do not fit the strategy, NoPosition when a leg is not held.
		/// </summary>
		int StrategyLegs(string accountId, GwCombRequest req, out List<GwPosition> legs)
		{
			legs = new List<GwPosition>();
			string[] codes = (req.InstrumentID ?? "").Split('&');
			if (!strategies.TryGetValue(req.CombStrategyID ?? "", out var strategy) || codes.Length != strategy.Legs.Length) return GwError.WrongLegs;
			var options = codes.Select(c => instruments.TryGetValue(Key(req.ExchangeID, c), out var i) && i.StrikePrice > 0 ? i : null).ToList();
			if (options.Any(o => o == null)) return GwError.WrongLegs;
			for (int n = 0; n < codes.Length; n++)
			{
				if (options[n].Put != strategy.Legs[n].Put || options[n].UnderlyingID != options[0].UnderlyingID || options[n].ExpireDate != options[0].ExpireDate) return GwError.WrongLegs;
			}
			if (codes.Length == 2 && Math.Sign(Math.Round(options[0].StrikePrice - options[1].StrikePrice, 4)) != strategy.Strikes) return GwError.WrongLegs;
			for (int n = 0; n < codes.Length; n++)
			{
				var leg = FindPosition(accountId, req.ExchangeID, codes[n], strategy.Legs[n].Side);
				if (leg == null) return FindPosition(accountId, req.ExchangeID, codes[n], Opposite(strategy.Legs[n].Side)) != null ? GwError.WrongLegs : GwError.NoPosition;
				legs.Add(leg);
			}
			return GwError.None;
		}

		/// <summary>
		/// The most a combination could take now (the least free volume of its legs), or a split
		/// (the combined position's volume); 0 with the refusal when the legs do not fit.
		/// </summary>
		internal int CombMaxVolume(string accountId, GwCombRequest req, out int volume)
		{
			volume = 0;
			lock (sync)
			{
				if (req.Split)
				{
					volume = combPositions.FirstOrDefault(c => c.AccountID == accountId && c.CombPositionID == req.CombPositionID)?.Volume ?? 0;
					return GwError.None;
				}
				int refused = StrategyLegs(accountId, req, out var legs);
				if (refused == GwError.None) volume = Math.Max(0, legs.Min(l => l.Free));
				return refused == GwError.NoPosition ? GwError.None : refused;
			}
		}

		/// <summary>The volume of a combined position that a close of one of its legs may take.</summary>
		int CombinedVolume(string accountId, string combPositionId, GwPosition leg)
			=> combPositions.FirstOrDefault(c => c.AccountID == accountId && c.CombPositionID == combPositionId && c.Legs.Contains(leg))?.Volume ?? 0;

		/// <summary>A filled close of a combined leg takes its volume out of the combined position: the other legs are free again.</summary>
		void CloseCombined(GwOrder order, int volume)
		{
			var comb = combPositions.FirstOrDefault(c => c.AccountID == order.AccountID && c.CombPositionID == order.CombPositionID);
			if (comb == null) return;
			foreach (var leg in comb.Legs) leg.Combined -= volume;
			comb.Volume -= volume;
		}
	}

	public static partial class GwError
	{
		public const int WrongLegs = 1020;

		static GwError() => texts[WrongLegs] = "the legs do not fit the strategy (its sides, calls or puts, strike order and expiry)";
	}

	public sealed partial class TraderSession
	{
		/// <summary>Answers with the most a combination or split could take now (see SimGateway.CombMaxVolume).</summary>
		public int QueryCombMaxVolume(GwCombRequest request, Action<int, int> answer)
			=> Run(a => (Gateway.CombMaxVolume(a, request, out int volume), volume), answer);
	}
}
