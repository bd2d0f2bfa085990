/*
 * Holds a name/value pair of strings whose storage is left to the base class's GetValue and
 * SetValue.
 */
using System.Runtime.CompilerServices;
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionVolatilitySmile;

public class BuySellClass : ViewModelBase
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public BuySellClass()
	{
		;
	}

	public string Name
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			// The lambda names the property so the base class can key the stored value by it.
			return GetValue(() => Name);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			SetValue(() => Name, value);
		}
	}

	public string Value
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return GetValue(() => Value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			SetValue(() => Value, value);
		}
	}
}
