/*
 * Sends a bank transfer request built from the selected bank account, the transfer type, the
 * selected currency, two decoded passwords and a remark. BankTransferVM is the DataContext, and
 * its LoadedCommand runs on every Loaded event, so the lists are queried again each time the
 * control re-enters the visual tree. After a request is handed to SureCommand, the password and
 * remark boxes are cleared.
 */
using System.Windows;
using System.Windows.Controls;


using HSUCF.WPF.Controls;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Common;
using Prironor.Plugin.Fund.ViewModel;
using Prironor.Log;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Fund.UCOptionView
{
    /// <summary>
    /// BankTransferView.xaml 的交互逻辑
    /// </summary>
    public partial class BankTransferView : UserControl, IUCPlugin
    {
        private BankTransferVM bankTransferVM;
        public BankTransferView()
        {
            InitializeComponent();


            bankTransferVM = new BankTransferVM();
            this.DataContext = bankTransferVM;
            // The lists (statements, transfers, currencies) are queried when the panel shows.
            Loaded += (s, e) => bankTransferVM.LoadedCommand.Execute(null);
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // With no bank account checked, the prompt is only passed to NLogger.LogBusiWarn and
            // nothing is sent.
            if (BankInfo.CheckedItem == null)
            {
                NLogger.LogBusiWarn(ResourceUtility.LoadString("IDS_InputPromptChkAccount") + "", "");
                return;
            }
            RspClientBankacctQry bankInfo = BankInfo.CheckedItem as RspClientBankacctQry;
            // Without a selected currency the request is not sent.
            MoneyType moneyInfo = MoneyType.CheckedItem as MoneyType;
            if (moneyInfo == null)
            {
                return;
            }
            // SureCommand relies on this order: bank number, transfer type text, currency type
            // number, fund password, bank password, remark.
            bankTransferVM.SureCommand.Execute(new string[]
            {
                bankInfo.BankNo,
                TransType.Text,
                moneyInfo.TypeNo.ToString(),
                HsSecureTextBox.Decode(txtFundPwd.Value),
                HsSecureTextBox.Decode(txtBankPwd.Value),
                //备注
                Ocure.Text
            });
            // The boxes are cleared as soon as the command has been executed, whatever its
            // outcome.
            refreshText();
        }
        /// <summary>
        /// Leaves the bank, currency and transfer type selections untouched so that a repeat
        /// transfer needs only fresh passwords.
        /// </summary>
        public void refreshText()
        {
            txtBankPwd.Clear();
            txtFundPwd.Clear();
            Ocure.Clear();
        }
        private void transType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void btnDel_Click(object sender, RoutedEventArgs e)
        {
        }
        public void UserChange(UserBase userBase)
        {

            bankTransferVM.BindUserBase = userBase;
        }
    }
}
