/*
 * Lets the user pick one of three radio buttons (rbOpen, rbClose, rbCloseToday) and keeps that
 * choice in the EntrustKp character property as '1', '2' or '4'. The property's change callback
 * checks the matching button, and rbKPChecked writes the checked button back into the property, so
 * the two stay in step whichever side changes first. IsSupportCloseToday shows or collapses
 * rbCloseToday, and OnApplyTemplate pushes both current values onto the buttons. Left and Right
 * arrow keys cycle the selection among the visible buttons, and focus entering the control is
 * passed on to the checked button.
 */
namespace Prironor.Plugin.Trade.UC
{
    using Prironor.Common.Extend;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// UCEntrustKp.xaml 的交互逻辑
    /// </summary>
    public partial class UCEntrustKp : UserControl
    {
        /// <summary>
        /// Defaults to '1'. WPF runs the change callback only when the value actually changes, so
        /// this default never reaches EntrustKpPropertyChanged; OnApplyTemplate applies it instead.
        /// </summary>
        public static readonly DependencyProperty EntrustKpProperty = DependencyProperty.Register("EntrustKp", typeof(char), typeof(UCEntrustKp),
            new PropertyMetadata('1', new PropertyChangedCallback(EntrustKpPropertyChanged)));


        /// <summary>
        /// Defaults to true, so rbCloseToday is visible. As with EntrustKp, the default does not
        /// fire the callback, so OnApplyTemplate sets the starting visibility.
        /// </summary>
        public static readonly DependencyProperty IsSupportCloseTodayProperty = DependencyProperty.Register("IsSupportCloseToday", typeof(bool), typeof(UCEntrustKp),
         new PropertyMetadata(true, new PropertyChangedCallback(IsSupportCloseTodayChanged)));

        public char EntrustKp
        {
            get { return (char)GetValue(EntrustKpProperty); }
            set
            {
                SetValue(EntrustKpProperty, value);
            }
        }

        /// <summary>
        /// EntrustKp变更事件
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        static void EntrustKpPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UCEntrustKp tc = d as UCEntrustKp;
            if (tc != null)
            {
                char value = (char)e.NewValue;
                // Maps each code to its button: '1' is rbOpen, '2' is rbClose and '4' is
                // rbCloseToday.
                switch (value)
                {
                    case '1':
                        // IsChecked is set only when the button is false or null, so a value that
                        // already matches the checked button leaves it untouched.
                        if (!tc.rbOpen.IsChecked.HasValue || !tc.rbOpen.IsChecked.Value)
                            tc.rbOpen.IsChecked = true;
                        break;
                    case '2':
                        if (!tc.rbClose.IsChecked.HasValue || !tc.rbClose.IsChecked.Value)
                            tc.rbClose.IsChecked = true;
                        break;
                    case '4':
                        if (!tc.rbCloseToday.IsChecked.HasValue || !tc.rbCloseToday.IsChecked.Value)
                            tc.rbCloseToday.IsChecked = true;
                        break;
                    // Any other code, e.g. '3' or '\0', clears all three buttons, so nothing shows
                    // as selected.
                    default:
                        tc.rbOpen.IsChecked = false;
                        tc.rbClose.IsChecked = false;
                        tc.rbCloseToday.IsChecked = false;
                        break;
                }
            }
        }

        /// <summary>
        /// 是否支持平今
        /// </summary>
        public bool IsSupportCloseToday
        {
            get { return (bool)GetValue(IsSupportCloseTodayProperty); }
            set
            {
                rbCloseToday.Visibility = IsSupportCloseToday ? Visibility.Visible : Visibility.Collapsed;
                SetValue(IsSupportCloseTodayProperty, value);
            }
        }

        /// <summary>
        /// IsSupportCloseToday变更事件
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        static void IsSupportCloseTodayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UCEntrustKp tc = d as UCEntrustKp;
            if (tc != null)
            {
                // Anything other than a boolean true collapses the button, so it takes no layout
                // space and the arrow-key handler skips it through IsVisible.
                if (e.NewValue is bool && (bool)e.NewValue)
                {
                    tc.rbCloseToday.Visibility = Visibility.Visible;
                }
                else
                {
                    tc.rbCloseToday.Visibility = Visibility.Collapsed;
                }
            }
        } 

        public UCEntrustKp()
        {
            InitializeComponent();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // There is no default case, so an unknown code leaves the buttons as they already are.
            switch (EntrustKp)
            {
                case '1':
                    rbOpen.IsChecked = true;
                    break;
                case '2':
                    rbClose.IsChecked = true;
                    break;
                case '4':
                    rbCloseToday.IsChecked = true;
                    break;
            }
            rbCloseToday.Visibility = IsSupportCloseToday ? Visibility.Visible : Visibility.Collapsed;
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handles only Left and Right with no Shift, Ctrl or Alt held; every other key keeps
            // its normal behaviour.
            if (Keyboard.Modifiers == ModifierKeys.None &&  (e.KeyStates == Keyboard.GetKeyStates(Key.Left) || e.KeyStates == Keyboard.GetKeyStates(Key.Right)))
            {
                // Arrows do nothing unless one of the three option buttons has focus.
                if (!rbOpen.IsFocused && !rbClose.IsFocused && !rbCloseToday.IsFocused)
                    return;

                // Left walks the ring Open → CloseToday → Close → Open. When rbCloseToday is
                // hidden, Left from rbOpen goes straight to rbClose.
                if (e.Key == Key.Left)
                {
                    if (rbOpen.IsChecked == true)
                    {
                        if (rbCloseToday.IsVisible)
                        {
                            rbCloseToday.IsChecked = true;
                            rbCloseToday.Focus();
                        }
                        else
                        {
                            rbClose.IsChecked = true;
                            rbClose.Focus();
                        }
                    }
                    else if (rbClose.IsChecked == true)
                    {
                        rbOpen.IsChecked = true;
                        rbOpen.Focus();
                    }
                    else if (rbCloseToday.IsChecked == true)
                    {
                        rbClose.IsChecked = true;
                        rbClose.Focus();
                    }
                }
                else if (e.Key == Key.Right)
                {
                    // Right walks the opposite way, Open → Close → CloseToday → Open. With
                    // rbCloseToday hidden, Right from rbClose wraps back to rbOpen.
                    if (rbOpen.IsChecked == true)
                    {
                        rbClose.IsChecked = true;
                        rbClose.Focus();
                    }
                    else if (rbClose.IsChecked == true)
                    {
                        if (rbCloseToday.IsVisible)
                        {
                            rbCloseToday.IsChecked = true;
                            rbCloseToday.Focus();
                        }
                        else
                        {
                            rbOpen.IsChecked = true;
                            rbOpen.Focus();
                        }
                    }
                    else if (rbCloseToday.IsChecked == true)
                    {
                        rbOpen.IsChecked = true;
                        rbOpen.Focus();
                    }
                }
                // The key is marked handled even when no button was checked, so the arrow press
                // does not go on to the buttons' own key handling or default directional
                // navigation.
                e.Handled = true;
            }
        }

        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // Tabbing into the control therefore lands on the current selection; if no button is
            // checked, focus stays where it arrived.
            if (rbOpen.IsChecked == true)
            {
                rbOpen.Focus();
            }
            else if (rbClose.IsChecked == true)
            {
                rbClose.Focus();
            }
            else if (rbCloseToday.IsChecked == true)
            {
                rbCloseToday.Focus();
            }
        }

        private void rbKPChecked(object sender, RoutedEventArgs e)
        {
            RadioButton button = sender as RadioButton;
            if (button != null)
            {
                // The code is taken from whichever button is now checked, not from the sender.
                // Writing EntrustKp runs EntrustKpPropertyChanged, whose guard finds that button
                // already checked and leaves it alone.
                if (rbOpen.IsChecked == true)
                    EntrustKp = '1';
                else if (rbClose.IsChecked == true)
                    EntrustKp = '2';
                else if (rbCloseToday.IsChecked == true)
                    EntrustKp = '4';

                //判断控件是否包含焦点
                if (IsKeyboardFocusWithin)
                {
                    button.Focus();
                }
                else
                {
                    //判断窗口是否包含焦点
                    UserControl win = this.GetVisualParent<UserControl>();
                    // When keyboard focus is outside this control, the sender is focused only if
                    // FocusManager reports this control as the focused element of the nearest
                    // enclosing UserControl that GetVisualParent finds.
                    if (win != null && FocusManager.GetFocusedElement(win) == this)
                    {
                        button.Focus();
                    }
                }
            }
        }
    }
}
