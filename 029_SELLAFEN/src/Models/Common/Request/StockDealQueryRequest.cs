/*
 * An empty request type with only a parameterless constructor.
 */
using System.Runtime.CompilerServices;

namespace SELLAFEN.Models.Common.Request
{
	public class StockDealQueryRequest
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StockDealQueryRequest()
		{
		}
	}
}
