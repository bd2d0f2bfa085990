/*
 * A typed Collection of IBarManagerControllerAction items that adds no members of its own.
 */
using DevExpress.Xpf.Bars;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace SELLAFEN.Themes
{
	public class ActionCollection : Collection<IBarManagerControllerAction>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ActionCollection()
		{
		}
	}
}
