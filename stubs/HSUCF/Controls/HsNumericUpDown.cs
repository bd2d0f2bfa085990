// Stand-in for the HSUCF host framework: not served by any package registry.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace HSUCF.WPF.Controls
{
    /// <summary>Which of the step buttons are hidden.</summary>
    [Flags]
    public enum HideUpDownButtons
    {
        None = 0,
        Up = 1,
        Down = 2,
        Both = Up | Down,
        All = Both
    }

    public delegate void NumericUpDownChangedRoutedEventHandler(object sender, NumericUpDownChangedRoutedEventArgs e);

    /// <summary>A step about to be taken; Handled stops it.</summary>
    public class NumericUpDownChangedRoutedEventArgs : RoutedEventArgs
    {
        public NumericUpDownChangedRoutedEventArgs(RoutedEvent routedEvent, decimal interval) : base(routedEvent)
        {
            Interval = interval;
        }

        public decimal Interval { get; }
    }

    /// <summary>A numeric input: a nullable decimal Value kept within Minimum..Maximum; the look comes from the application's style.</summary>
    public class HsNumericUpDown : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(decimal?), typeof(HsNumericUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            nameof(Minimum), typeof(decimal), typeof(HsNumericUpDown),
            new PropertyMetadata(decimal.MinValue, (d, e) => d.CoerceValue(ValueProperty)));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            nameof(Maximum), typeof(decimal), typeof(HsNumericUpDown),
            new PropertyMetadata(decimal.MaxValue, (d, e) => d.CoerceValue(ValueProperty)));

        public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register(
            nameof(Interval), typeof(decimal), typeof(HsNumericUpDown), new PropertyMetadata(1m));

        public static readonly DependencyProperty HideUpDownButtonsProperty = DependencyProperty.Register(
            nameof(HideUpDownButtons), typeof(HideUpDownButtons), typeof(HsNumericUpDown),
            new PropertyMetadata(HideUpDownButtons.None, (d, e) => ((HsNumericUpDown)d).UpdateButtonVisibility()));

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            nameof(IsReadOnly), typeof(bool), typeof(HsNumericUpDown), new PropertyMetadata(false));

        public static readonly DependencyProperty StringFormatProperty = DependencyProperty.Register(
            nameof(StringFormat), typeof(string), typeof(HsNumericUpDown), new PropertyMetadata(null));

        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            nameof(CornerRadius), typeof(CornerRadius), typeof(HsNumericUpDown), new PropertyMetadata(default(CornerRadius)));

        public static readonly RoutedEvent ValueIncrementedEvent = EventManager.RegisterRoutedEvent(
            nameof(ValueIncremented), RoutingStrategy.Bubble, typeof(NumericUpDownChangedRoutedEventHandler), typeof(HsNumericUpDown));

        public static readonly RoutedEvent ValueDecrementedEvent = EventManager.RegisterRoutedEvent(
            nameof(ValueDecremented), RoutingStrategy.Bubble, typeof(NumericUpDownChangedRoutedEventHandler), typeof(HsNumericUpDown));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(ValueChanged), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<decimal?>), typeof(HsNumericUpDown));

        public decimal? Value
        {
            get { return (decimal?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public decimal Minimum
        {
            get { return (decimal)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public decimal Maximum
        {
            get { return (decimal)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public decimal Interval
        {
            get { return (decimal)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }

        public HideUpDownButtons HideUpDownButtons
        {
            get { return (HideUpDownButtons)GetValue(HideUpDownButtonsProperty); }
            set { SetValue(HideUpDownButtonsProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public string StringFormat
        {
            get { return (string)GetValue(StringFormatProperty); }
            set { SetValue(StringFormatProperty, value); }
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<decimal?> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        public event NumericUpDownChangedRoutedEventHandler ValueIncremented
        {
            add { AddHandler(ValueIncrementedEvent, value); }
            remove { RemoveHandler(ValueIncrementedEvent, value); }
        }

        public event NumericUpDownChangedRoutedEventHandler ValueDecremented
        {
            add { AddHandler(ValueDecrementedEvent, value); }
            remove { RemoveHandler(ValueDecrementedEvent, value); }
        }

        private ButtonBase _increaseButton;
        private ButtonBase _decreaseButton;

        /// <summary>Wires the template's PART_IncreaseButton and PART_DecreaseButton to the steps.</summary>
        public override void OnApplyTemplate()
        {
            if (_increaseButton != null)
                _increaseButton.Click -= OnIncreaseClick;
            if (_decreaseButton != null)
                _decreaseButton.Click -= OnDecreaseClick;
            base.OnApplyTemplate();
            _increaseButton = GetTemplateChild("PART_IncreaseButton") as ButtonBase;
            _decreaseButton = GetTemplateChild("PART_DecreaseButton") as ButtonBase;
            if (_increaseButton != null)
                _increaseButton.Click += OnIncreaseClick;
            if (_decreaseButton != null)
                _decreaseButton.Click += OnDecreaseClick;
            UpdateButtonVisibility();
        }

        /// <summary>Selects the text of the template's PART_TextBox edit box.</summary>
        public void SelectAll()
        {
            (GetTemplateChild("PART_TextBox") as TextBox)?.SelectAll();
        }

        private void UpdateButtonVisibility()
        {
            if (_increaseButton != null)
                _increaseButton.Visibility = (HideUpDownButtons & HideUpDownButtons.Up) != 0 ? Visibility.Collapsed : Visibility.Visible;
            if (_decreaseButton != null)
                _decreaseButton.Visibility = (HideUpDownButtons & HideUpDownButtons.Down) != 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        private void OnIncreaseClick(object sender, RoutedEventArgs e) => Step(ValueIncrementedEvent, Interval);

        private void OnDecreaseClick(object sender, RoutedEventArgs e) => Step(ValueDecrementedEvent, -Interval);

        private void Step(RoutedEvent routedEvent, decimal delta)
        {
            if (IsReadOnly)
                return;
            var args = new NumericUpDownChangedRoutedEventArgs(routedEvent, Math.Abs(delta));
            RaiseEvent(args);
            if (!args.Handled)
                Value = (Value ?? 0m) + delta;
        }

        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            var control = (HsNumericUpDown)d;
            var value = (decimal?)baseValue;
            if (value == null)
                return null;
            if (value < control.Minimum)
                return control.Minimum;
            if (value > control.Maximum)
                return control.Maximum;
            return value;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (HsNumericUpDown)d;
            control.RaiseEvent(new RoutedPropertyChangedEventArgs<decimal?>((decimal?)e.OldValue, (decimal?)e.NewValue, ValueChangedEvent));
        }
    }
}
