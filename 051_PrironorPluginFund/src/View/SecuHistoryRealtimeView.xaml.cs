/*
 * Runs a history window that is its own binding source and offers the accounts of business type
 * SOPT from the client service. The constructor fills that list and selects its first entry. After
 * that, each change in the account picker hands the selected account to the SecuHistory child
 * through its UserChange method. The property setters raise PropertyChanged so that bound controls
 * follow when the list or the selection is replaced.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Fund.View
{
    ///<summary>
    /// SecuHistoryRealtimeView.xaml 的交互逻辑
    ///</summary>
    public partial class SecuHistoryRealtimeView : HsWindow, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChange(string propertyName)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if(handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public SecuHistoryRealtimeView()
        {
            InitializeComponent();
            // The window binds to itself, so the properties below only reach the controls through
            // their change notifications.
            DataContext = this;
            BindUserBases = new ObservableCollection<UserBase>();
            // The list is filled item by item after it is created, so the collection's own change
            // events keep a bound picker current.
            foreach(UserBase item in ClientService.GetInstance().GetUserBasesByBusiType(BusiType.SOPT))
            {
                BindUserBases.Add(item);
            }
            // With no SOPT accounts the selection stays null.
            BindUserBase = BindUserBases.FirstOrDefault();
        }

        public ObservableCollection<UserBase> BindUserBases
        {
            get
            {
                return _BindUserBases;
            }
            set
            {
                _BindUserBases = value;
                NotifyPropertyChange(nameof(BindUserBases));
            }
        }
        private ObservableCollection<UserBase> _BindUserBases;

        public UserBase BindUserBase
        {
            get
            {
                return _BindUserBase;
            }
            set
            {
                _BindUserBase = value;
                NotifyPropertyChange(nameof(BindUserBase));
            }
        }
        private UserBase _BindUserBase;

        /// <summary>
        /// 设置父容器的数据
        /// </summary>
        private void StackPanelLoadedHandler(object sender, RoutedEventArgs e)
        {
            StackPanel stackPanel = sender as StackPanel;
            if (stackPanel != null)
            {
                // Without this the panel would keep whatever DataContext it inherited or was
                // given, rather than the window's bound properties.
                stackPanel.DataContext = DataContext; //传递父容器中数据
            }
        }
		
        /// <summary>
        /// 选择account重新指定account到子控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void accountSelect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The child receives whatever BindUserBase holds at this moment, which can be null
            // when the account list is empty.
            this.SecuHistory.UserChange(this.BindUserBase);
        }

    }
}
