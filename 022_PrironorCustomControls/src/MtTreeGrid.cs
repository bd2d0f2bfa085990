using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.CustomControls
{
    /// <summary>
    /// A key pressed in an <see cref="MtTreeGrid"/>: the key and the device it came from.
    /// </summary>
    public class MTTreeGridInputEventArgs : RoutedEventArgs
    {
        public MTTreeGridInputEventArgs(RoutedEvent routedEvent, object source, Key key, InputDevice device)
            : base(routedEvent, source)
        {
            Key = key;
            Device = device;
        }

        public Key Key { get; private set; }

        public InputDevice Device { get; private set; }
    }

    /// <summary>
    /// The rows of a quote page as a list with columns (a ListView; its View holds the GridView columns).
    /// Every key pressed in it is reported first through MtTreeGridInputHandler (the caller deletes rows
    /// on Delete and moves them on Shift+Up/Down), then handled as usual.
    /// </summary>
    public class MtTreeGrid : ListView
    {
        public static readonly RoutedEvent MtTreeGridInputEvent =
            EventManager.RegisterRoutedEvent("MtTreeGridInputHandler", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(MtTreeGrid));

        public event RoutedEventHandler MtTreeGridInputHandler
        {
            add { AddHandler(MtTreeGridInputEvent, value); }
            remove { RemoveHandler(MtTreeGridInputEvent, value); }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            var args = new MTTreeGridInputEventArgs(MtTreeGridInputEvent, this, e.Key, e.Device);
            RaiseEvent(args);
            if (args.Handled)
            {
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
    }
}
