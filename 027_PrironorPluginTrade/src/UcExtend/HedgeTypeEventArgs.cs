/*
 * Routed event arguments that carry a hedge type character along with the event and its source.
 */
using System.Windows;
using System.Windows.Controls;


using Prironor.Plugin.Trade.Model;

namespace Prironor.Plugin.Trade.UcExtend
{
    public class HedgeTypeEventArgs : RoutedEventArgs
    {
        public HedgeTypeEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {

        }

        public char HedgeType { get; set; }
    }
}
