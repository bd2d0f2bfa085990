using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Plugin.Exercise.View;
using Trading.LockVolume;

namespace Prironor.Plugin.Exercise.UCOptionView
{
    public partial class CoveredView : UserControl, IUCPlugin
    {
        LockViewModel Model;

        public CoveredView()
        {
            InitializeComponent();
            this.Model = new LockViewModel();
            this.DataContext = this.Model;
        }

        /// <summary>
        /// 点击锁券
        /// </summary>
        private void btnLock_Click(object sender, RoutedEventArgs e)
        {
            var win = new CoveredShort(this.Model.BindUserBase);
            win.Owner = Common.Public.PBoxContext.MainWindow;
            win.Show();
            // Each click adds another handler to the main window, so every lock window opened
            // stays tied to the main window's lifetime; Close errors are swallowed because the
            // window may already be closed.
            Common.Public.PBoxContext.MainWindow.Closing += (wobj, args) =>
            {
                try { win.Close(); }
                catch { }
            };
        }

        /// <summary>
        /// 证券代码失去焦点处理程序
        /// </summary>
        private void StockCode_LostFocus(object sender, RoutedEventArgs e)
        {
            HsTextBox txtStockCode = sender as HsTextBox;
            // An empty code sends no lock-volume request.
            if (txtStockCode == null || txtStockCode.Text == null || txtStockCode.Text == "")
            {
                return;
            }
            this.Model.RequestLockVolumes(txtStockCode.Text);
        }

        /// <summary>
        /// 用户改变处理程序
        /// </summary>
        /// <param name="userBase"></param>
        public void UserChange(UserBase userBase)
        {
            // Lock windows opened later receive this user; windows already open keep the user they
            // were created with. The panel then shows and queries the new account's rows.
            this.Model.BindUserBase = userBase;
            this.Model.SwitchFundAccountCommand.Execute(null);
        }
    }
}
