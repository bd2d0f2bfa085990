/*
 * Acts as a split button: a main button raises the control's bubbling Click routed event, and a
 * second button opens a menu listing ItemsSource at the mouse pointer. Picking a menu item checks
 * it, unchecks the one picked before, and stores its header in SelectedItem. The SelectedItem
 * change callback then raises SelectionChanged. DefaultText and Text both write into the same
 * btnOrder content, so whichever was set last is what the button shows. Setting SelectedItem to
 * null puts DefaultText back on the button.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// combobutton.xaml 的交互逻辑
    /// </summary>
    public partial class ComboButton : UserControl
    {
        #region 依赖属性
        public string DefaultText
        {
            get { return (string)GetValue(DefaultTextProperty); }
            set { SetValue(DefaultTextProperty, value); }
        }

        public static readonly DependencyProperty DefaultTextProperty =
            DependencyProperty.Register("DefaultText", typeof(string), typeof(ComboButton), new PropertyMetadata(string.Empty, OnDefautTextChanged));

        /// <summary>
        /// Overwrites btnOrder's content even when Text was set earlier; a null new value is
        /// ignored and the previous content stays.
        /// </summary>
        private static void OnDefautTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as ComboButton;
            if (obj != null && e.NewValue != null)
            {
                obj.btnOrder.Content = e.NewValue as string;
            }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(ComboButton), new PropertyMetadata(string.Empty, onTextChangedCallback));

        /// <summary>
        /// Shares btnOrder.Content with DefaultText, so setting DefaultText after Text replaces the
        /// shown text.
        /// </summary>
        private static void onTextChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as ComboButton;
            if (obj != null && e.NewValue != null)
            {
                obj.btnOrder.Content = e.NewValue as string;
            }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ComboButton), new PropertyMetadata(null, onItemsSouceChanged));

        /// <summary>
        /// A null new value is skipped, so clearing ItemsSource leaves the menu holding the old
        /// items.
        /// </summary>
        private static void onItemsSouceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as ComboButton;
            if (obj != null && e.NewValue != null)
            {
                IEnumerable source = e.NewValue as IEnumerable;
                obj.orderMenu.ItemsSource = source;
            }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(ComboButton), new PropertyMetadata(null, onSelectedItemChanged));

        /// <summary>
        /// SelectionChanged fires with null event args on every change, including a reset to null.
        /// A non-null selection does not relabel the button; only null restores DefaultText.
        /// </summary>
        private static void onSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as ComboButton;
            if (obj != null)
            {
                obj.SelectionChanged?.Invoke(obj, null);
                if (e.NewValue == null)
                {
                    obj.btnOrder.Content = obj.DefaultText;
                }
            }
        }
        #endregion

        #region 路由事件
        /// <summary>
        /// A plain CLR event, not routed, so only direct subscribers on this control receive it.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged;//选中项目改变事件

        /// <summary>
        /// Bubble strategy lets parent elements handle Click through ClickEvent without a direct
        /// subscription.
        /// </summary>
        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ComboButton));

        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }
        #endregion

        #region 内部变量
        /// <summary>
        /// Kept so the previous item can be unchecked, which leaves at most one item checked
        /// through this handler.
        /// </summary>
        private MenuItem _currentMenuItem;//当前选中的菜单项
        #endregion

        #region 构造函数
        public ComboButton()
        {
            InitializeComponent();
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// 功能按钮事件
        /// </summary>
        private void btnOrder_Click(object sender, RoutedEventArgs e)
        {
            //派发按钮事件
            RaiseEvent(new RoutedEventArgs(ComboButton.ClickEvent));
        }

        /// <summary>
        /// 用户下拉事件
        /// </summary>
        private void btnCombo_Click(object sender, RoutedEventArgs e)
        {
            orderMenu.PlacementTarget = this.btnCombo;
            orderMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
            // With MousePoint placement, a zero-size rectangle opens the menu right at the cursor.
            orderMenu.PlacementRectangle = new Rect() { Width = 0, Height = 0 };
            orderMenu.IsOpen = true;
        }

        /// <summary>
        /// 选中菜单项目事件
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item == null)
            {
                return;
            }

            if (_currentMenuItem != null)
            {
                _currentMenuItem.IsChecked = false;
            }
            item.IsChecked = true;
            _currentMenuItem = item;

            // Setting the same header again does not change the value, so neither the callback nor
            // SelectionChanged runs.
            SetValue(SelectedItemProperty, item.Header);
        }
        #endregion


    }
}
