/*
 * Confirmation editor that keeps a message text and a confirm flag in the Editor base's value
 * store, and offers a cancel command that sets the dialog result to false.
 */
using HSUCF.WPF.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SELLAFEN.OptionCombTrade
{
    public class OTConfirm : Editor
    {
        public string ConfirmInfo
        {
            get
            {
                return this.GetValue(() => this.ConfirmInfo);
            }
            set
            {
                this.SetValue(() => this.ConfirmInfo, value);
            }
        }

        public bool IsConfirm
        {
            get
            {
                return this.GetValue(() => this.IsConfirm);
            }
            set
            {
                this.SetValue(() => this.IsConfirm, value);
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                // Each read of this property builds a new RelayCommand, and its action writes
                // false to the inherited DialogResult.
                return new RelayCommand(() =>
                    {
                        base.DialogResult = false;
                    });
            }
        }
    }
}
