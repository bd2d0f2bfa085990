/*
 * Keeps a five-level quote list bound to the security code carried by SecuTradeHQCode messages,
 * subscribing in its constructor so that MsgHandle receives them.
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
    public class NewFiveQuotesSecuVm : NewFiveQuotesVm, IHandle<SecuTradeHQCode> {
        public NewFiveQuotesSecuVm() {
            UcfContext.EventAggregator.Subscribe(this, null);
        }
        
        public void MsgHandle(SecuTradeHQCode value, string srcHandleID = null) {
            // A message that repeats the current HQ code is ignored, so UpdateQuote runs only when
            // the code changes.
            if (this.CurrentCode != value.HQ) {
                this.CurrentCode = value.HQ;
                this.UpdateQuote(value.HQ);
            }
        }
    }
}
