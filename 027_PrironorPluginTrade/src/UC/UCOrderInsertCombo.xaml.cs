/*
 * Container for the order-entry tabs that keeps the shared OrderInsertWinVm's trade mode in step
 * with the selected tab. It subscribes to the event aggregator. For each EntrustHq or
 * ReqEntrustField message it selects tab 1 for "UserComb" and tab 0 for any other exchange type. A
 * button opens a condition-order window, prefilled from the shared view-model when a code is
 * selected.
 */
using System.Windows.Controls;
using Prironor.DataModel.Common;
using HSUCF.WPF.Core;
using Prironor.CustomControls;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.View;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Common.Public;
using HSUCF.WPF.Controls;
using Prironor.DataModel.Request;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// UCOrderInsertCombo.xaml 的交互逻辑
    /// </summary>
    public partial class UCOrderInsertCombo : UserControl,
        IHandle<EntrustHq>
        , IHandle<ReqEntrustField>
    {
        
        public UCOrderInsertCombo()
        {
            InitializeComponent();
            UcfContext.EventAggregator.Subscribe(this);
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tc = sender as TabControl;
            // The tab index is cast straight to TradeIndex, so tab position 1 becomes the enum
            // value 1; tab order and enum values have to line up.
            OrderInsertWinVm.GetInstance().TradeModel = (TradeIndex)tc.SelectedIndex;
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var raw = OrderInsertWinVm.GetInstance().SelectedCode;
            ConditionView win;
            // With a selected code, the condition carries over the code, exchange and last price,
            // plus the current side, open/close, amount, price, price type, hedge, combo flag and
            // account; otherwise the window starts empty.
            if (raw != null)
            {
                win = new ConditionView(new EntrustCondition()
                {
                    Code = raw.Code,
                    ExchangeType = raw.ExchangeType,
                    LastPx = raw.LastPx,
                    EntrustBs = OrderInsertWinVm.GetInstance().EntrustBs,
                    EntrustKp = OrderInsertWinVm.GetInstance().EntrustKp,
                    EntrustAmount = OrderInsertWinVm.GetInstance().EntrustAmount,
                    EntrustPx = OrderInsertWinVm.GetInstance().EntrustPrice,
                    PriceType = OrderInsertWinVm.GetInstance().FollowPriceType,
                    HedgeType = OrderInsertWinVm.GetInstance().HedgeType,
                    IsComboShift = OrderInsertWinVm.GetInstance().IsComboShift,
                    FundAccount = OrderInsertWinVm.GetInstance().BindUserBase?.AccountID
                });
            }
            else
            {
                win = new ConditionView();
            }

            // Owned by the main window and shown without blocking the caller.
            win.Owner = PBoxContext.MainWindow;  
            win.Show();
        }

        #region  handle message

        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            switchPanel(value.ExchangeType);
        }

        public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
        {
            switchPanel(value.ExchangeType);
        }

        private void switchPanel(string exch)
        {
            // An exact, case-sensitive match; any other value, including null, selects the first
            // tab.
            if (exch == "UserComb")
            {
                this.tradeCtrl.SelectedIndex = 1;
            }
            else
            {
                this.tradeCtrl.SelectedIndex = 0;
            }
        }
        #endregion
    }
}
