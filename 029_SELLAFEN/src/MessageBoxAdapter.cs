/*
 * Implements IMessageBoxAdapter by passing each overload straight to the matching
 * System.Windows.MessageBox.Show call and returning its result, so code that depends on the
 * interface can show dialogs without calling MessageBox itself.
 */
namespace SELLAFEN
{
    public class MessageBoxAdapter:IMessageBoxAdapter
    {
        public System.Windows.MessageBoxResult Show(string messageBoxText)
        {
            return System.Windows.MessageBox.Show(messageBoxText);
        }
        public System.Windows.MessageBoxResult Show(string messageBoxText, string caption)
        {
            return System.Windows.MessageBox.Show(messageBoxText, caption);
        }
        public System.Windows.MessageBoxResult Show(string messageBoxText, string caption, System.Windows.MessageBoxButton button)
        {
            return System.Windows.MessageBox.Show(messageBoxText, caption, button);
        }
        /// <summary>
        /// Only this overload passes an icon; the others leave MessageBox's defaults for what they
        /// omit.
        /// </summary>
        public System.Windows.MessageBoxResult Show(string messageBoxText, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon)
        {
            return System.Windows.MessageBox.Show(messageBoxText, caption, button, icon);
        }
    }
}
