/*
 * Serves as the option trading workspace: a tab control hosts the trading, order, fill, position,
 * exercise, combination, lock, transfer and password panels, and menu items pick which tab is
 * shown. The host calls UserChange to supply the logged-in user, which is stored and pushed to
 * every hosted panel. Most menu handlers set tbControl.SelectedIndex to a fixed position and then,
 * only for board-exchange users, call UserChange again on that panel so it reloads with the stored
 * user. Fund, history and bill-flow queries open as modal dialogs owned by the main window instead
 * of tabs. A notice window is added to PBoxContext during UserChange when none exists, and the
 * message item shows it.
 */
using Prironor.Plugin.Fund.UCOptionView;
using Prironor.Plugin.OptComb.UCOptionView;
using Prironor.Plugin.Exercise.UCOptionView;
using Prironor.Plugin.Trade.UCOptionView;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Common;
using Prironor.Common.Public;
using Prironor.Common.Config;
using TodayInfoSechView = Prironor.Plugin.Fund.View.TodayInfoSechView;

namespace Prironor.Plugin.OptionTrade.View
{
    /// <summary>
    /// UCUnilityOption.xaml 的交互逻辑
    /// </summary>
    public partial class UCUnilityOption : UserControl, IUCPlugin
    {
        /// <summary>
        /// Holds the user from the last UserChange call. It stays null until then, and every tab
        /// handler skips its panel refresh while it is null.
        /// </summary>
        private UserBase m_CurUserBase;
        /// <summary>
        /// Entry point through IUCPlugin for a user switch. It updates the stored user first so
        /// that later clicks reuse the same object.
        /// </summary>
        public void UserChange(UserBase userBase)
        {
            m_CurUserBase = userBase;

            // Each hosted panel gets the same user up front, so a tab already has its user before
            // it is first selected. Later clicks re-push the user only for board-exchange
            // accounts.
            this.optionTradeTool.UserChange(userBase);
            this.optionAlertPwd.UserChange(userBase);
            this.optionBankTransfer.UserChange(userBase);
            this.optionCloseSide.UserChange(userBase);
            this.optionCombo.UserChange(userBase);
            this.optionComboExercise.UserChange(userBase);
            this.optionFundDrawer.UserChange(userBase);
            this.optionLockUnLock.UserChange(userBase);
            this.optionNormalExercise.UserChange(userBase);
            this.optionOrderInfo.UserChange(userBase);
            this.optionPositinoInfo.UserChange(userBase);
            this.optionSplitComb.UserChange(userBase);
            this.optionTradeInfo.UserChange(userBase);
            // In option-model logins the bank-transfer menu item is collapsed.
            // optBankTransItem_PreviewMouseDown reads this visibility to choose between the
            // transfer tab and the fund-drawer tab.
            if (ConfigManager.GetInstance().ProgramConfig.IsOptionModel)
            {
                //以期权方式登录的用户,不允许划入划出,只要查查询、划转 
                this.optBankTransItem.Visibility = System.Windows.Visibility.Collapsed;
            }
            // The NotifyMessageView is registered under OptionTrade_Notise only while PBoxContext
            // reports no notice window. optionNotifyMsg_PreviewMouseDown later shows whatever
            // window PBoxContext holds.
            if (PBoxContext.WinClientNotice == null)
            {
                PBoxContext.AddWindow(ConstPluginID.OptionTrade_Notise, new NotifyMessageView());
            }
        }

 

        public UCUnilityOption()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 交易工具栏
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionTradeTool_PreviewMouseDown(object o, MouseButtonEventArgs p)
        {
            // Tab positions are fixed numbers that must follow tbControl's tab order: 0 trade, 1
            // orders, 2 fills, 3 positions, 4 normal exercise, 5 combo exercise, 6 combination, 7
            // split, 8 close side, 9 lock, 10 bank transfer, 11 fund drawer, 12 alert pwd, 13
            // system status.
            this.tbControl.SelectedIndex = 0;
            // The panel is re-fed the stored user only for BoardExchange users. Other business
            // types keep what the panel got from UserChange, and the null check covers clicks made
            // before any user is set.
            if (m_CurUserBase != null && m_CurUserBase.BusiType == BusiType.BoardExchange)
            {
                this.optionTradeTool.UserChange(m_CurUserBase);
            }
        }

        /// <summary>
        /// 委托信息
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionOrderInfo_PreviewMouseDown(object o, MouseButtonEventArgs p)
        {
            this.tbControl.SelectedIndex = 1;
            if (m_CurUserBase != null && m_CurUserBase.BusiType == BusiType.BoardExchange)
            {
                this.optionOrderInfo.UserChange(m_CurUserBase);
            }
        }

        /// <summary>
        /// 成交信息
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionTradeInfo_PreviewMouseDown(object o, MouseButtonEventArgs p)
        {
            this.tbControl.SelectedIndex = 2;
            if (m_CurUserBase != null && m_CurUserBase.BusiType == BusiType.BoardExchange)
            {
                this.optionTradeInfo.UserChange(m_CurUserBase);
            }
        }

        /// <summary>
        /// 持仓信息
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionPositinoInfo_PreviewMouseDown(object o, MouseButtonEventArgs p)
        {
            this.tbControl.SelectedIndex = 3;
            if (m_CurUserBase != null && m_CurUserBase.BusiType == BusiType.BoardExchange)
            {
                this.optionPositinoInfo.UserChange(m_CurUserBase);
            }
        }

        /// <summary>
        /// 银证转账
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optBankTransItem_PreviewMouseDown(object o, MouseButtonEventArgs p)
        {
            // A non-visible item means option-model mode (see UserChange). In that case the
            // fund-drawer tab 11 is used; otherwise the bank-transfer tab 10 is used.
            if (this.optBankTransItem.Visibility != System.Windows.Visibility.Visible)
            {
                this.tbControl.SelectedIndex = 11;
                if (m_CurUserBase != null && m_CurUserBase.BusiType == BusiType.BoardExchange)
                {
                    this.optionFundDrawer.UserChange(m_CurUserBase);
                }
            }
            else
            {
                this.tbControl.SelectedIndex = 10;
                if (m_CurUserBase != null && m_CurUserBase.BusiType == BusiType.BoardExchange)
                {
                    this.optionBankTransfer.UserChange(m_CurUserBase);
                }
            }
        }

        /// <summary>
        /// 期权行权
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionNormalExercise_PreviewMouseDown(object o, MouseButtonEventArgs p)
        {
            // Selects the normal-exercise tab 4 on mouse down.
            this.tbControl.SelectedIndex = 4;
            if (m_CurUserBase != null && m_CurUserBase.BusiType == BusiType.BoardExchange)
            {
                this.optionNormalExercise.UserChange(m_CurUserBase);
            }
        }

        /// <summary>
        /// 期权普通行权
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionNormalExercise_PreviewMouseUp(object o, MouseButtonEventArgs p)
        {
            // This repeats the mouse-down handler. A full click on the item runs both handlers, so
            // a board-exchange user's panel receives UserChange twice.
            this.tbControl.SelectedIndex = 4;
            if (m_CurUserBase != null && m_CurUserBase.BusiType == BusiType.BoardExchange)
            {
                this.optionNormalExercise.UserChange(m_CurUserBase);
            }
        }
        /// <summary>
        /// 期权组合行权
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionComboExercise_PreviewMouseUp(object o, MouseButtonEventArgs p)
        {
            // Combo exercise uses tab 5 and, like the combination handlers after it, reacts on
            // mouse up rather than mouse down.
            this.tbControl.SelectedIndex = 5;
            if (m_CurUserBase != null && m_CurUserBase.BusiType == BusiType.BoardExchange)
            {
                this.optionComboExercise.UserChange(m_CurUserBase);
            }
        }

        /// <summary>
        /// 期权组合
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionCombo_PreviewMouseUp(object o, MouseButtonEventArgs p)
        {
            this.tbControl.SelectedIndex = 6;
            if (m_CurUserBase != null && m_CurUserBase.BusiType == BusiType.BoardExchange)
            {
                this.optionCombo.UserChange(m_CurUserBase);
            }
        }
        /// <summary>
        /// 期权组合拆分
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionSplitComb_PreviewMouseUp(object o, MouseButtonEventArgs p)
        {
            this.tbControl.SelectedIndex = 7;
            if (m_CurUserBase != null && m_CurUserBase.BusiType == BusiType.BoardExchange)
            {
                this.optionSplitComb.UserChange(m_CurUserBase);
            }
        }

        /// <summary>
        /// 期权组合平仓模块
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionCloseSide_PreviewMouseUp(object o, MouseButtonEventArgs p)
        {
            this.tbControl.SelectedIndex = 8;
            if (m_CurUserBase != null && m_CurUserBase.BusiType == BusiType.BoardExchange)
            {
                this.optionCloseSide.UserChange(m_CurUserBase);
            }
        }

        /// <summary>
        /// 今日资金查询模块
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionFundDrawer_PreviewMouseDown(object o, MouseButtonEventArgs p)
        {
            // A new dialog is built on every click, so no state carries over between openings. It
            // gets the stored user with no business-type check.
            TodayInfoSechView view=new TodayInfoSechView();
            view.UserChange(this.m_CurUserBase);
            // Setting Owner ties the dialog to the main window. ShowDialog then blocks this
            // handler until the dialog closes.
            view.Owner=PBoxContext.MainWindow;
            view.ShowDialog();  
           
        }

        /// <summary>
        /// 历史资金查询模块
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionBankTransfer_PreviewMouseDown(object o, MouseButtonEventArgs p)
        {
            // History queries follow the same modal pattern as the today-fund dialog, using a
            // fresh HistroyInfoSech each time.
            HistroyInfoSech view = new HistroyInfoSech();
            view.UserChange(this.m_CurUserBase);
            view.Owner = PBoxContext.MainWindow;
            view.ShowDialog();
            
        }

        /// <summary>
        /// 客户结算单信息查询模块
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionAlertPwd_PreviewMouseDown(object o, MouseButtonEventArgs p)
        {
            // The bill-flow dialog opens from the optionAlertPwd item. The optionAlertPwd tab
            // panel itself is reached through UninstallSKJY_PreviewMouseDown.
            BillFlowView view = new BillFlowView();
            view.UserChange(this.m_CurUserBase);
            view.Owner = PBoxContext.MainWindow;
            view.ShowDialog();  
        }

        /// <summary>
        /// 期权锁仓
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionLockUnLock_PreviewMouseDown(object o, MouseButtonEventArgs p)
        {
            // The lock/unlock panel sits at tab 9.
            this.tbControl.SelectedIndex = 9;
            if (m_CurUserBase != null && m_CurUserBase.BusiType == BusiType.BoardExchange)
            {
                this.optionLockUnLock.UserChange(m_CurUserBase);
            }
        }

        /// <summary>
        /// 密码修改
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optModifyPassWrod_PreviewMouseDown(object o, MouseButtonEventArgs p)
        {
            // The password dialog is reached through the main window's DataContext by reflection,
            // so this control needs no compile-time reference to that type.
            object cmp = PBoxContext.MainWindow.DataContext;
            // GetMethod with only a name looks up a public method called ShowChangePassword. It is
            // invoked with no arguments, so the method must take no parameters.
            MethodInfo info = cmp.GetType().GetMethod("ShowChangePassword");
            // When the DataContext type has no such public method, the click does nothing.
            if (info != null)
            {
                info.Invoke(cmp, null);
            }
        }

        /// <summary>
        /// 资金划转
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optBankTransferView_PreviewMouseDown(object o, MouseButtonEventArgs p)
        {
            // This opens the same tab 11 and refresh as the bank item's option-model branch, so
            // both menu paths lead to one fund-drawer panel.
            this.tbControl.SelectedIndex = 11;
            if (m_CurUserBase != null && m_CurUserBase.BusiType == BusiType.BoardExchange)
            {
                this.optionFundDrawer.UserChange(m_CurUserBase);
            }  
        }

        /// <summary>
        /// 密码修改
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void UninstallSKJY_PreviewMouseDown(object o, MouseButtonEventArgs p)
        {
            // Tab 12 hosts optionAlertPwd, and the refresh goes to that panel rather than to a
            // panel named after this handler.
            this.tbControl.SelectedIndex = 12;
            if (m_CurUserBase != null && m_CurUserBase.BusiType == BusiType.BoardExchange)
            {
                this.optionAlertPwd.UserChange(m_CurUserBase);
            }
        }

        /// <summary>
        /// 系统状态
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionSystemStatus_PreviewMouseDown(object o, MouseButtonEventArgs p)
        {
            // The system-status panel reloads on every click, whoever the user is and whether or
            // not one is set.
            this.tbControl.SelectedIndex = 13;
            this.optionSystemStatus.ReLoading();
        }

        /// <summary>
        /// 消息
        /// </summary>
        /// <param name="o"></param>
        /// <param name="p"></param>
        private void optionNotifyMsg_PreviewMouseDown(object o, MouseButtonEventArgs p)
        {
            // Nothing happens if PBoxContext holds no notice window. Owner is assigned again
            // before each modal show, so the window stays tied to the current main window.
            if (PBoxContext.WinClientNotice != null)
            {
                PBoxContext.WinClientNotice.Owner = PBoxContext.MainWindow;
                PBoxContext.WinClientNotice.ShowDialog();
            }
        }
    }
}
