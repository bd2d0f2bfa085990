/*
 * Combines orderInsertView with holdView, gdView and wtView. Every user change goes to all four,
 * and quote, hold and order clicks are routed into orderInsertView. Quote clicks set its price
 * directly. Hold and order row clicks are joined with the latest snapshot from PublicDataService
 * into an EntrustHq with the reversed direction. OnSwitchClick toggles two labels and which of
 * gdView and wtView is shown, and it reads the current state by comparing text1 with the resource
 * strings cached in the constructor.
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
    public partial class UCTradeTool : UserControl, IUCPlugin
    {
        /// <summary>
        /// Compared against text1.Text to pick the switch direction. After a switch, text2 holds
        /// whichever of the two strings text1 does not.
        /// </summary>
        private string strGuaDan;

        private string strEntrust;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UCTradeTool()
        {
            // Loaded before InitializeComponent so the strings are in place before OnSwitchClick
            // can compare against them.
            strGuaDan = Prironor.Common.Utilities.ResourceUtility.LoadString(ResourceLookup.ResourceStrings.GetString(366));
            strEntrust = Prironor.Common.Utilities.ResourceUtility.LoadString(ResourceLookup.ResourceStrings.GetString(402));
            InitializeComponent();
            // holdView, gdView and wtView are created by InitializeComponent, so these calls must
            // follow it.
            holdView.OnMTPluginLoaded();
            gdView.OnMTPluginLoaded();
            wtView.OnMTPluginLoaded();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UserChange(UserBase userBase)
        {
            // Every child receives the same userBase, with orderInsertView updated first.
            orderInsertView.UserChange(userBase);
            holdView.UserChange(userBase);
            gdView.UserChange(userBase);
            wtView.UserChange(userBase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFiveQuoteClick(object o, RoutedEventArgs p)
        {
            QuotePriceEventArgs quotePriceEventArgs = p as QuotePriceEventArgs;
            if (quotePriceEventArgs != null)
            {
                // Here the clicked price goes to orderInsertView, which serves as the order entry
                // target for every handler in this control.
                orderInsertView.SetBSPrice(quotePriceEventArgs.BSPrice);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSwitchClick(object o, RoutedEventArgs p)
        {
            // Worked case: with text1 = strGuaDan and gdView visible, text1 becomes strEntrust,
            // text2 becomes strGuaDan, wtView is shown and gdView is collapsed. A second click
            // takes the else branch and reverses this. Any text other than strGuaDan also lands in
            // the else branch.
            if (text1.Text == strGuaDan)
            {
                text1.Text = strEntrust;
                text2.Text = strGuaDan;
                // If gdView is already collapsed, only the labels change and the visibility of
                // both views is left as it is.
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
                // The same rule applies the other way: gdView is shown only if wtView is currently
                // the visible one.
                if (wtView.Visibility == Visibility.Visible)
                {
                    gdView.Visibility = Visibility.Visible;
                    wtView.Visibility = Visibility.Collapsed;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHoldDataClick(object o, RoutedEventArgs p)
        {
            Prironor.CustomControls.MTControl.DataEventArgs dataEventArgs = p as Prironor.CustomControls.MTControl.DataEventArgs;
            if (dataEventArgs != null)
            {
                // Rows that are not RspQryHold return without touching orderInsertView.
                RspQryHold rspQryHold = dataEventArgs.Data as RspQryHold;
                if (rspQryHold == null)
                {
                    return;
                }
                // With no snapshot for the code and exchange type, nothing is prefilled.
                Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot rspQryHQSnapshot = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(rspQryHold.EntrustCode, rspQryHold.ExchangeType);
                if (rspQryHQSnapshot == null)
                {
                    return;
                }
                // EntrustBs '1' becomes TradeDirection '2', and any other value becomes '1'.
                // BuyPx, SalePx and LastPx come from the snapshot, and Code and ExchangeType come
                // from the row.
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
                orderInsertView.SetEntrustHq(dataModel);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnGuaDanDataClick(object o, RoutedEventArgs p)
        {
            Prironor.CustomControls.MTControl.DataEventArgs dataEventArgs = p as Prironor.CustomControls.MTControl.DataEventArgs;
            if (dataEventArgs != null)
            {
                // Expects RspQryOrder rows, and any other data ends the handler.
                RspQryOrder rspQryOrder = dataEventArgs.Data as RspQryOrder;
                if (rspQryOrder == null)
                {
                    return;
                }
                // A null snapshot leaves orderInsertView as it was.
                Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot rspQryHQSnapshot = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(rspQryOrder.EntrustCode, rspQryOrder.ExchangeType);
                if (rspQryHQSnapshot == null)
                {
                    return;
                }
                // The EntrustHq is built the same way as in OnHoldDataClick, so an order with
                // EntrustBs '2' yields TradeDirection '1'.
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
                orderInsertView.SetEntrustHq(dataModel);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOrderDataClick(object o, RoutedEventArgs p)
        {
            Prironor.CustomControls.MTControl.DataEventArgs dataEventArgs = p as Prironor.CustomControls.MTControl.DataEventArgs;
            if (dataEventArgs != null)
            {
                // This handler does the same work as OnGuaDanDataClick for RspQryOrder rows.
                RspQryOrder rspQryOrder = dataEventArgs.Data as RspQryOrder;
                if (rspQryOrder == null)
                {
                    return;
                }
                Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot rspQryHQSnapshot = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(rspQryOrder.EntrustCode, rspQryOrder.ExchangeType);
                if (rspQryHQSnapshot == null)
                {
                    return;
                }
                // The direction is reversed from EntrustBs ('1' gives '2', anything else gives
                // '1'), and the prices come from the snapshot.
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
                orderInsertView.SetEntrustHq(dataModel);
            }
        }
    }
}
