/*
 * Shows the funds of a stock option group account in a WPF control and passes its real risk degree
 * to an optional risk monitor parameter. Subscribe stores an ID, registers the control with the
 * event aggregator and hooks the option balance event. MsgHandle passes messages whose source ID
 * equals the stored ID to AccountChanged, which accepts option group accounts and queries their
 * balance on a background task. The query result and pushed updates both reach
 * AssetInfo_AssetUpdate, which on the UI thread keeps a one-item FundList and forwards the risk
 * degree. OnClosed detaches the balance event.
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
    public class ORStockOptionFundMonitor : Control, IHandle<Account>
    {
      
        /// <summary>
        /// Set only by AccountChanged and null until an option group account arrives, so the update
        /// handler drops everything before that.
        /// </summary>
        private Account Account { get; set; }
        #region 依赖属性
        /// <summary>
        /// 资金
        /// </summary>
        public static readonly DependencyProperty FundListProperty = DependencyProperty.Register(nameof(FundList),
            typeof(ObservableCollection<OptionAssetItem>), typeof(ORStockOptionFundMonitor),
            new PropertyMetadata(null));
        /// <summary>
        /// Stays null until the first accepted update, then holds exactly one item that each later
        /// update replaces.
        /// </summary>
        public ObservableCollection<OptionAssetItem> FundList
        {
            get { return GetValue(FundListProperty) as ObservableCollection<OptionAssetItem>; }
            set { SetValue(FundListProperty, value); }
        }
        #endregion

        #region 方法
        private void QueryAssetInfo()
        {
            // Runs on the worker thread started by AccountChanged; a null result leaves FundList
            // as it was.
            var result = SELLAFENContext.EntrustData.GetOptionBalance(Account);
            if (result != null)
            {
                // The handler dispatches again itself; this outer Invoke makes the query thread
                // wait until the update has been applied.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    AssetInfo_AssetUpdate(result, Account);
                });
            }
        }
        #endregion
        #region 事件
        private void AssetInfo_AssetUpdate(OptionAssetItem e,Account i)
        {
            // Updates are ignored until an option group account has been selected.
            // Updates for any account other than the selected one are ignored as well.
            if (Account == null || i?.AccountID != Account.AccountID) return;
            this.Dispatcher.Invoke(() =>
            {
                try
                {
                    if(FundList == null)
                    {
                        FundList = new ObservableCollection<OptionAssetItem>();
                        // Placeholder so the index assignment below has a slot to replace.
                        FundList.Add(new OptionAssetItem());
                    }
                    // Replaces the whole item with the incoming one; nothing is computed here
                    // because the item already carries RealRiskDegree.
                    FundList[0] = e;
                    if (RiskRatioSet != null)
                    {
                        // Passed as a percentage, so a real risk degree of 0.45 is sent as 45.
                        RiskRatioSet.Update(FundList[0].RealRiskDegree * 100);
                    }
                }
                catch (Exception) { }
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
            if (account.AccountType != OptionGroupAccountType.OptionGroup)
            {
                return;
            }
            this.Account = account;
            // Runs off the UI thread so the query does not block it; it reads Account, which was
            // assigned just before.
            Task.Factory.StartNew(() =>
            {
             QueryAssetInfo();
            });
        }
        /// <summary>
        /// 视图打开时
        /// </summary>
        protected void OnOpened()
        {
        }
        /// <summary>
        /// 视图关闭时
        /// </summary>
        protected void OnClosed()
        {
            // Detaches the same handler that Subscribe attached, so closed views stop receiving
            // balance updates.
            SELLAFENContext.EntrustData.OptionBalanceUpdate -= AssetInfo_AssetUpdate;
        }
        private string ReceivedId { get; set; }

        public void Subscribe(string ID)
        {
            ReceivedId = ID;
            // Removing the aggregator subscription and the event handler before adding them keeps
            // repeated Subscribe calls from registering twice.
            UcfContext.EventAggregator.Unsubscribe(this);
            UcfContext.EventAggregator.Subscribe(this, null);
            SELLAFENContext.EntrustData.OptionBalanceUpdate -= AssetInfo_AssetUpdate;
            SELLAFENContext.EntrustData.OptionBalanceUpdate += AssetInfo_AssetUpdate;

        }

        /// <summary>
        /// 监听ID时所接收到的值进入本函数处理，此时ReceivedId等于ID
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandlID"></param>
        public void MsgHandle(Account value, string srcHandlID = null)
        {
            // Messages from any other source are dropped; before Subscribe, ReceivedId is null, so
            // only untagged messages get through.
            if (srcHandlID != ReceivedId)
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
           typeof(ORRiskMonitorParamBase<double>), typeof(ORStockOptionFundMonitor), new PropertyMetadata(null));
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
        static ORStockOptionFundMonitor()
        {

            // Makes WPF look up the default style keyed by this control's own type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ORStockOptionFundMonitor),
            new FrameworkPropertyMetadata(typeof(ORStockOptionFundMonitor)));
        }
        public ORStockOptionFundMonitor()
        {
        }
        #endregion
    }
}
