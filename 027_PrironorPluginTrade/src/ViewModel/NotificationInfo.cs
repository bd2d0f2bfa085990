/*
 * Holds one notice's values, fixed when it is built, and derives the window title from them.
 */
namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// One client notice shown by NotifyMessageVM.
    /// </summary>
    public class NotificationInfo
    {
        public NotificationInfo(string datetime, string title, string msg, bool showNotTip, string fundAccount)
        {
            Datetime = datetime;
            Title = title;
            Msg = msg;
            ShowNotTip = showNotTip;
            FundAccount = fundAccount;
            // For example, an account "A1" becomes the title, while a null or empty account falls
            // back to the notice title.
            WindowTitle = string.IsNullOrEmpty(fundAccount) ? title : fundAccount;
        }

        public string Datetime { get; }
        public string Title { get; }
        public string Msg { get; }
        public bool ShowNotTip { get; }
        public string FundAccount { get; }
        public string WindowTitle { get; }
    }
}
