/*
 * Backs a confirmation dialog. It stores a message and an IsConfirm flag through the inherited
 * change-notifying GetValue/SetValue storage. Its cancel command closes the dialog by setting the
 * inherited DialogResult to false.
 */
using HSUCF.WPF.Core;
using System.Windows.Input;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    /// 确认弹窗
    /// </summary>
    public class OAConfirm : Editor
    {
        /// <summary>
        /// 弹窗消息
        /// </summary>
        public string ConfirmInfo
        {
            get
            {
                return base.GetValue(() => ConfirmInfo);
            }
            set
            {
                base.SetValue(() => ConfirmInfo, value);
            }
        }



        public bool IsConfirm
        {
            get
            {
                return base.GetValue(() => IsConfirm);
            }
            set
            {
                base.SetValue(() => IsConfirm, value);
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                // Each read of this property builds a new RelayCommand, and each one wraps
                // CancelClick.
                return new RelayCommand(CancelClick);
            }
        }

        private void CancelClick()
        {
            this.DialogResult = false;
        }
    }
}
