/*
 * Quote panel whose DataContext is the NewFiveQuotesSoptVm returned by MtObjectLocator, and
 * SetCurrentCode passes new snapshots to it. Clicking the up-limit or down-limit label, or a row
 * in the sell, last or buy price lists, raises the bubbling FiveQuoteClickEvent. The event carries
 * a BSPrice so an enclosing control can pick up that price.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Common.Utilities;
using HSUCF.WPF.Controls;
using Prironor.Plugin.Trade.Model;
using IUV.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Hq.Request;
using Prironor.Business.Cmd;
using Prironor.Plugin.Trade;
using Prironor.DataModel.Hq;
using IUV.Protobuf.Msg.Msg14;
using IUV.Protobuf.Msg.Msg15;
using IUV.Common.OptionQuote.Data;


namespace Prironor.Plugin.Trade.UCOptionView
{
    /// <summary>
    /// UCFiveQuotes.xaml 的交互逻辑
    /// </summary>
    public partial class UCFiveQuotes : UserControl
    {
        /// <summary>
        /// Handlers added through the FiveQuoteClickHandler wrapper receive RoutedEventArgs and
        /// must cast to QuotePriceEventArgs to read BSPrice.
        /// </summary>
        public static readonly RoutedEvent FiveQuoteClickEvent = EventManager.RegisterRoutedEvent(
            "FiveQuoteClickHandler",
            RoutingStrategy.Bubble,
            typeof(EventHandler<QuotePriceEventArgs>),
            typeof(UCFiveQuotes));

        public UCFiveQuotes()
        {
            this.InitializeComponent();
            this.DataContext = MtObjectLocator.GetOrDefault<NewFiveQuotesSoptVm>();
        }

        /// <summary>
        /// Requires DataContext to still be the NewFiveQuotesSoptVm set in the constructor;
        /// otherwise the as-cast yields null and the call throws.
        /// </summary>
        public void SetCurrentCode(RspQryHQSnapshot code)
        {
            (this.DataContext as NewFiveQuotesSoptVm).SetCurrentCode(code);
        }

        public event RoutedEventHandler FiveQuoteClickHandler
        {
            add { AddHandler(FiveQuoteClickEvent, value); }
            remove { RemoveHandler(FiveQuoteClickEvent, value); }
        }

        private void up_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Builds a price from the current code's UpPx. With no view model or no current code
            // the price becomes 0, and the event is still raised. The down handler does the same
            // with DownPx and the same label.
            var price = new BSPrice { Label = ResourceUtility.LoadString("strTradeUpDownLimit"), Price = (DataContext as NewFiveQuotesSoptVm)?.CurrentCode?.UpPx ?? 0, Amount = 0, Code = string.Empty, Exchange = string.Empty ,UpPrice = 0,DownPrice = 0};
            if (price != null)
            {
                var args = new QuotePriceEventArgs(FiveQuoteClickEvent, price) { BSPrice = price };
                RaiseEvent(args);
            }
        }

        private void down_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var price = new BSPrice { Label = ResourceUtility.LoadString("strTradeUpDownLimit"), Price = (DataContext as NewFiveQuotesSoptVm)?.CurrentCode?.DownPx ?? 0, Amount = 0, Code = string.Empty, Exchange = string.Empty, UpPrice = 0, DownPrice = 0 };
            if (price != null)
            {
                var args = new QuotePriceEventArgs(FiveQuoteClickEvent, price) { BSPrice = price };
                RaiseEvent(args);
            }
        }

        private void SalePriceList_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // SelectedItem is read at mouse-up, after the list has updated its selection. Clicking
            // the already selected row therefore raises the event again, while clicking with
            // nothing selected raises nothing.
            var val = SalePrice.SelectedItem as BSPrice;
            if (val != null)
            {
                var args = new QuotePriceEventArgs(FiveQuoteClickEvent, val) { BSPrice = val };
                RaiseEvent(args);
            }
        }

        private void LastPrice_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var val = LastPrice.SelectedItem as BSPrice;
            if (val != null)
            {
                var args = new QuotePriceEventArgs(FiveQuoteClickEvent, val) { BSPrice = val };
                RaiseEvent(args);
            }
        }

        private void BuyPrice_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var val = BuyPrice.SelectedItem as BSPrice;
            if (val != null)
            {
                var args = new QuotePriceEventArgs(FiveQuoteClickEvent, val) { BSPrice = val };
                RaiseEvent(args);
            }
        }
    }
}
