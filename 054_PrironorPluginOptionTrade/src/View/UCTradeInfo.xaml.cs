/*
 * Pairs businessView with tradeView. A user change is forwarded to both, and a quote click's
 * BSPrice goes to tradeView. A clicked RspQryBusiness row plus the latest snapshot from
 * PublicDataService becomes an EntrustHq that prefills tradeView. Nothing is sent when the
 * arguments, the row or the snapshot are missing or of another type.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Prironor.CustomControls.MTControl;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.UcExtend;

namespace Prironor.Plugin.OptionTrade.View
{
    public partial class UCTradeInfo : UserControl, IUCPlugin
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UCTradeInfo()
        {
            InitializeComponent();
            // InitializeComponent creates businessView and tradeView, so it has to run before
            // these calls.
            businessView.OnMTPluginLoaded();
            tradeView.OnMTPluginLoaded();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UserChange(UserBase userBase)
        {
            tradeView.UserChange(userBase);
            businessView.UserChange(userBase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFiveQuoteClick(object o, RoutedEventArgs p)
        {
            // The cast yields null for other argument types, and those clicks are ignored.
            QuotePriceEventArgs quotePriceEventArgs = p as QuotePriceEventArgs;
            if (quotePriceEventArgs != null)
            {
                tradeView.SetBSPrice(quotePriceEventArgs.BSPrice);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBusinessDataClick(object o, RoutedEventArgs p)
        {
            DataEventArgs dataEventArgs = p as DataEventArgs;
            if (dataEventArgs != null)
            {
                // Only RspQryBusiness rows are handled. Any other data returns without effect.
                RspQryBusiness rspQryBusiness = dataEventArgs.Data as RspQryBusiness;
                if (rspQryBusiness == null)
                {
                    return;
                }
                // The snapshot is looked up by the row's code and exchange type, and a null result
                // stops the prefill.
                Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot rspQryHQSnapshot = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(rspQryBusiness.EntrustCode, rspQryBusiness.ExchangeType);
                if (rspQryHQSnapshot == null)
                {
                    return;
                }
                // The direction is flipped from the row: EntrustBs '1' maps to '2', and every
                // other value maps to '1'. The prices are the snapshot's, not the row's.
                EntrustHq dataModel = new EntrustHq
                {
                    Code = rspQryBusiness.EntrustCode,
                    ExchangeType = rspQryBusiness.ExchangeType,
                    Type = EntrustHqType.Normal,
                    TradeDirection = ((rspQryBusiness.EntrustBs == '1') ? '2' : '1'),
                    BuyPx = rspQryHQSnapshot.BuyPx,
                    SalePx = rspQryHQSnapshot.SalePx,
                    LastPx = rspQryHQSnapshot.LastPx
                };
                tradeView.SetEntrustHq(dataModel);
            }
        }
    }
}
