/*
 * QuoteData holds quote snapshots in a dictionary keyed by string and, on construction, subscribes
 * OnQuoteAdapterPublished to IuvContext.QuoteAdapter's publish event. QuoteDataCenter carries no
 * state.
 */
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace SELLAFEN.Models.Common
{
	public class QuoteDataCenter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public QuoteDataCenter()
		{
		}
	}
	public partial class QuoteData
	{
		private Dictionary<string, QuoteSnapshot> snapshots;

		/// <summary>
		/// The class's own event, separate from the adapter event it subscribes to.
		/// </summary>
		public event OnQuotePublishedEventHandler OnPublished;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QuoteData()
		{
			this.snapshots = new Dictionary<string, QuoteSnapshot>();
			((IQuoteBase)IuvContext.QuoteAdapter).OnPublished += new OnQuotePublishedEventHandler(this.OnQuoteAdapterPublished);
		}
	}
}
