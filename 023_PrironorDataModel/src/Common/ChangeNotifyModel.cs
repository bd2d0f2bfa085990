/*
 * Defines the login phases, the kinds of client data change, a set of flags for finished data
 * loading, text-only station settings, and MultiInfo, a view model for choosing a server and
 * account. In MultiInfo, setting SvrConfig filters AccListSrc by server key into AccountList, then
 * selects the first match as DefaultAccount. AccListSrc must be assigned before a non-null server
 * is set.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.DataModel.Combine;

namespace Prironor.DataModel.Common
{
    public enum LoginFlag : int
    {
        LoginFlag_Login = 0,
        /// <summary>
        /// Takes the value 1 as the member that follows LoginFlag_Login.
        /// </summary>
        LoginFlag_Authenticate
    }

    public enum ClientAction : int
    {
        OrderChange = 0,
        /// <summary>
        /// TradeChange is 1 and HoldChange is 2, by implicit numbering.
        /// </summary>
        TradeChange,
        HoldChange
    }

    #region Client Init Flag For loading orders/trades/holds...

    /// <summary>
    /// Each flag starts false, and this class neither sets nor combines them.
    /// </summary>
    public class DataInitFinish
    {
        public bool IsSoptOrderFinish;
        public bool IsSoptTradeFinish;
        public bool IsSoptHoldFinish;

        public bool IsFutuTradeFinish;
        public bool IsFutuOrderFinish;
        public bool IsFutuHoldFinish;

        public bool IsSecuTradeFinish;
        public bool IsSecuOrderFinish;
        public bool IsSecuHoldFinish;

        public bool IsTradeCmdFinish;
        public bool IsCombInfoFinish { get; set; }
        public bool IsLoginFinsh { get; set; }
    }


    #endregion

    #region Client Station Config......

    /// <summary>
    /// Every setting is kept as a string, including numeric ones such as Port, and none is parsed
    /// or validated here.
    /// </summary>
    public class StationConfig
    {
        public string SafeLevel { get; set; }
        public string ClientId { get; set; }
        public string CommPwd { get; set; }
        public string Lang { get; set; }
        public string AutoReconnect { get; set; }
        public string AutoReconnectInterval { get; set; }
        public string AutoReconnectTimeout { get; set; }
        public string RecordMsg { get; set; }
        public string RecordMsgSize { get; set; }
        public string InitRecvBufSize { get; set; }
        public string InitSendBufSize { get; set; }
        public string SendQueueSize { get; set; }

        public string Ip { get; set; }
        public string Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    #endregion

    #region Server Config Model

    public class MultiInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// The constructor does not create this list, and the SvrConfig setter reads it without a
        /// null check.
        /// </summary>
        public ObservableCollection<CAccount> AccListSrc;
        public MultiInfo()
        {
            AccountList = new ObservableCollection<CAccount>();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// This setter and the others like it raise PropertyChanged even when the value is
        /// unchanged.
        /// </summary>
        public bool IsAccChecked { get { return _isAccChecked; } set { _isAccChecked = value; NotifyPropertyChange("IsAccChecked"); } }

        private ServerConfig _svrConfig;
        public ServerConfig SvrConfig
        {
            get
            {
                return _svrConfig;
            }
            set
            {
                // Assigning the value already held skips both the rebuild and the notification.
                if (value != _svrConfig)
                {
                    _svrConfig = value;
                    // The collection is refilled in place, so views bound to the same instance
                    // receive the Clear and Add notifications.
                    AccountList.Clear(); 
                    if (value != null)
                    {
                        foreach (var item in AccListSrc.Where(e => _svrConfig.ServerKey == e.ServerKey))
                        {
                            AccountList.Add(item);
                        }

                    }
                    // For example, with A (key 1), B (key 2) and C (key 1) in the source and
                    // server key 1, the list becomes A, C and the default is A. If nothing matches
                    // or the server is null, the default is null.
                    DefaultAccount = AccountList.FirstOrDefault();
                    NotifyPropertyChange("SvrConfig");
                }
            }
        }


        public ObservableCollection<ServerConfig> SvrConfigList { get; set; }
        public string InputAccount { get { return _inputAccount; } set { _inputAccount = value; NotifyPropertyChange("InputAccount"); } }
        public CAccount DefaultAccount { get { return _defaultAccount; } set { _defaultAccount = value; NotifyPropertyChange("DefaultAccount"); } }
        /// <summary>
        /// Assigning a new collection here raises no notification.
        /// </summary>
        public ObservableCollection<CAccount> AccountList { get; set; }
        public string AccPwd { get { return _accpwd; } set { _accpwd = value; NotifyPropertyChange("AccPwd"); } }
        public string Notice { get { return _notice; } set { _notice = value; NotifyPropertyChange("Notice"); } }


        private bool _isAccChecked;
        private string _inputAccount;
        private string _accpwd;
        private string _notice;

        private CAccount _defaultAccount;


        public ICommand AccDelete { get; set; }
    }

    #endregion
}
