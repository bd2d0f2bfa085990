/*
 * WPF routed event arguments carrying an OptionGroupAccountType; the constructor only forwards the
 * event and source to RoutedEventArgs.
 */
using System.Windows;

namespace SELLAFEN
{
    public class AccountNeedEventArgs : RoutedEventArgs
    {
        public AccountNeedEventArgs(RoutedEvent routedEvent, object source) 
            : base(routedEvent, source)
        { 
        }

        /// <summary>
        /// Not set by the constructor, so it must be assigned after creation.
        /// </summary>
        public OptionGroupAccountType AccountType { get; set; }
    }
}
