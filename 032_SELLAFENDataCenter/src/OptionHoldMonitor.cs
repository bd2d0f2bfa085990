/*
 * Shows an account's option holdings as a bindable list: SetAccount stores the account and reloads
 * at once, and OnLoaded, also reached through LoadedCommand, rebuilds the whole list from the
 * stored holdings.
 */
namespace SELLAFEN.DataCenter
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using HSUCF.WPF.Core;

    public class OptionHoldMonitor : Region
    {
        /// <summary>
        /// 通知实体集合
        /// </summary>
        public ObservableCollection<OptionHoldItem> HoldInfos
        {
            get { return GetValue(() => HoldInfos); }
            set { SetValue(() => HoldInfos, value); }
        }

        private Account account;

        public void SetAccount(Account account)
        {
            this.account = account;
            this.OnLoaded();
        }
        public ICommand LoadedCommand
        {
            get { return new RelayCommand(OnLoaded); }
        }

        public void OnLoaded()
        {
            try
            {
                // Each holding is cloned, so edits made on the shown items leave the shared data
                // unchanged; the list is replaced whole rather than edited in place.
                this.HoldInfos = new ObservableCollection<OptionHoldItem>(SELLAFENContext.EntrustData.GetOptionHoldInfos(this.account,null).Select(e => ArbitrageHelper.Clone<OptionHoldItem>(e)));
            }
            catch (Exception ex)
            {
                // A failure in the query or the cloning is logged and leaves an empty list.
                SELLAFENUserContext.Logger.LogException(ex);
                this.HoldInfos = new ObservableCollection<OptionHoldItem>();
            }
        }
    }
}
