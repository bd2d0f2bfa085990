// Stand-in for the HSUCF host framework: not served by any package registry.
using System;

namespace HSUCF.WPF.Core
{
    /// <summary>What an event-to-command binding hands its command: the sender, the event's args and the bound parameter.</summary>
    public class ExCommandParameter
    {
        public object Sender { get; set; }
        public EventArgs EventArgs { get; set; }
        public object Parameter { get; set; }
    }
}
