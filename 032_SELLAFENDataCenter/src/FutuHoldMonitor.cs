/*
 * Shows the futures positions of one account by fetching them, passing each through
 * ArbitrageHelper.Clone and putting the results in a new collection that replaces HoldInfos. A
 * load runs as soon as an account is set and again whenever LoadedCommand executes, each time for
 * the account last stored.
 */
using System.Collections.ObjectModel;
using System.Linq;
using HSUCF.WPF.Core;
using System.Windows.Input;
using SELLAFEN;

namespace SELLAFEN.DataCenter
{
    public class FutuHoldMonitor : Region
    {
        #region Properties

        public ObservableCollection<FutureHoldInfoQueryResponse> HoldInfos
        {
            get { return GetValue(() => HoldInfos); }
            set { SetValue(() => HoldInfos, value); }
        } 

        #endregion

        #region Fields
        
        private Account account; 
       
        #endregion 

        #region Commands

        /// <summary>
        /// load
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(OnLoaded);
            }
        }

        #endregion

        public void SetAccount(Account account)
        {

            this.account = account; 
            OnLoaded();
        }

        public void OnLoaded()
        { 
            try
            {
                // On any exception the list becomes empty instead of keeping its previous
                // contents.
                HoldInfos = new ObservableCollection<FutureHoldInfoQueryResponse>(SELLAFENContext.EntrustData.GetFutuHoldInfos(account).Select(e => ArbitrageHelper.Clone(e)));
            }
            catch
            {
                HoldInfos = new ObservableCollection<FutureHoldInfoQueryResponse>();
            }
        } 
    }
}
