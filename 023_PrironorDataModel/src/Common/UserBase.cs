/*
 * Account and session model for a logged-in user, bound in views and XML-serializable, including
 * as SubUserBase. Besides login and routing data, it derives two display strings, BusiName and
 * UserName, from the account ID, name, remark and business type. Setting Remark pushes both
 * strings so bound views update. It also keeps a de-duplicated list of fund accounts, and an
 * auto-reset event that one thread can wait on while another signals it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Threading;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Lets XmlSerializer write and read SubUserBase instances where UserBase is the declared type.
    /// </summary>
    [XmlInclude(typeof(SubUserBase))]
    public class UserBase : HSUCF.WPF.Core.ViewModelBase
    {

        public string OperatorNo { get; set; }
        /// <summary>
        /// Operator kinds, one letter each ('A': may approve instructions).
        /// </summary>
        public string OperatorKind { get; set; }
        /// <summary>
        /// 交易席位
        /// </summary>
        public string TraderID { get; set; }
        public string BrokerID { get; set; }
        public string AccountID { get; set; }
        public string AccountName { get; set; }
        //备注
        public string Remark
        {
            get { return GetValue(() => Remark); }
            set
            {
                SetValue(() => Remark, value);
                // Assigning the recomputed names raises the BusiName and UserName notifications
                // when they differ from the cached values.
                BusiName = GetBusiName();
                UserName = GetUserName();
            }
        }
        public char AccountStatus { get; set; }
        public string Password { get; set; }
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 前置地址
        /// </summary>
        public string FrontAddress { get; set; }
        /// <summary>
        /// 系统状态
        /// </summary>
        public char SysStatus { get; set; }
        /// <summary>
        /// 子系统
        /// </summary>
        public int SubsysId { get; set; }
        /// <summary>
        /// 操作营业部
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 营业部
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 资产性质, 沪交所使用
        /// </summary>
        public char AssetProp { get; set; }
        /// <summary>
        /// 操作员类型
        /// </summary>
        public char RoleType { get; set; }

        public int InitDate { get; set; }

        public int CurrTime { get; set; }

        public int LastDate { get; set; }
        /// <summary>
        /// 用户信物
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionID { get; set; }
        public string MaxOrderRef { get; set; }
        /// <summary>
        /// 中心地址
        /// </summary>
        public string ServiceConfigIP { get; set; }
        /// <summary>
        /// 业务类型(Bic)
        /// </summary>
        public BusiType BusiType { get; set; }
        /// <summary>
        /// 系统类型(Sic)
        /// </summary>
        public SystemType SysType { get; set; }
        /// <summary>
        /// 用户动作
        /// </summary>
        public SysAction SysAction { get; set; }
        protected string busiName;
        /// <summary>
        /// The getter always recomputes through GetBusiName; busiName holds only the last assigned
        /// value and decides whether a notification is raised.
        /// </summary>
        public string BusiName
        {
            get { return GetBusiName(); }
            set
            {
                if (busiName != value)
                {
                    busiName = value;
                    OnPropertyChanged("BusiName");
                }
            }
        }
        protected string userName;
        public string UserName
        {
            // Like BusiName, always recomputed; userName only gates the notification.
            get { return GetUserName(); }
            set
            {
                if (userName != value)
                {
                    userName = value;
                    OnPropertyChanged("UserName");
                }
            }
        }
        /// <summary>
        /// 用户状态
        /// </summary>
        public UserStatus Stauts { get; set; }

        public char AccessPlatType { get; set; }
        public bool TabconfirmFlag { get; set; }
        public bool IsCheck { get { return GetValue(() => IsCheck); } set { SetValue(() => IsCheck, value); } }
        public bool IsTradeCalc { get; set; }
        public UserCalcMode CalcMode { get; set; }
        public string ServerKey { get; set; }
        public string ServerMapKey { get; set; }
        /// <summary>
        /// Account ID and server key joined without a separator, e.g. "100" and "S1" give "100S1".
        /// </summary>
        public string ApiMapKey
        {
            get { return AccountID + ServerKey; }
        }
        public char InputContent { get; set; }
        public char PasswordType { get; set; }
        public int SysnodeId { get; set; }
        public bool IsServerChanged { get; set; }

        /// <summary>
        /// Fund accounts added through SetFundAccountInfo, kept free of duplicates.
        /// </summary>
        List<string> fundAccountList = new List<string>();
        /// <summary>
        /// Starts unsignalled. Being auto-reset, one SetEvent releases a single WaitEvent, and a
        /// SetEvent with no waiter is remembered for the next wait.
        /// </summary>
        AutoResetEvent waitEvent = new AutoResetEvent(false);
        public UserBase()
        {
            SysAction = SysAction.Default;
            IsServerChanged = false;
        }

        public void SetFundAccountInfo(string fundAccount)
        {
            // Ordinal string equality, so adding the same account twice keeps one entry.
            if (fundAccountList.FirstOrDefault(x => x == fundAccount) == null)
            {
                fundAccountList.Add(fundAccount);
            }
        }

        public System.Collections.Generic.List<string> GetFundAccountInfo()
        {
            // Returns the live list, so a caller's changes affect this user's list.
            return fundAccountList;
        }

        public bool IsOverSeaAccount()
        {
            // Asset property 'E' marks an overseas account.
            return AssetProp == 'E';
        }

        public void WaitEvent(int millisecondsTimeout)
        {
            // Returns after the signal or the timeout without reporting which one happened.
            waitEvent.WaitOne(millisecondsTimeout);
        }

        public void SetEvent()
        {
            waitEvent.Set();
        }

        public virtual string GetBusiName()
        {
            // A blank remark falls back to the account name. For futures, securities and options,
            // a localized label prefixes the ID, e.g. futures account 100 named N gives "<futures
            // label> 100(N)"; other types give "100(N)".
            string rmk = string.IsNullOrWhiteSpace(Remark) ? AccountName : Remark;
            if (BusiType.BusiFutu == this.BusiType)
            {
                return string.Format("{0} {1}({2})", ResourceHelper.LoadString("strBussAcctFuture"), AccountID, rmk);
            }
            else if (BusiType.BusiSecu == this.BusiType)
            {
                return string.Format("{0} {1}({2})", ResourceHelper.LoadString("strBussAcctSecurity"), AccountID, rmk);
            }
            else if (BusiType.BusiSopt == this.BusiType)
            {
                return string.Format("{0} {1}({2})", ResourceHelper.LoadString("strBussAcctOption"), AccountID, rmk);
            }
            else
            {
                return string.Format("{0}({1})", AccountID, rmk);
            }
        }
        private string GetUserName()
        {
            // Uses IsNullOrEmpty, so a whitespace-only remark is returned here as the user name,
            // while GetBusiName treats it as blank.
            if (!string.IsNullOrEmpty(Remark))
            {
                return Remark;
            }
            else
            {
                return AccountName;
            }
        }
    }
}
