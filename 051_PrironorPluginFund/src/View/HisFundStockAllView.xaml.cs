/*
 * Lets the user pick one of the fund-business user accounts and passes each pick to
 * HisFundStockAll through UserChange. The window is its own data context, so bindings read
 * BindUserBases and BindUserBase from it. The constructor fills the list from ClientService and
 * preselects the first entry.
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

    public partial class HisFundStockAllView : HsWindow, INotifyPropertyChanged
    {
        private ObservableCollection<UserBase> _BindUserBases;
        private UserBase _BindUserBase;

        #region INotifyPropertyChanged成员

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached. The setters below call it on
        /// every assignment, even when the value is unchanged.
        /// </summary>
        public void NotifyPropertyChange(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        public HisFundStockAllView()
        {
            InitializeComponent();
            // Bindings resolve against the window itself, which is why the window implements
            // INotifyPropertyChanged.
            this.DataContext = this;
            this.BindUserBases = new ObservableCollection<UserBase>();
            foreach (var userBase in ClientService.GetInstance().GetUserBasesByBusiType(BusiType.Fund))
            {
                this.BindUserBases.Add(userBase);
            }
            // FirstOrDefault leaves the selection null when the service returns no accounts.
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
                // Copies the window's data context onto the panel that raised Loaded, so the
                // panel's bindings resolve against this window. A sender that is not a StackPanel
                // is ignored.
                sp.DataContext = this.DataContext;
            }
        }

        private void MTFundAccountCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Forwards whatever account BindUserBase holds at this moment, which is null when the
            // list is empty.
            this.HisFundStockAll.UserChange(this.BindUserBase);
        }
    }
}
