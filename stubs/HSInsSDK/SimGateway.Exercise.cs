// Stand-in for the native trading and market-data SDK behind the C++/CLI bridges (001, 002, 011): the vendor's native libraries and gateway cannot be had here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HSInsSDK
{
	/// <summary>An exercise (Abandon: an abandon) of long option volume; InstrumentID "call&amp;put" for a pair.</summary>
	public sealed class GwExercise
	{
		public string ExerciseOrderSysID;
		public string AccountID;
		public string ExchangeID;
		public string InstrumentID;
		public string UnderlyingID;
		public bool Abandon;
		public sbyte HedgeType;
		public int Volume;
		/// <summary>Queued until settled (Filled) or cancelled.</summary>
		public GwOrderStatus Status;
		public string StatusMsg;
		public int SessionID;
		public int InsertDate;
		public int InsertTime;
		/// <summary>Cash the settlement pays in (puts) less what it pays out (calls); what it pays out is frozen until then.</summary>
		public double Amount;
		internal List<GwPosition> Legs;

		internal GwExercise Copy() => (GwExercise)MemberwiseClone();
	}

	/// <summary>Volume of an account's short position assigned to an exercise of its option.</summary>
	public sealed class GwAssignment
	{
		public string AccountID;
		public string ExchangeID;
		public string UnderlyingID;
		public string InstrumentID;
		public bool Covered;
		public bool Put;
		public double StrikePrice;
		public int Volume;
		/// <summary>Shares of the underlying the assignment delivers: volume × contract size.</summary>
		public int DeliveryVolume;
		internal string ExerciseOrderSysID;
		internal GwPosition Short;
	}

	/// <summary>An underlying's locked shares and those of them covering covered shorts.</summary>
	public sealed class GwCoveredShort
	{
		public string AccountID;
		public string ExchangeID;
		public string UnderlyingID;
		public int Locked;
		public int Covering;
	}

	public sealed partial class SimGateway
	{
		readonly List<GwExercise> exercises = new List<GwExercise>();
		readonly List<GwAssignment> assignments = new List<GwAssignment>();

		/// <summary>
		/// Books an exercise (or an abandon) of free volume of long option positions: one option, or
		/// each leg of a "call&amp;put" pair. It holds the volume until it is settled on a later trading
		/// day (SettleExercises) or cancelled. An exercise freezes the strike cash it will pay out and
		/// is assigned to the short positions of its options; an abandon moves no cash.
		/// </summary>
		internal int Exercise(string accountId, int sessionId, string exchangeId, string instrumentId, int volume, bool abandon, sbyte hedgeType, out GwExercise booked)
		{
			booked = null;
			lock (sync)
			{
				SettleExercises();
				if (volume <= 0) return GwError.BadVolume;
				var legs = new List<GwPosition>();
				double amount = 0;
				string underlying = null;
				foreach (var code in (instrumentId ?? "").Split('&'))
				{
					string key = Key(exchangeId, code);
					if (!instruments.TryGetValue(key, out var option) || option.StrikePrice <= 0) return GwError.NotAnOption;
					var pos = FindPosition(accountId, exchangeId, code, GwSide.Buy);
					if (pos == null || legs.Contains(pos) || pos.Free - PendingClose(accountId, key, GwSide.Sell) < volume) return GwError.NoPosition;
					legs.Add(pos);
					amount += (option.Put ? 1 : -1) * option.StrikePrice * volume * Multiplier(key);
					underlying = option.UnderlyingID;
				}
				var account = accounts[accountId];
				if (abandon) amount = 0;
				if (-amount > account.Available) return GwError.NoFunds;
				foreach (var leg in legs) leg.Exercising += volume;
				account.FrozenCash += Math.Max(0, -amount);
				var ex = new GwExercise
				{
					ExerciseOrderSysID = (++lastExerciseId).ToString(),
					AccountID = accountId,
					ExchangeID = exchangeId,
					InstrumentID = instrumentId,
					UnderlyingID = underlying,
					Abandon = abandon,
					HedgeType = hedgeType,
					Volume = volume,
					Status = GwOrderStatus.Queued,
					StatusMsg = abandon ? "abandoned" : "exercised",
					SessionID = sessionId,
					InsertDate = Today,
					InsertTime = Now,
					Amount = amount,
					Legs = legs,
				};
				exercises.Add(ex);
				if (!abandon)
				{
					foreach (var leg in legs) Assign(ex, leg.InstrumentID);
				}
				booked = ex.Copy();
				return GwError.None;
			}
		}

		/// <summary>Cancels an exercise not yet settled: its volume, frozen cash and assignments are released.</summary>
		internal int CancelExercise(string accountId, string exerciseId, out GwExercise cancelled)
		{
			cancelled = null;
			lock (sync)
			{
				SettleExercises();
				var ex = exercises.FirstOrDefault(e => e.AccountID == accountId && e.ExerciseOrderSysID == exerciseId);
				if (ex == null) return GwError.OrderNotFound;
				if (ex.Status != GwOrderStatus.Queued) return GwError.OrderFinished;
				foreach (var leg in ex.Legs) leg.Exercising -= ex.Volume;
				accounts[accountId].FrozenCash -= Math.Max(0, -ex.Amount);
				assignments.RemoveAll(a => a.ExerciseOrderSysID == ex.ExerciseOrderSysID);
				ex.Status = GwOrderStatus.Cancelled;
				ex.StatusMsg = "cancelled";
				cancelled = ex.Copy();
				return GwError.None;
			}
		}

		/// <summary>Sends an exercise's new state to the account's trader sessions.</summary>
		internal void NotifyExercise(GwExercise ex)
		{
			List<TraderSession> owners;
			lock (sync) owners = traders.Where(t => t.AccountID == ex.AccountID).ToList();
			foreach (var t in owners) t.DeliverExercise(ex);
		}

		/// <summary>Assigns an exercised option's volume to other accounts' short positions of it, first opened first.</summary>
		void Assign(GwExercise ex, string code)
		{
			var option = instruments[Key(ex.ExchangeID, code)];
			int volume = ex.Volume;
			foreach (var held in positions.Where(p => p.Side == GwSide.Sell && p.ExchangeID == ex.ExchangeID && p.InstrumentID == code && p.AccountID != ex.AccountID).ToList())
			{
				int v = Math.Min(volume, held.Volume - assignments.Where(a => a.Short == held).Sum(a => a.Volume));
				if (v <= 0) continue;
				assignments.Add(new GwAssignment
				{
					AccountID = held.AccountID,
					ExchangeID = held.ExchangeID,
					UnderlyingID = option.UnderlyingID,
					InstrumentID = code,
					Covered = held.Covered,
					Put = option.Put,
					StrikePrice = option.StrikePrice,
					Volume = v,
					DeliveryVolume = v * Multiplier(Key(ex.ExchangeID, code)),
					ExerciseOrderSysID = ex.ExerciseOrderSysID,
					Short = held,
				});
				volume -= v;
				if (volume == 0) break;
			}
		}

		/// <summary>
		/// Settles the exercises booked before today, as the exchange settles an exercise day's after
		/// it: the volume leaves the long positions with its premium and the strike cash moves (a call
		/// pays it out, a put pays it in); an assigned short is closed keeping its premium, with the
		/// opposite cash, and a covered one delivers its locked shares. An abandon's volume lapses.
		/// </summary>
		void SettleExercises()
		{
			foreach (var ex in exercises.Where(e => e.Status == GwOrderStatus.Queued && e.InsertDate < Today))
			{
				var account = accounts[ex.AccountID];
				foreach (var leg in ex.Legs)
				{
					leg.Exercising -= ex.Volume;
					Release(leg, ex.Volume);
				}
				account.FrozenCash -= Math.Max(0, -ex.Amount);
				account.ExerciseCash += ex.Amount;
				foreach (var a in assignments.Where(a => a.ExerciseOrderSysID == ex.ExerciseOrderSysID))
				{
					Release(a.Short, a.Volume);
					accounts[a.AccountID].ExerciseCash += (a.Put ? -1 : 1) * a.StrikePrice * a.DeliveryVolume;
					var shares = a.Covered ? positions.FirstOrDefault(p => p.AccountID == a.AccountID && p.InstrumentID == a.UnderlyingID && p.Side == GwSide.Buy) : null;
					if (shares == null) continue;
					shares.Locked -= a.DeliveryVolume;
					Release(shares, a.DeliveryVolume);
				}
				ex.Status = GwOrderStatus.Filled;
				ex.StatusMsg = "settled";
			}
		}

		/// <summary>Takes volume out of a position with its share of the open cost: a long's is lost, a short's premium kept.</summary>
		void Release(GwPosition pos, int volume)
		{
			var account = accounts[pos.AccountID];
			double released = pos.OpenCost / pos.Volume * volume;
			pos.Volume -= volume;
			pos.TodayVolume = Math.Min(pos.TodayVolume, pos.Volume);
			pos.OpenCost -= released;
			account.PositionCost -= (pos.Covered ? -1 : 1) * released;
			account.CloseProfit += pos.Side == GwSide.Buy ? -released : released;
		}

		/// <summary>Shares of an underlying covering the account's covered shorts and its working covered opens.</summary>
		int CoveringShares(string accountId, string underlyingId)
			=> positions.Where(p => p.AccountID == accountId && p.Covered && p.Side == GwSide.Sell && instruments[Key(p.ExchangeID, p.InstrumentID)].UnderlyingID == underlyingId).Sum(p => p.Volume * Multiplier(Key(p.ExchangeID, p.InstrumentID)))
			+ orders.Where(o => o.AccountID == accountId && o.Covered && o.Offset == GwOffset.Open && o.Status == GwOrderStatus.Queued && instruments[Key(o.ExchangeID, o.InstrumentID)].UnderlyingID == underlyingId).Sum(o => (o.Volume - o.TradedVolume) * Multiplier(Key(o.ExchangeID, o.InstrumentID)));

		/// <summary>Locked shares of an underlying (found by its code, as locks find it) not covering a covered short yet.</summary>
		int CoverableShares(string accountId, string underlyingId)
			=> (positions.FirstOrDefault(p => p.AccountID == accountId && p.InstrumentID == underlyingId && p.Side == GwSide.Buy)?.Locked ?? 0) - CoveringShares(accountId, underlyingId);

		/// <summary>The account's underlyings with locked shares or covered shorts, one row each.</summary>
		List<object> CoveredShorts(string accountId, string underlyingId)
			=> positions.Where(p => p.AccountID == accountId && p.Side == GwSide.Buy && (string.IsNullOrEmpty(underlyingId) || p.InstrumentID == underlyingId) && (p.Locked > 0 || CoveringShares(accountId, p.InstrumentID) > 0))
				.Select(p => (object)new GwCoveredShort { AccountID = accountId, ExchangeID = p.ExchangeID, UnderlyingID = p.InstrumentID, Locked = p.Locked, Covering = CoveringShares(accountId, p.InstrumentID) }).ToList();
	}
}
