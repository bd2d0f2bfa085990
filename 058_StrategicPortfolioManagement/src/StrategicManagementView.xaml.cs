/*
 * Backs a plugin view that shows strategies in a paged grid and opens trading, hedge and order
 * windows for the selected row. The constructor subscribes the view to the event aggregator under
 * currentHandlerId, builds the view model and binds it as DataContext. Handlers then read
 * strategicList.SelectedIndex, or the view model's own selectedIndex, and index into the view
 * model's Strategics collection. Most order actions first require that a strategy tied to a
 * securities account matches the securities operator now logged in. Incoming string-array messages
 * adjust a stored strategy record and then publish a follow-up message.
 */
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using OptionsCommonLibs;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// StrategicManagementView.xaml 的交互逻辑
    /// </summary>
    public partial class StrategicManagementView : PluginBase, IHandle<string[]>
    {
        /// <summary>
        /// Used both as this view's subscription key and as the source id on the order model it
        /// publishes.
        /// </summary>
        public static readonly string currentHandlerId = "StrategicManagementView";
        private StrategicManagementViewModel strategicManagementViewModel = null;

        /// <summary>
        /// Read once, when the type is first initialized; it is true only when the config value is
        /// exactly "0". When true, the supplement handlers open order dialogs here; otherwise they
        /// publish the order model instead.
        /// </summary>
        public static bool IsDefalutSystem = "0".Equals(CommonDataInterfaceCenter.CommonFields.ReadConfig("DefalutSystem"));

        /// <summary>
        /// Keyed by "DeltaHedge_" plus the strategy number. This class only adds or overwrites
        /// entries; it never removes them.
        /// </summary>
        public Dictionary<string, DeltaHedge> deltaHedgeDic = new Dictionary<string, DeltaHedge>();

        public StrategicManagementView()
        {
            InitializeComponent();
            UcfContext.EventAggregator.Subscribe(this, StrategicManagementView.currentHandlerId);
            strategicManagementViewModel = new StrategicManagementViewModel();
            strategicManagementViewModel.currentHsWindow = base.FloatWindow;

            this.DataContext = strategicManagementViewModel;

            // Re-raises each wheel movement as a MouseWheel event on the grid itself, so it
            // bubbles from the grid to its ancestors. The preview event is not marked handled, so
            // the grid still receives it too.
            strategicList.PreviewMouseWheel += (sender, e) =>
            {
                var e2 = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                e2.RoutedEvent = UIElement.MouseWheelEvent;
                e2.Source = sender;
                ((DataGrid)sender).RaiseEvent(e2);
            };
        }

        private void DataGridRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var dg1 = sender as DataGridRow;
            var item = dg1.Item as StrategicModel;
            // Marking the press handled keeps placeholder rows from being selected, so row actions
            // never run against a blank row.
            if (item.IsBlankRow)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The selected row goes to the view model: its selectedIndex (the supplement menu's row), the
        /// edit, delete and Greek buttons, and the situation analysis below.
        /// </summary>
        private void StrategicList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            strategicManagementViewModel.StrategicListSelectionChanged.Execute(strategicList.SelectedIndex);
        }

        private void DataGridRow_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Swallowing right-button presses keeps a right-click from changing the selected row,
            // so context-menu actions apply to the row that was already selected.
            e.Handled = true;
        }

        private void Delta_Auto_Hedge_Click(object sender, RoutedEventArgs e)
        {
            int selectIndex = strategicList.SelectedIndex;

            // -1 means no row is selected.
            if (selectIndex == -1)
                return;
            // A strategy with no linked securities account skips this check. Otherwise a
            // securities login must exist and its OperatorNo must equal stock_client_id; for
            // example, "A01" against a login of "B02" shows the warning and stops here.
            if (strategicManagementViewModel.Strategics[selectIndex].stock_client_id != null)
            {
                if (CommonFields.currentSecTradeLoginOperator() == null)
                {
                    HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略关联证券账号未登录！", MessageTypes.Warning); return;
                }
                else
                {
                    if (strategicManagementViewModel.Strategics[selectIndex].stock_client_id != CommonFields.currentSecTradeLoginOperator().OperatorNo)
                    {
                        HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略关联证券账号未登录！", MessageTypes.Warning); return;
                    }
                }
            }

            if (selectIndex >= 0 && strategicManagementViewModel.Strategics.Count >= selectIndex)
            {
                StrategicModel sm = strategicManagementViewModel.Strategics[selectIndex];
                // For example, strategy number "S1" gives the key "DeltaHedge_S1", which is shared
                // by deltaHedgeDic, the view model's msgDeltaHedgeDic and the global list.
                var handleId = "DeltaHedge_" + sm.StrategicNo;
                // The global list is the source of truth for whether a window is open; a window
                // listed there but not held in deltaHedgeDic is not focused from here.
                if (CommonFields.GetDeltaHedgeList().Contains(handleId))
                {
                    DeltaHedge openHedge;
                    if (deltaHedgeDic.TryGetValue(handleId, out openHedge))
                    {
                        openHedge.Focus();
                    }
                    return;
                }
                else
                {
                    // First open for this key: the window and its strategy are stored under the
                    // same key in both dictionaries, overwriting stale entries, before the window
                    // is shown non-modally.
                    DeltaHedge deltaHedge = new DeltaHedge(sm);
                    deltaHedge.CurrentHandleId = handleId;
                    deltaHedge.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    if (!deltaHedgeDic.ContainsKey(handleId))
                    {
                        deltaHedgeDic.Add(handleId, deltaHedge);
                    }
                    else
                    {
                        deltaHedgeDic[handleId] = deltaHedge;
                    }
                    if (!strategicManagementViewModel.msgDeltaHedgeDic.ContainsKey(handleId))
                    {
                        strategicManagementViewModel.msgDeltaHedgeDic.Add(handleId, sm);
                    }
                    else
                    {
                        strategicManagementViewModel.msgDeltaHedgeDic[handleId] = sm;
                    }
                    // Once the key is in the global list, the next click for the same strategy
                    // takes the focus branch above instead of opening a second window.
                    CommonFields.AddDeltaHedge(handleId);
                    deltaHedge.Show();
                }
            }
        }

        private void Single_Option_Supplement_Click(object sender, RoutedEventArgs e)
        {

            // Takes the row from the view model's selectedIndex, which is set through
            // SelectionChanged, rather than from strategicList.SelectedIndex.
            SingleEnturstTableModel singleEnturstTableModel = new SingleEnturstTableModel();
            // Keeps rows that are neither total rows nor CollapsedTextBlock rows; the stock
            // supplement uses the opposite CollapsedTextBlock filter. The three arrays below come
            // from the same filtered sequence, so position i in each describes the same open
            // interest.
            var openinterestList = strategicManagementViewModel.Strategics[strategicManagementViewModel.selectedIndex].OpenInterests.Where(item => !(item.IsTotalRow)).Where(item => !(item.CollapsedTextBlock));
            singleEnturstTableModel.StrategicNo = strategicManagementViewModel.Strategics[strategicManagementViewModel.selectedIndex].StrategicNo;
            singleEnturstTableModel.DirectionTypes = openinterestList.Select(item => item.DirectionType).ToArray();
            singleEnturstTableModel.RecordIds = openinterestList.Select(item => item.RecordId).ToArray();
            singleEnturstTableModel.OptionCodes = openinterestList.Select(item => item.FuturesContractCode).ToArray();
            // Only the option supplement sets this flag; the stock supplement leaves it at its
            // default.
            singleEnturstTableModel.IsStrategicSupplement = true;
            if (IsDefalutSystem)
            {
                var optionOrderView = new OptionsCommonLibs.OptionOrderView(singleEnturstTableModel);
                optionOrderView.ShowDialog();
            }
            else
            {
                // Published with this view's handler id as the source; this class does nothing
                // more after publishing.
                UcfContext.EventAggregator.Publish<SingleEnturstTableModel>(singleEnturstTableModel, true, currentHandlerId, null);
            }
        }

        private void Strategies_fill_Click(object sender, RoutedEventArgs e)
        {
            int selectIndex = strategicList.SelectedIndex;
            if (selectIndex < 0)
            {
                return;
            }
            // The account check below matches the one in the delta-hedge handler.
            if (selectIndex >= 0 && strategicManagementViewModel.Strategics.Count >= selectIndex)
            {
                if (strategicManagementViewModel.Strategics[selectIndex].stock_client_id != null)
                {
                    if (CommonFields.currentSecTradeLoginOperator() == null)
                    {
                        HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略关联证券账号未登录！", MessageTypes.Warning); return;
                    }
                    else
                    {
                        if (strategicManagementViewModel.Strategics[selectIndex].stock_client_id != CommonFields.currentSecTradeLoginOperator().OperatorNo)
                        {
                            HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略关联证券账号未登录！", MessageTypes.Warning); return;
                        }
                    }
                }

                // ShowDialog blocks until the fill window closes. Its owner is the plugin's float
                // window, and it opens centered on screen.
                Window myWindow = new StrategiesFill(strategicManagementViewModel.Strategics[selectIndex]);
                myWindow.Owner = base.FloatWindow;
                myWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                myWindow.ShowDialog();
            }
        }

        private void Strategies_replace_Click(object sender, RoutedEventArgs e)
        {

            int selectIndex = strategicList.SelectedIndex;
            if (selectIndex < 0)
            {
                return;
            }
            if (selectIndex >= 0 && strategicManagementViewModel.Strategics.Count >= selectIndex)
            {
                // Unlike fill and sales, replacing positions runs no securities-account check
                // before the dialog opens.
                Window myWindow = new StrategiesReplace(strategicManagementViewModel.Strategics[selectIndex]);
                myWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                myWindow.Owner = base.FloatWindow;
                myWindow.ShowDialog();
            }
        }

        private void Strategies_sales_Click(object sender, RoutedEventArgs e)
        {
            int selectIndex = strategicList.SelectedIndex;
            if (selectIndex < 0)
            {
                return;
            }
            if (selectIndex >= 0 && strategicManagementViewModel.Strategics.Count >= selectIndex)
            {
                if (strategicManagementViewModel.Strategics[selectIndex].stock_client_id != null)
                {
                    if (CommonFields.currentSecTradeLoginOperator() == null)
                    {
                        HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略关联证券账号未登录！", MessageTypes.Warning); return;
                    }
                    else
                    {
                        if (strategicManagementViewModel.Strategics[selectIndex].stock_client_id != CommonFields.currentSecTradeLoginOperator().OperatorNo)
                        {
                            HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略关联证券账号未登录！", MessageTypes.Warning); return;
                        }
                    }
                }
                // Same modal, owned and centered pattern as the fill window, but this one opens
                // the StrategiesPut window for the selected strategy.
                Window myWindow = new StrategiesPut(strategicManagementViewModel.Strategics[selectIndex]);
                myWindow.Owner = base.FloatWindow;
                myWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                myWindow.ShowDialog();
            }
        }

        private void Other_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            int selectIndex = strategicList.SelectedIndex;
            if (selectIndex == -1)
                return;

            if (strategicManagementViewModel.Strategics[selectIndex].stock_client_id != null)
            {
                if (CommonFields.currentSecTradeLoginOperator() == null)
                {
                    HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略关联证券账号未登录！", MessageTypes.Warning); return;
                }
                else
                {
                    if (strategicManagementViewModel.Strategics[selectIndex].stock_client_id != CommonFields.currentSecTradeLoginOperator().OperatorNo)
                    {
                        HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略关联证券账号未登录！", MessageTypes.Warning); return;
                    }
                }
            }
            // Even after the account check passes, this handler only shows a notice; no action is
            // carried out.
            HsMessageBox.Show(CommonFields.currentMainWindow(), "该功能未开放！");
        }

        protected override void OnPluginClosed(RoutedEventArgs e)
        {
            // Only passes the close event to the base class. The aggregator subscription and any
            // hedge windows in deltaHedgeDic are left as they are.
            base.OnPluginClosed(e);
        }

        private void PluginBase_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Column widths follow the window only above a width of 1366. The width change past
            // that point is split evenly over Count - 1 columns and added to each column with a
            // non-empty header. Example with 5 columns: 1366 to 1566 gives 200 / 4 = 50 per
            // column.
            var oldWidth = e.PreviousSize.Width;
            var newWith = e.NewSize.Width;
            var ss = strategicList.Columns[0].Width.Value;
            if (newWith > 1366)
            {
                if (oldWidth < 1366)
                {
                    // Growing from below 1366 counts only the part above it: 1200 to 1500 adds
                    // (1500 - 1366) / 4 = 33.5 per column when there are 5 columns.
                    oldWidth = 1366;
                }
                var yyy = (newWith - oldWidth) / (strategicList.Columns.Count - 1);
                foreach (var item in strategicList.Columns)
                {
                    if (!("".Equals(item.Header)))
                    {
                        item.Width = item.ActualWidth + yyy;
                    }
                }
            }
            else if (oldWidth > 1366)
            {
                // Shrinking to below the threshold removes only what was above it: 1566 to 1000
                // gives (1366 - 1566) / 4 = -50 per column. Changes that stay entirely below 1366
                // leave the columns untouched.
                newWith = 1366;
                var yyy = (newWith - oldWidth) / (strategicList.Columns.Count - 1);
                foreach (var item in strategicList.Columns)
                {
                    if (!("".Equals(item.Header)))
                    {
                        item.Width = item.ActualWidth + yyy;
                    }
                }
            }
        }

        private void StrategicList_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
        }

        private void PluginBase_PluginFloated(object sender, EventArgs e)
        {

            // Clearing Owner detaches the floated window, so WPF no longer keeps it above its
            // former owner or minimizes and closes it along with that owner.
            base.FloatWindow.Owner = null;
        }

        private void PluginBase_PluginOpened(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// value[0] is the record id, value[1] a signed amount added to theory_hold_amount, and
        /// value[2] the new entrust token. For example, a holding of 100 with "-20" is stored as
        /// 80. int.Parse throws on text that is not numeric.
        /// </summary>
        public void MsgHandle(string[] value, string srcHandleID = null)
        {
            StrategyRecord renew = ClientStrategyCRUD.SelectStrategyRecordByRecordId(int.Parse(value[0]));
            renew.theory_hold_amount = renew.theory_hold_amount + int.Parse(value[1]);
            renew.entrust_token = value[2];
            ClientStrategyCRUD.updateStrategyRecordByRecordId(renew);
            // After the stored record is updated, "-1" is published to the "StrategyOneKeyOrder"
            // handler, with the view model's handle id as the source.
            UcfContext.EventAggregator.Publish<string>("-1", true, "StrategyOneKeyOrder", StrategicManagementViewModel.currentHandleId);
        }

        private void Single_Stock_Supplement_Click(object sender, RoutedEventArgs e)
        {
            var selectIndex = strategicList.SelectedIndex;
            if (selectIndex < 0)
            {
                return;
            }
            // A strategy with no linked securities account cannot take a stock supplement; it
            // falls through to the same warning in the else branch.
            if (strategicManagementViewModel.Strategics[selectIndex].stock_client_id != null)
            {
                if (CommonFields.currentSecTradeLoginOperator() == null)
                {
                    HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略关联证券账号未登录！", MessageTypes.Warning); return;
                }
                else
                {
                    if (strategicManagementViewModel.Strategics[selectIndex].stock_client_id != CommonFields.currentSecTradeLoginOperator().OperatorNo)
                    {
                        HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略关联证券账号未登录！", MessageTypes.Warning); return;
                    }
                }
                SingleEnturstTableModel singleEnturstTableModel = new SingleEnturstTableModel();
                // Keeps only the CollapsedTextBlock rows, the reverse of the option supplement's
                // filter; if none are found, the warning below is shown instead of an empty order.
                var openinterestList = strategicManagementViewModel.Strategics[strategicManagementViewModel.selectedIndex].OpenInterests.Where(item => !(item.IsTotalRow)).Where(item => item.CollapsedTextBlock);
                if(openinterestList.Count() == 0)
                {
                    HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略不包含证券！", MessageTypes.Warning); return;
                }    
                singleEnturstTableModel.StrategicNo = strategicManagementViewModel.Strategics[strategicManagementViewModel.selectedIndex].StrategicNo;
                singleEnturstTableModel.DirectionTypes = openinterestList.Select(item => item.DirectionType).ToArray();
                singleEnturstTableModel.RecordIds = openinterestList.Select(item => item.RecordId).ToArray();
                singleEnturstTableModel.OptionCodes = openinterestList.Select(item => item.FuturesContractCode).ToArray();
                // When the config flag is set, the stock order dialog opens modally here;
                // otherwise the model is published, as in the option supplement.
                if (IsDefalutSystem)
                {
                    var stockOrderView = new OptionsCommonLibs.StockOrderView(singleEnturstTableModel);
                    stockOrderView.ShowDialog();
                }
                else
                {
                    UcfContext.EventAggregator.Publish<SingleEnturstTableModel>(singleEnturstTableModel, true, currentHandlerId, null);
                }
            }
            else
            {
                HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略不包含证券！", MessageTypes.Warning); return;
            }
            
 
        }

        private void Pagination_PageIndexChanged(DependencyObject o, PageIndexChangedEventArgs e)
        {
            // Page indexes start at 1. For example, a page size of 20 on page 3 gives startIndex
            // 40 and count 20, and the view model loads that slice.
            int startIndex = (int)Pagination.PageSize * (Pagination.CurrentPageIndex - 1);
            int count = (int)Pagination.PageSize;

            strategicManagementViewModel.InitStrategics(false, -1, startIndex, count);
        }

        private void MenuItem_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {

        }

        private void MenuItem_Loaded(object sender, EventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item == null)
            {
                return;
            }

            // Only the menu's second child is toggled. It is hidden when the "SurportStock" config
            // value is "FALSE" in any letter case; any other value shows it.
            MenuItem p_SellingPosition_Item = item.Items[1] as MenuItem;
            if (p_SellingPosition_Item == null)
            {
                return;
            }

            if (CommonFields.ReadConfig("SurportStock").ToUpper() == "FALSE")
            {
                p_SellingPosition_Item.Visibility = Visibility.Collapsed;
            }
            else
            {
                p_SellingPosition_Item.Visibility = Visibility.Visible;
            }
        }
    }

    public delegate void RefreshOxyPlotDataDelegate(int num);
}
