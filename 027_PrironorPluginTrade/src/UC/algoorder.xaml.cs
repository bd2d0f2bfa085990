/*
 * Lets the user pick an algorithmic order from a popup menu, switch it on or off, and keeps the
 * chosen algorithm supplied with the host's quote snapshot, buy/sell direction and follow price
 * type. Each dependency property callback looks up the algorithm by the current Algo string
 * through the PublicDataService singleton, and does nothing if the lookup returns null. A change
 * of Algo or IsAlgoEnabled pushes all three values again, so a newly chosen algorithm starts out
 * in step with the host. Picking a menu item sets Algo, opens the config popup, checks the enable
 * toggle and listens to the algorithm's PropertyChanged so the brief parameter text stays current.
 */
namespace Prironor.Plugin.Trade.UC
{
    using HSUCF.WPF.Controls;
    using Prironor.Business.Core.Services;
    using Prironor.Common.Utilities;
    using Prironor.DataModel.Hq.Rsponse;
    using Prironor.DataModel.Interface;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// AlgoOrder.xaml 的交互逻辑
    /// </summary>
    public partial class AlgoOrder : UserControl
    {
        /// <summary>
        /// The default name is a localized string read once, when the static field is initialized;
        /// if GetAlgo finds nothing under that name, every callback below is a no-op until a menu
        /// item is picked.
        /// </summary>
        public static readonly DependencyProperty AlgoProperty = DependencyProperty.Register("Algo", typeof(string), typeof(AlgoOrder), new PropertyMetadata(ResourceUtility.LoadString("strAlgoOrder"), AlgoOrderChangedCallBack));
        /// <summary>
        /// Nullable, but only true checks the toggle; false and null both uncheck it.
        /// </summary>
        public static readonly DependencyProperty IsAlgoEnabledProperty = DependencyProperty.Register("IsAlgoEnabled", typeof(bool?), typeof(AlgoOrder), new PropertyMetadata(false, IsAlgoEnabledChangedCallBack));
        /// <summary>
        /// The char is passed to SetDirection as it is; this control never interprets it.
        /// </summary>
        public static readonly DependencyProperty EntrustBsProperty = DependencyProperty.Register("EntrustBs", typeof(char), typeof(AlgoOrder), new PropertyMetadata('1', EntrustBsChangedCallBack));
        public static readonly DependencyProperty FollowPriceTypeProperty = DependencyProperty.Register("FollowPriceType", typeof(char), typeof(AlgoOrder), new PropertyMetadata('1', FollowPriceTypeCallBack));

        /// <summary>
        /// Only a change raises the callback, so an algorithm chosen later gets the current
        /// snapshot from AlgoOrderChangedCallBack instead, which may be null.
        /// </summary>
        public static readonly DependencyProperty HQProperty = DependencyProperty.Register("HQ", typeof(RspQryHQSnapshot), typeof(AlgoOrder), new PropertyMetadata(null, HQChangedCallBack));
        /// <summary>
        /// Comma-separated group names used to build the menu, with "All" as the default.
        /// </summary>
        public static readonly DependencyProperty GroupProperty = DependencyProperty.Register("Group", typeof(string), typeof(AlgoOrder), new PropertyMetadata("All", GroupChangedCallBack));

        public AlgoOrder()
        {
            this.InitializeComponent();

            // A default value never raises GroupChangedCallBack, so the menu for the default "All"
            // group is filled here; any later Group assignment replaces this list.
            this.algoMenu.ItemsSource = PublicDataService.GetInstance().GetAlgoNamesByGroup("All");
        }

        public string Algo
        {
            get { return (string)this.GetValue(AlgoProperty); }
            set { this.SetValue(AlgoProperty, value); }
        }

        private static void AlgoOrderChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var algoOrder = d as AlgoOrder;
            if (algoOrder != null)
            {
                algoOrder.OnHQChanged(e);
                algoOrder.OnDirectionChanged(e);
                algoOrder.OnPriceTypeChanged(e);
            }
        }

        public bool? IsAlgoEnabled
        {
            get { return (bool?)this.GetValue(IsAlgoEnabledProperty); }
            set { this.SetValue(IsAlgoEnabledProperty, value); }
        }

        private static void IsAlgoEnabledChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var algoOrder = d as AlgoOrder;
            if (algoOrder != null)
            {
                algoOrder.OnHQChanged(e);
                algoOrder.OnDirectionChanged(e);
                algoOrder.OnPriceTypeChanged(e);

                // Setting IsChecked raises the toggle's Checked or Unchecked handler, which writes
                // the same value back and recolors the border; since the value is unchanged, this
                // callback is not raised again.
                if (algoOrder.IsAlgoEnabled == true)
                {
                    algoOrder.tbtnEnable.IsChecked = true;
                }
                else
                {
                    algoOrder.tbtnEnable.IsChecked = false;
                }
            }
        }

        public char EntrustBs
        {
            get { return (char)this.GetValue(EntrustBsProperty); }
            set { this.SetValue(EntrustBsProperty, value); }
        }

        public char FollowPriceType
        {
            get { return (char)this.GetValue(FollowPriceTypeProperty); }
            set { this.SetValue(FollowPriceTypeProperty, value); }
        }

        private static void EntrustBsChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var algoOrder = d as AlgoOrder;
            if (algoOrder != null)
            {
                algoOrder.OnDirectionChanged(e);
            }
        }

        private static void FollowPriceTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var algoOrder = d as AlgoOrder;
            if (algoOrder != null)
            {
                algoOrder.OnPriceTypeChanged(e);
            }
        }

        /// <summary>
        /// The event args are ignored; the current EntrustBs is read back from the property and
        /// given to whichever algorithm Algo names now.
        /// </summary>
        private void OnDirectionChanged(DependencyPropertyChangedEventArgs e)
        {
            IAlgoOrder algo = PublicDataService.GetInstance().GetAlgo(this.Algo);
            if (algo != null)
            {
                algo.SetDirection(this.EntrustBs);
            }
        }

        private void OnPriceTypeChanged(DependencyPropertyChangedEventArgs e)
        {
            IAlgoOrder algo = PublicDataService.GetInstance().GetAlgo(this.Algo);
            if (algo != null)
            {
                algo.SetPriceType(this.FollowPriceType);
            }
        }

        public RspQryHQSnapshot HQ
        {
            get { return (RspQryHQSnapshot)this.GetValue(HQProperty); }
            set { this.SetValue(HQProperty, value); }
        }

        private static void HQChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var algoOrder = d as AlgoOrder;
            if (algoOrder != null)
            {
                algoOrder.OnHQChanged(e);
            }
        }

        private void OnHQChanged(DependencyPropertyChangedEventArgs e)
        {
            IAlgoOrder algo = PublicDataService.GetInstance().GetAlgo(this.Algo);
            if (algo != null)
            {
                algo.SetHQ(this.HQ);
            }

        }

        public string Group
        {
            get { return (string)this.GetValue(GroupProperty); }
            set { this.SetValue(GroupProperty, value); }
        }

        private static void GroupChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var algoOrder = d as AlgoOrder;
            if (algoOrder != null)
            {
                algoOrder.SetItemSource(e);
            }
        }

        /// <summary>
        /// For Group "A,B" the list becomes the names of A, a null, the names of B, and a null, and
        /// the trailing null is then removed, so a null sits only between groups. Every group adds
        /// a null, so the count check always passes. A null new value leaves the menu unchanged.
        /// </summary>
        private void SetItemSource(DependencyPropertyChangedEventArgs e)
        {
            string newVal = e.NewValue as string;
            if (newVal != null)
            {
                string[] groups = newVal.Split(',');
                List<string> menus = new List<string>();
                foreach (string tempGroup in groups)
                {
                    menus.AddRange(PublicDataService.GetInstance().GetAlgoNamesByGroup(tempGroup));
                    menus.Add(null);
                }
                if (menus.Count >= 1)
                {
                    menus.RemoveAt(menus.Count - 1);
                }
                this.algoMenu.ItemsSource = menus;
            }
        }

        private void HsButton_Click(object sender, RoutedEventArgs e)
        {
            this.popCfg.IsOpen = true;
        }

        /// <summary>
        /// The menu is opened at the mouse pointer with a zero-sized placement rectangle, so a left
        /// click on the button brings it up.
        /// </summary>
        private void btnAlgo_Click(object sender, RoutedEventArgs e)
        {
            this.algoMenu.PlacementTarget = this.btnAlgo;
            this.algoMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
            this.algoMenu.PlacementRectangle = new Rect
            {
                Width = 0,
                Height = 0,
            };
            this.algoMenu.IsOpen = true;
        }

        private void btnAlgo_Initialized(object sender, EventArgs e)
        {
            // Clearing the context menu stops a right-click from opening anything; btnAlgo_Click
            // is the only way to open the algorithm menu.
            this.btnAlgo.ContextMenu = null;
        }

        private void tbtnEnable_Checked(object sender, RoutedEventArgs e)
        {
            this.SetValue(IsAlgoEnabledProperty, true);
            // A blue border marks the algorithm as enabled; the Unchecked handler turns it gray.
            this.bdAlgo.Background = new SolidColorBrush(Color.FromRgb(46, 129, 229));
        }

        private void tbtnEnable_Unchecked(object sender, RoutedEventArgs e)
        {
            this.SetValue(IsAlgoEnabledProperty, false);
            this.bdAlgo.Background = new SolidColorBrush(Color.FromRgb(128, 128, 128));
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            if (menu == null)
            {
                return;
            }

            // The button's label lives inside its control template, so it is found by name and
            // updated by hand.
            var tbAlgo = this.btnAlgo.Template.FindName("tbAlgo", this.btnAlgo) as TextBlock;
            tbAlgo.Text = menu.Header as string;

            // Setting Algo runs AlgoOrderChangedCallBack, which pushes the current HQ, direction
            // and price type to the newly chosen algorithm.
            this.SetValue(AlgoProperty, menu.Header);

            var order = PublicDataService.GetInstance().GetAlgo(menu.Header as string);
            if (order != null)
            {
                // The info button shows only when the algorithm has a Link, the same condition
                // btnInfo_Click checks before opening it.
                if (order.Link != null)
                {
                    this.btnInfo.Visibility = Visibility.Visible;
                }
                else
                {
                    this.btnInfo.Visibility = Visibility.Collapsed;
                }
                this.btnCfg.Visibility = Visibility.Visible;
                this.cfgContent.Content = order.Config;
                this.popCfg.IsOpen = true;
                // Checking the toggle raises tbtnEnable_Checked, which sets IsAlgoEnabled to true,
                // so choosing an algorithm also enables it.
                if (this.tbtnEnable.IsChecked != true)
                {
                    this.tbtnEnable.IsChecked = true;
                }
                this.ShowParams();

                INotifyPropertyChanged prop = order;
                if (prop != null)
                {
                    // Removing the handler before adding it keeps a repeated pick of the same
                    // algorithm from attaching it twice.
                    prop.PropertyChanged -= this.Notify_PropertyChanged;
                    prop.PropertyChanged += this.Notify_PropertyChanged;
                }
            }
            else
            {
                // Hidden keeps the config button's layout space, unlike the Collapsed info button.
                this.btnCfg.Visibility = Visibility.Hidden;
            }
        }

        private void Notify_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.ShowParams();
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            var order = PublicDataService.GetInstance().GetAlgo(this.Algo);
            if (order != null)
            {
                // The brief text is refreshed only if Reset raises PropertyChanged on the
                // algorithm, whose handler was attached when it was picked from the menu.
                order.Reset();
            }
        }

        public void ShowParams()
        {
            // If Algo names no known algorithm, the text is cleared to an empty string.
            var order = PublicDataService.GetInstance().GetAlgo(this.Algo);
            if (order != null)
            {
                this.tbParams.Text = order.Brief;
            }
            else
            {
                this.tbParams.Text = "";
            }
        }

        private void btnInfo_Click(object sender, RoutedEventArgs e)
        {
            var order = PublicDataService.GetInstance().GetAlgo(this.Algo);
            if (order != null && order.Link != null)
            {
                // The Link string is handed to Process.Start, which opens it through the shell.
                Process.Start(order.Link);
            }
        }
    }
}
