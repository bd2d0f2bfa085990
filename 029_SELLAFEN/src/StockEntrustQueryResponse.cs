/*
 * Represents one entrust query result, extending QueryResponse with identifying fields and with
 * logic that reads the base class's status and amounts. CanWithDraw and GetHangAmount both branch
 * on base.EntrustStatus, so their answers follow whatever status was last stored there. Clone
 * gives callers a separate snapshot, and GetEntrustKey builds a text key from the stock code and
 * entrust number.
 */
using System.Runtime.CompilerServices;

namespace SELLAFEN
{
	public class StockEntrustQueryResponse : QueryResponse
	{
		public int InitDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public int BatchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public int EntrustNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string StockCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string ExchangeType { get; set; }

		public int ReportTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public int EntrustTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public int EntrustDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Unlike the auto-properties around it, this property and the next two are read and
		/// written through QueryResponse's GetValue and SetValue, passing an expression that names
		/// the property, so whatever those base methods do applies to these three alone.
		/// </summary>
		public string StockName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.GetValue<string>(() => this.StockName);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.SetValue<string>(() => this.StockName, value);
			}
		}

		public string CancelInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.GetValue<string>(() => this.CancelInfo);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.SetValue<string>(() => this.CancelInfo, value);
			}
		}

		public int WithdrawAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.GetValue<int>(() => this.WithdrawAmount);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.SetValue<int>(() => this.WithdrawAmount, value);
			}
		}

		public double CostPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public int RequestId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CanWithDraw()
		{
			// Returns true only for the Unknow, Comitted and PartDealed statuses; every other
			// status, including Dealed and WithDrawed, yields false.
			EntrustStatus entrustStatus = base.EntrustStatus;
			return entrustStatus == SELLAFEN.EntrustStatus.Unknow || entrustStatus == SELLAFEN.EntrustStatus.Comitted || entrustStatus == SELLAFEN.EntrustStatus.PartDealed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetHangAmount()
		{
			// Counts the part still open. For any status other than PartWithDrawed, WithDrawed,
			// Dealed or Invalid, the result is EntrustAmount minus BusinessAmount: 1000 entrusted
			// and 300 dealt gives 700. Those four statuses give 0.
			EntrustStatus entrustStatus = base.EntrustStatus;
			if (entrustStatus != SELLAFEN.EntrustStatus.PartWithDrawed && entrustStatus != SELLAFEN.EntrustStatus.WithDrawed && entrustStatus != SELLAFEN.EntrustStatus.Dealed && entrustStatus != SELLAFEN.EntrustStatus.Invalid)
			{
				return base.EntrustAmount - base.BusinessAmount;
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StockEntrustQueryResponse Clone()
		{
			// Builds a new instance and assigns each listed value, so later changes to either
			// object's properties do not touch the other. Strings are shared by reference, but
			// they cannot change because strings are immutable.
			return new StockEntrustQueryResponse
			{
				InitDate = this.InitDate,
				BatchNo = this.BatchNo,
				EntrustNo = this.EntrustNo,
				EntrustBS = base.EntrustBS,
				StockCode = this.StockCode,
				StockName = this.StockName,
				ErrorFlag = base.ErrorFlag,
				EntrustAmount = base.EntrustAmount,
				EntrustPrice = base.EntrustPrice,
				EntrustStatus = base.EntrustStatus,
				BusinessAmount = base.BusinessAmount,
				BusinessPrice = base.BusinessPrice,
				BusinessBalance = base.BusinessBalance,
				EntrustTime = this.EntrustTime,
				WithdrawAmount = this.WithdrawAmount,
				CancelInfo = this.CancelInfo,
				CostPrice = this.CostPrice,
				RequestId = this.RequestId,
				EntrustDate = this.EntrustDate,
				ReportTime = this.ReportTime
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string GetEntrustKey()
		{
			// For StockCode "600000" and EntrustNo 12 this gives "600000|12"; a null StockCode is
			// formatted as empty, giving "|12".
			return string.Format("{0}|{1}", this.StockCode, this.EntrustNo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StockEntrustQueryResponse()
		{
		}
	}
}
