// Stand-in for the HSUCF host framework: not served by any package registry.
using System.Windows;
using System.Windows.Controls;

namespace HSUCF.WPF.Controls
{
    /// <summary>A time-of-day input holding its time as text (TimeValue); the look comes from the application's style.</summary>
    public class HsTimePicker : Control
    {
        public static readonly DependencyProperty TimeValueProperty = DependencyProperty.Register(
            nameof(TimeValue), typeof(string), typeof(HsTimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((HsTimePicker)d).RaiseEvent(new RoutedEventArgs(ValueChangedEvent, d))));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(ValueChanged), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HsTimePicker));

        public string TimeValue
        {
            get { return (string)GetValue(TimeValueProperty); }
            set { SetValue(TimeValueProperty, value); }
        }

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }
    }
}
