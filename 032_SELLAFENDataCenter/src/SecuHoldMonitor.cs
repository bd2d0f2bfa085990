/*
 * Loads one account's stock holdings into a bindable list on demand. SetAccount only stores the
 * account, and nothing is queried until OnLoaded runs directly or through LoadedCommand. OnLoaded
 * then replaces HoldInfos with cloned results from GetStockHoldInfos. There is no subscription, so
 * the list stays as of the last load.
 */
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using SELLAFEN;
using HSUCF.WPF.Core;

namespace SELLAFEN.DataCenter
{
    /// <summary>
    /// 股票持仓查询模块
    /// </summary>
    public class SecuHoldMonitor : Region
    {
        #region 属性

        /// <summary>
        /// 获取或设置股票持仓查询数据集
        /// </summary>
        public ObservableCollection<StockHoldInfoQueryResponse> HoldInfos
        {
            get { return this.GetValue(() => this.HoldInfos); }
            set { this.SetValue(() => this.HoldInfos, value); }
        }

        /// <summary>
        /// 获取加载命令
        /// </summary>
        public ICommand LoadedCommand
        {
            get { return new RelayCommand(this.OnLoaded); }
        }

        /// <summary>
        /// 资金账号
        /// </summary>
        private Account Account { get; set; }

        #endregion

        #region 方法

        /// <summary>
        /// 设置账号
        /// </summary>
        /// <param name="account"></param>
        public void SetAccount(Account account)
        {
            // This does not reload; OnLoaded must run afterwards to show the new account's
            // holdings.
            this.Account = account;
        }

        /// <summary>
        /// 当窗口加载时
        /// </summary>
        public void OnLoaded()
        {
            try
            {
                // Each load assigns a new collection, so bindings see a property change rather
                // than item changes.
                this.HoldInfos = new ObservableCollection<StockHoldInfoQueryResponse>(
                    SELLAFENContext.EntrustData.GetStockHoldInfos(this.Account, null)
                    .Select(e => ArbitrageHelper.Clone(e)));
            }
            catch
            {
                // On any exception the list becomes empty.
                this.HoldInfos = new ObservableCollection<StockHoldInfoQueryResponse>();
            }
        }

        #endregion
    }
}
