/*
 * Hosts holdView and tradeView. Each user change goes to both, and clicks feed tradeView. A quote
 * click passes its BSPrice straight through SetBSPrice. A click on a RspQryHold row is joined with
 * the latest snapshot from PublicDataService into an EntrustHq for SetEntrustHq.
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
    public partial class UCPosition : UserControl, IUCPlugin
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UCPosition()
        {
            InitializeComponent();
            // These calls use the children built by InitializeComponent, so they must come after
            // it.
            holdView.OnMTPluginLoaded();
            tradeView.OnMTPluginLoaded();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UserChange(UserBase userBase)
        {
            holdView.UserChange(userBase);
            tradeView.UserChange(userBase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFiveQuoteClick(object o, RoutedEventArgs p)
        {
            // Events with any other argument type are ignored.
            QuotePriceEventArgs quotePriceEventArgs = p as QuotePriceEventArgs;
            if (quotePriceEventArgs != null)
            {
                tradeView.SetBSPrice(quotePriceEventArgs.BSPrice);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHoldDataClick(object o, RoutedEventArgs p)
        {
            DataEventArgs dataEventArgs = p as DataEventArgs;
            if (dataEventArgs != null)
            {
                // A DataEventArgs that carries something other than a RspQryHold ends the handler
                // with no effect.
                RspQryHold rspQryHold = dataEventArgs.Data as RspQryHold;
                if (rspQryHold == null)
                {
                    return;
                }
                // A null snapshot ends the handler and leaves tradeView unchanged.
                Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot rspQryHQSnapshot = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(rspQryHold.EntrustCode, rspQryHold.ExchangeType);
                if (rspQryHQSnapshot == null)
                {
                    return;
                }
                // TradeDirection is the reverse of the row's EntrustBs: '1' gives '2', and any
                // other character gives '1'. BuyPx, SalePx and LastPx are taken from the snapshot.
                EntrustHq dataModel = new EntrustHq
                {
                    Code = rspQryHold.EntrustCode,
                    ExchangeType = rspQryHold.ExchangeType,
                    Type = EntrustHqType.Normal,
                    TradeDirection = ((rspQryHold.EntrustBs == '1') ? '2' : '1'),
                    BuyPx = rspQryHQSnapshot.BuyPx,
                    SalePx = rspQryHQSnapshot.SalePx,
                    LastPx = rspQryHQSnapshot.LastPx
                };
                tradeView.SetEntrustHq(dataModel);
            }
        }
    }
}
