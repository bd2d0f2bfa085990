/*
 * Pairs a securities trade entry view with a list of business records, both given the same
 * account. A quote click copies its price into the entry view. A business record click fills the
 * entry view for the reverse direction, using PublicDataService's last snapshot prices.
 */
namespace Prironor.Plugin.OptionTrade.View
{
    using Prironor.Business.Core.Services;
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

    public partial class UCSecuTradeInfo : UserControl, IUCPlugin
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UCSecuTradeInfo()
        {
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
            // Follows the same path as the order click in UCSecuOrderInfo but reads an
            // RspQryBusiness. Another argument type, a null record or no snapshot leaves the entry
            // view unchanged.
            RspBusinessEventArgs args = e as RspBusinessEventArgs;
            if (args != null)
            {
                RspQryBusiness businessInfo = args.BusinessInfo;
                if (businessInfo != null)
                {
                    RspQryHQSnapshot lastHQ = PublicDataService.GetInstance().GetLastHQ(businessInfo.EntrustCode, businessInfo.ExchangeType);
                    if (lastHQ != null)
                    {
                        // EntrustBs '1' becomes direction '2'; every other value becomes '1'.
                        EntrustHq entrust = new EntrustHq {
                            Code = businessInfo.EntrustCode,
                            ExchangeType = businessInfo.ExchangeType,
                            Type = default(EntrustHqType),
                            TradeDirection = (businessInfo.EntrustBs == '1') ? '2' : '1',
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
            this.tradeView.UserChange(userBase);
            this.businessView.UserChange(userBase);
        }

    }
}
