/*
 * Extends the HsNumericUpDown spin box. Each up or down step first turns an empty value into 0,
 * marks the step handled when it would cross Minimum or Maximum, then runs Command.
 * OnApplyTemplate finds the template's text box and repeat buttons, restyles the text box, and
 * binds the box and buttons to this control's corner radius, background and button visibility. The
 * text box handlers work around focus: a press on an unfocused box only focuses it, focusing
 * selects text per SelectMode and widens a percent format, and most text changes reselect.
 */
using HSUCF.WPF.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SELLAFEN.Common
{
    /// <summary>
    /// 滚动数量值
    /// </summary>
    public class FNumericUpDown : HsNumericUpDown
    {
        /// <summary>
        /// 滚动数量按下命令
        /// </summary>
        public static readonly DependencyProperty CommandProperty
            = DependencyProperty.Register("Command", typeof(ICommand), typeof(FNumericUpDown), new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Default is a square corner (0); OnApplyTemplate binds the text box's corner radius to
        /// it.
        /// </summary>
        public static readonly DependencyProperty TextBoxCornerRadiusProperty =
            DependencyProperty.Register("TextBoxCornerRadius", typeof(CornerRadius), typeof(FNumericUpDown), new FrameworkPropertyMetadata(new CornerRadius(0.0)));

        /// <summary>
        /// Default is Visible; both repeat buttons bind their Visibility to this value.
        /// </summary>
        public static readonly DependencyProperty ToggleButtonVisibilityProperty =
            DependencyProperty.Register("ToggleButtonVisibility", typeof(Visibility), typeof(FNumericUpDown), new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// 数字框上下按钮的可见性
        /// </summary>
        public Visibility ToggleButtonVisibility
        {
            get { return (Visibility)GetValue(ToggleButtonVisibilityProperty); }
            set { SetValue(ToggleButtonVisibilityProperty, value); }
        }

        public static readonly DependencyProperty SelectModeProperty =
            DependencyProperty.Register("SelectMode", typeof(SelectMode), typeof(FNumericUpDown), new FrameworkPropertyMetadata(SelectMode.All));

        /// <summary>
        /// Template parts are null until OnApplyTemplate finds them; the text box handlers use
        /// _textBox directly.
        /// </summary>
        private HsTextBox _textBox;
        private RepeatButton _increaseButton;
        private RepeatButton _decreaseButton;

        public FNumericUpDown()
        {
            this.ValueIncremented += FNumericUpDown_ValueIncremented;
            this.ValueDecremented += FNumericUpDown_ValueDecremented;
        }

        /// <summary>
        /// 数值伸缩值按下按钮值，按下减少一个伸缩值判断边界值，此时，为了解决最小值的情况，遂做特殊处理
        /// </summary>
        private void FNumericUpDown_ValueDecremented(object sender, NumericUpDownChangedRoutedEventArgs e)
        {
            // An empty value is written back as 0 before the arithmetic, so a step from an empty
            // box starts at 0.
            Value = Value.HasValue ? Value : 0;
            var v = Value - e.Interval;
            // With Value 1, Interval 5 and Minimum 0, v is -4, which is below Minimum, so the
            // event is marked handled; Command still runs below either way.
            if (v < Minimum)
                e.Handled = true;
            Command?.Execute(null);
        }

        /// <summary>
        /// 按下增加按钮，增加一个伸缩值
        /// </summary>
        private void FNumericUpDown_ValueIncremented(object sender, NumericUpDownChangedRoutedEventArgs e)
        {
            Value = Value.HasValue ? Value : 0;
            var v = Value + e.Interval;
            // With Value 9, Interval 5 and Maximum 10, v is 14, so the event is marked handled;
            // Command runs with a null parameter regardless.
            if (v > Maximum)
                e.Handled = true;
            Command?.Execute(null);
        }

        /// <summary>
        /// Command
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public CornerRadius TextBoxCornerRadius
        {
            get { return (CornerRadius)GetValue(TextBoxCornerRadiusProperty); }
            set { SetValue(TextBoxCornerRadiusProperty, value); }
        }

        /// <summary>
        /// 选择模式
        /// </summary>
        public SelectMode SelectMode
        {
            get { return (SelectMode)GetValue(SelectModeProperty); }
            set { SetValue(SelectModeProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            try
            {
                // The empty catch swallows exceptions anywhere in template setup, leaving the
                // control with whatever parts were set up before the failure.
                base.OnApplyTemplate();
                _textBox = this.GetTemplateChild("westWestTextBox") as HsTextBox;
                if (_textBox != null)
                {
                    // PreviewMouseDown is subscribed here so the first click into the unfocused
                    // box only gives it focus; GotFocus removes this handler and LostFocus adds it
                    // back.
                    _textBox.PreviewMouseDown += _textBox_PreviewMouseDown;
                    _textBox.GotFocus += _textBox_GotFocus;
                    _textBox.LostFocus += _textBox_LostFocus;
                    _textBox.TextChanged += _textBox_TextChanged;
                    _textBox.SetBinding(HsTextBox.BackgroundProperty, new System.Windows.Data.Binding("TextBoxBackground") { Source = this });
                    _textBox.BorderThickness = new Thickness(0);
                    _textBox.BorderShadowVisibility = false;
                    _textBox.Height = Height;
                    _textBox.VerticalContentAlignment = VerticalAlignment.Center;
                    var padding = _textBox.Padding;
                    padding.Bottom += 1;
                    _textBox.Padding = padding;
                    _textBox.SetBinding(HsNumericUpDown.CornerRadiusProperty, new System.Windows.Data.Binding("TextBoxCornerRadius") { Source = this });
                }
                _increaseButton = this.GetTemplateChild("PART_IncreaseButton") as RepeatButton;
                _decreaseButton = this.GetTemplateChild("PART_DecreaseButton") as RepeatButton;
                // Without both buttons, the visibility bindings below are skipped, but the text
                // box setup above stays in place.
                if (_increaseButton == null || _decreaseButton == null)
                    return;
                _increaseButton.SetBinding(RepeatButton.VisibilityProperty, new System.Windows.Data.Binding("ToggleButtonVisibility") { Source = this });
                _decreaseButton.SetBinding(RepeatButton.VisibilityProperty, new System.Windows.Data.Binding("ToggleButtonVisibility") { Source = this });
                if (ToggleButtonVisibility == Visibility.Collapsed)
                    _textBox.CornerRadius = CornerRadius;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 文本框值改变事件，如果输入的最后一位不是小数点或百分号，则选取该文本值
        /// </summary>
        private void _textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A text ending in '.' or '%' is left unselected, so typing "12." keeps the caret
            // after the point for the next digit.
            if (!_textBox.Text.EndsWith(".") && !_textBox.Text.EndsWith("%"))
            {
                SelectText(_textBox);
            }           
        }

        /// <summary>
        /// 文本框失去焦点事件，对位处理
        /// </summary>
        private void _textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            _textBox.PreviewMouseDown += _textBox_PreviewMouseDown;
        }

        /// <summary>
        /// 处理焦点捕获时不能获取焦点的问题
        /// </summary>
        private void _textBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Handling the press stops the default mouse handling from moving the caret or
            // clearing the selection that GotFocus makes.
            _textBox.Focus();
            e.Handled = true;
        }
        /// <summary>
        /// 文本框获得焦点事件，对位处理
        /// </summary>
        private void _textBox_GotFocus(object sender, RoutedEventArgs e)
        {
            #region 处理保留两位以上小数的情况
            // For "12.345%", s is "12.345" and the point sits at index 2, giving 3 decimals and
            // digit 5. The format becomes P5 while focused and P3 after focus leaves.
            if (_textBox.Text.Contains("."))
            {
                var s = _textBox.Text.Replace("%", "");
                var digit = s.IndexOf('.') == -1 ? 2 : s.Length - s.IndexOf('.') - 1 + 2;
                StringFormat = "P" + (digit).ToString();
                _textBox.LostFocus += (o, args) => StringFormat = "P" + (digit - 2).ToString();
            }
            #endregion
            SelectText(_textBox);
            // Once the box is focused, clicks reach it normally so the caret can be placed.
            _textBox.PreviewMouseDown -= _textBox_PreviewMouseDown;
        }

        /// <summary>
        /// 文本框选取文本
        /// </summary>
        private void SelectText(HsTextBox textBox)
        {
            if (textBox == null)
                return;
            // AfterDot selects the digits after the last point, as in "12.50" from index 3. A
            // point at index 0, a missing point or a point in last place selects everything. Modes
            // other than AfterDot and All select nothing.
            if (SelectMode == SelectMode.AfterDot)
            {
                var i = textBox.Text.LastIndexOf('.');
                if (i > 0 && i < textBox.Text.Length - 1)
                {
                    textBox.Select(i + 1, textBox.Text.Length - i);//选取小数点后的文本
                }
                else
                {
                    textBox.SelectAll();//选取全部
                }
            }
            else if (SelectMode == SelectMode.All)
            {
                textBox.SelectAll();
            }
        }
    }
}
