/*
 * Reusable non-modal window that explains one of two fixed order terms. ShowMsg picks the text by
 * type, hands it to PromptMessageVM and shows the window. Closing only hides the window, so the
 * same instance can be shown again.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Prironor.Common;
using Prironor.Common.Public;
using Prironor.Common.Config;
using HSUCF.WPF.Controls;

namespace Prironor.CustomControls.Dialog
{
    /// <summary>
    /// PromptMessage.xaml 的交互逻辑
    /// </summary>
    public partial class PromptMessage : HsWindow
    {
        private PromptMessageVM vm;
        public string StrTitlebd = "备兑";
        public string StrTitleFok = "FOK指令";
        public  string sTrBd = "备兑开仓:\r\n指在拥有足额标的证券的基础上，在先行锁定该标的物的情况下，备兑卖出相应数量的认购期权合约。此时卖方以标的物作为抵押，而不用再缴纳现金保证金。\r\n\r\n\r\n备兑平仓\r\n指买入平仓对应的期权合约，对冲备兑卖出持仓（义务仓）。平仓后，释放出抵押标的物。";
        public  string sTrFok = "也称全部成交否则取消指令，是指所下委托单要么全部成交，如果市场不能满足交易者输入的数量，则立即取消。";
        public PromptMessage()
        {
            InitializeComponent();
            vm = new PromptMessageVM();
            this.DataContext = vm;

        }

        public void ShowMsg(string type, bool showNotTip = true)
        {
            // Nothing is shown while the view model's ShowAgain is true. Type "1" selects the
            // first title and text pair, and any other value selects the second.
            if (!vm.ShowAgain)
            {
                if (type == "1")
                {
                    vm.AddMsg(new NotificationPrompt("1", StrTitlebd, sTrBd
                    , showNotTip));
                }
                else
                {
                    vm.AddMsg(new NotificationPrompt("2", StrTitleFok, sTrFok
                , showNotTip));
                }
                this.Show();
            }
        }
        private void OkClick(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }


        private void HsWindow_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window object alive for later ShowMsg calls.
            e.Cancel = true;
            this.Hide();
        }
    }
}
