/*
 * Provides a type-to-filter code picker. Each edit of txtFilter restarts a short timer. When the
 * timer fires, the ViewSource collection view is refreshed, so OnViewFilter keeps only the
 * snapshots whose code contains the typed text, ignoring case, and the first match is selected.
 * While the text box has focus, Up and Down move the list selection and scroll one line at a time.
 * Show resets and reloads a hidden control. A double-click raises the bubbling CodeDClicked routed
 * event, which carries the selected snapshot.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Prironor.Plugin.HQ.ViewModel;
using System.Windows.Input;
using Prironor.Plugin.HQ.CodeRouted;
using System.Windows.Automation.Peers;
using System.Windows.Threading;
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// 代码筛选
    /// </summary>
    public partial class CodeSearch : System.Windows.Controls.UserControl
    {
        public static readonly RoutedEvent ClickCodeEvent = EventManager.RegisterRoutedEvent("CodeDClicked", RoutingStrategy.Bubble, typeof(EventHandler<CodeDClickedEventArgs>), typeof(CodeSearch));

        public event RoutedEventHandler CodeDClicked
        {
            add
            {
                base.AddHandler(ClickCodeEvent, value);
            }
            remove
            {
                base.RemoveHandler(ClickCodeEvent, value);
            }
        }

        /// <summary>
        /// Delay in milliseconds between the last edit of the filter text and the list refresh.
        /// </summary>
        private const int Energy = 100;      //事件触发后等待能量
        private CodeSearchVm vm;
        private DispatcherTimer timer = new DispatcherTimer();

        public CodeSearch()
        {
            InitializeComponent();
            txtFilter.Focus();
            vm = new CodeSearchVm();
            this.DataContext = vm;

            timer.Interval = new TimeSpan(0, 0, 0, 0, Energy);
            // Refresh runs OnViewFilter again over every item, and selecting index 0 puts the
            // first remaining match in front of the keyboard handlers.
            timer.Tick += (obj, arg) =>
            {
                timer.Stop();
                //get the view from CollectionViewSource and refresh it
                CollectionViewSource viewSource = FindResource("ViewSource") as CollectionViewSource;
                viewSource.View.Refresh();

                listFilter.SelectedIndex = 0;
            };
        }

        public void Show()
        {
            // Only a hidden control is reset and reloaded through the view model, so calling Show
            // while it is visible keeps the current filter text and list.
            if (!this.IsVisible)
            {
                this.Visibility = System.Windows.Visibility.Visible;
                txtFilter.Text = string.Empty;
                vm.GetAllCode();
            }

            // Takes 14 off for the border: a Height of 300 gives a list of 286. A Height of 14 or
            // less, or NaN, fails the test and is copied unchanged.
            if (this.Height - 14 > 0)
            {
                listFilter.Height = this.Height - 14;//去边框
            }
            else
            {
                listFilter.Height = this.Height;
            }

            txtFilter.Focus();
        }

        private void UserControl_LostFocus(object sender, RoutedEventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Hidden;
        }

        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Null when nothing is selected, or when the selected item is not a RspQryHQSnapshot.
        /// </summary>
        public RspQryHQSnapshot CurSelectCode
        {
            get
            {
                if (listFilter.SelectedIndex != -1)
                {
                    return listFilter.SelectedItem as RspQryHQSnapshot;
                }

                return null;
            }
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Down)
            {
                // SelectedIndex -1 also passes this test, so Down from no selection selects the
                // first item.
                if (txtFilter.IsFocused && listFilter.SelectedIndex < listFilter.Items.Count - 1)
                {
                    ScrollViewer sv = (new ListViewAutomationPeer(listFilter).GetPattern(PatternInterface.Scroll) as ScrollViewerAutomationPeer).Owner as ScrollViewer;
                    listFilter.SelectedIndex++;
                    // Compares the index with the offset and viewport as item counts. With
                    // VerticalOffset 5 and ViewportHeight 10, moving to index 15 gives 10 >= 10,
                    // so the list scrolls down one line.
                    if (listFilter.SelectedIndex - sv.VerticalOffset >= sv.ViewportHeight)
                    {
                        sv.LineDown();
                    }
                }
            }
            else if (e.Key == Key.Up)
            {
                if (txtFilter.IsFocused && listFilter.SelectedIndex > 0)
                {
                    ScrollViewer sv = (new ListViewAutomationPeer(listFilter).GetPattern(PatternInterface.Scroll) as ScrollViewerAutomationPeer).Owner as ScrollViewer;
                    // When the selection is on the top visible row, the list scrolls up first, so
                    // the new selection stays in view.
                    if (listFilter.SelectedIndex - sv.VerticalOffset == 0)
                    {
                        sv.LineUp();
                    }
                    listFilter.SelectedIndex--;
                }
            }
        }

        void OnViewFilter(object sender, FilterEventArgs e)
        {
            // An empty filter leaves Accepted at its default, so every item is shown.
            if (!string.IsNullOrEmpty(txtFilter.Text))
            {
                var val = (e.Item as RspQryHQSnapshot).Code.ToLower();
                val.StartsWith(txtFilter.Text.ToLower());
                e.Accepted = val.Contains(txtFilter.Text.ToLower());
            }
        }

        void OnFilterChanged(object sender, TextChangedEventArgs e)
        {
            //remove existing timer to ensure that only the time to stop which is closest to 100 ms
            //is the one that gets executed. This will essentially help achieve typing feature
            if (timer.IsEnabled)
            {
                timer.Stop();
            }

            //start the timer
            timer.Interval = new TimeSpan(0, 0, 0, 0, Energy);
            timer.Start();
            
        }

        private void listFilter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Code is null when nothing is selected. Handlers read it from
            // CodeDClickedEventArgs.Code.
            RspQryHQSnapshot code = (sender as ListView).SelectedItem as RspQryHQSnapshot;

            CodeDClickedEventArgs arg = new CodeDClickedEventArgs(ClickCodeEvent, this);
            arg.Code = code;
            this.RaiseEvent(arg);
        }
    }
}
