/*
 * Runs a price-ladder window bound to the shared ClickPriceVm instance and keeps the row at the
 * view model's CurPos centred in the grid. A MultiBinding over LastPx, AskPx and BidPx feeds CurPx
 * through PxChangedConverter. Each CurPx change runs AutoScroll, which re-centres when the current
 * row has left the viewport or the centre box is checked, but only while _isInPriceCol is true.
 * Becoming visible subscribes the view model. Closing unsubscribes, hides and cancels the close,
 * so the window can be shown again.
 */
using System;
using System.Windows;
using System.ComponentModel;
using Prironor.Plugin.Trade.ViewModel;
using System.Windows.Input;
using Prironor.CustomControls;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using System.Windows.Media;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// Interaction logic for ClickPriceView.xaml
    /// </summary>
    public partial class ClickPriceView : HsWindow
    {
        /// <summary>
        /// True while the pointer is over the third cell of a row, or after leaving a cell while
        /// auto-centre is checked; AutoScroll re-centres only when it is true.
        /// </summary>
        private bool _isInPriceCol;

        public ClickPriceView()
        {
            InitializeComponent();
            // The singleton view model outlives hides, so the window shows the same state each
            // time it reappears.
            DataContext = ClickPriceVm.Instance;
            var binding = new System.Windows.Data.MultiBinding();
            Converter.PxChangedConverter converter = new Converter.PxChangedConverter();
            binding.Converter = converter;
            // Each source is the view model, bound one way because the window only reads these
            // prices.
            binding.Bindings.Add(new System.Windows.Data.Binding("LastPx") { Source = DataContext, Mode = System.Windows.Data.BindingMode.OneWay });
            binding.Bindings.Add(new System.Windows.Data.Binding("AskPx") { Source = DataContext, Mode = System.Windows.Data.BindingMode.OneWay });
            binding.Bindings.Add(new System.Windows.Data.Binding("BidPx") { Source = DataContext, Mode = System.Windows.Data.BindingMode.OneWay });
            // A change to any of the three prices re-runs the converter, and a changed CurPx
            // triggers OnCurPxChanged.
            SetBinding(CurPxProperty, binding);
        }

        private void HsWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Returns focus to the owner window, if there is one, before hiding.
            Owner?.Focus();
            ClickPriceVm.Instance.UnSubscribe();
            Hide();
            // Cancelling keeps the instance alive; the next show raises IsVisibleChanged, which
            // subscribes again.
            e.Cancel = true;
        }

        private void DataGridColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            ResetScroll();
        }

        private void HsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on load, after which the grid is centred on CurPos.
            ClickPriceVm.Instance.SetCurrUser();
            ResetScroll();
        }

        private void dgPriceList_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Only a change in extent height, such as rows added or removed, re-centres; ordinary
            // user scrolling has zero extent change and is left alone.
            if (e.ExtentHeightChange != 0)
            {
                ResetScroll();
            }
        }

        private void cbCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ResetScroll();
        }

        private void ResetScroll()
        {
            var vm = DataContext as ClickPriceVm;
            var pos = vm.CurPos;
            ScrollViewer view = dgPriceList.GetScrollViewer();
            if (view == null)
                return;
            // Example: CurPos 50 and viewport height 21 give 50 − 10 = 40, which places the
            // current row mid-view; a negative result near the top is clamped to 0.
            double offset = pos - Math.Floor(view.ViewportHeight / 2);
            view.ScrollToVerticalOffset(offset > 0 ? offset : 0);
        }

        private void HsWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                ClickPriceVm.Instance.Subscribe();
            }
        }

        private void cbCode_KeyDown(object sender, KeyEventArgs e)
        {
            // Tab is consumed and sends focus straight to the offset combo box instead of
            // following the default tab order.
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
                cbOffset.Focus();
            }
        }

        private void AutoScroll()
        {
            var vm = DataContext as ClickPriceVm;
            var pos = vm.CurPos;
            ScrollViewer view = dgPriceList.GetScrollViewer();
            if (view == null)
                return;
            // Position of the current row relative to the viewport top. For example, offset 30,
            // viewport 20 and CurPos 55 give 25, which exceeds 20, so the row is off-screen.
            double cur = pos - view.VerticalOffset;
            if (cur > view.ViewportHeight || cur < 0 || ckCenter.IsChecked == true)
            {
                if (_isInPriceCol)
                {
                    ResetScroll();
                }
            }
        }

        public double CurPx
        {
            get { return (double)GetValue(CurPxProperty); }
            set { SetValue(CurPxProperty, value); }
        }

        /// <summary>
        /// The default of NaN holds until the MultiBinding supplies a value; every value change
        /// calls OnCurPxChanged.
        /// </summary>
        public static readonly DependencyProperty CurPxProperty = DependencyProperty.Register("CurPx", typeof(double), typeof(ClickPriceView),
              new PropertyMetadata(double.NaN, OnCurPxChanged));

        /// <summary>
        /// The static callback required by the dependency property system; it forwards to the
        /// window whose value changed.
        /// </summary>
        private static void OnCurPxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ClickPriceView).AutoScroll();
        }

        /// <summary>
        /// Mouse entered a cell: remember whether it is in the price column
        /// </summary>
        private void DataGridCell_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var cell = sender as DataGridCell;
            // Column position is the cell's index among its row panel's children, so it follows
            // visual order rather than column identity.
            var idx = FindVisualParent<DataGridCellsPanel>(cell).Children.IndexOf(cell);
            _isInPriceCol = idx == 2;
        }

        private static T FindVisualParent<T>(DependencyObject dependencyObject)
       where T : DependencyObject
        {
            // get parent item
            DependencyObject parentObject = VisualTreeHelper.GetParent(dependencyObject);

            // we've reached the end of the tree
            if (parentObject == null) return null;

            // check if the parent matches the type we're looking for
            T parent = parentObject as T;
            // Recurses upward until a T is found, or returns null when the tree root is reached.
            if (parent == null)
                parent = FindVisualParent<T>(parentObject);
            return parent;
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            hint.Message = ResourceUtility.LoadString("strAutoCentreOn");
            // Switching auto-centre on re-centres immediately instead of waiting for the next
            // price change.
            ResetScroll();
            hint.Show(2);
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            hint.Message = ResourceUtility.LoadString("strAutoCentreOff");
            hint.Show(2);
        }

        private void DataGridCell_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Leaving a cell keeps re-centring active only while auto-centre is checked.
            _isInPriceCol = ckCenter.IsChecked == true;
        }
    }
}
