/*
 * Edits one instruction form and, on OK, either files it as a new instruction or sends it as an
 * order tied to an instruction, depending on the mode fixed at construction. The form is a
 * ReqInstructOrder that is also the DataContext; SetInstructInfo and SetOrderInfo replace it and
 * rebind. Closing only hides the window, so one instance is filled and shown again for each use.
 */
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using System.Windows;

namespace Prironor.Plugin.Trade.View.Instruction
{
    /// <summary>
    /// Instruction order window. In InsertInstruct mode the filled form becomes a new instruction
    /// (InstructionService.InsertInstruction); in InstructOrder mode it becomes an order that
    /// executes the instruction (ClientService.Entrust with the instruction number).
    /// </summary>
    public partial class OrderInsertInstructWnd : HsWindow
    {
        private readonly InstructOrderMode _mode;

        public OrderInsertInstructWnd(InstructOrderMode mode)
        {
            InitializeComponent();
            _mode = mode;
            Order = new ReqInstructOrder();
            DataContext = Order;
            // Cancelling the close and hiding instead keeps the window and its bindings alive for
            // the next fill; both buttons also only hide it.
            Closing += (s, e) => { e.Cancel = true; Hide(); };
        }

        public ReqInstructOrder Order { get; private set; }

        /// <summary>Fills the form from an instruction (null: an empty form).</summary>
        public void SetInstructInfo(RspInstruct instruct)
        {
            // A fresh object each time, so fields from a previous instruction never carry over
            // into the next form.
            Order = new ReqInstructOrder();
            if (instruct != null)
            {
                Order.InstructionNo = instruct.InstructNo;
                Order.FundAccount = instruct.FundAccount;
                Order.ProdAccount = instruct.ProdAccount;
                Order.ExchangeType = instruct.ExchangeType;
                Order.Code = instruct.EntrustCode;
                Order.Bs = instruct.EntrustBs;
                Order.Direct = instruct.Direction;
                Order.Hedge = instruct.HedgeType;
                Order.PriceType = instruct.PriceType;
                Order.Price = instruct.EntrustPrice;
                Order.Amount = (int)instruct.InstructAmount;
                Order.Remark = instruct.Remark;
            }
            // Rebinding is needed because Order is now a new object; the old DataContext would
            // keep showing the previous form.
            DataContext = Order;
        }

        public void SetOrderInfo(ReqInstructOrder order)
        {
            Order = order ?? new ReqInstructOrder();
            DataContext = Order;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // An empty code or a zero or negative amount only logs and returns, leaving the window
            // open for correction; nothing is sent.
            if (string.IsNullOrEmpty(Order.Code) || Order.Amount <= 0)
            {
                NLogger.LogBusiError("指令信息不完整");
                return;
            }
            if (_mode == InstructOrderMode.InsertInstruct)
            {
                InstructionService.GetInstance().InsertInstruction(new ReqInsertInstruct
                {
                    ProdAccount = Order.ProdAccount,
                    FundAccount = Order.FundAccount,
                    ExchangeType = Order.ExchangeType,
                    EntrustCode = Order.Code,
                    EntrustBs = Order.Bs,
                    Direction = Order.Direct,
                    HedgeType = Order.Hedge,
                    PriceType = Order.PriceType,
                    EntrustPrice = Order.Price,
                    InstructAmount = Order.Amount,
                    WeaveType = Order.Swap ? '6' : '0',
                    Remark = Order.Remark,
                });
            }
            else
            {
                // The order goes out for the instruction service's operator users and carries
                // InstructionNo, which ties it to that instruction; the form's Direct value
                // becomes the order's open/close flag.
                var user = InstructionService.GetInstance().GetOprUsers();
                ClientService.GetInstance().Entrust(new ReqEntrustField
                {
                    FundAccount = Order.FundAccount,
                    ExchangeType = Order.ExchangeType,
                    EntrustCode = Order.Code,
                    EntrustBs = Order.Bs,
                    EntrustKp = Order.Direct,
                    Hedge = Order.Hedge,
                    EntrustPrice = Order.Price,
                    EntrustAmount = Order.Amount,
                    InstructNo = Order.InstructionNo,
                }, user);
            }
            // Hides right after handing off the request, whatever its outcome.
            Hide();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Hide();
        }
    }
}
