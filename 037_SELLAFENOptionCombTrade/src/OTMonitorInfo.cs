/*
 * Holds one monitored item's settings. The market type is read and written through the base
 * Region's GetValue/SetValue, keyed by an expression naming the property. The option class,
 * expirations and strategy code list sit in plain private fields. A new instance starts with both
 * lists empty.
 */
#pragma warning disable
using SELLAFEN.OptionCombTrade;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;

namespace SELLAFEN.OptionCombTrade
{
	/// <summary>
	/// 监控项
	/// </summary>
	public class OTMonitorInfo : Region
	{
		/// <summary>
		/// 市场(期货，金交所，贵金属,商品期货,商品现货,外汇等等)
		/// </summary>
		public string MarketType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The lambda is passed as an expression tree, not invoked, so reading MarketType
				// does not recurse into this getter.
				return base.GetValue((Expression<Func<string>>)(() => MarketType));
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// This must use the same expression as the getter so both reach the same stored
				// value.
				base.SetValue((Expression<Func<string>>)(() => MarketType), value);
			}
		}

		/// <summary>
		/// 当前期权品种
		/// </summary>
		private string optionClass;

		/// <summary>
		/// 当前期权到期日
		/// </summary>
		private List<string> optionExpirations;

		/// <summary>
		/// 策略代码列表
		/// </summary>
		private List<OTGroupCode> groupCodeInfos;

		/// <summary>
		/// 当前期权品种
		/// </summary>
		public string OptionClass
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.optionClass;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Unlike MarketType, this assignment does not go through the base SetValue.
				this.optionClass = value;
			}
		}

		/// <summary>
		/// 当前期权到期日
		/// </summary>
		public List<string> OptionExpirations
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Returns the list itself, so a caller's changes to it alter this instance.
				return this.optionExpirations;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.optionExpirations = value;
			}
		}

		/// <summary>
		/// 策略代码列表
		/// </summary>
		public List<OTGroupCode> GroupCodeInfos
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.groupCodeInfos;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.groupCodeInfos = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:SELLAFEN.OptionCombTrade.OTMonitorInfo" /> class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OTMonitorInfo()
		{
			// Both lists start empty rather than null, though the setters can later replace them
			// with null.
			this.OptionExpirations = new List<string>();
			this.GroupCodeInfos = new List<OTGroupCode>();
		}
	}
}
