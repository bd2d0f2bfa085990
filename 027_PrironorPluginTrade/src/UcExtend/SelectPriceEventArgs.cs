/*
 * Two routed event argument types: one carries a chosen BSPrice and the other a quote snapshot for
 * a chosen code. Both pass the event and source straight to RoutedEventArgs.
 */
using System.Windows;
using System.Windows.Controls;


using Prironor.Plugin.Trade.Model;

namespace Prironor.Plugin.Trade.UcExtend
{
    public class QuotePriceEventArgs : RoutedEventArgs
    {
        public QuotePriceEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        public BSPrice BSPrice { get; set; }
    }

    public class QuoteCodeEventArgs : RoutedEventArgs
    {
        public QuoteCodeEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        public DataModel.Hq.Rsponse.RspQryHQSnapshot Code { get; set; }
    }
}
