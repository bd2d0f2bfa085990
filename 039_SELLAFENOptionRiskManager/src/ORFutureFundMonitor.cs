/*
 * Shows the funds of a futures group account in a WPF control and passes its risk ratio to an
 * optional risk monitor parameter. Subscribe stores an ID, registers the control with the event
 * aggregator under that ID and hooks the futures balance event. MsgHandle passes only messages
 * tagged with that ID to AccountChanged, which accepts futures group accounts and queries their
 * balance on a background task. The query result and pushed updates both go through
 * FutureBalance_FutuBalanceUpdate, which on the UI thread keeps a one-item FundList and computes
 * held over total balance. OnClosed detaches the balance event again.
 */
using SELLAFEN.DataCenter;
using HSUCF.Core.DB;
using HSUCF.WPF.Core;
using SELLAFEN.OptionRiskManager;
using System;
using System.Collections.ObjectModel;
using HSUCF.Log;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;

namespace SELLAFEN.OptionRiskManager
{
    public class ORFutureFundMonitor : Control, IHandle<Account>
    {
        /// <summary>
        /// Set only by AccountChanged and null until a futures group account arrives, so the update
        /// handler drops everything before that.
        /// </summary>
        private Account Account { get; set; }

        #region 依赖属性
        /// <summary>
        /// 基金
        /// </summary>
        public static readonly DependencyProperty FundListProperty = DependencyProperty.Register(nameof(FundList),
            typeof(ObservableCollection<FuturFundItem>), typeof(ORFutureFundMonitor),
            new PropertyMetadata(null));
        /// <summary>
        /// Stays null until the first accepted update, then holds exactly one item that is replaced
        /// in place on every later update.
        /// </summary>
        public ObservableCollection<FuturFundItem> FundList
        {
            get { return GetValue(FundListProperty) as ObservableCollection<FuturFundItem>; }
            set { SetValue(FundListProperty, value); }
        }
        #endregion

        #region 方法
        private void QueryFutureBalance()
        {
            // Runs on the worker thread started by AccountChanged; a null result leaves FundList
            // as it was.
            var result = SELLAFENContext.EntrustData.QueryFutureBalance(Account);
            if(result != null)
            {
                // The handler dispatches again itself; this outer Invoke makes the query thread
                // wait until the update has been applied.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    FutureBalance_FutuBalanceUpdate(result, Account);
                });
            }
        }
        #endregion
        #region 事件
        private void FutureBalance_FutuBalanceUpdate(FutureQryBalanceResponse response, Account account)
        {
            // Updates are ignored until a futures account has been selected, and updates for
            // any other account are ignored.
            if (Account == null || account?.AccountID != Account.AccountID) return;

            this.Dispatcher.Invoke(() =>
            {
                try
                {
                    if(FundList == null)
                    {
                        FundList = new ObservableCollection<FuturFundItem>();
                        // Placeholder so the index assignment below has a slot to replace.
                        FundList.Add(new FuturFundItem());
                    }
                    // Swaps in a new FuturFundItem built from the response, the derived type that
                    // carries RiskRatio, instead of editing the old item.
                    FundList[0] = ArbitrageHelper.AutoCopy<FutureQryBalanceResponse, FuturFundItem>(response);
                    // A total below 1e-8 (zero or negative) gives 0 instead of a division;
                    // otherwise e.g. HoldBanlance 300000 over TotalBalance 1000000 gives 0.3.
                    FundList[0].RiskRatio = FundList[0].TotalBalance < 1e-8 ? 0 : FundList[0].HoldBanlance / FundList[0].TotalBalance;
                    if (RiskRatioSet != null)
                    {
                        // Passed as a percentage, so a ratio of 0.3 is sent as 30.
                        RiskRatioSet.Update(FundList[0].RiskRatio * 100);
                    }
                }
                catch (Exception)
                {
                }
            });
        }
        #endregion

        #region  实现接口
        /// <summary>
        /// 统一事件通知函数
        /// </summary>
        /// <param name="account"></param>
        protected void AccountChanged(Account account)
        {

            // Accounts of any other type leave the current Account and FundList untouched.
            if (account.AccountType != OptionGroupAccountType.FuturesGroup)
            {
                return;
            }
            this.Account = account;
            //加载基金
            Task.Factory.StartNew(() =>
            {
                // Runs off the UI thread so the query does not block it; it reads Account, which
                // was assigned just before.
                QueryFutureBalance();
            });
        }
        /// <summary>
        /// 视图关闭时
        /// </summary>
        protected void OnClosed()
        {
            SELLAFENContext.EntrustData.FutuBalanceUpdate -= FutureBalance_FutuBalanceUpdate;
        }
        private string ReceivedId { get; set; }

        public void Subscribe(string ID)
        {
            ReceivedId = ID;
            // Removing the aggregator subscription and the event handler before adding them keeps
            // repeated Subscribe calls from registering twice.
            UcfContext.EventAggregator.Unsubscribe(this);
            UcfContext.EventAggregator.Subscribe(this, ID);
            SELLAFENContext.EntrustData.FutuBalanceUpdate -= FutureBalance_FutuBalanceUpdate;
            SELLAFENContext.EntrustData.FutuBalanceUpdate += FutureBalance_FutuBalanceUpdate;

        }

        /// <summary>
        /// 监听ID时所接收到的值进入本函数处理，此时ReceivedId等于ID
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(Account value, string srcHandleID = null)
        {
            // Messages from any other source are dropped; before Subscribe, ReceivedId is null, so
            // only untagged messages get through.
            if (srcHandleID != ReceivedId)
            {
                return;
            }
            AccountChanged(value);
        }
        #endregion

        #region 风险度设置
        /// <summary>
        /// 风险度设置
        /// </summary>
        public static readonly DependencyProperty RiskRatioSetProperty = DependencyProperty.Register(nameof(RiskRatioSet),
           typeof(ORRiskMonitorParamBase<double>), typeof(ORFutureFundMonitor), new PropertyMetadata(null));
        public ORRiskMonitorParamBase<double> RiskRatioSet
        {
            get => (ORRiskMonitorParamBase<double>)GetValue(RiskRatioSetProperty);
            set
            {
                // Marshals onto this control's dispatcher so the property can be assigned from a
                // worker thread.
                this.Dispatcher.Invoke(() =>
                {
                    SetValue(RiskRatioSetProperty, value);
                });
            }
        }
        #endregion
        #region 构造函数
        static ORFutureFundMonitor()
        {

            // Makes WPF look up the default style keyed by this control's own type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ORFutureFundMonitor),
            new FrameworkPropertyMetadata(typeof(ORFutureFundMonitor)));
        }

        public ORFutureFundMonitor()
        {
        }
        #endregion
    }

    /// <summary>
    /// Balance response extended with the RiskRatio computed by the monitor above.
    /// </summary>
    public class FuturFundItem : FutureQryBalanceResponse
    {
        /// <summary>
        /// 风险度
        /// </summary>
        public double RiskRatio
        {
            get { return GetValue<double>(() => RiskRatio); }
            set { SetValue<double>(() => RiskRatio, value); }
        }

        public FuturFundItem()
        {
        }
    }
}
