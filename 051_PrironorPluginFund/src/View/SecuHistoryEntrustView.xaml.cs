/*
 * Lets the user pick one of the fund-business user accounts and passes each pick to
 * SecuHistoryEntrust through UserChange. The window serves as its own data context, exposing the
 * account list and the current choice as notifying properties. The constructor loads the list from
 * ClientService and selects its first entry.
 */
namespace Prironor.Plugin.Fund.View
{
    using HSUCF.WPF.Controls;
    using Prironor.Business.Core.Services;
    using Prironor.DataModel.Common;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public partial class SecuHistoryEntrustView : HsWindow, INotifyPropertyChanged
    {
        private ObservableCollection<UserBase> _BindUserBases;
        private UserBase _BindUserBase;

        #region INotifyPropertyChanged成员

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is subscribed. The property setters call it on every
        /// assignment without comparing old and new values.
        /// </summary>
        public void NotifyPropertyChange(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        public SecuHistoryEntrustView()
        {
            InitializeComponent();
            // Bindings resolve against the window itself, so property changes reach them through
            // the PropertyChanged event declared here.
            this.DataContext = this;
            this.BindUserBases = new ObservableCollection<UserBase>();
            foreach (var userBase in ClientService.GetInstance().GetUserBasesByBusiType(BusiType.Fund))
            {
                this.BindUserBases.Add(userBase);
            }
            // Stays null if ClientService returns no fund accounts.
            this.BindUserBase = this.BindUserBases.FirstOrDefault();  
        }
        public ObservableCollection<UserBase> BindUserBases
        {
            get
            {
                return this._BindUserBases;
            }
            set
            {
                this._BindUserBases = value;
                this.NotifyPropertyChange("BindUserBases");
            }
        }

        public UserBase BindUserBase
        {
            get
            {
                return this._BindUserBase;
            }
            set
            {
                this._BindUserBase = value;
                this.NotifyPropertyChange("BindUserBase");
            }
        }

        private void StackPanel_Loaded(object sender, RoutedEventArgs e)
        {
            StackPanel sp = sender as StackPanel;
            if (sp != null)
            {
                // Gives the loaded panel the window as its data context so its bindings see
                // BindUserBases and BindUserBase. Senders of other types are skipped.
                sp.DataContext = this.DataContext;
            }
        }

        private void MTFundAccountCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Passes the current BindUserBase, which can be null when no accounts were loaded.
            this.SecuHistoryEntrust.UserChange(this.BindUserBase);
        }
    }
}
