/*
 * Carries the quote snapshot of the double-clicked quote area as a routed event payload, so
 * handlers up the element tree can read the chosen contract.
 */
using Prironor.DataModel.Hq.Rsponse;
using System.Windows;

namespace Prironor.Plugin.HQ.CodeRouted
{
    /// <summary>
    /// 行情区域双击
    /// </summary>
    public class CodeDClickedEventArgs : RoutedEventArgs
    {
        public CodeDClickedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        /// <summary>
        /// 当前合约code
        /// </summary>
        public RspQryHQSnapshot Code
        {
            get;
            set;
        }
    }
}
