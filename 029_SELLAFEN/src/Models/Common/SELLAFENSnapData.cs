/*
 * Pairs a QuoteSnapshot with an integer time span through plain get/set properties. There are no
 * checks, so the defaults stay 0 and null until set.
 */
using IUV.Common.Models;
using System.Runtime.CompilerServices;

namespace SELLAFEN.Models.Common
{
	public class SELLAFENSnapData
	{
		private int timeSpan;

		private QuoteSnapshot snapshot;

		public int TimeSpna
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.timeSpan;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.timeSpan = value;
			}
		}

		public QuoteSnapshot shot
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.snapshot;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.snapshot = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SELLAFENSnapData()
		{
		}
	}
}
