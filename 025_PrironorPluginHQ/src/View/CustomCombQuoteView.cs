/*
 * Shows the user's custom quote pages as tabs, one per UserCombPageModel, and shows the selected
 * page through UserCustomHQViewModel. tabCombDict is the link between each TabItem and its page
 * model. Tab creation fills it, deletion empties it, and the selection handler and context-menu
 * commands read from it. Pages are loaded from ClientService only once, either when the plugin
 * opens or on the code-info notification, and a default page is created when none exist. Data-grid
 * rows subscribe to quotes when loaded and unsubscribe when unloaded. Double-clicking a price cell
 * publishes an order request; other cells open a K-line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HSUCF.WPF.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.HQ.Model;
using Prironor.Plugin.HQ.ViewModel;
using Prironor.Business.Core.Services.Detail;
using Prironor.Business.Core.Services;
using Prironor.Common.Public;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// 自定义行情序列
    /// </summary>
    public partial class CustomCombQuoteView : PluginBase
    {
        /// <summary>
        /// Every tab is added here by CreateNewTabItem, so looking up a tab taken from
        /// userCombTabControl.Items finds its page model.
        /// </summary>
        private Dictionary<TabItem, UserCombPageModel> tabCombDict = new Dictionary<TabItem, UserCombPageModel>();//保存TabPageModel

        /// <summary>
        /// LoadCombPages is called both from PluginBase_PluginOpened and from the code-info
        /// notification. This flag makes only the first call create tabs, so pages are not
        /// duplicated.
        /// </summary>
        private bool combHqViewInited = false;
        private UserCustomHQViewModel _vm;
        PluginBase KlinesPlugin;

        public CustomCombQuoteView()
        {
            _vm = new UserCustomHQViewModel(1);
            // DataContext is set before InitializeComponent, so the bindings find the view model
            // as soon as the XAML elements are created.
            this.DataContext = _vm;

            InitializeComponent();
        }

        private void LoadIcon()
        {
        }

        /// <summary>
        /// 系统代码收到订阅信息
        /// 此时紧接着加载自选HQ页页签
        /// </summary>
        /// <param name="obj"></param>
        void CombHQView_CodeInfoInitNotify(CodeInfoInit obj)
        {
            // Selects the first page's model directly, without waiting for a tab SelectionChanged
            // event.
            LoadCombPages();
            if (userCombTabControl.HasItems)
            {
                _vm.CurrentUserCombPage = tabCombDict[userCombTabControl.Items[0] as TabItem];
            }
        }

        private void LoadCombPages()
        {
            if (combHqViewInited)
            {
                return;
            }

            // The flag is set before loading, so if loading throws partway, later calls do not
            // retry it.
            combHqViewInited = true;

            foreach (UserCombPageModel pageModel in ClientService.GetInstance().GetCustomCombPages())
            {
                CreateNewTabItem(pageModel);
            }

            // Ensures at least one tab exists by creating and storing a page with the default name
            // when the service returned none.
            if (!userCombTabControl.HasItems)
            {
                AddNewCombPage(ResourceUtility.LoadString("strDefault"));
            }
        }

        /// <summary>
        /// 新建一页自选HQ页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addBtn_Click(object sender, RoutedEventArgs e)
        {
            UserCustomPageView inputView = new UserCustomPageView(ResourceUtility.LoadString("strNewComb"));
            // Places the dialog's left edge 280 pixels left of half this control's width. A width
            // of 1000 gives Left = 220.
            inputView.Left = ActualWidth / 2 - 280;
            inputView.Top = 150;
            inputView.Owner = PBoxContext.MainWindow;
            // Only an explicit true from ShowDialog counts. Closing or cancelling gives false or
            // null and does nothing.
            var result = inputView.ShowDialog() == true;
            if (result)
            {
                // Rejects a name that equals an existing page name exactly, case included, and
                // keeps the tabs unchanged.
                if (ClientService.GetInstance().GetCustomCombPages().Count(uhq => uhq.PageName.Equals(inputView.Name)) > 0)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("strSelfHQTabExist"));
                    return;
                }

                AddNewCombPage(inputView.Name);
            }
        }

        /// <summary>
        /// 增加一个自选Tab
        /// </summary>
        private void AddNewCombPage(string pagName)
        {
            UserCombPageModel pageModel = new UserCombPageModel();
            pageModel.PageName = pagName;
            pageModel.AccountID = UserLoginMgr.GetInstance().MainAccountID;
            pageModel.Source = "CustomCombPages";
            // The page is stored through the service before its tab is created.
            ClientService.GetInstance().CreateNewUserPage(pageModel);

            CreateNewTabItem(pageModel);
            // Selecting the new last tab raises SelectionChanged, which makes its model the view
            // model's current page.
            userCombTabControl.SelectedIndex = userCombTabControl.Items.Count - 1;
        }

        private void PluginBase_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ResetTabControlSize();
        }

        private void PluginBase_SizeChanged_1(object sender, SizeChangedEventArgs e)
        {
        }

        private void userCombTabControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ResetTabControlSize();
        }

        private void opPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ResetTabControlSize();
        }

        /// <summary>
        /// 如果tab的长度太长，将tab宽度控制为数据区宽度
        /// </summary>
        private void ResetTabControlSize()
        {
            //留出一些右边距
            double margin = addBtn.ActualWidth;
            double gap = 35;

            // x is the width the row would need: the tabs, the add button, the 35-pixel gap and
            // the operation panel. For example, with tabPanel 800, addBtn 30, opPanel 200 and tabs
            // 600, x is 865, so the tabs shrink to 800 - 30 - 35 - 200 = 535.
            double x = userCombTabControl.ActualWidth + margin + gap + opPanel.ActualWidth;
            if (x > tabPanel.ActualWidth)
            {
                userCombTabControl.Width = tabPanel.ActualWidth - margin - gap - opPanel.ActualWidth;
            }
            else
            {
                // The width returns to automatic only when x is at least 100 below the available
                // width. With the numbers above, tabs of 400 give x = 665 and become automatic,
                // while tabs of 480 give x = 745 and keep 535.
                if (x < tabPanel.ActualWidth - 100)
                {
                    userCombTabControl.Width = double.NaN;
                }
            }
        }

        private void userCombTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var tabcontrol = sender as HsTabControl;
            // Tabs without a dictionary entry are ignored, so the current page changes only for
            // tabs made by CreateNewTabItem.
            if (tabcontrol != null && tabcontrol.SelectedItem != null)
            {
                var seltab = tabcontrol.SelectedItem as TabItem;
                if (tabCombDict.ContainsKey(seltab))
                {
                    _vm.CurrentUserCombPage = tabCombDict[seltab];
                }
            }
        }

        /// <summary>
        /// 创建新的自选页页签
        /// </summary>
        /// <param name="combPageModel">自选页</param>
        /// <returns></returns>
        private TabItem CreateNewTabItem(UserCombPageModel combPageModel)
        {
            TabItem tabItem = new TabItem();
            CreateContextMenu(tabItem);

            tabItem.Header = combPageModel.PageName;

            // The tab is added to the control before its dictionary entry; SelectionChanged checks
            // ContainsKey before any lookup.
            userCombTabControl.Items.Add(tabItem);

            tabCombDict.Add(tabItem, combPageModel);
            
            return tabItem;
        }

        /// <summary>
        /// 创建自选HQtab页的菜单
        /// </summary>
        /// <param name="tabItem"></param>
        /// <returns></returns>
        private void CreateContextMenu(TabItem tabItem)
        {
            // Each tab gets its own menu, and both items pass the TabItem as CommandParameter, so
            // the commands know which page to act on.
            tabItem.ContextMenu = new HsContextMenu();

            MenuItem items = new MenuItem();
            items.Header = ResourceUtility.LoadString("strRename");
            items.Command = ChangeTabPageNameCommand;
            items.CommandParameter = tabItem;

            tabItem.ContextMenu.Items.Add(items);

            items = new MenuItem();
            items.Header = ResourceUtility.LoadString("strDelete");
            items.Command = DeleteTabPageCommand;
            items.CommandParameter = tabItem;
            tabItem.ContextMenu.Items.Add(items);
        }

        #region 右键菜单
        /// <summary>
        /// 修改自选HQ页名称
        /// </summary>
        public ICommand ChangeTabPageNameCommand
        {
            get
            {
                // A new RelayCommand is built each time the property is read, so every menu item
                // holds its own instance.
                return new RelayCommand<object>(obj =>
                {
                    TabItem searchItem = obj as TabItem;

                    // The dialog opens filled with the current tab header. On OK, the service
                    // renames the page, then the header is updated.
                    UserCustomPageView inputView = new UserCustomPageView(searchItem.Header.ToString());
                    inputView.Left = ActualWidth / 2 - 280;
                    inputView.Top = 150;
                    inputView.Owner = PBoxContext.MainWindow;
                    var result = inputView.ShowDialog() == true;
                    if (result && tabCombDict.ContainsKey(searchItem))
                    {
                        UserCombPageModel pageModel = tabCombDict[searchItem];

                        ClientService.GetInstance().UpdateUserPageName(inputView.Name, pageModel);

                        searchItem.Header = inputView.Name;
                    }
                });
            }
        }

        /// <summary>
        /// 删除整个自选HQ页
        /// </summary>
        public ICommand DeleteTabPageCommand
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    // A lone tab is never deleted; the message is shown and nothing is removed.
                    if (userCombTabControl.Items.Count == 1)
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("strReserveLastSelfHQTab"));
                        return;
                    }
                    
                    TabItem searchItem = obj as TabItem;
                    if (tabCombDict.ContainsKey(searchItem))
                    {
                        UserCombPageModel pageModel = tabCombDict[searchItem];

                        // Deletion goes ahead only on OK in the confirmation box, which shows the
                        // page name in brackets.
                        if (HsMessageBox.Show(ResourceUtility.LoadString("strDeleteConfirmation") + "：[" + pageModel.PageName + "]", ResourceUtility.LoadString("strPrompt"), MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                        {
                            return;
                        }

                        // The page is deleted in the service by PageID first, then removed from
                        // the dictionary and the tab control. Removing the selected tab changes
                        // the selection, which updates the current page through SelectionChanged.
                        ClientService.GetInstance().DeleteUserPage(pageModel.PageID);
                        tabCombDict.Remove(searchItem);
                        userCombTabControl.Items.Remove(searchItem);
                    }

                    // Clears the current page when no tabs remain.
                    if (userCombTabControl.Items.Count == 0)
                    {
                        _vm.CurrentUserCombPage = null;
                    }
                });
            }
        }
        private void TGContextMenu_OnOpened(object sender, RoutedEventArgs e)
        {
        }
        
        /// <summary>
        /// Rows are subscribed to quotes through the view model when the grid loads them and
        /// unsubscribed in UserCombDataGrid_OnUnloadingRow, so a subscription lasts only while its
        /// row is loaded.
        /// </summary>
        private void UserCombDataGrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            if (_vm != null && e.Row != null)
            {
                _vm.DataGridRowRequestSubHq(e.Row);
            }
        }

        private void UserCombDataGrid_OnUnloadingRow(object sender, DataGridRowEventArgs e)
        {
            if (_vm != null && e.Row != null)
            {
                _vm.DataGridRowRequestUnSubHq(e.Row);
            }
        }

        private void tbtnEnable_Checked(object sender, RoutedEventArgs e)
        {
            HsToggleButton tbtn = sender as HsToggleButton;

            DataGridRow dgr = VisualTreeUtility.FindVisualParent<DataGridRow>(tbtn);

            // Opens the details of the row holding the toggle, only when they are not already
            // visible and the button is checked.
            if (dgr != null && dgr.DetailsVisibility != System.Windows.Visibility.Visible)
            {
                if (tbtn.IsChecked == true)
                {
                    dgr.DetailsVisibility = System.Windows.Visibility.Visible;
                }
            }
        }
        private void tbtnEnable_Unchecked(object sender, RoutedEventArgs e)
        {
            HsToggleButton tbtn = sender as HsToggleButton;

            DataGridRow dgr = VisualTreeUtility.FindVisualParent<DataGridRow>(tbtn);

            // Collapses the details only when they are visible and the button is unchecked.
            if (dgr != null && dgr.DetailsVisibility == System.Windows.Visibility.Visible)
            {
                if (tbtn.IsChecked == false)
                {
                    dgr.DetailsVisibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// 自选HQ盘面主界面的代码列表，双击单元格如果是展开行，不展开细节
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserCombDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataGridCell cell = VisualTreeUtility.FindVisualParent<DataGridCell>(e.OriginalSource as FrameworkElement);

            // The column is matched by its localized header text. Marking the event handled stops
            // a double-click in the expand column from toggling the row details.
            if (cell != null && cell.Column.Header.ToString() == ResourceUtility.LoadString("strExpand"))
            {
                e.Handled = true;
                return;
            }
        }
        #endregion

        private void UserCombTreeGrid_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            FrameworkElement element = e.OriginalSource as FrameworkElement;
            // Only double-clicks are handled here. A double-click on a column header passes
            // through untouched, and any other double-click is marked handled even when nothing
            // further happens.
            if (e.ClickCount > 1)
            {
                if (VisualTreeUtility.FindVisualParent<System.Windows.Controls.GridViewColumnHeader>(element) != null)
                {
                    return;
                }
                e.Handled = true;
                if (UserCombTreeGrid.SelectedItem == null)
                {
                    return;
                }
                if (element == null)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(element.Name))
                {
                    return;
                }

                // Element names pick the action. Expander and unnamed elements do nothing.
                if (element.Name.StartsWith("Expander"))
                {
                    return;
                }
                RspQryHQSnapshot snap = (UserCombTreeGrid.SelectedItem as DisplayHqCode).GetHQSnapshot();
                EntrustHq hq = new EntrustHq();
                // Buy sets direction '2' with the bid price, Sale sets '1' with the ask price,
                // LimitUp sets '1' with UpPx, and LimitDown sets '2' with DownPx. Any name not
                // listed returns.
                if (element.Name.StartsWith("Buy"))
                {
                    hq.TradeDirection = '2';
                    hq.EntrustPx = snap.BuyPx;
                    hq.Type = EntrustHqType.LastBid;
                }
                else if (element.Name.StartsWith("Sale"))
                {
                    hq.TradeDirection = '1';
                    hq.EntrustPx = snap.SalePx;
                    hq.Type = EntrustHqType.LastBid;
                }
                else if (element.Name.StartsWith("LimitUp"))
                {
                    hq.TradeDirection = '1';
                    hq.EntrustPx = snap.UpPx;
                    hq.Type = EntrustHqType.LimitUp;
                }
                else if (element.Name.StartsWith("LimitDown"))
                {
                    hq.TradeDirection = '2';
                    hq.EntrustPx = snap.DownPx;
                    hq.Type = EntrustHqType.LimitUp;
                }
                else if (element.Name.StartsWith("cell"))
                { }
                else
                {
                    return;
                }

                if (hq.TradeDirection == '1' || hq.TradeDirection == '2')
                {
                    hq.ExchangeType = snap.ExchangeType;
                    hq.LastPx = snap.LastPx;
                    hq.Code = snap.Code;
                    hq.SalePx = snap.SalePx;
                    hq.BuyPx = snap.BuyPx;
                    // The order amount defaults to the snapshot's MinLimitedAmount.
                    hq.EntrustAmount = snap.MinLimitedAmount;
                    OpenPlugined plugins = new OpenPlugined(20010);
                    // The plugin-open message is published before the EntrustHq.
                    UcfContext.EventAggregator.Publish(plugins);

                    UcfContext.EventAggregator.Publish(hq);
                }
                else
                {
                    KLineHelper.ShowKLine(snap.Code, snap.ExchangeType, true);
                }
            }
        }

        private void UserCombTreeGrid_MtTreeGridInputHandler(object sender, RoutedEventArgs e)
        {
            MTTreeGridInputEventArgs ev = e as MTTreeGridInputEventArgs;
            // Delete removes the selected quote through the view model. Up or Down open a move
            // only with Shift as the sole modifier, so Ctrl+Shift+Up does nothing. Other keys are
            // ignored.
            if (ev.Key == Key.Delete)
            {
                _vm.RemoveSelfHQCommand.Execute(sender);
            }
            else if ((ev.Key == Key.Up || ev.Key == Key.Down)
                && ev.Device is KeyboardDevice
                && ((KeyboardDevice)ev.Device).Modifiers == ModifierKeys.Shift)
            {
                if (ev.Key == Key.Up)
                {
                    _vm.ISelfQuotaMoveUp.Execute(sender);
                }
                if (ev.Key == Key.Down)
                {
                    _vm.ISelfQuotaMoveDown.Execute(sender);
                }
            }
        }

        private void PluginBase_PluginOpened(object sender, RoutedEventArgs e)
        {
            // The work is queued at Background priority, so it runs after higher-priority
            // dispatcher work such as layout and input already pending.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                new Action(() =>
                {
                    _vm.Loading();

                    // Loads pages directly after subscribing, so the tabs appear even if no
                    // code-info notification arrives. The combHqViewInited flag keeps the later
                    // notification from loading them twice.
                    ClientService.GetInstance().CodeInfoInitNotify += CombHQView_CodeInfoInitNotify;
                    LoadCombPages();//如果没有接收到CodeInfoInitNotify，或者出错了，加载自选页
                    if (userCombTabControl.HasItems)
                    {
                        _vm.CurrentUserCombPage = tabCombDict[userCombTabControl.Items[0] as TabItem];
                    }
                }));
        }
    }
}
