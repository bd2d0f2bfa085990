/*
 * Code-behind for the instruction query plugin: it creates the view model, binds it as DataContext
 * and forwards the plugin open and close events to the view model's commands. At construction it
 * reads the current operator once from InstructionService and derives a role that stays fixed for
 * the view's lifetime. Each time the grid's context menu opens, that role and the selected row's
 * InstructStatus decide which menu items are visible.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.Trade.ViewModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// QryInstructView.xaml 的交互逻辑
    /// </summary>
    public partial class QryInstructView : PluginBase
    {
        /// <summary>
        /// Single view model instance shared by the view's DataContext, btnAdd and the open/close
        /// forwarders.
        /// </summary>
        QryInstructVM vm;
        /// <summary>
        /// 操作人类型
        /// </summary>
        OperatorKind operatorKind;

        public QryInstructView()
        {
            vm = new QryInstructVM();

            InitializeComponent();

            this.DataContext = vm;
            // These lambdas forward each plugin lifecycle event to a view model command with a
            // null parameter; the view holds no other open/close logic.
            PluginOpened += (s, e) => vm.PluginOpenedCommand.Execute(null);
            PluginClosed += (s, e) => vm.PluginClosedCommand.Execute(null);
            // btnAdd is given the same view model explicitly, so its bindings resolve against vm.
            this.btnAdd.DataContext = vm;

            // Read only once here, so a later change of operator does not alter the menu rules of
            // a view that is already open.
            var opr = InstructionService.GetInstance().GetOprUsers();
            if (opr != null)
            {
                // Any OperatorKind string containing "A" makes an instructer; every other value,
                // including an empty string, makes a trader. For example "AB" gives Instructer and
                // "B" gives Trader.
                operatorKind = opr.OperatorKind.Contains("A") ? OperatorKind.Instructer : OperatorKind.Trader;

                //交易员没有录单权限
                if (operatorKind == OperatorKind.Trader)
                {
                    this.btnAdd.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                // With no operator user there is no role, so creating an instruction is hidden
                // and the grid context menu offers only Refresh.
                this.btnAdd.Visibility = Visibility.Collapsed;
                operatorKind = OperatorKind.None;
            }
        }

        /// <summary>
        /// 设置上下文菜单，鼠标待的地方没有指令就不显示
        /// </summary>
        private void dgInstruction_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            // RowHeight * (Items.Count - scroll offset) estimates the height from the top visible
            // row to the last row, and a cursor below that is over empty space. For example
            // RowHeight 20, 10 items and offset 4 give 120, so CursorTop 130 counts as empty.
            // Empty space, no selection and no role all take this branch.
            if (this.dgInstruction.RowHeight * (this.dgInstruction.Items.Count - this.dgInstruction.VerticalScrollBar.Value) < e.CursorTop || this.dgInstruction.SelectedItem == null || operatorKind == OperatorKind.None)
            {
                // Only instructers may create from this menu; every row action is hidden.
                mnNew.Visibility = operatorKind == OperatorKind.Instructer ? Visibility.Visible : Visibility.Collapsed;
                mnCancel.Visibility = Visibility.Collapsed;
                mnReject.Visibility = Visibility.Collapsed;
                mnApprove.Visibility = Visibility.Collapsed;
                mnApproveAndOrder.Visibility = Visibility.Collapsed;
                mnOrder.Visibility = Visibility.Collapsed;
                return;
            }

            // A selected item of another type casts to null, and then every row action is hidden.
            RspInstruct instruct = this.dgInstruction.SelectedItem as RspInstruct;
            if (instruct == null)
            {
                mnCancel.Visibility = Visibility.Collapsed;
                mnReject.Visibility = Visibility.Collapsed;
                mnApprove.Visibility = Visibility.Collapsed;
                mnApproveAndOrder.Visibility = Visibility.Collapsed;
                mnOrder.Visibility = Visibility.Collapsed;
                return;
            }

            //录单员：只能撤销
            if (operatorKind == OperatorKind.Instructer)
            {
                mnReject.Visibility = Visibility.Collapsed;
                mnApprove.Visibility = Visibility.Collapsed;
                mnApproveAndOrder.Visibility = Visibility.Collapsed;
                mnOrder.Visibility = Visibility.Collapsed;
                // Status '1' or '3' shows Cancel; any other status hides it.
                switch (instruct.InstructStatus)
                {
                    case '1':
                    case '3':
                        {
                            mnCancel.Visibility = Visibility.Visible;
                        }
                        break;
                    default:
                        mnCancel.Visibility = Visibility.Collapsed;
                        break;
                }
                return;
            }

            //交易员：只能审核、下单
            mnNew.Visibility = Visibility.Collapsed;
            mnCancel.Visibility = Visibility.Collapsed;
            switch (instruct.InstructStatus)
            {
                // Status '1' offers Reject, Approve and ApproveAndOrder but not Order.
                case '1':
                    {
                        mnOrder.Visibility = Visibility.Collapsed;
                        mnReject.Visibility = Visibility.Visible;
                        mnApprove.Visibility = Visibility.Visible;
                        mnApproveAndOrder.Visibility = Visibility.Visible;
                    }
                    break;
                // Statuses '3' and '5' both offer only Order.
                case '3':
                    {
                        mnReject.Visibility = Visibility.Collapsed;
                        mnApprove.Visibility = Visibility.Collapsed;
                        mnApproveAndOrder.Visibility = Visibility.Collapsed;
                        mnOrder.Visibility = Visibility.Visible;
                    }
                    break;
                case '5':
                    {
                        mnApprove.Visibility = Visibility.Collapsed;
                        mnApproveAndOrder.Visibility = Visibility.Collapsed;
                        mnReject.Visibility = Visibility.Collapsed;
                        mnOrder.Visibility = Visibility.Visible;
                    }
                    break;
                // Statuses '2', '4' and '6' hide every trader action.
                case '2':
                case '4':
                case '6':
                    {
                        mnApprove.Visibility = Visibility.Collapsed;
                        mnApproveAndOrder.Visibility = Visibility.Collapsed;
                        mnReject.Visibility = Visibility.Collapsed;
                        mnOrder.Visibility = Visibility.Collapsed;
                    }
                    break;
            }
        }

        /// <summary>
        /// None is set when no operator user exists; the context menu then treats every click like
        /// a click on empty space.
        /// </summary>
        enum OperatorKind
        {
            Instructer,
            Trader,
            None,
        }
    }
}
