/*
 * Declares a Region subclass that adds no behaviour of its own: its constructor is empty, and
 * SetContainer only hands the container to the base implementation.
 */
using SELLAFEN.DataCenter;
using IUV.Core;
using HSUCF.Log;
using HSUCF.WPF.Core;
using IUV.Common.Models;
using IUV.Component.Quote;
using IUV.Adapter.Quote.Order;

namespace SELLAFEN.OptionCombTrade
{
    public class OTGroupHoldDetailMonitor : Region
    {
        public OTGroupHoldDetailMonitor()
        {
        }

        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
        }
    }
}
