/*
 * Hosts a securities trading panel that combines a five-level quote board, an order entry view, a
 * holdings grid and two order grids that share one slot. Clicks in the quote board or the grids
 * are routed here and turned into input for orderInsertSecuView. A quote click passes only a
 * price. A holding or order row click looks up the latest snapshot from PublicDataService and
 * fills an EntrustHq. A user switch is passed on to the four child views, and a toggle button
 * swaps which order grid fills the shared slot.
 */
using System;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using System.Windows;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.OptionTrade.ViewModel;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.UCSecuView;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.UCOptionView;
using Prironor.DataModel.Rsponse;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.OptionTrade.View
{
    /// <summary>
    /// UCSecuTradeTool.xaml 的交互逻辑
    /// </summary>
    public partial class UCSecuTradeTool : UserControl, IUCPlugin
    {
        /// <summary>
        /// Both localized captions are compared with text1 by btnToggleView_Click, so text1's text
        /// also records which grid is showing.
        /// </summary>
        private string WindowTitle = ResourceUtility.LoadString("STT_HOLD");
        private string EntrustTitle = ResourceUtility.LoadString("STT_ENTRUSTMENT");
        public UCSecuTradeTool()
        {
            InitializeComponent();
        }

        #region IUCPlugin 成员
        /// <summary>
        /// Passes the new user to each child view so they all learn of the switch together; a child
        /// view added later needs its own line here.
        /// </summary>
        public void UserChange(UserBase userBase)
        {
            orderInsertSecuView.UserChange(userBase);
            holdView.UserChange(userBase);
            gdView.UserChange(userBase);
            wtView.UserChange(userBase);
        }
        #endregion

        /// <summary>
        /// Routed handler for a quote level click. Events whose args are not QuotePriceEventArgs
        /// are ignored; otherwise only the clicked price is sent to order entry.
        /// </summary>
        private void secuFiveQuotes_FiveQuoteClickHandler(object o, RoutedEventArgs p)
        {
            QuotePriceEventArgs eArgs = p as QuotePriceEventArgs;
            if (eArgs != null)
            {
                orderInsertSecuView.SetBSPrice(eArgs.BSPrice);
            }
        }

        /// <summary>
        /// Swaps the two captions and, in step, shows wtView or gdView. Example: text1 reads the
        /// hold caption and gdView is visible, so text1 becomes the entrust caption, text2 the hold
        /// caption, wtView is shown and gdView hidden. The captions swap even when the expected
        /// grid is not visible, and in that case visibility is left as it was. Hidden, unlike
        /// Collapsed, keeps the grid's layout space.
        /// </summary>
        private void btnToggleView_Click(object o, RoutedEventArgs p)
        {
            if (text1.Text == WindowTitle)
            {
                text1.Text = EntrustTitle;
                text2.Text = WindowTitle;
                if (gdView.Visibility == System.Windows.Visibility.Visible)
                {
                    wtView.Visibility = System.Windows.Visibility.Visible;
                    gdView.Visibility = System.Windows.Visibility.Hidden;
 
                }
            }
            else
            {
                text1.Text = WindowTitle;
                text2.Text = EntrustTitle;
                if (wtView.Visibility == System.Windows.Visibility.Visible)
                {
                    gdView.Visibility = System.Windows.Visibility.Visible;
                    wtView.Visibility = System.Windows.Visibility.Hidden;
                }

            }
        }

        /// <summary>
        /// Turns a clicked holding into a prefilled order. It returns early when the args are
        /// another type, the row carries no position, or no snapshot exists for its code and
        /// exchange; in each of these cases order entry is left untouched.
        /// </summary>
        private void holdView_HoldInfoClickHandler(object o, RoutedEventArgs p)
        {
            RspHoldEventArgs eArgs = p as RspHoldEventArgs;

            if (eArgs != null)
            {
                OptionPositionInfo holdInfo = eArgs.HoldInfo;
                if (holdInfo == null)
                {
                    return;
                }

                RspQryHQSnapshot tqhqinfo = PublicDataService.GetInstance().GetLastHQ(holdInfo.EntrustCode, holdInfo.ExchangeType);
                if (tqhqinfo == null)
                {
                    return;
                }
                EntrustHq hqInfo = new EntrustHq();
                hqInfo.Code = holdInfo.EntrustCode;
                hqInfo.ExchangeType = holdInfo.ExchangeType;
                hqInfo.Type = EntrustHqType.Normal;
                // The direction is derived from the holding's: '1' gives '2', and any other value
                // gives '1'.
                hqInfo.TradeDirection = holdInfo.EntrustBs == '1' ? '2' : '1';
                // Prices come from the latest market snapshot, not from the clicked row.
                hqInfo.BuyPx = tqhqinfo.BuyPx;
                hqInfo.SalePx = tqhqinfo.SalePx;
                hqInfo.LastPx = tqhqinfo.LastPx;
                orderInsertSecuView.SetEntrustHq(hqInfo);
            }
        }

        /// <summary>
        /// Same flow as holdView_HoldInfoClickHandler, but it starts from an order row.
        /// wtView_OrderInfoClickHandler below repeats it for the other grid, so a change to how
        /// EntrustHq is filled must be made in all three handlers.
        /// </summary>
        private void gdView_OrderInfoClickHandler(object o, RoutedEventArgs p)
        {
            RspOrderEventArgs eArgs = p as RspOrderEventArgs;
            if (eArgs != null)
            {
                RspQryOrder tqOrderInfo = eArgs.OrderInfo;
                if (tqOrderInfo == null)
                {
                    return;
                }

                RspQryHQSnapshot tqhqinfo = PublicDataService.GetInstance().GetLastHQ(tqOrderInfo.EntrustCode, tqOrderInfo.ExchangeType);
                if (tqhqinfo == null)
                {
                    return;
                }
                EntrustHq hqInfo = new EntrustHq();
                hqInfo.Code = tqOrderInfo.EntrustCode;
                hqInfo.ExchangeType = tqOrderInfo.ExchangeType;
                hqInfo.Type = EntrustHqType.Normal;
                // Same rule as for holdings: '1' gives '2', and anything else gives '1'.
                hqInfo.TradeDirection = tqOrderInfo.EntrustBs == '1' ? '2' : '1';
                hqInfo.BuyPx = tqhqinfo.BuyPx;
                hqInfo.SalePx = tqhqinfo.SalePx;
                hqInfo.LastPx = tqhqinfo.LastPx;
                orderInsertSecuView.SetEntrustHq(hqInfo);
            }
        }

        private void wtView_OrderInfoClickHandler(object o, RoutedEventArgs p)
        {
            RspOrderEventArgs eArgs = p as RspOrderEventArgs;
            if (eArgs != null)
            {
                RspQryOrder tqOrderInfo = eArgs.OrderInfo;
                if (tqOrderInfo == null)
                {
                    return;
                }

                RspQryHQSnapshot tqhqinfo = PublicDataService.GetInstance().GetLastHQ(tqOrderInfo.EntrustCode, tqOrderInfo.ExchangeType);
                if (tqhqinfo == null)
                {
                    return;
                }
                EntrustHq hqInfo = new EntrustHq();
                hqInfo.Code = tqOrderInfo.EntrustCode;
                hqInfo.ExchangeType = tqOrderInfo.ExchangeType;
                hqInfo.Type = EntrustHqType.Normal;
                hqInfo.TradeDirection = tqOrderInfo.EntrustBs == '1' ? '2' : '1';
                hqInfo.BuyPx = tqhqinfo.BuyPx;
                hqInfo.SalePx = tqhqinfo.SalePx;
                hqInfo.LastPx = tqhqinfo.LastPx;
                orderInsertSecuView.SetEntrustHq(hqInfo);
            }
        }

        /// <summary>
        /// Marks the routed event handled so ancestor elements do not also react, then points the
        /// quote board at the clicked code.
        /// </summary>
        private void secuFiveQuotes_QuoteCodeClickHandler(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            QuoteCodeEventArgs eArgs = e as QuoteCodeEventArgs;
            secuFiveQuotes.SetCurrentCode(eArgs.Code);
        }
    }
}
