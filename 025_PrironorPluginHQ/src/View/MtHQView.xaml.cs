/*
 * Drives a quote board view whose grid, exchange tabs and quote-type bar are bound to a view model
 * created with the view. Typed keys open a code search popup, and a code picked there by its click
 * event or Enter publishes an EntrustHq message through the event aggregator. SelectCode then
 * switches to that code's exchange tab and selects and scrolls to its grid row. RspCheckCode
 * messages from the aggregator go through the same SelectCode path on the UI dispatcher. Grid rows
 * subscribe to and unsubscribe from quote updates as they load and unload. PluginOpened must run
 * first, because it subscribes the view, loads the view model and finds the scroll viewer that the
 * paging buttons share.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.HQ.CodeRouted;
using Prironor.Plugin.HQ.Model;
using Prironor.Plugin.HQ.ViewModel;
using HSUCF.WPF.Core;
namespace Prironor.Plugin.HQ.View
{
    public partial class MtHQView:IHandle<DataModel.Rsponse.RspCheckCode>
    {
        /// <summary>
        /// Horizontal scroll viewer of the quote-type bar, found by Hqtypes_OnLoaded. It stays null
        /// until then, and the paging handlers skip their work while it is null.
        /// </summary>
        ScrollViewer scroll;

        /// <summary>
        /// This instance becomes the DataContext and is the single source for AllCode and for
        /// per-row quote subscriptions.
        /// </summary>
        MtHQVM vm = new MtHQVM();

        public MtHQView()
        {
            InitializeComponent();
            this.DataContext = vm;
            // Listens for the search control's routed code-click event so that a picked code
            // reaches CodeDClickedHandler.
            this.codeSearch.AddHandler(CodeSearch.ClickCodeEvent, new EventHandler<CodeDClickedEventArgs>(this.CodeDClickedHandler));
        }

        /// <summary>
        /// A null code is ignored. Otherwise the picked code's prices are published, with
        /// MinLimitedAmount as the entrust amount, before the grid is positioned. Keyboard focus
        /// then returns to the grid so that arrow keys act on the board again.
        /// </summary>
        private void CodeDClickedHandler(object sender, CodeDClickedEventArgs args)
        {
            var item = args.Code;
            if (item != null)
            {
                var marketInfo = new EntrustHq();
                marketInfo.Type = EntrustHqType.查看买1买2卖1卖2;
                marketInfo.ExchangeType = item.ExchangeType;
                marketInfo.LastPx = item.LastPx;
                marketInfo.Code = item.Code;
                marketInfo.SalePx = item.SalePx;
                marketInfo.BuyPx = item.BuyPx;
                marketInfo.EntrustAmount = item.MinLimitedAmount;
                UcfContext.EventAggregator.Publish(marketInfo);

                this.SelectCode(item.Code, item.ExchangeType);
                this.codeSearch.Visibility = Visibility.Hidden;
                this.Focus();
                Keyboard.Focus(this.MtHQDataGrid);
            }
        }

        /// <summary>
        /// 定位报价表格的行
        /// </summary>
        /// <param name="Code"></param>
        /// <param name="ExChangeType"></param>
        private void SelectCode(string Code, string ExChangeType = "")
        {
            if (string.IsNullOrEmpty(Code))
            {
                return;
            }

            // Both guards end the call without changing anything, either when the code is empty or
            // when no last quote is known for the code and exchange pair.
            var hq = PublicDataService.GetInstance().GetLastHQ(Code, ExChangeType);

            if (hq == null)
            {
                return;
            }

            #region 跳转到对应的交易所            

            string Group = hq.GetHQGroup();

            // The first exchange option whose Exchange equals the quote's group is checked and its
            // command executed. This happens before the row lookup so that the target row belongs
            // to the grid's current contents.
            foreach (var item in this.exchanges.ItemsSource)
            {
                var option = item as HqExchangeOpr;
                if (option.Exchange.Equals(Group))
                {
                    option.IsChecked = true;
                    if (option.ExchangeCmd != null)
                    {
                        option.ExchangeCmd.Execute(option);
                    }
                    break;
                }
            }
            #endregion

            // The display record comes from a delegate that may be absent. In that case, or if it
            // returns null, the selection stays unchanged.
            var target = hq.GetDisplayHQCode?.Invoke();

            if (target != null)
            {
                this.MtHQDataGrid.SelectedItem = target;
                // A layout pass runs first so that ScrollIntoView works against the item layout
                // after the exchange switch.
                this.MtHQDataGrid.UpdateLayout();
                this.MtHQDataGrid.ScrollIntoView(target);

                this.MtHQDataGrid.Focusable = true;
            }
        }

        private void mtHqView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only keys without modifiers count. The D0 to Z range covers the top-row digits and
            // the letters, and NumPad0 to NumPad9 covers the keypad digits. The event is not
            // marked handled.
            if (Keyboard.Modifiers == ModifierKeys.None)
            {
                //英文字母、数字、小键盘数字
                if ((e.Key >= Key.D0 && e.Key <= Key.Z) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
                {
                    this.codeSearch.Show();
                    return;
                }
                else if (e.Key == Key.Return)
                {
                    // Enter acts only while the popup is visible with a current code. It does the
                    // same publish-and-select work as a click, but hides the popup first.
                    if (this.codeSearch.Visibility == Visibility.Visible)
                    {
                        var item = this.codeSearch.CurSelectCode;
                        if (item != null)
                        {
                            this.codeSearch.Visibility = Visibility.Hidden;

                            var marketInfo = new EntrustHq();
                            marketInfo.Type = EntrustHqType.查看买1买2卖1卖2;
                            marketInfo.ExchangeType = item.ExchangeType;
                            marketInfo.LastPx = item.LastPx;
                            marketInfo.Code = item.Code;
                            marketInfo.SalePx = item.SalePx;
                            marketInfo.BuyPx = item.BuyPx;
                            marketInfo.EntrustAmount = item.MinLimitedAmount;
                            UcfContext.EventAggregator.Publish(marketInfo);

                            this.SelectCode(item.Code, item.ExchangeType);
                            this.Focus();
                            Keyboard.Focus(this.MtHQDataGrid);

                            return;
                        }
                    }
 
                }
                else if (e.Key == Key.Back)
                {
                    if (this.codeSearch.Visibility == Visibility.Visible)
                    {
                        // This is a preview event, so the filter still holds the character about
                        // to be deleted. A length of 1, such as "6", means the box is about to
                        // become empty, so the popup closes and focus returns to the grid.
                        if (this.codeSearch.txtFilter.Text.Length == 1)
                        {
                            this.codeSearch.Visibility = Visibility.Hidden;
                            this.Focus();
                            Keyboard.Focus(this.MtHQDataGrid);   
                        }
                    }
                }
            }
  
        }

        /// <summary>
        /// 上下方向键将行焦点设置到datagrid和列表焦点同步，因为事件发布者已经是上下键位选择到datagrid第一行了
        /// 所以这里控制焦点移动到下一行(保证焦点是datagrid第二行)，还有为了不让datagrid底层选择行发生变化，标记处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MtHQDataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Down:
                case Key.Up:
                    e.Handled = true;
                    // Nothing moves when no row is selected or when the selected row has no
                    // generated container, for example when it is virtualized out of view.
                    if (this.MtHQDataGrid.SelectedIndex >= 0)
                    {
                        var row = this.MtHQDataGrid.ItemContainerGenerator.ContainerFromIndex(this.MtHQDataGrid.SelectedIndex) as DataGridRow;
                        if (row != null)
                        {
                            row.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                        }
                    }
                    break;
            }
        }

        private void Rb_OnChecked(object sender, RoutedEventArgs e)
        {
            var item = sender as System.Windows.Controls.RadioButton;
            if (item != null)
            {
                var type = item.DataContext as HqTypeInfo;
                if (type != null)
                {
                    var hqCodes = this.vm.AllCode;

                    //找到该行情类别的第一个行情记录
                    if (hqCodes != null)
                    {
                        // pos counts the records before the first one of the chosen type. A record
                        // matches on HqTypeCode or, for exchange combination codes, on its
                        // original or current exchange type. If three records of other types come
                        // first, pos is 3 and the grid scrolls by three rows. If nothing matches,
                        // pos equals the record count.
                        var pos = 0;
                        foreach (var hq in hqCodes)
                        {
                            if (hq.HqTypeCode == type.HqType)
                            {
                                break;
                            }

                            if (PublicDataService.GetInstance().IsExchCombCode(hq.Code, ""))
                            {
                                if (hq.OriginalExchangeType == type.HqType)
                                {
                                    break;
                                }

                                if (hq.ExchangeType == type.HqType)
                                {
                                    break;
                                }
                            }
                            pos++;
                        }

                        // The offset is used as a row count, which holds when the grid scrolls by
                        // item rather than by pixel.
                        this.MtHQDataGrid
                            .GetScrollViewer()
                            .ScrollToVerticalOffset(pos);
                    }
                }
            }
        }

        /// <summary>
        /// Messages may arrive off the UI thread, so the work is queued on the application
        /// dispatcher. Nothing happens unless the view is hosted in a LayoutAnchorable that is
        /// currently selected. UserComb messages are skipped.
        /// </summary>
        public void MsgHandle(DataModel.Rsponse.RspCheckCode value, string srcHandleID = null)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(
                DispatcherPriority.Normal,
                new Action(() =>
                {
                    if (this.LayoutContent is HSUCF.WPF.Core.Dock.Layout.LayoutAnchorable)
                    {
                        if (value.ExchangeType == "UserComb")
                        {
                            return;
                        }

                        if ((this.LayoutContent as HSUCF.WPF.Core.Dock.Layout.LayoutAnchorable).IsSelected)
                        {
                            this.SelectCode(value.EntrustCode, value.ExchangeType);
                        }
                    }
                })
            );
        }

        private void Ex_OnClick(object sender, RoutedEventArgs e)
        {
            // Switching exchange resets the grid to its top row.
            this.MtHQDataGrid.GetScrollViewer().ScrollToVerticalOffset(0);
        }

        private void MtHQDataGrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            if (vm != null && e != null)
            {
                // Loading and unloading rows drive subscribe and unsubscribe calls, so quote
                // subscriptions follow the rows the grid has realized.
                vm.DataGridRowRequestSubHq(e.Row);
            }
        }

        private void MtHQDataGrid_OnUnloadingRow(object sender, DataGridRowEventArgs e)
        {
            if (vm != null && e != null)
            {
                vm.DataGridRowRequestUnSubHq(e.Row);
            }
        }

        private void PreBtn_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.scroll != null)
            {
                this.scroll.PageLeft();
            }
        }

        private void NextBtn_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.scroll != null)
            {
                this.scroll.PageRight();
            }
        }

        private void Hqtypes_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The handler runs once with null arguments to set the initial button state, and only
            // then is it attached. Scroll_ScrollChanged reads only the scroll field, so the nulls
            // are harmless.
            scroll =
                hqtypes.GetVisualChild<ScrollViewer>();

            if (scroll != null)
            {
                Scroll_ScrollChanged(null, null);
                scroll.ScrollChanged += Scroll_ScrollChanged;
            }
        }

        private void Scroll_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // The buttons show when the types overflow the bar or it is already scrolled away from
            // the left. Both buttons switch together, and only preBtn's state is checked.
            if (scroll.ScrollableWidth > 0 || scroll.HorizontalOffset>0)
            {
                if (preBtn.Visibility == Visibility.Hidden)
                {
                    this.preBtn.Visibility = Visibility.Visible;
                    this.nextBtn.Visibility = Visibility.Visible;
                }
            }
            else
            {
                if (this.preBtn.Visibility == Visibility.Visible)
                {
                    this.preBtn.Visibility = Visibility.Hidden;
                    this.nextBtn.Visibility = Visibility.Hidden;
                }
            }
        }

        private void mtHqView_PluginOpened(object sender, RoutedEventArgs e)
        {
            // The view subscribes before the view model loads so that RspCheckCode messages are
            // received from the start.
            UcfContext.EventAggregator.Subscribe(this);

            this.vm.Loading();

            // Background priority runs this lookup after pending higher-priority layout and render
            // work, so the bar's templated scroll viewer can be found.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                new Action(() =>
                {
                    this.Hqtypes_OnLoaded(null, null);
                }));
        }
    }
}
