// Stand-in for OxyPlot.Wpf (the WPF host of OxyPlot): not served by the package registry here.
using System.Windows;
using System.Windows.Input;

namespace OxyPlot.Wpf
{
    /// <summary>
    /// Turns WPF mouse arguments into OxyPlot ones.
    /// </summary>
    public static class MouseEventExtensions
    {
        /// <summary>
        /// The mouse position relative to the given element, with the keyboard modifiers held.
        /// </summary>
        public static OxyMouseEventArgs ToMouseEventArgs(this MouseEventArgs e, IInputElement relativeTo)
        {
            Point p = e.GetPosition(relativeTo);
            var modifiers = OxyModifierKeys.None;
            if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0)
            {
                modifiers |= OxyModifierKeys.Shift;
            }
            if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
            {
                modifiers |= OxyModifierKeys.Control;
            }
            if ((Keyboard.Modifiers & ModifierKeys.Alt) != 0)
            {
                modifiers |= OxyModifierKeys.Alt;
            }
            return new OxyMouseEventArgs { Position = new ScreenPoint(p.X, p.Y), ModifierKeys = modifiers };
        }
    }
}
