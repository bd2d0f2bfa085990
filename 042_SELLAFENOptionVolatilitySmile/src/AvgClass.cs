/*
 * Holds four doubles for one record, an expiration price and three averages, each kept in a plain
 * field behind a get/set property.
 */
using System.Runtime.CompilerServices;
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionVolatilitySmile;

public class AvgClass : ViewModelBase
{
	private double expirationPrice;

	private double fiveAvg;

	private double tenAvg;

	private double twentyAvg;

	/// <summary>
	/// The setter writes the field directly and calls nothing in the base class, so an assignment
	/// runs no base-class logic.
	/// </summary>
	public double ExpirationPrice
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return expirationPrice;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			expirationPrice = value;
		}
	}

	public double FiveAvg
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return fiveAvg;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			fiveAvg = value;
		}
	}

	public double TenAvg
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return tenAvg;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			tenAvg = value;
		}
	}

	public double TwentyAvg
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return twentyAvg;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			twentyAvg = value;
		}
	}

	/// <summary>
	/// Every field stays at 0.0 until it is set.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public AvgClass()
	{
		;
	}
}
