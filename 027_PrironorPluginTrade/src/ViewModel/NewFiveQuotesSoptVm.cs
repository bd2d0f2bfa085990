/*
 * Binds a five-level quote list to the option code carried by OptionTradeHQCode messages,
 * subscribing to the event aggregator when it is constructed.
 */
using System;
using System.Windows;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Common;
using Prironor.DataModel;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using Prironor.CustomControls;

namespace Prironor.Plugin.Trade.ViewModel {
    /// <summary>
    /// 报价信息(普通报价),五档－列表式
    /// </summary>
    public class NewFiveQuotesSoptVm : NewFiveQuotesVm, IHandle<OptionTradeHQCode> {
        public NewFiveQuotesSoptVm() {
            UcfContext.EventAggregator.Subscribe(this, null);
        }
        
        public void MsgHandle(OptionTradeHQCode value, string srcHandleID = null) {
            if (this.CurrentCode != value.HQ) {
                // CurrentCode is set before UpdateQuote, so the next message with the same HQ code
                // fails the check above and causes no reload.
                this.CurrentCode = value.HQ;
                this.UpdateQuote(value.HQ);
            }
        }
    }
}
