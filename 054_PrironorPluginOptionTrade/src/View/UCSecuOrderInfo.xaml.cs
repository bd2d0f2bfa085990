/*
 * Combines a securities trade entry view with two switchable lists, gdView and wtView, all given
 * the same account. Clicking a quote copies its price into the entry view. Clicking an order fills
 * the entry view with the order's code, the reverse direction and PublicDataService's last
 * snapshot prices. text1 holds the toggle's state, matched against two resource strings loaded in
 * the constructor.
 */
namespace Prironor.Plugin.OptionTrade.View
{
    using Prironor.Business.Core.Services;
    using Prironor.Common.Utilities;
    using Prironor.DataModel.Common;
    using Prironor.DataModel.Hq.Rsponse;
    using Prironor.DataModel.Interface;
    using Prironor.DataModel.Rsponse;
    using Prironor.Plugin.Trade.UcExtend;
    using Prironor.Plugin.Trade.UCSecuView;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public partial class UCSecuOrderInfo : UserControl, IUCPlugin
    {
        /// <summary>
        /// Loaded once from resources. They serve as the toggle's two captions and, through text1,
        /// as its state.
        /// </summary>
        private string strPending;
        private string strEntrust;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UCSecuOrderInfo()
        {
            this.strPending = ResourceUtility.LoadString("R00000060");
            this.strEntrust = ResourceUtility.LoadString("R00000061");
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void quote_QuotePriceClick(object sender, RoutedEventArgs e)
        {
            // Only QuotePriceEventArgs carry a price; any other argument type is ignored.
            QuotePriceEventArgs args = e as QuotePriceEventArgs;
            if (args != null)
            {
                this.tradeView.SetBSPrice(args.BSPrice);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void order_OrderInfoClick(object sender, RoutedEventArgs e)
        {
            RspOrderEventArgs args = e as RspOrderEventArgs;
            if (args != null)
            {
                RspQryOrder orderInfo = args.OrderInfo;
                if (orderInfo != null)
                {
                    // Prices come from PublicDataService's last snapshot for the order's code and
                    // exchange. With no snapshot the click does nothing.
                    RspQryHQSnapshot lastHQ = PublicDataService.GetInstance().GetLastHQ(orderInfo.EntrustCode, orderInfo.ExchangeType);
                    if (lastHQ != null)
                    {
                        // TradeDirection is the reverse of the order's: EntrustBs '1' gives '2',
                        // and '2' or any other value gives '1'. Type stays at its default member.
                        EntrustHq entrust = new EntrustHq {
                            Code = orderInfo.EntrustCode,
                            ExchangeType = orderInfo.ExchangeType,
                            Type = default(EntrustHqType),
                            TradeDirection = (orderInfo.EntrustBs == '1') ? '2' : '1',
                            BuyPx = lastHQ.BuyPx,
                            SalePx = lastHQ.SalePx,
                            LastPx = lastHQ.LastPx
                        };
                        this.tradeView.SetEntrustHq(entrust);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UserChange(UserBase userBase)
        {
            this.gdView.UserChange(userBase);
            this.wtView.UserChange(userBase);
            this.tradeView.UserChange(userBase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toggleButton_Click(object sender, RoutedEventArgs e)
        {
            // Example: when text1 shows strPending it becomes strEntrust, text2 becomes
            // strPending, and a visible gdView gives way to wtView. Views swap only when the one
            // being left is Visible, so if neither is, only the captions change.
            if (this.text1.Text == this.strPending)
            {
                this.text1.Text = this.strEntrust;
                this.text2.Text = this.strPending;
                if (this.gdView.Visibility == System.Windows.Visibility.Visible)
                {
                    this.wtView.Visibility = System.Windows.Visibility.Visible;
                    this.gdView.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            else
            {
                this.text1.Text = this.strPending;
                this.text2.Text = this.strEntrust;
                if (this.wtView.Visibility == System.Windows.Visibility.Visible)
                {
                    this.gdView.Visibility = System.Windows.Visibility.Visible;
                    this.wtView.Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }

    }
}
