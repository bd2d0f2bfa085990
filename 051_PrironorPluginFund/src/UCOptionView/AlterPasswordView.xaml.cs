/*
 * Lets the user change a password by checking three secure text boxes and then passing the decoded
 * old and new passwords to the view model's ModPwdCommand. The result comes back separately
 * through ClientService's RspClientPwdModNotify event, which this view subscribes to when it is
 * built. Validation problems appear inline in msg, and the outcome of the change appears in a
 * message box. The flags set in the constructor select the trade password and not the fund
 * password.
 */
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Fund.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Fund.UCOptionView
{
    /// <summary>
    /// AlterPasswordView.xaml 的交互逻辑
    /// </summary>
    public partial class AlterPasswordView : UserControl, IUCPlugin
    {
        ModPasswordVM modPasswordVm;
        public AlterPasswordView()
        {
            
            modPasswordVm = new ModPasswordVM();
            InitializeComponent();
            this.DataContext = modPasswordVm;
            modPasswordVm.IsTradePasswd = true;
            modPasswordVm.IsFundPasswd = false;
            // The handler can be raised on any thread, so RspClientPwdModRecv marshals its UI work
            // through the dispatcher.
            ClientService.GetInstance().RspClientPwdModNotify += new Action<RspClientPwdMod>(RspClientPwdModRecv);
        }
        public void RspClientPwdModRecv(RspClientPwdMod value)
        {
            // A null notification is ignored and leaves msg as it is.
            if (value == null)
            {
                
                return;
            }

            // Invoke blocks the raising thread until the UI update finishes, because msg and the
            // message boxes must be touched on the UI thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Clears any validation prompt left over from btnOk_Click before the result is
                // shown.
                this.msg.Content = string.Empty;
                // A nonzero ErrorNo is treated as failure and its ErrorInfo is shown. Zero falls
                // through to the success message.
                if (value.ErrorNo != 0)
                {
                    HsMessageBox.Show(value.ErrorInfo, ResourceUtility.LoadString("IDS_MSG_MESSAGEBOX"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("IDS_ChangePwSucces"), ResourceUtility.LoadString("IDS_MSG_MESSAGEBOX"));
            }));
           

        }
        private void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            // Only the three boxes are cleared; an inline prompt in msg stays visible.
            txtOldPwd.Text = string.Empty;
            txtNewPwd.Text = string.Empty;
            txtRePwd.Text = string.Empty;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            string m_errorMsg = string.Empty;
            // Checks run in order, and the first failure sets msg, focuses the box at fault and
            // returns without sending.
            if (string.IsNullOrEmpty(txtOldPwd.Value))
            {
                msg.Content = ResourceUtility.LoadString("IDS_PromptOldPassword");
                txtOldPwd.Focus();
                return;
            }
            else if (string.IsNullOrEmpty(txtNewPwd.Value))
            {
                msg.Content = ResourceUtility.LoadString("IDS_PromptNewPassword");
                txtNewPwd.Focus();
                return;
            }
            else if (string.IsNullOrEmpty(txtRePwd.Value))
            {
                msg.Content = ResourceUtility.LoadString("IDS_PromptConfirmPassword");
                txtRePwd.Focus();
                return;
            }
            else if (HsSecureTextBox.Decode(txtNewPwd.Value) != HsSecureTextBox.Decode(txtRePwd.Value))
            {
                //Please confirm your new password. And then confirm it again.
                msg.Content = ResourceUtility.LoadString("IDS_ErrConfirmPassword");
                // Both new-password boxes are emptied so the pair is typed again from scratch.
                txtNewPwd.Clear();
                txtRePwd.Clear();
                txtRePwd.Focus();
                return;
            }
            else if (HsSecureTextBox.Decode(txtOldPwd.Value) == HsSecureTextBox.Decode(txtNewPwd.Value))
            {
                msg.Content = ResourceUtility.LoadString("IDS_ErrSamePassWd");
                txtNewPwd.Clear();
                txtRePwd.Clear();
                txtNewPwd.Focus();
                return;
            }
            // The command receives a two-item array ordered as old password, then new password.
            modPasswordVm.ModPwdCommand.Execute(new string[]{HsSecureTextBox.Decode(txtOldPwd.Value),
                    HsSecureTextBox.Decode(txtNewPwd.Value)});
        }

        public void UserChange(UserBase userBase)
        {

            modPasswordVm.DefaultUserBase = userBase;
        }
    }
}
