/*
 * Shows the users returned by ClientService for BusiType.做市 and keeps the selected one in
 * BindUserBase, which is handed to the window's queryQuote control whenever the selection changes.
 * The window is its own DataContext, so both properties raise PropertyChanged to refresh the UI,
 * and a button click calls queryQuote.CacnelAll.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.View
{
    using HSUCF.WPF.Controls;
    using Prironor.Business.Core.Services;

    /// <summary>
    /// QueryQuoteWin.xaml 的交互逻辑
    /// </summary>
    public partial class QueryQuoteWin : INotifyPropertyChanged
    {
        public QueryQuoteWin()
        {
            InitializeComponent();
            DataContext = this;
            Init();
        }

        /// <summary>
        /// The new modifier hides an inherited event of the same name; because this class lists
        /// INotifyPropertyChanged itself, bindings subscribe to this event.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 绑定的用户的集合
        /// </summary>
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

        /// <summary>
        /// 绑定当前的用户对象
        /// </summary>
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

        private void Init()
        {
            BindUserBases=new ObservableCollection<UserBase>();
            var allusers = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.做市);
            foreach (var user in allusers)
            {
                BindUserBases.Add(user);
            }
            // FirstOrDefault leaves BindUserBase null when the service returns no users, so the
            // selection handler can then pass null to UserChanged.
            BindUserBase=BindUserBases.FirstOrDefault();

        }

        private void FundAccounts_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Passes the bound BindUserBase rather than reading the selection from the event
            // arguments.
            queryQuote.UserChanged(BindUserBase);
        }

        private void AllCacnel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            queryQuote.CacnelAll();
        }

        private ObservableCollection<UserBase> _BindUserBases;
        private UserBase _BindUserBase;
    }
}
