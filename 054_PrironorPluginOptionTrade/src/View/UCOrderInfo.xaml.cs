/*
 * Hosts three child views and passes user changes and click events between them, with tradeView as
 * the one that gets filled in. A user change goes to every child. A price from a quote click is
 * pushed into tradeView. A clicked RspQryOrder row is combined with the latest snapshot from
 * PublicDataService into an EntrustHq that prefills tradeView. A switch button swaps two label
 * texts and shows either gdView or wtView, and the two resource strings cached in the constructor
 * tell which state is current.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.UcExtend;

namespace Prironor.Plugin.OptionTrade.View
{
    public partial class UCOrderInfo : UserControl, IUCPlugin
    {
        /// <summary>
        /// Compared against text1.Text in OnSwitchClick to decide which way the switch goes.
        /// </summary>
        private string strGuaDan;

        private string strEntrust;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UCOrderInfo()
        {
            // Both strings are loaded before InitializeComponent, so they are set before any
            // handler can compare against them.
            strGuaDan = Prironor.Common.Utilities.ResourceUtility.LoadString(ResourceLookup.ResourceStrings.GetString(366));
            strEntrust = Prironor.Common.Utilities.ResourceUtility.LoadString(ResourceLookup.ResourceStrings.GetString(402));
            InitializeComponent();
            // The named children exist only after InitializeComponent, so these calls must follow
            // it.
            gdView.OnMTPluginLoaded();
            wtView.OnMTPluginLoaded();
            tradeView.OnMTPluginLoaded();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UserChange(UserBase userBase)
        {
            gdView.UserChange(userBase);
            wtView.UserChange(userBase);
            tradeView.UserChange(userBase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFiveQuoteClick(object o, RoutedEventArgs p)
        {
            QuotePriceEventArgs quotePriceEventArgs = p as QuotePriceEventArgs;
            if (quotePriceEventArgs != null)
            {
                tradeView.SetBSPrice(quotePriceEventArgs.BSPrice);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSwitchClick(object o, RoutedEventArgs p)
        {
            // Any text other than strGuaDan, including an initial label, takes the else branch.
            // Visibility is swapped only when the view being hidden is visible, so if both are
            // collapsed only the labels change.
            if (text1.Text == strGuaDan)
            {
                text1.Text = strEntrust;
                text2.Text = strGuaDan;
                if (gdView.Visibility == Visibility.Visible)
                {
                    wtView.Visibility = Visibility.Visible;
                    gdView.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                text1.Text = strGuaDan;
                text2.Text = strEntrust;
                if (wtView.Visibility == Visibility.Visible)
                {
                    gdView.Visibility = Visibility.Visible;
                    wtView.Visibility = Visibility.Collapsed;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOrderDataClick(object o, RoutedEventArgs p)
        {
            Prironor.CustomControls.MTControl.DataEventArgs dataEventArgs = p as Prironor.CustomControls.MTControl.DataEventArgs;
            if (dataEventArgs != null)
            {
                RspQryOrder rspQryOrder = dataEventArgs.Data as RspQryOrder;
                if (rspQryOrder == null)
                {
                    return;
                }
                // If there is no snapshot for this code and exchange type, the click is ignored
                // and tradeView keeps its current values.
                Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot rspQryHQSnapshot = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(rspQryOrder.EntrustCode, rspQryOrder.ExchangeType);
                if (rspQryHQSnapshot == null)
                {
                    return;
                }
                // The direction is reversed from the row: EntrustBs '1' becomes '2', and any other
                // value, such as '2', becomes '1'. The three prices come from the snapshot, not
                // from the order row.
                EntrustHq dataModel = new EntrustHq
                {
                    Code = rspQryOrder.EntrustCode,
                    ExchangeType = rspQryOrder.ExchangeType,
                    Type = EntrustHqType.Normal,
                    TradeDirection = ((rspQryOrder.EntrustBs == '1') ? '2' : '1'),
                    BuyPx = rspQryHQSnapshot.BuyPx,
                    SalePx = rspQryHQSnapshot.SalePx,
                    LastPx = rspQryHQSnapshot.LastPx
                };
                tradeView.SetEntrustHq(dataModel);
            }
        }
    }
}
