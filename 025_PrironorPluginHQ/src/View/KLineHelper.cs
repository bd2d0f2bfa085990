using HSUCF.WPF.Core;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// Shows a code in the K-line plugin, which follows the quote the screens publish.
    /// </summary>
    public static class KLineHelper
    {
        public static void ShowKLine(string code, string exchangeType, bool dblClick)
        {
            var hq = new EntrustHq();
            hq.Code = code;
            hq.ExchangeType = exchangeType;
            hq.Type = dblClick ? EntrustHqType.DblClickQuote : EntrustHqType.ClickQuote;
            UcfContext.EventAggregator.Publish(hq);
        }
    }
}
