/*
 * Lists trade instructions in a grid and turns row actions into cancel, audit and order requests.
 * Opening the plugin subscribes to instruction notifications from a manager that every instance
 * shares and to audit responses from the instruction service. It then loads the manager's current
 * instructions, inserting each at the top, and asks the manager to update; closing removes both
 * subscriptions. Filtering combines a status picked through FilterCommand with the grid's
 * column-header conditions in IsShow, applied through the default collection view.
 * Approve-and-order holds a row in a pending map until a successful audit response with the same
 * instruction number arrives, then opens the order window filled from that row.
 */
namespace Prironor.Plugin.Trade.ViewModel
{
    #region using

    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using HSUCF.WPF.Controls;
    using HSUCF.WPF.Core;
    using IUV.Common.Keys;
    using Prironor.Business.Core.Services;
    using Prironor.Common.Public;
    using Prironor.CustomControls;
    using Prironor.DataModel.Rsponse;
    using Prironor.Log;
    using Prironor.Plugin.Trade.Model;
    using Prironor.Plugin.Trade.View.Instruction;
    using Prironor.Plugin.Trade.View;
    using Prironor.Common.Utilities;
    using Prironor.DataModel.Request;
    using Prironor.DataModel.Common;

    #endregion using

    public class QryInstructVM : ViewModelBase
    {
        /// <summary>
        /// Static, so every QryInstructVM uses one manager; the first constructor creates it under
        /// locker.
        /// </summary>
        private static InstructionMng instructionMng = null;
        private static object locker = new object();

        /// <summary>
        /// Default view over InstructionColl, set only by PluginOpenedCommand, so FilterCommand and
        /// the header-filter handler depend on that command having run first.
        /// </summary>
        private ICollectionView viewsource { get; set; } //集合视图

        /// <summary>
        /// Guards inserts into InstructionColl from both the open command and the notification
        /// callback.
        /// </summary>
        private object datalocker = null;
        /// <summary>
        /// Status used by IsShow; All lets rows of every status through.
        /// </summary>
        private FilterInstructStatus currFilterType = FilterInstructStatus.All;
        private HsDataGrid dgInstruction = null;
        /// <summary>
        /// One order window reused by AddCommand, NewCommand and OrderFunc; whichever creates it
        /// first sets the mode passed to its constructor, and later calls reuse that instance.
        /// </summary>
        private OrderInsertInstructWnd instructOrderWnd = null;

        /// <summary>
        /// Rows sent for approval by ApproveAndOrderCommand that are waiting for their audit
        /// response, keyed by instruction number.
        /// </summary>
        private ConcurrentDictionary<string, RspInstruct> tobeOrderInstruct = new ConcurrentDictionary<string, RspInstruct>();

        private ObservableCollection<RspInstruct> instructionColl;

        public ObservableCollection<RspInstruct> InstructionColl
        {
            get
            {
                return instructionColl;
            }

            set
            {
                if (instructionColl != value)
                {
                    instructionColl = value;
                    OnPropertyChanged("InstructionColl");
                }
            }
        }

        public QryInstructVM()
        {
            InstructionColl = new ObservableCollection<RspInstruct>();
            // The lock keeps two instances built at the same time from both creating the shared
            // manager.
            lock (locker)
            {
                if (instructionMng == null)
                {
                    instructionMng = new InstructionMng();
                }
            }

            datalocker = new object();
        }

        public ICommand PluginOpenedCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    // The view has to be fetched here because FilterCommand and
                    // dataGridCustomHeaderFilter set its Filter.
                    viewsource = CollectionViewSource.GetDefaultView(InstructionColl);
                    InstructionColl.Clear();
                    instructionMng.InstructionNtf += RspInstruction;
                    InstructionService.GetInstance().RspInstructAudit += RspInstructAudit;
                    List<RspInstruct> orderQuery = instructionMng.GetInstructions();

                    lock (datalocker)
                    {
                        foreach (RspInstruct temp in orderQuery)
                        {
                            // Inserting each item at index 0 reverses the list: for manager order
                            // A, B, C the grid shows C, B, A, the same top-insert order
                            // RspInstruction uses.
                            InstructionColl.Insert(0, temp);
                        }
                    }
                    // Same call as RefreshCommand, made once the subscriptions and initial rows
                    // are in place.
                    instructionMng.UpdateInstructions();
                });
            }
        }

        public ICommand PluginClosedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    instructionMng.InstructionNtf -= RspInstruction;
                    InstructionService.GetInstance().RspInstructAudit -= RspInstructAudit;
                });
            }
        }

        public ICommand InstructDataGridLodedCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    ExCommandParameter args = obj as ExCommandParameter;
                    if (args != null)
                    {
                        dgInstruction = args.Sender as HsDataGrid;
                        if (dgInstruction != null)
                        {
                            // Removing before adding keeps a reloaded grid from attaching the
                            // handler twice.
                            dgInstruction.CustomHeaderFilter -= dataGridCustomHeaderFilter;
                            dgInstruction.CustomHeaderFilter += dataGridCustomHeaderFilter;
                        }
                    }
                });
            }
        }

        public ICommand DetailCommand
        {
            get
            {
                return new RelayCommand<object>(
                    (obj) =>
                    {
                        var row = obj as RspInstruct;
                        if (row != null)
                        {
                            var wnd = new InstructExecuteDetailsWnd(row.InstructNo);
                            wnd.Show();
                        }
                    });
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    var row = obj as RspInstruct;
                    if (row == null)
                    {
                        return;
                    }
                    var wnd = new RejectInstructWnd(CancelMode.Cancel);
                    // The cancel request is sent only when the dialog returns true; false or null
                    // drops it.
                    var ret = wnd.ShowDialog();
                    if (ret == true)
                    {
                        ReqCancelInstruct req = new ReqCancelInstruct();
                        req.InstructNo = row.InstructNo;
                        req.CancelReason = wnd.Reason;

                        InstructionService.GetInstance().CancelInstruction(req);
                    }
                });
            }
        }

        public ICommand AddCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if (instructOrderWnd == null)
                    {
                        instructOrderWnd = new OrderInsertInstructWnd(InstructOrderMode.InsertInstruct);
                        instructOrderWnd.Owner = PBoxContext.MainWindow;
                    }
                    instructOrderWnd.SetInstructInfo(null);
                    instructOrderWnd.Show();
                });
            }
        }

        public ICommand NewCommand
        {
            get
            {
                return new RelayCommand<object>(
                    (obj) =>
                    {
                        if (instructOrderWnd == null)
                        {
                            instructOrderWnd = new OrderInsertInstructWnd(InstructOrderMode.InsertInstruct);
                            instructOrderWnd.Owner = PBoxContext.MainWindow;
                        }
                        var instruct = obj as RspInstruct;
                        instructOrderWnd.SetInstructInfo(instruct);
                        instructOrderWnd.Show();
                    });
            }
        }

        public ICommand RejectCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    var row = obj as RspInstruct;
                    if (row == null)
                    {
                        return;
                    }
                    var wnd = new RejectInstructWnd(CancelMode.Reject);
                    var ret = wnd.ShowDialog();
                    if (ret == true)
                    {
                        ReqAuditInstruct req = new ReqAuditInstruct();
                        req.InstructNo = row.InstructNo;
                        req.CancelReason = wnd.Reason;
                        // Reject sends code '4', while both approval commands send '3'.
                        req.Action = '4';
                        InstructionService.GetInstance().AuditInstruction(req);
                    }
                });
            }
        }

        public ICommand ApproveCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    var row = obj as RspInstruct;
                    if (row == null)
                    {
                        return;
                    }
                    ReqAuditInstruct req = new ReqAuditInstruct();
                    req.InstructNo = row.InstructNo;
                    req.Action = '3';
                    InstructionService.GetInstance().AuditInstruction(req);
                });
            }
        }

        public ICommand ApproveAndOrderCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    var row = obj as RspInstruct;
                    if (row == null)
                    {
                        return;
                    }
                    // Stored before the audit request goes out so RspInstructAudit can find the
                    // row whenever the response arrives; TryAdd keeps the first row if the number
                    // is already pending.
                    tobeOrderInstruct.TryAdd(row.InstructNo, row);

                    ReqAuditInstruct req = new ReqAuditInstruct();
                    req.InstructNo = row.InstructNo;
                    req.Action = '3';
                    InstructionService.GetInstance().AuditInstruction(req);
                });
            }
        }

        public ICommand OrderCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    var row = obj as RspInstruct;
                    if (row == null)
                    {
                        return;
                    }
                    OrderFunc(row);
                });
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                return new RelayCommand<object>(
                    (obj) =>
                    {
                        instructionMng.UpdateInstructions();
                    });
            }
        }

        //设定指令筛选类型
        public ICommand FilterCommand
        {
            get
            {
                return new RelayCommand<FilterInstructStatus>((type) =>
                {
                    currFilterType = type;
                    // Assigning Filter makes the view re-run IsShow over every item with the new
                    // status.
                    viewsource.Filter = IsShow;
                });
            }
        }

        protected void RspInstruction(RspInstruct instruction)
        {
            // The callback may run off the UI thread, so the bound collection is changed through
            // the dispatcher; BeginInvoke queues the insert without blocking the caller.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                lock (datalocker)
                {
                    InstructionColl.Insert(0, instruction);
                }
            }));
        }

        protected void RspInstructAudit(RspOperateInstruct rspAudit)
        {
            // Only a successful response with action '3' triggers ordering, and TryRemove makes
            // each pending row open the order window at most once. Approvals from ApproveCommand
            // never enter the map, so their responses are ignored here.
            if (rspAudit.ErrorNo == 0 && rspAudit.ActionType == '3')
            {
                RspInstruct instruct = null;
                if (tobeOrderInstruct.TryRemove(rspAudit.InstructNo, out instruct))
                {
                    if (instruct != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            OrderFunc(instruct);
                        }));
                    }
                }
            }
        }

        protected bool IsShow(object obj)
        {
            RspInstruct tick = obj as RspInstruct;
            if (tick == null)
            {
                return false;
            }

            // The enum is compared to InstructStatus by its integer value; any status other than
            // All hides rows whose status differs.
            if (currFilterType != FilterInstructStatus.All && (int)currFilterType != tick.InstructStatus)
            {
                return false;
            }
            return getHeaderFilter(tick);
        }

        /// <summary>
        /// 获取筛选状态
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        private bool getHeaderFilter(RspInstruct order)
        {
            try
            {
                Dictionary<string, List<FilterCondition>> conditions = dgInstruction.FilterConditions;

                if (conditions == null || conditions.Count == 0) return true;

                // For each header condition whose key names a public property of RspInstruct, the
                // row's value for that property must equal one of the condition's values; keys
                // that match no property are skipped. For example, a condition on ExchangeType
                // listing x and y keeps only rows whose ExchangeType equals x or y, and with two
                // such conditions both must match.
                return (from r in conditions
                        let protery = (order.GetType()).GetProperty(r.Key)
                        where protery != null
                        let val = protery.GetValue(order, null)
                        where !(val == null && r.Value == null)
                        select r.Value.Any(v => v.Value.Equals(val))).All(b => b == true);
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(string.Format("列头筛选逻辑过滤数据项失败, msg:{0}", ex.Message), "");
                // Any failure while filtering shows the row rather than hiding it.
                return true;
            }
        }

        private void dataGridCustomHeaderFilter(object sender, HsDataGridCustomFilterEventArgs e)
        {
            // The event is marked handled and filtering is applied through the view, so IsShow
            // evaluates header conditions and the status filter together.
            e.Handled = true;
            try
            {
                viewsource.Filter = IsShow;
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(string.Format("指令信息表格列头筛选逻辑过滤数据项失败,msg:{0}", ex.Message), "");
            }
        }

        private void OrderFunc(RspInstruct instruct)
        {
            ReqInstructOrder reqInstructOrder = new ReqInstructOrder();
            reqInstructOrder.InstructionNo = instruct.InstructNo;
            reqInstructOrder.FundAccount = instruct.FundAccount;
            reqInstructOrder.ProdAccount = instruct.ProdAccount;
            reqInstructOrder.StrategyNo = instruct.CombiNo;
            reqInstructOrder.ExchangeType = instruct.ExchangeType;
            reqInstructOrder.Code = instruct.EntrustCode;
            reqInstructOrder.Bs = instruct.EntrustBs;
            reqInstructOrder.Direct = instruct.Direction;
            reqInstructOrder.Hedge = instruct.HedgeType;
            reqInstructOrder.PriceType = instruct.PriceType;
            reqInstructOrder.Price = instruct.EntrustPrice;
            // Remaining quantity is the instructed amount minus the traded and pending amounts,
            // for example 1000 − 300 − 200 = 500; the int cast drops any fraction.
            reqInstructOrder.Amount = (int)(instruct.InstructAmount - instruct.BusinessAmount - instruct.PendingAmount);
            // Swap is set only when WeaveType is '6'.
            reqInstructOrder.Swap = instruct.WeaveType == '6' ? true : false;
            reqInstructOrder.Remark = instruct.Remark;

            // If AddCommand or NewCommand created the window first, it keeps the insert mode given
            // at construction, and SetOrderInfo only fills in the request.
            if (instructOrderWnd == null)
            {
                instructOrderWnd = new OrderInsertInstructWnd(InstructOrderMode.InstructOrder);
                instructOrderWnd.Owner = PBoxContext.MainWindow;
            }
            instructOrderWnd.SetOrderInfo(reqInstructOrder);
            instructOrderWnd.Show();
        }
    }
}
