using HSInsSDK;
using System.Collections.Generic;
using System.Linq;

namespace CLRHSInsTraderApi
{
	/// <summary>Exercises, their assignments and covered positions, as the gateway keeps them.</summary>
	public partial class CCLRHSInsTraderApi
	{
		// Exercise type '0' abandons, '1' exercises; position type '1' a short, '2' a covered short.
		internal const sbyte Abandon = (sbyte)'0', Exercised = (sbyte)'1', ShortPosition = (sbyte)'1', CoveredPosition = (sbyte)'2';

		/// <summary>The answer to an exercise: the request's values with the gateway's id and state (none when refused).</summary>
		static CSHSInsRspExerciseOrderInsertField ToExerciseAnswer(CSHSInsReqExerciseOrderInsertField req, GwExercise ex)
		{
			var rsp = Echo<CSHSInsRspExerciseOrderInsertField>(req);
			rsp.OrderStatus = ex == null ? Rejected : Status(ex.Status);
			if (ex == null) return rsp;
			rsp.AccountID = ex.AccountID;
			rsp.ExerciseOrderSysID = ex.ExerciseOrderSysID;
			rsp.BrokerOrderID = ex.ExerciseOrderSysID;
			rsp.SessionID = ex.SessionID;
			rsp.InsertTime = ex.InsertTime;
			return rsp;
		}

		/// <summary>The answer to an exercise's cancel: the request's values with the cancelled exercise's state.</summary>
		static CSHSInsRspExerciseOrderActionField ToExerciseActionAnswer(CSHSInsReqExerciseOrderActionField req, GwExercise ex)
		{
			var rsp = Echo<CSHSInsRspExerciseOrderActionField>(req);
			if (ex == null) return rsp;
			rsp.AccountID = ex.AccountID;
			rsp.ExerciseOrderSysID = ex.ExerciseOrderSysID;
			rsp.BrokerOrderID = ex.ExerciseOrderSysID;
			rsp.SessionID = ex.SessionID;
			rsp.OrderStatus = Status(ex.Status);
			return rsp;
		}

		static CSHSInsExerciseField ToExercise(GwExercise e) => new CSHSInsExerciseField
		{
			AccountID = e.AccountID,
			ExerciseOrderSysID = e.ExerciseOrderSysID,
			BrokerOrderID = e.ExerciseOrderSysID,
			SessionID = e.SessionID,
			ExchangeID = e.ExchangeID,
			InstrumentID = e.InstrumentID,
			UnderlyingInstrID = e.UnderlyingID,
			HedgeType = e.HedgeType,
			ExerciseType = e.Abandon ? Abandon : Exercised,
			OrderVolume = e.Volume,
			OrderStatus = Status(e.Status),
			InsertDate = e.InsertDate,
			InsertTime = e.InsertTime,
			ErrorMsg = e.StatusMsg,
		};

		/// <summary>One row per option and position type: the assigned volume, the shares it delivers and the strike cash it settles.</summary>
		static IEnumerable<CSHSInsRspQryExerciseAssignField> ToAssignments(IEnumerable<GwAssignment> rows)
			=> rows.GroupBy(a => (a.ExchangeID, a.InstrumentID, a.Covered)).Select(g => new CSHSInsRspQryExerciseAssignField
			{
				AccountID = g.First().AccountID,
				ExchangeID = g.Key.ExchangeID,
				UnderlyingInstrID = g.First().UnderlyingID,
				InstrumentID = g.Key.InstrumentID,
				PositionType = g.Key.Covered ? CoveredPosition : ShortPosition,
				OptionsType = (sbyte)(g.First().Put ? 'P' : 'C'),
				ExercisePrice = g.First().StrikePrice,
				ExerciseVolume = g.Sum(a => a.Volume),
				DeliveryVolume = g.Sum(a => a.DeliveryVolume),
				SettlementBalance = g.Sum(a => a.StrikePrice * a.DeliveryVolume),
			});

		/// <summary>An underlying's locked shares, those covering covered shorts, and those still free to cover.</summary>
		static CSHSInsRspQryCoveredShortField ToCoveredShort(GwCoveredShort c) => new CSHSInsRspQryCoveredShortField
		{
			AccountID = c.AccountID,
			ExchangeID = c.ExchangeID,
			UnderlyingInstrID = c.UnderlyingID,
			CoveredLockVolume = c.Locked,
			CoveredShortVolume = c.Covering,
			CoveredEstimateShortVolume = c.Locked - c.Covering,
		};
	}
}
