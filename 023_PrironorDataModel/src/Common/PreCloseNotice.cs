/*
 * Groups a key, caption, message text and WPF button choice as public fields.
 */
using System.Windows;

namespace Prironor.DataModel.Common
{
    public class PreCloseNotice
    {
        public string PrimaryKey;

        public string Caption;
        public string Message;
        public MessageBoxButton MsgBtn;
    }
}
