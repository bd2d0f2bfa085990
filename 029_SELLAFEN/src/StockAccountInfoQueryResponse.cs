/*
 * Carries nine double-valued account figures as a plain data holder with no behaviour of its own:
 * a caller constructs it, fills the properties and others read them back. Each property is an
 * independent auto-property, so nothing here keeps the figures consistent with one another.
 */
using System.Runtime.CompilerServices;

namespace SELLAFEN
{
	/// <summary>
	/// Every value starts at 0.0 until it is set, so an unfilled instance cannot be told apart from
	/// one whose figures really are zero.
	/// </summary>
	public class StockAccountInfoQueryResponse
	{
		public double AssetBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public double NetAsset
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public double SumIncome
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public double MarketValue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public double CurrentBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public double EnableBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public double FrozenBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public double UnfrozenBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public double FundBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StockAccountInfoQueryResponse()
		{
		}
	}
}
